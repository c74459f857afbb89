/*
 * Gathers shared helpers: cleanup of titles and names, conversion between strings and zero-padded
 * UTF-8 byte buffers, a read-only value/text pair for list boxes, a mapping from singer codes to
 * category labels, and a file logger. The string and byte helpers are static and keep no state.
 * Logs prepares its directory once in the constructor and records the outcome, and each later
 * WriteMsg depends on that flag.
 */
using System;
using System.Data;
using System.Text;

namespace DaldeZo
{
    public class Utils
    {
        public Utils()
        {
        }

        //过滤函数,防止Sql注入
        public static string FilterSQL(string str)
        {
            // Substitutions run in order: line breaks are removed, a single quote becomes a
            // backtick, and semicolons, the text "1=1", pipes and angle brackets each become a
            // space. A final trim then drops any spaces this leaves at the ends, so "<a'b;c>"
            // gives "a`b c". A null input throws on the first Replace.
            string sResult = str;

            sResult = sResult.Replace("\r", "");
            sResult = sResult.Replace("\n", "");
            sResult = sResult.Replace("'", "`");
            sResult = sResult.Replace(";", " ");
            sResult = sResult.Replace("1=1", " ");
            sResult = sResult.Replace("|", " ");
            sResult = sResult.Replace("<", " ");
            sResult = sResult.Replace(">", " ");

            //去掉空格
            sResult = sResult.Trim();

            return sResult;
        }

        //过滤函数,去掉括号及中间的字符串
        public static string FilterString(string str)
        {
            // Removes each "(...)" group and then each "[...]" group, pairing an opening mark with
            // the first closing mark after it and repeating until none is left, then trims.
            // Example: "Song (Live)[HD]" becomes "Song [HD]", then "Song ", then "Song".
            string sResult = str;
            string sTempstr = str;
            int iPosBegin = -1;

            //去掉括号及里面的字符
            while (true)
            {
                iPosBegin = sResult.IndexOf("(");
                if (iPosBegin <= 0)
                {
                    break;
                }

                sTempstr = sResult.Substring(0, iPosBegin);

                iPosBegin = sResult.IndexOf(")", iPosBegin);

                if (iPosBegin <= 0)
                {
                    break;
                }
                sTempstr = sTempstr + sResult.Substring(iPosBegin + 1);
                sResult = sTempstr;
            }

            sResult = sTempstr;

            //去掉中括号及里面的字符
            while (true)
            {
                iPosBegin = sResult.IndexOf("[");
                if (iPosBegin <= 0)
                {
                    break;
                }

                sTempstr = sResult.Substring(0, iPosBegin);

                iPosBegin = sResult.IndexOf("]", iPosBegin);

                if (iPosBegin <= 0)
                {
                    break;
                }
                sTempstr = sTempstr + sResult.Substring(iPosBegin + 1);
                sResult = sTempstr;
            }

            //去掉空格
            sTempstr = sTempstr.Trim();

            return sTempstr;
        }

        //将字符串按指定的长度转为字节数组
        public static byte[] ByteToLength(string str, int iLength)
        {
            byte[] arrBy = null;
            // The result is iLength + 1 bytes and starts zero-filled; a null string returns it as
            // is. Longer text is cut to iLength - 1 bytes, and positions iLength - 1 and iLength
            // are zeroed, so at most iLength - 1 text bytes survive: "abcd" and "abcde" with
            // iLength 4 both give a b c 0 0.
            byte[] arrResult = new byte[iLength + 1];

            if (str == null)
            {
                return arrResult;
            }

            arrBy = System.Text.Encoding.UTF8.GetBytes(str);

            if (arrBy.Length <= iLength)
            {
                for (int i = 0; i <= arrBy.Length - 1; i++)
                {
                    arrResult[i] = arrBy[i];
                }
            }
            else
            {
                for (int i = 0; i < iLength - 1; i++)
                {
                    arrResult[i] = arrBy[i];
                }

            }

            arrResult[iLength - 1] = 0;
            arrResult[iLength] = 0;

            return arrResult;
        }

        //将字节转换为字符串
        public static string ByteToString(byte[] arrByte)
        {
            string sResult = "";

            if (arrByte == null)
            {
                return "";
            }

            // Every NUL character is removed, including ones between text, so the padding from
            // ByteToLength disappears.
            sResult = System.Text.Encoding.UTF8.GetString(arrByte);

            sResult = sResult.Replace("\0", "");

            return sResult;
        }

        //将字节按指定的长度转换为字符串
        public static string ByteToString(byte[] arrByte, int iLength)
        {
            // Copies bytes until the first zero or through index iLength into a zero-filled
            // buffer, so anything after the first zero is ignored, unlike the other overload.
            // arrByte needs iLength + 1 bytes unless a zero ends the copy sooner, or indexing
            // throws; a leading zero returns an empty string.
            byte[] arrByteTemp = new byte[iLength + 1];
            String sResult = "";

            if (arrByte == null)
            {
                return "";
            }

            for (int i = 0; i <= iLength; i++)
            {
                if (arrByte[i] == 0)
                    break;
                arrByteTemp[i] = arrByte[i];
            }

            //去掉空字符串
            if (arrByteTemp[0] == 0)
            {
                return "";
            }

            sResult = System.Text.Encoding.UTF8.GetString(arrByteTemp);

            sResult = sResult.Replace("\0", "");

            return sResult;
        }

    }

    // This class defines an item of a list box.
    public class ListItem
    {
        /// <summary>
        /// Both values are set only by the constructor; a null argument replaces the empty-string
        /// default with null.
        /// </summary>
        private string m_sValue = string.Empty;
        private string m_sText = string.Empty;

        public string Value
        {
            get { return m_sValue; }
        }

        public string Text
        {
            get { return m_sText; }
        }

        public ListItem(string value, string text)
        {
            m_sValue = value;
            m_sText = text;
        }
    }
}
namespace DaldeZo{
using System;
using System.Data.SqlClient;
using System.IO;
using Word;

public class SongBookUtils
{
    public static string SexToType(string sex)
    {
        string st = "";
        // Upper-casing makes the codes case-insensitive, so "hm" and "HM" give the same label. The
        // codes cover mainland, Hong Kong/Taiwan and foreign male and female singers plus bands;
        // any other code gives the "does not exist" label, and a null code throws.
        switch (sex.ToUpper())
        { 
            case "M":
                st ="大陆男歌星";
                break;
            case "F":
                  st ="大陆女歌星";
                break;
            case "B":
                st ="乐队组合";
 	           break;
            case "HM":
                st="港台男歌星";
                break;
            case "HF":
                st ="港台女歌星";
                break;
            case "WM":
                st = "国外男歌星";
                break;
            case "WF":
                st = "国外女歌星";
                break;
            default:
                st = "不存在";
                break;
        }

        return st;
    }
    public static string TypeToSex(string type)
    {
        switch (type)
        { 
            case "大陆男歌星":

          	break;
            case "大陆女歌星":

          	break;
            case "乐队组合":

          	break;
            case "港台男歌星":

     	break;
            case "港台女歌星":

 	break;
            case "国外男歌星":


 	break;
            case "国外女歌星":


 	break;
        }

        return type;
    }

}
/// <summary>
/// 用于写日志
/// </summary>
public class Logs
{
    private string _path;
    private string _msg;
    private Boolean _isInitSuccess = false;

    public string Path
    {
        set { _path = value; }
        get { return _path; }
    }

    public string Msg
    {
        set { _msg = value; }
        get { return _msg; }
    }

    public Boolean IsInitSuccess
    {
        set { _isInitSuccess = value; }
        get { return _isInitSuccess; }
    }

    public Logs(string path)
    {
        Path = path;
        // Init runs only here, so a directory that cannot be created leaves the logger disabled,
        // with the reason in Msg, unless IsInitSuccess is set later.
        IsInitSuccess = Init(Path);
    }

    /// <summary>
    /// 若路径不存在则创建 path为详细路径
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public Boolean Init(String file)
    {
        string strtemp = "";
        int i = 0;
        // Only the platform's directory separator separates the directory, so a path without
        // one, or one starting with it, fails init.
        i = file.LastIndexOf(System.IO.Path.DirectorySeparatorChar);
        if (i <= 0)
        {
            return false;
        }
        // Everything before the last separator is the directory. With "/" as the separator,
        // "logs/app/run.txt" gives "logs/app", which is created along with any missing parents.
        strtemp = file.Substring(0, i);
        try
        {
            DirectoryInfo di = new DirectoryInfo(strtemp);
            if (di.Exists != true)
            {
                di.Create();
            }
        }
        catch(System.Exception ex)
        {
            Msg = ex.Message;
            return false;
        }
        return true;
    }
    /// <summary>
    /// 用于写日志方法
    /// </summary>
    /// <param name="msg"></param>
    public Boolean WriteMsg(String msg)
    {
        DateTime dt = System.DateTime.Now;
        if (!IsInitSuccess)
        { 
            return false;
        }
        // Each call reopens the file in append mode, creating it if absent. It writes one
        // "time|message" line with the local time taken on entry, then closes the file. Errors
        // while opening or writing are not caught.
        using (StreamWriter file = File.AppendText(Path))
        {
            file.WriteLine(dt.ToString() + "|" + msg);
            file.Close();
        }
        return true;
    }
}


}
