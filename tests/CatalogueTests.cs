/*
 * Drives cls_Song on a small Access database. InitDB and InitDBNotUpdate return before their work
 * is done, so each test polls IsInitBD or ActorTable before reading results. The tests check the
 * filled-in codes, singer lookup, header writing from a database row, gold-ID matching in
 * cls_Culture and the index-code helpers. MakeDatabase builds song table 90005 with two songs and
 * singer table 90006 copied from it. The first song has a spaced Chinese title, an unparsable date
 * and an empty Qindex, so the filled-in values can be told apart from the originals.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Threading;
using DaldeZo;
using Xunit;

public class CatalogueTests
{
    static string MakeDatabase(string dir)
    {
        string path = Path.Combine(dir, "songs.mdb");
        cls_Access db = new cls_Access(path);
        db.CreateTable("90005");
        SongHead first = SongFileTests.Song("1001", "SKYCV3");
        first.SingName = "你好 爱";
        first.Language = "国语";
        first.sex = "HM";
        first.data = "not a date";
        first.Qindex = "";
        SongHead second = SongFileTests.Song("1002", "SKYCV3");
        second.SingName = "Hello (Live)";
        second.Singer = "Ann";
        db.AddByList(new ArrayList { first, second });
        db.CreateStandardTable("90006");
        // The singer table takes its singers straight from the song table, so it holds Jay and
        // Ann.
        db.UpdateCammand("insert into 90006 (ACTOR, SEX, AREA, HOTHIT, BIHUA, QINDEX) select ACTOR, SEX, AREA, HOTHIT, BIHUA, QINDEX from 90005");
        return path;
    }

    static void WaitFor(Func<bool> done)
    {
        // Polls every 50 ms for up to 200 tries, about ten seconds, then asserts the condition so
        // a timeout fails the test rather than passing silently.
        for (int i = 0; i < 200 && !done(); i++)
        {
            Thread.Sleep(50);
        }
        Assert.True(done());
    }

    [Fact]
    public void InitDBFillsEveryRowInTheBackground()
    {
        string dir = SongFileTests.NewDir();
        string database = MakeDatabase(dir);
        File.WriteAllLines(Path.Combine(dir, "SongGlodID.txt"), new[] { "G-1||你好 爱||Jay", "G-2》Hello》Ann" });
        File.WriteAllLines(Path.Combine(dir, "SongDate.txt"), new[] { "你好 爱,Jay,2005-06-07" });
        cls_Song cs = new cls_Song();
        Assert.True(cs.IsShouldInitBD);

        // InitDB returns 0 and fills in the background; IsShouldInitBD goes from true to false
        // once the fill is done.
        Assert.Equal(0, cs.InitDB(database, "90005", CatalogueFileTests.MakeWordDb(dir), Path.Combine(dir, "SongGlodID.txt"), Path.Combine(dir, "SongDate.txt")));
        WaitFor(() => cs.IsInitBD);

        Assert.False(cs.IsShouldInitBD);
        DataRow row = cs.SongRows.Select("ID=1001")[0];
        // For 你好 爱 the codes are 你 N, 好 H, the space 0 and 爱 A, padded to five as NH0A0, while
        // Qindex skips the space to give NHA.
        Assert.Equal("NH0A0", row["G.BIHUA"]);
        Assert.Equal("NHA", row["G.QINDEX"]);
        Assert.Equal("004", row["G.LENGTHES"]);
        // The date and gold ID come from the two support files. Song 1002 has no date line and
        // keeps its own 2001-02-03.
        Assert.Equal(new DateTime(2005, 6, 7), row["G.DATE"]);
        Assert.Equal("G-1", row["G.SongGlodID"]);
        Assert.Equal(new DateTime(2001, 2, 3), cs.SongRows.Select("ID=1002")[0]["G.DATE"]);

        // A database file that does not exist gives code 1.
        Assert.Equal(1, new cls_Song().InitDB(Path.Combine(dir, "empty.mdb"), "90005", "", "", ""));
    }

    [Fact]
    public void InitDBNotUpdateLoadsTheSupportFilesAndSingers()
    {
        string dir = SongFileTests.NewDir();
        string database = MakeDatabase(dir);
        string beside = Path.GetDirectoryName(typeof(cls_Song).Assembly.Location);
        // SongDate.txt is expected beside the library assembly rather than at the path passed in,
        // so it is placed there and removed in finally even if the call throws.
        File.WriteAllLines(Path.Combine(beside, "SongDate.txt"), new[] { "Hello,Ann,2010-01-02" });
        cls_Song cs = new cls_Song();
        try
        {
            Assert.Equal(0, cs.InitDBNotUpdate(database, "90005", Path.Combine(dir, "none.txt"), ""));
        }
        finally
        {
            File.Delete(Path.Combine(beside, "SongDate.txt"));
        }
        WaitFor(() => cs.ActorTable != null);

        Assert.Equal(2, cs.SongRows.Rows.Count);
        Assert.Equal("2010-01-02", cs.GetPublicDate("Hello", "Ann"));
        Assert.NotNull(cs.DTWord);
        Assert.NotNull(cs.DTSong);
        // Jay's row in table 90006 gives HM, and an unknown singer comes back with Actor set to
        // nobody.
        Assert.Equal("HM", cs.GetStar("Jay").Sex);
        Assert.Equal("nobody", cs.GetStar("Nobody Known").Actor);

        cls_Song singers = new cls_Song(database);
        // Without a database every singer is nobody; given the path, the constructor loads singers
        // in the background.
        Assert.Equal("nobody", new cls_Song().GetStar("Jay").Actor);
        WaitFor(() => singers.ActorTable != null);
        Assert.Equal("Ann", singers.GetStar("Ann").Actor);
    }

    [Fact]
    public void AppWriteSongHeadWritesTheRowIntoTheFile()
    {
        string dir = SongFileTests.NewDir();
        string database = MakeDatabase(dir);
        string file = SongFileTests.NewSongFile(dir, "1001.mpg", 5000);
        cls_Song before = new cls_Song();
        before.InitDBNotUpdate(database, "90005", "", "");
        WaitFor(() => before.ActorTable != null);

        // The header is built from database row 1001, and the singer's sex is taken from table
        // 90006.
        Assert.True(before.AppWriteSongHead(file, "1001"));

        Assert.True(before.ReadFileToSongStar(file, out SongHead head, out Star star));
        Assert.Equal("SKYCV3", head.MagicID);
        Assert.Equal("1001", head.ID);
        Assert.Equal("你好 爱", head.SingName);
        Assert.Equal("国语", head.Language);
        Assert.Equal("Jay", star.Actor);
        Assert.Equal("HM", star.Sex);

        cls_Song after = new cls_Song();
        after.InitDB(database, "90005", "", "", "");
        WaitFor(() => after.IsInitBD);
        string second = SongFileTests.NewSongFile(dir, "1002.mpg", 5000);
        // After a full InitDB, song 1002 gets its date normalised to 2001-02-03.
        Assert.True(after.AppWriteSongHead(second, "1002"));
        Assert.True(after.ReadFileToSongStar(second, out head, out star));
        Assert.Equal("Hello (Live)", head.SingName);
        Assert.Equal("2001-02-03", head.data);
        Assert.Equal("nobody", star.Actor);
    }

    [Fact]
    public void AppWriteSongHeadRefusesWhatItCannotWrite()
    {
        string dir = SongFileTests.NewDir();
        string file = SongFileTests.NewSongFile(dir, "1001.mpg", 5000);
        cls_Song cs = new cls_Song();

        // Before any database is loaded, the write is refused with the load-failure message.
        Assert.False(cs.AppWriteSongHead(file, "1001"));
        Assert.Equal("数据库的载入失败！", cs.Message);

        cs.InitDBNotUpdate(MakeDatabase(dir), "90005", "", "");
        // The IDs 000, 12a and the absent 4040 are all refused, the last with a not-found message
        // naming the file, and the file is left without a header.
        Assert.False(cs.AppWriteSongHead(file, "000"));
        Assert.False(cs.AppWriteSongHead(file, "12a"));
        Assert.False(cs.AppWriteSongHead(file, "4040"));
        Assert.StartsWith("在数据库找不到[" + file + "]的记录", cs.Message);
        Assert.False(cs.IsWriten(file));
    }

    [Fact]
    public void GoldIDIsMatchedAfterTheRules()
    {
        string dir = SongFileTests.NewDir();
        // The gold-ID list separates fields with ||, and several singers are joined with ^. The
        // short line is dropped, leaving three rows. right.txt ties ID 1003 to its title and
        // singer.
        File.WriteAllLines(Path.Combine(dir, "ids.txt"), new[] { "G-1||Hello||Jay", "G-2||Hello||Ann^Bob", "G-3||Right Song||Right Singer", "short||line" });
        File.WriteAllLines(Path.Combine(dir, "right.txt"), new[] { "1003||Right Song||Right Singer" });
        cls_Culture culture = new cls_Culture(Path.Combine(dir, "ids.txt"), Path.Combine(dir, "right.txt"));
        cls_File rules = new cls_File("", "");
        DataTable titleRules = rules.CreateSong();
        titleRules.Rows.Add("(Live)");
        titleRules.Rows.Add("");
        titleRules.Rows.Add("[MTV]*");
        titleRules.Rows.Add("(Remix)");
        DataTable singerRules = rules.CreateSinger();
        singerRules.Rows.Add("周杰伦", "Jay");

        string song = "Hello (Live) [MTV] 2";
        string singer = "周杰伦";
        // The title rules turn Hello (Live) [MTV] 2 into Hello: [MTV]* also removes what follows
        // it, and the empty rule changes nothing. The singer rule maps 周杰伦 to Jay, and both values
        // come back changed through ref.
        Assert.Equal("G-1", culture.GetGlodID(ref song, ref singer, "1001", titleRules, singerRules));
        Assert.Equal("Hello", song);
        Assert.Equal("Jay", singer);

        song = "Wrong";
        singer = "Nobody";
        // With no title match, ID 1003 is found in the correction list and its singer replaces the
        // one passed in.
        Assert.Equal("G-3", culture.GetGlodID(ref song, ref singer, "1003", titleRules, singerRules));
        Assert.Equal("Right Singer", singer);

        // A singer pair split by VS matches the ^ entry in either order and any case, but a single
        // name from the pair does not.
        Assert.Equal("G-2", culture.Compare("Hello", "annVSbob"));
        Assert.True(culture.CompareSinger("Ann^Bob", "ANN^BOB"));
        Assert.Equal("G-2", culture.Compare("Hello", "Bob VS Ann"));
        Assert.False(culture.CompareSinger("Ann^Bob", "Ann"));
        Assert.Equal("", culture.Compare("Hello", "Bob"));
        Assert.Equal("", culture.Compare("Hello", "Carl"));
        Assert.Equal(3, culture.DTCulture.Rows.Count);
    }

    [Fact]
    public void IndexCodesAreComputed()
    {
        cls_Song cs = new cls_Song();
        cs.DTWord = cs.GetDWdateBySQLite(CatalogueFileTests.MakeWordDb(SongFileTests.NewDir()));
        cs.DTSongPublicDate = cs.GetSongPublicDate("");

        // Unknown characters count as 0 in BiHua, which is padded to five, while Qindex skips
        // them.
        Assert.Equal("NHA00", cs.GetBiHua("你好爱"));
        Assert.Equal("N0000", cs.GetBiHua("你x"));
        Assert.Equal("NHA", cs.GetQindex("你好x爱"));
        // Each word part, split by space, - or ~, adds its first letter, each known Chinese
        // character adds its own letter, and digits are kept whole.
        Assert.Equal("NHAB12", cs.GetQindexBySName("你好 爱-Bob~12"));
        Assert.Equal("A123", cs.GetQindexBySName("ABC 123"));
        Assert.Equal("007", cs.GetLength("你好 ABC", "国语"));
        Assert.Equal("002", cs.GetLength("Hi You", "国语"));
        // A title made only of digits gives Digit, an English title gives its first letter in
        // upper case, and an empty title gives an empty string.
        Assert.Equal("Digit", cs.GetLength("123", "国语"));
        Assert.Equal("H", cs.GetLength("hello", "English"));
        Assert.Equal("009", cs.GetLength("一二三四五六七八九十", "国语"));
        Assert.Equal("", cs.GetLength("", "国语"));
        // With no matching date, or no date table at all, the default 1900-1-1 is returned.
        Assert.Equal("1900-1-1", cs.GetPublicDate("Hello", "Ann"));
        Assert.Equal("1900-1-1", new cls_Song().GetPublicDate("Hello", "Ann"));
    }
}
