/*
 * Parses a product page's raw text into either a flat dictionary of separator-joined strings
 * (Get_ItemInfo) or a Model.GoodInfo object (Get_GoodInfo). Both methods walk the same sequence of
 * lookups: the delisted check, title, main images, spec groups, feature list, offer id, a second
 * request for the detail page, price ranges and per-SKU entries. Every value comes from a pair of
 * text markers passed to BaseTools.str_FindStr on the raw page, so any change in the page markup
 * changes what is found. The detail images are the only data that needs a network call. That call
 * goes through the inherited OpenUrl with GBK decoding and shares the static cookie container of
 * BaseToolsCls.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PTTools
{
    /// <summary>
    /// Gets OpenUrl from BaseToolsCls, which Get_ItemInfo and Get_GoodInfo use to fetch the detail
    /// page.
    /// </summary>
    public class A1688Tools : BaseToolsCls, I_PtTools
    {
        /// <summary>
        /// The result's "商品存在" entry is "0" with no other keys when the page carries the delisted
        /// marker or has no title, and "1" otherwise. List values put CollocValueSeg between items
        /// and CollocValueSeg2 between the sub-fields of one item. The SKU value ends each record
        /// with CollocValueSeg plus CRLF.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            string gHId = "";//商货号

            // The outer separator between list items; getGoodInfo splits on these same two
            // literals, so they must stay identical in both places.
            string CollocValueSeg = "*M*-*FG2*";
            string CollocValueSeg2 = "*M*-*FG3*";

            string minPriceStr = "";
            string maxPriceStr = "";
            Dictionary<string, string> GoodInfoDic = new Dictionary<string, string>();
            List<string> tmpstr_List = null;
            List<string> tmpstr2_List = null;
            List<string> tmpstr3_List = null;
            List<string> tmpstr4_List = null;
            // A delisted page stops the parse at once, and only the flag is returned.
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                GoodInfoDic.Add("商品存在", "0");
                return GoodInfoDic;
            }
            else
            {
                string sSign = "<title>";
                string lSign = "</title>";
                // Without a title the page is treated as missing, and the flag-only dictionary is
                // returned before any other lookup.
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                if (tmpstr_List.Count > 0)
                {
                    // Removes the site suffix so that only the product name is stored.
                    string TitleStr = tmpstr_List[0].Replace(" - 阿里巴巴", "");
                    GoodInfoDic.Add("商品存在", "1");
                    GoodInfoDic.Add("商品标题", TitleStr);
                }
                else
                {
                    GoodInfoDic.Add("商品存在", "0");
                    return GoodInfoDic;
                }


                sSign = "<div class=\"swipe-content\">";
                lSign = "<ul class=\"swipe-nav fd-hide\">";
                // Main images are read only from the swipe block, so a page without it gets no
                // "商品主图" key at all.
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "swipe-lazy-src=\"";
                    lSign = "\"";
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0, false, false, false, "", "", "_50x50.jpg");
                    string tmpstrVal = "";
                    // The join writes the first item bare and puts a separator before each later
                    // one: items a and b give "a*M*-*FG2*b", with no leading or trailing
                    // separator. The later joins in this method use the same pattern.
                    foreach (string str1 in tmpstr2_List)
                    {
                        if (tmpstrVal != "")
                        {
                            tmpstrVal = tmpstrVal + CollocValueSeg + str1;
                        }
                        else
                        {
                            tmpstrVal = str1;
                        }
                    }
                    GoodInfoDic.Add("商品主图", tmpstrVal);
                }

                sSign = "{\"unit\":null,\"prop\":\"";
                lSign = "\",\"value\":";
                // Collects each spec group name. A second, exact lookup per name then finds that
                // group's value list.
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0, true);
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    foreach (string str1 in tmpstr_List)
                    {
                        // Group names longer than 10 characters are skipped and get no key in the
                        // result.
                        if (str1.Length > 10)
                        {
                            continue;
                        }

                        // Rebuilds the exact prefix with the group name, so the lookup below lands
                        // on this group's value array and not on another group's.
                        sSign = "{\"unit\":null,\"prop\":\"" + str1 + "\",\"value\":";
                        lSign = "]}";
                        tmpstr2_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                        if (tmpstr2_List != null && tmpstr2_List.Count > 0)
                        {
                            sSign = "{";
                            lSign = "}";
                            // Each {...} object in the array is one option of the group.
                            tmpstr3_List = BaseTools.str_FindStr(tmpstr2_List[0], sSign, lSign, 0);
                            string tmpstrVal = "";
                            foreach (string str2 in tmpstr3_List)
                            {
                                sSign = "name\":\"";
                                lSign = "\"";
                                string name = BaseTools.str_FindStr(str2, sSign, lSign, 0)[0];
                                // Keeps only the text after the first '>'. With no '>', IndexOf
                                // gives -1, so Substring(0) keeps the whole name: "x>Red" becomes
                                // "Red" and "Blue" stays "Blue".
                                name = name.Substring(name.IndexOf(">") + 1);

                                sSign = "imageUrl\":\"";
                                lSign = "\"";
                                tmpstr4_List= BaseTools.str_FindStr(str2, sSign, lSign, 0) ;

                                // An option is written as its name, plus CollocValueSeg2 and its
                                // image URL when it has one. A red option with an image and a blue
                                // one without give "Red*M*-*FG3*img*M*-*FG2*Blue".
                                if (tmpstrVal != "")
                                {
                                    tmpstrVal = tmpstrVal + CollocValueSeg + name;
                                    if (tmpstr4_List != null && tmpstr4_List.Count > 0)
                                    {
                                         tmpstrVal = tmpstrVal + CollocValueSeg2 + tmpstr4_List[0] ;
                                    }
                                }
                                else
                                {
                                    tmpstrVal = name;
                                    if (tmpstr4_List != null && tmpstr4_List.Count > 0)
                                    {
                                         tmpstrVal = tmpstrVal + CollocValueSeg2 + tmpstr4_List[0] ;
                                    }
                                }
                            }
                            // The group's options are stored under the raw group name, as found in
                            // the page.
                            GoodInfoDic.Add(str1, tmpstrVal);
                        }
                    }
                }


                sSign = "\"productFeatureList\":[";
                lSign = "],\"promotionDetails\":";
                // The feature list runs up to the promotion details. Without it there is no "商品属性"
                // key.
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "{";
                    lSign = "}";
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0, false, false, false, "", "", "&nbsp;");
                    string tmpstrVal = "";
                    foreach (string str1 in tmpstr2_List)
                    {
                        sSign = ":\"";
                        lSign = "\"";
                        // The first two quoted values of each feature object become name and
                        // value. An object whose first two are Material and Cotton yields
                        // "Material:Cotton", which getGoodInfo later cuts at the ':'.
                        tmpstr3_List = BaseTools.str_FindStr(str1, sSign, lSign, 0, false, false, false, "", "", "&nbsp;");
                        if (tmpstrVal != "")
                        {
                            tmpstrVal = tmpstrVal + CollocValueSeg + tmpstr3_List[0] + ":" + tmpstr3_List[1];
                        }
                        else
                        {
                            tmpstrVal = tmpstr3_List[0] + ":" + tmpstr3_List[1];
                        }
                    }
                    // Unicode replacement runs once, on the joined string, after all features are
                    // added.
                    tmpstrVal = BaseTools.UnicodeReplace(tmpstrVal);
                    GoodInfoDic.Add("商品属性", tmpstrVal);

                }


                sSign = "offerId\":\"";
                lSign = "\"";
                // Indexes [0] directly, so a page with no offerId throws here. The id goes both to
                // "商品货号" and into every SKU record through gHId.
                tmpstr2_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                GoodInfoDic.Add("商品货号", tmpstr2_List[0]);
                gHId = tmpstr2_List[0];



                sSign = "detailUrl\":\"";
                lSign = "\"";
                tmpstr2_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                // The page gives the detail URL without a scheme, so "http:" is prepended.
                string detailUrlStr = "http:" + tmpstr2_List[0];

                // OpenUrl returns "" on any failure, and then no detail images are found. The
                // detail page is decoded as GBK, not UTF-8.
                string DetailPageStr = OpenUrl(detailUrlStr, "Get", "", false, null, Encoding.GetEncoding("gbk"));
                // The markers look for a backslash before each quote, because the image tags sit
                // inside an escaped string in the detail response.
                sSign = "src=\\\"";
                lSign = "\\\"";
                tmpstr2_List = BaseTools.str_FindStr(DetailPageStr, sSign, lSign, 0);
                string tmpstr = "";
                foreach (string str1 in tmpstr2_List)
                {
                    if (tmpstr != "")
                    {
                        tmpstr = tmpstr + CollocValueSeg + str1;
                    }
                    else
                    {
                        tmpstr = str1;
                    }

                }
                // The key is added even when no detail image was found, and then holds "".
                GoodInfoDic.Add("商品详情图", tmpstr);

                sSign = "skuPriceRanges\":[";
                lSign = "]],";
                // minPriceStr comes from the first price range and maxPriceStr from the last. For
                // entry texts 1,"15.00" and 50,"12.00", the Split on ',' takes element [1] and
                // strips the quotes, so minPriceStr is "15.00" and maxPriceStr is "12.00".
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0, false, false, false, "", "]");
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "[";
                    lSign = "]";
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0);
                    if (tmpstr2_List != null && tmpstr2_List.Count > 0)
                    {
                        minPriceStr = tmpstr2_List[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1].Replace("\"", "");
                        maxPriceStr = tmpstr2_List[tmpstr2_List.Count - 1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1].Replace("\"", "");


                        sSign = "skuPrice\":\"";
                        lSign = "\"";
                        tmpstr3_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0);
                        // A non-empty skuPrice replaces minPriceStr. For "10.00 - 20.00",
                        // IndexOf("-") is 6, so the trimmed text after it gives "20.00". A '-' at
                        // position 0 is not cut, because only iStart > 0 triggers the cut.
                        if (tmpstr3_List != null && tmpstr3_List.Count > 0 && tmpstr3_List[0] != "")
                        {
                            minPriceStr = tmpstr3_List[0];
                            int iStart = minPriceStr.IndexOf("-");
                            if (iStart > 0)
                            {
                                minPriceStr = minPriceStr.Substring(iStart + 1).Trim();
                            }
                        }

                        // "原价" and "现价" exist only when price ranges were found. Both strings also
                        // feed the SKU fallbacks below.
                        GoodInfoDic.Add("原价", minPriceStr);
                        GoodInfoDic.Add("现价", maxPriceStr);
                    }
                }

                sSign = "skuMap\":{";
                lSign = "}}";
                // Each skuMap entry is a quoted key, meaning one spec combination, followed by a
                // field object.
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0, false, false, false, "", "}");
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "\"";
                    lSign = "}";
                    // Each piece runs from a quote to the next '}', so it holds one key together
                    // with its fields.
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0, false, false, false, "\"", "}");
                    if (tmpstr2_List != null && tmpstr2_List.Count > 0)
                    {

                        string SkuMapStr = "";
                        foreach (string str1 in tmpstr2_List)
                        {
                            sSign = "skuId\":\"";
                            lSign = "\"";
                            string skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                            SkuMapStr = SkuMapStr + skuID + CollocValueSeg2;

                            sSign = "\"";
                            lSign = "\":{";
                            string ChOP = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                            string[] ChOP_Array = ChOP.Split(new string[] { "\\u0026gt;" }, StringSplitOptions.RemoveEmptyEntries);
                            SkuMapStr = SkuMapStr + ChOP_Array[0] + CollocValueSeg2;
                            // A single-part key (colour only) leaves the second spec empty.
                            SkuMapStr = SkuMapStr + (ChOP_Array.Length > 1 ? ChOP_Array[1] : "") + CollocValueSeg2;

                            SkuMapStr = SkuMapStr + "--" + CollocValueSeg2;
                            // Without a discountPrice field, the range price maxPriceStr fills the
                            // discount-price field.
                            if (str1.IndexOf("discountPrice\":\"") >= 0)
                            {
                                sSign = "discountPrice\":\"";
                                lSign = "\"";
                                skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                                SkuMapStr = SkuMapStr + skuID + CollocValueSeg2;
                            }
                            else
                            {
                                SkuMapStr = SkuMapStr + maxPriceStr + CollocValueSeg2;
                            }

                            // This lowercase "price" marker does not match "discountPrice",
                            // because IndexOf here is case-sensitive. Stock is read only when a
                            // price field exists.
                            if (str1.IndexOf("price\":\"") >= 0)
                            {
                                sSign = "price\":\"";
                                lSign = "\"";
                                skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                                SkuMapStr = SkuMapStr + skuID + CollocValueSeg2;


                                sSign = "canBookCount\":\"";
                                lSign = "\"";
                                skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                                SkuMapStr = SkuMapStr + skuID + CollocValueSeg2;

                            }
                            else
                            {
                                // Without a price the stock is written as 0, as Get_GoodInfo
                                // leaves it, so the later fields keep their positions.
                                SkuMapStr = SkuMapStr + minPriceStr + CollocValueSeg2;
                                SkuMapStr = SkuMapStr + "0" + CollocValueSeg2;
                            }
                            SkuMapStr = SkuMapStr + gHId + CollocValueSeg2;

                            // The fixed "1" fills the last field of the record.
                            SkuMapStr += "1";

                            // A closing CollocValueSeg and CRLF end each record. getGoodInfo
                            // removes CR/LF before splitting, so the line break only eases
                            // reading.
                            SkuMapStr = SkuMapStr + CollocValueSeg + "\r\n";

                        }
                        // All records go under the single key "SKU". When skuMap is not found,
                        // that key is absent.
                        GoodInfoDic.Add("SKU", SkuMapStr);
                    }
                }

                return GoodInfoDic;
            }
        }

        /// <summary>
        /// Follows the same lookups as Get_ItemInfo but fills a Model.GoodInfo with typed values.
        /// It returns null where Get_ItemInfo would set "商品存在" to "0". Prices pass through
        /// Convert.ToDecimal, which parses with the current culture, so a non-numeric or empty
        /// price string throws.
        /// </summary>
        public Model.GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Model.GoodInfo goodInfo = new Model.GoodInfo();
            string minPriceStr = "";
            string maxPriceStr = "";
            List<string> tmpstr_List = null;
            List<string> tmpstr2_List = null;
            List<string> tmpstr3_List = null;
            List<string> tmpstr4_List = null;
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                return null;
            }
            else
            {
                string sSign = "<title>";
                string lSign = "</title>";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                if (tmpstr_List.Count > 0)
                {
                    string TitleStr = tmpstr_List[0].Replace(" - 阿里巴巴", "");
                    goodInfo.Title = TitleStr;
                }
                else
                {
                    return null;
                }

                sSign = "<div class=\"swipe-content\">";
                lSign = "<ul class=\"swipe-nav fd-hide\">";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "swipe-lazy-src=\"";
                    lSign = "\"";
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0, false, false, false, "", "", "_50x50.jpg");
                    foreach (string str1 in tmpstr2_List)
                    {
                        // Protocol-relative image URLs starting with "//" get "http:" prepended.
                        // Other URLs are stored unchanged.
                        if (str1.IndexOf("//") == 0)
                        {
                            goodInfo.MainImagePath.Add("http:" + str1);
                        }
                        else
                        {
                            goodInfo.MainImagePath.Add(str1);
                        }
                    }
                }

                sSign = "{\"unit\":null,\"prop\":\"";
                lSign = "\",\"value\":";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0, true);
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    foreach (string str1 in tmpstr_List)
                    {
                        if (str1.Length > 10)
                        {
                            continue;
                        }

                        sSign = "{\"unit\":null,\"prop\":\"" + str1 + "\",\"value\":";
                        lSign = "]}";
                        tmpstr2_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                        if (tmpstr2_List != null && tmpstr2_List.Count > 0)
                        {
                            sSign = "{";
                            lSign = "}";
                            tmpstr3_List = BaseTools.str_FindStr(tmpstr2_List[0], sSign, lSign, 0);
                            // Maps each option name to its image URL, or to "" when the option has
                            // none. The name is cut at '>' in the same way as in Get_ItemInfo.
                            Dictionary<string, string> tmpdic = new Dictionary<string, string>();
                            foreach (string str2 in tmpstr3_List)
                            {
                                sSign = "name\":\"";
                                lSign = "\"";
                                string name = BaseTools.str_FindStr(str2, sSign, lSign, 0)[0];
                                name = name.Substring(name.IndexOf(">") + 1);

                                sSign = "imageUrl\":\"";
                                lSign = "\"";
                                tmpstr4_List = BaseTools.str_FindStr(str2, sSign, lSign, 0);

                                if (tmpstr4_List != null && tmpstr4_List.Count > 0)
                                {
                                    tmpdic.Add(name, tmpstr4_List[0]);
                                }
                                else
                                {
                                    tmpdic.Add(name, "");
                                }
                            }
                            // Options are grouped under the raw group name. Groups with names
                            // longer than 10 characters were skipped above.
                            goodInfo.Specification.Add(str1, tmpdic);
                        }


                    }
                }


                sSign = "\"productFeatureList\":[";
                lSign = "],\"promotionDetails\":";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "{";
                    lSign = "}";
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0, false, false, false, "", "", "&nbsp;");
                    foreach (string str1 in tmpstr2_List)
                    {
                        sSign = ":\"";
                        lSign = "\"";
                        tmpstr3_List = BaseTools.str_FindStr(str1, sSign, lSign, 0, false, false, false, "", "", "&nbsp;");
                        // Name and value are each unicode-replaced on their own. They are stored
                        // as a pair, not as "name:value" text.
                        goodInfo.PropertyDic.Add(BaseTools.UnicodeReplace(tmpstr3_List[0]), BaseTools.UnicodeReplace(tmpstr3_List[1]));
                    }
                }


                sSign = "offerId\":\"";
                lSign = "\"";
                tmpstr2_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                // The offer id also becomes each SKU's CustomID.
                goodInfo.GoodID = tmpstr2_List[0];

                sSign = "detailUrl\":\"";
                lSign = "\"";
                tmpstr2_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 1);
                string detailUrlStr = "http:" + tmpstr2_List[0];

                string DetailPageStr = OpenUrl(detailUrlStr, "Get", "", false, null, Encoding.GetEncoding("gbk"));
                sSign = "src=\\\"";
                lSign = "\\\"";
                tmpstr2_List = BaseTools.str_FindStr(DetailPageStr, sSign, lSign, 0);

                if (tmpstr2_List != null && tmpstr2_List.Count > 0)
                {
                    foreach (string str1 in tmpstr2_List)
                    {
                        goodInfo.DetailsImagePath.Add(str1);
                    }
                }

                sSign = "skuPriceRanges\":[";
                lSign = "]],";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0, false, false, false, "", "]");
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "[";
                    lSign = "]";
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0);
                    if (tmpstr2_List != null && tmpstr2_List.Count > 0)
                    {
                        minPriceStr = tmpstr2_List[0].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1].Replace("\"", "");
                        maxPriceStr = tmpstr2_List[tmpstr2_List.Count - 1].Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[1].Replace("\"", "");


                        sSign = "skuPrice\":\"";
                        lSign = "\"";
                        tmpstr3_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0);
                        if (tmpstr3_List != null && tmpstr3_List.Count > 0 && tmpstr3_List[0] != "")
                        {
                            minPriceStr = tmpstr3_List[0];
                            int iStart = minPriceStr.IndexOf("-");
                            if (iStart > 0)
                            {
                                minPriceStr = minPriceStr.Substring(iStart + 1).Trim();
                            }
                        }
                        // MaxPrice gets minPriceStr, which is the first range's price or the upper
                        // bound of skuPrice. Price gets maxPriceStr, the last range's price. With
                        // the ranges 15.00 and 12.00 and no skuPrice, MaxPrice is 15.00 and Price
                        // is 12.00.
                        goodInfo.MaxPrice = Convert.ToDecimal(minPriceStr);
                        goodInfo.Price = Convert.ToDecimal(maxPriceStr);
                    }
                }

                sSign = "skuMap\":{";
                lSign = "}}";
                tmpstr_List = BaseTools.str_FindStr(GoodPageStr, sSign, lSign, 0, false, false, false, "", "}");
                if (tmpstr_List != null && tmpstr_List.Count > 0)
                {
                    sSign = "\"";
                    lSign = "}";
                    tmpstr2_List = BaseTools.str_FindStr(tmpstr_List[0], sSign, lSign, 0, false, false, false, "\"", "}");
                    if (tmpstr2_List != null && tmpstr2_List.Count > 0)
                    {
                        foreach (string str1 in tmpstr2_List)
                        {
                            Model.SKU skuInfo = new Model.SKU();
                            sSign = "skuId\":\"";
                            lSign = "\"";
                            string skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                            skuInfo.SkuID = skuID;

                            sSign = "\"";
                            lSign = "\":{";
                            string ChOP = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                            string[] ChOP_Array = ChOP.Split(new string[] { "\\u0026gt;" }, StringSplitOptions.RemoveEmptyEntries);
                            // The first spec is stored as "颜色". "尺码" is added only when the key
                            // has a second part.
                            skuInfo.Specification.Add("颜色", ChOP_Array[0]);
                            if (ChOP_Array.Length > 1)
                            {
                                skuInfo.Specification.Add("尺码", ChOP_Array[1]);
                            }
                            skuInfo.SkuImagePath = "";

                            // The discount price, or the last range price when there is none,
                            // becomes the SKU's Price.
                            if (str1.IndexOf("discountPrice\":\"") >= 0)
                            {
                                sSign = "discountPrice\":\"";
                                lSign = "\"";
                                skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                                skuInfo.Price = Convert.ToDecimal(skuID);
                            }
                            else
                            {
                                skuInfo.Price = Convert.ToDecimal(maxPriceStr);
                            }

                            // Without a price field, MaxPrice falls back to minPriceStr, and Stock
                            // is not assigned here.
                            if (str1.IndexOf("price\":\"") >= 0)
                            {
                                sSign = "price\":\"";
                                lSign = "\"";
                                skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                                skuInfo.MaxPrice = Convert.ToDecimal(skuID);


                                sSign = "canBookCount\":\"";
                                lSign = "\"";
                                skuID = BaseTools.str_FindStr(str1, sSign, lSign, 0)[0];
                                skuInfo.Stock = Convert.ToInt32(skuID);
                            }
                            else
                            {
                                skuInfo.MaxPrice = Convert.ToDecimal(minPriceStr);
                            }
                            skuInfo.CustomID = goodInfo.GoodID;

                            skuInfo.Shelf = true;

                            // SKUs are keyed by SkuID, so a repeated id makes Add throw.
                            goodInfo.SkuMap.Add(skuInfo.SkuID, skuInfo);
                        }
                    }
                }

                return goodInfo;
            }
        }

        public string Login(string uName, string passwd)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        public Model.Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Model.Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }
    }
}
