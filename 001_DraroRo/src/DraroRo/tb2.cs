/*
 * The category property list of the publish page: each property's name, label, parent, required
 * flag, input type, unit and options, plus the shared __fields__ block. Plain data.
 */
namespace DraroRo.tb2
{
    public class Rootobject
    {
        public DraroRo.Json1.__Fields__ __fields__ { get; set; }
        public Catprop catProp { get; set; }
    }

    public class Catprop
    {
        public Datasource[] dataSource { get; set; }
    }

    public class Datasource
    {
        public string name { get; set; }
        public string label { get; set; }
        public string parent { get; set; }
        public bool required { get; set; }
        public string uiType { get; set; }
        public Uints uints { get; set; }
        public Datasource1[] dataSource { get; set; }
    }

    public class Uints
    {
        public string value { get; set; }
    }

    public class Datasource1
    {
        public string text { get; set; }
        public string value { get; set; }
    }
}
