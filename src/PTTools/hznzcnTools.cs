/*
 * Reads a product page from another shop into the same string-keyed dictionary as go22mmTools,
 * using different markers, and Get_GoodInfo converts that dictionary through the base class's
 * getGoodInfo. Each step cuts out a marker block and then extracts items from it, joining list
 * values with "*M*-*FG2*". The present price ends up in goodIDTrue, which GetSkuMapStr receives as
 * its last argument, while the shop price is passed as the price.
 */
namespace PTTools
{
    using PTTools.Model;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.Web;

    /// <summary>
    /// Page scraper for another shop with the same output keys. It differs in its markers, and it
    /// reports a present price (商品现价) and a shop price (商品价格).
    /// </summary>
    public class hznzcnTools : K3CommonTools, I_PtTools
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
        /// A missing title returns early with "商品存在"=0. A missing present price sets "商品现价存在"=0
        /// and parsing continues.
        /// </summary>
        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> dictionary = new Dictionary<string, string>();
            List<string> model = new List<string>();
            List<string> colorList = new List<string>();
            List<string> skuPicList = new List<string>();
            string goodIDTrue = "";
            string discountPrice = "";
            string begin = "<title>";
            // The end marker is a literal suffix followed by </title>, so hyphens inside the
            // product name are kept, unlike the single "-" marker in go22mmTools.
            string end = "-杭州女装网</title>";
            List<string> itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            if (itemVs.Count > 0)
            {
                dictionary.Add("商品标题", itemVs[0]);
            }
            else
            {
                dictionary.Add("商品存在", "0");
                return dictionary;
            }
            // The present price is the first <span> inside the presentPrice block. It is stored
            // under "商品现价" and also kept in goodIDTrue.
            begin = "class=\"presentPrice\"";
            end = "</p>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            if (itemVs.Count > 0)
            {
                begin = "<span>";
                end = "</span>";
                itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 1, false, false, false, "", "", "\"", "");
                goodIDTrue = itemVs[0];
                dictionary.Add("商品现价", goodIDTrue);
            }
            else
            {
                // A missing present price does not stop parsing; the shop price is still read.
                dictionary.Add("商品现价存在", "0");
            }
            // The shop price runs from productShopPrice"> to </label>. If it is missing,
            // "商品折扣价存在"="0" is set and discountPrice stays empty for GetSkuMapStr.
            begin = "productShopPrice\">";
            end = "</label>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            if (itemVs.Count > 0)
            {
                discountPrice = itemVs[0];
                dictionary.Add("商品价格", discountPrice);
            }
            else
            {
                dictionary.Add("商品折扣价存在", "0");
            }
            begin = "<div class=\"smallImg\">";
            end = "</div>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "https:", "http:");
            // Main images are the single-quoted id attribute values inside the smallImg div,
            // joined with no leading separator.
            begin = "id='";
            end = "'";
            itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 0, false, false, false, "", "", "", "");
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
            begin = "detail rrng1_detail";
            end = "detail rrng2_detail";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "https:", "http:");
            // Detail images are the original="..." attribute values found between the two detail
            // markers.
            begin = "original=\"";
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
            begin = ">选择尺码";
            end = ">购买数量";
            // Sizes lie between the "选择尺码" label and "购买数量". Colours, below, lie between "选择颜色"
            // and "选择尺码", which relies on colour appearing before size on the page. A page
            // without either block (or with colour after size) has no sizes or no colours.
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            begin = "text=\"";
            end = "\"";
            // If the size block is absent, the inner search gets "" instead of indexing an empty
            // list.
            itemVs = BaseTools.str_FindStr(itemVs.Count > 0 ? itemVs[0] : "", begin, end, 0, false, false, false, "", "", "", "");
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
            begin = ">选择颜色";
            end = ">选择尺码";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", "", "");
            begin = "text=\"";
            end = "\"";
            // The colour search gets "" in the same way when its block is absent.
            itemVs = BaseTools.str_FindStr(itemVs.Count > 0 ? itemVs[0] : "", begin, end, 0, false, false, false, "", "", "", "");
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
            begin = "<div id='props'>";
            end = "</div>";
            itemVs = BaseTools.str_FindStr(GoodPageStr, begin, end, 1, false, false, false, "", "", " ", "");
            begin = "<span>";
            end = "</span>";
            // Properties are the <span> texts inside the props div. Both full-width and ASCII
            // colons are removed, and the first item has no leading separator.
            itemVs = BaseTools.str_FindStr(itemVs[0], begin, end, 0, false, false, false, "", "", "：", "");
            string properties = "";
            foreach (string property in itemVs)
            {
                if (properties != "")
                {
                    properties = properties + "*M*-*FG2*" + property.Replace("：", "").Replace(":", "");
                }
                else
                {
                    properties = property.Replace("：", "").Replace(":", "");
                }
            }
            dictionary.Add("商品属性", properties);
            List<string> skuMapList = new List<string>();
            // discountPrice, the shop price, is passed as the price, and goodIDTrue carries the
            // present price.
            skuMapList = GetSkuMapStr(model, colorList, skuPicList, discountPrice, goodIDTrue);
            // The mismatch message is used only when sizes, colours and SKU pictures are all
            // non-empty and the colour and picture counts differ.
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
        /// Its result depends entirely on how getGoodInfo maps the keys written by Get_ItemInfo,
        /// including "商品价格" and "商品现价".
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
