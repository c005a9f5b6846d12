/*
 * The server side of the data layer: the LINQ to SQL context that Helper.db and Helper.db2 hand
 * out when a backend flag is "0", and the seven table classes read and written through it. Each
 * class maps the same table and columns as its *_sqlite twin in sqllite.cs, with int in place of
 * Int64, because the code compares these ids and numbers with int values.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace DraroRo
{
    /// <summary>
    /// Opens the server database named by the connection string; changes to the rows it hands out
    /// are written by SubmitChanges.
    /// </summary>
    public class DraroRoDataContext : DataContext
    {
        public DraroRoDataContext(string connection) : base(connection) { }

        public Table<ClientTask> ClientTask { get { return this.GetTable<ClientTask>(); } }
        public Table<Groups> Groups { get { return this.GetTable<Groups>(); } }
        public Table<ShopNicks> ShopNicks { get { return this.GetTable<ShopNicks>(); } }
        public Table<NickCategory> NickCategory { get { return this.GetTable<NickCategory>(); } }
        public Table<History_Upload_1688> History_Upload_1688 { get { return this.GetTable<History_Upload_1688>(); } }
        public Table<PropNameCode> PropNameCode { get { return this.GetTable<PropNameCode>(); } }
        public Table<REGION> REGION { get { return this.GetTable<REGION>(); } }
    }

    [Table(Name = "ClientTask")]
    public class ClientTask
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int id { get; set; }
        [Column] public string taskName { get; set; }
        [Column] public string toNickName { get; set; }
        [Column] public DateTime? Createtime { get; set; }
        [Column] public string OfferId { get; set; }
        [Column] public string color_global { get; set; }
        [Column] public string cc_global { get; set; }
        [Column] public string attribute_global { get; set; }
        [Column] public string cc_match { get; set; }
        [Column] public string attribute_match { get; set; }
        [Column] public string cid { get; set; }
        [Column] public decimal? cs { get; set; }
        [Column] public decimal? js { get; set; }
        [Column] public int? bPP { get; set; }
        [Column] public bool? bHH { get; set; }
        [Column] public int? iSttate { get; set; }
        [Column] public DateTime? CompleteTime { get; set; }
        [Column] public int? iSuccess { get; set; }
        [Column] public int? iFalse { get; set; }
        [Column] public string StartType { get; set; }
        [Column] public DateTime? StartTime { get; set; }
        [Column] public int? StartTimeSpan { get; set; }
    }

    [Table(Name = "Groups")]
    public class Groups
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int id { get; set; }
        [Column] public string GroupName { get; set; }
        [Column] public string SortOrder { get; set; }
    }

    [Table(Name = "ShopNicks")]
    public class ShopNicks
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int id { get; set; }
        [Column] public string NickName { get; set; }
        [Column] public int? GroupID { get; set; }
        [Column] public bool? IsActive { get; set; }
        [Column] public string IP { get; set; }
    }

    [Table(Name = "NickCategory")]
    public class NickCategory
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int id { get; set; }
        [Column] public string nickname { get; set; }
        [Column] public string tbcategoryid { get; set; }
        [Column] public string tbcategoryname { get; set; }
        [Column] public int? itype { get; set; }
    }

    [Table(Name = "History_Upload_1688")]
    public class History_Upload_1688
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int id { get; set; }
        [Column] public string offerid { get; set; }
        [Column] public string nickname { get; set; }
        [Column] public DateTime? datetime { get; set; }
        [Column] public string itemid { get; set; }
        [Column] public string source { get; set; }
        [Column] public string offerid2 { get; set; }
        [Column] public string sku { get; set; }
    }

    [Table(Name = "PropNameCode")]
    public class PropNameCode
    {
        [Column(IsPrimaryKey = true, IsDbGenerated = true)] public int id { get; set; }
        [Column] public string Pname { get; set; }
        [Column] public string Pcode { get; set; }
        [Column] public string Pvaluename { get; set; }
        [Column] public string Pvaluecode { get; set; }
        [Column] public string PCatetoryId { get; set; }
        [Column] public string POutID { get; set; }
        [Column] public bool? bRequired { get; set; }
        [Column] public string GroupName { get; set; }
        [Column] public string PropType { get; set; }
        [Column] public bool? bCheckBox { get; set; }
        [Column] public string ParentCode { get; set; }
        [Column] public string CatRoot { get; set; }
        [Column] public string CatSubItem { get; set; }
    }

    /// <summary>
    /// The one table keyed by a string: ID is given by the caller, and NAME may not be null.
    /// </summary>
    [Table(Name = "REGION")]
    public class REGION
    {
        [Column(IsPrimaryKey = true, CanBeNull = false)] public string ID { get; set; }
        [Column(CanBeNull = false)] public string NAME { get; set; }
        [Column] public string PARENTID { get; set; }
        [Column] public int? LEVEL { get; set; }
        [Column] public string NAMEPATH { get; set; }
        [Column] public DateTime? ADDTIME { get; set; }
        [Column] public DateTime? MODIFYTIME { get; set; }
        [Column] public string CodePath { get; set; }
    }
}
