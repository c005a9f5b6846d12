/*
 * Maps the tables of a local SQLite database to plain classes through linq2db attributes, then
 * adds helpers to fetch one row by its key. A caller creates a DravelixSqlliteDB, reads one of its
 * table properties, and either builds a LINQ query on it or calls the matching Find extension,
 * which linq2db turns into SQL run over the open connection. The row classes hold no logic: their
 * attributes alone decide table names, column names, keys and nullability. The only shared state
 * is the static agent list, which sits apart from the database types.
 */
using System;
using System.Linq;
using System.Linq.Expressions;




using System.Collections.Generic;
using LinqToDB;
using LinqToDB.Data;
using LinqToDB.Mapping;




namespace DraroRo
{
    public static partial class clsUserAgent
    {
        /// <summary>
        /// One list shared by the whole process through the static field; it starts empty, so any
        /// reader must handle a count of zero.
        /// </summary>
        public static List<string> lstAgent = new List<string>();
    }

    /// <summary>
    /// Derives from linq2db's DataConnection, so each instance owns a database connection and
    /// should be disposed when the work is done; every table property below queries through that
    /// one connection.
    /// </summary>
    public class DravelixSqlliteDB : LinqToDB.Data.DataConnection
    {

        /// <summary>
        /// Each property calls GetTable on every read, and nothing is cached here; no SQL runs
        /// until the returned table is queried or enumerated.
        /// </summary>
        public ITable<DraroRo.Groups_sqlite> Groups_sqlite { get { return this.GetTable<Groups_sqlite>(); } }
        public ITable<DraroRo.History_Upload_1688_sqlite> History_Upload_1688_sqlite { get { return this.GetTable<History_Upload_1688_sqlite>(); } }
        public ITable<DraroRo.NickCategory_sqlite> NickCategory_sqlite { get { return this.GetTable<NickCategory_sqlite>(); } }
        public ITable<DraroRo.ProductCCConfig_sqlite> ProductCCConfig_sqlite { get { return this.GetTable<ProductCCConfig_sqlite>(); } }
        public ITable<DraroRo.PropNameCode_sqlite> PropNameCode_sqlite { get { return this.GetTable<PropNameCode_sqlite>(); } }
        public ITable<DraroRo.ClientTask_sqlite> ClientTask_sqlite { get { return this.GetTable<ClientTask_sqlite>(); } }
        public ITable<DraroRo.REGION_sqlite> REGION_sqlite { get { return this.GetTable<REGION_sqlite>(); } }
        public ITable<DraroRo.ShopNicks_sqlite> ShopNicks_sqlite { get { return this.GetTable<ShopNicks_sqlite>(); } }
        public ITable<DraroRo.TBCategory_sqlite> TBCategory_sqlite { get { return this.GetTable<TBCategory_sqlite>(); } }
        public ITable<TBTrade_sqlite> TBTrade_sqlite { get { return this.GetTable<TBTrade_sqlite>(); } }


        /// <summary>
        /// Uses linq2db's default connection configuration.
        /// </summary>
        public DravelixSqlliteDB() : base() { }

        /// <summary>
        /// Takes the name of a connection configuration, which selects the connection string and
        /// provider.
        /// </summary>
        public DravelixSqlliteDB(string configuration) : base(configuration) { }
    }

    /// <summary>
    /// One row per client task; most columns are nullable, so readers must expect null in any field
    /// except id.
    /// </summary>
    [Table("ClientTask")]
    public class ClientTask_sqlite
    {
        /// <summary>
        /// Marked as identity, so on insert SQLite assigns the key and the value set on the object
        /// is not sent.
        /// </summary>
        [Identity, PrimaryKey, Column("id", IsPrimaryKey = true, IsIdentity = true, CanBeNull = false)]
        public Int64 id { get; set; }

        [Column("taskName"), Nullable]
        public string taskName { get; set; }
        [Column("toNickName"), Nullable]
        public string toNickName { get; set; }
        /// <summary>
        /// A bare Column attribute takes the property name, so this maps to a column named
        /// Createtime.
        /// </summary>
        [Column, Nullable]
        public DateTime? Createtime { get; set; }
        [Column, Nullable]
        public string OfferId { get; set; }
        [Column("color_global"), Nullable]
        public string color_global { get; set; }
        [Column("cc_global"), Nullable]
        public string cc_global { get; set; }
        [Column("attribute_global"), Nullable]
        public string attribute_global { get; set; }
        [Column("cc_match"), Nullable]
        public string cc_match { get; set; }
        [Column("attribute_match"), Nullable]
        public string attribute_match { get; set; }
        [Column("cid"), Nullable]
        public string cid { get; set; }
        [Column("cs"), Nullable]
        public decimal? cs { get; set; }
        [Column("js"), Nullable]
        public decimal? js { get; set; }
        [Column("bPP"), Nullable]
        public Int64? bPP { get; set; }
        [Column("bHH"), Nullable]
        public bool? bHH { get; set; }
        [Column("iSttate"), Nullable]
        public Int64? iSttate { get; set; }
        [Column, Nullable]
        public DateTime? CompleteTime { get; set; }
        [Column("iSuccess"), Nullable]
        public Int64? iSuccess { get; set; }
        [Column("iFalse"), Nullable]
        public Int64? iFalse { get; set; }
        [Column, Nullable]
        public string StartType { get; set; }
        [Column, Nullable]
        public DateTime? StartTime { get; set; }
        [Column, Nullable]
        public Int64? StartTimeSpan { get; set; }

    }


	[Table("Groups")]
	public class Groups_sqlite
	{
		/// <summary>
		/// The same identity key pattern as ClientTask: the database assigns id on insert.
		/// </summary>
		[PrimaryKey, Identity, Column("id", IsPrimaryKey=true, IsIdentity = true, CanBeNull=false)] public Int64 id { get; set; }
		[Column, Nullable] public string GroupName { get; set; }
		[Column, Nullable] public string SortOrder { get; set; }
	}
	[Table("History_Upload_1688")]
	public class History_Upload_1688_sqlite
	{
		/// <summary>
		/// The attribute order differs from Groups, but the mapping is the same: an identity
		/// primary key in column id.
		/// </summary>
		[Column("id", IsPrimaryKey=true, IsIdentity = true, CanBeNull=false), PrimaryKey, Identity] public Int64 id { get; set; }
		[Column("offerid"), Nullable] public string offerid { get; set; }
		[Column("nickname"), Nullable] public string nickname { get; set; }
		[Column("datetime"), Nullable] public DateTime? datetime { get; set; }
		[Column("itemid"), Nullable] public string itemid { get; set; }
		[Column("source"), Nullable] public string source { get; set; }
		[Column("offerid2"), Nullable] public string offerid2 { get; set; }
		[Column("sku"), Nullable] public string sku { get; set; }
	}
	[Table("NickCategory")]
	public class NickCategory_sqlite
	{
		[Column("id", IsPrimaryKey=true, IsIdentity = true, CanBeNull=false), PrimaryKey, Identity] public Int64 id { get; set; }
		[Column("nickname"), Nullable] public string nickname { get; set; }
		[Column("tbcategoryid"), Nullable] public string tbcategoryid { get; set; }
		[Column("tbcategoryname"), Nullable] public string tbcategoryname { get; set; }
		[Column("itype"), Nullable] public Int64? itype { get; set; }
	}
    /// <summary>
    /// Maps the TBTrade table, whose key column is named ID in the schema while the property is
    /// lowercase id.
    /// </summary>
    [Table("TBTrade")]
    public class TBTrade_sqlite
    {
        /// <summary>
        /// The explicit column name links the lowercase property to the ID column.
        /// </summary>
        [Column("ID", IsPrimaryKey = true, IsIdentity = true, CanBeNull = false), PrimaryKey, Identity]
        public Int64 id { get; set; }
        /// <summary>
        /// The property maps to a column that has the same name as its table.
        /// </summary>
        [Column("TBTrade"), Nullable]
        public string TBTrade { get; set; }
        [Column("NickName"), Nullable]
        public string NickName { get; set; }
        [Column, Nullable]
        public DateTime? StartTime { get; set; }
        [Column, Nullable]
        public DateTime? EndTime { get; set; }
        [Column("isEnd"), Nullable]
        public Int64? isEnd { get; set; }
        [Column("nickGUID"), Nullable]
        public string nickGUID { get; set; }
    }

	/// <summary>
	/// All value columns are nullable, including the bool flag, so a missing bcustom reads as null
	/// rather than false.
	/// </summary>
	[Table("ProductCCConfig")]
	public class ProductCCConfig_sqlite
	{
		[Column("id", IsPrimaryKey=true, IsIdentity = true, CanBeNull=false), PrimaryKey, Identity] public Int64 id { get; set; }
		[Column("catid"), Nullable] public string catid { get; set; }
		[Column("code"), Nullable] public string code { get; set; }
		[Column("bcustom"), Nullable] public bool? bcustom { get; set; }
	}
	[Table("PropNameCode")]
	public class PropNameCode_sqlite
	{
		/// <summary>
		/// Another identity key; every other column in this table may be null.
		/// </summary>
		[PrimaryKey, Identity, Column("id", IsPrimaryKey=true, IsIdentity = true, CanBeNull=false)] public Int64 id { get; set; }
		[Column, Nullable] public string Pname { get; set; }
		[Column, Nullable] public string Pcode { get; set; }
		[Column, Nullable] public string Pvaluename { get; set; }
		[Column, Nullable] public string Pvaluecode { get; set; }
		[Column, Nullable] public string PCatetoryId { get; set; }
		[Column, Nullable] public string POutID { get; set; }
		[Column("bRequired"), Nullable] public bool? bRequired { get; set; }
		[Column, Nullable] public string GroupName { get; set; }
		[Column, Nullable] public string PropType { get; set; }
		[Column("bCheckBox"), Nullable] public bool? bCheckBox { get; set; }
		[Column, Nullable] public string ParentCode { get; set; }
		[Column, Nullable] public string CatRoot { get; set; }
		[Column, Nullable] public string CatSubItem { get; set; }
	}
	/// <summary>
	/// The only table here whose key is a string and not an identity, so the caller must supply ID
	/// before inserting a row.
	/// </summary>
	[Table("REGION")]
	public class REGION_sqlite
	{
		/// <summary>
		/// NotNull means the key is required; a row without an ID cannot be mapped correctly.
		/// </summary>
		[PrimaryKey, NotNull] public string ID { get; set; }
		/// <summary>
		/// NAME is declared NotNull as well, so an inserted region must carry a name.
		/// </summary>
		[Column, NotNull] public string NAME { get; set; }
		[Column, Nullable] public string PARENTID { get; set; }
		[Column, Nullable] public Int64? LEVEL { get; set; }
		[Column, Nullable] public string NAMEPATH { get; set; }
		[Column, Nullable] public DateTime? ADDTIME { get; set; }
		[Column, Nullable] public DateTime? MODIFYTIME { get; set; }
		[Column, Nullable] public string CodePath { get; set; }
	}
	[Table("ShopNicks")]
	public class ShopNicks_sqlite
	{
		/// <summary>
		/// GroupID is a nullable Int64, matching the type of the id keys, so a shop account may
		/// have no group value.
		/// </summary>
		[PrimaryKey, Identity, Column("id", IsPrimaryKey=true, IsIdentity = true, CanBeNull=false)] public Int64 id { get; set; }
		[Column, Nullable] public string NickName { get; set; }
		[Column, Nullable] public Int64? GroupID { get; set; }
		[Column, Nullable] public bool? IsActive { get; set; }
		[Column, Nullable] public string IP { get; set; }
	}
	[Table("TBCategory")]
	public class TBCategory_sqlite
	{
		/// <summary>
		/// The identity id is the row key; cid and the other codes are separate string columns.
		/// </summary>
		[Column("id", IsPrimaryKey=true, IsIdentity = true, CanBeNull=false), PrimaryKey, Identity] public Int64 id { get; set; }
		[Column("cid"), Nullable] public string cid { get; set; }
		[Column("parent_id"), Nullable] public string parent_id { get; set; }
		[Column("name"), Nullable] public string name { get; set; }
		[Column("is_parent"), Nullable] public string is_parent { get; set; }
		[Column("l1_parentid"), Nullable] public string l1_parentid { get; set; }
		[Column("py"), Nullable] public string py { get; set; }
		[Column("outID"), Nullable] public string outID { get; set; }
	}

	/// <summary>
	/// Each Find runs FirstOrDefault with a filter on the key, which linq2db turns into a SQL
	/// query; because the key is a primary key, at most one row can match, and null comes back when
	/// none does.
	/// </summary>
	public static class TableExtensions
	{
		/// <summary>
		/// For example, Find(5) on the Groups table returns the group whose id is 5, or null if no
		/// such row exists.
		/// </summary>
		public static Groups_sqlite Find(this ITable<Groups_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}

		public static History_Upload_1688_sqlite Find(this ITable<History_Upload_1688_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}

		public static NickCategory_sqlite Find(this ITable<NickCategory_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}

		public static ProductCCConfig_sqlite Find(this ITable<ProductCCConfig_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}

		/// <summary>
		/// ClientTask lookups work the same way, keyed by the identity id.
		/// </summary>
		public static ClientTask_sqlite Find(this ITable<ClientTask_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}

		public static PropNameCode_sqlite Find(this ITable<PropNameCode_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}

		/// <summary>
		/// Regions are looked up by the string key, so the ID must be given as stored; other tables
		/// use an Int64 id.
		/// </summary>
		public static REGION_sqlite Find(this ITable<REGION_sqlite> table, string ID)
		{
			return table.FirstOrDefault(t =>
				t.ID == ID);
		}

		/// <summary>
		/// Returns null when no shop account has that id, so callers must check before using the
		/// result.
		/// </summary>
		public static ShopNicks_sqlite Find(this ITable<ShopNicks_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}

		/// <summary>
		/// Searches by the identity id, not by the cid column; a lookup by cid needs its own query
		/// on the table.
		/// </summary>
		public static TBCategory_sqlite Find(this ITable<TBCategory_sqlite> table, Int64 Id)
		{
			return table.FirstOrDefault(t =>
				t.id == Id);
		}
	}
}
