/*
 * One sub-property found by Cek_ChildProps: the parent property id, the property's name and code,
 * the value's name and code, and whether it is a custom entry. Plain data nested in Helper.
 */
public static partial class Helper
{
    public class SubProp_Item
    {
        public string parentid { get; set; }
        public string name { get; set; }
        public string code { get; set; }
        public string valuename { get; set; }
        public string valuecode { get; set; }
        public bool bCustom { get; set; }
    }
}
