/*
 * Reads a shop's product page into the same string-keyed dictionary shape that hznzcnTools
 * produces, and Get_GoodInfo passes that dictionary to the base class's getGoodInfo. Get_ItemInfo
 * reads, in order, the title, price, main images, detail images, sizes, colours and property
 * names. Each is found by first cutting out a marker block from the HTML and then extracting the
 * items inside it, with list values joined by "*M*-*FG2*". The size and colour lists also feed
 * GetSkuMapStr, whose output fills "商品SKU图构造".
 */
namespace PTTools
{
    using PTTools.Model;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Web;

    public class go22mmTools : K3CommonTools, I_PtTools
    {
        public Dictionary<string, string> Get_Brands(string CategoryID)
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category()
        {
            throw new NotImplementedException();
        }

        public Category_List Get_Category(string cateID)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// A missing title returns early with "商品存在"="0". A missing price only adds "商品价格存在"="0"
        /// and leaves goodPrice empty for GetSkuMapStr. Every later step indexes the first match of
        /// its outer block, so each of those blocks is expected on the page.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            List<string> model = new List<string>();
            List<string> colorList = new List<string>();
            List<string> skuPicList = new List<string>();
            // goodIDTrue stays empty throughout this method and reaches GetSkuMapStr unchanged as
            // its last argument.
            string goodIDTrue = "";
            string goodPrice = "";
            // The title ends at the first "-" after <title>, so "A-Line Dress - Shop" yields "A".
            string begin = "<title>";
            string end = "-";
            List<string> itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            if (itemVs.Count > 0)
            {
                string title = itemVs[0];
                dictionary.Add("商品标题", title);
            }
            else
            {
                dictionary.Add("商品存在", "0");
                return dictionary;
            }
            // The price is taken from the content attribute of the og:product:price meta tag.
            begin = "og:product:price\" content=\"";
            end = "\"";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            if (itemVs.Count > 0)
            {
                goodPrice = itemVs[0];
                dictionary.Add("商品价格", goodPrice);
            }
            else
            {
                dictionary.Add("商品价格存在", "0");
            }
            begin = "small-img-list";
            end = "</div>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            begin = "src=\"";
            end = "\"";
            itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 0, false, false, false, "", "", "_220", "_750");
            string mainImages = "";
            foreach (string image in itemVs)
            {
                if (mainImages != "")
                {
                    mainImages = mainImages + "*M*-*FG2*" + image;
                }
                else
                {
                    mainImages = image;
                }
            }
            dictionary.Add("商品主图", mainImages);
            // Detail images are the data-url attributes between product-details-content and
            // "download-box".
            begin = "product-details-content";
            end = "\"download-box\"";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            begin = "data-url=\"";
            end = "\"";
            itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 0, false, false, false, "", "", "", "");
            string detailImages = "";
            foreach (string detailImage in itemVs)
            {
                if (detailImages != "")
                {
                    detailImages = detailImages + "*M*-*FG2*" + detailImage;
                }
                else
                {
                    detailImages = detailImage;
                }
            }
            dictionary.Add("商品详情图", detailImages);
            begin = "\"properties-box";
            end = "</ul>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            string propertiesHtml = itemVs[0];
            begin = "<li title=\"";
            end = "\"";
            itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 0, false, false, false, "", "", "", "");
            // Sizes are the title attributes of <li> items. When none carries a title, the inner
            // text of each <li> in the same block is used instead.
            if (itemVs.Count == 0)
            {
                begin = "<li>";
                end = "</li>";
                itemVs = BaseTools.str_FindStr(propertiesHtml, begin, end, 0, false, false, false, "", "", "", "");
            }
            // model points to the same list that was just read, and it goes to GetSkuMapStr as the
            // sizes.
            model = itemVs;
            string sizes = "";
            foreach (string size in itemVs)
            {
                if (sizes != "")
                {
                    sizes = sizes + "*M*-*FG2*" + size;
                }
                else
                {
                    sizes = size;
                }
            }
            dictionary.Add("商品尺码", sizes);
            begin = "properties-box-c";
            end = "</ul>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            propertiesHtml = itemVs[0];
            begin = "<li title=\"";
            end = "\"";
            itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 0, false, false, false, "", "", "", "");
            if (itemVs.Count == 0)
            {
                begin = "<li>";
                end = "</li>";
                itemVs = BaseTools.str_FindStr(propertiesHtml, begin, end, 0, false, false, false, "", "", "", "");
            }
            // colorList is read the same way as sizes, from the properties-box-c block, and it
            // goes to GetSkuMapStr as the colours.
            colorList = itemVs;
            string colors = "";
            foreach (string color in itemVs)
            {
                if (colors != "")
                {
                    colors = colors + "*M*-*FG2*" + color;
                }
                else
                {
                    colors = color;
                }
            }
            dictionary.Add("商品颜色", colors);
            begin = "<div class=\"details-item\">";
            end = "</div>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            begin = "<li class=";
            end = "</li>";
            itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 0, false, false, false, "", "", "", "");
            string properties = "";
            // A property name is the text from "\">" up to "<a c" when that marker exists, or else
            // up to the full-width colon. Colons and newlines are removed. Every name, the first
            // included, is preceded by the separator, so the value starts with "*M*-*FG2*".
            foreach (string propertyItem in itemVs)
            {
                begin = "\">";
                end = "<a c";
                List<string> nameParts = BaseTools.str_FindStr(propertyItem, begin, end, 0, false, false, false, "", "", "", "");
                if (nameParts.Count > 0)
                {
                    properties = properties + "*M*-*FG2*" + nameParts[0].Replace("：", "").Replace("\n", "").Trim();
                }
                else
                {
                    begin = "\">";
                    end = "：";
                    List<string> plainParts = BaseTools.str_FindStr(propertyItem, begin, end, 0, false, false, false, "", "", "", "");
                    properties = properties + "*M*-*FG2*" + plainParts[0].Replace("：", "").Replace("\n", "").Trim();
                }
            }
            dictionary.Add("商品属性", properties);
            List<string> skuMapList = new List<string>();
            skuMapList = GetSkuMapStr(model, colorList, skuPicList, goodPrice, goodIDTrue);
            // The mismatch message is written only when sizes, colours and SKU pictures are all
            // non-empty and the colour and picture counts differ. Otherwise the joined
            // GetSkuMapStr output is stored.
            if ((model.Count > 0) && ((colorList.Count > 0) && (skuPicList.Count > 0)))
            {
                if (colorList.Count == skuPicList.Count)
                {
                    dictionary.Add("商品SKU图构造", string.Join("*M*-*FG2*", skuMapList.ToArray()));
                }
                else
                {
                    dictionary.Add("商品SKU图构造", "颜色数与SKU图数量不一致!");
                }
            }
            else
            {
                dictionary.Add("商品SKU图构造", string.Join("*M*-*FG2*", skuMapList.ToArray()));
            }
            return dictionary;
        }

        /// <summary>
        /// Its result depends entirely on how getGoodInfo maps the dictionary keys written by
        /// Get_ItemInfo.
        /// </summary>
        public GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> dictionary = this.Get_ItemInfo(GoodPageStr, Sku0, IsGoodId_Code, IsColor_SkuPic);
            return base.getGoodInfo(dictionary);
        }

        public Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID)
        {
            throw new NotImplementedException();
        }

        public string Login(string uName, string passwd)
        {
            throw new NotImplementedException();
        }
    }
}
