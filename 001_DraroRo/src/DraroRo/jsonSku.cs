/*
 * A non-colour sale property cut from the publish page: its id and type, the options and
 * sub-items, the limits, and for size groups the selected size group. Plain data.
 */
namespace DraroRo.jsonSku
{
    public class Rootobject
    {
        public string id { get; set; }
        public string type { get; set; }
        public Props props { get; set; }
    }

    public class Props
    {
        public string name { get; set; }
        public string uiType { get; set; }
        public string plugin { get; set; }
        public int maxCustomItems { get; set; }
        public int maxLength { get; set; }
        public int remarkMaxLength { get; set; }
        public Datasource[] dataSource { get; set; }
        public Subitem[] subItems { get; set; }
        public Value value { get; set; }
    }

    public class Datasource
    {
        public string text { get; set; }
        public object value { get; set; }
    }

    public class Subitem
    {
        public string label { get; set; }
        public Datasource[] dataSource { get; set; }
    }

    public class Value
    {
        public Selectedsizegroupid selectedSizeGroupId { get; set; }
    }

    public class Selectedsizegroupid
    {
        public string text { get; set; }
        public string value { get; set; }
        public string subName { get; set; }
        public string sizeGroupType { get; set; }
    }
}
