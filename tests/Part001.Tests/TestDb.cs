using System;
using System.IO;
using DraroRo;
using Xunit;

// The tests share Helper's static state and one SQLite file: they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The program's SQLite file for the tests. App.config's connection string DravelixSqllite reads
/// |DataDirectory|DraroRo.db; before the first use of Helper.db_sqlite this points DataDirectory at a
/// fresh temporary folder, so the program itself makes the file and applies its schema there.
/// Call TestDb.Use() (or read TestDb.Dir) before the first Helper.db_sqlite of a test.
/// </summary>
public static class TestDb
{
    public static readonly string Dir;

    static TestDb()
    {
        Dir = Path.Combine(Path.GetTempPath(), "DraroRo.Tests." + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Dir);
        AppDomain.CurrentDomain.SetData("DataDirectory", Dir);
        AppDomain.CurrentDomain.ProcessExit += (s, e) =>
        {
            try { Directory.Delete(Dir, true); } catch (IOException) { } catch (UnauthorizedAccessException) { }
        };
    }

    /// <summary>The program's context on the temporary file (this thread's Helper.db_sqlite).</summary>
    public static DravelixSqlliteDB Use()
    {
        return Helper.db_sqlite;
    }

    /// <summary>The path of the temporary database file.</summary>
    public static string DbFile { get { return Path.Combine(Dir, "DraroRo.db"); } }
}
