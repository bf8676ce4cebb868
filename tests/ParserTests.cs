/*
 * Checks each site parser returned by PTCommonTools.getPT in two forms: the flat string dictionary
 * from Get_ItemInfo and the GoodInfo from Get_GoodInfo. It also checks that goods, users and app
 * settings survive a save and load through their .ast files. Most pages are small inline HTML
 * snippets holding just the markup each parser looks for; the K3 page is read from data/k3.html
 * beside the test assembly. Check compares a whole GoodInfo in one call by flattening its
 * properties and SKUs into strings, so the order of every expected list matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using PTTools;
using PTTools.Model;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Joining the "All" collection makes the shared Fixture run first, creating the database and
    /// starting the log writers. Under xUnit, tests in one collection never run in parallel, so the
    /// files and static state they touch are not shared with a concurrent test.
    /// </summary>
    [Collection("All")]
    public class ParserTests : TestBase
    {
        /// <summary>
        /// FG2 separates several values held in one Get_ItemInfo entry. For example, two colours
        /// come back as "黑色" + FG2 + "白色". TaobaoTests reuses these members through using static.
        /// </summary>
        internal const string FG2 = "*M*-*FG2*", FG3 = "*M*-*FG3*";
        /// <summary>
        /// TaobaoTests passes this encoding to FakeProxy when it serves its category and login
        /// replies.
        /// </summary>
        public static readonly Encoding Gbk = Encoding.GetEncoding("gbk");

        /// <summary>Checks a GoodInfo; props are "name=value", skus "colour/size/price".</summary>
        internal static void Check(GoodInfo g, string title, decimal price, string[] main, string[] details, string[] colors, string[] sizes, string[] props, string[] skus, string colorKey = "商品颜色", string sizeKey = "商品尺码")
        {
            Assert.Equal(title, g.Title);
            Assert.Equal(price, g.Price);
            Assert.Equal(main, g.MainImagePath);
            Assert.Equal(details, g.DetailsImagePath);
            // Colours and sizes are the keys of the Specification entry under colorKey and
            // sizeKey. A good without that entry compares equal to an empty list, so pages without
            // selectors can pass L().
            Assert.Equal(colors, g.Specification.ContainsKey(colorKey) ? g.Specification[colorKey].Keys.ToArray() : new string[0]);
            Assert.Equal(sizes, g.Specification.ContainsKey(sizeKey) ? g.Specification[sizeKey].Keys.ToArray() : new string[0]);
            // Every expected property in these tests has the form "name=" with nothing after it.
            // That holds even where the page shows a value, such as mmgg's 面料：棉, so the check only
            // pins down which property names were found, in order.
            Assert.Equal(props, g.PropertyDic.Select(kv => kv.Key + "=" + kv.Value).ToArray());
            // A SKU missing a colour or size shows an empty slot. The price is printed with the
            // decimal's own scale, so 59.00m gives "59.00" while 88m gives "88". The expected
            // strings must match the scale the parser produced.
            Assert.Equal(skus, g.SkuMap.Values.Select(s => (s.Specification.ContainsKey(colorKey) ? s.Specification[colorKey] : "") + "/" + (s.Specification.ContainsKey(sizeKey) ? s.Specification[sizeKey] : "") + "/" + s.Price).ToArray());
        }

        /// <summary>
        /// Wraps its arguments into an array so expected lists read inline; L() gives an empty
        /// array.
        /// </summary>
        internal static string[] L(params string[] s) { return s; }

        /// <summary>
        /// The page is read once, when the class is first used. A missing file makes the type
        /// initializer throw, which fails every test in the class, not just the K3 one.
        /// </summary>
        public static readonly string K3Page = System.IO.File.ReadAllText(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "k3.html"));

        [Fact]
        public void K3PageParses()
        {
            // The trailing 1, 1, 1 arguments are passed the same way throughout this file.
            var pt = PTCommonTools.getPT("K3");
            var d = pt.Get_ItemInfo(K3Page, 1, 1, 1);
            Assert.Equal("K3连衣裙", d["商品标题"]);
            Assert.Equal("http://img.k3.cn/d1_750x750.jpg", d["商品详情图"]);
            Check(pt.Get_GoodInfo(K3Page, 1, 1, 1), "K3连衣裙", 59.00m, L("http://img.k3.cn/a1.jpg", "http://img.k3.cn/a2.jpg"), L("http://img.k3.cn/d1_750x750.jpg"),
                L("红色", "蓝色"), L("S", "M"), L("面料="), L("红色/S/59.00", "红色/M/59.00", "蓝色/S/59.00", "蓝色/M/59.00"));
            // A page with none of the expected markup is reported through "商品存在" = "0", not by
            // throwing.
            Assert.Equal("0", pt.Get_ItemInfo("<html></html>", 1, 1, 1)["商品存在"]);
        }

        [Fact]
        public void Bao66PageParses()
        {
            // Title and price come from og meta tags, and main images from data-big attributes
            // inside img_slide. Details come from productmemo, colours from the 颜色分类 paragraph
            // split on ';', and properties from the li title in propsul.
            string page = @"<meta property=""og:title"" content=""真皮包""/><meta property=""og:product:price"" content=""88""/>
<div class=""img_slide""><img data-big=""http://img.bao66.cn/m1.jpg""/><img data-big=""http://img.bao66.cn/m2.jpg""/><div class=""x""></div>
<div id=""productmemo""><img src=""http://img.bao66.cn/d1_750x750.jpg""/>下载列表</div>
<p>颜色分类：黑色;白色</p>
<ul id=""propsul""><li title=""点击搜索：材质:牛皮"">材质</li></ul></div>";
            var pt = PTCommonTools.getPT("bao66");
            // The two colours, split on ';' in the page, are rejoined with FG2 in the dictionary.
            Assert.Equal("黑色" + FG2 + "白色", pt.Get_ItemInfo(page, 1, 1, 1)["商品颜色"]);
            // The page has no sizes, yet each SKU's size slot reads "0" rather than being empty,
            // and the price keeps the page's "88" without decimals.
            Check(pt.Get_GoodInfo(page, 1, 1, 1), "真皮包", 88m, L("http://img.bao66.cn/m1.jpg", "http://img.bao66.cn/m2.jpg"), L("http://img.bao66.cn/d1_750x750.jpg"),
                L("黑色", "白色"), L(), L("材质="), L("黑色/0/88", "白色/0/88"));
        }

        [Fact]
        public void MmggPageParses()
        {
            // The price is the text after ￥ in div.p, and the detail image comes from data-url
            // inside the product info block. Sizes and colours are the spans following their label
            // divs.
            string page = @"<h1>MM裙</h1><div class=""p"">￥45.5</div>
<ul class=""box_input_img""><li><img src=""https://img.mmgg.com/m1.jpg""/></li></ul>
<div class=""prdouct_info prdouct_select""><img data-url=""http://img.mmgg.com/d1.jpg""/></div><div class=""down_info down_select""></div>
<div>尺码：</div><div><span>S</span><span>M</span></div>
<div>颜色分类：</div><div><span>黑色</span></div>
<ul class=""propsul""><li>面料：棉</li><li>风格: 通勤</li></ul></div>";
            var pt = PTCommonTools.getPT("mmgg");
            Check(pt.Get_GoodInfo(page, 1, 1, 1), "MM裙", 45.5m, L("http://img.mmgg.com/m1.jpg"), L("http://img.mmgg.com/d1.jpg"),
                L("黑色"), L("S", "M"), L("面料=", "风格="), L("黑色/S/45.5", "黑色/M/45.5"));
            // With the price text removed, the dictionary flags only "商品价格存在" = "0" and has no
            // "商品存在" key. A page with a missing price is therefore told apart from a page with a
            // missing good, which the next assertion shows.
            var d = pt.Get_ItemInfo(page.Replace("￥45.5", ""), 1, 1, 1);
            Assert.Equal("0", d["商品价格存在"]);
            Assert.False(d.ContainsKey("商品存在"));
            Assert.Equal("0", pt.Get_ItemInfo("<p></p>", 1, 1, 1)["商品存在"]);
        }

        [Fact]
        public void Go22mmPageParses()
        {
            // The title is the <title> text before "-". The main image's a_220 suffix is expected
            // back as a_750, so the parser rewrites the thumbnail size. Sizes come from li title
            // attributes and colours from properties-box-c.
            string page = @"<title>GO女鞋-go2</title><meta property=""og:product:price"" content=""120""/>
<div class=""small-img-list""><img src=""http://img.go2.cn/a_220.jpg""/></div>
<div class=""product-details-content""><img data-url=""http://img.go2.cn/d1.jpg""/></div><div class=""download-box""></div>
<ul class=""properties-box""><li title=""36""></li><li title=""37""></li></ul>
<ul class=""properties-box-c""><li>黑色</li></ul>
<div class=""details-item""><ul><li class=""a"">鞋面材质：<a class=""x"">牛皮</a></li><li class=""b"">跟高：低跟</li></ul></div>";
            Check(PTCommonTools.getPT("go22mm").Get_GoodInfo(page, 1, 1, 1), "GO女鞋", 120m, L("http://img.go2.cn/a_750.jpg"), L("http://img.go2.cn/d1.jpg"),
                L("黑色"), L("36", "37"), L("鞋面材质=", "跟高="), L("黑色/36/120", "黑色/37/120"));
        }

        [Fact]
        public void HznzcnPageParses()
        {
            // The page has two prices: presentPrice (99) feeds "商品现价" in the dictionary, while
            // GoodInfo.Price takes productShopPrice (79).
            string page = @"<title>女装外套-杭州女装网</title>
<p class=""presentPrice""><span>99</span></p><label id=""productShopPrice"">79</label>
<div class=""smallImg""><img id='https://img.hznzcn.com/m1.jpg'/></div>
<div class=""detail rrng1_detail""><img original=""http://img.hznzcn.com/d1.jpg""/></div><div class=""detail rrng2_detail""></div>
<div><b>选择颜色</b><a text=""红色""></a><b>选择尺码</b><a text=""L""></a><b>购买数量</b></div>
<div id='props'><span>面料：</span></div>";
            var pt = PTCommonTools.getPT("hznzcn");
            Assert.Equal("99", pt.Get_ItemInfo(page, 1, 1, 1)["商品现价"]);
            Check(pt.Get_GoodInfo(page, 1, 1, 1), "女装外套", 79m, L("http://img.hznzcn.com/m1.jpg"), L("http://img.hznzcn.com/d1.jpg"),
                L("红色"), L("L"), L("面料="), L("红色/L/79"));
            // Renaming the presentPrice class only sets "商品现价存在" = "0" and adds no "商品存在" key. The
            // GoodInfo is unchanged because its price comes from productShopPrice.
            page = page.Replace("presentPrice", "x");
            var d = pt.Get_ItemInfo(page, 1, 1, 1);
            Assert.Equal("0", d["商品现价存在"]);
            Assert.False(d.ContainsKey("商品存在"));
            Check(pt.Get_GoodInfo(page, 1, 1, 1), "女装外套", 79m, L("http://img.hznzcn.com/m1.jpg"), L("http://img.hznzcn.com/d1.jpg"),
                L("红色"), L("L"), L("面料="), L("红色/L/79"));
            // a one-size good without colour or size selectors
            page = page.Replace(@"<div><b>选择颜色</b><a text=""红色""></a><b>选择尺码</b><a text=""L""></a><b>购买数量</b></div>", "");
            // Without the selector block the good has no colours, sizes or SKUs, but title, price,
            // images and properties are kept.
            Check(pt.Get_GoodInfo(page, 1, 1, 1), "女装外套", 79m, L("http://img.hznzcn.com/m1.jpg"), L("http://img.hznzcn.com/d1.jpg"),
                L(), L(), L("面料="), L());
        }

        [Fact]
        public void SooxiePageParses()
        {
            // The title "凉鞋货号：A1" is cut before 货号. Main images are the bimg attributes between
            // the two HTML comment markers, and details are the images after the 商品详情 item.
            string page = @"<title>凉鞋货号：A1</title><span><font>￥</font><em>66</em></span>
<!--缩图开始--><img bimg='http://img.sooxie.com/m1.jpg'/><!--缩图结束-->
<li>商品详情</li><div><img data-url=""http://img.sooxie.com/d1.jpg""/></div><div class=""foot""></div>
<ul id=""size""><li><a onclick=""s(1)"">38</a></li></ul>
<ul id=""color""><li><a onclick=""c(1)"">米色</a></li></ul>
<ul id=""attributes""><li class='x'>鞋面材质: 牛皮</li></ul>";
            Check(PTCommonTools.getPT("sooxie").Get_GoodInfo(page, 1, 1, 1), "凉鞋", 66m, L("http://img.sooxie.com/m1.jpg"), L("http://img.sooxie.com/d1.jpg"),
                L("米色"), L("38"), L("鞋面材质="), L("米色/38/66"));
            // a title without 货号 and none of the lists: the good has just its title
            Check(PTCommonTools.getPT("sooxie").Get_GoodInfo("<title>凉鞋</title>", 1, 1, 1), "凉鞋", 0m, L(), L(), L(), L(), L(), L());
        }

        /// <summary>
        /// The 3e3e parser is reached through the I_PtTools interface and only fills the
        /// dictionary. Its Get_GoodInfo returns null, as the assertion near the end requires.
        /// </summary>
        [Fact]
        public void _3e3ePageParsesThroughTheInterfaceOnly()
        {
            string page = @"<title>童装T恤-童装批发采购_生意网</title><meta property=""og:product:price"" content=""25""/>
<ul class=""small-img-list""><li><img src=""http://img.3e3e.cn/a_220.jpg""/></li></ul>
<div class=""product-details-content""><img src=""https://img.3e3e.cn/d1.jpg""/></div>
<div><span>身高</span><ul><li>110</li><li>120</li></ul></div>
<div><span>颜色</span><ul><li>白色</li></ul></div>
<div class=""details-item""><li title=""面料:棉""></li></div>";
            I_PtTools pt = PTCommonTools.getPT("3e3e");
            var d = pt.Get_ItemInfo(page, 1, 1, 1);
            Assert.Equal("童装T恤", d["商品标题"]);
            Assert.Equal("25", d["商品价格"]);
            // As with go22mm, the _220 thumbnail suffix comes back as _750, and the https detail
            // image is expected as http.
            Assert.Equal("http://img.3e3e.cn/a_750.jpg", d["商品主图"]);
            Assert.Equal("http://img.3e3e.cn/d1.jpg", d["商品详情图"]);
            Assert.Equal("110" + FG2 + "120", d["商品尺码"]);
            Assert.Equal("白色", d["商品颜色"]);
            // The SKU picture entry holds two non-empty parts when split on FG2.
            Assert.Equal(2, d["商品SKU图构造"].Split(new[] { FG2 }, StringSplitOptions.RemoveEmptyEntries).Length);
            Assert.Null(pt.Get_GoodInfo(page, 1, 1, 1));
            // Dropping the price meta tag flags "商品价格存在" = "0".
            Assert.Equal("0", pt.Get_ItemInfo(page.Replace(@"<meta property=""og:product:price"" content=""25""/>", ""), 1, 1, 1)["商品价格存在"]);
        }

        /// <summary>
        /// The theory runs once per site. These three parsers read only the og:title and
        /// og:product:price meta tags, so a page of just those two tags yields a good with no
        /// images, specs or SKUs.
        /// </summary>
        [Theory]
        [InlineData("xingfujie")]
        [InlineData("wbssfs")]
        [InlineData("zhe800")]
        public void MetaTagSitesGiveTitleAndPrice(string site)
        {
            string page = @"<meta property=""og:title"" content=""毛衣""/><meta property=""og:product:price"" content=""30.5""/>";
            var pt = PTCommonTools.getPT(site);
            Assert.Equal("30.5", pt.Get_ItemInfo(page, 1, 1, 1)["商品价格"]);
            Check(pt.Get_GoodInfo(page, 1, 1, 1), "毛衣", 30.5m, L(), L(), L(), L(), L(), L());
        }
        [Fact]
        public void GoodsAccountAndCategoriesKeptOnDisk()
        {
            // Save() and Load() without a path use fixed .ast files in the application's startup
            // folder; the finally block removes those files.
            string dir = System.Windows.Forms.Application.StartupPath;
            try
            {
                var goods = new GoodInfo_List { new GoodInfo { Title = "外套", Price = 9.5m } };
                goods[0].MainImagePath.Add("http://a/1.jpg");
                goods.Save();
                Assert.Equal("http://a/1.jpg", GoodInfo_List.Load().Single().MainImagePath.Single());
                string named = System.IO.Path.GetTempFileName();
                goods.Save(named);
                Assert.Equal(9.5m, GoodInfo_List.Load(named).Single().Price);
                System.IO.File.Delete(named);
                // Loading a path that no longer exists gives an empty list rather than throwing.
                Assert.Empty(GoodInfo_List.Load(named));

                // a file that holds a type from outside the model is not read
                new ForeignGoods { new GoodInfo() }.Save(named);
                // The file holds a ForeignGoods list. Load returns empty and the OnDeserialized
                // hook never ran, so the loader rejects the type before building any object from
                // it.
                Assert.Empty(GoodInfo_List.Load(named));
                Assert.False(ForeignGoods.Read);
                System.IO.File.Delete(named);
                // Saving to a folder path throws.
                Assert.ThrowsAny<Exception>(() => goods.Save(System.IO.Path.GetTempPath()));

                // User names, passwords and tokens come back unchanged after Load, yet none of the
                // "secret" values appear as UTF-8 text in the saved file.
                new PddUser_List { new PddUser { userName = "pdd", Id = "7", Pwd = "pdd-secret", access_token = "token-secret" } }.Save();
                var user = PddUser_List.Load().Single();
                Assert.Equal(new[] { "pdd", "pdd-secret", "token-secret" }, new[] { user.userName, user.Pwd, user.access_token });
                Assert.DoesNotContain("secret", Encoding.UTF8.GetString(System.IO.File.ReadAllBytes(dir + "\\PT_PddUser_List.ast")));

                // BindingLogin stores the login name and password URL-encoded with UTF-8 in
                // AppInfo. The space in "店主 1" becomes '+' and the bytes become lowercase %xx
                // escapes, while "p&w" becomes "p%26w". The categories in PTCommonTools.ptInfo are
                // saved along with them.
                PTCommonTools.ptInfo.AllCategory = new Dictionary<string, string> { { "1", "女装" } };
                Assert.True(new PTCommonTools().BindingLogin("店主 1", "p&w"));
                var info = AppInfo.Load();
                Assert.Equal("%e5%ba%97%e4%b8%bb+1", info.BindLoginName);
                Assert.Equal("p%26w", info.BindLonginPwd);
                Assert.DoesNotContain("p%26w", Encoding.UTF8.GetString(System.IO.File.ReadAllBytes(dir + "\\PT_AppInfo.ast")));
                Assert.Equal("女装", info.AllCategory["1"]);
            }
            finally
            {
                // Attributes are reset to Normal before each delete, so a file saved read-only or
                // hidden can still be removed.
                foreach (var f in new[] { "PT_GoodInfo.ast", "PT_PddUser_List.ast", "PT_AppInfo.ast" })
                {
                    string p = dir + "\\" + f;
                    if (System.IO.File.Exists(p)) { System.IO.File.SetAttributes(p, System.IO.FileAttributes.Normal); System.IO.File.Delete(p); }
                }
            }
            // With its file deleted, AppInfo.Load still returns an object.
            Assert.NotNull(AppInfo.Load());
        }

        /// <summary>
        /// A serializable subclass standing for a type outside the model. Its static Read flag is
        /// set only if the deserializer actually builds an instance.
        /// </summary>
        [Serializable]
        public class ForeignGoods : GoodInfo_List
        {
            public static bool Read;
            [System.Runtime.Serialization.OnDeserialized]
            void OnRead(System.Runtime.Serialization.StreamingContext c) { Read = true; }
        }
    }
}
