/*
 * Scrapes one product page, given as its HTML text, by cutting out text between fixed start and
 * end markers with str_FindStr. It returns the pieces either as a flat string dictionary
 * (Get_ItemInfo) or as a GoodInfo model (Get_GoodInfo). Both methods run the same sequence: a
 * delisted check, then title, category, thumbnail images, sale-property option lists, the
 * attribute list and the item id from the page. Next come description images from the fetched
 * descUrl, and finally prices and stock from a second request keyed by SKU strings. The per-call
 * dictionaries filled along the way are joined only at the end, one SKU per original-price key,
 * and no state is kept between calls.
 */
using PTTools.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using static PTTools.BaseTools;

namespace PTTools
{
    public class TianMaoTools : BaseToolsCls, I_PtTools
    {
        /// <summary>
        /// Returns string fields under fixed Chinese keys, with lists flattened into one string.
        /// The key "商品存在" is "0" with nothing else when the page is delisted or has no title input;
        /// otherwise it is "1", and later keys are added as each section is found. The [0] lookups
        /// assume the page holds a g_config block with an itemId and a descUrl, and that each
        /// option li has a span and a data-value.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            string searchString;
            string goodID = "";
            // MuItemStr separates the entries of a list (images, options, attributes, SKU rows),
            // and MuItemStr1 separates the fields inside one entry, such as an option's text from
            // its swatch URL. For example, options Red (swatch u1) and Blue become
            // "Red*M*-*FG3*u1*M*-*FG2*Blue".
            string MuItemStr = "*M*-*FG2*";
            string MuItemStr1 = "*M*-*FG3*";

            // dic and dic1 map an option's data-value, as it appears inside SKU keys, to the
            // option text; dic is filled from the plain option lists and dic1 from the picture
            // lists. dic2, dic3 and dic4 map an SKU key such as 10:1;20:2 to its original price,
            // promotional price and stock.
            Dictionary<string, string> dic = new Dictionary<string, string>();    //商品属性颜色
            Dictionary<string, string> dic1 = new Dictionary<string, string>();   //商品属性颜色图片名
            Dictionary<string, string> dic2 = new Dictionary<string, string>();   //SKU键值表价格
            Dictionary<string, string> dic3 = new Dictionary<string, string>();   //SKU键值表特价    
            Dictionary<string, string> dic4 = new Dictionary<string, string>();   //SKU键值表库存
            Dictionary<string, string> resultCollection = new Dictionary<string, string>();
            List<string> result;
            List<string> result1;
            List<string> p;

            // A delisted page returns at once, carrying only the existence flag set to "0".
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                resultCollection.Add("商品存在", "0");
                return resultCollection;
            }
            //获得商品标题
            string tempStr = "name=\"title\" value=\"";
            string endStr = "\" />";
            // The title is read from the value of the input named title. A page without it is
            // treated as no item page and returns with the flag "0".
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result.Count > 0)
            {
                string titleStr = result[0];
                resultCollection.Add("商品存在", "1");
                resultCollection.Add("商品标题", titleStr);
            }
            else
            {
                resultCollection.Add("商品存在", "0");
                return resultCollection;
            }

            //商品类目
            tempStr = "categoryId=";
            endStr = "\"";
            // Only the first categoryId match is kept, and a missing category just leaves the key
            // out.
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result.Count > 0)
            {
                resultCollection.Add("TaobaoCateID", result[0]);
            }

            //商品主图
            tempStr = "<ul id=\"J_UlThumb\" class=\"tb-thumb tm-clear\">";
            endStr = "</ul>";
            // Thumbnails are read in two steps: first the J_UlThumb list's inner HTML, then each
            // img src inside it that ends at .jpg.
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {

                tempStr = "<img src=\"";
                endStr = ".jpg";
                result = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "http:", ".jpg");

                // This joining pattern is used throughout: the first item is taken as it is, and
                // each later one is appended after MuItemStr. The result has no leading or
                // trailing separator, and an empty match list gives an empty string.
                string urls = "";
                foreach (string url in result)
                {
                    if (urls != "")
                    {
                        urls = urls + MuItemStr + url;
                    }
                    else
                    {
                        urls = url;
                    }
                }
                resultCollection.Add("商品主图", urls);
            }


            //商品属性（tmall）
            tempStr = "<ul data-property=\"";
            endStr = "\" class=\"tm-clear J_TSaleProp tb-img";
            // The first pass collects the data-property ids of option lists whose class includes
            // tb-img; these are the lists whose options carry a background image.
            result = str_FindStr(GoodPageStr, tempStr, endStr, 0, true, false, false);
            if (result != null && result.Count > 0)
            {
                foreach (string resultStr in result)
                {
                    // Matches longer than ten characters are skipped, so only short property ids
                    // are used to rebuild the exact opening tag below.
                    if (resultStr.Length > 10)
                        continue;
                    tempStr = "<ul data-property=\"" + resultStr + "\" class=\"tm-clear J_TSaleProp tb-img";
                    endStr = "</ul>";
                    // The id is put back into the opening tag to cut out that one list's HTML, and
                    // each li inside it becomes one option.
                    result1 = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
                    if (result1 != null && result1.Count > 0)
                    {
                        tempStr = "<li ";
                        endStr = "</li>";
                        List<string> results1 = str_FindStr(result1[0], tempStr, endStr, 0, false, false, false);
                        string colorStr = "";
                        foreach (string results1Item in results1)
                        {
                            tempStr = "<span";
                            endStr = "</span>";
                            // The start marker "<span" stops before the tag's attributes, so
                            // everything up to and including the first ">" is cut off, leaving the
                            // option text; for example, ` class="x">Red` gives "Red".
                            string colorStr1 = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];
                            colorStr1 = colorStr1.Substring(colorStr1.IndexOf(">") + 1);

                            tempStr = "background:url（";
                            endStr = "_40x40q90.jpg)";
                            // A swatch URL is optional for each option. When one is found, it
                            // follows the option text after MuItemStr1.
                            p = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false, "http:");
                            if (colorStr != "")
                            {
                                colorStr = colorStr + MuItemStr + colorStr1;
                                if (p != null && p.Count > 0)
                                    colorStr = colorStr + MuItemStr1 + p[0];
                            }
                            else
                            {
                                colorStr = colorStr1;
                                if (p != null && p.Count > 0)
                                    colorStr = colorStr + MuItemStr1 + p[0];
                            }
                            tempStr = "data-value=\"";
                            endStr = "\"";
                            // The data-value is the part of an SKU key that this option stands
                            // for, and dic1 maps it back to the option text for the final SKU
                            // rows. A repeated data-value makes Add throw.
                            string key = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];
                            dic1.Add(key, colorStr1);
                        }
                        // The joined option string for this list is stored under the property id
                        // itself as the key.
                        resultCollection.Add(resultStr, colorStr);
                    }
                }
            }

            //商品属性（taobao）            
            tempStr = "<ul data-property=\"";
            endStr = "\" class=\"tm-clear J_TSaleProp   ";
            // The second pass handles lists whose class is followed by three spaces. Their options
            // carry no swatch lookup and fill dic instead of dic1.
            result = str_FindStr(GoodPageStr, tempStr, endStr, 0, true, false, false);
            if (result != null && result.Count > 0)
            {
                foreach (string resultStr in result)
                {
                    if (resultStr.Length > 10)
                        continue;
                    tempStr = "<ul data-property=\"" + resultStr + "\" class=\"tm-clear J_TSaleProp";
                    endStr = "</ul>";
                    result1 = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
                    tempStr = "<li ";
                    endStr = "</li>";
                    List<string> results1 = str_FindStr(result1[0], tempStr, endStr, 0, false, false, false);
                    string colorStr = "";
                    foreach (string results1Item in results1)
                    {
                        // Here the span is matched as "<span>" exactly, so no attribute text needs
                        // stripping.
                        tempStr = "<span>";
                        endStr = "</span>";
                        string colorStr1 = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];

                        if (colorStr != "")
                            colorStr = colorStr + MuItemStr + colorStr1;
                        else
                            colorStr = colorStr1;
                        tempStr = "data-value=\"";
                        endStr = "\"";
                        string key = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];
                        dic.Add(key, colorStr1);
                    }
                    resultCollection.Add(resultStr, colorStr);
                }
            }

            //商品属性（product_property）
            tempStr = "<ul id=\"J_AttrUL\">";
            endStr = "</ul>";
            // The J_AttrUL list holds the attribute lines, and they are all joined into one string
            // under "商品属性".
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = ">";
                endStr = "</li>";
                // Each attribute is the text between ">" and "</li>", with "&nbsp;" passed as the
                // extra argument; UnicodeReplace then turns escaped characters into text.
                result = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "", "", "&nbsp;");

                string value = "";
                foreach (string str in result)
                {
                    if (value != "")
                        value = value + MuItemStr + str;
                    else
                        value = str;
                }

                value = UnicodeReplace(value);

                resultCollection.Add("商品属性", value);
            }

            //商品货号
            tempStr = "g_config={";
            endStr = "}";
            // The item id comes from the g_config object. Spaces are removed first, so a source
            // written as itemId: "123", still matches itemId:"123".
            string Config = str_FindStr(GoodPageStr, tempStr, endStr, 1, true, false, false)[0];
            Config = Config.Replace(" ", "");
            tempStr = "itemId:\"";
            endStr = "\",";
            result = str_FindStr(Config, tempStr, endStr, 1, false, false, false);
            resultCollection.Add("商品货号", result[0]);
            // goodID is used for the price request's query and Referer, and it is written into
            // every SKU row.
            goodID = result[0];

            //获取详情页的采集
            tempStr = "\"descUrl\":\"";
            endStr = "\"";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            // descUrl is given without a scheme, so "http:" is put in front before the description
            // is fetched and decoded as GBK.
            string detailsUrl = "http:" + result[0];
            string detailsStr = OpenUrl(detailsUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));

            tempStr = "src=\"";
            endStr = "\"";
            // Every src attribute value in the description HTML is taken as a detail image, in
            // page order.
            result = str_FindStr(detailsStr, tempStr, endStr, 0, false, false, false);
            string images = "";
            foreach (string ima in result)
            {
                if (images != "")
                    images = images + MuItemStr + ima;
                else
                    images = ima;
            }
            resultCollection.Add("商品详情图", images);

            // Prices, promotions and stock come from a separate data request for this item id. The
            // Referer header is set to the item's page.
            detailsUrl = "https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId=" + goodID + "&modules=dynStock,price,originalPrice,xmpPromotion";
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Referer", "https://item.taobao.com/item.htm?id=" + goodID);
            detailsStr = OpenUrl(detailsUrl, "Get", "", true, headers, Encoding.GetEncoding("gbk"));
            // The response carries JSON with escaped quotes and slashes, and these replaces
            // unescape it so the markers below can be written with plain quotes. For example,
            // {\"code\":0 becomes {"code":0.
            detailsStr = detailsStr.Replace("\\\"", "\"").Replace("\\\\", "\\").Replace("\\/", "/");
            detailsStr = UnicodeReplace(detailsStr);
            // Without the success code and message, the method returns what it has so far: title,
            // images and properties, but no prices or SKU.
            if (detailsStr.IndexOf("\"code\":0,\"message\":\"SUCCESS\"}") < 0)
                return resultCollection;

            tempStr = "\"originalPrice\"";
            endStr = "\"dynStock\"";
            // The originalPrice object is cut out as the text up to the next dynStock key.
            result = str_FindStr(detailsStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = "\"def\":{\"price\":\"";
                endStr = "\"}";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false);
                // The "def" entry gives the item-level original price; this assumes the object has
                // one.
                resultCollection.Add("原价", result1[0]);

                tempStr = "\";";
                endStr = "}";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false);
                foreach (string item1 in result1)
                {
                    // Each SKU entry begins after ";". For a match like
                    // 10:1;20:2;":{"price":"99.00", the key is the text before ;" (10:1;20:2). The
                    // value starts 8 characters, the length of price":", past that marker and ends
                    // at the next quote, giving 99.00.
                    string key = item1.Substring(0, item1.IndexOf(";\""));

                    int j1 = item1.IndexOf("price\":\"") + 8;
                    int j2 = item1.IndexOf("\"", j1);
                    string value = item1.Substring(j1, j2 - j1);

                    dic2.Add(key, value);
                }
            }

            tempStr = "\"sku\"";
            endStr = "\"promotion\"";
            // Stock comes from the sku object, cut up to the promotion key. Keys are taken as
            // above, and the number runs from after "stock": to the next }, so ...;":{"stock":5}
            // gives 5. Entries without a stock field are skipped.
            result = str_FindStr(detailsStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = "\";";
                endStr = "}";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "", "}");
                foreach (string item1 in result1)
                {
                    string key = item1.Substring(0, item1.IndexOf(";\""));
                    searchString = "\"stock\":";
                    int j1 = item1.IndexOf(searchString);
                    if (j1 == -1)
                        continue;
                    j1 = j1 + searchString.Length;
                    int j2 = item1.IndexOf("}", j1);
                    string value = item1.Substring(j1, j2 - j1);
                    dic4.Add(key, value);
                }
            }

            tempStr = "\"promotion\":{\"promoData\":{";
            endStr = "\"saleDetailMap\"";
            // The promotion block, cut up to saleDetailMap, holds the current prices. Its def
            // entry gives the item-level "现价", read from after "price":" up to the next ", and it
            // is added only when that field exists.
            result = str_FindStr(detailsStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = "\"def\":";
                endStr = "}]";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false);
                if (result1 != null && result1.Count > 0)
                {
                    searchString = "\"price\":\"";
                    int j1 = result1[0].IndexOf(searchString);
                    if (j1 > -1)
                    {
                        j1 = j1 + searchString.Length;
                        int j2 = result1[0].IndexOf("\",", j1);
                        string value = result1[0].Substring(j1, j2 - j1);
                        resultCollection.Add("现价", value);
                    }
                }

                // Per-SKU promotional prices follow the same key rule, with the value ending at
                // the next ",". Entries without a price are skipped, and such SKUs fall back to
                // their original price below.
                tempStr = "\";";
                endStr = "}]";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "", "}");
                foreach (string item1 in result1)
                {
                    string key = item1.Substring(0, item1.IndexOf(";\""));
                    searchString = "\"price\":\"";
                    int j1 = item1.IndexOf(searchString);
                    if (j1 == -1)
                        continue;
                    j1 = j1 + searchString.Length;
                    int j2 = item1.IndexOf("\",", j1);
                    string value = item1.Substring(j1, j2 - j1);
                    dic3.Add(key, value);
                }
            }

            string skuStr = "";
            // Rows are built only for keys that have an original price, so a promotion or stock
            // entry under a key missing from dic2 is dropped. Each row is the key, then the option
            // texts, "--", current price, original price, stock, item id and "1", all joined by
            // MuItemStr1 and closed by MuItemStr and a line break.
            foreach (string key in dic2.Keys)
            {
                // A key such as 10:1;20:2 splits into its two data-values. The picture option
                // (dic1) and the plain option (dic) are each looked up by the first part, then by
                // the second, and a lookup that finds nothing leaves its field out. A key with one
                // part gets two "--" placeholders instead.
                string[] keys = key.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                skuStr = skuStr + key + MuItemStr1;
                if (keys != null && keys.Count() > 1)
                {
                    if (dic1.Count > 0 && dic1.ContainsKey(keys[0]))
                        skuStr = skuStr + dic1[keys[0]] + MuItemStr1;
                    else if (dic1.Count > 0 && dic1.ContainsKey(keys[1]))
                        skuStr = skuStr + dic1[keys[1]] + MuItemStr1;
                    if (dic.Count > 0 && dic.ContainsKey(keys[0]))
                        skuStr = skuStr + dic[keys[0]] + MuItemStr1;
                    else if (dic.Count > 0 && dic.ContainsKey(keys[1]))
                        skuStr = skuStr + dic[keys[1]] + MuItemStr1;
                }
                else
                {
                    skuStr = skuStr + "--" + MuItemStr1 + "--" + MuItemStr1;
                }
                skuStr = skuStr + "--" + MuItemStr1;
                // The current price is the promotional one when present, otherwise the original,
                // so this field equals the next one for SKUs without a promotion.
                if (dic3.Count > 0 && dic3.ContainsKey(key))
                    skuStr = skuStr + dic3[key] + MuItemStr1;
                else
                    skuStr = skuStr + dic2[key] + MuItemStr1;
                skuStr = skuStr + dic2[key] + MuItemStr1;
                // Missing stock is written as "-".
                if (dic4.Count > 0 && dic4.ContainsKey(key))
                    skuStr = skuStr + dic4[key] + MuItemStr1;
                else
                    skuStr = skuStr + "-" + MuItemStr1;
                skuStr = skuStr + goodID + MuItemStr1;
                skuStr = skuStr + "1";
                skuStr = skuStr + MuItemStr + "\r\n";
            }
            resultCollection.Add("SKU", skuStr);

            return resultCollection;
        }

        /// <summary>
        /// Builds a GoodInfo from the same page by the same steps as Get_ItemInfo, but returns null
        /// where that method sets the flag "0". It keeps lists as collections rather than joined
        /// strings, and converts prices and stock to numbers. pvNames records property ids so that
        /// each SKU's options can be filed under them.
        /// </summary>
        public GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            GoodInfo info = new GoodInfo();
            string searchString;
            string MuItemStr = "*M*-*FG2*";
            string MuItemStr1 = "*M*-*FG3*";

            Dictionary<string, string> dic = new Dictionary<string, string>();    //商品属性颜色
            Dictionary<string, string> dic1 = new Dictionary<string, string>();   //商品属性颜色图片名
            Dictionary<string, string> dic2 = new Dictionary<string, string>();   //SKU键值表价格
            Dictionary<string, string> dic3 = new Dictionary<string, string>();   //SKU键值表特价    
            Dictionary<string, string> dic4 = new Dictionary<string, string>();   //SKU键值表库存
            List<string> result;
            List<string> result1;
            List<string> pvNames = new List<string>();
            List<string> p;

            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                return null;
            }
            //获得商品标题
            string tempStr = "name=\"title\" value=\"";
            string endStr = "\" />";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result.Count > 0)
            {
                string titleStr = result[0];
                info.Title = titleStr;
            }
            else
            {
                return null;
            }

            //商品类目
            tempStr = "categoryId=";
            endStr = "\"";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result.Count > 0)
            {
                info.CategoryID = result[0];
                // The category name is filled in only when the shared AllCategory table in
                // PTCommonTools.ptInfo is loaded and holds this id; otherwise only CategoryID is
                // set.
                if (PTCommonTools.ptInfo.AllCategory != null && PTCommonTools.ptInfo.AllCategory.ContainsKey(result[0]))
                {
                    info.Category = PTCommonTools.ptInfo.AllCategory[result[0]];
                }
            }

            //商品主图
            tempStr = "<ul id=\"J_UlThumb\" class=\"tb-thumb tm-clear\">";
            endStr = "</ul>";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {

                tempStr = "<img src=\"";
                endStr = ".jpg";
                result = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "http:", ".jpg");

                foreach (string url in result)
                {
                    // URLs starting with // get "http:" put in front, and the others are kept as
                    // they are.
                    if (url.IndexOf("//") == 0)
                    {
                        info.MainImagePath.Add("http:" + url);
                    }
                    else
                    {
                        info.MainImagePath.Add(url);
                    }
                }
            }


            //商品属性（tmall）
            tempStr = "<ul data-property=\"";
            endStr = "\" class=\"tm-clear J_TSaleProp tb-img";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 0, true, false, false);
            if (result != null && result.Count > 0)
            {
                foreach (string resultStr in result)
                {
                    if (resultStr.Length > 10)
                        continue;
                    tempStr = "<ul data-property=\"" + resultStr + "\" class=\"tm-clear J_TSaleProp tb-img";
                    endStr = "</ul>";
                    result1 = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
                    if (result1 != null && result1.Count > 0)
                    {
                        // pvNames keeps the property ids in page order: the tmall (picture) list
                        // first, then the plain one. The SKU block takes index 0 for the picture
                        // option and the last index for the plain option.
                        pvNames.Add(resultStr);
                        tempStr = "<li ";
                        endStr = "</li>";
                        List<string> results1 = str_FindStr(result1[0], tempStr, endStr, 0, false, false, false);
                        // d maps each option text to its swatch URL, or to "" when the option has
                        // none, and is stored in Specification under the property id. A repeated
                        // option text makes Add throw.
                        Dictionary<string, string> d = new Dictionary<string, string>();
                        foreach (string results1Item in results1)
                        {
                            tempStr = "<span";
                            endStr = "</span>";
                            string colorStr1 = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];
                            colorStr1 = colorStr1.Substring(colorStr1.IndexOf(">") + 1);

                            tempStr = "background:url（";
                            endStr = "_40x40q90.jpg)";
                            p = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false, "http:");
                            if (p.Count > 0)
                                d.Add(colorStr1, p[0]);
                            else
                                d.Add(colorStr1, "");
                            tempStr = "data-value=\"";
                            endStr = "\"";
                            string key = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];
                            dic1.Add(key, colorStr1);
                        }
                        info.Specification.Add(resultStr, d);
                    }
                }
            }

            //商品属性（taobao）            
            tempStr = "<ul data-property=\"";
            endStr = "\" class=\"tm-clear J_TSaleProp   ";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 0, true, false, false);
            if (result != null && result.Count > 0)
            {
                foreach (string resultStr in result)
                {
                    if (resultStr.Length > 10)
                        continue;
                    tempStr = "<ul data-property=\"" + resultStr + "\" class=\"tm-clear J_TSaleProp";
                    endStr = "</ul>";
                    result1 = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
                    if (result1 != null && result1.Count > 0)
                    {
                        pvNames.Add(resultStr);
                        tempStr = "<li ";
                        endStr = "</li>";
                        List<string> results1 = str_FindStr(result1[0], tempStr, endStr, 0, false, false, false);
                        Dictionary<string, string> d = new Dictionary<string, string>();
                        foreach (string results1Item in results1)
                        {
                            tempStr = "<span>";
                            endStr = "</span>";
                            string colorStr1 = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];
                            // Options in these lists carry no swatch lookup, so each one maps to
                            // an empty string.
                            d.Add(colorStr1, "");
                            tempStr = "data-value=\"";
                            endStr = "\"";
                            string key = str_FindStr(results1Item, tempStr, endStr, 0, false, false, false)[0];
                            dic.Add(key, colorStr1);
                        }
                        info.Specification.Add(resultStr, d);
                    }
                }
            }

            //商品属性（product_property）
            tempStr = "<ul id=\"J_AttrUL\">";
            endStr = "</ul>";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = ">";
                endStr = "</li>";
                result = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "", "", "&nbsp;");

                foreach (string str in result)
                {
                    // Attributes are split at ":", and text after a second colon is dropped. The
                    // first occurrence of a name wins; a line without ":" is a name with an
                    // empty value.
                    string[] values = str.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (!info.PropertyDic.ContainsKey(values[0]))
                    {
                        info.PropertyDic.Add(values[0], values.Length > 1 ? values[1] : "");
                    }
                }
            }

            //商品货号
            tempStr = "g_config={";
            endStr = "}";
            string Config = str_FindStr(GoodPageStr, tempStr, endStr, 1, true, false, false)[0];
            Config = Config.Replace(" ", "");
            tempStr = "itemId:\"";
            endStr = "\",";
            result = str_FindStr(Config, tempStr, endStr, 1, false, false, false);
            // GoodID is used below both for the data request and as every SKU's CustomID.
            info.GoodID = result[0];

            //获取详情页的采集
            tempStr = "\"descUrl\":\"";
            endStr = "\"";
            result = str_FindStr(GoodPageStr, tempStr, endStr, 1, false, false, false);
            string detailsUrl = "http:" + result[0];
            string detailsStr = OpenUrl(detailsUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));

            tempStr = "src=\"";
            endStr = "\"";
            result = str_FindStr(detailsStr, tempStr, endStr, 0, false, false, false);
            foreach (string ima in result)
            {
                info.DetailsImagePath.Add(ima);
            }

            string detailsStr1 = String.Format("https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId={0}&modules=dynStock,price,originalPrice,xmpPromotion", info.GoodID);
            Dictionary<string,string> headers = new Dictionary<string,string>();
            headers.Add("Referer", "https://item.taobao.com/item.htm?id=" + info.GoodID);
            detailsStr = OpenUrl(detailsStr1, "Get", "", true, headers, Encoding.GetEncoding("gbk"));
            detailsStr = detailsStr.Replace("\\\"", "\"").Replace("\\\\", "\\").Replace("\\/", "/");
            detailsStr = UnicodeReplace(detailsStr);
            // After a failed data request, the result has no SKUs, and Price, MinPrice and
            // MaxPrice are not assigned.
            if (detailsStr.IndexOf("\"code\":0,\"message\":\"SUCCESS\"}") < 0)
                return info;

            tempStr = "\"originalPrice\"";
            endStr = "\"dynStock\"";
            // The three blocks below fill dic2, dic4 and dic3 just as Get_ItemInfo does, but the
            // item-level original and current prices are not stored in GoodInfo.
            result = str_FindStr(detailsStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = "\"def\":{\"price\":\"";
                endStr = "\"}";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false);

                tempStr = "\";";
                endStr = "}";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false);
                foreach (string item1 in result1)
                {
                    string key = item1.Substring(0, item1.IndexOf(";\""));

                    int j1 = item1.IndexOf("price\":\"") + 8;
                    int j2 = item1.IndexOf("\"", j1);
                    string value = item1.Substring(j1, j2 - j1);

                    dic2.Add(key, value);
                }
            }

            tempStr = "\"sku\"";
            endStr = "\"promotion\"";
            result = str_FindStr(detailsStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = "\";";
                endStr = "}";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "", "}");
                foreach (string item1 in result1)
                {
                    string key = item1.Substring(0, item1.IndexOf(";\""));
                    searchString = "\"stock\":";
                    int j1 = item1.IndexOf(searchString);
                    if (j1 == -1)
                        continue;
                    j1 = j1 + searchString.Length;
                    int j2 = item1.IndexOf("}", j1);
                    string value = item1.Substring(j1, j2 - j1);
                    dic4.Add(key, value);
                }
            }

            tempStr = "\"promotion\":{\"promoData\":{";
            endStr = "\"saleDetailMap\"";
            result = str_FindStr(detailsStr, tempStr, endStr, 1, false, false, false);
            if (result != null && result.Count > 0)
            {
                tempStr = "\"def\":";
                endStr = "}]";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false);
                if (result1 != null && result1.Count > 0)
                {
                    searchString = "\"price\":\"";
                    int j1 = result1[0].IndexOf(searchString);
                    if (j1 > -1)
                    {
                        j1 = j1 + searchString.Length;
                        int j2 = result1[0].IndexOf("\",", j1);
                        string value = result1[0].Substring(j1, j2 - j1);
                    }
                }

                tempStr = "\";";
                endStr = "}]";
                result1 = str_FindStr(result[0], tempStr, endStr, 0, false, false, false, "", "}");
                foreach (string item1 in result1)
                {
                    string key = item1.Substring(0, item1.IndexOf(";\""));
                    searchString = "\"price\":\"";
                    int j1 = item1.IndexOf(searchString);
                    if (j1 == -1)
                        continue;
                    j1 = j1 + searchString.Length;
                    int j2 = item1.IndexOf("\",", j1);
                    string value = item1.Substring(j1, j2 - j1);

                    dic3.Add(key, value);
                }
            }
            // Each original-price key becomes one SKU in SkuMap, keyed by that key. The option
            // found in dic1 is filed under the first property id and the one found in dic under
            // the last; each is looked up by the first data-value, then the second.
            foreach (string key in dic2.Keys)
            {
                SKU sku = new SKU();
                string[] keys = key.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                sku.SkuID = key;
                if (keys != null && keys.Count() > 0)
                {
                    if (dic1.Count > 0 && dic1.ContainsKey(keys[0]))
                    {
                        sku.Specification.Add(pvNames[0], dic1[keys[0]]);
                    }
                    else if (dic1.Count > 0 && dic1.ContainsKey(keys[1]))
                    {
                        sku.Specification.Add(pvNames[0], dic1[keys[1]]);
                    }
                    if (dic.Count > 0 && dic.ContainsKey(keys[0]))
                    {
                        sku.Specification.Add(pvNames[pvNames.Count - 1], dic[keys[0]]);
                    }
                    else if (dic.Count > 0 && dic.ContainsKey(keys[1]))
                    {
                        sku.Specification.Add(pvNames[pvNames.Count - 1], dic[keys[1]]);
                    }


                }
                sku.SkuImagePath = "";
                if (dic3.Count > 0 && dic3.ContainsKey(key))
                {
                    // With a promotion, Price and MinPrice take the promotional price, while
                    // MaxPrice is always the original price.
                    sku.Price =Convert.ToDecimal(dic3[key]);
                    sku.MinPrice =Convert.ToDecimal( dic3[key]);

                }
                else
                {
                    sku.Price = Convert.ToDecimal(dic2[key]);
                }
                sku.MaxPrice = Convert.ToDecimal(dic2[key]);
                // info.Price ends as the highest original price over all SKUs, while MinPrice and
                // MaxPrice span the SKUs' effective prices, and a MinPrice of 0 counts as unset.
                // Starting from 0, SKUs at 80 (original 100) and at 120 give Price 120, MinPrice
                // 80 and MaxPrice 120.
                if (info.Price < sku.MaxPrice)
                    info.Price = sku.MaxPrice;

                if (info.MinPrice == 0 || info.MinPrice > sku.Price)
                    info.MinPrice = sku.Price;
                if (info.MaxPrice < sku.Price)
                    info.MaxPrice = sku.Price;
                if (dic4.Count > 0 && dic4.ContainsKey(key))
                {
                    // Missing stock becomes 0 here rather than "-", and the stock text must parse
                    // as an integer.
                    sku.Stock = Convert.ToInt32(dic4[key]);
                }
                else
                {
                    sku.Stock = 0;
                }

                sku.CustomID = info.GoodID;

                // Every SKU is marked as on shelf, and SkuImagePath is left empty above.
                sku.Shelf = true;
                info.SkuMap.Add(sku.SkuID, sku);
            }
            return info;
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
