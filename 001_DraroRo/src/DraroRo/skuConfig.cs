/*
 * Pairs a SKU name with a max value stored as a string, so any numeric limit has to be parsed by
 * its reader.
 */
namespace DraroRo
{
    public class skuConfig
    {
        public string skuName { get; set; }
        public string max { get; set; }
    }
}
