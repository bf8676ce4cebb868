/*
 * Builds the publish-form panels from PageDataCls.GetPropCtrl on real WinForms forms and drives
 * the dialogs their buttons open, against the fake publish responses from
 * TaobaoTests.PublishProxy. Helpers walk control trees recursively, raise Click through the
 * protected OnClick, and use Application.Idle to act on a dialog once it is visible. WhenShown is
 * registered before the button that opens a dialog is clicked, so the assertions after that click
 * see what the dialog handed back to the panel through VText, Value, SubmitStr and SubPtPanel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using AnalysisTools.Control;
using Newtonsoft.Json.Linq;
using PTTools;
using PTTools.Control;
using PTTools.Model;
using TaoBaoModel;
using TaobaoForm;
using Xunit;

namespace Tests
{
    /// <summary>The publish-form panels and the dialogs their buttons open, under Xvfb.</summary>
    [Collection("All")]
    public class PublishFormTests : TestBase
    {
        /// <summary>
        /// Depth-first and parent-before-children, so First and Single see controls in Controls
        /// order with outer ones ahead of those nested inside them.
        /// </summary>
        static IEnumerable<T> All<T>(Control root) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                if (c is T) yield return (T)c;
                foreach (var d in All<T>(c)) yield return d;
            }
        }

        static void Click(Control c)
        {
            // Panel has no PerformClick, so the protected OnClick is invoked by reflection to
            // raise Click as a user click would.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// First button whose text matches exactly; if there is none, First throws and the test
        /// fails at that point.
        /// </summary>
        static Button Button(Control root, string text) { return All<Button>(root).First(b => b.Text == text); }

        /// <summary>Drives the next dialog of type T once it is shown.</summary>
        static void WhenShown<T>(Action<T> act) where T : Form
        {
            // h starts as null so the lambda can refer to itself and unsubscribe.
            EventHandler h = null;
            h = (s, e) =>
            {
                // Idle fires repeatedly. The handler ignores calls until a visible form of type T
                // exists, then detaches before running act, so the action runs only once even if
                // act pumps messages itself.
                var f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null) return;
                Application.Idle -= h;
                act(f);
            };
            Application.Idle += h;
        }

        /// <summary>Builds the panels of one control group for the good on a shown form.</summary>
        static Form Panels(PageDataCls pdc, string group, GoodInfo good, out List<Control> ctrls)
        {
            var form = new Form { Width = 900, Height = 700 };
            // The controls are placed on a shown form so their handles exist before the tests read
            // or click them; the caller closes the form.
            ctrls = pdc.GetPropCtrl(group, true, 1, 800, good);
            form.Controls.AddRange(ctrls.ToArray());
            form.Show();
            return form;
        }

        /// <summary>
        /// First PtPanel with that ID; the ID is the item id from PageData.
        /// </summary>
        static PtPanel Panel(List<Control> ctrls, string id) { return ctrls.OfType<PtPanel>().First(p => p.ID == id); }

        [Fact]
        public void SpecPanelsShowTheGoodsColoursAndSizes()
        {
            using (TaobaoTests.PublishProxy())
            {
                var pdc = new TaobaoTools().getPublish(TaobaoTests.CateId);
                List<Control> ctrls;
                var form = Panels(pdc, "宝贝规格", TaobaoTests.Good(), out ctrls);
                // One panel per item of the 宝贝规格 group in PageData, in the same order.
                Assert.Equal(new[] { "prop_1627207", "prop_20509", "prop_122216", "sku" }, ctrls.OfType<PtPanel>().Select(p => p.ID));
                // VText joins the good's colours with commas, including 荧光绿, which is not in the
                // palette.
                Assert.Equal("红色,荧光绿", Panel(ctrls, "prop_1627207").VText);
                Assert.Equal("S,M", Panel(ctrls, "prop_20509").VText);
                // The SKU grid's columns are PageData's headers followed by its inputs.
                Assert.Equal(new[] { "颜色分类", "尺码", "价格", "数量" }, All<DataGridView>(Panel(ctrls, "sku")).Single().Columns.Cast<DataGridViewColumn>().Select(c => c.HeaderText));
                form.Close();

                form = Panels(pdc, "宝贝属性", TaobaoTests.Good(), out ctrls);
                var brand = Panel(ctrls, "prop_20000");
                // The brand text comes from the good's 品牌 property. The 系列 sub-panel is built from
                // the async subProps that the brand search returns for AA.
                Assert.Equal("AA", All<TextBox>(brand).Single().Text);
                Assert.Equal("系列", brand.SubPtPanel.Single().Title);
                Assert.Equal("棉", All<ComboBox>(Panel(ctrls, "prop_1")).Single().Text);
                form.Close();
            }
            // a brand search that answers without data leaves the brand without sub-panels
            using (TaobaoTests.PublishProxy().On(TaobaoTests.BrandSearch, "{}"))
            {
                List<Control> ctrls;
                var form = Panels(new TaobaoTools().getPublish(TaobaoTests.CateId), "宝贝属性", TaobaoTests.Good(), out ctrls);
                Assert.Empty(Panel(ctrls, "prop_20000").SubPtPanel);
                form.Close();
            }
        }

        [Fact]
        public void ColourDialogSavesTwoColoursAndRestoresThem()
        {
            using (TaobaoTests.PublishProxy())
            {
                // FrmColorSelet keeps its palette and results in static fields that every instance
                // reads. They are reset here so the dialog starts empty.
                var colours = new TaobaoTools().getPublish(TaobaoTests.CateId).SmartMatch("颜色分类", true).Single();
                FrmColorSelet.ColorGroups = colours.ColorGroups;
                FrmColorSelet.ColorText = "";
                FrmColorSelet.RemarkText = "";
                var f = new FrmColorSelet();
                f.Show();
                var row1 = All<UcColor>(f).Single();
                Button(row1, "选择颜色").PerformClick();
                // The palette swatches are Panels tagged with a ColorDef; clicking the red one
                // fills the row.
                Click(All<Panel>(f).First(p => p.Tag is ColorDef && ((ColorDef)p.Tag).Text == "红色"));
                row1.Text = "备注\"1";
                Assert.True(row1.Checked);
                // Filling a row checks it and adds a new unchecked row for the next colour.
                var row2 = All<UcColor>(f).Single(r => !r.Checked);
                Button(row2, "选择颜色").PerformClick();
                // The text box with MaxLength 6 is the custom colour input. The quote tests
                // escaping through to the JSON below.
                All<TextBox>(f).First(t => t.MaxLength == 6).Text = "荧\"光绿";
                Button(f, "使用自定义颜色").PerformClick();
                // Two filled rows plus the trailing empty one.
                Assert.Equal(3, All<UcColor>(f).Count());
                Button(f, "保存").PerformClick();
                // The custom colour gets value -100002 and custom true. Quotes are escaped in both
                // text and remark.
                Assert.Equal(@"[{""value"":""28326"",""text"":""红色"",""remark"":""备注\""1"",""custom"":false,""imgUrl"":""""},{""value"":""-100002"",""text"":""荧\""光绿"",""remark"":"""",""custom"":true,""imgUrl"":""""}]", FrmColorSelet.SubmitDataStr);
                Assert.Equal("红色,荧\"光绿", FrmColorSelet.ColorText);
                // Remarks are joined like the colours, so the custom colour's empty remark leaves
                // a trailing comma.
                Assert.Equal("备注\"1,", FrmColorSelet.RemarkText);
                Assert.Equal("28326,-100002", FrmColorSelet.ColorValues);

                // A new dialog rebuilds its rows from the static state the save left behind: the
                // chosen colours plus an empty row.
                var f2 = new FrmColorSelet();
                f2.Show();
                var rows = All<UcColor>(f2).ToList();
                Assert.Equal(new[] { "红色", "荧\"光绿", "选择颜色" }, rows.Select(r => r.ColorText));
                Assert.Equal(new[] { true, true, false }, rows.Select(r => r.Checked));
                Assert.Equal(new[] { false, true, false }, rows.Select(r => r.IsCustom));
                Assert.Equal("28326", rows[0].Value);
                Assert.Equal("备注\"1", rows[0].Text);
                // The red row's swatch colour is the palette's #FF0000.
                Assert.Equal(System.Drawing.Color.FromArgb(255, 0, 0).ToArgb(), rows[0].SelectColor.ToArgb());
                f2.Close();
            }
        }
        [Fact]
        public void SpecDialogsHandBackWhatThePanelsSubmit()
        {
            using (TaobaoTests.PublishProxy())
            {
                var pdc = new TaobaoTools().getPublish(TaobaoTests.CateId);
                var good = TaobaoTests.Good();
                // Removing the colours gives the colour panel nothing to show.
                good.Specification.Remove("颜色分类");
                List<Control> ctrls;
                var form = Panels(pdc, "宝贝规格", good, out ctrls);

                // a good without colours: the colour dialog saves an empty list
                var colour = Panel(ctrls, "prop_1627207");
                FrmColorSelet.ColorText = "";
                WhenShown<FrmColorSelet>(f => Button(f, "保存").PerformClick());
                Button(colour, "选择颜色").PerformClick();
                // With no colours chosen, the panel submits an empty array.
                Assert.Equal("\"prop_1627207\":[]", colour.SubmitStr);

                var list = Panel(ctrls, "prop_122216");
                // The panel's first text box takes a custom entry, which is submitted with value
                // 30001 alongside the checked option.
                All<TextBox>(list).First().Text = "自选\"款";
                WhenShown<FrmMutiSelect>(f =>
                {
                    All<ListView>(f).Single().Items.Cast<ListViewItem>().Single(i => i.Text == "套餐一").Checked = true;
                    Button(f, "保存").PerformClick();
                });
                Button(list, "选择设置").PerformClick();
                // SubmitStr is a JSON fragment of the form "id":value, so it is wrapped in braces
                // before parsing.
                Assert.Equal(new[] { "套餐一:6536026", "自选\"款:30001" }, JObject.Parse("{" + list.SubmitStr + "}")["prop_122216"].Select(c => c["text"] + ":" + c["value"]));
                Assert.Equal("套餐一,自选\"款", list.VText);
                Assert.Equal("6536026,30001", list.Value);

                var size = Panel(ctrls, "prop_20509");
                // The size dialog starts with the good's S and M. The test checks L and adds a
                // custom size before saving.
                WhenShown<FrmSizeSelect>(f =>
                {
                    All<ListView>(f).Single().Items.Cast<ListViewItem>().Single(i => i.Text == "L").Checked = true;
                    All<TextBox>(f).Single().Text = "XX\"L";
                    Button(f, "添加自定义尺码").PerformClick();
                    Button(f, "保存").PerformClick();
                });
                Button(size, "选择尺码").PerformClick();
                var o = JObject.Parse("{" + size.SubmitStr + "}");
                Assert.Equal("cn", (string)o["size_radio"]);
                // Sizes appear in option order; the custom size gets its own list with value
                // -20001.
                Assert.Equal(new[] { "28314:S", "28315:M", "28316:L" }, o["size_cn"].Select(c => c["value"] + ":" + c["text"]));
                Assert.Equal(new[] { "-20001:XX\"L" }, o["customSize"].Select(c => c["value"] + ":" + c["text"]));
                Assert.False((bool)o["sizeMapping"]["isShow"]);
                // The panel's text box lists standard and custom sizes together, comma-joined.
                Assert.Equal("S,M,L,XX\"L", All<TextBox>(size).First().Text);
                form.Close();
            }
        }

        [Fact]
        public void BrandDialogAndComboHandBackTheChoice()
        {
            using (var proxy = TaobaoTests.PublishProxy())
            {
                var pdc = new TaobaoTools().getPublish(TaobaoTests.CateId);
                List<Control> ctrls;
                var form = Panels(pdc, "宝贝属性", TaobaoTests.Good(), out ctrls);
                var brand = Panel(ctrls, "prop_20000");
                // Cleared so the assertion below shows that choosing a brand rebuilds the
                // sub-panels from the search result.
                brand.SubPtPanel.Clear();
                WhenShown<FrmSelectBrand>(f =>
                {
                    // The dialog opens with the current brand. Searching sends the text after q=,
                    // and the list shows both brands of the fake reply whatever the query.
                    Assert.Equal("AA", All<TextBox>(f).Single().Text);
                    All<TextBox>(f).Single().Text = "B";
                    Button(f, "搜索").PerformClick();
                    var lb = All<ListBox>(f).Single();
                    Assert.Equal(new[] { "AA", "BB" }, lb.Items.Cast<string>());
                    lb.SelectedItem = "AA";
                    Button(f, "确定").PerformClick();
                });
                Button(brand, "选择").PerformClick();
                // Sent gives the recorded request for that URL, whose query ends with the search
                // text and mode.
                Assert.EndsWith("&q=B&mode=search", proxy.Sent(TaobaoTests.BrandSearch).Url);
                Assert.Equal("AA", FrmSelectBrand.BrandStr);
                Assert.Equal("\"prop_20000\":{\"text\":\"AA\",\"value\":\"1\"}", brand.SubmitStr);
                Assert.Equal("系列", brand.SubPtPanel.Single().Title);

                var fabric = Panel(ctrls, "prop_1");
                var combo = All<ComboBox>(fabric).Single();
                // Index 0 is a blank item, so the options start at 1: 棉 at 1 and 麻 at 2. 麻 carries
                // async subProps, which adds the 麻含量 sub-panel.
                combo.SelectedIndex = 2;
                Assert.Equal("\"prop_1\":{\"text\":\"麻\",\"value\":\"12\"}", fabric.SubmitStr);
                Assert.Equal("麻含量", fabric.SubPtPanel.Single().Title);
                combo.SelectedIndex = 1;
                Assert.Equal("11", fabric.Value);
                // the blank item clears the choice
                combo.SelectedIndex = 0;
                Assert.Equal("", fabric.SubmitStr);
                Assert.Equal("", fabric.Value);
                form.Close();
            }
        }
    }
}
