/*
 * The data-layer state of Helper. bSqlite_server and bSqlite_client pick the backend (MainForm and
 * FormData set them from appSettings sqlite_server and sqlite_client): false means the server
 * database through LINQ to SQL (db, db2), true the local SQLite file through linq2db (db_sqlite,
 * db2_sqlite). db and db2 are made from connection string DraroRoServer on first use, which only
 * the "0" branches reach. db_sqlite and db2_sqlite are per thread, because background workers
 * query too, and open connection string DravelixSqllite; the first one opened in a process gives a
 * database without tables the schema of schema_sqlite.sql and the REGION rows below. listCC caches
 * the PropNameCode rows of one category for getSkuName2, with strCCGroupName their group.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading;
using DraroRo;
using LinqToDB;
using LinqToDB.Data;

public static partial class Helper
{
    public static bool bSqlite_server = true;
    public static bool bSqlite_client = true;

    private static readonly Lazy<DraroRoDataContext> lazyDb = new Lazy<DraroRoDataContext>(NewServerContext);
    private static readonly Lazy<DraroRoDataContext> lazyDb2 = new Lazy<DraroRoDataContext>(NewServerContext);
    public static DraroRoDataContext db { get { return lazyDb.Value; } }
    /// <summary>
    /// A second context, so that one query can run while another is still being read.
    /// </summary>
    public static DraroRoDataContext db2 { get { return lazyDb2.Value; } }

    private static readonly ThreadLocal<DravelixSqlliteDB> threadDb = new ThreadLocal<DravelixSqlliteDB>(OpenSqlite);
    private static readonly ThreadLocal<DravelixSqlliteDB> threadDb2 = new ThreadLocal<DravelixSqlliteDB>(OpenSqlite);
    public static DravelixSqlliteDB db_sqlite { get { return threadDb.Value; } }
    public static DravelixSqlliteDB db2_sqlite { get { return threadDb2.Value; } }

    /// <summary>
    /// One PropNameCode row as getSkuName2 keeps it.
    /// </summary>
    public class cc
    {
        public string pname;
        public string pcode;
        public string pvaluecode;
        public string pvaluename;
        public string pcatid;
        public string groupname;
        public string ptype;
    }
    public static List<Helper.cc> listCC = new List<Helper.cc>();
    public static string strCCGroupName = "";

    private static readonly object schemaLock = new object();
    private static bool schemaChecked;

    private static DraroRoDataContext NewServerContext()
    {
        return new DraroRoDataContext(ConfigurationManager.ConnectionStrings["DraroRoServer"].ConnectionString);
    }

    private static DravelixSqlliteDB OpenSqlite()
    {
        DravelixSqlliteDB sqlite = new DravelixSqlliteDB("DravelixSqllite");
        lock (schemaLock)
        {
            if (!schemaChecked && sqlite.Execute<long>("SELECT count(*) FROM sqlite_master WHERE type = 'table'") == 0)
            {
                using (DataConnectionTransaction transaction = sqlite.BeginTransaction())
                {
                    using (StreamReader reader = new StreamReader(typeof(DravelixSqlliteDB).Assembly.GetManifestResourceStream("DraroRo.schema_sqlite.sql")))
                    {
                        foreach (string statement in reader.ReadToEnd().Split(';'))
                        {
                            if (statement.Trim().Length > 0)
                            {
                                sqlite.Execute(statement);
                            }
                        }
                    }
                    foreach (REGION_sqlite region in regionSeed)
                    {
                        sqlite.Insert(region);
                    }
                    transaction.Commit();
                }
            }
            schemaChecked = true;
        }
        return sqlite;
    }

    /// <summary>
    /// The rows the region lookups read: provinces (LEVEL 1) and their cities (LEVEL 2), keyed by
    /// their administrative codes; NAMEPATH and CodePath run from the province down.
    /// </summary>
    private static readonly REGION_sqlite[] regionSeed =
    {
        new REGION_sqlite { ID = "110000", NAME = "北京市", LEVEL = 1, NAMEPATH = "北京市", CodePath = "110000" },
        new REGION_sqlite { ID = "310000", NAME = "上海市", LEVEL = 1, NAMEPATH = "上海市", CodePath = "310000" },
        new REGION_sqlite { ID = "330000", NAME = "浙江省", LEVEL = 1, NAMEPATH = "浙江省", CodePath = "330000" },
        new REGION_sqlite { ID = "440000", NAME = "广东省", LEVEL = 1, NAMEPATH = "广东省", CodePath = "440000" },
        new REGION_sqlite { ID = "110100", NAME = "北京市", PARENTID = "110000", LEVEL = 2, NAMEPATH = "北京市,北京市", CodePath = "110000,110100" },
        new REGION_sqlite { ID = "310100", NAME = "上海市", PARENTID = "310000", LEVEL = 2, NAMEPATH = "上海市,上海市", CodePath = "310000,310100" },
        new REGION_sqlite { ID = "330100", NAME = "杭州市", PARENTID = "330000", LEVEL = 2, NAMEPATH = "浙江省,杭州市", CodePath = "330000,330100" },
        new REGION_sqlite { ID = "330300", NAME = "温州市", PARENTID = "330000", LEVEL = 2, NAMEPATH = "浙江省,温州市", CodePath = "330000,330300" },
        new REGION_sqlite { ID = "440100", NAME = "广州市", PARENTID = "440000", LEVEL = 2, NAMEPATH = "广东省,广州市", CodePath = "440000,440100" },
        new REGION_sqlite { ID = "440300", NAME = "深圳市", PARENTID = "440000", LEVEL = 2, NAMEPATH = "广东省,深圳市", CodePath = "440000,440300" },
    };
}
