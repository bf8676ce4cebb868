/*
 * Routes a product URL to the I_PtTools implementation for its site, fetches the page through that
 * implementation with a site-specific encoding, and hands the HTML to its parser. The parser
 * returns either a field dictionary (Get_ItemInfo) or a GoodInfo (Get_GoodInfo). getPT is the
 * factory both routing methods use, and each instance also keeps a Taobao tool for category
 * lookups. Static fields hold the app settings and three goods lists, which are loaded once and
 * shared by all instances; BindingLogin writes into those settings. FillSKUData turns a delimited
 * SKU string into rows of a DataGridView.
 */
using PTTools.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Web;

namespace PTTools
{
    /// <summary>
    /// 通用的平台工具集
    /// </summary>
    public class PTCommonTools
    {
        /// <summary>
        /// 获取指定的平台采集工具集合类
        /// </summary>
        /// <param name="PtName"></param>
        /// <returns></returns>
        public static I_PtTools getPT(string PtName)
        {
            // Keys are compared case-sensitively ("K3" is upper case, the rest lower case). Each
            // call builds a new tool, and an unknown key returns null.
            switch (PtName)
            {
                case "taobao":
                    return new TaobaoTools();
                case "jd":
                    return new JDTools();
                case "tianmao":
                    return new TianMaoTools();
                case "1688":
                    return new A1688Tools();
                case "mogujie":
                    return new MoGuJieTools();
                case "K3":
                    return new K3Tools();
                case "bao66":
                    return new bao66Tools();
                case "xingfujie":
                    return new xingfujieTools();
                case "go22mm":
                    return new go22mmTools();
                case "sooxie":
                    return new sooxieTools();
                case "mmgg":
                    return new mmggTools();
                case "hznzcn":
                    return new hznzcnTools();
                case "juanpi":
                    return new juanpiTools();
                case "suning":
                    return new suningTools();
                case "wbssfs":
                    return new wbssfsTools();
                case "zhe800":
                    return new zhe800Tools();
                case "3e3e":
                    return new _3e3eTools();
                default:
                    return null;
            }
        }

        /// <summary>
        /// 读取指定商品的信息
        /// </summary>
        /// <param name="GoodUrl"></param>
        /// <param name="IsPtCookie">是否使用平台的Cookie</param>
        /// <param name="Sku0">是否取消款式为0的规格</param>
        /// <param name="IsGoodId_Code">商品编码是否使用ID</param>
        /// <param name="IsColor_SkuPic">商品是否以颜色分图</param>
        /// <returns>商品信息</returns>
        public Dictionary<string, string> Get_ItemInfo(string GoodUrl, int IsPtCookie, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            Dictionary<string, string> shopGoodDic = new Dictionary<string, string>();
            // The URL entry is added before parsing, and parser keys that are already present are
            // skipped below. So this entry always holds the URL as passed in, even when the 1688
            // branch rewrites the address it fetches.
            shopGoodDic.Add("商品网址", GoodUrl);
            I_PtTools pt = null;
            string goodBody = "";
            // Branches are tried in order and the first hit wins. The first six must match a fixed
            // prefix, while the rest only need the domain anywhere in the URL. Taobao, JD and
            // Tmall get the GBK encoding, wbssfs gets GB2312 and the rest get UTF-8. Only the
            // Taobao branch passes true as the fourth OpenUrl argument.
            if (GoodUrl.IndexOf("https://item.taobao.com/item.htm") == 0)
            {
                pt = getPT("taobao");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", true, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://item.jd.com") == 0)
            {
                pt = getPT("jd");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://detail.tmall.com/item.htm") == 0)
            {
                pt = getPT("tianmao");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://detail.1688.com/offer/") == 0)
            {
                pt = getPT("1688");
                // Desktop 1688 offer links are fetched from the m.1688.com host, so both 1688 link
                // forms go through the mobile address.
                GoodUrl = GoodUrl.Replace("detail.1688.com", "m.1688.com");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.IndexOf("http://shop.mogujie.com/") == 0)
            {
                pt = getPT("mogujie");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.IndexOf("https://m.1688.com/offer/") == 0)
            {
                pt = getPT("1688");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("2tong.cn") || GoodUrl.Contains("k3.cn") || GoodUrl.Contains("juyi5.cn"))
            {
                pt = getPT("K3");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));

            }
            else if (GoodUrl.Contains("bao66.cn"))
            {
                pt = getPT("bao66");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("xingfujie.cn"))
            {
                pt = getPT("xingfujie");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("go2.cn") || GoodUrl.Contains("2mm.cn"))
            {
                pt = getPT("go22mm");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("sooxie.com"))
            {
                pt = getPT("sooxie");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("mmgg.com"))
            {
                pt = getPT("mmgg");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("hznzcn.com"))
            {
                pt = getPT("hznzcn");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("juanpi.com"))
            {
                pt = getPT("juanpi");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("suning.com"))
            {
                pt = getPT("suning");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("wbssfs.com"))
            {
                pt = getPT("wbssfs");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gb2312"));
            }
            else if (GoodUrl.Contains("zhe800.com"))
            {
                pt = getPT("zhe800");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("3e3e.cn"))
            {
                pt = getPT("3e3e");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else
            {
                // Unmatched URLs throw here, whereas Get_GoodInfo returns null in the same case.
                throw new Exception("暂时不支持解析指定的页面! url=" + GoodUrl);
            }
            // Parser fields are merged after the URL entry; a parser key that duplicates one
            // already present is dropped rather than making Add throw.
            Dictionary<string, string> d = pt.Get_ItemInfo(goodBody, Sku0, IsGoodId_Code, IsColor_SkuPic);
            foreach (string k in d.Keys)
            {
                if (!shopGoodDic.ContainsKey(k))
                {
                    shopGoodDic.Add(k, d[k]);
                }
            }
            return shopGoodDic;
        }
        /// <summary>
        /// 读取指定商品的信息
        /// </summary>
        /// <param name="GoodUrl"></param>
        /// <param name="Sku0">是否取消款式为0的规格</param>
        /// <param name="IsGoodId_Code">商品编码是否使用ID</param>
        /// <param name="IsColor_SkuPic">商品是否以颜色分图</param>
        /// <returns>商品信息</returns>
        public GoodInfo Get_GoodInfo(string GoodUrl, int IsPtCookie, int Sku0, int IsGoodId_Code, int IsColor_SkuPic)
        {
            // Uses the same routing and encodings as Get_ItemInfo, but an unsupported URL returns
            // null instead of throwing.
            I_PtTools pt = null;
            string goodBody = "";
            if (GoodUrl.IndexOf("https://item.taobao.com/item.htm") == 0)
            {
                pt = getPT("taobao");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", true, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://item.jd.com") == 0)
            {
                pt = getPT("jd");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://detail.tmall.com/item.htm") == 0)
            {
                pt = getPT("tianmao");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gbk"));
            }
            else if (GoodUrl.IndexOf("https://detail.1688.com/offer/") == 0)
            {
                pt = getPT("1688");
                GoodUrl = GoodUrl.Replace("detail.1688.com", "m.1688.com");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.IndexOf("http://shop.mogujie.com/") == 0)
            {
                pt = getPT("mogujie");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.IndexOf("https://m.1688.com/offer/") == 0)
            {
                pt = getPT("1688");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("2tong.cn") || GoodUrl.Contains("k3.cn") || GoodUrl.Contains("juyi5.cn"))
            {
                pt = getPT("K3");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("bao66.cn"))
            {
                pt = getPT("bao66");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("xingfujie.cn"))
            {
                pt = getPT("xingfujie");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("go2.cn") || GoodUrl.Contains("2mm.cn"))
            {
                pt = getPT("go22mm");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("sooxie.com"))
            {
                pt = getPT("sooxie");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("mmgg.com"))
            {
                pt = getPT("mmgg");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("hznzcn.com"))
            {
                pt = getPT("hznzcn");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("juanpi.com"))
            {
                pt = getPT("juanpi");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("suning.com"))
            {
                pt = getPT("suning");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("wbssfs.com"))
            {
                pt = getPT("wbssfs");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("gb2312"));
            }
            else if (GoodUrl.Contains("zhe800.com"))
            {
                pt = getPT("zhe800");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else if (GoodUrl.Contains("3e3e.cn"))
            {
                pt = getPT("3e3e");
                goodBody = pt.OpenUrl(GoodUrl, "Get", "", false, null, Encoding.GetEncoding("utf-8"));
            }
            else
            {
                return null;
            }
            // A null from the parser is returned as it is. Otherwise Url is set to the address
            // actually fetched, which for desktop 1688 links is the rewritten m.1688.com form,
            // unlike the URL entry of the dictionary version.
            GoodInfo goodInfo = pt.Get_GoodInfo(goodBody, Sku0, IsGoodId_Code, IsColor_SkuPic);
            if (goodInfo != null)
            {
                goodInfo.Url = GoodUrl;
            }

            return goodInfo;
        }
        /// <summary>
        /// 绑定平台登录账户
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Pwd"></param>
        /// <returns></returns>
        public bool BindingLogin(string UserName, string Pwd)
        {
            // The name and password are URL-encoded before being stored on the shared settings
            // object and saved with Save. No platform request is made, and the method always
            // returns true.
            ptInfo.BindLoginName = HttpUtility.UrlEncode(UserName);
            ptInfo.BindLonginPwd = HttpUtility.UrlEncode(Pwd);
            ptInfo.Save();

            return true;
        }

        /// <summary>
        /// 读取类目
        /// </summary>
        /// <returns></returns>
        public Category_List LoadCategory()
        {
            // Both overloads delegate to this instance's Taobao tool, so categories come from the
            // Taobao implementation whatever site a good came from.
            return BindingPT.Get_Category();
        }

        /// <summary>
        /// 读取指定类目下的子类目
        /// </summary>
        /// <param name="cateID"></param>
        /// <returns></returns>
        public Category_List LoadCategory(string cateID)
        {
            return BindingPT.Get_Category(cateID);
        }

        /// <summary>
        /// 将SKU数据填入指定的GV中
        /// </summary>
        /// <param name="skuData"></param>
        public bool FillSKUData(DataGridView dgv, string skuData)
        {
            // The record separator is the same "*M*-*FG2*" that the page parsers use to join list
            // values.
            string fg2 = "*M*-*FG2*";
            string fg3 = "*M*-*FG3*";
            // Records are split on "*M*-*FG2*" and fields on "*M*-*FG3*". Empty records are
            // dropped, while an empty field keeps its place, so a SKU without a size still shows
            // its price, stock and code in their columns. Empty skuData leaves only the headers.
            string[] skuList = skuData.Replace("\r", "").Replace("\n", "").Split(new string[] { fg2 }, StringSplitOptions.RemoveEmptyEntries);
            // The grid is rebuilt from scratch: existing columns and rows are cleared and the
            // seven fixed columns are added, so earlier contents are lost even when skuData holds
            // no records.
            dgv.Columns.Clear();
            dgv.Rows.Clear();
            string[] cols = new string[]{
                "SKU图",
                "颜色分类",
                "尺寸规格",
                "价格",
                "备用价格",
                "库存",
                "商家编码"
            };
            foreach (string col in cols)
            {
                dgv.Columns.Add(col, col);
            }
            foreach (string skud in skuList)
            {
                // Fields are read by position: 1 colour, 2 size, 3 image flag, 4 price, 6 stock
                // and 7 code. Fields 0 and 5 are not shown, and a record with fewer than eight
                // fields makes the indexer throw.
                string[] sku_ds = skud.Split(new string[] { fg3 }, StringSplitOptions.None);

                int rIdx = dgv.Rows.Add();
                // An image field of "--" or "0" shows "无" and anything else shows "有". For
                // example, a record with the fields x, Red, L, 0, 99, y, 10, C1 becomes the row 无,
                // Red, L, 99, empty, 10, C1.
                dgv.Rows[rIdx].Cells[0].Value = "--".Equals(sku_ds[3]) || "0".Equals(sku_ds[3]) ? "无" : "有";//图片
                dgv.Rows[rIdx].Cells[1].Value = sku_ds[1];//颜色
                dgv.Rows[rIdx].Cells[2].Value = sku_ds[2];//尺码
                dgv.Rows[rIdx].Cells[3].Value = sku_ds[4];//价格
                dgv.Rows[rIdx].Cells[4].Value = "";//备用价格
                dgv.Rows[rIdx].Cells[5].Value = sku_ds[6];//库存
                dgv.Rows[rIdx].Cells[6].Value = sku_ds[7];//商品编码
            }
            // Always returns true; a malformed record surfaces as an exception instead.
            return true;
        }

        /// <summary>
        /// These are created once, on the class's first use, and shared by every instance and
        /// static caller; BindingLogin updates ptInfo in place.
        /// </summary>
        public static AppInfo ptInfo = AppInfo.Load();
        /// <summary>
        /// NewGoodList uses Load's default source, while the shelf and drop lists name their own
        /// files.
        /// </summary>
        public static GoodInfo_List NewGoodList = GoodInfo_List.Load();
        public static GoodInfo_List ShelfGoodList = GoodInfo_List.Load("PT_ShelfGoodList.ast");
        public static GoodInfo_List DropGoodList = GoodInfo_List.Load("PT_DropGoodList.ast");

        /// <summary>
        /// Each PTCommonTools instance creates its own Taobao tool when it is constructed; only the
        /// LoadCategory overloads use it.
        /// </summary>
        private I_PtTools BindingPT = PTCommonTools.getPT("taobao");

    }
}
