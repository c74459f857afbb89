/*
 * Unit tests fix the exact outputs of the logger, the singer category lookups and the text and
 * byte helpers for chosen inputs.
 */
using System.IO;
using DaldeZo;
using Xunit;

public class UtilsTests
{
    [Fact]
    public void LogLinesAreAppended()
    {
        // The log sits in a "logs" subfolder of a fresh directory, and each message becomes its
        // own line ending in "|" plus its text.
        string file = Path.Combine(SongFileTests.NewDir(), "logs", "run.log");
        Logs log = new Logs(file);

        Assert.True(log.IsInitSuccess);
        Assert.True(log.WriteMsg("one"));
        Assert.True(log.WriteMsg("two"));

        string[] lines = File.ReadAllLines(file);
        Assert.Equal(2, lines.Length);
        Assert.EndsWith("|two", lines[1]);

        // A bare file name with no folder part must fail to initialise, and later writes then
        // return false.
        Logs noFolder = new Logs("run.log");
        Assert.False(noFolder.IsInitSuccess);
        Assert.False(noFolder.WriteMsg("lost"));
    }

    [Fact]
    public void SingerCategoriesAreNamed()
    {
        Assert.Equal("港台男歌星", SongBookUtils.SexToType("hm"));
        Assert.Equal("乐队组合", SongBookUtils.SexToType("B"));
        Assert.Equal("不存在", SongBookUtils.SexToType("X"));
        Assert.Equal("国外女歌星", SongBookUtils.TypeToSex("国外女歌星"));
    }

    [Fact]
    public void TextIsCleanedAndPacked()
    {
        Assert.Equal("it`s a", Utils.FilterSQL(" it's;a\r\n "));
        Assert.Equal("Hello", Utils.FilterString("Hello (Live) [MTV]"));
        Assert.Equal("(Live)x", Utils.FilterString("(Live)x"));
        Assert.Equal("a)b x]y", Utils.FilterString("a)b(c) x]y[z]"));

        // With length 4 the result is 5 bytes: at most 3 text bytes, then zero padding, and null
        // gives all zeros.
        Assert.Equal(new byte[] { 97, 98, 99, 0, 0 }, Utils.ByteToLength("abcdef", 4));
        Assert.Equal(new byte[] { 97, 98, 0, 0, 0 }, Utils.ByteToLength("ab", 4));
        Assert.Equal(new byte[5], Utils.ByteToLength(null, 4));
        Assert.Equal("ab", Utils.ByteToString(new byte[] { 97, 0, 98, 0 }));
        // Without a count every zero byte is skipped; with a count of 3, reading stops at the
        // first zero byte.
        Assert.Equal("a", Utils.ByteToString(new byte[] { 97, 0, 98, 0 }, 3));
        Assert.Equal("", Utils.ByteToString(new byte[] { 0, 98 }, 1));
        Assert.Equal("", Utils.ByteToString(null));
    }
}
