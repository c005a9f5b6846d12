/*
 * The category publish form's "uiConfig" tree that the Helper checks walk: a Rootobject whose
 * uiConfig.items nest down through Item, Item1, Item2 and Item3, with their options, colour groups
 * and async query parameters. Plain data; only the members the checks read or write are here.
 */
namespace DraroRo.tb
{
    public class Rootobject
    {
        public Uiconfig uiConfig { get; set; }
    }

    public class Uiconfig
    {
        public Item[] items { get; set; }
    }

    public class Item
    {
        public Item1[] items { get; set; }
    }

    public class Item1
    {
        public string id { get; set; }
        public string comid { get; set; }
        public string groupName { get; set; }
        public Item2[] items { get; set; }
    }

    public class Item2
    {
        public string id { get; set; }
        public string label { get; set; }
        public string type { get; set; }
        public string comid { get; set; }
        public bool required { get; set; }
        public bool allowAlias { get; set; }
        public string alias { get; set; }
        public Value[] values { get; set; }
        public object custom { get; set; }
        public Async async { get; set; }
        public Group[] groups { get; set; }
        public Info[] info { get; set; }
        public Taosir taoSir { get; set; }
        public Item3[] items { get; set; }
        public Option4[] options { get; set; }
    }

    public class Item3
    {
        public string id { get; set; }
        public string label { get; set; }
        public string type { get; set; }
        public string comid { get; set; }
        public bool required { get; set; }
        public object custom { get; set; }
        public Async async { get; set; }
        public Option3[] options { get; set; }
    }

    public class Option3
    {
        public string text { get; set; }
        public string value { get; set; }
        public string alias { get; set; }
        public Async async { get; set; }
    }

    public class Option4
    {
        public string text { get; set; }
        public object value { get; set; }
        public string name { get; set; }
        public object sign { get; set; }
        public string alias { get; set; }
        public Async async { get; set; }
    }

    public class Value
    {
        public string alias { get; set; }
    }

    public class Info
    {
        public string text { get; set; }
    }

    public class Taosir
    {
        public Unit[] units { get; set; }
    }

    public class Unit
    {
        public string text { get; set; }
    }

    public class Group
    {
        public Color[] colors { get; set; }
    }

    public class Color
    {
        public string text { get; set; }
        public string value { get; set; }
    }

    public class Async
    {
        public object getDeliveryParams { get; set; }
        public Optionquery optionQuery { get; set; }
    }

    public class Optionquery
    {
        public Param param { get; set; }
    }

    public class Param
    {
        public string catId { get; set; }
        public string module { get; set; }
        public string pid { get; set; }
    }
}
