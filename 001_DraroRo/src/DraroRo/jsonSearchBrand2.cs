/*
 * Describes the JSON reply of the brand query so it can be deserialized into nested objects: a
 * root with success flag and message, wrapping the list of candidate brands.
 */
namespace DraroRo
{
    /// <summary>
    ///jsonSearchBrand 的摘要说明
    /// </summary>
    public class jsonSearchBrand2
    {
        public class Rootobject
        {
            public string message { get; set; }
            public Data data { get; set; }
            public bool success { get; set; }
            public object rbStatus { get; set; }
        }

        public class Data
        {
            public Datasource[] dataSource { get; set; }
            public string[] matchFields { get; set; }
        }

        public class Datasource
        {
            public string text { get; set; }
            public string tip { get; set; }
            public object hint { get; set; }
            public object imageLinks { get; set; }
            public string show { get; set; }
            /// <summary>
            /// Numeric brand code. getBrand1 appends an empty string to it, and that text is the
            /// brand code it returns.
            /// </summary>
            public long value { get; set; }
        }

    }
}
