/*
 * The colour sale property cut from the publish page: its options (each with a text, a value and
 * colour swatches) and the alias, custom-item and length limits. Plain data.
 */
namespace DraroRo.jsonColor2
{
    public class Rootobject
    {
        public Props props { get; set; }
    }

    public class Props
    {
        public Datasource[] dataSource { get; set; }
        public bool hasAlias { get; set; }
        public bool required { get; set; }
        public int maxCustomItems { get; set; }
        public int maxLength { get; set; }
        public int remarkMaxLength { get; set; }
    }

    public class Datasource
    {
        public string text { get; set; }
        public string value { get; set; }
        public Color[] colors { get; set; }
    }

    public class Color
    {
        public string text { get; set; }
        public object value { get; set; }
    }
}
