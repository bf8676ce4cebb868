/*
 * Scrapes a product page plus a separate price request into the shared string dictionary, joining
 * multi-valued entries with *M*-*FG2*. Get_ItemInfo first reads the title and several identifiers
 * embedded in the page's JSON. It builds the price request URL from them and takes the current and
 * reference prices from the reply. It then reads main, detail and swatch images, the color and
 * size option blocks, and the attribute table from the HTML. Sizes, colors, swatch images and both
 * prices feed the inherited GetSkuMapStr. Get_GoodInfo wraps this parse with the inherited
 * getGoodInfo; the other interface members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;

namespace PTTools
{
    public class suningTools : K3CommonTools, I_PtTools
    {
        /// <summary> 采集
        /// 
        /// </summary>
        /// <param name="GoodPageStr"></param>
        /// <param name="Sku0"></param>
        /// <param name="IsGoodId_Code"></param>
        /// <param name="IsColor_SkuPic"></param>
        /// <returns></returns>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> Dic = new Dictionary<string, string>();
            List<string> Prosize = new List<string>();					// 保存尺码属性列表（文本列）
            List<string> ProColor = new List<string>();		// 保存颜色属性列表（文本列）
            List<string> ProPic = new List<string>();	// 保存SKU图片（图片列）



            string Goodprice = "";               //保存商品原价（比如：30.8）
            string Goodprice_2 = "";               //保存商品现价（比如：30.8）

            //"[Get基本信息 1：采集标题]" 
            string sFinder11_Str0 = "\"itemDisplayName\":\"";
            string sFinder11_Str1 = "\"";
            List<string> nameStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            // Without itemDisplayName the page is treated as absent, and only 商品存在 = 0 is
            // returned.
            if (nameStr.Count > 0)
            {
                Dic.Add("商品标题", nameStr[0]);
            }
            else
            {
                Dic.Add("商品存在", "0");
                return Dic;
            }

            //"[Get基本信息 2：采集所需参数]" 
            sFinder11_Str0 = "\"prdTypeVal\":\"";
            sFinder11_Str1 = "\"";
            // prdTypeVal keeps the page value unless it is the literal textContent, which is
            // cleared. An empty value is replaced by partNumber before the URL is built.
            List<string> prdTypeValStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string prdTypeVal = "";
            if(prdTypeValStr.Count > 0)
            {
                prdTypeVal = prdTypeValStr[0];
                if(prdTypeVal == "textContent")
                {
                    prdTypeVal = "";
                }
            }
            //价格解码需要
            sFinder11_Str0 = "\"partNumber\":\"";
            sFinder11_Str1 = "\"";
            // Each identifier read below defaults to an empty string when not found, which leaves
            // its URL segment empty instead of failing.
            List<string> partNumberStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string partNumber = "";
            if(partNumberStr.Count > 0)
            {
                partNumber = partNumberStr[0];
            }
            //价格解码需要
            sFinder11_Str0 = "\"vendorCode\":\"";
            sFinder11_Str1 = "\"";
            List<string> vendorCodeStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string vendorCode = "";
            if (vendorCodeStr.Count > 0)
            {
                vendorCode = vendorCodeStr[0];
            }
            //价格解码需要
            sFinder11_Str0 = "\"cmmdtyType\":\"";
            sFinder11_Str1 = "\"";
            List<string> cmmdtyTypeStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string cmmdtyType = "";
            if (cmmdtyTypeStr.Count > 0)
            {
                cmmdtyType = cmmdtyTypeStr[0];
            }
            //价格解码需要
            sFinder11_Str0 = "\"catenIds\":\"";
            sFinder11_Str1 = "\"";
            List<string> catenIdsStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string catenIds = "";
            if (catenIdsStr.Count > 0)
            {
                catenIds = catenIdsStr[0];
            }
            //价格解码需要
            sFinder11_Str0 = "\"weight\":\"";
            sFinder11_Str1 = "\"";
            List<string> weightStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string weight = "";
            if (weightStr.Count > 0)
            {
                weight = weightStr[0];
            }
            //价格解码需要
            sFinder11_Str0 = "a gid=\"";
            sFinder11_Str1 = "\"";
            List<string> gidStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string gid = "";
            if (gidStr.Count > 0)
            {
                gid = gidStr[0];
            }

            if (prdTypeVal == "")
            {
                prdTypeVal = partNumber;
            }
            // Identifiers sit in fixed underscore-separated positions between constant segments,
            // so their order must stay as written. An empty identifier leaves adjacent
            // underscores. The reply is searched as plain text, so the pcData callback wrapper
            // needs no removal.
            string priceStr = "http://pas.suning.com/nspcsale_2_" + prdTypeVal + "_" + partNumber + "_" + vendorCode + "_30_022_0220101_" + gid + "_1000289_9281_12250_" + cmmdtyType + "___" + catenIds + "_" + weight + "_1_.html?callback=pcData";
            // The price reply is decoded as UTF-8, unlike the page itself, which arrives already
            // as a string.
            string priceContext = this.OpenUrl(priceStr, "Get", "", false, null, Encoding.GetEncoding("utf-8"));



            sFinder11_Str0 = "promotionPrice\":\"";
            sFinder11_Str1 = "\"";
            // Duplicate prices are removed first. The current price is the first promotionPrice;
            // without one (a failed request, say) the price is reported missing below.
            List<string> CurrentPriceTable = K3CommonTools.DelRepeatData(BaseTools.str_FindStr(priceContext, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", ""));
            if (CurrentPriceTable.Count > 0)
                Goodprice_2 = CurrentPriceTable[0];
            sFinder11_Str0 = "refPrice\":\"";
            sFinder11_Str1 = "\"";
            // The original price prefers refPrice and falls back to netPrice only when no refPrice
            // is present. The first distinct value found is used.
            CurrentPriceTable = K3CommonTools.DelRepeatData(BaseTools.str_FindStr(priceContext, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", ""));
            if (CurrentPriceTable.Count == 0)
            {
                sFinder11_Str0 = "netPrice\":\"";
                sFinder11_Str1 = "\"";
                CurrentPriceTable = K3CommonTools.DelRepeatData(BaseTools.str_FindStr(priceContext, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", ""));
            }
            // The two price keys are added together and only when both prices were found.
            // Otherwise only 商品价格存在 = 0 is added.
            if (CurrentPriceTable.Count > 0 && Goodprice_2 != "")
            {
                Goodprice = CurrentPriceTable[0];
                Dic.Add("商品原价", Goodprice);
                Dic.Add("商品现价", Goodprice_2);
            }
            else
            {
                Dic.Add("商品价格存在", "0");
            }

            //采集商品图片
            sFinder11_Str0 = "class=\"imgzoom-thumb-main\"";
            sFinder11_Str1 = "</ul>";
            // The thumbnail list must exist, because its first block is read with no count check.
            // Addresses are cut between src-large=" and .jpg, with http: and .jpg passed back in.
            string Temp_htmltable = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "https:", "http:")[0];
            sFinder11_Str0 = "src-large=\"";
            sFinder11_Str1 = ".jpg";
            List<string> PicCollection = BaseTools.str_FindStr(Temp_htmltable, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "http:", ".jpg", "", "");
            string Str_1 = "";

            foreach (string PicCollection_Single in PicCollection)
            {
                if (Str_1 != "")
                {
                    Str_1 = Str_1 + "*M*-*FG2*" + PicCollection_Single;
                }
                else
                {
                    Str_1 = PicCollection_Single;
                }
            }
            Dic.Add("商品主图", Str_1);

            sFinder11_Str0 = "\"pro-detail-pics";
            sFinder11_Str1 = "\"J-procon-param";
            // The detail block between pro-detail-pics and J-procon-param is likewise required,
            // since index 0 is read unchecked.
            string Temp_htmltable2 = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "https:", "http:")[0];
            sFinder11_Str0 = "src2=\"";
            sFinder11_Str1 = "\"";
            List<string> PicInfoCollection = BaseTools.str_FindStr(Temp_htmltable2, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            string PicInfo = "";

            foreach (string ss in PicInfoCollection)
            {
                string s1 = ss;
                if (!ss.Contains("http:"))
                {
                    s1 = "http:" + s1;
                }
                if (PicInfo != "")
                {
                    PicInfo = PicInfo + "*M*-*FG2*" + s1;
                }
                else
                {
                    PicInfo = s1;
                }
            }
            Dic.Add("商品详情图", PicInfo);

            List<string> ColorPic;

            sFinder11_Str0 = "tip-infor";
            sFinder11_Str1 = "</li> </ul> <input";
            // Every block between tip-infor and the closing option list is collected. Two blocks
            // are read as colors, then sizes. One block is read as colors only. Any other count
            // leaves the size, color and swatch lists empty and adds none of those keys.
            List<string> Contactstr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            // ColorPic keeps this block list because Contactstr is reassigned to new lists below
            // rather than changed. ColorPic[0] therefore stays the color block.
            ColorPic = Contactstr;
            if (Contactstr.Count == 2)
            {
                //采集尺码
                sFinder11_Str0 = "title=\"";
                sFinder11_Str1 = "\"";
                // Sizes are the title attributes of the second block.
                Contactstr = BaseTools.str_FindStr(Contactstr[1], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                Prosize = Contactstr;
                string Str_8 = "";

                foreach (string Contactstr_Sig in Contactstr)
                {
                    if (Str_8 != "")
                    {
                        Str_8 = Str_8 + "*M*-*FG2*" + Contactstr_Sig;
                    }
                    else
                    {
                        Str_8 = Contactstr_Sig;
                    }
                }
                Dic.Add("商品尺码", Str_8);

                //采集颜色
                sFinder11_Str0 = "title=\"";
                sFinder11_Str1 = "\"";
                // Colors are the title attributes of the first block and swatches are its src
                // attributes. The check at the end compares these two counts.
                Contactstr = BaseTools.str_FindStr(ColorPic[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                ProColor = Contactstr;
                string Str_9 = "";
                foreach (string Contactstr_Sig in Contactstr)
                {
                    if (Str_9 != "")
                    {
                        Str_9 = Str_9 + "*M*-*FG2*" + Contactstr_Sig;
                    }
                    else
                    {
                        Str_9 = Contactstr_Sig;
                    }
                }
                Dic.Add("商品颜色", Str_9);

                //采集色标图
                sFinder11_Str0 = "src=\"";
                sFinder11_Str1 = "\"";
                // Swatch addresses get http: in front. The 60x60 and 800x800 pair fills the same
                // two slots that the https: and http: pair fills in the image searches above.
                Contactstr = BaseTools.str_FindStr(ColorPic[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "http:", "", "60x60", "800x800");
                ProPic = Contactstr;
                string Str_10 = "";
                foreach (string Contactstr_Sig in Contactstr)
                {
                    if (Str_10 != "")
                    {
                        Str_10 = Str_10 + "*M*-*FG2*" + Contactstr_Sig;
                    }
                    else
                    {
                        Str_10 = Contactstr_Sig;
                    }
                }
                Dic.Add("商品SKU图", Str_10);
            }
            else
            {
                // With a single block there are no sizes, so Prosize stays empty and 商品尺码 is not
                // added.
                if (Contactstr.Count == 1)
                {

                    //采集颜色
                    sFinder11_Str0 = "title=\"";
                    sFinder11_Str1 = "\"";
                    Contactstr = BaseTools.str_FindStr(Contactstr[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
                    ProColor = Contactstr;
                    string Str_9 = "";
                    foreach (string Contactstr_Sig in Contactstr)
                    {
                        if (Str_9 != "")
                        {
                            Str_9 = Str_9 + "*M*-*FG2*" + Contactstr_Sig;
                        }
                        else
                        {
                            Str_9 = Contactstr_Sig;
                        }
                    }
                    Dic.Add("商品颜色", Str_9);

                    //采集色标图
                    sFinder11_Str0 = "src=\"";
                    sFinder11_Str1 = "\"";
                    Contactstr = BaseTools.str_FindStr(ColorPic[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "http:", "", "60x60", "800x800");
                    ProPic = Contactstr;
                    string Str_10 = "";

                    foreach (string Contactstr_Sig in Contactstr)
                    {
                        if (Str_10 != "")
                        {
                            Str_10 = Str_10 + "*M*-*FG2*" + Contactstr_Sig;
                        }
                        else
                        {
                            Str_10 = Contactstr_Sig;
                        }
                    }
                    Dic.Add("商品SKU图", Str_10);
                }
            }

            //采集属性
            sFinder11_Str0 = "\"procon-param";
            sFinder11_Str1 = "<div id=\"J-procon-comment\"";
            // The attribute block is required, since index 0 is read unchecked. The value marker
            // below, <tdclass="val">, has no space; it is meant to match this block after the " "
            // and "" pair is applied.
            Contactstr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", " ", "");
            sFinder11_Str0 = "\"name-inner\"><span>";
            sFinder11_Str1 = "</span>";
            List<string> nametable = BaseTools.str_FindStr(Contactstr[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            sFinder11_Str0 = "<tdclass=\"val\">";
            sFinder11_Str1 = "</td>";
            List<string> valuetable = BaseTools.str_FindStr(Contactstr[0], sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            string ct9 = "";
            // Names and values are paired by index, so Weight and 2kg give Weight:2kg. valuetable
            // needs at least as many entries as nametable.
            for (int i = 0; i < nametable.Count; i++)
            {
                if (ct9 != "")
                {
                    ct9 = ct9 + "*M*-*FG2*" + nametable[i] + ":" + valuetable[i];
                }
                else
                {
                    ct9 = nametable[i] + ":" + valuetable[i];
                }
            }
            Dic.Add("商品属性", ct9);

            List<string> HtmlSkuMapStr = new List<string>();
            // Here the current price goes in the fourth argument and the original price in the
            // fifth. Both are empty when the price reply held none.
            HtmlSkuMapStr = GetSkuMapStr(Prosize, ProColor, ProPic, Goodprice_2, Goodprice);
            if (Prosize.Count > 0 && ProColor.Count > 0 && ProPic.Count > 0)
            {
                // With sizes, colors and swatches all present, the rows are stored only if there
                // is one swatch per color. Three colors and two swatches store the 颜色数与SKU图数量不一致!
                // message instead.
                if (ProColor.Count == ProPic.Count)
                {
                    Dic.Add("商品SKU图构造", string.Join("*M*-*FG2*", HtmlSkuMapStr.ToArray()));
                }
                else
                {
                    Dic.Add("商品SKU图构造", "颜色数与SKU图数量不一致!");
                }
            }
            else
            {
                // When any of the three lists is empty, such as a single-block page without sizes,
                // the rows from GetSkuMapStr are stored without the count check.
                Dic.Add("商品SKU图构造", string.Join("*M*-*FG2*", HtmlSkuMapStr.ToArray()));
            }

            return Dic;
        }
        public PTTools.Model.GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // Parses the page once with Get_ItemInfo, then converts the dictionary with the
            // inherited getGoodInfo.
            Dictionary<string, string> Dic = this.Get_ItemInfo(GoodPageStr, Sku0, IsGoodId_Code, IsColor_SkuPic);
            PTTools.Model.GoodInfo model = getGoodInfo(Dic);
            return model;
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            // Lookup by id, login, categories and brands are not supported here and throw.
            throw new NotImplementedException();
        }


        public string Login(string uName, string passwd)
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
        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }


        #endregion
    }
}
