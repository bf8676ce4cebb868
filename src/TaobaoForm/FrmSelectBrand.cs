/*
 * Lets the user pick a brand for a Taobao category, either from the options the caller supplies or
 * from a live search. Selection state lives in static fields: the caller sets BrandStr and CateID
 * before showing the form and reads BrandStr and CurrOpt after it closes with OK. A search calls
 * Taobao's upload data endpoint, cuts the JSON array out of the reply and replaces Options with
 * its text/value pairs. Brands that carry an async object are remembered, so that on OK their
 * extra controls are built with TaobaoTools.getExControls.
 */
using Newtonsoft.Json;
using PTTools;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using TaoBaoModel;

namespace TaobaoForm
{
    /// <summary>
    /// Brand picker. The caller fills Options, BrandStr and CateID; on OK, BrandStr holds the
    /// chosen brand and CurrOpt its option, with the brand's extra controls in Items.
    /// </summary>
    public class FrmSelectBrand : Form
    {
        /// <summary>
        /// Static, so the value persists between openings of the dialog and is shared by every
        /// instance.
        /// </summary>
        public static string BrandStr = "";
        public static string CateID = "";
        public static Option CurrOpt = null;
        public Dictionary<string, Option> Options = new Dictionary<string, Option>();
        /// <summary>
        /// 搜索结果中带子属性的品牌(品牌名称, async内容)
        /// </summary>
        private Dictionary<string, string> AsyncDic = new Dictionary<string, string>();
        private TextBox txtSearch = new TextBox();
        private Button butSearch = new Button();
        private ListBox lstBrand = new ListBox();
        private Button butOK = new Button();

        public FrmSelectBrand()
        {
            Text = "选择品牌";
            ClientSize = new System.Drawing.Size(360, 420);
            txtSearch.SetBounds(8, 8, 250, 23);
            butSearch.SetBounds(266, 7, 84, 25);
            butSearch.Text = "搜索";
            butSearch.Click += ButSearch_Click;
            lstBrand.SetBounds(8, 40, 342, 330);
            // Double-clicking a brand works like pressing OK.
            lstBrand.DoubleClick += ButOK_Click;
            butOK.SetBounds(138, 382, 84, 28);
            butOK.Text = "确定";
            butOK.Click += ButOK_Click;
            Controls.AddRange(new System.Windows.Forms.Control[] { txtSearch, butSearch, lstBrand, butOK });
            Load += FrmSelectBrand_Load;
        }

        private void FrmSelectBrand_Load(object sender, EventArgs e)
        {
            // Cleared on every load, so a cancelled dialog leaves CurrOpt null rather than holding
            // the previous pick.
            CurrOpt = null;
            txtSearch.Text = BrandStr;
            FillList();
        }

        private void FillList()
        {
            lstBrand.Items.Clear();
            foreach (string text in Options.Keys)
            {
                lstBrand.Items.Add(text);
            }
            // The previous brand is preselected only while it is still among the options.
            lstBrand.SelectedItem = Options.ContainsKey(BrandStr) ? BrandStr : null;
        }

        /// <summary>
        /// 按输入的文字搜索品牌，结果替换列表
        /// </summary>
        public void ButSearch_Click(object sender, EventArgs e)
        {
            BaseToolsCls bls = new BaseToolsCls();
            string purl = "https://upload.taobao.com/auction/container/get_data.htm?_input_charset=utf-8&_output_charset=utf-8&pid=20000&catId=" + CateID + "&module=query&q=" + Uri.EscapeDataString(txtSearch.Text.Trim()) + "&mode=search";
            // Line breaks are stripped from the reply before the array is searched for.
            string rsd = bls.OpenUrl(purl, "get", "", true, null, Encoding.UTF8).Replace("\r", "").Replace("\n", "");
            List<string> Inputs = BaseTools.str_FindStr(rsd, "data\":[", "]", 0, true, false, false, "[", "]", "", "");
            // When nothing is found the method returns before clearing anything, so a failed or
            // empty search keeps the current list.
            if (Inputs.Count == 0)
            {
                return;
            }
            Options.Clear();
            AsyncDic.Clear();
            foreach (Dictionary<string, object> item in JsonConvert.DeserializeObject<List<Dictionary<string, object>>>(Inputs[0]))
            {
                // Entries lacking text or value are skipped, and a repeated text keeps only its
                // first entry because Options is keyed by text.
                if (!item.ContainsKey("text") || !item.ContainsKey("value") || Options.ContainsKey(item["text"].ToString()))
                {
                    continue;
                }
                Option opt = new Option();
                opt.Text = item["text"].ToString();
                opt.Value = item["value"].ToString();
                Options.Add(opt.Text, opt);
                // An async value that is null, or reads {} once spaces are removed, means the
                // brand has no extra controls.
                if (item.ContainsKey("async") && item["async"] != null && item["async"].ToString().Replace(" ", "") != "{}")
                {
                    AsyncDic.Add(opt.Text, item["async"].ToString());
                }
            }
            FillList();
        }

        private void ButOK_Click(object sender, EventArgs e)
        {
            if (lstBrand.SelectedItem == null)
            {
                MessageBox.Show("请选择品牌！");
                return;
            }
            BrandStr = lstBrand.SelectedItem.ToString();
            // The list is filled only from Options keys, and both change together, so this lookup
            // finds the selected brand.
            CurrOpt = Options[BrandStr];
            if (AsyncDic.ContainsKey(BrandStr))
            {
                CurrOpt.Items = new TaobaoTools().getExControls(AsyncDic[BrandStr]);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
