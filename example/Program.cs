// The library as a caller uses it: a song database, song files named by ID, the background pass
// that fills in every song's codes, then a header written into each file and read back.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Threading;
using DaldeZo;
using Microsoft.Data.Sqlite;

string folder = args.Length > 0 ? args[0] : Path.Combine(Path.GetTempPath(), "daldezo-" + Path.GetRandomFileName());
Directory.CreateDirectory(folder);
string database = Path.Combine(folder, "songs.mdb");
string wordPath = Path.Combine(folder, "Word.db");
string glodIdPath = Path.Combine(folder, "SongGlodID.txt");

// The single-character dictionary and the gold-ID list.
File.Delete(wordPath);
using (SqliteConnection con = new SqliteConnection("Data Source=" + wordPath))
{
    con.Open();
    SqliteCommand create = new SqliteCommand("create table Word (Chiese text, Codes text, Spell text)", con);
    create.ExecuteNonQuery();
    foreach (string[] word in new[] { new[] { "月", "Y4", "Y" }, new[] { "亮", "L9", "L" }, new[] { "朋", "P8", "P" }, new[] { "友", "Y4", "Y" } })
    {
        SqliteCommand insert = new SqliteCommand("insert into Word values (@c, @code, @spell)", con);
        insert.Parameters.AddWithValue("@c", word[0]);
        insert.Parameters.AddWithValue("@code", word[1]);
        insert.Parameters.AddWithValue("@spell", word[2]);
        insert.ExecuteNonQuery();
    }
}
File.WriteAllLines(glodIdPath, new[] { "G-0001||月亮||Lin", "G-0002||朋友||Zhou" });

// Table 90005 with a few songs, and the singer table 90006 made from them.
cls_Access db = new cls_Access(database);
File.Delete(database);
db.CreateTable("90005");
ArrayList songs = new ArrayList();
string[][] sample = { new[] { "101", "月亮", "Lin", "HF" }, new[] { "102", "朋友", "Zhou", "HM" }, new[] { "103", "Hello", "Band", "B" } };
foreach (string[] s in sample)
{
    SongHead song = new SongHead();
    song.MagicID = "SKYCV3";
    song.ID = s[0];
    song.SingName = s[1];
    song.Singer = s[2];
    song.sex = s[3];
    song.Language = s[2] == "Band" ? "English" : "国语";
    songs.Add(song);
}
db.AddByList(songs);
db.CreateStandardTable("90006");
db.UpdateCammand("insert into 90006 (ACTOR, SEX) select ACTOR, SEX from 90005");

// Song files of some KB, named by ID.
foreach (string[] s in sample)
{
    File.WriteAllBytes(Path.Combine(folder, s[0] + ".mpg"), new byte[5000]);
}

cls_Song cs = new cls_Song(database);
int code = cs.InitDB(database, "90005", wordPath, glodIdPath, "");
if (code != 0)
{
    Console.WriteLine("InitDB failed (" + code + "): " + cs.Message);
    return 1;
}
while (!cs.IsInitBD || cs.ActorTable == null)
{
    Thread.Sleep(50);
}
foreach (DataRow file in cs.GetAllSongByDisk(folder).Rows)
{
    if (!cs.AppWriteSongHead(file["PATH"].ToString(), file["ID"].ToString()))
    {
        Console.WriteLine(cs.Message);
        continue;
    }
    SongHead head = cs.ReadFile(file["PATH"].ToString());
    Console.WriteLine(head.MagicID + " ID " + head.ID + " | " + head.SingName + " | " + head.Singer + " | gold ID " + head.GlodID
        + " | BiHua " + head.BiHuai + " | Qindex " + head.Qindex + " | length " + head.LengThes + " | " + head.data);
}
Console.WriteLine("Sample data in " + folder);
return 0;
