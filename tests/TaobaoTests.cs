/*
 * Runs TaobaoTools and its helpers against FakeProxy, which answers registered URLs with canned
 * bodies and records every request's method, URL, headers and body. On gives an answer for
 * repeated use and Once one that is used up, so paging loops can be scripted. Cookies live in the
 * static BaseToolsCls.container; SetToken puts the _tb_token_ there that submit and picture-space
 * calls send along. CategoryProxy, PublishProxy, PageData and Good are shared with
 * PublishFormTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;
using PTTools;
using PTTools.Model;
using TaoBaoModel;
using Xunit;
using static Tests.ParserTests;

namespace Tests
{
    /// <summary>Taobao login, categories, publish form, submit and picture space through the fake proxy.</summary>
    [Collection("All")]
    public class TaobaoTests : TestBase
    {
        /// <summary>
        /// Children of a category are asked for by appending ?sid= and the parent's sid.
        /// </summary>
        const string Cats = "https://upload.taobao.com/auction/json/reload_cats.htm";
        public const string CateId = "50010850";

        public static void SetToken()
        {
            // The value "tok" is what the submit body and picture-space URLs are expected to
            // carry.
            BaseToolsCls.container.Add(new Cookie("_tb_token_", "tok", "/", ".taobao.com"));
        }

        [Fact]
        public void LoginPostsTheFormWithTheSessionToken()
        {
            string url = "https://login.taobao.com/member/login.jhtml?redirectURL=https%3A%2F%2Fwww.taobao.com%2F";
            // the login page sets the session token; the form post answers with the redirect page
            using (var proxy = new FakeProxy().On(url, "<html><head><title>页面跳转中</title></head></html>", Gbk, "Set-Cookie: _tb_token_=tok123; Domain=.taobao.com; Path=/\r\n"))
            {
                string rs = new TaobaoTools().Login("shop", "pw");
                Assert.Contains("<title>页面跳转中</title>", rs);
                // The last request is the form post, which starts with the user name and password
                // and carries the token read from the cookie.
                var post = proxy.Requests.Last();
                Assert.Equal("POST", post.Method);
                Assert.StartsWith("TPL_username=shop&TPL_password=pw&", post.Body);
                Assert.Contains("&_tb_token_=tok123&", post.Body);
            }
            // a login page that can't be fetched gives an empty reply, not the error text
            BaseToolsCls.container = new CookieContainer();
            using (new FakeProxy())
                Assert.Equal("", new TaobaoTools().Login("shop", "pw"));
        }

        public static FakeProxy CategoryProxy()
        {
            // In the replies, leaf 0 and leaf 1 entries have children and leaf 2 entries do not,
            // as the test shows by 50000671 never being asked for. The reply for sid 99 has pName
            // 品牌 and is read as a brand list.
            return new FakeProxy()
                .On(Cats, @"{""cats"":[{""spell"":""nz"",""sid"":""16"",""name"":""女装"",""leaf"":0,""x"":1}]}", Gbk)
                .On(Cats + "?sid=16", @"{""pName"":""类目"",""cats"":[{""spell"":""lyq"",""sid"":""50010850"",""name"":""连衣裙"",""leaf"":1,""x"":1},{""spell"":""tx"",""sid"":""50000671"",""name"":""T恤"",""leaf"":2,""x"":1}]}", Gbk)
                .On(Cats + "?sid=50010850", @"{""pName"":""类目"",""cats"":[{""spell"":""cq"",""sid"":""1623"",""name"":""长裙"",""leaf"":2,""x"":1}]}", Gbk)
                .On(Cats + "?sid=99", @"{""pName"":""品牌"",""cats"":[{""spell"":""a"",""sid"":""3"",""name"":""AA""},{""spell"":""b"",""sid"":""4"",""name"":""BB""}]}", Gbk);
        }

        [Fact]
        public void CategoriesAreWalkedThroughTheirLevels()
        {
            using (var proxy = CategoryProxy())
            {
                var top = new PTCommonTools().LoadCategory();
                Assert.Equal("女装", top.Single().Tilte);
                Assert.True(top[0].haveChildCate);
                var all = new TaobaoTools().GetAllCategory_Dic();
                // Keys are sids and values the ">"-joined path. The top category itself is not
                // included.
                Assert.Equal(new Dictionary<string, string> { { "50010850", "女装>连衣裙" }, { "1623", "女装>连衣裙>长裙" }, { "50000671", "女装>T恤" } }, all);
                // a category without children is not asked for them
                Assert.Null(proxy.Sent(Cats + "?sid=50000671"));
                // The brand reply gives no categories, while Get_Brands reads it into sid-to-name
                // pairs; a category reply gives no brands.
                Assert.Empty(new PTCommonTools().LoadCategory("99"));
                Assert.Equal(new Dictionary<string, string> { { "3", "AA" }, { "4", "BB" } }, new TaobaoTools().Get_Brands("99"));
                Assert.Empty(new TaobaoTools().Get_Brands("16"));
            }
        }

        /// <summary>A publish page with a 宝贝属性 control (brand, a combobox with an async sub-form, text) and a 宝贝规格 control (colours, size frame, listbox, sku table).</summary>
        public const string PageData = @"{""uiConfig"":{""catPath"":""女装>连衣裙"",""title"":""发布宝贝"",""items"":[{""label"":""基础信息"",""items"":[
{""id"":""props"",""label"":""宝贝属性"",""type"":""propWrap"",""items"":[
 {""id"":""prop_20000"",""label"":""品牌"",""type"":""combobox"",""required"":true,""isKeyProp"":true,""options"":[{""text"":""AA"",""value"":""1""},{""text"":""BB"",""value"":""2""}]},
 {""id"":""prop_1"",""label"":""面料"",""type"":""combobox"",""options"":[{""text"":""棉"",""value"":""11""},{""text"":""麻"",""value"":""12"",""async"":{""subProps"":{""uri"":""/auction/json/sub.htm?x=1"",""param"":{""pid"":""1""}}}}]},
 {""id"":""prop_2"",""label"":""货号"",""type"":""text""}]},
{""id"":""sale"",""label"":""宝贝规格"",""type"":""propWrap"",""items"":[
 {""id"":""prop_1627207"",""label"":""颜色分类"",""type"":""sku_color_new"",""groups"":[{""groupid"":""g1"",""text"":""红色系"",""rgb"":""#FF0000"",""colors"":[{""text"":""红色"",""rgb"":""#FF0000"",""value"":""28326""},{""text"":""酒红色"",""rgb"":""#990000"",""value"":""28327""}]}]},
 {""id"":""prop_20509"",""label"":""尺码"",""type"":""frame"",""items"":[
  {""id"":""size_radio"",""label"":""尺码类型"",""type"":""sku_radio"",""options"":[{""text"":""中国码"",""value"":""cn""}]},
  {""id"":""size_cn"",""label"":""中国码"",""type"":""sku_size"",""options"":[{""text"":""S"",""value"":""28314""},{""text"":""M"",""value"":""28315""},{""text"":""L"",""value"":""28316""}]},
  {""id"":""customSize"",""label"":""自定义"",""type"":""sku_custom_size""},
  {""id"":""sizeMapping"",""label"":""尺码表"",""type"":""size_template""}]},
 {""id"":""prop_122216"",""label"":""套餐"",""type"":""sku_listbox"",""options"":[{""text"":""官方标配"",""value"":""6536025""},{""text"":""套餐一"",""value"":""6536026""}]},
 {""id"":""sku"",""label"":""宝贝销售规格"",""type"":""sku"",""headers"":[{""id"":""prop_1627207"",""text"":""颜色分类"",""required"":true},{""id"":""prop_20509"",""text"":""尺码"",""required"":true}],
  ""inputs"":[{""id"":""price"",""text"":""价格"",""batchSetting"":true,""required"":true},{""id"":""quantity"",""text"":""数量"",""batchSetting"":true,""required"":true}]}]}]}]}}";

        /// <summary>
        /// Ends at q= so the brand dialog appends its query text.
        /// </summary>
        public const string BrandSearch = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + CateId + "&module=query&q=";

        public static FakeProxy PublishProxy()
        {
            return new FakeProxy()
                .On("https://upload.taobao.com/auction/container/publish.htm?catId=" + CateId, "<script>define(\"page_data\", " + PageData + ");</script>")
                .On("https://upload.taobao.com/auction/json/sub.htm?x=1&pid=1", @"{""data"":{""items"":[{""id"":""prop_40000"",""label"":""麻含量"",""type"":""text""}]}}")
                .On(BrandSearch, @"{""data"":[{""text"":""AA"",""value"":""1"",""async"":{""subProps"":{""uri"":""/auction/json/brandsub.htm?b=1"",""param"":{""pid"":""20000""}}}},{""text"":""BB"",""value"":""2""}]}")
                .On("https://upload.taobao.com/auction/json/brandsub.htm?b=1&pid=20000", @"{""data"":{""items"":[{""id"":""prop_30000"",""label"":""系列"",""type"":""text""}]}}");
        }

        /// <summary>A good with two colours (one not in the palette) and two sizes, one SKU each.</summary>
        public static GoodInfo Good()
        {
            // Two colours by two sizes give four SKUs: S at 59 and M at 69, each with stock 5, so
            // the submit quantity totals 20. SubmitImage maps the main image to its uploaded
            // address.
            var g = new GoodInfo { Title = "测试连衣裙", Price = 59m, GoodID = "123456", CategoryID = CateId };
            g.PropertyDic = new Dictionary<string, string> { { "品牌", "AA" }, { "面料", "棉" }, { "货号", "A-1" }, { "系列", "春" } };
            g.Specification["颜色分类"] = new Dictionary<string, string> { { "红色", "" }, { "荧光绿", "" } };
            g.Specification["尺码"] = new Dictionary<string, string> { { "S", "" }, { "M", "" } };
            foreach (var c in g.Specification["颜色分类"].Keys)
                foreach (var s in g.Specification["尺码"].Keys)
                {
                    var sku = new SKU { SkuID = c + s, Price = s == "S" ? 59m : 69m, Stock = 5, CustomID = "A-1" };
                    sku.Specification.Add("颜色分类", c);
                    sku.Specification.Add("尺码", s);
                    g.SkuMap.Add(sku.SkuID, sku);
                }
            g.MainImagePath.Add("http://a/1.jpg");
            g.SubmitImage.Add("http://a/1.jpg", "https://img.alicdn.com/up/1.jpg");
            return g;
        }

        [Fact]
        public void PublishPageIsReadWithItsSubForms()
        {
            using (var proxy = PublishProxy())
            {
                var tools = new TaobaoTools();
                PageDataCls pdc = tools.getPublish(CateId);
                Assert.Equal("女装>连衣裙", pdc.CatPath);
                var props = pdc.SmartMatch("宝贝属性", true).Single();
                Assert.Equal(new[] { "prop_20000", "prop_1", "prop_2" }, props.Items.Select(i => i.ID));
                Assert.Equal("麻含量", props.Items[1].Options[1].Items.Single().Title);
                var sale = pdc.SmartMatch("宝贝规格", true).Single();
                Assert.Equal(2, sale.Items[0].ColorGroups[0].Colors.Count);
                Assert.Equal(4, sale.Items[1].Items.Count);
                Assert.Equal("尺码", sale.Items[3].Sku_Headers[1].Text);
                // getPublish keeps the page per category, so a second call returns the same object
                // and sends no second request.
                Assert.Same(pdc, tools.getPublish(CateId));
                Assert.Single(proxy.Requests, r => r.Url.Contains("publish.htm"));
                // getExControls fetches the sub-form described by an async JSON block.
                Assert.Equal("系列", tools.getExControls(@"{""subProps"":{""uri"":""/auction/json/brandsub.htm?b=1"",""param"":{""pid"":""20000""}}}").Single().Title);
            }
        }

        [Fact]
        public void SubmitJsonHoldsPropertiesColoursSizesAndOneSkuEach()
        {
            using (PublishProxy())
            {
                var pdc = new TaobaoTools().getPublish(CateId);
                string json = Good().GetDefaultSubmitStr(pdc);
                var o = JObject.Parse(json);
                Assert.Equal("测试连衣裙", (string)o["title"]);
                Assert.Equal(59m, (decimal)o["price"]);
                Assert.Equal(20, (int)o["quantity"]);
                Assert.Equal("1", (string)o["prop_20000"]["value"]);
                // The good's 系列 value goes to prop_30000, the sub-property that brand AA's search
                // result brings in.
                Assert.Equal("春", (string)o["prop_30000"]);
                Assert.Equal("11", (string)o["prop_1"]["value"]);
                Assert.Equal("A-1", (string)o["prop_2"]);
                Assert.Equal("https://img.alicdn.com/up/1.jpg", (string)o["multiMedia"]["image"][0]["url"]);
                // 荧光绿 is not in the palette, so it gets the custom value -10001.
                Assert.Equal(new[] { "28326:红色", "-10001:荧光绿" }, o["prop_1627207"].Select(c => c["value"] + ":" + c["text"]));
                Assert.Equal("cn", (string)o["size_radio"]);
                Assert.Equal(new[] { "28314:S", "28315:M" }, o["size_cn"].Select(c => c["value"] + ":" + c["text"]));
                Assert.Equal(4, o["sku"].Count());
                Assert.Equal(4, o["sku"].Select(s => (string)s["sku_val_key"]).Distinct().Count());
                // each SKU names its colour and size once
                Assert.Equal(4, json.Split(new[] { "\"prop_1627207\":{" }, StringSplitOptions.None).Length - 1);
                var sku = o["sku"].Single(s => (string)s["prop_1627207"]["text"] == "荧光绿" && (string)s["prop_20509"]["text"] == "M");
                // The key names each colour and size id between $ signs, property first.
                Assert.Equal("$prop_1627207:-10001$$prop_20509:28315$", (string)sku["sku_val_key"]);
                Assert.Equal("69", (string)sku["price"]);
                Assert.Equal(Convert.ToInt64(CateId), (long)o["catId"]);
                Assert.DoesNotContain(",,", json);

                // no SKU entries, a colour picture that was not uploaded, quotes in title and description
                var g = Good();
                // With no SKUs, the submit price still comes from the good. The red colour's
                // picture has no SubmitImage entry, so its imgUrl stays empty. Quotes and
                // backslashes in the title and description must come back intact after parsing.
                g.SkuMap.Clear();
                g.Specification["颜色分类"]["红色"] = "http://a/red.jpg";
                g.Title = "连衣裙 \"新款\" \\ 夏";
                g.Desc = "<p class=\"x\">好</p>";
                o = JObject.Parse(g.GetDefaultSubmitStr(pdc));
                Assert.Equal(59m, (decimal)o["price"]);
                Assert.Equal("", (string)o["prop_1627207"][0]["imgUrl"]);
                Assert.Equal(g.Title, (string)o["title"]);
                Assert.Contains(g.Desc, (string)o["descForPC"]);
            }
            // a brand search that answers without data falls back to the first listed brand
            using (PublishProxy().On(BrandSearch, "{}"))
            {
                // With an empty brand search the submit still uses the value of the first brand in
                // PageData.
                var o = JObject.Parse(Good().GetDefaultSubmitStr(new TaobaoTools().getPublish(CateId)));
                Assert.Equal("1", (string)o["prop_20000"]["value"]);
            }
        }

        [Fact]
        public void PicturesUploadAsMultipart()
        {
            // The temp file stands for a local picture; its text appears in the multipart body.
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "JPEGDATA");
            using (var proxy = new FakeProxy()
                .On("https://stream.taobao.com/api/upload.api?appkey=tu", @"{""url"":""https://img.alicdn.com/up/1.jpg""}")
                .OnBytes("http://img.k3.cn/a1.jpg", Encoding.ASCII.GetBytes("REMOTEJPG")))
            {
                var tools = new TaobaoTools();
                Assert.Contains("up/1.jpg", tools.UpLoadPicture(file));
                var post = proxy.Requests.Last();
                Assert.StartsWith("multipart/form-data; boundary=", post.Headers["Content-Type"]);
                Assert.Contains("Content-Disposition: form-data; name=\"file\"; filename=\"", post.Body);
                Assert.Contains("JPEGDATA", post.Body);
                // Besides the file part, the form carries a len field of 500.
                Assert.Contains("name=\"len\"\r\n\r\n500", post.Body);
                // The remote picture is downloaded through OnBytes and then uploaded under the
                // given file name.
                Assert.Contains("up/1.jpg", tools.UpLoadPicture_Uri("http://img.k3.cn/a1.jpg", "a1.jpg"));
                Assert.Contains("filename=\"a1.jpg\"", proxy.Requests.Last().Body);
                Assert.Contains("REMOTEJPG", proxy.Requests.Last().Body);
                // A missing file gives a reply with an empty url rather than an exception.
                Assert.Equal("{\"url\":\"\"}", tools.UpLoadPicture(file + ".missing"));
            }
            File.Delete(file);
        }

        [Fact]
        public void NewGoodIdAndSubmitUseTheSession()
        {
            SetToken();
            using (var proxy = new FakeProxy()
                .On("https://upload.taobao.com/auction/sell.jhtml", "<a href=\"x?itemNumId=654321&y=1\">")
                .On("https://upload.taobao.com/auction/container/item_upload.htm", @"{""success"":true}"))
            {
                var tools = new TaobaoTools();
                // The new item id is read from the itemNumId parameter of the sell page's link.
                Assert.Equal("654321", tools.getNewGoodId());
                Assert.Equal(@"{""success"":true}", tools.SubmitGood("{\"title\":\"裙 & 衣\"}"));
                var post = proxy.Requests.Last();
                Assert.Equal("POST", post.Method);
                // The JSON is URL-encoded with UTF-8 as dataBody, followed by the token from the
                // cookie.
                Assert.Equal("dataBody=" + System.Web.HttpUtility.UrlEncode("{\"title\":\"裙 & 衣\"}", Encoding.UTF8) + "&token=tok", post.Body);
            }
        }

        [Fact]
        public void PictureSpaceIsEmptiedPageByPage()
        {
            SetToken();
            // Both the query and the delete URL carry the session token.
            string query = "https://tadget.taobao.com/redaction/redaction/json.json?&_tb_token_=tok";
            string delete = "https://tadget.taobao.com/redaction/redaction/delete-ttt.json?&_tb_token_=tok&cmd=json_batch_delete&";
            // The first query returns two pictures and later ones none. That gives exactly one
            // delete, with force=true and the ids joined by an encoded comma.
            using (var proxy = new FakeProxy().Once(query, @"[{""pictureId"":""p1""},{""pictureId"":""p2""}]").On(query, "[]").On(delete, "{}"))
            {
                new TaobaoTools().DelAllPic();
                Assert.Equal(new[] { delete + "force=true&file_ids=p1%2Cp2" }, proxy.Requests.Where(r => r.Url.StartsWith(delete)).Select(r => r.Url));
            }
            // a delete that removes nothing (an expired session, say) ends the loop
            using (var proxy = new FakeProxy().On(query, @"[{""pictureId"":""p1""}]").On(delete, "{}"))
            {
                Assert.True(System.Threading.Tasks.Task.Run(() => new TaobaoTools().DelAllPic()).Wait(10000));
                Assert.Single(proxy.Requests, r => r.Url.StartsWith(delete));
            }
            using (var proxy = new FakeProxy().Once(query, @"[{""pictureId"":""p1""},{""pictureId"":""p2""}]").Once(query, @"[{""pictureId"":""p1""},{""pictureId"":""p2""}]").On(query, "[]").On(delete, "{}"))
            {
                // ClearAllPic deletes without force=true and goes on to ask for page 2.
                new TaobaoTools().ClearAllPic();
                Assert.Equal(new[] { delete + "file_ids=p1%2Cp2" }, proxy.Requests.Where(r => r.Url.StartsWith(delete)).Select(r => r.Url));
                Assert.Contains(proxy.Requests, r => r.Url.Contains("&page=2&"));
            }
        }
    }
}
