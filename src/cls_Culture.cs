/*
 * Cleans a song title and a singer name with editable rules, then looks up a matching ID in a
 * reference list. cls_File reads and writes two rule files into the tables built by CreateSong and
 * CreateSinger: title rules one per line, and singer replacements as two fields split by a
 * backtick. cls_Culture loads the reference list and an override list from "||"-separated files
 * into tables of the same shape. The caller fills the rule tables with ReadCondition and passes
 * them to GetGlodID. GetGlodID cleans the strings, applies any override found by ID, and hands the
 * result to Compare and CompareSinger.
 */
namespace DaldeZo{
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Reflection;


public class cls_File
{
    private string sSong="";
    private string sSinger="";

    public cls_File(string songPath,string singerPath)
    {
        this.sSong = songPath;
        this.sSinger = singerPath;
    }

    public DataTable CreateSong()
    { 
        DataTable dt = new DataTable();
        dt.Columns.Add("忽略条件");
        return dt;
    }
    public DataTable CreateSinger()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("原文字");
        dt.Columns.Add("替换文字");
        return dt;
    }
    public void ReadCondition(DataTable DTSong,DataTable DTSinger)
    { 
        string sRead=null;
        string[] v_array;
        DataRow dr = null;
        // Each table is cleared only when its file exists, so a missing file leaves the caller's
        // rows unchanged. Read errors are swallowed, which can leave a table partly filled.
        if(File.Exists(sSong))
        {
            DTSong.Rows.Clear();
            try
            {
            	using( StreamReader sr = new StreamReader(sSong) )
            	{
                	while((sRead = sr.ReadLine())!=null)
                	{
                	    dr = DTSong.NewRow();
                    	// Lines are trimmed and kept even when blank; GetGlodID skips empty rules.
                    	dr[0] = sRead.Trim();
                        DTSong.Rows.Add(dr);
                	}
                	sr.Close();
            	}
                
            }
            catch( Exception)
            {
                
            }
        }
        if(File.Exists(sSinger))
        { 
            DTSinger.Rows.Clear();
            try
            {
                using( StreamReader sr = new StreamReader(sSinger) )
                {               
   	                while((sRead = sr.ReadLine())!=null)
   	                {
   	                    v_array = sRead.Split('`');
   	                    // Only lines with exactly one backtick form a pair, so "AB`A-B" is kept,
   	                    // while "a`b`c" and lines without a backtick are dropped.
   	                    if (v_array.Length == 2)
                        {
                            dr = DTSinger.NewRow();
                            dr[0] = v_array[0];
                            dr[1] = v_array[1];
                            
                            DTSinger.Rows.Add(dr);
                        }   	                    
   	                }
                    sr.Close();
                }
                
            }
            catch(Exception)
            {
                
            }
        }
    }
    public void WriteCondition(DataTable DTSong, DataTable DTSinger)
    {
        try
        {
            // Both files are overwritten from the tables, and any error is swallowed. An error
            // while writing the title file also leaves the singer file unwritten. A singer text
            // containing a backtick is written, but it is dropped on the next ReadCondition.
            using (StreamWriter sw = new StreamWriter(sSong))
            {
                
                foreach (DataRow dr in DTSong.Rows)
                {
                    sw.WriteLine(dr[0]);
                }
                sw.Close();
            }

            using (StreamWriter sw = new StreamWriter(sSinger))
            {
                foreach (DataRow dr in DTSinger.Rows)
                {
                    sw.WriteLine(dr[0] + "`" + dr[1]);
                }
                sw.Close();
            }
        }
        catch(Exception)
        {}
    }

}

/// <summary>
/// 判断歌曲ID
/// </summary>
public class cls_Culture : IDisposable
{
	
    
    public DataTable RightSong;//正确的Song表
    public DataTable DTCulture;// 配置文件表
    public string msg = "";//出错消息
    public cls_Culture(string guididPath,string rightpath)
    {
        int i = 0;
        // The default reference file is SongGlodID.txt in the folder of the running assembly; an
        // empty guididPath keeps it, and any other value replaces it.
        i = Assembly.GetExecutingAssembly().Location.LastIndexOf(Path.DirectorySeparatorChar);
        string path = Assembly.GetExecutingAssembly().Location.Substring(0, i) + Path.DirectorySeparatorChar + "SongGlodID.txt";
        if (guididPath != "")
        {
            path = guididPath;
        }
        DTCulture = GetContext(path);
        InitRightSong(rightpath);
    }
    public void Dispose()
    {
        DTCulture.Dispose();
        RightSong.Dispose();
    }
    
    private DataTable MakeTable()
    {
        // The five columns are string columns. GetTableByFile fills ID, Song and Singer on every
        // row it adds, but Language and MtvOrVcd only for five-field lines.
        DataTable table = new DataTable();
        table.Columns.Add("ID");
        table.Columns.Add("Song");
        table.Columns.Add("Singer");
        table.Columns.Add("Language");//导入语言
        table.Columns.Add("MtvOrVcd");


         return table;
    }

    /// <summary>
    /// 对RightSong表进行读数据
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public Boolean InitRightSong(string path)
    {
        // The old table is disposed before it is replaced. A missing file yields an empty table,
        // and the method still returns true.
        if (RightSong != null)
        {
            RightSong.Dispose();
            RightSong = null;
        }
        RightSong = InitTableByPath(path);
        
        return true;
    }
    /// <summary>
    /// 把指定路径文件的内容赋到表中
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public DataTable InitTableByPath(string path)
    {
        DataTable DT = null;
        DT = MakeTable();
        GetTableByFile(path, DT);
        return DT;
    }
    /// <summary>
    /// 把配置文件的内容赋到表中
    /// </summary>
    /// <param name="sPath"></param>
    /// <returns></returns>
    public DataTable GetContext(string sPath)
    {
        DataTable DT = MakeTable();
        GetTableByFile(sPath, DT);
        return DT;
    }
    /// <summary>
    /// 把指定路径的文件的内容赋到指定表中
    /// </summary>
    /// <param name="sPath"></param>
    /// <param name="table"></param>
    /// <returns></returns>
    public Boolean GetTableByFile(string sPath, DataTable table)
    {
        string readCnt = null;
        string[] array = null;
        string Temp = null;
        DataRow row = null;
        if (table == null)
        {
            return false;
        }
        // Rows are cleared before the existence check, so a missing file empties the table and
        // returns true.
        table.Rows.Clear();
        if (!File.Exists(sPath))
        {
            return true; ;
        }
        try
        {
            using (StreamReader SR = new StreamReader(sPath, System.Text.Encoding.UTF8))
            {
                while ((readCnt = SR.ReadLine()) != null)
                {
                    // "||" is turned into "》" before splitting, so a "》" already in the line also
                    // splits it. "7||Song||Singer" gives three fields, and a line with fewer than
                    // three is dropped.
                    Temp = readCnt.Replace("||", "》");
                    array = Temp.Split('》');
                    if (array.Length >= 3)
                    {


                        row = table.NewRow();
                        row["ID"] = array[0];//ID
                        // Song and Singer pass through FilterSQL, so a quote in a stored title
                        // becomes a backtick; the ID is kept as read.
                        row["Song"] = Utils.FilterSQL(array[1]);//song
                        row["Singer"] = Utils.FilterSQL(array[2]);//Singer
                        if (array.Length == 5)
                        {
                            row["Language"] = array[3];
                            row["MtvOrVcd"] = array[4];
                            
                        }
                        
                        table.Rows.Add(row);
                    }
                }

            }
        }
        catch (Exception er)
        {
            // On a read error the message is kept in msg, and the rows read so far stay in the
            // table.
            msg = er.Message;
            return false;
        }
        return true;
    }
    /// <summary>
    /// 一次进入已经初始化了的，节约时间
    /// </summary>
    /// <param name="song"></param>
    /// <param name="Singer"></param>
    /// <param name="id"></param>
    /// <param name="DTSong"></param>
    /// <param name="DTSinger"></param>
    /// <returns></returns>
    public string GetGlodID(ref string song, ref string Singer, string id, DataTable DTSong, DataTable DTSinger)
    {
        
        string sRule = null;
        int i = 0;
        if (DTSong != null)
        {
            foreach (DataRow dr in DTSong.Rows)
            {
                sRule = dr[0].ToString().Trim();
                // A rule containing "*" loses its last character and the title is cut where the
                // remainder first occurs, keeping the trimmed text before it. So "Live*" turns
                // "Hello Live 2" into "Hello". Other rules remove every occurrence of the rule
                // text. Each rule works on the result of the rules before it. An empty rule (a
                // blank line) is skipped, because String.Replace throws on an empty search value.
                if (sRule == "")
                {
                    continue;
                }
                if (sRule.IndexOf("*") != -1)
                {
                    sRule = sRule.Substring(0, sRule.Length - 1);
                    i = song.IndexOf(sRule);
                    if (i != -1)
                    {
                        song = song.Substring(0, i).Trim();
                    }
                }
                else
                {
                    song = song.Replace(sRule, "");
                }
            }
        }
        

        // Pairs apply in table order: each replaces every occurrence of its first text with its
        // second and trims, so later pairs see the output of earlier ones. Pairs with an empty
        // first text are skipped.
        if (DTSinger != null)
        {
            foreach (DataRow dr in DTSinger.Rows)
            {
                if (dr[0].ToString() != "")
                {
                    Singer = Singer.Replace(dr[0].ToString(), dr[1].ToString()).Trim();
                }
            }
        }
        if (RightSong != null)
        {
            // Quotes in the ID are doubled so the filter expression stays valid, and a null ID is
            // searched as empty. A matching override row replaces both cleaned values, and because
            // song and Singer are ref parameters, the caller sees these final strings.
            DataRow[] arrayDR = RightSong.Select(" ID= '" + (id ?? "").Replace("'", "''") + "'");
            if (arrayDR != null)
            {
                if (arrayDR.Length > 0)
                {
                    DataRow dr1 = arrayDR[0];
                    song = dr1["Song"].ToString();
                    Singer = dr1["Singer"].ToString();
                }
            }
        }
        return Compare(song, Singer);
    }
    /// <summary>
    /// 找到相应的ID返回
    /// </summary>
    /// <param name="sName"></param>
    /// <param name="sAction"></param>
    /// <returns></returns>
    public string Compare(string sName, string sAction)
    {
        string sGlodID = "";
        string sCultyre = "";
        DataRow[] row = null;
        if (DTCulture == null)
        {
            return "";
        }
        if (DTCulture.Rows.Count == 0)
        {
            return "";
        }
        try
        {
            // Select compares Song for equality, which DataTable does case-insensitively unless
            // CaseSensitive is set. An expression error is swallowed and leads to "". Of the rows
            // found, the first whose singer passes CompareSinger supplies the ID; an empty table
            // or no match gives "".
            row = DTCulture.Select(" Song= '" + (sName ?? "").Replace("'", "''") + "'");
        }
        catch (Exception)
        {
        }
        if (row != null)
        {
            foreach (DataRow dr in row)
            {
                sCultyre = dr["Singer"].ToString();
                if (CompareSinger(sCultyre, sAction))
                {
                    sGlodID = dr["ID"].ToString();
                    break;
                }
            }
        }
        return sGlodID;
    }
    /// <summary>
    /// 比较歌手名
    /// </summary>
    /// <param name="sCultyre"></param>
    /// <param name="sWe"></param>
    /// <returns></returns>
    public Boolean CompareSinger(string sCultyre, string sWe)
    {
        

        string[] array = null;
        // Both names are lower-cased after "VS" in the candidate is turned into "^". A reference
        // singer holding "^" lists names that must all appear in the candidate, so "A^B" matches
        // "B VS A" because "b ^ a" contains "a" and "b". Without "^", the two names must be equal,
        // and the second check also ignores surrounding spaces.
        string sWeTemp = sWe.Replace("VS", "^");
        sWeTemp = sWeTemp.ToLower();
        sCultyre = sCultyre.ToLower();
        if (sCultyre.IndexOf("^") != -1)
        {
            array = sCultyre.Split('^');
            foreach (string s in array)
            {
                if (!sWeTemp.Contains(s))
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            if (sCultyre == sWeTemp)
            {
                return true;
            }
        }
        if (sWeTemp.Trim() == sCultyre.Trim())
        {
            return true;
        }
        return false;
    }
   
    
}
}
