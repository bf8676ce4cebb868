/*
 * Turns a product page's HTML into either a flat string dictionary (Get_ItemInfo) or a GoodInfo
 * object (Get_GoodInfo), and both methods run the same steps in the same order. Those steps are:
 * an off-shelf check, the title, the product number, the main images, the colour and size options
 * from the page's embedded colorSize array, the parameter list, and then two HTTP requests for the
 * detail images and the price. The product number read from the page goes into both request URLs,
 * so the title and number must parse before any network call. Per-SKU records from colorSize are
 * emitted only after the price arrives, because every SKU takes that single fetched price.
 */
using PTTools.Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Security.Cryptography;
using System.Web.UI;
using System.Windows.Forms;


namespace PTTools {
    class JDTools : BaseToolsCls, I_PtTools {
        public Dictionary<string, string> Get_Brands (string CategoryID) {
            throw new NotImplementedException();
        }

        public Category_List Get_Category () {
            throw new NotImplementedException();
        }

        public Category_List Get_Category (string cateID) {
            throw new NotImplementedException();
        }


        /// <summary>
        /// Joins every list into plain strings with two separator literals. A page whose text
        /// contains "已下架" after its first character, or that has no title block, yields only
        /// "商品存在"="0". Otherwise "商品存在"="1" is stored next to the title, and each later step adds
        /// its own key.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo (string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic) {
            string goodId = "";
            // Placed before each main image, between property and detail-image items, and before
            // the CRLF that closes each SKU record.
            string colorStrEvent = "*M*-*FG2*";
            // Separates the fields within one SKU record in the "SKU" value.
            string sizeStrEvent = "*M*-*FG3*";
            string goodPrice = "";
            List<Dictionary<string, string>> skuIdMpis = new List<Dictionary<string, string>>();
            Dictionary<string, string> returnValue = new Dictionary<string, string>();

            // Both lists are reused by every step below, and each search overwrites whatever the
            // previous step left in them.
            List<string> strlist = null;
            List<string> strlist1 = null;
            if (GoodPageStr.IndexOf("已下架") > 0) {
                returnValue.Add("商品存在", "0");
                return returnValue;
            }

            // 抓取标题
            string startStr1 = "<div class=\"sku-name\">";
            string endStr2 = "</div>";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            if (strlist.Count > 0) {
                //  往返回值字典里面添加商品标题
                string Title = BaseTools.RemoveHTMLTag(strlist[0]).Replace("\r", "").Replace("\n", "").Replace(" ", "");
                returnValue.Add("商品存在", "1");
                returnValue.Add("商品标题", Title);
            } else {
                returnValue.Add("商品存在", "0");
                return returnValue;
            }

            //抓取商品编号
            startStr1 = "商品编号：";
            endStr2 = "</li>";
            strlist1 = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            //往返回值字典里面添加商品货号
            returnValue.Add("商品货号", strlist1[0]);
            // goodId is used again as the description skuId, the mainSkuId fallback, the price
            // query's skuIds value and each SKU's product-number field.
            goodId = strlist1[0];

            //抓取商品主图
            startStr1 = "imageList: [";
            endStr2 = "]";
            string MainImage = "";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            // Quotes are dropped and the array text is split on commas. An entry starting with
            // "//" gets "https:", an entry starting with "jfs/" gets the fixed image-host prefix,
            // and anything else is kept as it is. Every image, the first included, is preceded by
            // colorStrEvent, so the stored value begins with the separator.
            string[] strs = strlist[0].Replace("\"", "").Split(",".ToCharArray());
            foreach (string str in strs) {
                if (str.IndexOf("//") == 0) {
                    MainImage += (colorStrEvent + "https:" + str);
                } else if (str.IndexOf("jfs/") == 0) {
                    MainImage += (colorStrEvent + "https://img14.360buyimg.com/n0/" + str);
                } else {
                    MainImage += (colorStrEvent + str);
                }
            }
            returnValue.Add("商品主图", MainImage);

            //抓取颜色尺码
            startStr1 = "colorSize: [";
            endStr2 = "]";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 0, true, false, false, "", "", "", "");
            if ((strlist != null) && (strlist.Count > 0)) {
                startStr1 = "{";
                endStr2 = "}";
                // Each brace-delimited object inside the colorSize array becomes one SKU entry.
                strlist1 = BaseTools.str_FindStr(strlist[0], startStr1, endStr2, 0, false, false, false, "", "", "", "");
                if ((strlist1 != null) && strlist1.Count > 0) {
                    // keyValues collects, for each key, the distinct values seen across all SKUs
                    // in first-seen order. skuIdMpis keeps each SKU's own map for the SKU string
                    // built at the end.
                    Dictionary<string, List<string>> keyValues = new Dictionary<string, List<string>>();
                    foreach (string skuEntry in strlist1) {
                        Dictionary<string, string> dicElements = new Dictionary<string, string>();
                        // After quotes are removed, text such as skuId:1,颜色:红,白 splits into
                        // "skuId:1" and "颜色:红,白". The second comma has no colon after it, so it is
                        // not a split point.
                        string[] strElement = Regex.Split(skuEntry.Replace("\"", ""), ",(?=[^,]*:)");
                        foreach (string element in strElement) {
                            // Pairs are split only at commas that start another "key:", so a
                            // value keeps its own commas; each pair is split at its first ":",
                            // so values keep any later colons.
                            string keystr = element.Substring(0, element.IndexOf(":")).Trim();
                            string valuestr = element.Substring(element.IndexOf(":") + 1).Trim();
                            // Dictionary.Add throws if one object repeats a key.
                            dicElements.Add(keystr, valuestr);

                            if (keyValues.ContainsKey(keystr)) {
                                if (!keyValues[keystr].Contains(valuestr)) {
                                    keyValues[keystr].Add(valuestr);
                                }
                            } else {
                                List<string> valueList = new List<string>();
                                valueList.Add(valuestr);

                                keyValues.Add(keystr, valueList);
                            }
                        }

                        skuIdMpis.Add(dicElements);
                    }

                    // Each key other than skuId becomes its own output entry, holding its distinct
                    // values joined by plain commas. For example, 颜色 seen as 红, 蓝 and 红 across
                    // three SKUs is stored as "红,蓝".
                    foreach (string key in keyValues.Keys) {
                        if (key != "skuId") {
                            string value = "";
                            foreach (string eachValue in keyValues[key]) {
                                if (value == "") {
                                    value += eachValue;
                                } else {
                                    value += ("," + eachValue);
                                }
                            }

                            returnValue.Add(key, value);
                        }
                    }
                }
            }

            //抓取商品属性
            startStr1 = "<ul class=\"parameter2 p-parameter-list\">";
            endStr2 = "</ul>";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            if ((strlist != null) && (strlist.Count > 0)) {
                startStr1 = ">";
                endStr2 = "</li>";
                // Each item is taken between ">" and "</li>" inside the parameter list.
                strlist1 = BaseTools.str_FindStr(strlist[0], startStr1, endStr2, 0, false, false, false, "", "", "", "");
                string ShuXing = "";
                // Full-width colons become ASCII colons, and items are joined with colorStrEvent,
                // with no separator before the first item.
                foreach (string property in strlist1) {
                    if (ShuXing != "")
                        ShuXing += (colorStrEvent + property.Replace("：", ":"));
                    else
                        ShuXing = property.Replace("：", ":");
                }
                // UnicodeReplace runs once over the whole joined string, not once per item.
                ShuXing = BaseTools.UnicodeReplace(ShuXing);
                returnValue.Add("商品属性", ShuXing);
            }


            //添加详情图片
            startStr1 = "mainSkuId=";
            endStr2 = "&";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            // When the page has no mainSkuId parameter, the product number fills both query
            // values.
            string mainSkuId = (strlist != null) && (strlist.Count > 0) ? strlist[0] : goodId;
            string UrlStr = "https://cd.jd.com/description/channel?skuId=" + goodId + "&mainSkuId=" + mainSkuId;
            // The description reply is read as GBK. Escaped quotes (\") are then unescaped so the
            // data-lazyload attribute values can be cut out with a plain quote as the end marker.
            string jsonStr1 = OpenUrl(UrlStr, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            jsonStr1 = jsonStr1.Replace("\\\"", "\"");

            startStr1 = "data-lazyload=\"";
            endStr2 = "\"";
            strlist = BaseTools.str_FindStr(jsonStr1, startStr1, endStr2, 0, false, false, false, "http:", "", "", "");
            if (strlist != null && strlist.Count > 0) {
                string imageStr = "";
                foreach (string str in strlist) {
                    if (imageStr != "") {
                        imageStr += (colorStrEvent + str);
                    } else {
                        imageStr = str;
                    }
                }
                // Unlike the main images, the detail-image value has no leading separator.
                returnValue.Add("商品详情图", imageStr);
            }


            // The price is requested for the product number only, with a fixed area value, and the
            // reply is also decoded as GBK.
            UrlStr = "https://p.3.cn/prices/mgets?area=1_72_4137_0&skuIds=J_" + goodId;
            string jsonStr = OpenUrl(UrlStr, "Get", "", true, null, Encoding.GetEncoding("gbk"));

            startStr1 = "\"p\":\"";
            endStr2 = "\"";
            // The reply must contain a "p" field, and the first one found becomes the price for
            // the item and for every SKU.
            goodPrice = BaseTools.str_FindStr(jsonStr, startStr1, endStr2, 0, false, false, false, "", "", "", "")[0];

            returnValue.Add("现价", goodPrice);

            // Field order per SKU: skuId, colour, size (each only if present), "--" (no picture),
            // price, price, stock 200, product number, "1". A missing 颜色 or 尺码 shifts every later
            // field left.
            string skus = "";
            // For example, SKU 100 with only 颜色 红 at price 9.90 gives the fields 100, 红, --, 9.90,
            // 9.90, 200, goodId and 1, joined by sizeStrEvent. The record then ends with
            // colorStrEvent and "\r\n", so the records follow one another in a single string.
            foreach (Dictionary<string, string> eachSkuID in skuIdMpis) {
                // Every colorSize object must carry a skuId key, or this indexer throws.
                string skuID = eachSkuID["skuId"];
                skus += skuID + sizeStrEvent;

                if (eachSkuID.ContainsKey("颜色")) {
                    string colorName = eachSkuID["颜色"];
                    skus += colorName + sizeStrEvent;
                }

                if (eachSkuID.ContainsKey("尺码")) {
                    string sizeName = eachSkuID["尺码"];
                    skus += sizeName + sizeStrEvent;
                }

                string zizhi = "--";
                skus += zizhi + sizeStrEvent;

                string zhekouPrice = goodPrice;
                skus += zhekouPrice + sizeStrEvent;

                string fanliPrice = goodPrice;
                skus += fanliPrice + sizeStrEvent;

                string juFenQty = "200";
                skus += juFenQty + sizeStrEvent;

                string juFenid = goodId;
                skus += juFenid + sizeStrEvent;

                // The last field has no sizeStrEvent after it, so the record's end is marked only
                // by colorStrEvent and CRLF.
                skus += "1";
                skus += colorStrEvent + "\r\n";
            }

            returnValue.Add("SKU", skus);

            return returnValue;
        }

        /// <summary>
        /// Follows the same steps as Get_ItemInfo but fills a GoodInfo. An off-shelf page or a
        /// missing title returns null instead of a flag dictionary. Images go into lists without
        /// separators, option values into per-key dictionaries, and each SKU into SkuMap keyed by
        /// skuId. Prices pass through Convert.ToDecimal, so the fetched "p" text must parse as a
        /// decimal under the current culture.
        /// </summary>
        public GoodInfo Get_GoodInfo (string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic) {
            GoodInfo gInfo = new GoodInfo();
            string goodPrice = "";
            List<Dictionary<string, string>> skuIdMpis = new List<Dictionary<string, string>>();

            List<string> strlist = null;
            List<string> strlist1 = null;
            if (GoodPageStr.IndexOf("已下架") > 0) {
                return null;
            }

            // 抓取标题
            string startStr1 = "<div class=\"sku-name\">";
            string endStr2 = "</div>";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            if (strlist.Count > 0) {
                string Title = BaseTools.RemoveHTMLTag(strlist[0]).Replace("\r", "").Replace("\n", "").Replace(" ", "");
                gInfo.Title = Title;
            } else {
                return null;
            }

            //抓取商品编号
            startStr1 = "商品编号：";
            endStr2 = "</li>";
            strlist1 = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            // GoodID also serves as the mainSkuId fallback, the price query value and every SKU's
            // CustomID.
            gInfo.GoodID = strlist1[0];

            //抓取商品主图
            startStr1 = "imageList: [";
            endStr2 = "]";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            // The URLs are made absolute with the same three rules as in Get_ItemInfo, but each
            // image becomes its own list entry.
            string[] strs = strlist[0].Replace("\"", "").Split(",".ToCharArray());
            foreach (string str in strs) {
                if (str.IndexOf("//") == 0) {
                    gInfo.MainImagePath.Add("https:" + str);
                } else if (str.IndexOf("jfs/") == 0) {
                    gInfo.MainImagePath.Add("https://img14.360buyimg.com/n0/" + str);
                } else {
                    gInfo.MainImagePath.Add(str);
                }
            }
            
            //抓取颜色尺码
            startStr1 = "colorSize: [";
            endStr2 = "]";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 0, true, false, false, "", "", "", "");
            if ((strlist != null) && (strlist.Count > 0)) {
                startStr1 = "{";
                endStr2 = "}";
                strlist1 = BaseTools.str_FindStr(strlist[0], startStr1, endStr2, 0, false, false, false, "", "", "", "");
                if ((strlist1 != null) && strlist1.Count > 0) {
                    Dictionary<string, List<string>> keyValues = new Dictionary<string, List<string>>();
                    foreach (string skuEntry in strlist1) {
                        Dictionary<string, string> dicElements = new Dictionary<string, string>();
                        string[] strElement = Regex.Split(skuEntry.Replace("\"", ""), ",(?=[^,]*:)");
                        foreach (string element in strElement) {
                            string keystr = element.Substring(0, element.IndexOf(":")).Trim();
                            string valuestr = element.Substring(element.IndexOf(":") + 1).Trim();
                            dicElements.Add(keystr, valuestr);

                            if (keyValues.ContainsKey(keystr)) {
                                if (!keyValues[keystr].Contains(valuestr)) {
                                    keyValues[keystr].Add(valuestr);
                                }
                            } else {
                                List<string> valueList = new List<string>();
                                valueList.Add(valuestr);

                                keyValues.Add(keystr, valueList);
                            }
                        }

                        skuIdMpis.Add(dicElements);
                    }

                    foreach (string key in keyValues.Keys) {
                        if (key != "skuId") {
                            // Each distinct value becomes a key with an empty string value.
                            // keyValues lists hold no duplicates, so Add never meets a repeated
                            // key here.
                            Dictionary<string, string> eachKeyValue = new Dictionary<string, string>();
                            foreach (string eachValue in keyValues[key]) {
                                eachKeyValue.Add(eachValue, "");
                            }

                            // For example, 颜色 with values 红 and 蓝 is stored as 颜色 → {红:"", 蓝:""}.
                            gInfo.Specification.Add(key, eachKeyValue);
                        }
                    }
                }
            }

            //抓取商品属性
            startStr1 = "<ul class=\"parameter2 p-parameter-list\">";
            endStr2 = "</ul>";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            if ((strlist != null) && (strlist.Count > 0)) {
                startStr1 = ">";
                endStr2 = "</li>";
                strlist1 = BaseTools.str_FindStr(strlist[0], startStr1, endStr2, 0, false, false, false, "", "", "", "");

                foreach (string property in strlist1) {
                    // Split on the full-width colon with empties removed. A line without a value
                    // is a name with an empty value; the first occurrence of a decoded name wins.
                    string[] kvs = property.Split("：".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    string name = BaseTools.UnicodeReplace(kvs[0]);
                    if (!gInfo.PropertyDic.ContainsKey(name)) {
                        gInfo.PropertyDic.Add(name, kvs.Length > 1 ? BaseTools.UnicodeReplace(kvs[1]) : "");
                    }
                }
                
            }


            //添加详情图片
            startStr1 = "mainSkuId=";
            endStr2 = "&";
            strlist = BaseTools.str_FindStr(GoodPageStr, startStr1, endStr2, 1, false, false, false, "", "", "", "");
            // Uses the same mainSkuId fallback and GBK description request as Get_ItemInfo, but
            // stores one detail URL per list entry.
            string mainSkuId = (strlist != null) && (strlist.Count > 0) ? strlist[0] : gInfo.GoodID;
            string UrlStr = "https://cd.jd.com/description/channel?skuId=" + gInfo.GoodID + "&mainSkuId=" + mainSkuId;
            string jsonStr1 = OpenUrl(UrlStr, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            jsonStr1 = jsonStr1.Replace("\\\"", "\"");

            startStr1 = "data-lazyload=\"";
            endStr2 = "\"";
            strlist = BaseTools.str_FindStr(jsonStr1, startStr1, endStr2, 0, false, false, false, "http:", "", "", "");
            if (strlist != null && strlist.Count > 0) {

                foreach (string str in strlist) {
                    gInfo.DetailsImagePath.Add(str);
                }
            }


            UrlStr = "https://p.3.cn/prices/mgets?area=1_72_4137_0&skuIds=J_" + gInfo.GoodID;
            string jsonStr = OpenUrl(UrlStr, "Get", "", true, null, Encoding.GetEncoding("gbk"));

            startStr1 = "\"p\":\"";
            endStr2 = "\"";
            goodPrice = BaseTools.str_FindStr(jsonStr, startStr1, endStr2, 0, false, false, false, "", "", "", "")[0];

            // The item price is parsed once here, and each SKU parses the same string again for
            // Price and MinPrice.
            gInfo.Price = Convert.ToDecimal(goodPrice);
            foreach (Dictionary<string, string> eachSkuID in skuIdMpis) {
                // Only 颜色 and 尺码 are copied into a SKU's Specification. Any other colorSize key
                // appears only in gInfo.Specification.
                SKU TSKU = new SKU();

                string skuID = eachSkuID["skuId"];
                TSKU.SkuID = skuID;

                if (eachSkuID.ContainsKey("颜色")) {
                    string colorName = eachSkuID["颜色"];
                    TSKU.Specification.Add("颜色", colorName);
                }

                if (eachSkuID.ContainsKey("尺码")) {
                    string sizeName = eachSkuID["尺码"];
                    TSKU.Specification.Add("尺码", sizeName);
                }
                TSKU.SkuImagePath = "";

                TSKU.Price = Convert.ToDecimal(goodPrice);

                TSKU.MinPrice = Convert.ToDecimal(goodPrice);

                // Stock, CustomID and Shelf are fixed values, not read from the page.
                TSKU.Stock = 200;

                TSKU.CustomID = gInfo.GoodID;

                TSKU.Shelf = true;

                // SkuMap.Add throws if two colorSize objects share a skuId.
                gInfo.SkuMap.Add(TSKU.SkuID, TSKU);
            }
            return gInfo;
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID (string GoodID) {
            throw new NotImplementedException();
        }

        public string Login (string uName, string passwd) {
            throw new NotImplementedException();
        }

    }
}
