/*
 * Drives Taobao's web endpoints from a desktop tool through the inherited OpenUrl helper and the
 * static cookie container of BaseToolsCls. Login fills that container, and SubmitGood, DelAllPic
 * and ClearAllPic later read its _tb_token_ cookie to sign their requests. Get_ItemInfo and
 * Get_GoodInfo cut an item page's HTML apart with start/end marker searches, then fetch the
 * description page and a price/stock service, and merge everything into a delimited string
 * dictionary or a GoodInfo object. The category, brand and publish-template methods walk the
 * upload site's JSON: getPublish caches one template per category, and getControls recursively
 * turns control JSON into UIControl trees. The picture methods hand-build multipart bodies for
 * upload, and two loops page through the picture space deleting batches of ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using TalleRa;
using Newtonsoft.Json; 
using System.Windows.Forms;
using System.Web;
using PTTools.Model;

namespace PTTools
{
    /// <summary>
    /// Gets OpenUrl and the shared cookie container from BaseToolsCls and fulfils I_PtTools. The
    /// only per-instance state is the template cache below, so two instances share cookies but not
    /// cached templates.
    /// </summary>
    public class TaobaoTools : BaseToolsCls, I_PtTools
    {
        /// <summary>
        /// Category id → parsed publish template. Only getPublish writes it, and only after a
        /// successful parse, so a failed fetch is retried on the next call. Nothing in this class
        /// removes entries, so a template stays cached for the life of the instance.
        /// </summary>
        private Dictionary<string, TaoBaoModel.PageDataCls> AllPdc = new Dictionary<string, TaoBaoModel.PageDataCls>();

        /// <summary>
        /// Posts the credentials to the login form and returns the raw reply text. When the reply
        /// is not the redirect page, or is a redirect that mentions the unusual-login page, it
        /// opens a modal browser login window and waits for the user to close it. The method still
        /// returns the reply it got before that window opened.
        /// </summary>
        public string Login(string uName, string passwd)
        {
            try
            {
                string loginUrl = "https://login.taobao.com/member/login.jhtml?redirectURL=https%3A%2F%2Fwww.taobao.com%2F";
                // This GET is made for its side effect on the shared cookie container: it leaves
                // the _tb_token_ cookie that the next lines read. The page body itself is not
                // read.
                string _str = OpenUrl(loginUrl, "get", "");
                // The request object is never sent. It only supplies a Uri so the container can
                // return the cookies that belong to the login host.
                HttpWebRequest ask = (HttpWebRequest)HttpWebRequest.Create(loginUrl);
                CookieCollection cook = container.GetCookies(ask.RequestUri);  //从请求中读出响应中的Cookie，  
                string token = cook["_tb_token_"].Value;
                // The format string holds {0} and {1} twice and {2} once, so the body carries
                // username and password twice and the token once. The values are inserted exactly
                // as passed; this method does no URL encoding of them.
                string postStr11 = string.Format("TPL_username={0}&TPL_password={1}&action=Authenticator&event_submit_do_login=anything&TPL_redirect_url=http%3A%2F%2Fwww.taobao.com&from=tb&fc=2&style=default&css_style=&tid=XOR_1_000000000000000000000000000000_6358305443087C737B03067F&support=000001&CtrlVersion=1%2C0%2C0%2C7&loginType=3&minititle=&minipara=&pstrong=1&longLogin=-1&llnick=&sign=&need_sign=&isIgnore=&popid=&callback=&guf=&not_duplite_str=&need_user_id=&poy=&gvfdcname=10&from_encoding=TPL_username={0}&TPL_password={1}&_tb_token_={2}&action=Authenticator&event_submit_do_login=anything&TPL_redirect_url=http%3A%2F%2Fwww.taobao.com%2F&from=tb&fc=2&style=default&css_style=&tid=XOR_1_000000000000000000000000000000_6358305443087C737B03067F&support=000001&CtrlVersion=1%2C0%2C0%2C7&loginType=3&minititle=&minipara=&pstrong=1&longLogin=-1&llnick=&sign=&need_sign=&isIgnore=&popid=&callback=&guf=&not_duplite_str=&need_user_id=&poy=&gvfdcname=10&from_encoding=", uName, passwd, token);
                // Posts to the same URL it fetched and decodes the reply as GBK. The marker checks
                // below depend on that decoding, because they compare against Chinese text.
                string rsStr = OpenUrl(loginUrl, "post", postStr11, true,null, Encoding.GetEncoding("gbk")); 
                // A reply without the redirect-page title counts as a failed automatic login. The
                // window is maximised and ShowDialog blocks this thread until the user closes it.
                if (rsStr.IndexOf("<title>页面跳转中</title>") == -1)
                {
                    TaobaoForm.FrmUrlLogin frmA = new TaobaoForm.FrmUrlLogin();
                    frmA.WindowState = FormWindowState.Maximized;
                    frmA.ShowDialog();
                } 
                else if (rsStr.IndexOf("gin_unusual.htm") >= 0)
                {
                    TaobaoForm.FrmUrlLogin frmA = new TaobaoForm.FrmUrlLogin();
                    frmA.WindowState = FormWindowState.Maximized;
                    frmA.ShowDialog();
                }
                // The response text is returned for both success and failure. An exception (such
                // as a login page that could not be fetched, so has set no token) gives an empty
                // reply, never the error text; the error goes to the log.
                return rsStr;
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog("TaobaoTools.Login异常:" + ex.Message);
                return "";
            }


        }

        /// <summary>
        /// Returns a dictionary keyed by Chinese labels and by sale-property ids. Lists inside a
        /// value are joined with "*M*-*FG2*", and the fields of one entry are joined with
        /// "*M*-*FG3*". A missing or off-shelf item yields just the existence flag "0". Price,
        /// stock and the SKU table are added only when the price service replies with its success
        /// code, so callers must allow those keys to be absent.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code,int IsColor_SkuPic)
        {
            string findstr = "";
            string SKUBiaoTi = "*M*-*FG2*";
            // Separator between fields inside one entry, such as a property value and its image
            // URL, or the columns of one SKU row.
            string SKUBiaoTi1_pic = "*M*-*FG3*";
            Dictionary<string, string> dic_Sku_price = new Dictionary<string, string>();
            // Maps the data-value of each entry in an image-style property list to its displayed
            // text. The SKU rows use it to name the image property.
            Dictionary<string, string> dic_Sku_propPath = new Dictionary<string, string>();
            // Despite its name, this holds no stock. It maps the data-value of each entry in a
            // plain property list to its displayed text, and fills the second property column of
            // the SKU rows.
            Dictionary<string, string> dic_Sku_stock = new Dictionary<string, string>();
            // SKU key → stock count taken from the "sku" section of the price service.
            Dictionary<string, string> dic_isSku = new Dictionary<string, string>();
            // SKU key → promotional price taken from the "promotion" section. When a key has one,
            // it takes the place of the list price in the first price column.
            Dictionary<string, string> dic_promo = new Dictionary<string, string>();
            Dictionary<string, string> dic_return_items = new Dictionary<string, string>();
            List<string> findStr = null;
            List<string> findStr1 = null;
            List<string> findStr11 = null;
            List<string> findStr2 = null;
            // An off-shelf page returns only the existence flag "0", so callers must check that
            // key before reading any other.
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                dic_return_items.Add("商品存在", "0");
                return dic_return_items;
            }
            //标题
            string sstr = "查看宝贝标题";
            string estr = "</h3>";
            // The fourth argument 1 is used where only the first result is read, and 0 where every
            // result is looped over. This first search finds the title block, and the data-title
            // attribute is then taken from inside it.
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr.Count > 0)
            {
                sstr = "data-title=";
                estr = ">";
                findStr = BaseTools.str_FindStr(findStr[0], sstr, estr, 1, false, false, false, "", "", "\"", "");
                string GoodTitle = findStr[0];
                // "1" is stored only once a title has been found. No title also counts as a
                // missing item.
                dic_return_items.Add("商品存在", "1");
                dic_return_items.Add("商品标题", GoodTitle);
            }
            else
            {
                dic_return_items.Add("商品存在", "0");
                return dic_return_items;
            }

            // A missing category id is not an error; the key is then simply absent.
            sstr = "data-catid=\"";
            estr = "\"";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr.Count > 0)
            {
                dic_return_items.Add("TaobaoCateID", findStr[0]);
            }

            sstr = "<ul id=\"J_UlThumb\" class=\"tb-thumb tb-clearfix\">";
            estr = "</ul>";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                sstr = "<img data-src=\"";
                estr = "\"";
                findStr = BaseTools.str_FindStr(findStr[0], sstr, estr, 0,
                                false, false, false, "", "", "_50x50.jpg", "");
                string s_2 = "";
                foreach (string s in findStr)
                {
                    if (s_2 != "")
                    {
                        s_2 += SKUBiaoTi + (s.IndexOf("//") == 0 ? ("http:" + s) : (s));
                    }
                    else
                    {
                        s_2 = (s.IndexOf("//") == 0 ? ("http:" + s) : (s));
                    }
                }
                dic_return_items.Add("商品主图", s_2);
            }

            // First pass over sale properties. Every data-property value on the page is listed,
            // and values longer than 10 characters are skipped. Only ids whose ul also carries the
            // image-list class produce output here; plain lists are left to the second pass.
            sstr = "<ul data-property=\"";
            estr = "\"";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 0, true, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                foreach (string s in findStr)
                {
                    if (s.Length > 10)
                    {
                        continue;
                    }
                    sstr = "<ul data-property=\"" + s + "\" class=\"J_TSaleProp tb-img tb-clearfix\">";
                    estr = "</ul>";
                    // Returns nothing for an id whose list is of the plain kind, so the branch
                    // below runs only for image lists.
                    findStr1 = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
                    if (findStr1 != null && findStr1.Count > 0)
                    {
                        //key
                        sstr = "<li ";
                        estr = "</li>";
                        // Every li of the list becomes one entry: its span text, an optional
                        // swatch URL taken before "_30x30.jpg)", and its data-value.
                        findStr11 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");
                        string aaa = "";
                        foreach (string s1 in findStr11)
                        {
                            sstr = "<span>";
                            estr = "</span>";
                            string findstr2 = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];

                            sstr = "background:url(";
                            estr = "_30x30.jpg)";
                            findStr2 = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "");

                            if (aaa != "")
                            {
                                aaa += SKUBiaoTi + findstr2;
                                if (findStr2 != null && findStr2.Count > 0)
                                {
                                    aaa += SKUBiaoTi1_pic + findStr2[0];
                                }
                            }
                            else
                            {
                                aaa = findstr2;
                                if (findStr2 != null && findStr2.Count > 0)
                                {
                                    aaa += SKUBiaoTi1_pic + findStr2[0];
                                }
                            }
                            sstr = "data-value=\"";
                            estr = "\"";
                            string strr = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];
                            // Dictionary.Add throws if the same data-value appears twice across
                            // the image lists of one page.
                            dic_Sku_propPath.Add(strr, findstr2);
                        }
                        // Keyed by the raw property id. An id seen twice on the page makes Add
                        // throw.
                        dic_return_items.Add(s, aaa);
                    }
                }
            }

            // Second pass. Because the end marker includes the plain-list class, only ids of plain
            // lists come back. Each list is read like an image list but without swatches.
            sstr = "<ul data-property=\"";
            estr = "\" class=\"J_TSaleProp tb-clearfix\">";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 0, true, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                foreach (string s in findStr)
                {
                    if (s.Length > 10)
                    {
                        continue;
                    }
                    sstr = "<ul data-property=\"" + s + "\" class=\"J_TSaleProp tb-clearfix\">";
                    estr = "</ul>";
                    findStr1 = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
                    //key
                    sstr = "<li ";
                    estr = "</li>";
                    findStr11 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");
                    string aaa = "";
                    foreach (string s1 in findStr11)
                    {
                        sstr = "<span>";
                        estr = "</span>";
                        string findstr2 = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];
                        if (aaa != "")
                        {
                            aaa += SKUBiaoTi + findstr2;
                        }
                        else
                        {
                            aaa = findstr2;
                        }
                        // The end marker here is a quote followed by ">", while the image-list
                        // pass stops at the quote alone.
                        sstr = "data-value=\"";
                        estr = "\">";
                        string strr = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];
                        // Plain-list entries go into dic_Sku_stock keyed by data-value, and the
                        // SKU rows read them as the second property.
                        dic_Sku_stock.Add(strr, findstr2);
                    }
                    dic_return_items.Add(s, aaa);
                }
            }

            // Item attributes: the text of each li after its first ">" becomes one list entry,
            // joined with the list separator.
            sstr = "<ul class=\"attributes-list\">";
            estr = "</ul>";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                sstr = ">";
                estr = "</li>";
                findStr = BaseTools.str_FindStr(findStr[0], sstr, estr, 0, false, false, false, "", "", "&nbsp;", "");
                string ccc = "";
                foreach (string s in findStr)
                {
                    if (ccc != "")
                    {
                        ccc += SKUBiaoTi + s;
                    }
                    else
                    {
                        ccc = s;
                    }
                }
                dic_return_items.Add("商品属性", ccc);
            }


            // Reads the inline g_config script object only up to its first "}". All spaces are
            // removed, so the markers below match with or without spacing: "itemId : '42',"
            // becomes "itemId:'42',".
            sstr = "var g_config = {";
            estr = "}";
            string configData = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, true, false, false, "", "", "", "")[0];
            configData = configData.Replace(" ", "");
            sstr = "itemId:'";
            estr = "',";
            findStr1 = BaseTools.str_FindStr(configData, sstr, estr, 1, false, false, false, "", "", "", "");
            // The same id is stored under the article-number key and reused for the price-service
            // URL and in every SKU row.
            dic_return_items.Add("商品货号", findStr1[0]);
            string _itemId = findStr1[0];

            // Takes the http branch of the config's protocol test. That value is treated as
            // protocol-relative, so "http:" is always put in front of it.
            sstr = "location.protocol==='http:'?'";
            estr = "'";
            findStr1 = BaseTools.str_FindStr(configData, sstr, estr, 1, false, false, false, "", "", "", "");

            string _detailUrl = "http:" + findStr1[0];

            // Fetches the description as GBK and collects every src attribute in it, in order,
            // joined with the list separator. Any src that is not an image is collected too.
            string _detailMS = OpenUrl(_detailUrl, "Get", "",false,null, Encoding.GetEncoding("gbk"));
            sstr = "src=\"";
            estr = "\"";
            findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 0, false, false, false, "", "", "", "");
            string s1_2 = "";
            foreach (string s1_1 in findStr1)
            {
                if (s1_2 != "")
                {
                    s1_2 += SKUBiaoTi + s1_1;
                }
                else
                {
                    s1_2 = s1_1;
                }
            }
            dic_return_items.Add("商品详情图", s1_2);

            // The price/stock service is asked for four modules. The Referer header names the item
            // page; it is sent with the request.
            _detailUrl = "https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId=" + _itemId
                       + "&modules=dynStock,price,originalPrice,xmpPromotion";
            Dictionary<string, string> headerData = new Dictionary<string, string>();
            headerData.Add("Referer", "https://item.taobao.com/item.htm?id=" + _itemId);
            _detailMS = OpenUrl(_detailUrl, "Get", "",true, headerData, Encoding.GetEncoding("gbk"));
            // Undoes JSON string escaping so the plain quoted markers below can match. \" becomes
            // a quote, \\ becomes one backslash and \/ becomes a slash, and UnicodeReplace then
            // runs on the result.
            _detailMS = _detailMS.Replace("\\\"", "\"").Replace("\\\\", "\\").Replace("\\/", "/");
            _detailMS = BaseTools.UnicodeReplace(_detailMS);
            // Only a success reply leads to any price, stock or SKU-row parsing. Any other reply
            // returns the dictionary as built so far.
            if (_detailMS.IndexOf("\"code\":0,\"message\":\"SUCCESS\"}") >= 0)
            {
                sstr = "\"originalPrice\"";
                estr = "\"dynStock\"";
                findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 1, false, false, false, "", "", "", "");

                if (findStr1 != null && findStr1.Count > 0)
                {
                    // The "def" entry inside the originalPrice section gives the item's default
                    // original price.
                    sstr = "\"def\":{\"price\":\"";
                    estr = "\"}";
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");
                    dic_return_items.Add("原价", findStr2[0]);
                    sstr = "\";";
                    estr = "}";
                    // Each segment after a quote and semicolon is one SKU entry. Its key is the
                    // text before the first `;"`. For a segment like `1:2;3:4;":{"price":"10.00"`
                    // the key is "1:2;3:4". The price starts 8 characters after `price":"` begins
                    // (the marker's length) and runs to the next quote, giving "10.00".
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");
                    foreach (string ss in findStr2)
                    {
                        string s1_4 = ss.Substring(0, ss.IndexOf(";\""));
                        int _sidx = ss.IndexOf("price\":\"") + 8;
                        int _eidx = ss.IndexOf("\"", _sidx);
                        string s1_5 = ss.Substring(_sidx, (_eidx - _sidx));
                        dic_Sku_price.Add(s1_4, s1_5);
                    }
                }

                // Stock per SKU key, taken from the "sku" section. Entries without a "stock" field
                // are skipped. A value runs from after `"stock":` to the next "}", so a segment
                // must carry one after the field.
                sstr = "\"sku\"";
                estr = "\"promotion\"";
                findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 1, false, false, false, "", "", "", "");

                if (findStr1 != null && findStr1.Count > 0)
                {
                    sstr = "\";";
                    estr = "}";
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0,
                     false, false, false, "", "}", "", "");
                    foreach (string ss in findStr2)
                    {
                        string s1_4 = ss.Substring(0, ss.IndexOf(";\""));

                        findstr = "\"stock\":";
                        int _sidx = ss.IndexOf(findstr);
                        if (_sidx == -1)
                        {
                            continue;
                        }
                        _sidx += findstr.Length;
                        int _eidx = ss.IndexOf("}", _sidx);

                        string s1_5 = ss.Substring(_sidx, (_eidx - _sidx));
                        dic_isSku.Add(s1_4, s1_5);
                    }
                }

                // The promotion block up to saleDetailMap. Its "def" price becomes the item's
                // displayed price, and the remaining per-key entries give promotional prices.
                sstr = "\"promotion\":{\"promoData\":{";
                estr = "\"saleDetailMap\"";
                findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 1, false, false, false, "", "", "", "");

                if (findStr1 != null && findStr1.Count > 0)
                {
                    sstr = "\"def\":";
                    estr = "}]";
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");
                    if (findStr2 != null && findStr2.Count > 0)
                    {
                        findstr = "\"price\":\"";
                        int _sidx = findStr2[0].IndexOf(findstr);
                        if (_sidx > -1)
                        {
                            _sidx += findstr.Length;
                            // The promotional price ends at the quote that comes before a comma,
                            // not at the first quote.
                            int _eidx = findStr2[0].IndexOf("\",", _sidx);
                            string s1_1 = findStr2[0].Substring(_sidx, (_eidx - _sidx));
                            dic_return_items.Add("商品价格", s1_1);
                        }
                    }
                    sstr = "\";";
                    estr = "}]";
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0,
                                     false, false, false, "", "}", "", "");
                    foreach (string ss in findStr2)
                    {
                        string s1_4 = ss.Substring(0, ss.IndexOf(";\""));
                        findstr = "\"price\":\"";
                        int _sidx = ss.IndexOf(findstr);
                        if (_sidx == -1)
                        {
                            continue;
                        }
                        _sidx += findstr.Length;
                        int _eidx = ss.IndexOf("\",", _sidx);

                        string s1_5 = ss.Substring(_sidx, (_eidx - _sidx));
                        dic_promo.Add(s1_4, s1_5);
                    }
                }

                // Builds one text row per SKU key from the original-price section. The fields are:
                // key, image-property text, plain-property text, "--", promotional-or-list price,
                // list price, stock or "-", item id, and "1". Each field ends with the field
                // separator; each row ends with the list separator and CRLF.
                string aaa = "";
                foreach (string k in dic_Sku_price.Keys)
                {
                    // Splitting on ";" with empty entries removed gives the property ids:
                    // ";1:2;3:4;" yields ["1:2","3:4"]. The first or second id is tried against
                    // each property map.
                    string[] yyy11 = k.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    aaa += k + SKUBiaoTi1_pic;
                    if (yyy11 != null && yyy11.Count() > 0)
                    {
                        // A key that matches neither property map adds no field at all, so later
                        // columns shift left. Only an empty split writes "--" placeholders for
                        // both.
                        if (dic_Sku_propPath.Count > 0 && dic_Sku_propPath.ContainsKey(yyy11[0]))
                        {
                            aaa += dic_Sku_propPath[yyy11[0]] + SKUBiaoTi1_pic;
                        }
                        else if (dic_Sku_propPath.Count > 0 && dic_Sku_propPath.ContainsKey(yyy11[1]))
                        {
                            aaa += dic_Sku_propPath[yyy11[1]] + SKUBiaoTi1_pic;
                        }
                        if (dic_Sku_stock.Count > 0 && dic_Sku_stock.ContainsKey(yyy11[0]))
                        {
                            aaa += dic_Sku_stock[yyy11[0]] + SKUBiaoTi1_pic;
                        }
                        else if (dic_Sku_stock.Count > 0 && dic_Sku_stock.ContainsKey(yyy11[1]))
                        {
                            aaa += dic_Sku_stock[yyy11[1]] + SKUBiaoTi1_pic;
                        }
                    }
                    else
                    {
                        aaa += ("--" + SKUBiaoTi1_pic + "--") + SKUBiaoTi1_pic;
                    }

                    aaa += ("--") + SKUBiaoTi1_pic;

                    // Example: key "1:2;3:4", where 1:2 → "Red" in the image map and 3:4 → "M" in
                    // the plain map, promo 8.00, price 10.00, stock 5, item 77. The row reads
                    // "1:2;3:4|Red|M|--|8.00|10.00|5|77|1", with | standing for the field
                    // separator.
                    if (dic_promo.Count > 0 && dic_promo.ContainsKey(k))
                    {
                        aaa += dic_promo[k] + SKUBiaoTi1_pic;
                    }
                    else
                    {
                        aaa += dic_Sku_price[k] + SKUBiaoTi1_pic;
                    }
                    // The list price is always written a second time, so the column before it
                    // holds the promotional price when one exists and the list price again
                    // otherwise.
                    aaa += dic_Sku_price[k] + SKUBiaoTi1_pic;

                    if (dic_isSku.Count > 0 && dic_isSku.ContainsKey(k))
                    {
                        aaa += dic_isSku[k] + SKUBiaoTi1_pic;
                    }
                    else
                    {
                        aaa += ("-") + SKUBiaoTi1_pic;
                    }

                    aaa += _itemId + SKUBiaoTi1_pic;

                    aaa += '1';

                    aaa += SKUBiaoTi + "\r\n";
                }
                dic_return_items.Add("商品SKU图构造", aaa);
            }
            return dic_return_items;
        }

        /// <summary>
        /// Parses the same item page into a GoodInfo object rather than strings. It returns null
        /// when the item is off shelf or has no title. Property lists become Specification maps of
        /// display text → image URL. SKUs, per-SKU prices and the item's price range are filled
        /// only when the price service replies with its success code.
        /// </summary>
        public GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            GoodInfo goodInfo = new GoodInfo();
            string findstr = "";
            Dictionary<string, string> dic_Sku_price = new Dictionary<string, string>();
            Dictionary<string, string> dic_Sku_propPath = new Dictionary<string, string>();
            Dictionary<string, string> dic_Sku_stock = new Dictionary<string, string>();
            Dictionary<string, string> dic_isSku = new Dictionary<string, string>();
            Dictionary<string, string> dic_promo = new Dictionary<string, string>();
            List<string> findStr = null;
            List<string> findStr1 = null;
            List<string> findStr11 = null;
            List<string> findStr2 = null;
            // Sale-property ids in the order found. The SKU loop reads the image property's name
            // at index 0 and the plain property's name at the last index.
            List<string> detailPropNameList = new List<string>();
            if (GoodPageStr.IndexOf("此宝贝已下架") > 0)
            {
                return null;
            }
            //标题
            string sstr = "查看宝贝标题";
            string estr = "</h3>";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr.Count > 0)
            {
                sstr = "data-title=";
                estr = ">";
                findStr = BaseTools.str_FindStr(findStr[0], sstr, estr, 1, false, false, false, "", "", "\"", "");
                string GoodTitle = findStr[0];
                goodInfo.Title = GoodTitle;
            }
            else
            {
                return null;
            }

            sstr = "data-catid=\"";
            estr = "\"";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr.Count > 0)
            {
                // The category is taken only when the shared category map is loaded and knows the
                // id. Otherwise CategoryID and Category keep their defaults.
                if (PTCommonTools.ptInfo.AllCategory != null && PTCommonTools.ptInfo.AllCategory.ContainsKey(findStr[0]))
                {
                    goodInfo.CategoryID = findStr[0];
                    goodInfo.Category = PTCommonTools.ptInfo.AllCategory[findStr[0]];
                }
            }

            sstr = "<ul id=\"J_UlThumb\" class=\"tb-thumb tb-clearfix\">";
            estr = "</ul>";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                sstr = "<img data-src=\"";
                estr = "\"";
                findStr = BaseTools.str_FindStr(findStr[0], sstr, estr, 0,
                                false, false, false, "", "", "_50x50.jpg", "");
                foreach (string s in findStr)
                {
                    if (s.IndexOf("//") == 0)
                    {
                        // Protocol-relative thumbnail URLs get an "http:" prefix; other URLs are
                        // stored unchanged.
                        goodInfo.MainImagePath.Add("http:" + s);
                    }
                    else
                    {
                        goodInfo.MainImagePath.Add(s);
                    }
                }

            }

            sstr = "<ul data-property=\"";
            estr = "\"";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 0, true, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                foreach (string s in findStr)
                {
                    if (s.Length > 10)
                    {
                        continue;
                    }
                    sstr = "<ul data-property=\"" + s + "\" class=\"J_TSaleProp tb-img tb-clearfix\">";
                    estr = "</ul>";
                    findStr1 = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
                    if (findStr1 != null && findStr1.Count > 0)
                    {
                        // detailPropNameList is filled in page order: image properties first, then
                        // plain ones. The SKU loop below uses index 0 for the image value and the
                        // last index for the plain value.
                        detailPropNameList.Add(s);
                        //key
                        sstr = "<li ";
                        estr = "</li>";
                        findStr11 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");

                        // Display text → absolute swatch URL, or "" for an entry without a swatch.
                        // Two entries with the same text make Add throw.
                        Dictionary<string, string> dic_tmp1 = new Dictionary<string, string>();
                        foreach (string s1 in findStr11)
                        {
                            sstr = "<span>";
                            estr = "</span>";
                            string findstr2 = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];

                            sstr = "background:url(";
                            estr = "_30x30.jpg)";
                            findStr2 = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "");
                            if (findStr2.Count > 0)
                            {
                                if (findStr2[0].IndexOf("//") == 0)
                                {
                                    dic_tmp1.Add(findstr2, "http:" + findStr2[0]);
                                }
                                else
                                {
                                    dic_tmp1.Add(findstr2, findStr2[0]);
                                }
                            }
                            else
                            {
                                dic_tmp1.Add(findstr2, "");
                            }

                            sstr = "data-value=\"";
                            estr = "\"";
                            string strr = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];
                            // The data-value → text link is what lets the SKU loop turn a SKU key
                            // into display text.
                            dic_Sku_propPath.Add(strr, findstr2);
                        }
                        goodInfo.Specification.Add(s, dic_tmp1);
                    }
                }
            }

            sstr = "<ul data-property=\"";
            estr = "\" class=\"J_TSaleProp tb-clearfix\">";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 0, true, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                foreach (string s in findStr)
                {
                    if (s.Length > 10)
                    {
                        continue;
                    }
                    sstr = "<ul data-property=\"" + s + "\" class=\"J_TSaleProp tb-clearfix\">";
                    estr = "</ul>";
                    findStr1 = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
                    if (findStr1 != null && findStr1.Count > 0)
                    {
                        detailPropNameList.Add(s);
                        //key
                        sstr = "<li ";
                        estr = "</li>";
                        findStr11 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");

                        Dictionary<string, string> dic_tmp1 = new Dictionary<string, string>();

                        foreach (string s1 in findStr11)
                        {
                            sstr = "<span>";
                            estr = "</span>";
                            string findstr2 = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];
                            // Plain-property entries have no image, so their Specification map
                            // values are empty strings.
                            dic_tmp1.Add(findstr2, "");
                            sstr = "data-value=\"";
                            estr = "\">";
                            string strr = BaseTools.str_FindStr(s1, sstr, estr, 0, false, false, false, "", "", "", "")[0];
                            dic_Sku_stock.Add(strr, findstr2);
                        }
                        // The property id must be new to Specification; an id already added by the
                        // image pass would make Add throw.
                        goodInfo.Specification.Add(s, dic_tmp1);
                    }
                }
            }

            sstr = "<ul class=\"attributes-list\">";
            estr = "</ul>";
            findStr = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, false, false, false, "", "", "", "");
            if (findStr != null && findStr.Count > 0)
            {
                sstr = ">";
                estr = "</li>";
                findStr = BaseTools.str_FindStr(findStr[0], sstr, estr, 0, false, false, false, "", "", "&nbsp;", "");
                foreach (string s in findStr)
                {
                    // Empty parts are dropped, so "Colour:Red" gives ["Colour","Red"], while
                    // "A:B:C" keeps only "B" as the value.
                    string[] tmpInfo = s.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    // Attributes split on ':' give a name and a value. A repeated name keeps its
                    // first value, and an entry without a colon is a name with an empty value.
                    if (!goodInfo.PropertyDic.ContainsKey(tmpInfo[0]))
                        goodInfo.PropertyDic.Add(tmpInfo[0], tmpInfo.Length > 1 ? tmpInfo[1] : "");
                }
            }

            sstr = "var g_config = {";
            estr = "}";
            string configData = BaseTools.str_FindStr(GoodPageStr, sstr, estr, 1, true, false, false, "", "", "", "")[0];
            configData = configData.Replace(" ", "");
            sstr = "itemId:'";
            estr = "',";
            findStr1 = BaseTools.str_FindStr(configData, sstr, estr, 1, false, false, false, "", "", "", "");
            // Used as the key for the price service and as CustomID on every SKU.
            goodInfo.GoodID = findStr1[0];

            sstr = "location.protocol==='http:'?'";
            estr = "'";
            findStr1 = BaseTools.str_FindStr(configData, sstr, estr, 1, false, false, false, "", "", "", "");

            string _detailUrl = "http:" + findStr1[0];

            string _detailMS = OpenUrl(_detailUrl, "Get", "",false,null, Encoding.GetEncoding("gbk"));
            sstr = "src=\"";
            estr = "\"";
            findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 0, false, false, false, "", "", "", "");
            // Every src in the description is added as a detail image path, in document order.
            foreach (string s1 in findStr1)
            {
                goodInfo.DetailsImagePath.Add(s1);
            }

            _detailUrl = "https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId=" + goodInfo.GoodID
                       + "&modules=dynStock,price,originalPrice,xmpPromotion";
            Dictionary<string, string> headerData = new Dictionary<string, string>();
            headerData.Add("Referer", "https://item.taobao.com/item.htm?id=" + goodInfo.GoodID);
            _detailMS = OpenUrl(_detailUrl, "Get", "", true, headerData, Encoding.GetEncoding("gbk"));
            _detailMS = _detailMS.Replace("\\\"", "\"").Replace("\\\\", "\\").Replace("\\/", "/");
            _detailMS = BaseTools.UnicodeReplace(_detailMS);
            // A non-success reply returns the GoodInfo with title, images and properties but no
            // SKUs, and its prices stay at their defaults.
            if (_detailMS.IndexOf("\"code\":0,\"message\":\"SUCCESS\"}") >= 0)
            {
                sstr = "\"originalPrice\"";
                estr = "\"dynStock\"";
                findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 1, false, false, false, "", "", "", "");

                if (findStr1 != null && findStr1.Count > 0)
                {
                    sstr = "\";";
                    estr = "}";
                    // Same segment parsing as Get_ItemInfo, but the section's "def" original price
                    // is not read here.
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "", "", "");
                    foreach (string ss in findStr2)
                    {
                        string s1_4 = ss.Substring(0, ss.IndexOf(";\""));
                        int _sidx = ss.IndexOf("price\":\"") + 8;
                        int _eidx = ss.IndexOf("\"", _sidx);
                        string s1_5 = ss.Substring(_sidx, (_eidx - _sidx));
                        dic_Sku_price.Add(s1_4, s1_5);
                    }
                }

                sstr = "\"sku\"";
                estr = "\"promotion\"";
                findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 1, false, false, false, "", "", "", "");

                if (findStr1 != null && findStr1.Count > 0)
                {
                    sstr = "\";";
                    estr = "}";
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0,
                     false, false, false, "", "}", "", "");
                    foreach (string ss in findStr2)
                    {
                        string s1_4 = ss.Substring(0, ss.IndexOf(";\""));

                        findstr = "\"stock\":";
                        int _sidx = ss.IndexOf(findstr);
                        if (_sidx == -1)
                        {
                            continue;
                        }
                        _sidx += findstr.Length;
                        int _eidx = ss.IndexOf("}", _sidx);
                        string s1_5 = ss.Substring(_sidx, (_eidx - _sidx));
                        dic_isSku.Add(s1_4, s1_5);
                    }
                }

                sstr = "\"promotion\":{\"promoData\":{";
                estr = "\"saleDetailMap\"";
                findStr1 = BaseTools.str_FindStr(_detailMS, sstr, estr, 1, false, false, false, "", "", "", "");

                if (findStr1 != null && findStr1.Count > 0)
                {
                    sstr = "\";";
                    estr = "}]";
                    // Unlike Get_ItemInfo, the promotion block's "def" price is not read first.
                    // Only per-key promotional prices are gathered.
                    findStr2 = BaseTools.str_FindStr(findStr1[0], sstr, estr, 0, false, false, false, "", "}", "", "");
                    foreach (string ss in findStr2)
                    {
                        string s1_4 = ss.Substring(0, ss.IndexOf(";\""));
                        findstr = "\"price\":\"";
                        int _sidx = ss.IndexOf(findstr);
                        if (_sidx == -1)
                        {
                            continue;
                        }
                        _sidx += findstr.Length;
                        int _eidx = ss.IndexOf("\",", _sidx);
                        string s1_5 = ss.Substring(_sidx, (_eidx - _sidx));
                        dic_promo.Add(s1_4, s1_5);
                    }
                }

                // One SKU per key of the original-price section. Keys that appear only in the
                // stock or promotion sections produce no SKU.
                foreach (string k in dic_Sku_price.Keys)
                {
                    SKU sku = new SKU();
                    string[] yyy11 = k.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    sku.SkuID = k;
                    if (yyy11 != null && yyy11.Count() > 0)
                    {
                        if (dic_Sku_propPath.Count > 0 && dic_Sku_propPath.ContainsKey(yyy11[0]))
                        {
                            // The image property is listed first and the plain one last, so a
                            // page with a single list of either kind names it at index 0.
                            sku.Specification.Add(detailPropNameList[0], dic_Sku_propPath[yyy11[0]]);
                        }
                        else if (dic_Sku_propPath.Count > 0 && dic_Sku_propPath.ContainsKey(yyy11[1]))
                        {
                            sku.Specification.Add(detailPropNameList[0], dic_Sku_propPath[yyy11[1]]);
                        }
                        if (dic_Sku_stock.Count > 0 && dic_Sku_stock.ContainsKey(yyy11[0]))
                        {
                            sku.Specification.Add(detailPropNameList[detailPropNameList.Count - 1], dic_Sku_stock[yyy11[0]]);
                        }
                        else if (dic_Sku_stock.Count > 0 && dic_Sku_stock.ContainsKey(yyy11[1]))
                        {
                            sku.Specification.Add(detailPropNameList[detailPropNameList.Count - 1], dic_Sku_stock[yyy11[1]]);
                        }
                    }
                    // Price is the promotional price when one exists and the list price otherwise.
                    // MaxPrice is always the list price, and MinPrice is set only from a
                    // promotion.
                    sku.SkuImagePath = "";
                    if (dic_promo.Count > 0 && dic_promo.ContainsKey(k))
                    {
                        sku.Price = Convert.ToDecimal(dic_promo[k]);
                        sku.MinPrice = Convert.ToDecimal(dic_promo[k]);
                    }
                    else
                    {
                        sku.Price = Convert.ToDecimal(dic_Sku_price[k]);
                    }
                    sku.MaxPrice = Convert.ToDecimal(dic_Sku_price[k]);
                    // The item's Price tracks the highest list price, while MinPrice and MaxPrice
                    // track the lowest and highest effective SKU price.
                    if (goodInfo.Price < sku.MaxPrice)
                    {
                        goodInfo.Price = sku.MaxPrice;
                    }
                    // MinPrice 0 counts as unset. So a SKU priced 0 holds the minimum only until
                    // the next SKU, which then replaces it.
                    if ( goodInfo.MinPrice == 0 ||  goodInfo.MinPrice > sku.Price)
                    {
                        goodInfo.MinPrice = sku.Price;
                    }
                    if (goodInfo.MaxPrice < sku.Price)
                    {
                        goodInfo.MaxPrice = sku.Price;
                    }

                    // A SKU missing from the stock section gets stock 0. A non-numeric stock value
                    // makes Convert.ToInt32 throw.
                    if (dic_isSku.Count > 0 && dic_isSku.ContainsKey(k))
                    {
                        sku.Stock = Convert.ToInt32(dic_isSku[k]);
                    }
                    else
                    {
                        sku.Stock = 0;
                    }
                    sku.CustomID = goodInfo.GoodID;
                    // Every parsed SKU is marked as on shelf and tagged with the item id.
                    sku.Shelf = true;
                    goodInfo.SkuMap.Add(sku.SkuID, sku);
                }
                // Pulls Price back into range. With one SKU, list 10.00 and promo 8.00: Price 10,
                // MinPrice 8, MaxPrice 8, so Price becomes 8. With list prices 10 and 12 and a
                // promo of 8 on the first, Price 12 lies in [8,12] and stays 12.
                if (goodInfo.Price > goodInfo.MaxPrice || goodInfo.Price < goodInfo.MinPrice)
                {
                    goodInfo.Price = goodInfo.MaxPrice;
                }
            }
            return goodInfo;
        }

        /// <summary>
        /// Builds id → path for categories down to four levels, with one HTTP request per category
        /// that has children. Only entries whose Range parses above 0 are kept, and the first path
        /// seen for an id wins. Each child's ParentCategory is set before its path is taken.
        /// </summary>
        public Dictionary<string, string> GetAllCategory_Dic()
        {
            Dictionary<string, string> dicAll = new Dictionary<string, string>();
            Category_List lstA = Get_Category();

            foreach (Category lst in lstA)
            {
                // Range holds the service's leaf value as text; Convert.ToInt32 turns it into the
                // number tested here.
                if (Convert.ToInt32(lst.Range) > 0 && !dicAll.ContainsKey(lst.ID))
                {
                    dicAll.Add(lst.ID, lst.getPath());
                }
                if (lst.haveChildCate)
                {
                    lst.ChildCategory = Get_Category(lst.ID);

                    foreach (Category lst2 in lst.ChildCategory)
                    {
                        lst2.ParentCategory = lst;
                        if (Convert.ToInt32(lst2.Range) > 0 && !dicAll.ContainsKey(lst2.ID))
                        {
                            dicAll.Add(lst2.ID, lst2.getPath());
                        }

                        if (lst2.haveChildCate)
                        {
                            lst2.ChildCategory = Get_Category(lst2.ID);
                            foreach (Category lst3 in lst2.ChildCategory)
                            {
                                lst3.ParentCategory = lst2;
                                if (Convert.ToInt32(lst3.Range) > 0 && !dicAll.ContainsKey(lst3.ID))
                                {
                                    dicAll.Add(lst3.ID, lst3.getPath());
                                }
                                if (lst3.haveChildCate)
                                {

                                    lst3.ChildCategory = Get_Category(lst3.ID);

                                    // The fourth level is the deepest fetched; its own children
                                    // are not requested, even if haveChildCate is true.
                                    foreach (Category lst4 in lst3.ChildCategory)
                                    {
                                        lst4.ParentCategory = lst3;
                                        if (Convert.ToInt32(lst4.Range) > 0 && !dicAll.ContainsKey(lst4.ID))
                                        {
                                            dicAll.Add(lst4.ID, lst4.getPath());
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return dicAll;
        }

        /// <summary>
        /// Lists the top-level categories. Each {"spell" object gives an id (sid), a title (name)
        /// and a Range (leaf). A leaf value of "2" marks a category with no children. Any exception
        /// is logged and the method returns null.
        /// </summary>
        public Category_List Get_Category()
        {
            Category_List lstA = new Category_List();
            try
            {
                string CateUrl = "https://upload.taobao.com/auction/json/reload_cats.htm";
                string Str = OpenUrl(CateUrl, "Get", "",true,null, Encoding.GetEncoding("gbk"));
                string sstr = "{\"spell\"";
                string estr = "}";
                List<string> findStr = BaseTools.str_FindStr(Str, sstr, estr, 0, false, false, false, "", "", "", "");
                foreach (string f in findStr)
                {
                    sstr = "sid\":\"";
                    estr = "\"";
                    string CateID = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];
                    sstr = "name\":\"";
                    estr = "\"";
                    string CateTitle = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];
                    sstr = "leaf\":";
                    estr = ",";
                    // The leaf value is read up to the next comma, so it is stored as a string
                    // such as "2".
                    string CateRange = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];

                    Category lst = new Category();
                    lst.ID = CateID;
                    lst.Tilte = CateTitle;
                    lst.Range = CateRange;
                    if (CateRange == "2")
                        lst.haveChildCate = false;
                    else
                        lst.haveChildCate = true;
                    lstA.Add(lst);
                }

                return lstA;
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog("TaobaoTools.Get_Category()异常:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Lists the children of one category, using the same URL with a sid. A reply without the
        /// category label in pName describes something else (Get_Brands reads the brand variant of
        /// the same URL), and an empty list comes back.
        /// </summary>
        public Category_List Get_Category(string cateID)
        {
            Category_List lstA = new Category_List();
            try
            {
                string CateUrl = "https://upload.taobao.com/auction/json/reload_cats.htm?sid=" + cateID;
                string Str = OpenUrl(CateUrl, "Get", "", true, null, Encoding.GetEncoding("gbk"));

                if (Str.IndexOf("pName\":\"类目\"") == -1)
                {
                    return lstA;
                }
                string sstr = "{\"spell\"";
                string estr = "}";
                List<string> findStr = BaseTools.str_FindStr(Str, sstr, estr, 0, false, false, false, "", "", "", "");
                foreach (string f in findStr)
                {
                    sstr = "sid\":\"";
                    estr = "\"";
                    string CateID = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];
                    sstr = "name\":\"";
                    estr = "\"";
                    string CateTitle = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];
                    sstr = "leaf\":";
                    estr = ",";
                    string CateRange = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];

                    Category lst = new Category();
                    lst.ID = CateID;
                    lst.Tilte = CateTitle;
                    lst.Range = CateRange;
                    if (CateRange == "2")
                        lst.haveChildCate = false;
                    else
                        lst.haveChildCate = true;

                    lstA.Add(lst);
                }

                return lstA;
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog("TaobaoTools.Get_Category(int cateID)异常:" + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Reads the same sid URL as Get_Category, but only when pName carries the brand label. It
        /// returns brand id → name, or an empty map otherwise. A repeated id makes Add throw; that
        /// is caught, logged, and null is returned.
        /// </summary>
        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            Dictionary<string, string> _return_items = new Dictionary<string, string>();
            try
            {
                string CateUrl = "https://upload.taobao.com/auction/json/reload_cats.htm?sid=" + CategoryID;
                string Str = OpenUrl(CateUrl, "Get", "", true, null, Encoding.GetEncoding("gbk"));

                if (Str.IndexOf("pName\":\"品牌\"") >= 0)
                {
                    string sstr = "{\"spell\"";
                    string estr = "}";
                    List<string> findStr = BaseTools.str_FindStr(Str, sstr, estr, 0, false, false, false, "", "", "", "");
                    foreach (string f in findStr)
                    {
                        sstr = "sid\":\"";
                        estr = "\"";
                        string CateID = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];
                        sstr = "name\":\"";
                        estr = "\"";
                        string CateTitle = BaseTools.str_FindStr(f, sstr, estr, 1, false, false, false, "", "", "", "")[0];
                        _return_items.Add(CateID, CateTitle);
                    }
                }

                return _return_items;
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog("Get_Brands(string CategoryID)异常:" + ex.Message);
                return null;
            }
        }

        public  List<TaoBaoModel.UIControl> getExControls(string json)
        {
            string json1 = json;
            Dictionary<string, object> config = JsonConvert.DeserializeObject<Dictionary<string, object>>(json1);
            // Nested values come back as Json.NET tokens. ToString re-serialises each one as JSON
            // so it can be deserialised again one level down, and an empty object prints as "{}".
            if (config.ContainsKey("subProps") && config["subProps"] != null && config["subProps"].ToString() != "{}")
            {
                string subProps = config["subProps"].ToString();

                Dictionary<string, object> subConfig = JsonConvert.DeserializeObject<Dictionary<string, object>>(subProps);
                if (subConfig.ContainsKey("uri") && subConfig["uri"]!=null && subConfig["uri"].ToString() != "{}")
                {
                    string subUria = subConfig["uri"].ToString();
                    if (subUria.IndexOf("/") == 0)
                    {
                        subUria = "https://upload.taobao.com" + subUria;
                    }
                    if (subConfig.ContainsKey("param") && subConfig["param"] != null && subConfig["param"].ToString() != "{}")
                    {
                        string subParam = subConfig["param"].ToString();
                        Dictionary<string, object> subConfigParam = JsonConvert.DeserializeObject<Dictionary<string, object>>(subParam);
                        foreach (string key in subConfigParam.Keys)
                        {
                            // Parameter values are joined in as their token text, with no URL
                            // encoding.
                            subUria = subUria + "&" + key + "=" + subConfigParam[key];

                        }
                    }
                    string rs11 = OpenUrl(subUria, "get", "", true);
                    Dictionary<string, object> rsObject11 = JsonConvert.DeserializeObject<Dictionary<string, object>>(rs11);
                    if (rsObject11.ContainsKey("data") && rsObject11["data"] != null && rsObject11["data"].ToString() != "{}")
                    {
                        string data = rsObject11["data"].ToString();
                        Dictionary<string, object> dataObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(data);
                        if (dataObject.ContainsKey("items") && dataObject["items"] != null && dataObject["items"].ToString() != "{}")
                        {
                            string items = dataObject["items"].ToString();

                            return getControls(items);
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the publish-page template for a category, served from AllPdc after the first
        /// success. The page's define("page_data", …) JSON supplies uiConfig's catPath, title and
        /// item groups. Each group's items go to getControls. On a failed extraction it shows a
        /// message box and returns an uncached object that holds only CateID.
        /// </summary>
        public TaoBaoModel.PageDataCls getPublish(string CategoryID)
        {
            if (AllPdc.ContainsKey(CategoryID)) {
                return AllPdc[CategoryID];
            }
            TaoBaoModel.PageDataCls pdc = new TaoBaoModel.PageDataCls();
            pdc.CateID = CategoryID;
            string catUrl = "https://upload.taobao.com/auction/container/publish.htm?catId=" + CategoryID;
            string r1 = OpenUrl(catUrl, "Get", "",true);
            string s1 = "define(\"page_data\", ";
            string e1 = ");";
            // The template is the JSON argument between the define call's opening and the first
            // ");" after it.
            List<string> arr = BaseTools.str_FindStr(r1, s1, e1, 1, false, false, false, "", "", "", "");
            if (arr != null && arr.Count > 0)
            {
                string strJson = arr[0];
                Dictionary<string, object> dic1 = JsonConvert.DeserializeObject<Dictionary<string, object>>(strJson);
                Dictionary<string, object> config = JsonConvert.DeserializeObject<Dictionary<string, object>>(dic1["uiConfig"].ToString());
                pdc.CatPath = config["catPath"].ToString();
                pdc.Title = config["title"].ToString();
                List<object> itemsObject = JsonConvert.DeserializeObject<List<object>>(config["items"].ToString());
                foreach (object a in itemsObject)
                {
                    TaoBaoModel.UIGroup group = new TaoBaoModel.UIGroup();
                    Dictionary<string, object> groupObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(a.ToString());
                    group.Title = groupObject["label"].ToString();
                    group.Controls = getControls(groupObject["items"].ToString());
                    pdc.Groups.Add(group);
                }
                // Cached only on success. Add would throw for a repeated id, but the ContainsKey
                // check above returns cached entries first.
                AllPdc.Add(CategoryID, pdc);
            }
            else
            {
                MessageBox.Show("获取淘宝属性页面模板失败，请检查网络。");
            }
            return pdc;
        }

        /// <summary>
        /// Turns a JSON array of control descriptions into UIControl objects. It recurses into
        /// nested "items", and for options whose async subProps names a URI it fetches that URI and
        /// parses the returned items as the option's children. One call can therefore issue many
        /// HTTP requests. Optional keys are read only when present, while option text/value, header
        /// id/text/required and input id/text/batchSetting/required must exist.
        /// </summary>
        private   List<TaoBaoModel.UIControl> getControls(string json)
        {
            List<TaoBaoModel.UIControl> controls = new List<TaoBaoModel.UIControl>();
            List<object> items = JsonConvert.DeserializeObject<List<object>>(json);
            foreach (object b in items)
            {
                Dictionary<string, object> ctlObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(b.ToString());
                TaoBaoModel.UIControl ctl = new TaoBaoModel.UIControl();

                if (ctlObject.ContainsKey("id"))
                {
                    ctl.ID = ctlObject["id"].ToString();
                }
                if (ctlObject.ContainsKey("comid"))
                {
                    ctl.ComID = ctlObject["comid"].ToString();
                }
                if (ctlObject.ContainsKey("label"))
                {
                    ctl.Title = ctlObject["label"].ToString();
                }
                if (ctlObject.ContainsKey("type"))
                {
                    ctl.Type = ctlObject["type"].ToString();
                }
                if (ctlObject.ContainsKey("required"))
                {
                    ctl.Required = ctlObject["required"].ToString();
                }
                if (ctlObject.ContainsKey("isKeyProp"))
                {
                    // Convert.ToBoolean works on the Json.NET value directly. The header and input
                    // flags below go through ToString, where a JSON true prints as "True", which
                    // Convert also accepts.
                    ctl.IsKeyProp = Convert.ToBoolean(ctlObject["isKeyProp"]);
                }
                if (ctlObject.ContainsKey("disable"))
                {
                    ctl.Disable = Convert.ToBoolean(ctlObject["disable"]);
                }
                if (ctlObject.ContainsKey("maxLength"))
                {
                    ctl.MaxLength = Convert.ToInt32(ctlObject["maxLength"]);
                }
                if (ctlObject.ContainsKey("unit"))
                {
                    ctl.Unit = ctlObject["unit"].ToString();
                }
                if (ctlObject.ContainsKey("dataType"))
                {
                    ctl.dataType = ctlObject["dataType"].ToString();
                }
                if (ctlObject.ContainsKey("maximum"))
                {
                    ctl.Maximum = ctlObject["maximum"].ToString();
                }
                if (ctlObject.ContainsKey("minimum"))
                {
                    ctl.Minimum = ctlObject["minimum"].ToString();
                }
                if (ctlObject.ContainsKey("taoSir"))
                {
                    Dictionary<string, object> taoSir = JsonConvert.DeserializeObject<Dictionary<string, object>>(ctlObject["taoSir"].ToString());
                    if (taoSir.ContainsKey("precision"))
                    {
                        ctl.precision = Convert.ToInt32(taoSir["precision"]);
                    }
                    // When taoSir lists units, each one's text overwrites Unit, so the last unit
                    // listed replaces any plain "unit" read above.
                    if (taoSir.ContainsKey("units"))
                    {
                        List<object> unitList = JsonConvert.DeserializeObject<List<object>>(taoSir["units"].ToString());
                        foreach (object c in unitList)
                        {
                            Dictionary<string, object> unitObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(c.ToString());
                            if (unitObject.ContainsKey("text"))
                            {
                                ctl.Unit = unitObject["text"].ToString();
                            }
                        }
                    }
                }
                if (ctlObject.ContainsKey("options"))
                {
                    List<object> optionList = JsonConvert.DeserializeObject<List<object>>(ctlObject["options"].ToString());
                    foreach (object a in optionList)
                    {
                        Dictionary<string, object> optionObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(a.ToString());
                        TaoBaoModel.Option option = new TaoBaoModel.Option();
                        option.Text = optionObject["text"].ToString();
                        option.Value = optionObject["value"].ToString();

                        if (optionObject.ContainsKey("async") && optionObject["async"] != null && optionObject["async"].ToString() != "{}")
                        {
                            string Async = optionObject["async"].ToString();
                            Dictionary<string, object> optionAsync = JsonConvert.DeserializeObject<Dictionary<string, object>>(Async);
                            if (optionAsync.ContainsKey("subProps") && optionAsync["subProps"] != null && optionAsync["subProps"].ToString() != "{}")
                            {
                                string subProps = optionAsync["subProps"].ToString();

                                Dictionary<string, object> subConfig = JsonConvert.DeserializeObject<Dictionary<string, object>>(subProps);
                                if (subConfig.ContainsKey("uri") && subConfig["uri"] != null && subConfig["uri"].ToString() != "{}")
                                {
                                    // Same URI building as getExControls: the host is added to a
                                    // leading "/", and each param is appended as "&key=value".
                                    string subUriA = subConfig["uri"].ToString();
                                    if (subUriA.IndexOf("/") == 0)
                                    {
                                        subUriA = "https://upload.taobao.com" + subUriA;
                                    }
                                    if (subConfig.ContainsKey("param") && subConfig["param"] != null && subConfig["param"].ToString() != "{}")
                                    {
                                        string subParam = subConfig["param"].ToString();
                                        Dictionary<string, object> subConfigParam = JsonConvert.DeserializeObject<Dictionary<string, object>>(subParam);
                                        foreach (string key in subConfigParam.Keys)
                                        {
                                            subUriA = subUriA + "&" + key + "=" + subConfigParam[key];

                                        }
                                    }
                                    string rs = OpenUrl(subUriA, "get", "", true);
                                    Dictionary<string, object> rsObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(rs);
                                    if (rsObject.ContainsKey("data") && rsObject["data"] != null && rsObject["data"].ToString() != "{}")
                                    {
                                        string data2 = rsObject["data"].ToString();
                                        Dictionary<string, object> dataObject2 = JsonConvert.DeserializeObject<Dictionary<string, object>>(data2);
                                        if (dataObject2.ContainsKey("items") && dataObject2["items"] != null && dataObject2["items"].ToString() != "{}")
                                        {
                                            string items2 = dataObject2["items"].ToString();
                                            List<TaoBaoModel.UIControl> itemList2 = getControls(items2);
                                            // Options without an async link keep their default
                                            // Items.
                                            option.Items = itemList2;
                                        }

                                    }
                                }
                            }
                        }

                        ctl.Options.Add(option);
                    }
                }
                // Nested control lists recurse with no depth limit beyond what the JSON contains.
                if (ctlObject.ContainsKey("items"))
                {
                    ctl.Items = getControls(ctlObject["items"].ToString());
                }
                if (ctlObject.ContainsKey("headers"))
                {
                    List<object> headerList = JsonConvert.DeserializeObject<List<object>>(ctlObject["headers"].ToString());
                    foreach (object c in headerList)
                    {
                        Dictionary<string, object> headerObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(c.ToString());
                        TaoBaoModel.SkuSetting setting = new TaoBaoModel.SkuSetting();
                        setting.Id = headerObject["id"].ToString();
                        setting.Text = headerObject["text"].ToString();
                        setting.Required = Convert.ToBoolean(headerObject["required"].ToString());
                        ctl.Sku_Headers.Add(setting);
                    }
                }
                if (ctlObject.ContainsKey("inputs"))
                {
                    List<object> inputList = JsonConvert.DeserializeObject<List<object>>(ctlObject["inputs"].ToString());
                    foreach (object c in inputList)
                    {
                        Dictionary<string, object> inputObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(c.ToString());
                        TaoBaoModel.SkuSetting input = new TaoBaoModel.SkuSetting();
                        input.Id = inputObject["id"].ToString();
                        input.Text = inputObject["text"].ToString();
                        if (inputObject.ContainsKey("dataType"))
                        {
                            input.dataType = inputObject["dataType"].ToString();
                        }
                        input.BatchSetting = Convert.ToBoolean(inputObject["batchSetting"].ToString());
                        input.Required = Convert.ToBoolean(inputObject["required"].ToString());
                        ctl.Sku_Inputs.Add(input);
                    }
                }
                if (ctlObject.ContainsKey("info"))
                {
                    List<object> infoList = JsonConvert.DeserializeObject<List<object>>(ctlObject["info"].ToString());
                    foreach (object c in infoList)
                    {
                        Dictionary<string, object> infoObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(c.ToString());
                        TaoBaoModel.Info info = new TaoBaoModel.Info();
                        if (infoObject.ContainsKey("text"))
                        {
                            info.Text = infoObject["text"].ToString();
                        }
                        if (infoObject.ContainsKey("type"))
                        {
                            info.Type = infoObject["type"].ToString();
                        }
                        if (infoObject.ContainsKey("pos"))
                        {
                            info.Pos = infoObject["pos"].ToString();
                        }
                        if (infoObject.ContainsKey("width"))
                        {
                            info.Width = infoObject["width"].ToString();
                        }
                        ctl.Info.Add(info);
                    }
                }
                // Colour groups carry named colour definitions (text, rgb, value), each added in
                // JSON order.
                if (ctlObject.ContainsKey("groups"))
                {
                    List<object> groupList = JsonConvert.DeserializeObject<List<object>>(ctlObject["groups"].ToString());
                    foreach (object c in groupList)
                    {
                        Dictionary<string, object> groupObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(c.ToString());
                        TaoBaoModel.ColorGroup colorGroup = new TaoBaoModel.ColorGroup();
                        if (groupObject.ContainsKey("groupid"))
                        {
                            colorGroup.GroupId = groupObject["groupid"].ToString();
                        }
                        if (groupObject.ContainsKey("text"))
                        {
                            colorGroup.Text = groupObject["text"].ToString();
                        }
                        if (groupObject.ContainsKey("rgb"))
                        {
                            colorGroup.RGB = groupObject["rgb"].ToString();
                        }
                        if (groupObject.ContainsKey("colors"))
                        {
                            List<object> colorList = JsonConvert.DeserializeObject<List<object>>(groupObject["colors"].ToString());
                            foreach (object d in colorList)
                            {
                                TaoBaoModel.ColorDef colorDef = new TaoBaoModel.ColorDef();
                                Dictionary<string, object> colorObject = JsonConvert.DeserializeObject<Dictionary<string, object>>(d.ToString());
                                if (colorObject.ContainsKey("text"))
                                {
                                    colorDef.Text = colorObject["text"].ToString();
                                }
                                if (colorObject.ContainsKey("rgb"))
                                {
                                    colorDef.RGB = colorObject["rgb"].ToString();
                                }
                                if (colorObject.ContainsKey("value"))
                                {
                                    colorDef.Value = colorObject["value"].ToString();
                                }

                                colorGroup.Colors.Add(colorDef);
                            }
                        }

                        ctl.ColorGroups.Add(colorGroup);
                    }
                }

                controls.Add(ctl);
            }
            return controls;
        }

        /// <summary>
        /// Uploads a local file as multipart form data with the shared cookies and returns the
        /// service's UTF-8 reply text unchanged. A missing file returns {"url":""} without any
        /// request. Network or HTTP errors from GetResponse are not caught here and reach the
        /// caller.
        /// </summary>
        public string UpLoadPicture(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return "{\"url\":\"\"}";
            }
            // The file name is whatever follows the last backslash, so a path without one is used
            // whole.
            string fileName = filePath.Substring(filePath.LastIndexOf("\\") + 1);
            string url1 = "https://stream.taobao.com/api/upload.api?appkey=tu&folderId=0&watermark=false&_input_charset=utf-8";
            //post信息前的分割线

            string boundaryStr = "---------------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundaryBytes = Encoding.ASCII.GetBytes("--" + boundaryStr + "\r\n");
            FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read);

            byte[] trailer = Encoding.ASCII.GetBytes("--" + boundaryStr + "--\r\n");

            string boundaryHeader = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", "file", fileName);
            byte[] boundaryHeaderBytes = Encoding.UTF8.GetBytes(boundaryHeader);
            MemoryStream mStream = new MemoryStream();
            // Body order: the opening boundary, the file part header, the file bytes, one part for
            // each text field, and the closing boundary. Each field part starts with CRLF, which
            // also ends the file bytes before it.
            mStream.Write(boundaryBytes, 0, boundaryBytes.Length);
            mStream.Write(boundaryHeaderBytes, 0, boundaryHeaderBytes.Length);
            byte[] buffer = new byte[1024];
            int size = 0;
            while ((size = fs.Read(buffer, 0, buffer.Length)) != 0)
            {
                mStream.Write(buffer, 0, size);
            }
            fs.Close();
            // For len=500 this yields "\r\n--B\r\nContent-Disposition: form-data;
            // name=\"len\"\r\n\r\n500\r\n", where B is the boundary. The trailing CRLF lets the
            // closing boundary follow directly.
            string stringKeyHeader = "\r\n--" + boundaryStr + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";

            Dictionary<string, string> stringDict = new Dictionary<string, string>();
            stringDict.Add("len", "500");
            stringDict.Add("wid", "300");
            foreach (byte[] formitembytes1 in from string key in stringDict.Keys
                                              select string.Format(stringKeyHeader, key, stringDict[key])
                                into formitem
                                              select Encoding.UTF8.GetBytes(formitem))
            {
                mStream.Write(formitembytes1, 0, formitembytes1.Length);
            }

            mStream.Write(trailer, 0, trailer.Length);
            // The body is built in memory first so that its full length is known for ContentLength
            // before the request stream is opened.
            mStream.Position = 0;
            byte[] imageBytes = new byte[mStream.Length];
            mStream.Read(imageBytes, 0, imageBytes.Length);
            mStream.Close();
            HttpWebRequest httpWebRequest2 = (HttpWebRequest)HttpWebRequest.Create(url1);
            httpWebRequest2.Method = "POST";
            // 100000 ms, i.e. 100 seconds for the whole upload request.
            httpWebRequest2.Timeout = 100000;
            httpWebRequest2.ContentType = "multipart/form-data; boundary=" + boundaryStr;
            httpWebRequest2.ContentLength = imageBytes.Length;
            // The upload is authenticated only by the shared cookies that Login left in the
            // container.
            httpWebRequest2.CookieContainer = BaseToolsCls.container;
            Stream postStream = httpWebRequest2.GetRequestStream();
            postStream.Write(imageBytes, 0, imageBytes.Length);
            postStream.Close();
            //发送请求并获取相应回应数据

            HttpWebResponse response2 = (HttpWebResponse)httpWebRequest2.GetResponse();
            string rsText;
            using (StreamReader sr = new StreamReader(response2.GetResponseStream(), Encoding.GetEncoding("utf-8")))
            {
                rsText = sr.ReadToEnd();
            }
            //返回Json数据

            response2.Close();
            httpWebRequest2.Abort();
            return rsText;
        }

        /// <summary>
        /// Same upload as UpLoadPicture, but the bytes are downloaded from a URL and the part's
        /// file name comes from Img_Name. Only a failure to get the download response returns
        /// {"url":""}. Errors later in reading or uploading reach the caller.
        /// </summary>
        public string UpLoadPicture_Uri(string Img_url, string Img_Name)
        {

            string url1 = "https://stream.taobao.com/api/upload.api?appkey=tu&folderId=0&watermark=false&_input_charset=utf-8";

            string boundaryStr = "---------------" + DateTime.Now.Ticks.ToString("x");
            byte[] boundaryBytes = Encoding.ASCII.GetBytes("--" + boundaryStr + "\r\n");
            string fileName = Img_Name;
            WebResponse wr = null;
            try
            {
                HttpWebRequest wbRqst = (HttpWebRequest)WebRequest.Create(Img_url);
                wbRqst.UserAgent = "Mozilla/6.0 (MSIE 6.0; Windows NT 5.1; Natas.Robot)";
                // 3000 ms limit for obtaining the image response.
                wbRqst.Timeout = 3000;
                wr = wbRqst.GetResponse();
            }
            catch
            {
                return "{\"url\":\"\"}";
            }

            Stream stream = wr.GetResponseStream();

            byte[] trailer = Encoding.ASCII.GetBytes("--" + boundaryStr + "--\r\n");

            string boundaryHeader = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: application/octet-stream\r\n\r\n", "file", fileName);
            byte[] boundaryHeaderBytes = Encoding.UTF8.GetBytes(boundaryHeader);
            MemoryStream mStream = new MemoryStream();
            mStream.Write(boundaryBytes, 0, boundaryBytes.Length);
            mStream.Write(boundaryHeaderBytes, 0, boundaryHeaderBytes.Length);
            byte[] buffer = new byte[1024];
            int size = 0;
            // Copies the download in 1024-byte chunks into the body, after the file part header.
            while ((size = stream.Read(buffer, 0, buffer.Length)) != 0)
            {
                mStream.Write(buffer, 0, size);
            }
            stream.Close();
            string stringKeyHeader = "\r\n--" + boundaryStr + "\r\nContent-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}\r\n";

            Dictionary<string, string> stringDict = new Dictionary<string, string>();
            stringDict.Add("len", "500");
            stringDict.Add("wid", "300");
            foreach (byte[] formitembytes1 in from string key in stringDict.Keys
                                              select string.Format(stringKeyHeader, key, stringDict[key])
                                into formitem
                                              select Encoding.UTF8.GetBytes(formitem))
            {
                mStream.Write(formitembytes1, 0, formitembytes1.Length);
            }

            mStream.Write(trailer, 0, trailer.Length);
            mStream.Position = 0;
            byte[] imageBytes = new byte[mStream.Length];
            mStream.Read(imageBytes, 0, imageBytes.Length);
            mStream.Close();
            HttpWebRequest httpWebRequest2 = (HttpWebRequest)HttpWebRequest.Create(url1);
            httpWebRequest2.Method = "POST";
            httpWebRequest2.Timeout = 100000;
            httpWebRequest2.ContentType = "multipart/form-data; boundary=" + boundaryStr;
            httpWebRequest2.ContentLength = imageBytes.Length;
            httpWebRequest2.CookieContainer = BaseToolsCls.container;
            Stream postStream = httpWebRequest2.GetRequestStream();
            postStream.Write(imageBytes, 0, imageBytes.Length);
            postStream.Close();
            //发送请求并获取相应回应数据

            HttpWebResponse response2 = (HttpWebResponse)httpWebRequest2.GetResponse();
            string rsText;
            using (StreamReader sr = new StreamReader(response2.GetResponseStream(), Encoding.GetEncoding("utf-8")))
            {
                rsText = sr.ReadToEnd();
            }
            //返回Json数据

            response2.Close();
            httpWebRequest2.Abort();
            return rsText;
        }

        /// <summary>
        /// Posts the listing data as dataBody, URL-encoded as UTF-8 (so spaces become "+"),
        /// together with the _tb_token_ cookie for the upload host. It returns the reply text. With
        /// no token cookie, reading .Value throws, and nothing here catches it.
        /// </summary>
        public string SubmitGood(string GoodData)
        {       
            string json1 = HttpUtility.UrlEncode(GoodData, Encoding.UTF8);
            string submitUrl = "https://upload.taobao.com/auction/container/item_upload.htm?_input_charset=utf-8&_output_charset=utf-8&submitType=ajax&isBbcItem=false";
            // Built only for its Uri, so that the container returns the cookies of the upload
            // host.
            HttpWebRequest ask = (HttpWebRequest)HttpWebRequest.Create(submitUrl);
            CookieCollection cook = container.GetCookies(ask.RequestUri);  //从请求中读出响应中的Cookie，  
            string token = cook["_tb_token_"].Value;
            string postStr = string.Format("dataBody={0}&token={1}", json1, token);
            string rsStr = OpenUrl(submitUrl, "Post", postStr);
            return rsStr;
        }

        /// <summary>
        /// Reads the sell page and returns the first itemNumId value, up to the next "&amp;", or ""
        /// when the page holds none.
        /// </summary>
        public string getNewGoodId()
        {
            string cateUrl = "https://upload.taobao.com/auction/sell.jhtml";
            string r1 = OpenUrl(cateUrl, "get", "");
            string s = "itemNumId=";
            string e = "&";
            List<string> arr = BaseTools.str_FindStr(r1, s, e, 1, true, true, true, "", "", "", "");
            if(arr!=null && arr.Count>0)
            {
                return arr[0];
            }
            return "";
        }

        /// <summary>
        /// Always returns "". The work is the side effect of deleting pictures from the first page
        /// of the picture space.
        /// </summary>
        public string DelAllPic()
        {
            string cateUrl = "https://tadget.taobao.com";
            HttpWebRequest ask = (HttpWebRequest)HttpWebRequest.Create(cateUrl);
            CookieCollection cook = container.GetCookies(ask.RequestUri);  //从请求中读出响应中的Cookie，  
            // The token comes from cookies of the picture host. It is sent in both the query and
            // the delete URLs.
            string token = cook["_tb_token_"].Value;

            // The first page is read and emptied over and over until a query returns no picture
            // ids, or returns the ids the last delete was sent (the delete failed, e.g. with an
            // expired session). This variant sends force=true, which ClearAllPic does not.
            string preResKey = "";
            while (true)
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.AppendFormat("https://tadget.taobao.com/redaction/redaction/json.json?&_tb_token_={0}&order_by=0&ignore_cat=1&client_type=&status=0&cat_id=0&page=1&cmd=json_batch_query&_input_charset=utf-8", token);
                string _buf = OpenUrl(sb1.ToString(), "get", "");

                string s = "pictureId\":\"";
                string e = "\"";
                List<string> arr = BaseTools.str_FindStr(_buf, s, e, 0, true, true, true, "", "", "", "");
                if (arr == null || arr.Count == 0)
                {
                    break;
                }
                sb1 = new StringBuilder();
                // Ids are joined with "%2C", an encoded comma, so ids 11 and 22 become "11%2C22"
                // in file_ids.
                foreach (string _a in arr)
                {
                    if (sb1.ToString() == "")
                    {
                        sb1.Append(_a);
                    }
                    else
                    {
                        sb1.Append("%2C" + _a);
                    }
                }
                // The joined id list doubles as the loop's progress check against the previous
                // round.
                if (preResKey == sb1.ToString())
                {
                    break;
                }
                preResKey = sb1.ToString();
                cateUrl = "https://tadget.taobao.com/redaction/redaction/delete-ttt.json?&_tb_token_=" + token + "&cmd=json_batch_delete&force=true&file_ids=" + sb1.ToString();
                _buf = OpenUrl(cateUrl, "get", "");
            }

            return "";
        }

        /// <summary>
        /// Always returns "". Unlike DelAllPic it walks forward through pages. A page whose ids
        /// match the last batch sent is taken as not deletable, so the loop moves to the next page
        /// without sending a delete. The loop ends only when a queried page returns no ids. The
        /// page index never goes back, so pages before the current one are not queried again.
        /// </summary>
        public string ClearAllPic()
        {
            string cateUrl = "https://tadget.taobao.com";
            HttpWebRequest ask = (HttpWebRequest)HttpWebRequest.Create(cateUrl);
            CookieCollection cook = container.GetCookies(ask.RequestUri);  //从请求中读出响应中的Cookie，  
            string token = cook["_tb_token_"].Value;
            // Current page. For example: page 1 gives A, and A is deleted; page 1 gives A again,
            // so the index moves to 2; page 2 gives B, and B is deleted.
            int index = 1;
            string preResKey = "";
            while (true)
            {
                StringBuilder sb1 = new StringBuilder();
                sb1.AppendFormat("https://tadget.taobao.com/redaction/redaction/json.json?&_tb_token_={0}&order_by=0&ignore_cat=1&client_type=&status=0&cat_id=0&page=" + index + "&cmd=json_batch_query&_input_charset=utf-8", token);
                string _buf = OpenUrl(sb1.ToString(), "get", "");

                string s = "pictureId\":\"";
                string e = "\"";
                List<string> arr = BaseTools.str_FindStr(_buf, s, e, 0, true, true, true, "", "", "", "");
                if (arr == null || arr.Count == 0)
                {
                    break;
                }
                sb1 = new StringBuilder();
                foreach (string _a in arr)
                {
                    if (sb1.ToString() == "")
                    {
                        sb1.Append(_a);
                    }
                    else
                    {
                        sb1.Append("%2C" + _a);
                    }
                }
                if (preResKey != sb1.ToString())
                {
                    preResKey = sb1.ToString();
                }
                else
                {
                    index += 1;
                    continue;
                }

                // Sent without force=true, unlike the delete in DelAllPic.
                cateUrl = "https://tadget.taobao.com/redaction/redaction/delete-ttt.json?&_tb_token_=" + token + "&cmd=json_batch_delete&file_ids=" + sb1.ToString();
                _buf = OpenUrl(cateUrl, "get", "");
            }

            return "";
        }


        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }
    }
}
