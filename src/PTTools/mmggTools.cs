/*
 * Scrapes a product page entirely from its HTML. Marker pairs give the title, the price after ￥,
 * the main and detail images, sizes, colours and attribute names, each stored as a
 * "*M*-*FG2*"-joined string under a Chinese key. The size and colour lists feed GetSkuMapStr for
 * the SKU rows, and Get_GoodInfo passes the dictionary to the inherited getGoodInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PTTools
{
    /// <summary>
    /// 美美购 PTTools
    /// </summary>
    public class mmggTools : K3CommonTools, I_PtTools
    {
        /// <summary>
        /// 将商品信息转成字典
        /// </summary>
        /// <param name="GoodPageStr"></param>
        /// <param name="Sku0">0-不需要SKU  1-需要颜色SKU  2-需要尺寸SKU</param>
        /// <param name="IsGoodId_Code">0-返回商品编码  1-返回货号</param>
        /// <param name="IsColor_SkuPic">0-直接取颜色图为SKU图  1-用颜色SKU图作为SKU图</param>
        /// <returns></returns>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> toret = new Dictionary<string, string>();
            List<string> goodSizeList = new List<string>();
            List<string> goodColorNameList = new List<string>();
            List<string> goodPicList = new List<string>();
            //售价
            string jiage = "";
            //货号
            string huohao = "";

            string hou1 = "<h1>";
            string hou2 = "</h1>";
            List<string> hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);
            // The first <h1> text, kept untrimmed, is the title. Without one only 商品存在 = "0" is
            // returned.
            if (hous.Count > 0)
                toret.Add("商品标题", hous[0]);
            else
            {
                toret.Add("商品存在", "0");
                return toret;
            }

            hou1 = ">￥";
            hou2 = "</div>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);
            // The price is the text after ">￥". Without it 商品价格存在 = "0" is set, and the SKU rows
            // use "0" for both prices.
            if (hous.Count > 0)
            {
                jiage = hous[0];
                toret.Add("商品价格", jiage);
            }
            else
                toret.Add("商品价格存在", "0");


            hou1 = "class=\"box_input_img\"";
            hou2 = "</ul>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2, 1, false, false, false, "", "", "https:", "http:");
            hou1 = "src=\"";
            hou2 = "\"";
            // Main images are the src values inside the box_input_img list.
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0);

            string tempStr = "";
            foreach (string h in hous)
            {
                if (tempStr != "")
                    tempStr = tempStr + "*M*-*FG2*" + h;
                else
                    tempStr = h;
            }
            toret.Add("商品主图", tempStr);


            hou1 = "\"prdouct_info prdouct_select";
            hou2 = "down_info down_select";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2, 1, false, false, false, "", "", "https:", "http:");

            hou1 = "data-url=\"";
            hou2 = "\"";
            // Detail images are the data-url values between the product info block and the
            // down_info block.
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0);

            string tempStr1 = "";
            foreach (string h in hous)
            {
                if (tempStr1 != "")
                    tempStr1 = tempStr1 + "*M*-*FG2*" + h;
                else
                    tempStr1 = h;
            }
            toret.Add("商品详情图", tempStr1);

            hou1 = "尺码：</div>";
            hou2 = "</div>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);
            hou1 = "<span>";
            hou2 = "</span>";
            // Sizes are the <span> texts after the 尺码： label up to the next </div>. This list can
            // be empty, and then GetSkuMapStr makes one row per colour with size "0".
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0);
            goodSizeList = hous;
            string tempStrgoodSize = "";
            foreach (string h in hous)
            {
                if (tempStrgoodSize != "")
                    tempStrgoodSize = tempStrgoodSize + "*M*-*FG2*" + h;
                else
                    tempStrgoodSize = h;
            }
            toret.Add("商品尺码", tempStrgoodSize);

            hou1 = "颜色分类：</div>";
            hou2 = "</div>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);
            hou1 = "<span>";
            hou2 = "</span>";
            // Colours are the <span> texts after 颜色分类：. With no colours, the SKU list and so the
            // stored rows are empty.
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0);
            goodColorNameList = hous;
            string tempStrgoodColor = "";
            foreach (string h in hous)
            {
                if (tempStrgoodColor != "")
                    tempStrgoodColor = tempStrgoodColor + "*M*-*FG2*" + h;
                else
                    tempStrgoodColor = h;
            }
            toret.Add("商品颜色", tempStrgoodColor);


            hou1 = "\"propsul";
            hou2 = "</div>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2, 1, false, false, false, "","", " ");
            hou1 = "<li>";
            hou2 = "</li>";
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0);
            string tempStrgoodAtt = "";
            foreach (string h in hous)
            {
                string[] hhh = null;
                // Each <li> reads "name：value" or "name:value", and the ASCII split runs last, so
                // it wins when both colons occur. An item with neither colon leaves hhh null, and
                // hhh[0] throws. For example, "材质：棉" yields "材质".
                if (h.Contains("："))
                {
                    hhh = h.Split('：');
                }
                if (h.Contains(":"))
                {
                    hhh = h.Split(':');
                }
                if (tempStrgoodAtt != "")
                    tempStrgoodAtt = tempStrgoodAtt + "*M*-*FG2*" + hhh[0].Trim();
                else
                    tempStrgoodAtt = hhh[0].Trim();
            }
            toret.Add("商品属性", tempStrgoodAtt);


            List<string> skuMapStr = new List<string>();
            // goodPicList stays empty, so the rows use "0" for the image and the else branch below
            // stores them. The empty tempXj is filled from jiage.
            skuMapStr = GetSkuMapStr(goodSizeList, goodColorNameList, goodPicList, huohao, jiage);


            if (goodSizeList.Count > 0 && goodColorNameList.Count > 0 && goodPicList.Count > 0)
            {
                if (goodColorNameList.Count == goodPicList.Count)
                {
                    toret.Add("商品SKU图构造", string.Join("*M*-*FG2*", skuMapStr.ToArray()));
                }
                else
                {
                    toret.Add("商品SKU图构造", "颜色数与SKU图数量不一致!");
                }
            }
            else
            {
                toret.Add("商品SKU图构造", string.Join("*M*-*FG2*", skuMapStr.ToArray()));
            }
            return toret;
        }

        /// <summary>
        /// 将商品信息转成实体类
        /// </summary>
        /// <returns></returns>
        public PTTools.Model.GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // A title-less page reaches getGoodInfo with only the 商品存在 key.
            Dictionary<string, string> jsonResultDict = Get_ItemInfo(GoodPageStr, Sku0, IsGoodId_Code, IsColor_SkuPic);

            PTTools.Model.GoodInfo model = getGoodInfo(jsonResultDict);
            return model;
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
