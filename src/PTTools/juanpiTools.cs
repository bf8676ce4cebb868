/*
 * Scrapes a product page. The title, price, main images, detail images and attribute names come
 * from the page HTML. Sizes, colours and per-colour images come from a second response fetched
 * with the product's data-gid. Each field is stored as a "*M*-*FG2*"-joined string under a Chinese
 * key, and the three lists then feed GetSkuMapStr.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace PTTools
{
    /// <summary>
    /// 社交电商 PTTools
    /// </summary>
    public class juanpiTools : K3CommonTools, I_PtTools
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
            // The <h1> text, with line breaks removed and trimmed, is the title. Without it only
            // 商品存在 = "0" is returned.
            if (hous.Count > 0)
                toret.Add("商品标题", hous[0].Replace("\n", "").Trim());
            else
            {
                toret.Add("商品存在", "0");
                return toret;
            }

            hou1 = "\"js-cprice\">";
            hou2 = "</span>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);
            // A missing price is recorded as 商品价格存在 = "0" and leaves jiage empty, so the SKU rows
            // get "0" for both prices.
            if (hous.Count > 0)
            {
                jiage = hous[0];
                toret.Add("商品价格", jiage);
            }
            else
                toret.Add("商品价格存在", "0");


            hou1 = "<li class=\"cur\">";
            hou2 = "</ul>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2, 1, false, false, false, "", "", "https:", "http:");

            hou1 = "src=\"";
            hou2 = "_800x800.jpg";
            // Each main image is a src value ending in _800x800.jpg inside the block that starts
            // at the current thumbnail item.
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0, false, false, false, "", "_800x800.jpg");

            string tempStr = "";
            foreach (string h in hous)
            {
                if (tempStr != "") tempStr = tempStr + "*M*-*FG2*" + h;
                else tempStr = h;
            }
            toret.Add("商品主图", tempStr);



            hou1 = "整体款式</span>";
            hou2 = ">参数规格";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2, 1, false, false, false, "", "", "https:", "http:");

            hou1 = "goods_desc_img lazy\" d-src=\"";
            hou2 = ".jpg";
            // Detail images sit between the 整体款式 and 参数规格 headings, each in a lazy-loaded d-src
            // attribute ending in .jpg.
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0, false, false, false, "", ".jpg");


            string tempStr1 = "";
            foreach (string h in hous)
            {
                if (tempStr1 != "") tempStr1 = tempStr1 + "*M*-*FG2*" + h;
                else tempStr1 = h;
            }
            toret.Add("商品详情图", tempStr1);


            string gid = "";
            hou1 = "data-gid=\"";
            hou2 = "\"";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2);
            // The page must carry data-gid, or hous[0] throws.
            gid = hous[0];
            string s_url = "http://m.juanpi.com/shop/getSku?gid=" + gid;
            // The data-gid value is appended to the SKU endpoint, and the response is fetched with
            // GET and decoded as gb2312. The size, colour and image lists below are parsed from
            // this response, not from the page.
            string ceshi = OpenUrl(s_url, "Get", "", false, null, Encoding.GetEncoding("gb2312"));

            hou1 = "\"ss_av_fvalue\":\"";
            hou2 = "\"";
            // Sizes are the distinct ss_av_fvalue values in first-appearance order, kept as found
            // without unescaping.
            hous = DelRepeatData(BaseTools.str_FindStr(ceshi, hou1, hou2, 0));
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



            hou1 = "\"ss_av_zvalue\":\"";
            hou2 = "\"";
            // Duplicates are removed from the raw escaped strings, before decoding.
            hous = DelRepeatData(BaseTools.str_FindStr(ceshi, hou1, hou2, 0));
            // The colours are decoded with Unicode2String for both 商品颜色 and the SKU rows.
            string tempStrgoodColor = "";
            foreach (string hh in hous)
            {
                string h = Unicode2String(hh);
                goodColorNameList.Add(h);
                if (tempStrgoodColor != "")
                    tempStrgoodColor = tempStrgoodColor + "*M*-*FG2*" + h;
                else
                    tempStrgoodColor = h;
            }
            toret.Add("商品颜色", tempStrgoodColor);


            hou1 = "\"ss_av_zpic\":\"";
            hou2 = "\"";
            hous = DelRepeatData(BaseTools.str_FindStr(ceshi, hou1, hou2, 0));
            string tempStrgoodColorPic = "";
            foreach (string h in hous)
            {
                // Each image value is unescaped and stripped of backslashes, so an escaped
                // "https:\/\/…" becomes a plain URL. The first https link ending in _800x800.jpg
                // is kept; a value without one makes str1[0] throw.
                string str = Unicode2String(h).Replace("\\", "");
                hou1 = "https://";
                hou2 = "_800x800.jpg";
                List<string> str1 = DelRepeatData(BaseTools.str_FindStr(str, hou1, hou2, 0, false, false, false, "https://", "_800x800.jpg"));
                // goodPicList gets one entry per distinct ss_av_zpic value, switched from https to
                // http. GetSkuMapStr pairs images with colours by position, so colour i gets image
                // i only if the response lists both in the same order.
                goodPicList.Add(str1[0].Replace("https://", "http://"));
                if (tempStrgoodColorPic != "")
                    tempStrgoodColorPic = tempStrgoodColorPic + "*M*-*FG2*" + str1[0].Replace("https://", "http://");
                else
                    tempStrgoodColorPic = str1[0].Replace("https://", "http://");
            }
            toret.Add("商品SKU图", tempStrgoodColorPic);


            hou1 = ">参数规格</span>";
            hou2 = "</table>";
            hous = BaseTools.str_FindStr(GoodPageStr, hou1, hou2, 1, false, false, false, "", "", " ");

            hou1 = "<td";
            hou2 = "</td>";
            // Attributes come from each <td> cell of the 参数规格 table.
            hous = BaseTools.str_FindStr(hous[0], hou1, hou2, 0, false, false, false, "", "", " ");


            string tempStrgoodAtt = "";
            foreach (string h in hous)
            {
                hou1 = "\">";
                hou2 = "：";
                // The name is the first piece between "\">" and the full-width colon. A cell
                // without that pair makes hhh[0] throw.
                List<string> hhh = BaseTools.str_FindStr(h, hou1, hou2, 0);
                if (tempStrgoodAtt != "")
                    tempStrgoodAtt = tempStrgoodAtt + "*M*-*FG2*" + hhh[0];
                else
                    tempStrgoodAtt = hhh[0];
            }
            toret.Add("商品属性", tempStrgoodAtt);


            List<string> skuMapStr = new List<string>();
            // huohao is still empty, so tempXj is filled from jiage and both price fields of every
            // row match.
            skuMapStr = GetSkuMapStr(goodSizeList, goodColorNameList, goodPicList, huohao, jiage);


            // For example, three colours with only two distinct images store the 颜色数与SKU图数量不一致
            // message in place of the rows.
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
