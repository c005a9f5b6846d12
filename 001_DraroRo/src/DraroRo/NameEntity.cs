/*
 * Wraps a single name string as an object with one settable property, null until assigned.
 */
namespace DraroRo
{
    public class NameEntity
    {
        public string name { get; set; }

    }
}
