using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Web.Security;

namespace PTTools
{
    public static class BaseTools
    {
        /// <summary>
        /// Start time of the latest wait call, shared by all callers because it is static.
        /// </summary>
        private static DateTime dt = DateTime.MinValue;

        /// <summary>
        /// 暂停程序运行指定的时间(秒)
        /// </summary>
        /// <param name="sec">时间(秒)</param>
        public static void wait(int sec)
        {
            // Busy-waits sec seconds, calling Application.DoEvents on each pass so the window
            // keeps handling messages; a zero or negative sec returns at once.
            dt = System.DateTime.Now;
            while (dt.AddSeconds(sec) > DateTime.Now)
            {
                Application.DoEvents();
            }
        }
        /// <summary>
        /// 从指定的开始字符串和结束字符串之间查找指定的内容, 返回内容列表
        /// </summary>
        /// <param name="str">待搜索的文本内容</param>
        /// <param name="beginStr">开始字符串</param>
        /// <param name="endStr">结束字符串</param>
        /// <param name="ReturnCount">要返回的结果数, 为0时返回所有结果</param>
        /// <param name="isAll">是否搜索所有的内容, 此选项为false时ReturnCount会失效</param>
        /// <param name="isLTrim">是否去除开始的空白字符</param>
        /// <param name="isRTrim">是否去除结束的空白字符</param>
        /// <param name="addLStr">左侧补加字符</param>
        /// <param name="addRStr">右侧补加字符</param>
        /// <param name="oldStr">替换旧字符</param>
        /// <param name="newStr">替换新字符</param>
        /// <returns></returns>
        public static List<string> str_FindStr(string str, string beginStr, string endStr,
            int ReturnCount = 0, bool isAll = false, bool isLTrim = false, bool isRTrim = false, string addLStr = "", string addRStr = "",
            string oldStr = "", string newStr = "")
        {
            // A match with no end marker, or with nothing between the markers, ends the whole
            // search, so later pairs are not returned. Example with isAll false, str
            // "<b>x</b><b>y</b>" and markers "<b>" and "</b>": the content at 3..4 gives "x". The
            // next search starts at 4+4=8 and gives "y". Then no "<b>" is found, and ["x","y"] is
            // returned.
            int beginIndex = -1;
            int endIndex = 0;
            bool isfirst = true;
            List<string> tmpList = new List<string>();
            do
            {
                // With isAll false the next search resumes after the last end marker. With isAll
                // true it resumes one character after the last content start, so a begin marker
                // inside the last match can start another match.
                if (isAll || isfirst) beginIndex++;
                else beginIndex = endIndex + endStr.Length;
                isfirst = false;
                beginIndex = str.IndexOf(beginStr, beginIndex);
                if (beginIndex == -1) { break; }
                beginIndex += beginStr.Length;
                endIndex = str.IndexOf(endStr, beginIndex);
                if (endIndex > beginIndex)
                {
                    string tstr = str.Substring(beginIndex, endIndex - beginIndex);
                    // Only space characters are trimmed. The replacement runs before addLStr and
                    // addRStr are attached, so those two are never altered by it.
                    if (isLTrim) tstr = tstr.TrimStart(" ".ToCharArray());
                    if (isRTrim) tstr = tstr.TrimEnd(" ".ToCharArray());
                    if (oldStr != "") tstr = tstr.Replace(oldStr, newStr);
                    tstr = addLStr + tstr;//增加头字符
                    tstr += addRStr;//增加尾字符
                    tmpList.Add(tstr);
                    if (ReturnCount > 0 && tmpList.Count >= ReturnCount)
                        break;
                }
            } while (endIndex > beginIndex);
            return tmpList;
        }

        /// <summary>
        /// 字符串转为UniCode码字符串
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string StringToUnicode(string value)
        {
            // Each UTF-16 code unit becomes 'u' plus four hex digits, high byte first: "A" (bytes
            // 41 00) gives "u0041".
            byte[] bytes = Encoding.Unicode.GetBytes(value);
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i += 2)
            {
                stringBuilder.AppendFormat("u{0}{1}", bytes[i + 1].ToString("x").PadLeft(2, '0'), bytes[i].ToString("x").PadLeft(2, '0'));
            }
            return stringBuilder.ToString();
        }
        /// <summary>
        /// 将Unicode编码转换为汉字字符串
        /// </summary>
        /// <param name="unicode">Unicode字符串</param>
        /// <returns>汉字字符串</returns>
        private static string UnicodeToString(string unicode)
        {
            string ostr = "";
            string[] strList1 = unicode.Split('u');
            for (int i = 1; i < strList1.Length; i++)
            {
                ostr += ((char)int.Parse(strList1[i], System.Globalization.NumberStyles.HexNumber)).ToString();
            }
            return ostr;
        }
        /// <summary>
        /// AscII码转换为字符串
        /// </summary>
        /// <param name="ascii"></param>
        /// <returns></returns>
        private static string AsciiToString(string ascii)
        {
            string ostr = "";
            // Splits on the single characters '&' and '#'. A piece starting with x or X is read as
            // hex and any other piece as decimal, so "&#65" and "&#x41" both give "A". Callers
            // remove the ';' first.
            string[] strList1 = ascii.Split("&#".ToCharArray(),
                StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < strList1.Length; i++)
            {
                if (strList1[i].Substring(0, 1).ToLower() == "x")
                    ostr += ((char)int.Parse(strList1[i].Substring(1),
                        System.Globalization.NumberStyles.HexNumber)).ToString();
                else
                    ostr += ((char)int.Parse(strList1[i],
                        System.Globalization.NumberStyles.Integer)).ToString();
            }
            return ostr;
        }
        public static string UnicodeReplace(string os)
        {
            int index = -1;
            int index2 = -1;
            do
            {
                index = os.IndexOf("\\u");
                if (index == -1 || os.Length < index + 6)
                { break; }

                string oStr = os.Substring(index, 6);//要处理的Unicode字符串
                os = os.Replace(oStr, UnicodeToString(oStr));//替换
            } while (index >= 0);
            //重新搜索AsciiCode字符串 &#*****;
            do
            {
                index = os.IndexOf("&#");
                if (index == -1) { break; }
                // When no ';' follows "&#", index2 is -1+1=0, which is never past index, so
                // decoding stops and the rest of the text is kept as it is.
                index2 = os.IndexOf(";", index) + 1;
                if (index2 > index)
                {
                    string beProStr = os.Substring(index, index2 - index);
                    os = os.Replace(beProStr, AsciiToString(beProStr.Replace(";", "")));
                }
                else { break; }

            } while (index >= 0);
            return os;
        }
        /// <summary>
        /// 去除HTML标签
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public static string RemoveHTMLTag(string txt)
        {
            while (true)
            {
                // Each pass removes every copy of the first '<'...'>' span, so "<p>a</p>" loses
                // "<p>" and then "</p>", leaving "a". A '<' with no later '>' ends the loop.
                int n1 = txt.IndexOf("<");
                int n2;
                string tagstr;
                if (n1 >= 0)
                {
                    n2 = txt.IndexOf(">", n1);
                    if (n2 > n1)
                    {
                        tagstr = txt.Substring(n1, n2 - n1) + ">";
                        txt = txt.Replace(tagstr, "");
                    }
                    else { break; }
                }
                else
                {
                    break;
                }
            }
            return txt;
        }

        /// <summary>
        /// 判断字符串是否是数字
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool isnumeric(string str)
        {
            char[] stringArr = new char[str.Length];
            stringArr = str.ToCharArray();
            // Only ASCII '0' to '9' pass; signs, decimal points and spaces give false, and an
            // empty string gives true.
            for (int i = 0; i < stringArr.Length; i++)
            {
                if (stringArr[i] < '0' || stringArr[i] > '9')
                    return false;
            }
            return true;
        }


        /// <summary>
        /// 从词典中查找表头
        /// </summary>
        /// <param name="title"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static string FindValue(string title, Dictionary<string, string> dic)
        {
            if (dic == null || dic.Count == 0) return "";
            // A trimmed exact match wins first. Otherwise the first key in dictionary order that
            // contains the untrimmed title, or is contained in it, is used, so the title "Color
            // Name" finds the key "Color".
            foreach (string key in dic.Keys)
            {
                if (title.Trim() == key.Trim()) { return (string)dic[key]; }
            }

            foreach (string key in dic.Keys)
            {
                if (title.IndexOf(key) >= 0 || key.IndexOf(title) >= 0)
                {
                    return (string)dic[key];
                }
            }
            return "";
        }

        /// <summary>
        /// 将#FF00FF格式转为Color颜色
        /// </summary>
        /// <param name="colorStr"></param>
        /// <returns></returns>
        public static Color ConvertColor(this string colorStr)
        {
            // An empty string after stripping '#' and single quotes gives white. Otherwise the
            // first six characters are read as RR, GG and BB, so "#FF8000" gives (255,128,0).
            // Extra characters are ignored, and fewer than six make Substring throw.
            colorStr = colorStr.Replace("#", "").Replace("'", "");
            int[] c = new int[3];
            if (colorStr == "")
            {
                return Color.FromArgb(255, 255, 255);
            }
            for (int i = 0; i < 3; i++)
            {
                string cs = colorStr.Substring(i * 2, 2);
                c[i] = Convert.ToInt32(cs, 16);
            }
            return Color.FromArgb(c[0], c[1], c[2]);
        }

        /// <summary>
        /// 读取文本指定长度的字节数.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="startIndex"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        public static string SubstringByte(string text, int startIndex, int length)
        {
            // startIndex and length count bytes in the Encoding.Default code page, not characters.
            byte[] pbByte = Encoding.Default.GetBytes(text);
            return Encoding.Default.GetString(pbByte, startIndex, length);
        }


        public static string SysMd5(string str)
        {
            return FormsAuthentication.HashPasswordForStoringInConfigFile(str, "MD5");
        }

        /// <summary>
        /// 获取指定时间的Unix秒时间戳(以北京时间为基准)
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static string GetTimeStamp(DateTime dt)
        {
            // Counts seconds from 08:00 on the epoch day and ignores dt.Kind, so a UTC+8 local
            // time gives the Unix time. A dt one minute past that base gives "60".
            return Convert.ToInt64((dt - new DateTime(1970, 1, 1, 8, 0, 0, 0)).TotalSeconds).ToString();
        }

        /// <summary>
        /// 用当前系统用户的数据保护密钥(DPAPI)加密，返回Base64；空值原样返回
        /// </summary>
        public static string Protect(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            // Uses the CurrentUser scope with no extra entropy, so only the same Windows user
            // account can decrypt the result.
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// 解密Protect的结果；不是它的结果(如旧文件里的明文)时原样返回
        /// </summary>
        public static string Unprotect(string text)
        {
            if (string.IsNullOrEmpty(text)) return text;
            try
            {
                // Only bad Base64 and blobs that cannot be decrypted fall back to the input; any
                // other exception still propagates.
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser));
            }
            catch (FormatException)
            {
                return text;
            }
            catch (CryptographicException)
            {
                return text;
            }
        }


    }
}
