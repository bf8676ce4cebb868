/*
 * Scrapes a product page into a dictionary of Chinese-keyed fields. CommonFind supplies the title
 * and price, then marker pairs locate the main images, detail images, sizes, colours and attribute
 * names, each joined with "*M*-*FG2*". GetSkuMapStr turns the size and colour lists into SKU rows,
 * and Get_GoodInfo passes the finished dictionary to the inherited getGoodInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace PTTools
{
    /// <summary>
    /// 驱动筱谷 PTTools
    /// </summary>
    public class K3Tools : K3CommonTools, I_PtTools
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
            // A page without a title comes back at once holding only 商品存在 = "0". Every later
            // hous[0] needs its marker block to be found, otherwise indexing throws.
            toret = CommonFind(GoodPageStr);
            if (toret.ContainsKey("商品存在"))
                return toret;

            List<string> goodSizeList = new List<string>();
            List<string> goodColorNameList = new List<string>();
            List<string> goodPicList = new List<string>();
            //售价
            string jiage = "";
            //货号
            string huohao = "";

            // jiage stays empty when the page has no price marker, and GetSkuMapStr then writes
            // "0" for both prices.
            if (toret.ContainsKey("商品价格"))
                jiage = toret["商品价格"];
            string hou1 = "tb-selected";
            string hou2 = "下载记录</a>";
            // The region between "tb-selected" and the 下载记录 link is cut out first. Every big="…"
            // value inside it is then one main image.
            List<string> hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);

            hou1 = "big=\"";
            hou2 = "\"";
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0);

            string tempStr = "";
            // Images a and b give "a*M*-*FG2*b"; no images give "".
            foreach (string h in hous)
            {
                if (tempStr != "")
                    tempStr = tempStr + "*M*-*FG2*" + h;
                else
                    tempStr = h;
            }
            toret.Add("商品主图", tempStr);

            hou1 = "id=\"productmemo\"";
            hou2 = "id=\"downl";
            // Detail images are searched only inside the block from id="productmemo" up to the
            // next id="downl….
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);

            hou1 = "http://img.";
            hou2 = "_750x750.jpg";
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0, false, false, false, "http://img.", "_750x750.jpg");

            string tempStr1 = "";
            foreach (string h in hous)
            {
                if (tempStr1 != "")
                    tempStr1 = tempStr1 + "*M*-*FG2*" + h;
                else
                    tempStr1 = h;
            }
            toret.Add("商品详情图", tempStr1);


            hou1 = "<p class=\"bot b_size\">";
            hou2 = "</p>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);

            string tempStrgoodSize = "";
            // The size text loses its 尺码： label and line breaks and is split on ';', so "S;M"
            // gives [S, M]. Split always returns at least one element, so empty text gives [""]
            // and the list is never empty.
            goodSizeList = hous[0].Replace("尺码：", "").Replace("\n", "").Trim().Split(';').ToList();
            if (goodSizeList.Count > 0)
            {
                for (int i = 0; i < goodSizeList.Count; i++)
                {
                    if (tempStrgoodSize != "")
                        tempStrgoodSize = tempStrgoodSize + "*M*-*FG2*" + goodSizeList[i];
                    else
                        tempStrgoodSize = goodSizeList[i];
                }
            }
            toret.Add("商品尺码", tempStrgoodSize);

            hou1 = "<p class=\"bot\">颜色";
            hou2 = "</p>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);

            hou1 = ">";
            hou2 = "</span>";
            // Only the first ">…</span>" piece in the colour paragraph is used. Split on ';', it
            // gives the colour list, which like the sizes always has at least one entry.
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0);

            string tempStrgoodColor = "";
            goodColorNameList = hous[0].Replace("\n", "").Trim().Split(';').ToList();
            if (goodColorNameList.Count > 0)
            {
                for (int i = 0; i < goodColorNameList.Count; i++)
                {
                    if (tempStrgoodColor != "")
                        tempStrgoodColor = tempStrgoodColor + "*M*-*FG2*" + goodColorNameList[i];
                    else
                        tempStrgoodColor = goodColorNameList[i];
                }
            }
            toret.Add("商品颜色", tempStrgoodColor);


            hou1 = "\"propshowbox";
            hou2 = "id=\"downl";
            // Attribute names come from the title="…:" pairs inside the propshowbox region.
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2, 0);

            hou1 = "title=\"";
            hou2 = ":";
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0, false, false, false, "", "", "点击搜索：");

            string tempStrgoodAtt = "";
            foreach (string h in hous)
            {
                if (tempStrgoodAtt != "")
                    tempStrgoodAtt = tempStrgoodAtt + "*M*-*FG2*" + h;
                else
                    tempStrgoodAtt = h;
            }
            toret.Add("商品属性", tempStrgoodAtt);


            List<string> skuMapStr = new List<string>();
            // goodPicList is never filled here, so each row carries "0" as its image and the check
            // below takes its else branch. The empty tempXj is filled from jiage, so both price
            // fields match.
            skuMapStr = GetSkuMapStr(goodSizeList, goodColorNameList, goodPicList, "", jiage);


            // With sizes, colours and images all present, the rows are stored only if there is one
            // image per colour. Otherwise the 颜色数与SKU图数量不一致 message is stored instead. The key is
            // added exactly once either way.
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
