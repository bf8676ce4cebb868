using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace PTTools
{
    /// <summary>
    /// 社交电商通用方法
    /// </summary>
    public class K3CommonTools : BaseToolsCls
    {
        /// <summary>
        /// 获取商品标题和价格
        /// </summary>
        /// <param name="GoodPageStr"></param>
        /// <returns></returns>
        public Dictionary<string, string> CommonFind(string GoodPageStr)
        {
            Dictionary<string, string> toret = new Dictionary<string, string>();
            string hou1 = "title\" content=\"";
            string hou2 = "\"";

            // Only the first title match is used. With none, the result holds just 商品存在 = "0" and
            // no price lookup is done.
            List<string> hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);
            if (hous.Count > 0)
            {
                string tempTitle = hous[0];
                toret.Add("商品标题", tempTitle);
            }
            else
            {
                toret.Add("商品存在", "0");
                return toret;
            }


            // The price is optional: with no match the dictionary has no 商品价格 key.
            hou1 = "product:price\" content=\"";
            hou2 = "\"";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);

            if (hous.Count > 0)
            {
                string tempprice = hous[0];
                toret.Add("商品价格", tempprice);
            }

            return toret;
        }

        /// <summary>
        /// 字符串转unicode
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string String2Unicode(string source)
        {
            byte[] bytes = System.Text.Encoding.Unicode.GetBytes(source);
            var stringBuilder = new StringBuilder();
            for (int i = 0; i < bytes.Length; i += 2)
            {
                stringBuilder.AppendFormat("\\u{0}{1}", bytes[i + 1].ToString("x").PadLeft(2, '0'), bytes[i].ToString("x").PadLeft(2, '0'));
            }
            return stringBuilder.ToString();

        }

        /// <summary>
        /// unicode转字符串
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static string Unicode2String(string source)
        {
            return new Regex(@"\\u([0-9A-F]{4})", RegexOptions.IgnoreCase | RegexOptions.Compiled).Replace(
            source, x => string.Empty + Convert.ToChar(Convert.ToUInt16(x.Result("$1"), 16)));
        }

        /// <summary>
        /// 去除List中的重复值
        /// </summary>
        /// <returns></returns>
        public static List<string> DelRepeatData(List<string> array)
        {
            // GroupBy keeps keys in first-appearance order, so [S, M, S] becomes [S, M].
            // Comparison is ordinal and case-sensitive.
            return array.GroupBy(p => p).Select(p => p.Key).ToList();
        }

        /// <summary>
        /// 获取颜色尺码与SKU图的对应关系
        /// </summary>
        /// <returns></returns>
        public List<string> GetSkuMapStr(List<string> listChima, List<string> listYanse, List<string> skuImglist, string tempXj, string jiage)
        {
            // Each row has nine fields: "0", colour, size or "0", image or "0", tempXj, jiage,
            // then the fixed "200", "0" and "1".
            List<string> skuMapStr = new List<string>();
            string ckgj_SKU = "*M*-*FG3*";
            //如果现价为空，jiage给一个默认值,补全其中一个
            if (string.IsNullOrEmpty(jiage) && !string.IsNullOrEmpty(tempXj))
            {
                jiage = tempXj;
            }
            if (string.IsNullOrEmpty(tempXj) && !string.IsNullOrEmpty(jiage))
            {
                tempXj = jiage;
            }
            if (string.IsNullOrEmpty(jiage) && string.IsNullOrEmpty(jiage))
            {
                tempXj = "0";
                jiage = "0";
            }
            // Rows are built colour-major. For example, colours [红, 蓝] and sizes [S, M] with no
            // images and jiage "59" give 红/S, 红/M, 蓝/S, 蓝/M, each with 59 as both prices.
            if (listChima.Count > 0 && listYanse.Count > 0)
            {
                for (int i = 0; i < listYanse.Count; i++)
                {
                    for (int j = 0; j < listChima.Count; j++)
                    {
                        string str = "";
                        // A non-empty skuImglist is indexed by colour position, so it needs at
                        // least as many entries as listYanse or indexing throws.
                        if (skuImglist.Count > 0)
                        {
                            str = "0" + ckgj_SKU + listYanse[i] + ckgj_SKU + listChima[j] + ckgj_SKU + skuImglist[i] + ckgj_SKU + tempXj + ckgj_SKU + jiage + ckgj_SKU + "200" + ckgj_SKU + "0" + ckgj_SKU + "1";
                        }
                        else
                        {
                            str = "0" + ckgj_SKU + listYanse[i] + ckgj_SKU + listChima[j] + ckgj_SKU + "0" + ckgj_SKU + tempXj + ckgj_SKU + jiage + ckgj_SKU + "200" + ckgj_SKU + "0" + ckgj_SKU + "1";
                        }
                        skuMapStr.Add(str);
                    }
                }
            }
            else if (listChima.Count == 0 && listYanse.Count > 0)
            {
                for (int i = 0; i < listYanse.Count; i++)
                {
                    string str = "";
                    if (skuImglist.Count > 0)
                    {
                        str = "0" + ckgj_SKU + listYanse[i] + ckgj_SKU + "0" + ckgj_SKU + skuImglist[i] + ckgj_SKU + tempXj + ckgj_SKU + jiage + ckgj_SKU + "200" + ckgj_SKU + "0" + ckgj_SKU + "1";
                    }
                    else
                    {
                        str = "0" + ckgj_SKU + listYanse[i] + ckgj_SKU + "0" + ckgj_SKU + "0" + ckgj_SKU + tempXj + ckgj_SKU + jiage + ckgj_SKU + "200" + ckgj_SKU + "0" + ckgj_SKU + "1";
                    }
                    skuMapStr.Add(str);
                }
            }
            return skuMapStr;
        }
    }
}
