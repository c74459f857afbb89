namespace DaldeZo{
using System;
using System.Data.SqlClient;
using System.IO;
using Word;

public class SongBookUtils
{
    /// <summary>
    /// Matching ignores case, so "hm" gives the same label as "HM". Unknown codes give the "不存在"
    /// label, and a null code throws.
    /// </summary>
    public static string SexToType(string sex)
    {
        string st = "";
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
        // Only a backslash separates the directory, so a path without one, or one starting with
        // it, fails init.
        i = file.LastIndexOf('\\');
        if (i <= 0)
        {
            return false;
        }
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
            // On failure the reason is kept in Msg and init reports false.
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
        // Writes are skipped when the directory couldn't be prepared, so a failed init makes this
        // return false rather than throw.
        if (!IsInitSuccess)
        { 
            return false;
        }
        using (StreamWriter file = File.AppendText(Path))
        {
            // Each line is the local time in the current culture's default format, a pipe, then
            // the message. Every call reopens and appends to the file.
            file.WriteLine(dt.ToString() + "|" + msg);
            file.Close();
        }
        return true;
    }
}


}
