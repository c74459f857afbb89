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
            string sResult = str;

            sResult = sResult.Replace("\r", "");
            sResult = sResult.Replace("\n", "");
            // Quotes become backticks rather than being removed, so the word keeps its length.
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
            string sResult = str;
            string sTempstr = str;
            int iPosBegin = -1;

            //去掉括号及里面的字符
            while (true)
            {
                iPosBegin = sResult.IndexOf("(");
                // The loop stops when there is no "(" or when it sits at position 0, so a title
                // that starts with a bracket keeps all of its brackets.
                if (iPosBegin <= 0)
                {
                    break;
                }

                sTempstr = sResult.Substring(0, iPosBegin);

                iPosBegin = sResult.IndexOf(")");

                if (iPosBegin <= 0)
                {
                    break;
                }
                sTempstr = sTempstr + sResult.Substring(iPosBegin + 1);
                sResult = sTempstr;
            }

            // When the first loop stops before changing anything, sTempstr still holds the input
            // or its text before the "(".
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

                iPosBegin = sResult.IndexOf("]");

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
            // The buffer is one byte longer than iLength. When str is null it comes back all
            // zeros.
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
                // Longer input is cut to iLength - 1 bytes, so the byte at iLength - 1 is left
                // zero.
                for (int i = 0; i < iLength - 1; i++)
                {
                    arrResult[i] = arrBy[i];
                }

            }

            // These two writes keep at most iLength - 1 content bytes and always end the buffer
            // with two zero bytes. For example, with iLength 4 and "abcdef", the result is a, b,
            // c, 0, 0.
            arrResult[iLength - 1] = (byte)0;
            arrResult[iLength] = (byte)0;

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

            sResult = System.Text.Encoding.UTF8.GetString(arrByte);

            // Zero padding from fixed-length buffers would otherwise remain in the string as NUL
            // characters.
            sResult = sResult.Replace("\0", "");

            return sResult;
        }

        //将字节按指定的长度转换为字符串
        public static string ByteToString(byte[] arrByte, int iLength)
        {
            byte[] arrByteTemp = new byte[iLength + 1];
            String sResult = "";

            if (arrByte == null)
            {
                return "";
            }

            // This reads positions 0 through iLength, so arrByte must hold at least iLength + 1
            // bytes. Copying stops at the first zero byte, and anything after it is ignored.
            for (int i = 0; i <= iLength; i++)
            {
                if (arrByte[i] == (byte)0)
                    break;
                arrByteTemp[i] = arrByte[i];
            }

            //去掉空字符串
            if (arrByteTemp[0] == (byte)0)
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
