/*
 * Quick search reply: a state and message, plus data holding an edit URL, a total count as text,
 * and an array of found items with id, title, picture, price, start time and status.
 */
namespace DraroRo.JsonTB.quickSearch
{
    public class Rootobject
    {
        public Data data { get; set; }

        public string message { get; set; }

        public int state { get; set; }
    }

    public class Data
    {
        public string editUrl { get; set; }

        public Item[] items { get; set; }

        public string totalNum { get; set; }
    }

    public class Item
    {
        /// <summary>
        /// The categories list, pageId and site are typed as object, so their JSON is kept without
        /// a fixed shape.
        /// </summary>
        public object[] categories_list { get; set; }

        public long id { get; set; }

        public object pageId { get; set; }

        public string picUrl { get; set; }

        public float reservePrice { get; set; }

        public object site { get; set; }

        public string starts { get; set; }

        public Status status { get; set; }

        public string title { get; set; }
    }

    /// <summary>
    /// Item status has a display name and an integer value.
    /// </summary>
    public class Status
    {
        public string name { get; set; }

        public int value { get; set; }
    }
}
