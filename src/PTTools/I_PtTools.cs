/*
 * Declares what a page tool must provide: logging in, requesting URLs with optional cookies,
 * headers and encoding, parsing item details from page text, downloading pictures, and listing
 * categories and brands.
 */
using PTTools.Model;
using System.Collections.Generic;
using System.Text;
namespace PTTools
{
    public interface I_PtTools
    {
        string Login(string uName, string passwd);
        string OpenUrl(string url, string Method, string postData, bool useCookie, Dictionary<string, string> Heards, Encoding encodeing);
        /// <summary>
        /// Takes the same inputs as Get_GoodInfo but returns a string dictionary instead of a
        /// GoodInfo.
        /// </summary>
        Dictionary<string, string> Get_ItemInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic);
        GoodInfo Get_GoodInfo(string GoodPageStr, int Sku0, int IsGoodId_Code, int IsColor_SkuPic);
        Dictionary<string, string> Get_ItemInfoByGoodID(string GoodID);
        bool DownloadPicture(string PicPath, string SavePath);
        Category_List Get_Category();
        Category_List Get_Category(string cateID);
        Dictionary<string, string> Get_Brands(string CategoryID);
    }
}
