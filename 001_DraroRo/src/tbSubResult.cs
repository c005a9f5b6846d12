/*
 * The sub-property reply (data.items with their options) that JsonHelper.ToObject reads in the
 * attribute checks. A class holding nested classes, like jsonSearchBrand2, so that
 * tbSubResult.Rootobject resolves with only "using DraroRo;". Plain data.
 */
namespace DraroRo
{
    public class tbSubResult
    {
        public class Rootobject
        {
            public Data data { get; set; }
        }

        public class Data
        {
            public Item[] items { get; set; }
        }

        public class Item
        {
            public string id { get; set; }
            public string label { get; set; }
            public bool required { get; set; }
            public object custom { get; set; }
            public Option[] options { get; set; }
        }

        public class Option
        {
            public string text { get; set; }
            public string value { get; set; }
            public Async async { get; set; }
        }

        public class Async
        {
            public Subprops subProps { get; set; }
        }

        public class Subprops
        {
            public Param param { get; set; }
        }

        public class Param
        {
            public string pid { get; set; }
            public string vid { get; set; }
        }
    }
}
