/*
 * The list of sale properties on the publish page: each one's label and name. Plain data.
 */
namespace DraroRo.jsonSearchSku2
{
    public class Rootobject
    {
        public Props props { get; set; }
    }

    public class Props
    {
        public Datasource[] dataSource { get; set; }
    }

    public class Datasource
    {
        public string label { get; set; }
        public string name { get; set; }
    }
}
