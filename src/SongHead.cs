/*
 * Holds one song record as a value type with no behavior: every field is a public string, and
 * nothing here parses, validates or converts the values.
 */
using System;

namespace DaldeZo
{
    /// <summary>
    /// Assigning or passing a SongHead copies every field, and a default instance has all fields
    /// null, so readers must null-check any field they did not set.
    /// </summary>
    public struct SongHead
    {
        public String MagicID;
        public String ID;
        public String GlodID;
        public String SingName;
        public String Singer;
        public String Language;
        public String LengThes;
        public String TYpe;
        public String DiskName;
        public String File_Loca;
        public String Area;
        public String MtvOrVcd;
        public String sex;
        public String temp;
        public String Qindex;
        public String Hothit;
        public String BiHuai;
        public String data;
        public String Anlog;
        public String Digital;
        public String CodeFormat;
        public String Programbitrate;
        public String VIDEOResolution;
        public String VIDEOFORMAT;
        public String AUDIOFORMAT;
        public String AUDIOCHANEL;
        public String AUDIOBITS;
        public String AUDIOSAMPLE;
        public String UNCPATH;
        public String belongingIp;
        public String FileLeng;
    }
    
}
