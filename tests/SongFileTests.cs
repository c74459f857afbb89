/*
 * Provides helpers shared with the other test classes: temporary folders, zero-filled song files
 * and a standard SongHead. Also tests the song header itself: writing it, detecting it and reading
 * it back. Further tests move a header found at offset 532 to the tail, list .mpg files by ID, and
 * check the messages for files without a usable header.
 */
using System.IO;
using DaldeZo;
using Xunit;

public class SongFileTests
{
    internal static string NewDir()
    {
        string dir = Path.Combine(Path.GetTempPath(), "daldezo-" + Path.GetRandomFileName());
        Directory.CreateDirectory(dir);
        return dir;
    }

    internal static string NewSongFile(string dir, string name, int size)
    {
        string path = Path.Combine(dir, name);
        File.WriteAllBytes(path, new byte[size]);
        return path;
    }

    /// <summary>
    /// The fixed values here (singer Jay, gold ID G plus the ID, date 2001-2-3, Anlog L, FileLeng
    /// 4096) are what the other tests compare against.
    /// </summary>
    internal static SongHead Song(string id, string magic)
    {
        SongHead song = new SongHead();
        song.MagicID = magic;
        song.ID = id;
        song.GlodID = "G" + id;
        song.SingName = "Song " + id;
        song.Singer = "Jay";
        song.Qindex = "S";
        song.data = "2001-2-3";
        song.Anlog = "L";
        song.FileLeng = "4096";
        return song;
    }

    [Theory]
    [InlineData(true, "SKYCV3")]
    [InlineData(false, "SKYCV2")]
    public void WrittenHeaderIsReadBack(bool isNewTable, string magic)
    {
        string file = NewSongFile(NewDir(), "1001.mpg", 3000);
        Star star = new Star();
        star.Actor = "Jay";
        star.Sex = "HM";
        star.Qindex = "J0000";
        SongHead song = Song("1001", magic);
        song.SingName = "你好";
        song.Language = "国语";
        cls_Song cs = new cls_Song();

        Assert.False(cs.IsWriten(file));
        Assert.True(cs.WriteFile(file, song, star, isNewTable));

        // The 3000-byte file is 3072 bytes, 3 × 1024, after the write. The date text 2001-2-3
        // reads back as 2001-02-03.
        Assert.Equal(3072, new FileInfo(file).Length);
        Assert.True(cs.IsWriten(file));
        SongHead read = cs.ReadFile(file);
        Assert.Equal(magic, read.MagicID);
        Assert.Equal("1001", read.ID);
        Assert.Equal("你好", read.SingName);
        Assert.Equal("国语", read.Language);
        Assert.Equal("2001-02-03", read.data);
        // FileLeng comes back only for the SKYCV3 new-table form, and is null for SKYCV2.
        Assert.Equal(isNewTable ? "4096" : null, read.FileLeng);
        Assert.True(cs.ReadFileToSongStar(file, out SongHead head, out Star readStar));
        Assert.Equal("Jay", head.Singer);
        Assert.Equal("Jay", readStar.Actor);
        Assert.Equal("HM", readStar.Sex);
        Assert.Equal("J0000", readStar.Qindex);
    }

    [Fact]
    public void FileTopToFoodCopiesHeaderAt532ToTail()
    {
        string dir = NewDir();
        cls_Song cs = new cls_Song();
        string source = NewSongFile(dir, "source.mpg", 2048);
        cs.WriteFile(source, Song("1001", "SKYCV3"), new Star(), false);
        byte[] bytes = new byte[4096];
        // The bytes from 1024 to 2047 of the written file are placed at offset 532 of a blank
        // 4096-byte file. There, ReadFile still finds ID 1001 but IsWriten is false.
        System.Array.Copy(File.ReadAllBytes(source), 1024, bytes, 532, 1024);
        string file = Path.Combine(dir, "1001.mpg");
        File.WriteAllBytes(file, bytes);
        Assert.False(cs.IsWriten(file));
        Assert.Equal("1001", cs.ReadFile(file).ID);

        // After the move to the tail, IsWriten and ReadFile agree on the header.
        Assert.True(cs.FileTopToFood(file));

        Assert.True(cs.IsWriten(file));
        SongHead read = cs.ReadFile(file);
        Assert.Equal("SKYCV3", read.MagicID);
        Assert.Equal("Song 1001", read.SingName);
    }

    [Fact]
    public void GetAllSongByDiskListsMpgFilesByName()
    {
        string dir = NewDir();
        NewSongFile(dir, "12345.mpg", 10);
        NewSongFile(dir, "678.mpg", 10);
        NewSongFile(dir, "9.txt", 10);
        cls_Song cs = new cls_Song();

        System.Data.DataTable songs = cs.GetAllSongByDisk(dir);

        // Only .mpg files are listed, the ID is the file name without its extension, and a missing
        // folder gives an empty table.
        Assert.Equal(2, songs.Rows.Count);
        Assert.Single(songs.Select("ID='12345' and PATH='" + Path.Combine(dir, "12345.mpg") + "'"));
        Assert.Single(songs.Select("ID='678'"));
        Assert.Empty(cs.GetAllSongByDisk(Path.Combine(dir, "missing")).Rows);
    }

    [Fact]
    public void FilesWithoutAHeaderAreReported()
    {
        string dir = NewDir();
        string blank = NewSongFile(dir, "blank.mpg", 4096);
        string shortFile = NewSongFile(dir, "short.mpg", 500);
        string missing = Path.Combine(dir, "missing.mpg");
        cls_Song cs = new cls_Song();

        // A zero-filled 4096-byte file has no header. ReadFile gives an empty SongHead with a
        // message, ReadFileToSongStar still returns true, and FileTopToFood fails naming the file.
        Assert.Null(cs.ReadFile(blank).ID);
        Assert.Equal("此文件还没有写放头文件，请先写入头文件", cs.Message);
        Assert.True(cs.ReadFileToSongStar(blank, out SongHead head, out Star star));
        Assert.Null(head.ID);
        Assert.False(cs.FileTopToFood(blank));
        Assert.Equal(blank + "信息不存在！", cs.Message);

        cs.Message = "";
        Assert.Null(cs.ReadFile(shortFile).ID);
        Assert.NotEqual("", cs.Message);
        // For a 500-byte file, ReadFileToSongStar and IsWriten are false, unlike for the blank
        // 4096-byte file.
        Assert.False(cs.ReadFileToSongStar(shortFile, out head, out star));
        Assert.False(cs.IsWriten(shortFile));

        Assert.Null(cs.ReadFile(missing).ID);
        Assert.Equal("找不到[" + missing + "]文件", cs.Message);
        Assert.False(cs.ReadFileToSongStar(missing, out head, out star));
        Assert.False(cs.IsWriten(missing));
        // WriteFile fails for a missing file and for an empty SongHead.
        Assert.False(cs.WriteFile(missing, Song("1001", "SKYCV3"), star, true));
        Assert.False(cs.WriteFile(blank, new SongHead(), star, true));
    }
}
