/*
 * Implements I_PtTools for a site whose pages are read only through the inherited CommonFind.
 * Get_ItemInfo returns that key/value map, and Get_GoodInfo hands it to the inherited getGoodInfo.
 * Every other member throws NotImplementedException, so only the two page-parsing methods are
 * usable. The wbssfs and zhe800 subclasses add nothing and behave the same way.
 */
namespace PTTools
{
    using PTTools.Model;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Page scraper for xingfujie (and, through it, wbssfs and zhe800): the title and price come
    /// from the page's meta tags (CommonFind).
    /// </summary>
    public class xingfujieTools : K3CommonTools, I_PtTools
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

        public Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            return CommonFind(GoodPageStr);
        }

        public GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // The three flags are accepted but never reach CommonFind, so they have no effect for
            // this site.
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
