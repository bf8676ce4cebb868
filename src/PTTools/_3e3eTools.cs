/*
 * Parses the HTML of one product page into a dictionary of named fields: title, price, main and
 * detail images, sizes, colours, attributes and a SKU map. Each field is found in two steps with
 * BaseTools.str_FindStr: first an outer block of the page, then every inner match within it.
 * List-valued fields are joined with "*M*-*FG2*". Sizes, colours and the price are then passed to
 * GetSkuMapStr from the K3CommonTools base to build the SKU entries.
 */
using PTTools.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace PTTools
{
    public class _3e3eTools : K3CommonTools, I_PtTools
    {
        /// <summary>
        /// This is an explicit interface member, so it is reached only through an I_PtTools
        /// reference, such as the one PTCommonTools routes to.
        /// </summary>
        Dictionary<string, string> I_PtTools.Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> shopGoodDic = new Dictionary<string, string>();
            List<string> SizeList = new List<string>();
            List<string> ColorList = new List<string>();
            List<string> SkuColorImg_Str = new List<string>();

            string goodPrice = "";
            string colorImgBusiStr = "";

            // The title is the text between "<title>" and the site's fixed title suffix. When that
            // suffix is absent, the result holds only "商品存在" = "0" and nothing else is parsed.
            string start = "<title>";
            string end = "-童装批发采购_生意网</title>";
            List<string> temp = BaseTools.str_FindStr(GoodPageStr, start, end, 1, false, false, false, "", "", "", "");
            if (temp.Count > 0)
            {
                //商品名
                shopGoodDic.Add("商品标题", temp[0]);
            }
            else
            {
                shopGoodDic.Add("商品存在", "0");
                return shopGoodDic;
            }
            // Reads the price tag up to its closing '>', then the first quoted content value
            // inside it. When either step finds nothing, "商品价格存在" = "0" is stored and goodPrice
            // stays empty for the SKU map.
            start = "og:product:price";
            end = ">";
            // A page without the price block reaches the price-missing branch. Each temp[0]
            // further below expects its outer block to be found.
            temp = BaseTools.str_FindStr(GoodPageStr, start, end, 1, false, false, false, "", "", "", "");
            start = "content=\"";
            end = "\"";
            temp = BaseTools.str_FindStr(temp.Count > 0 ? temp[0] : "", start, end, 0, false, false, false, "", "", "", "");
            if (temp.Count > 0)
            {
                goodPrice = temp[0];
                shopGoodDic.Add("商品价格", goodPrice);
            }
            else
            {
                shopGoodDic.Add("商品价格存在", "0");
            }

            start = "<ul class=\"small-img-list";
            end = "</ul>";
            // Every "_220" in the image list block becomes "_750" before the src values are taken,
            // so the main image URLs point at the "_750" variants.
            temp = BaseTools.str_FindStr(GoodPageStr, start, end, 1, false, false, false, "", "", "_220", "_750");
            start = "src=\"";
            end = "\"";
            temp = BaseTools.str_FindStr(temp[0], start, end, 0, false, false, false, "", "", "", "");
            string picMain = "";
            foreach (string t in temp)
            {
                if (picMain != "")
                {
                    picMain = picMain + "*M*-*FG2*" + t;
                }
                else
                {
                    picMain = t;
                }
            }
            shopGoodDic.Add("商品主图", picMain);
            //详情图
            start = "<div class=\"product-details-content\">";
            end = "</div>";
            // "https:" is replaced with "http:" across the detail block, so every detail image URL
            // comes out with "http:".
            temp = BaseTools.str_FindStr(GoodPageStr, start, end, 1, false, false, false, "", "", "https:", "http:");
            start = "src=\"";
            end = "\"";
            temp = BaseTools.str_FindStr(temp[0], start, end, 0, false, false, false, "", "", "", "");
            string descImg = "";
            foreach (string t in temp)
            {
                if (descImg != "")
                {
                    descImg = descImg + "*M*-*FG2*" + t;
                }
                else
                {
                    descImg = t;
                }
            }
            shopGoodDic.Add("商品详情图", descImg);

            // Sizes are the <li> texts of the first list after the 身高 label, and colours below are
            // read from the 颜色 label the same way. SizeList and ColorList keep these lists for the
            // SKU map untrimmed.
            start = "<span>身高</span>";
            end = "</ul>";
            temp = BaseTools.str_FindStr(GoodPageStr, start, end, 1, false, false, false, "", "", "", "");
            start = "<li>";
            end = "</li>";
            temp = BaseTools.str_FindStr(temp[0], start, end, 0, false, false, false, "", "", "", "");
            SizeList = temp;
            string SizeStr = "";
            foreach (string t in temp)
            {
                if (SizeStr != "")
                {
                    SizeStr = SizeStr + "*M*-*FG2*" + t;
                }
                else
                {
                    SizeStr = t;
                }
            }
            shopGoodDic.Add("商品尺码", SizeStr);

            start = "<span>颜色</span>";
            end = "</ul>";
            temp = BaseTools.str_FindStr(GoodPageStr, start, end, 1, false, false, false, "", "", "", "");
            start = "<li>";
            end = "</li>";
            temp = BaseTools.str_FindStr(temp[0], start, end, 0, false, false, false, "", "", "", "");
            ColorList = temp;
            string ColorStr = "";
            foreach (string t in temp)
            {
                if (ColorStr != "")
                {
                    ColorStr = ColorStr + "*M*-*FG2*" + t;
                }
                else
                {
                    ColorStr = t;
                }
            }
            shopGoodDic.Add("商品颜色", ColorStr);

            start = "<div class=\"details-item\">";
            end = "</div>";
            // All spaces are removed from the attribute block before the title values are read,
            // and each value is trimmed again as it is joined.
            temp = BaseTools.str_FindStr(GoodPageStr, start, end, 1, false, false, false, "", "", " ", "");
            start = "title=\"";
            end = "\"";
            temp = BaseTools.str_FindStr(temp[0], start, end, 0, false, false, false, "", "", "", "");
            string GoodArr = "";
            foreach (string t in temp)
            {
                if (GoodArr != "")
                {
                    GoodArr = GoodArr + "*M*-*FG2*" + t.Trim();
                }
                else
                {
                    GoodArr = t.Trim();
                }
            }
            shopGoodDic.Add("商品属性", GoodArr);
            List<string> skuMapStr = new List<string>();
            skuMapStr = GetSkuMapStr(SizeList, ColorList, SkuColorImg_Str, colorImgBusiStr, goodPrice);

            // When sizes, colours and colour images are all present, a colour count that differs
            // from the image count stores a message in place of the SKU map. In every other case
            // the map entries are joined with "*M*-*FG2*".
            if (SizeList.Count > 0 && ColorList.Count > 0 && SkuColorImg_Str.Count > 0)
            {
                if (ColorList.Count == SkuColorImg_Str.Count)
                {
                    shopGoodDic.Add("商品SKU图构造", string.Join("*M*-*FG2*", skuMapStr.ToArray()));
                }
                else
                {
                    shopGoodDic.Add("商品SKU图构造", "颜色数与SKU图数量不一致!");
                }
            }
            else
            {
                shopGoodDic.Add("商品SKU图构造", string.Join("*M*-*FG2*", skuMapStr.ToArray()));
            }
            return shopGoodDic;
        }

        public GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            return null;
        }

        Dictionary<string, string> I_PtTools.Get_ItemInfoByGoodID(string GoodID)
        {
            return null;
        }

        public Category_List Get_Category()
        {
            return null;
        }

        public Category_List Get_Category(string cateID)
        {
            return null;
        }

        public string Login(string uName, string passwd)
        {
            return null;
        }

        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            return null;
        }
    }
}
