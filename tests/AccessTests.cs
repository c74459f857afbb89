/*
 * Exercises cls_Access against a fresh database file in each test. The tests create the song table
 * and the standard table, add and probe columns, and run commands and queries. They also import
 * song records from files that carry headers, from lists of SongHead and from a DataTable. Each
 * test gets its own temporary folder through SongFileTests.NewDir, so no state is shared between
 * tests. Records come from SongFileTests.Song, whose fixed field values are what the assertions
 * compare against.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using DaldeZo;
using Xunit;

public class AccessTests
{
    static cls_Access NewDatabase(out string path)
    {
        // The path points into a new, empty folder, so each test starts with no database file.
        path = Path.Combine(SongFileTests.NewDir(), "songs.mdb");
        return new cls_Access(path);
    }

    [Fact]
    public void CreateTablesInANewDatabase()
    {
        cls_Access db = NewDatabase(out string path);

        // CreateDatabase is expected to fail and leave a message, yet creating tables afterwards
        // still succeeds and the file exists once they are made.
        Assert.False(db.CreateDatabase(path));
        Assert.NotEqual("", db.Message);
        Assert.True(db.CreateTable("90005"));
        Assert.True(db.CreateStandardTable("90007"));

        Assert.True(File.Exists(path));
        // The song table made by CreateTable has FileLeng, while the standard table has DATE but
        // no FileLeng; creating 90005 a second time returns false.
        Assert.True(db.HasColumn("90005", "FileLeng"));
        Assert.True(db.HasColumn("90007", "DATE"));
        Assert.False(db.HasColumn("90007", "FileLeng"));
        Assert.False(db.CreateTable("90005"));
    }

    [Fact]
    public void InitializeDatabaseAddsTheDateColumn()
    {
        cls_Access db = NewDatabase(out _);
        // The table starts with only an ID column, so InitializeDatabase has a date column to add;
        // running it again on a table that already has one still returns true.
        Assert.True(db.UpdateCammand("create table 90005 ([ID] VarChar(255))"));
        Assert.False(db.HasColumn("90005", "date"));

        Assert.True(db.InitializeDatabase("90005"));

        // HasColumn matches regardless of case (date against DATE, name against NAME) and is false
        // for a table that does not exist.
        Assert.True(db.HasColumn("90005", "date"));
        Assert.True(db.InitializeDatabase("90005"));
        Assert.True(db.AddColumn("90005", "NAME", "VarChar(60)"));
        Assert.True(db.HasColumn("90005", "name"));
        Assert.False(db.HasColumn("90404", "ID"));
    }

    [Fact]
    public void CommandsAndQueriesRun()
    {
        cls_Access db = NewDatabase(out _);
        db.CreateTable("90005");
        db.AddByList(new ArrayList { SongFileTests.Song("1001", "SKYCV3") });

        DataTable rows = db.ExceCammand("select ID, ACTOR, DATE from 90005");
        Assert.Equal("Jay", rows.Rows[0]["ACTOR"]);
        // The record's date text 2001-2-3 comes back as a DateTime, not as text.
        Assert.Equal(new DateTime(2001, 2, 3), rows.Rows[0]["DATE"]);
        Assert.True(db.UpdateCammand("delete from 90005"));
        Assert.Empty(db.ExceCammand("select ID from 90005").Rows);

        // A command on a missing table returns false, and a query on one returns null; both leave
        // an error naming the table. Message is cleared in between so the second check proves the
        // query set it.
        Assert.False(db.UpdateCammand("delete from nowhere"));
        Assert.Contains("nowhere", db.Message);
        db.Message = "";
        Assert.Null(db.ExceCammand("select * from nowhere"));
        Assert.Contains("nowhere", db.Message);
    }

    [Fact]
    public void HeadersOfAFolderAreImported()
    {
        string dir = SongFileTests.NewDir();
        cls_Song cs = new cls_Song();
        // Three files get a SKYCV3 header written as a new table, one gets a SKYCV2 header, and
        // 1005.mpg gets no header at all.
        foreach (string id in new[] { "1001", "0002", "9003" })
        {
            cs.WriteFile(SongFileTests.NewSongFile(dir, id + ".mpg", 3000), SongFileTests.Song(id, "SKYCV3"), new Star(), true);
        }
        cs.WriteFile(SongFileTests.NewSongFile(dir, "1004.mpg", 3000), SongFileTests.Song("1004", "SKYCV2"), new Star(), false);
        SongFileTests.NewSongFile(dir, "1005.mpg", 3000);
        cls_Access db = NewDatabase(out _);
        db.CreateTable("90005");
        db.IsNotWrite = true;

        Assert.True(db.AddByFile(dir));

        DataTable rows = db.ExceCammand("select ID, NAME, DATE, Anlog, FileLeng from 90005 order by ID");
        // Sorted by ID, the first two rows are 1001 and 1004, so 0002 is not among them. The
        // SKYCV3 header keeps Anlog L and the SKYCV2 one gives an empty Anlog. FileLeng is null
        // even though the song carried 4096.
        Assert.Equal(new object[] { "1001", "1004" }, new[] { rows.Rows[0]["ID"], rows.Rows[1]["ID"] });
        Assert.Equal("Song 1001", rows.Rows[0]["NAME"]);
        Assert.Equal(new DateTime(2001, 2, 3), rows.Rows[0]["DATE"]);
        Assert.Equal("L", rows.Rows[0]["Anlog"]);
        Assert.Equal("", rows.Rows[1]["Anlog"]);
        Assert.Equal(DBNull.Value, rows.Rows[0]["FileLeng"]);

        cls_Access standard = NewDatabase(out _);
        standard.CreateStandardTable("90005");
        standard.IsNotWrite = true;
        Assert.True(standard.AddStandardByFile(dir));
        // Importing the same folder into the standard table yields exactly two rows.
        Assert.Equal(2, standard.ExceCammand("select ID from 90005").Rows.Count);
    }

    [Fact]
    public void SongRecordsAreImportedFromListsAndTables()
    {
        cls_Access db = NewDatabase(out _);
        db.CreateTable("90005");
        SongHead badDate = SongFileTests.Song("1003", "SKYCV2");
        badDate.data = "not a date";

        // Four records go in: two normal ones, one with an unparsable date and one with an empty
        // ID. Three rows come back, so the empty-ID record is dropped. The bad date is stored as
        // null and leaves a message, yet the call still returns true.
        Assert.True(db.AddByList(new ArrayList { SongFileTests.Song("1001", "SKYCV3"), SongFileTests.Song("1002", "SKYCV2"), badDate, SongFileTests.Song("", "SKYCV3") }));

        DataTable rows = db.ExceCammand("select ID, GlodID, DATE, Anlog, FileLeng from 90005 order by ID");
        Assert.Equal(3, rows.Rows.Count);
        Assert.Equal("G1001", rows.Rows[0]["GlodID"]);
        // Rows by ID are 1001, 1002 and 1003. The SKYCV3 record keeps FileLeng 4096 while the
        // SKYCV2 one stores an empty string.
        Assert.Equal("4096", rows.Rows[0]["FileLeng"]);
        Assert.Equal("", rows.Rows[1]["FileLeng"]);
        Assert.Equal(DBNull.Value, rows.Rows[2]["DATE"]);
        Assert.NotEqual("", db.Message);

        cls_Access standard = NewDatabase(out _);
        standard.CreateStandardTable("90005");
        Assert.True(standard.AddStandardTableByList(new ArrayList { SongFileTests.Song("2001", "SKYCV3") }));
        DataTable list = new DataTable();
        foreach (string column in new[] { "ID", "Name", "Actor", "Language", "LengThes", "Type", "DiskName", "File_Loca", "Area", "MtvOrVcd", "Sex", "BiHua", "Temp", "Qindex", "Hothit", "Date" })
        {
            list.Columns.Add(column);
        }
        // Only ID and Name get values, padded with spaces; the other fourteen cells stay null.
        list.Rows.Add(" 2002 ", "Hello ");
        Assert.True(standard.AddByDataTable(list));

        rows = standard.ExceCammand("select ID, NAME, DATE from 90005 order by ID");
        Assert.Equal("Song 2001", rows.Rows[0]["NAME"]);
        // The padded values are stored trimmed, and the missing date becomes 1900-01-01.
        Assert.Equal("2002", rows.Rows[1]["ID"]);
        Assert.Equal("Hello", rows.Rows[1]["NAME"]);
        Assert.Equal(new DateTime(1900, 1, 1), rows.Rows[1]["DATE"]);
        // AddByList fails on a table made by CreateStandardTable.
        Assert.False(standard.AddByList(new ArrayList { SongFileTests.Song("2003", "SKYCV3") }));
    }
}
