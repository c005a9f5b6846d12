/*
 * Minimal reply shape: a code, a message and a data payload, all as strings.
 */
namespace DraroRo.JsonTB.V1
{
    public class Rootobject
    {
        public string msg { get; set; }

        public string code { get; set; }

        public string data { get; set; }
    }
}
