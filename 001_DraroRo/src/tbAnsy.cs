/*
 * The async sub-property list that Cek_ChildProps walks: data entries with a value and, for those
 * that have children, the pid/vid pair of the sub-property query. Plain data.
 */
namespace DraroRo.tbAnsy
{
    public class Rootobject
    {
        public Datum[] data { get; set; }
    }

    public class Datum
    {
        public object value { get; set; }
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
