/*
 * Checks parsers that fetch more data while parsing, such as description pages, price replies and
 * SKU lists, and checks collecting by URL. Each test builds a FakeProxy whose rules answer exactly
 * the URLs a parser requests. The page HTML is passed in directly, or, for collection by URL, is
 * itself served by the proxy. Get_ItemInfo gives a dictionary keyed by the Chinese field names,
 * Get_GoodInfo a model object, and FillSkuRows checks that a SKU string loads into a grid.
 * FakeProxy and PTCommonTools.ptInfo change process-wide state, and the xUnit collection keeps
 * these tests from running in parallel with others in it.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PTTools;
using PTTools.Model;
using Xunit;
using static Tests.ParserTests;

namespace Tests
{
    /// <summary>Parsers that fetch more while parsing, and collecting by URL, through the fake proxy.</summary>
    [Collection("All")]
    public class FetchParserTests : TestBase
    {

        /// <summary>
        /// The product number 100 drives the skuId in both JdProxy URLs. The space in the title is
        /// dropped in the asserted 京东衬衫. The protocol-relative and relative image entries check how
        /// each gets a full https URL.
        /// </summary>
        public const string JdPage = @"<div class=""sku-name"">京东 衬衫</div><li>商品编号：100</li>
imageList: [""//img.jd.com/a.jpg"",""jfs/b.jpg""],
colorSize: [{""skuId"":101,""颜色"":""白"",""尺码"":""M""},{""skuId"":102,""颜色"":""蓝"",""尺码"":""L""}],
<ul class=""parameter2 p-parameter-list""><li title=""x"">面料：棉</li></ul>";

        /// <summary>
        /// Answers the description and price requests for sku 100 with lasting rules, so a test may
        /// parse the page several times. CollectingByUrlRoutesEachForm adds more rules to the same
        /// proxy.
        /// </summary>
        public static FakeProxy JdProxy()
        {
            return new FakeProxy()
                .On("https://cd.jd.com/description/channel?skuId=100&mainSkuId=100", @"{""content"":""<img data-lazyload=\""//img.jd.com/d1.jpg\""/>""}", Gbk)
                .On("https://p.3.cn/prices/mgets?area=1_72_4137_0&skuIds=J_100", @"[{""id"":""J_100"",""p"":""99.00""}]", Gbk);
        }

        [Fact]
        public void JdPageParsesWithItsDescriptionAndPrice()
        {
            // Disposing at the end of the block clears WebRequest.DefaultWebProxy again.
            using (JdProxy())
            {
                var pt = PTCommonTools.getPT("jd");
                // Only the follow-up description and price requests go through the proxy; the page
                // text is given directly.
                var d = pt.Get_ItemInfo(JdPage, 1, 1, 1);
                Assert.Equal("京东衬衫", d["商品标题"]);
                Assert.Equal("白,蓝", d["颜色"]);
                Assert.Equal("面料:棉", d["商品属性"]);
                Assert.Equal("99.00", d["现价"]);
                var g = pt.Get_GoodInfo(JdPage, 1, 1, 1);
                // The expected SKUs pair each colorSize entry's colour and size with the one
                // fetched price, giving 白/M/99.00 and 蓝/L/99.00.
                Check(g, "京东衬衫", 99.00m, L("https://img.jd.com/a.jpg", "https://img14.360buyimg.com/n0/jfs/b.jpg"), L("http://img.jd.com/d1.jpg"),
                    L("白", "蓝"), L("M", "L"), L("面料=棉"), L("白/M/99.00", "蓝/L/99.00"), "颜色", "尺码");
                // Two SKUs, so the grid must show two rows, each with 无 in the picture column.
                FillSkuRows(d["SKU"], "无", "无");
                // A page holding the 已下架 marker parses to null rather than a partly filled object.
                Assert.Null(pt.Get_GoodInfo("x已下架", 1, 1, 1));
                // a value holding a comma, and a parameter without a value
                g = pt.Get_GoodInfo(JdPage.Replace(@"""颜色"":""白""", @"""颜色"":""白,灰""").Replace("面料：棉</li>", "面料：棉</li><li>无值</li>"), 1, 1, 1);
                // The comma stays inside the key 白,灰 instead of splitting it into two colours.
                Assert.Equal(L("白,灰", "蓝"), g.Specification["颜色"].Keys);
                // A parameter with no ：separator becomes a key with an empty value, written here
                // as 无值=.
                Assert.Equal(L("面料=棉", "无值="), g.PropertyDic.Select(kv => kv.Key + "=" + kv.Value));
            }
        }

        [Fact]
        public void A1688PageParsesWithItsDetailPage()
        {
            string page = @"<title>1688连衣裙 - 阿里巴巴</title>
<div class=""swipe-content""><img swipe-lazy-src=""//cbu01.alicdn.com/m1.jpg""/></div><ul class=""swipe-nav fd-hide"">
{""unit"":null,""prop"":""颜色"",""value"":[{""name"":""红色"",""imageUrl"":""http://img/r.jpg""},{""name"":""白色""}]}
""productFeatureList"":[{""name"":""面料"",""value"":""棉""}],""promotionDetails"":
""offerId"":""555"",""detailUrl"":""//detail.1688.com/desc/555""
""skuPriceRanges"":[[""1"",""12.50""],[""10"",""11.00""]],
""skuMap"":{""红色\u0026gt;S"":{""skuId"":""1"",""price"":""12.50"",""canBookCount"":""50""},""白色\u0026gt;S"":{""skuId"":""2"",""price"":""12.50"",""canBookCount"":""40""}}}";
            using (new FakeProxy().On("http://detail.1688.com/desc/555", @"var desc='<img src=\""http://img/d1.jpg\""/>';", Gbk))
            {
                var pt = PTCommonTools.getPT("1688");
                var d = pt.Get_ItemInfo(page, 1, 1, 1);
                Assert.Equal("1688连衣裙", d["商品标题"]);
                Assert.Equal("555", d["商品货号"]);
                // A colour with an imageUrl is written as name, FG3, image; the colour without one
                // contributes only its name.
                Assert.Equal("红色" + FG3 + "http://img/r.jpg" + FG2 + "白色", d["颜色"]);
                var g = pt.Get_GoodInfo(page, 1, 1, 1);
                Assert.Equal(L("http://img/d1.jpg"), g.DetailsImagePath);
                Assert.Equal(L("http://cbu01.alicdn.com/m1.jpg"), g.MainImagePath);
                // Specification maps each colour name to its image, here taken from the prop value
                // list.
                Assert.Equal("http://img/r.jpg", g.Specification["颜色"]["红色"]);
                Assert.Equal(L("面料=棉"), g.PropertyDic.Select(kv => kv.Key + "=" + kv.Value));
                Assert.Equal(11.00m, g.Price);
                Assert.Equal(L("1:红色/S:40", "2:白色/S:40").Length, g.SkuMap.Count);
                // The SKU stock comes from canBookCount, 50 for skuId 1.
                Assert.Equal(50, g.SkuMap["1"].Stock);
                Assert.Equal("S", g.SkuMap["2"].Specification["尺码"]);
                FillSkuRows(d["SKU"], "无", "无");
                // a colour-only SKU key without a price: empty size, stock 0, then the offer id
                d = pt.Get_ItemInfo(page.Replace(@"""红色\u0026gt;S"":{""skuId"":""1"",""price"":""12.50"",""canBookCount"":""50""}", @"""红色"":{""skuId"":""1"",""canBookCount"":""50""}"), 1, 1, 1);
                // Skip(1) in the next line leaves out the picture column, which FillSkuRows has
                // already checked as 无. The price cell shows 11.00 from the price ranges because
                // the SKU entry has none.
                var row = FillSkuRows(d["SKU"], "无", "无").Rows[0];
                Assert.Equal(L("红色", "", "11.00", "", "0", "555"), row.Cells.Cast<DataGridViewCell>().Skip(1).Select(c => (string)c.Value));
            }
        }

        public const string TmallPage = @"<input name=""title"" value=""天猫连衣裙"" />
<script>var a=""categoryId=50010850"";</script>
<ul id=""J_UlThumb"" class=""tb-thumb tm-clear""><li><img src=""//img.alicdn.com/t1.jpg_60x60.jpg""/></li></ul>
<ul data-property=""颜色分类"" class=""tm-clear J_TSaleProp tb-img""><li data-value=""1627207:1""><a style=""background:url（//img.alicdn.com/c1_40x40q90.jpg)""><span>红色</span></a></li></ul>
<ul data-property=""尺码"" class=""tm-clear J_TSaleProp   ""><li data-value=""20509:2""><a><span>M</span></a></li><li data-value=""20509:3""><a><span>L</span></a></li></ul>
<ul id=""J_AttrUL""><li title=""x"">面料:&nbsp;棉</li></ul>
<script>g_config={itemId:""888"",shopId:""1""};</script>
<script>{""descUrl"":""//desc.alicdn.com/888""}</script>";

        /// <summary>
        /// Trace for the two SKUs: M has a promoData entry, so it gets 99.00 and stock 5. L has
        /// none, so it keeps its originalPrice 130.00 and stock 7.
        /// </summary>
        public static FakeProxy TmallProxy()
        {
            return new FakeProxy()
                .On("http://desc.alicdn.com/888", @"var desc='<img src=""http://img.alicdn.com/d1.jpg""/>';", Gbk)
                .On("https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId=888", @"{""data"":{""originalPrice"":{""def"":{""price"":""120.00""},"";1627207:1;20509:2;"":{""price"":""120.00""},"";1627207:1;20509:3;"":{""price"":""130.00""}},""dynStock"":{""sku"":{"";1627207:1;20509:2;"":{""stock"":5},"";1627207:1;20509:3;"":{""stock"":7}},""promotion"":{""promoData"":{""def"":[{""price"":""99.00"",""type"":""x""}],"";1627207:1;20509:2;"":[{""price"":""99.00"",""type"":""x""}]},""saleDetailMap"":{}}},""code"":0,""message"":""SUCCESS""}", Gbk);
        }

        [Fact]
        public void TmallPageParsesWithDescriptionAndPrices()
        {
            // The proxy is kept in a variable so the test can read back the headers of the price
            // request.
            using (var proxy = TmallProxy())
            {
                var pt = PTCommonTools.getPT("tianmao");
                var d = pt.Get_ItemInfo(TmallPage, 1, 1, 1);
                Assert.Equal("http://img.alicdn.com/t1.jpg", d["商品主图"]);
                Assert.Equal("888", d["商品货号"]);
                // AllCategory is static, so the category map set here is what Get_GoodInfo maps
                // categoryId 50010850 through; it stays set after the test.
                PTCommonTools.ptInfo.AllCategory = new System.Collections.Generic.Dictionary<string, string> { { "50010850", "女装>连衣裙" } };
                var g = pt.Get_GoodInfo(TmallPage, 1, 1, 1);
                Assert.Equal("女装>连衣裙", g.Category);
                Assert.Equal(L("http://img.alicdn.com/t1.jpg"), g.MainImagePath);
                Assert.Equal(L("http://img.alicdn.com/d1.jpg"), g.DetailsImagePath);
                Assert.Equal("http://img.alicdn.com/c1", g.Specification["颜色分类"]["红色"]);
                Assert.Equal(L("M", "L"), g.Specification["尺码"].Keys);
                Assert.Equal(L("面料=棉"), g.PropertyDic.Select(kv => kv.Key + "=" + kv.Value));
                Assert.Equal(L("红色/M/99.00/5", "红色/L/130.00/7"), g.SkuMap.Values.Select(k => k.Specification["颜色分类"] + "/" + k.Specification["尺码"] + "/" + k.Price + "/" + k.Stock));
                // The price request carries a Referer built from the item id 888.
                Assert.Equal("https://item.taobao.com/item.htm?id=888", proxy.Sent("https://detailskip").Headers["Referer"]);
                // a category the shop's category map does not know leaves Category empty
                PTCommonTools.ptInfo.AllCategory = new System.Collections.Generic.Dictionary<string, string>();
                Assert.Equal("", pt.Get_GoodInfo(TmallPage, 1, 1, 1).Category);
                // without a category id the main images are still read
                Assert.Equal("http://img.alicdn.com/t1.jpg", pt.Get_ItemInfo(TmallPage.Replace("categoryId=", "x="), 1, 1, 1)["商品主图"]);
                FillSkuRows(d["SKU"], "无", "无");
                // sizes as the only sale list, and an attribute without ":"
                g = pt.Get_GoodInfo(TmallPage.Replace(TmallPage.Split('\n')[3], "").Replace("棉</li>", "棉</li><li>产地：中国</li>"), 1, 1, 1);
                Assert.Equal(L("M", "L"), g.SkuMap.Values.Select(k => k.Specification["尺码"]));
                // With the full-width ：the whole text 产地：中国 becomes the key and the value is
                // empty.
                Assert.Equal(L("面料=棉", "产地：中国="), g.PropertyDic.Select(kv => kv.Key + "=" + kv.Value));
            }
        }

        [Fact]
        public void MogujiePageParsesWithItsDetailInfo()
        {
            // tradeitemid 1abc drives the detailinfo URL. The SKU price 4900 is in cents and comes
            // out as 49.00. lowPrice and highPrice lose their ¥ signs and join as 59.00~69.00.
            string page = @"<span itemprop=""name"">蘑菇街卫衣</span><div tradeitemid=""1abc""></div>
topImages: [""http://s.mogucdn.com/t1.jpg"",""http://s.mogucdn.com/t2.jpg""],
{""default"":false,""label"":""颜色:"",""list"":[{""name"":""黑色""},{""name"":""白色""}]}
lowPrice"":""¥59.00"",""highPrice"":""¥69.00"", nowPrice: '¥49.00',
skus"":[{""x"":0,""img"":""http://s.mogucdn.com/c1.jpg"",""size"":""M"",""price"":4900,""nowprice"":4900,""a"":1,""b"":2,""stockId"":""s1"",""c"":3,""color"":""黑色"",""stock"":8}]";
            // Each tables row becomes a comma-joined pair in 尺码表, the info set becomes 商品属性, and
            // the list entry's image becomes the 黑色图 field.
            string detail = @"{""returnCode"":""1001"",""success"":true,""result"":{""tables"":[[[""尺码"",""M""],[""衣长"",""60""]]],""info"":{""set"":[{""key"":""\u9762\u6599"",""value"":""\u68c9""}]},""list"":[{""key"":""\u9ed1\u8272"",""imgs"":[""http://s.mogucdn.com/b1.jpg""]}]}}";
            using (new FakeProxy().On("http://shop.mogujie.com/ajax/mgj.pc.detailinfo/v1?_ajax=1&itemId=1abc", detail, Gbk))
            {
                var pt = PTCommonTools.getPT("mogujie");
                var d = pt.Get_ItemInfo(page, 1, 1, 1);
                Assert.Equal("蘑菇街卫衣", d["商品标题"]);
                Assert.Equal("http://s.mogucdn.com/t1.jpg" + FG2 + "http://s.mogucdn.com/t2.jpg", d["商品主图"]);
                Assert.Equal("黑色" + FG2 + "白色", d["颜色"]);
                Assert.Equal("尺码,M" + FG2 + "衣长,60", d["尺码表"]);
                Assert.Equal("面料:棉", d["商品属性"]);
                Assert.Equal("http://s.mogucdn.com/b1.jpg", d["黑色图"]);
                Assert.Equal("59.00~69.00", d["原价"]);
                Assert.Equal("49.00", d["现价"]);
                // SKU fields in order: stockId, colour, size, image, price, now price, stock,
                // stockId again and 1, each followed by FG3. FG2 and \r\n end the row.
                Assert.Equal("s1" + FG3 + "黑色" + FG3 + "M" + FG3 + "http://s.mogucdn.com/c1.jpg" + FG3 + "49.00" + FG3 + "49.00" + FG3 + "8" + FG3 + "s1" + FG3 + "1" + FG2 + "\r\n", d["SKU"]);
                // The one SKU has an image, so its picture column reads 有.
                FillSkuRows(d["SKU"], "有");
                // The model form of this page is null even though the item dictionary above is
                // filled.
                Assert.Null(pt.Get_GoodInfo(page, 1, 1, 1));
            }
        }

        [Fact]
        public void JuanpiPageParsesWithItsSkuReply()
        {
            // gid 77 drives the getSku URL. The js-cprice 39 becomes the price of every SKU, and
            // the main image keeps its _800x800 suffix. The parameter cell 面料：棉 comes out as 面料
            // with an empty value.
            string page = @"<h1>卷皮T恤</h1><span class=""js-cprice"">39</span>
<ul><li class=""cur""><img src=""http://img.juanpi.com/m1_800x800.jpg""/></li></ul>
<span>整体款式</span><img class=""goods_desc_img lazy"" d-src=""http://img.juanpi.com/d1.jpg""/><span>参数规格</span>
<table><tr><td class=""a"">面料：棉</td></tr></table>
<div data-gid=""77""></div>";
            // Each entry gives a size in ss_av_fvalue, a colour in ss_av_zvalue and an image whose
            // escaped slashes become a plain URL.
            string sku = @"[{""ss_av_fvalue"":""S"",""ss_av_zvalue"":""\u9ed1\u8272"",""ss_av_zpic"":""https:\/\/img.juanpi.com\/a_800x800.jpg""},{""ss_av_fvalue"":""M"",""ss_av_zvalue"":""\u9ed1\u8272"",""ss_av_zpic"":""https:\/\/img.juanpi.com\/a_800x800.jpg""}]";
            using (new FakeProxy().On("http://m.juanpi.com/shop/getSku?gid=77", sku, Encoding.GetEncoding("gb2312")))
            {
                var g = PTCommonTools.getPT("juanpi").Get_GoodInfo(page, 1, 1, 1);
                Check(g, "卷皮T恤", 39m, L("http://img.juanpi.com/m1_800x800.jpg"), L("http://img.juanpi.com/d1.jpg"), L("黑色"), L("S", "M"), L("面料="), L("黑色/S/39", "黑色/M/39"));
                Assert.Equal("http://img.juanpi.com/a_800x800.jpg", g.SkuMap.Values.First().SkuImagePath);
            }
        }

        [Fact]
        public void SuningPageParsesWithItsPriceReply()
        {
            // partNumber, vendorCode, the gid G1, cmmdtyType, catenIds and weight all appear in
            // the price URL asserted below. The colour swatch c_60x60 becomes the SKU image
            // c_800x800.
            string page = @"<script>{""itemDisplayName"":""苏宁衬衫"",""partNumber"":""000123"",""vendorCode"":""0070"",""cmmdtyType"":""X"",""catenIds"":""R1"",""weight"":""0.5""}</script><a gid=""G1""></a>
<ul class=""imgzoom-thumb-main""><li><img src-large=""//image.suning.cn/m1.jpg""/></li></ul>
<div class=""pro-detail-pics""><img src2=""https://image.suning.cn/d1.jpg""/></div><div class=""J-procon-param""></div>
<ul class=""tip-infor""><li title=""白色""><img src=""//image.suning.cn/c_60x60.jpg""/></li> </ul> <input/>
<ul class=""tip-infor""><li title=""XL""></li> </ul> <input/>
<div class=""procon-param""><table><tr><td><div class=""name-inner""><span>面料</span></div></td><td class=""val"">棉</td></tr></table></div><div id=""J-procon-comment""></div>";
            // The rule is a prefix, so it matches the full URL with its extra segments and
            // callback query. The promotionPrice 88.00 is used as the price, not the refPrice
            // 100.00.
            using (var proxy = new FakeProxy().On("http://pas.suning.com/nspcsale_2_000123_000123_0070_30_022_0220101_G1_", @"pcData({""promotionPrice"":""88.00"",""refPrice"":""100.00""})"))
            {
                var g = PTCommonTools.getPT("suning").Get_GoodInfo(page, 1, 1, 1);
                Check(g, "苏宁衬衫", 88.00m, L("http://image.suning.cn/m1.jpg"), L("http://image.suning.cn/d1.jpg"), L("白色"), L("XL"), L("面料=棉"), L("白色/XL/88.00"));
                Assert.Equal("http://image.suning.cn/c_800x800.jpg", g.SkuMap.Values.Single().SkuImagePath);
                Assert.Equal("http://pas.suning.com/nspcsale_2_000123_000123_0070_30_022_0220101_G1_1000289_9281_12250_X___R1_0.5_1_.html?callback=pcData", proxy.Requests.Single().Url);
            }
            // a price reply without a promotion price reports the price missing
            using (new FakeProxy().On("http://pas.suning.com/", @"pcData({""refPrice"":""100.00""})"))
                Assert.Equal("0", PTCommonTools.getPT("suning").Get_ItemInfo(page, 1, 1, 1)["商品价格存在"]);
        }

        /// <summary>
        /// The title is read from data-title, and the thumb's _50x50.jpg suffix is dropped. descUrl
        /// is taken from the http: branch of the g_config expression, //desc.alicdn.com/999, which
        /// the proxy serves. The Split('\n')[2] in the test is the colour list line.
        /// </summary>
        public const string TaobaoPage = @"<div><a>查看宝贝标题</a><h3 class=""tb-main-title"" data-title=""淘宝连衣裙"">淘宝连衣裙</h3></div>
<ul id=""J_UlThumb"" class=""tb-thumb tb-clearfix""><li><img data-src=""//img.alicdn.com/t1.jpg_50x50.jpg""/></li></ul>
<ul data-property=""颜色分类"" class=""J_TSaleProp tb-img tb-clearfix""><li data-value=""1627207:1""><a style=""background:url(//img.alicdn.com/c1.jpg_30x30.jpg)""><span>红色</span></a></li></ul>
<ul data-property=""尺码"" class=""J_TSaleProp tb-clearfix""><li data-value=""20509:2""><a><span>M</span></a></li><li data-value=""20509:3""><a><span>L</span></a></li></ul>
<ul class=""attributes-list""><li title=""x"">面料:&nbsp;棉</li></ul>
<script>var g_config = { itemId:'999', descUrl: location.protocol==='http:'?'//desc.alicdn.com/999':'//x' };</script>";

        /// <summary>
        /// Same price reply as TmallProxy, but keyed to itemId 999.
        /// </summary>
        public static FakeProxy TaobaoProxy()
        {
            return new FakeProxy()
                .On("http://desc.alicdn.com/999", @"var desc='<img src=""http://img.alicdn.com/d1.jpg""/>';", Gbk)
                .On("https://detailskip.taobao.com/service/getData/1/p2/item/detail/sib.htm?itemId=999", @"{""data"":{""originalPrice"":{""def"":{""price"":""120.00""},"";1627207:1;20509:2;"":{""price"":""120.00""},"";1627207:1;20509:3;"":{""price"":""130.00""}},""dynStock"":{""sku"":{"";1627207:1;20509:2;"":{""stock"":5},"";1627207:1;20509:3;"":{""stock"":7}},""promotion"":{""promoData"":{""def"":[{""price"":""99.00"",""type"":""x""}],"";1627207:1;20509:2;"":[{""price"":""99.00"",""type"":""x""}]},""saleDetailMap"":{}}},""code"":0,""message"":""SUCCESS""}", Gbk);
        }

        [Fact]
        public void TaobaoPageParsesWithDescriptionAndPrices()
        {
            using (TaobaoProxy())
            {
                var pt = PTCommonTools.getPT("taobao");
                var d = pt.Get_ItemInfo(TaobaoPage, 1, 1, 1);
                Assert.Equal("淘宝连衣裙", d["商品标题"]);
                Assert.Equal("http://img.alicdn.com/t1.jpg", d["商品主图"]);
                var g = pt.Get_GoodInfo(TaobaoPage, 1, 1, 1);
                Assert.Equal("999", g.GoodID);
                Assert.Equal(L("http://img.alicdn.com/t1.jpg"), g.MainImagePath);
                Assert.Equal(L("http://img.alicdn.com/d1.jpg"), g.DetailsImagePath);
                Assert.Equal(L("红色"), g.Specification["颜色分类"].Keys);
                Assert.Equal(L("M", "L"), g.Specification["尺码"].Keys);
                Assert.Equal(L("面料=棉"), g.PropertyDic.Select(kv => kv.Key + "=" + kv.Value));
                Assert.Equal(L("红色/M/99.00/5", "红色/L/130.00/7"), g.SkuMap.Values.Select(k => k.Specification["颜色分类"] + "/" + k.Specification["尺码"] + "/" + k.Price + "/" + k.Stock));
                // The model Price is 130.00, not the 99.00 promotion price of the M SKU.
                Assert.Equal(130.00m, g.Price);
                // For this parser the SKU string is stored under 商品SKU图构造 rather than SKU.
                FillSkuRows(d["商品SKU图构造"], "无", "无");
                g = pt.Get_GoodInfo(TaobaoPage.Replace(TaobaoPage.Split('\n')[2], "").Replace("棉</li>", "棉</li><li>产地：中国</li>"), 1, 1, 1);
                Assert.Equal(L("M", "L"), g.SkuMap.Values.Select(k => k.Specification["尺码"]));
                Assert.Equal(L("面料=棉", "产地：中国="), g.PropertyDic.Select(kv => kv.Key + "=" + kv.Value));
            }
        }

        [Fact]
        public void CollectingByUrlRoutesEachForm()
        {
            string a1688 = @"<title>1688T恤</title>""offerId"":""556"",""detailUrl"":""//detail.1688.com/desc/556""";
            // Now the item pages themselves are fetched through the proxy. The empty description
            // rule gives the 1688 detail request a 200 with no body instead of a 404.
            using (var proxy = JdProxy()
                .On("https://item.jd.com/100.html", JdPage, Gbk)
                .On("https://m.1688.com/offer/556.html", a1688)
                .On("http://detail.1688.com/desc/556", "", Gbk)
                .On("http://www.k3.cn/p/1.html", ParserTests.K3Page))
            {
                var tools = new PTCommonTools();
                // With a URL, PTCommonTools fetches the page and picks the parser; the returned
                // object keeps the URL it was given.
                var jd = tools.Get_GoodInfo("https://item.jd.com/100.html", 0, 0, 0, 0);
                Assert.Equal("京东衬衫", jd.Title);
                Assert.Equal("https://item.jd.com/100.html", jd.Url);

                var d = tools.Get_ItemInfo("https://detail.1688.com/offer/556.html", 0, 0, 0, 0);
                Assert.Equal("https://detail.1688.com/offer/556.html", d["商品网址"]);
                Assert.Equal("1688T恤", d["商品标题"]);
                // A desktop offer URL is fetched as its m.1688.com form. The Sent check below
                // proves the desktop URL was never requested, while 商品网址 above still shows it.
                Assert.Equal("https://m.1688.com/offer/556.html", tools.Get_GoodInfo("https://detail.1688.com/offer/556.html", 0, 0, 0, 0).Url);
                Assert.Null(proxy.Sent("https://detail.1688.com/offer"));

                Assert.Equal("K3连衣裙", tools.Get_GoodInfo("http://www.k3.cn/p/1.html", 0, 0, 0, 0).Title);
                Assert.Equal("http://www.k3.cn/p/1.html", tools.Get_ItemInfo("http://www.k3.cn/p/1.html", 0, 0, 0, 0)["商品网址"]);

                // An unknown host makes Get_GoodInfo return null, while Get_ItemInfo with the same
                // URL throws.
                Assert.Null(tools.Get_GoodInfo("http://www.example.com/1.html", 0, 0, 0, 0));
                // a failed request gives an empty page, not the error text
                Assert.Equal("", new BaseToolsCls().OpenUrl("http://www.k3.cn/p/missing.html", "get", ""));
                Assert.Throws<Exception>(() => tools.Get_ItemInfo("http://www.example.com/1.html", 0, 0, 0, 0));
            }
        }

        [Fact]
        public void DownloadPictureWritesTheFetchedBytes()
        {
            var bytes = new byte[] { 0xFF, 0xD8, 0xFF, 0x00, 0x01, 0x02 };
            string path = System.IO.Path.GetTempFileName();
            using (new FakeProxy().OnBytes("http://img.k3.cn/a1.jpg", bytes))
            {
                foreach (string site in L("K3", "go22mm", "hznzcn"))
                {
                    // Pre-filling the file with 100 bytes means the equality below proves it was
                    // replaced by exactly the six fetched bytes.
                    System.IO.File.WriteAllBytes(path, new byte[100]);
                    // The same fetch rule serves all three parsers.
                    Assert.True(PTCommonTools.getPT(site).DownloadPicture("http://img.k3.cn/a1.jpg", path));
                    Assert.Equal(bytes, System.IO.File.ReadAllBytes(path));
                }
                // The image URL has no rule, so the 404 makes DownloadPicture return false.
                Assert.False(new BaseToolsCls().DownloadPicture("http://img.k3.cn/missing.jpg", path + ".x"));
            }
            System.IO.File.Delete(path);
        }

        /// <summary>FillSKUData shows every SKU row of a parser's SKU string, with its picture column.</summary>
        static DataGridView FillSkuRows(string sku, params string[] pictures)
        {
            var dgv = new DataGridView();
            // FillSKUData must report success before its rows are checked.
            Assert.True(new PTCommonTools().FillSKUData(dgv, sku));
            // The filter on IsNewRow skips the grid's empty row for adding new entries. The
            // expected pictures array sets both the row count and each row's picture column,
            // Cells[0].
            Assert.Equal(pictures, dgv.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value));
            // The grid is returned so callers can check other cells of a row.
            return dgv;
        }
    }
}
