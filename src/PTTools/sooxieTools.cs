/*
 * Parses a product page's HTML into the shared string dictionary, joining every multi-valued entry
 * with *M*-*FG2*. Get_ItemInfo reads each section from a marked HTML block: title, price, main and
 * detail images, size and color link texts, and attribute names. It then passes the size and color
 * lists with the price to the inherited GetSkuMapStr to build SKU rows. Get_GoodInfo runs that
 * parse and converts the dictionary with the inherited getGoodInfo. The remaining interface
 * members throw NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;

namespace PTTools
{
    public class sooxieTools : K3CommonTools, I_PtTools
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
            // Sizes and colors are filled from the page below. ProPic is never filled in this
            // method, so it reaches GetSkuMapStr empty.
            List<string> Prosize = new List<string>();
            List<string> ProColor = new List<string>();
            List<string> ProPic = new List<string>();

            // Passed to GetSkuMapStr as an empty string; nothing in this method changes it.
            string Del_Sku0 = "";
            string Goodprice = "";



            //"[Get基本信息 1：采集标题]" 
            string sFinder11_Str0 = "<title>";
            string sFinder11_Str1 = "</title>";
            List<string> nameStr = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            // A page without a <title> is treated as absent, and only 商品存在 = 0 is returned. A
            // found title adds no 商品存在 key.
            if (nameStr.Count > 0)
            {
                string GoodTitle = nameStr[0];
                // The title is cut just before "货号："; a title without it is kept whole.
                int saledcnt = GoodTitle.IndexOf("货号：");
                if (saledcnt >= 0)
                    GoodTitle = GoodTitle.Substring(0, saledcnt);
                Dic.Add("商品标题", GoodTitle);
            }
            else
            {
                Dic.Add("商品存在", "0");
                return Dic;
            }

            //"[Get基本信息 2：采集价格]" 
            sFinder11_Str0 = "￥</font><em>";
            sFinder11_Str1 = "</em>";
            List<string> pricessw = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            // The price is the first em after the ￥ font tag. When it is missing, 商品价格存在 = 0 is
            // added and Goodprice stays empty for the SKU rows.
            if (pricessw.Count > 0)
            {
                Goodprice = pricessw[0];
                Dic.Add("商品价格", Goodprice);
            }
            else
            {
                Dic.Add("商品价格存在", "0");
            }

            //"[Get基本信息 3：采集图片信息(商品图片，详细分配信息图片)]" 

            //采集商品图片
            sFinder11_Str0 = "--缩图开始-->";
            sFinder11_Str1 = "--缩图结束-->";
            List<string> strimgTable = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "https:", "http:");
            sFinder11_Str0 = "bimg='";
            sFinder11_Str1 = "'";
            // Main images are the bimg attributes inside the thumbnail comment block; a page
            // without the block has none. The missing blocks below are read the same way.
            List<string> PicCollection = BaseTools.str_FindStr(strimgTable.Count > 0 ? strimgTable[0] : "", sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            string Str_tipic = "";
            foreach (string PicCollection_Single in PicCollection)
            {
                if (Str_tipic != "")
                {
                    Str_tipic = Str_tipic + "*M*-*FG2*" + PicCollection_Single;
                }
                else
                {
                    Str_tipic = PicCollection_Single;
                }
            }
            Dic.Add("商品主图", Str_tipic);

            //采集详细分配信息图片
            sFinder11_Str0 = "商品详情</li>";
            sFinder11_Str1 = "class=\"foot";
            List<string> LayoutTable = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "https:", "http:");
            sFinder11_Str0 = "data-url=\"";
            sFinder11_Str1 = "\"";
            // Detail images are the data-url values between the 商品详情 tab and the foot class. A
            // page without that block stores an empty 商品详情图.
            List<string> LayoutSingle = BaseTools.str_FindStr(LayoutTable.Count > 0 ? LayoutTable[0] : "", sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            string Str_tipic2 = "";
            foreach (string LayoutSingle_Single in LayoutSingle)
            {
                if (Str_tipic2 != "")
                {
                    Str_tipic2 = Str_tipic2 + "*M*-*FG2*" + LayoutSingle_Single;
                }
                else
                {
                    Str_tipic2 = LayoutSingle_Single;
                }
            }
            Dic.Add("商品详情图", Str_tipic2);


            //"[Get基本信息 6：采集尺码]" - WEB部分
            sFinder11_Str0 = "<ul id=\"size\">";
            sFinder11_Str1 = "</ul>";
            List<string> symTable_html = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            string Contactstr = symTable_html.Count > 0 ? symTable_html[0] : "";
            sFinder11_Str0 = ")\">";
            sFinder11_Str1 = "</a>";
            // Each size is the link text between )"> and </a> inside the size list. The same list
            // object is kept in Prosize for the SKU step.
            List<string> symTable = BaseTools.str_FindStr(Contactstr, sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            Prosize = symTable;
            string Str_1 = "";
            foreach (string symTable_Single in symTable)
            {
                if (Str_1 != "")
                {
                    Str_1 = Str_1 + "*M*-*FG2*" + symTable_Single;
                }
                else
                {
                    Str_1 = symTable_Single;
                }
            }
            Dic.Add("商品尺码", Str_1);

            //"[Get基本信息 7：采集颜色属性]" ——现在只有网页部分
            sFinder11_Str0 = "<ul id=\"color\"";
            sFinder11_Str1 = "</ul>";
            List<string> collorTable_html = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            sFinder11_Str0 = ")\">";
            sFinder11_Str1 = "</a>";
            List<string> colorTable = BaseTools.str_FindStr(collorTable_html.Count > 0 ? collorTable_html[0] : "", sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "", "", "", "");
            // Colors are read the same way from the color list and kept in ProColor.
            ProColor = colorTable;
            string Str_2 = "";
            foreach (string colorTable_Single in colorTable)
            {
                if (Str_2 != "")
                {
                    Str_2 = Str_2 + "*M*-*FG2*" + colorTable_Single;
                }
                else
                {
                    Str_2 = colorTable_Single;
                }
            }
            Dic.Add("商品颜色", Str_2);

            //"[Get基本信息 8：采集商品属性]"
            sFinder11_Str0 = "id=\"attributes";
            sFinder11_Str1 = "</ul>";
            List<string> colorpicTable = BaseTools.str_FindStr(GoodPageStr, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
            sFinder11_Str0 = "'>";
            sFinder11_Str1 = "</li>";
            // Each li text is returned with || in front, which gives the inner search below its
            // start marker.
            List<string> colorpictempTable = BaseTools.str_FindStr(colorpicTable.Count > 0 ? colorpicTable[0] : "", sFinder11_Str0, sFinder11_Str1, 0, false, false, false, "||", "", "", "");
            string Str_3 = "";
            foreach (string colorpictempTable_single in colorpictempTable)
            {
                sFinder11_Str0 = "||";
                sFinder11_Str1 = ": ";
                // Only the text between || and the first ": " is kept, so Material: leather yields
                // Material. Index 0 is read unchecked, so every item needs a ": ".
                List<string> TempTable_2 = BaseTools.str_FindStr(colorpictempTable_single, sFinder11_Str0, sFinder11_Str1, 1, false, false, false, "", "", "", "");
                if (Str_3 != "")
                {
                    Str_3 = Str_3 + "*M*-*FG2*" + TempTable_2[0];
                }
                else
                {
                    Str_3 = TempTable_2[0];
                }
            }
            Dic.Add("商品属性", Str_3);

            List<string> HtmlSkuMapStr = new List<string>();
            // Built from the sizes, the colors, the empty image list and the price. The rows are
            // stored only in the branches below.
            HtmlSkuMapStr = GetSkuMapStr(Prosize, ProColor, ProPic, Del_Sku0, Goodprice);
            // Because ProPic stays empty in this method, this condition is false, and the else
            // branch stores the rows joined with *M*-*FG2*.
            if (Prosize.Count > 0 && ProColor.Count > 0 && ProPic.Count > 0)
            {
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
                Dic.Add("商品SKU图构造", string.Join("*M*-*FG2*", HtmlSkuMapStr.ToArray()));
            }

            return Dic;
        }
        public PTTools.Model.GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // Parses the page with Get_ItemInfo and hands the whole dictionary, early-return case
            // included, to the inherited getGoodInfo.
            Dictionary<string, string> Dic = this.Get_ItemInfo(GoodPageStr, Sku0, IsGoodId_Code, IsColor_SkuPic);
            PTTools.Model.GoodInfo model = getGoodInfo(Dic);
            return model;
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            // Lookup by id, login, categories and brands are not supported by this class and
            // throw.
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
