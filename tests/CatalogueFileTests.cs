/*
 * Covers the support files that cls_Song loads. These are filter rules written by cls_File and
 * read back by InitFilter, the character dictionary from an SQLite Word.db or from GetDWdate, and
 * release dates from a comma-separated text file. MakeWordDb is shared with CatalogueTests.
 */
using System.Data;
using System.IO;
using DaldeZo;
using Microsoft.Data.Sqlite;
using Xunit;

public class CatalogueFileTests
{
    /// <summary>
    /// Writes a three-character dictionary whose codes are easy to trace by hand. With it, 你好 gives
    /// BiHua NH000 and Qindex NH.
    /// </summary>
    internal static string MakeWordDb(string dir)
    {
        string path = Path.Combine(dir, "Word.db");
        using (SqliteConnection con = new SqliteConnection("Data Source=" + path))
        {
            con.Open();
            SqliteCommand cmd = con.CreateCommand();
            cmd.CommandText = "create table Word (Chiese text, Codes text, Spell text);"
                + "insert into Word values ('你', 'N3', 'N'), ('好', 'H2', 'H'), ('爱', 'A1', 'A');";
            cmd.ExecuteNonQuery();
        }
        return path;
    }

    [Fact]
    public void FilterRulesAreSavedAndLoaded()
    {
        string dir = SongFileTests.NewDir();
        string songPath = Path.Combine(dir, "Song.ini");
        string singerPath = Path.Combine(dir, "Singer.ini");
        cls_File file = new cls_File(songPath, singerPath);
        DataTable songRules = file.CreateSong();
        DataTable singerRules = file.CreateSinger();
        songRules.Rows.Add("(Live)");
        singerRules.Rows.Add("周杰伦", "Jay");

        file.WriteCondition(songRules, singerRules);
        // A singer line without a separator is appended after saving; the load below still yields
        // exactly one singer, so such a line is skipped.
        File.AppendAllText(singerPath, "no separator\n");
        cls_Song cs = new cls_Song();
        cs.InitFilter(songPath, singerPath);

        Assert.Equal("(Live)", Assert.Single(cs.DTSong.Select())[0]);
        DataRow singer = Assert.Single(cs.DTSinger.Select());
        Assert.Equal("周杰伦", singer[0]);
        Assert.Equal("Jay", singer[1]);
    }

    [Fact]
    public void DictionariesAndReleaseDatesAreLoaded()
    {
        string dir = SongFileTests.NewDir();
        cls_Song cs = new cls_Song();

        cs.DTWord = cs.GetDWdateBySQLite(MakeWordDb(dir));
        Assert.Equal(3, cs.DTWord.Rows.Count);
        Assert.Equal("NH000", cs.GetBiHua("你好"));
        Assert.Equal("NH", cs.GetQindex("你好"));

        string missing = Path.Combine(dir, "missing.db");
        // A missing dictionary gives an empty table and the file is not created. With no
        // dictionary, every character codes as 0, so 你好 gives 00000. A zero-byte file also gives
        // an empty table.
        cs.DTWord = cs.GetDWdateBySQLite(missing);
        Assert.Empty(cs.DTWord.Rows);
        Assert.False(File.Exists(missing));
        Assert.Equal("00000", cs.GetBiHua("你好"));
        File.WriteAllText(Path.Combine(dir, "empty.db"), "");
        Assert.Empty(cs.GetDWdateBySQLite(Path.Combine(dir, "empty.db")).Rows);

        // GetDWdate still returns rows when given a path to a file that does not exist, including
        // exactly one for 爱.
        DataTable builtIn = cs.GetDWdate(Path.Combine(dir, "Word.xml"));
        Assert.NotEmpty(builtIn.Rows);
        Assert.Single(builtIn.Select("Chiese='爱'"));

        string dates = Path.Combine(dir, "SongDate.txt");
        // Only the line with exactly three comma fields is kept, and its date stays text; a
        // missing file gives an empty table.
        File.WriteAllLines(dates, new[] { "你好,Jay,2001-02-03", "bad line", "a,b,c,d" });
        DataTable songDates = cs.GetSongPublicDate(dates);
        DataRow row = Assert.Single(songDates.Select());
        Assert.Equal("2001-02-03", row["PublicDate"]);
        Assert.Empty(cs.GetSongPublicDate(Path.Combine(dir, "none.txt")).Rows);
    }
}
