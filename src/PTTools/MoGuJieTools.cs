/*
 * Scrapes one product page and a second detail-info JSON request into a flat dictionary of string
 * values. Multi-valued entries are joined with *M*-*FG2*, and the fields inside each SKU record
 * are separated by *M*-*FG3*. Get_ItemInfo does all the work in one pass. It reads the title, item
 * id, main images, option labels, prices and SKU objects from the page. It then uses the item id
 * to request the detail endpoint for the size table, attributes and per-color images, so the id
 * must be read before that request is built. Get_GoodInfo returns null, and the other interface
 * members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PTTools
{
    /// <summary>
    /// 蘑菇街工具类
    /// </summary>
    class MoGuJieTools : BaseToolsCls, I_PtTools
    {
        #region 采集商品信息
        /// <summary>
        /// 采集返回Dictionary<细节名称,获取的值>
        /// </summary>
        /// <param name="GoodPageStr">工具采集字符串</param>
        public System.Collections.Generic.Dictionary<string, string> Get_ItemInfo(
            string GoodPageStr,  //商品页面字符串
            int Sku0,  //是否增加sku为0的款 1标识增加
            int IsGoodId_Code,  //goodIDCode包含 颜色、尺寸、货号
            int IsColor_SkuPic  //包含颜色  颜色和SKU图必须有一个1
            )
        {
            // Item id read from the page below; it is the only page value that goes into the
            // detail-info request.
            string SGoodId = "";
            //图片分隔字符
            string StrDivisionPic = "*M*-*FG2*";
            //Sku图数组分隔字符
            string StrDivisionSkuPic = "*M*-*FG3*";
            //原价
            string oldp = "";
            //现价
            string newp = "";
            // Both early returns leave 商品存在 = 0 as the only entry, so callers can tell a missing
            // product from a parsed one by that key alone.
            System.Collections.Generic.Dictionary<string, string> Dic = new System.Collections.Generic.Dictionary<string, string>();

            List<string> retValues = null;
            List<string> list_2 = null;
            List<string> list_3 = null;
            List<string> list_4 = null;
            // A delisted page is recognised by the 已下架 text and returns before any parsing.
            if (GoodPageStr.IndexOf("已下架") > 0)
            {
                Dic.Add("商品存在", "0");
                return Dic;
            }
            //"[Get基本信息 1：采集标题]"
            string sFinder11_Str0 = "<span itemprop=\"name\">";
            string sFinder11_Str1 = "</span>";
            // The title span is required; without it the page is treated as absent. 商品存在 = 1 is
            // added only here, so any later key implies the title was found.
            retValues = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            if (retValues.Count > 0)
            {
                string GoodTitle = retValues[0];
                Dic.Add("商品存在", "1");
                Dic.Add("商品标题", GoodTitle);
            }
            else
            {
                Dic.Add("商品存在", "0");
                return Dic;
            }
            //"[Get基本信息 4：采集商品货号]"
            sFinder11_Str0 = "tradeitemid=\"";
            sFinder11_Str1 = "\"";
            list_2 = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            // The page must hold a tradeitemid attribute, because its first value is read with no
            // count check. The value is also kept in SGoodId for the detail request.
            Dic.Add("商品货号", list_2[0]);
            SGoodId = list_2[0];
            //"[Get基本信息 5：采集主图]"
            sFinder11_Str0 = "topImages:";
            sFinder11_Str1 = "]";
            // The topImages array is cut out up to its first ], and ] is passed back in. Every
            // quoted string inside it is then taken as one image address.
            retValues = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "]", "", "");
            if (retValues != null && retValues.Count > 0)
            {
                sFinder11_Str0 = "\"";
                sFinder11_Str1 = "\"";
                list_2 = BaseTools.str_FindStr(retValues[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                string str11 = "";
                // Joins the images in page order, so images a, b and c give a*M*-*FG2*b*M*-*FG2*c.
                // An empty array still adds 商品主图 with an empty string.
                foreach (string str12 in list_2)
                {
                    if (str11 != "")
                    {
                        str11 = str11 + StrDivisionPic + str12;
                    }
                    else
                    {
                        str11 = str12;
                    }

                }
                Dic.Add("商品主图", str11);
            }
            //采集颜色属性,最后比对搞掉重复的
            List<string> proCol = new List<string>();
            //采集颜色属性方式一
            sFinder11_Str0 = "{\"default\":false,\"label\":\"";
            sFinder11_Str1 = ":\",\"list\":[{\"";
            // Each match is an option label, the text before :","list" in the page's option JSON.
            // A label is handled only once even if it repeats. The comparison trims both sides,
            // but the untrimmed label becomes the dictionary key.
            retValues = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 0, true, false, false, "", "", "", "");
            if (retValues != null && retValues.Count > 0)
            {
                foreach (string str11 in retValues)
                {
                    bool isAdd = false;
                    foreach (string str12 in proCol)
                    {
                        if (str12.Trim() == str11.Trim())
                        {
                            isAdd = true;
                            break;
                        }
                    }
                    if (isAdd)
                    {
                        continue;
                    }
                    else
                    {
                        proCol.Add(str11);
                        // The finder is rebuilt with the label itself so that only that label's
                        // value list is read, up to its first ].
                        sFinder11_Str0 = "{\"default\":false,\"label\":\"" + str11 + ":\",\"list\":[";
                        sFinder11_Str1 = "]";
                        list_2 = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
                        if (list_2 != null && list_2.Count > 0)
                        {
                            sFinder11_Str0 = "{";
                            sFinder11_Str1 = "}";
                            list_3 = BaseTools.str_FindStr(list_2[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                            string strValues = "";
                            foreach (string str12 in list_3)
                            {
                                sFinder11_Str0 = "name\":\"";
                                sFinder11_Str1 = "\"";
                                // Each {...} entry must contain name":", because its first value
                                // is read with no count check.
                                string SColor = BaseTools.str_FindStr(str12, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "")[0];
                                // Everything up to and including the first > is dropped, so <b>Red
                                // becomes Red. A name with no > is kept whole, because IndexOf
                                // returns -1 and Substring(0) starts at the beginning.
                                SColor = SColor.Substring((SColor.IndexOf(">") + 1));
                                if (strValues != "")
                                {
                                    strValues = strValues + StrDivisionPic + SColor;
                                }
                                else
                                {
                                    strValues = SColor;
                                }
                            }
                            // The key is the label and the value is its names joined, so label
                            // Color with Red and Blue gives Color → Red*M*-*FG2*Blue.
                            Dic.Add(str11, strValues);
                        }
                    }
                }
            }
            //"[Get基本信息 8：采集详细信息]"
            string goodDetail_Str = "http://shop.mogujie.com/ajax/mgj.pc.detailinfo/v1?_ajax=1&itemId=" + SGoodId;
            string getpage_str = this.OpenUrl(goodDetail_Str, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            // Unicode escapes become characters and escaped quotes become plain quotes, so the
            // literal-quote markers used below can match the JSON text.
            getpage_str = BaseTools.UnicodeReplace(getpage_str).Replace("\\\"", "\"");
            //采集信息表
            if (getpage_str.IndexOf(@"""returnCode"":""1001"",""success"":true") > -1)
            {
                sFinder11_Str0 = "{\"tables\":[[";
                sFinder11_Str1 = "]]";
                // The end marker takes the last row's closing bracket, so it is added back.
                retValues = BaseTools.str_FindStr(getpage_str, sFinder11_Str0, sFinder11_Str1, 0, true, false, false, "", "]", "", "");
                if (retValues != null && retValues.Count > 0)
                {
                    sFinder11_Str0 = "[";
                    sFinder11_Str1 = "]";
                    // Each bracketed row is read, its quotes are stripped, and the rows are joined
                    // with *M*-*FG2*, so the row ["M","90"] becomes M,90.
                    retValues = BaseTools.str_FindStr(retValues[0], sFinder11_Str0, sFinder11_Str1, 0, true, false, false, "", "", "", "");
                    if (retValues != null && retValues.Count > 0)
                    {
                        string size_ss = "";
                        foreach (string strtr in retValues)
                        {
                            if( size_ss == "")
                            {
                                size_ss += strtr.Replace("\"", "");
                            }
                            else
                            {
                                size_ss = size_ss + StrDivisionPic + strtr.Replace("\"", "");
                            }
                        }
                        Dic.Add("尺码表", size_ss);
                    }
                }
                //采集商品属性
                sFinder11_Str0 = "\"info\":{\"set\":[";
                sFinder11_Str1 = "]";
                // Only the first info set, up to its first ], is used.
                retValues = BaseTools.str_FindStr(getpage_str, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
                if (retValues != null && retValues.Count > 0)
                {
                    sFinder11_Str0 = "{";
                    sFinder11_Str1 = "}";
                    // Every {...} entry must hold both key and value, since index 0 of each is
                    // read unchecked. The pair becomes key:value, so fabric and cotton give
                    // fabric:cotton.
                    list_2 = BaseTools.str_FindStr(retValues[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                    string primp_str = "";
                    foreach (string strt in list_2)
                    {
                        sFinder11_Str0 = "key\":\"";
                        sFinder11_Str1 = "\"";
                        List<string> key_ss = BaseTools.str_FindStr(strt, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                        sFinder11_Str0 = "value\":\"";
                        List<string> value_ss = BaseTools.str_FindStr(strt, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                        if (primp_str != "")
                        {
                            primp_str = primp_str + StrDivisionPic + key_ss[0] + ":" + value_ss[0];
                        }
                        else
                        {
                            primp_str = key_ss[0] + ":" + value_ss[0];
                        }
                    }
                    // Unicode escapes are replaced again on the joined text, after the
                    // response-wide replacement above.
                    primp_str = BaseTools.UnicodeReplace(primp_str);

                    Dic.Add("商品属性", primp_str);
                }

            }



            //采集颜色图
            if (getpage_str.IndexOf(@"""returnCode"":""1001"",""success"":true") > -1)
            {
                sFinder11_Str0 = "list\":";
                sFinder11_Str1 = "}";
                // Every list": segment up to the next } is treated as one color. Its key is the
                // color name, and each http: address inside it is one image. The stored key is the
                // color name with 图 appended.
                retValues = BaseTools.str_FindStr(getpage_str, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                if (retValues != null && retValues.Count > 0)
                {
                    foreach (string strt in retValues)
                    {
                        sFinder11_Str0 = "key\":\"";
                        sFinder11_Str1 = "\"";
                        string colStr = BaseTools.str_FindStr(strt, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "")[0];
                        sFinder11_Str0 = "http:";
                        sFinder11_Str1 = "\"";
                        // http: is both the start marker and the text passed back in, the same way
                        // ] is passed back for the size table.
                        List<string> picStr = BaseTools.str_FindStr(strt, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "http:", "", "", "");
                        string StColorPic = "";
                        foreach (string ss in picStr)
                        {
                            if (StColorPic != "")
                            {
                                StColorPic = StColorPic + StrDivisionPic + ss;
                            }
                            else
                            {
                                StColorPic = ss;
                            }
                        }
                        Dic.Add(colStr + "图", StColorPic);
                    }
                }
            }

            //采集价格信息1
            sFinder11_Str0 = "lowPrice\":\"";
            sFinder11_Str1 = "\"";
            // lowPrice and highPrice must both be on the page, because the first match of each is
            // read with no count check.
            oldp = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "")[0];
            sFinder11_Str0 = "highPrice\":\"";
            sFinder11_Str1 = "\"";
            string highPrice = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "")[0];
            // Differing prices form a range, so low 59.00 and high 89.00 give 59.00~89.00. Equal
            // prices stay a single value.
            if (highPrice != oldp)
            {
                oldp = oldp + "~" + highPrice;
            }
            //采集价格信息2
            sFinder11_Str0 = "nowPrice: '";
            sFinder11_Str1 = "'";
            newp = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "")[0];
            // Both yuan signs, ¥ and the full-width ￥, are stripped from the stored prices;
            // nowPrice is read the same unchecked way.
            Dic.Add("原价", oldp.Replace("¥", "").Replace("￥", ""));
            Dic.Add("现价", newp.Replace("¥", "").Replace("￥", ""));

            //采集SKU图片
            sFinder11_Str0 = "skus\":[";
            sFinder11_Str1 = "]";
            // SKU objects are read from the first skus array only, with } passed back in after the
            // match.
            List<string> skuTable = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "}", "", "");
            if (skuTable != null && skuTable.Count > 0)
            {
                sFinder11_Str0 = "{";
                sFinder11_Str1 = "}";
                list_3 = BaseTools.str_FindStr(skuTable[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                if (list_3 != null && list_3.Count > 0)
                {
                    string ssss = "";
                    foreach (string sss in list_3)
                    {
                        // Quotes are removed and the object is split on commas, so fields are
                        // taken by position rather than by name. Each field's value is whatever
                        // follows its first colon, and the object needs at least eleven
                        // comma-separated parts.
                        string[] ssrs = sss.Replace("\"", "").Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

                        // Field 7 opens the record and is written again as the eighth value.
                        string ssrs1 = ssrs[7].Substring(ssrs[7].IndexOf(":") + 1);
                        ssss = ssss + ssrs1 + StrDivisionSkuPic;
                        sFinder11_Str0 = "\"";
                        sFinder11_Str1 = "\":{";
                        string ssrs2 = ssrs[9].Substring(ssrs[9].IndexOf(":") + 1);
                        ssss = ssss + ssrs2 + StrDivisionSkuPic;
                        string ssrs3 = ssrs[2].Substring(ssrs[2].IndexOf(":") + 1);
                        ssss = ssss + ssrs3 + StrDivisionSkuPic;
                        string ssrs4 = ssrs[1].Substring(ssrs[1].IndexOf(":") + 1);
                        ssss = ssss + ssrs4 + StrDivisionSkuPic;
                        string ssrs5 = ssrs[3].Substring(ssrs[3].IndexOf(":") + 1);
                        // Fields 3 and 4 get a decimal point before their last two digits, so
                        // 12900 becomes 129.00. Each needs at least two characters.
                        ssrs5 = ssrs5.Substring(0, ssrs5.Length - 2) + "." + ssrs5.Substring(ssrs5.Length - 2);
                        ssss = ssss + ssrs5 + StrDivisionSkuPic;
                        string ssrs6 = ssrs[4].Substring(ssrs[4].IndexOf(":") + 1);
                        ssrs6 = ssrs6.Substring(0, ssrs6.Length - 2) + "." + ssrs6.Substring(ssrs6.Length - 2);
                        ssss = ssss + ssrs6 + StrDivisionSkuPic;
                        string ssrs7 = ssrs[10].Substring(ssrs[10].IndexOf(":") + 1);
                        ssss = ssss + ssrs7 + StrDivisionSkuPic;
                        string ssrs8 = ssrs[7].Substring(ssrs[7].IndexOf(":") + 1);
                        ssss = ssss + ssrs8 + StrDivisionSkuPic;
                        // Each record ends with a fixed 1, then *M*-*FG2* and a line break. A
                        // record reads v1*M*-*FG3*…v8*M*-*FG3*1*M*-*FG2*, and records are
                        // separated by line.
                        ssss = ssss + "1"; ;
                        ssss = ssss + StrDivisionPic;
                        ssss = ssss + "\r\n";
                    }
                    Dic.Add("SKU", ssss);
                }
            }
            return Dic;
        }

        /// <summary>
        /// Returns null for every input; no GoodInfo model is built for this page format.
        /// </summary>
        public PTTools.Model.GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            return null;
        }
        #endregion

        /// <summary>
        /// This public overload returns a list and is not the interface member. Calls through
        /// I_PtTools reach the explicit implementation below. Both throw.
        /// </summary>
        public List<string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }


        public string Login(string uName, string passwd)
        {
            throw new NotImplementedException();
        }


        Dictionary<string, string> I_PtTools.Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        #region 分类
        /// <summary>
        /// 获取分类
        /// </summary>
        /// <returns></returns>
        public Model.Category_List Get_Category()
        {
            // Category and brand lookups are not supported by this class and throw.
            throw new NotImplementedException();
        }

        /// <summary> 获取下一级分类 
        /// 
        /// </summary>
        /// <returns></returns>
        public Model.Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        /// <summary> 获取品牌
        /// 
        /// </summary>
        /// <param name="CategoryID"></param>
        /// <returns></returns>
        public  Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }


        #endregion
    }
}
