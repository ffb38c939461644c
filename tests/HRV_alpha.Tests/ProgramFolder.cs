using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using HRV_alpha;
using Mono.Data.Sqlite;
using Xunit;

[CollectionDefinition("program")]
public class ProgramCollection : ICollectionFixture<ProgramFolder>
{
}

/// <summary>
/// The program keeps its files beside itself (Application.StartupPath), which under dotnet test is
/// the test host's folder. This puts there what the build puts beside HRV_alpha.exe, and takes away
/// at the end what it made; Fresh() gives a test an empty database and empty data folders.
/// </summary>
public class ProgramFolder : IDisposable
{
    public static readonly string Root = Application.StartupPath;
    // The tests run in their output folder, where the build copied the program's files.
    static readonly string Output = Directory.GetCurrentDirectory();
    static readonly string[] Folders = { "report", "ECG_Filter", "database", "therapy", "tempfile", "File" };
    static readonly string[] Files = { "tmp.log", "tmp.dat", "test1.txt", "test1_filter.txt" };
    private List<string> made = new List<string>();
    // The panels of the analysis windows the tests made: they redraw on a timer as long as the process runs.
    static readonly List<painter> panels = new List<painter>();

    public ProgramFolder()
    {
        foreach (string name in Folders)
            if (!Directory.Exists(Path.Combine(Root, name))) made.Add(name);
        foreach (string name in Files)
            if (!File.Exists(Path.Combine(Root, name))) made.Add(name);
        foreach (string dir in new[] { "report", "ECG_Filter" })
        {
            Directory.CreateDirectory(Path.Combine(Root, dir));
            if (!Directory.Exists(Path.Combine(Output, dir))) continue;
            foreach (string file in Directory.GetFiles(Path.Combine(Output, dir)))
                File.Copy(file, Path.Combine(Root, dir, Path.GetFileName(file)), true);
        }
        Fresh();
    }

    public static string PathOf(string relative)
    {
        return Path.Combine(Root, relative);
    }

    /// <summary>An analysis window a test made; the next Fresh() stops its panels' redrawing.</summary>
    public static Form2 Made(Form2 window)
    {
        foreach (string panel in new[] { "analysis", "rrp", "psd" })
            panels.Add(Reach.Get<painter>(window, panel));
        return window;
    }

    /// <summary>
    /// An empty database made from database\GI.sql, as the build makes it, and empty data folders.
    /// Earlier tests' analysis windows stop redrawing: together they would starve the message loop.
    /// </summary>
    public static void Fresh()
    {
        foreach (painter panel in panels)
            Reach.Get<Timer>(panel, "refreshTimer").Stop();
        panels.Clear();
        foreach (string dir in new[] { "therapy", "tempfile", "database" })
            if (Directory.Exists(PathOf(dir))) Directory.Delete(PathOf(dir), true);
        foreach (string name in new[] { "tmp.log", "tmp.dat" })
            File.Delete(PathOf(name));
        Directory.CreateDirectory(PathOf("therapy"));
        Directory.CreateDirectory(PathOf("database/picture"));
        using (SqliteConnection db = new SqliteConnection("Data Source=" + PathOf("database/GI.mdb")))
        {
            db.Open();
            using (SqliteCommand cmd = new SqliteCommand(File.ReadAllText(Path.Combine(Output, "database/GI.sql")), db))
                cmd.ExecuteNonQuery();
        }
    }

    /// <summary>Runs SQL on the program's database, as a test's setup or check.</summary>
    public static object Sql(string sql)
    {
        using (SqliteConnection db = new SqliteConnection("Data Source=" + PathOf("database/GI.mdb")))
        {
            db.Open();
            using (SqliteCommand cmd = new SqliteCommand(sql, db))
                return cmd.ExecuteScalar();
        }
    }

    public void Dispose()
    {
        foreach (string name in made)
        {
            string path = PathOf(name);
            if (Directory.Exists(path)) Directory.Delete(path, true);
            else if (File.Exists(path)) File.Delete(path);
        }
    }
}
