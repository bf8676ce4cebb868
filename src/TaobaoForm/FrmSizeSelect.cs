/*
 * Edits the sizes of a size frame whose child controls are in SizeUic.Items. On load it lists
 * every option of each sku_size child, giving each item the child's ID as Name and the option
 * value as Tag. It then checks the entries named in Txt's comma list and adds unknown names as
 * custom sizes. On save it builds one JSON fragment per relevant child, in SizeUic.Items order,
 * into the static SubmitStr. It also writes the checked texts and values back into Txt.Text and
 * Txt.Tag.
 */
using PTTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Windows.Forms;
using TaoBaoModel;

namespace TaobaoForm
{
    /// <summary>
    /// Size picker for a size frame (sku_radio, sku_size, sku_custom_size, size_template). The
    /// caller sets SizeUic and Txt; the chosen sizes go back into Txt and SubmitStr holds the
    /// frame's "id":value fragments.
    /// </summary>
    public class FrmSizeSelect : Form
    {
        public static string SubmitStr = "";
        public UIControl SizeUic = null;
        public TextBox Txt = null;
        /// <summary>
        /// 自定义尺码从-20001开始编号
        /// </summary>
        private int SizeIndex = 20000;
        private ListView listView1 = new ListView();
        private TextBox txtCustom = new TextBox();
        private Button butAdd = new Button();
        private Button butSave = new Button();

        public FrmSizeSelect()
        {
            Text = "选择尺码";
            ClientSize = new System.Drawing.Size(428, 420);
            listView1.CheckBoxes = true;
            listView1.View = View.List;
            listView1.SetBounds(0, 0, 428, 330);
            txtCustom.SetBounds(8, 340, 200, 23);
            butAdd.SetBounds(216, 339, 100, 25);
            butAdd.Text = "添加自定义尺码";
            // Commas are removed because Txt keeps sizes as a comma-separated list. Blank input
            // adds nothing but still clears the box.
            butAdd.Click += (s, e) => { if (txtCustom.Text.Trim() != "") AddCustom(txtCustom.Text.Replace(",", "").Trim()); txtCustom.Text = ""; };
            butSave.SetBounds(172, 380, 84, 28);
            butSave.Text = "保存";
            butSave.Click += ButSave_Click;
            Controls.AddRange(new Control[] { listView1, txtCustom, butAdd, butSave });
            Load += FrmSizeSelect_Load;
        }

        private void FrmSizeSelect_Load(object sender, EventArgs e)
        {
            if (SizeUic != null)
            {
                // Only sku_size children supply listed options; sku_custom_size and the other
                // child types add none here.
                foreach (UIControl u in SizeUic.Items.Where(u => u.Type == "sku_size"))
                {
                    foreach (Option opt in u.Options)
                    {
                        ListViewItem it = new ListViewItem(opt.Text);
                        it.Name = u.ID;
                        it.Tag = opt.Value;
                        listView1.Items.Add(it);
                    }
                }
            }
            if (Txt != null)
            {
                foreach (string s in Txt.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
                {
                    // Texts are compared after trimming, and the first listed item with that text
                    // is checked.
                    ListViewItem it = listView1.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text.Trim() == s.Trim());
                    if (it != null)
                        it.Checked = true;
                    else
                        AddCustom(s.Trim());
                }
            }
        }

        private void AddCustom(string text)
        {
            // Custom entries belong to the first sku_custom_size child. Without one their Name is
            // empty, so no fragment in ButSave_Click includes them, although they still go into
            // Txt.
            UIControl cus = SizeUic == null ? null : SizeUic.Items.FirstOrDefault(u => u.Type == "sku_custom_size");
            // Incrementing before use makes the custom values -20001, -20002 and so on.
            SizeIndex++;
            ListViewItem it = new ListViewItem(text);
            it.Name = cus == null ? "" : cus.ID;
            it.Tag = "-" + SizeIndex.ToString();
            it.Checked = true;
            listView1.Items.Add(it);
        }

        private void ButSave_Click(object sender, EventArgs e)
        {
            // Checked items keep list order, which becomes the order of the sizes written to Txt.
            List<ListViewItem> chosen = listView1.Items.Cast<ListViewItem>().Where(i => i.Checked).ToList();
            List<string> parts = new List<string>();
            if (SizeUic != null)
            {
                foreach (UIControl u in SizeUic.Items)
                {
                    // For a radio child, the first option whose value occurs inside the Name of a
                    // checked item belonging to a sku_size child is chosen. For example, a checked
                    // item named size_123 selects option 123. With no match, the first option is
                    // used.
                    if (u.Type == "sku_radio" && u.Options.Count > 0)
                    {
                        // the size group whose sku_size holds the chosen sizes
                        Option opt = u.Options.FirstOrDefault(o => chosen.Any(i => i.Name.IndexOf(o.Value) >= 0 && SizeUic.Items.Any(s => s.ID == i.Name && s.Type == "sku_size"))) ?? u.Options[0];
                        parts.Add("\"" + u.ID + "\":\"" + opt.Value + "\"");
                    }
                    else if (u.Type == "size_template")
                    {
                        // A size template is always sent with isShow false.
                        parts.Add("\"" + u.ID + "\":{\"isShow\":false}");
                    }
                    else if (u.Type == "sku_size" || u.Type == "sku_custom_size")
                    {
                        // Each checked item of this child becomes one value/text/remark object.
                        // The text is escaped for JavaScript strings, so quotes or backslashes in
                        // it keep the JSON valid.
                        string opts = string.Join(",", chosen.Where(i => i.Name == u.ID).Select(i => "{\"value\":\"" + i.Tag + "\",\"text\":\"" + HttpUtility.JavaScriptStringEncode(i.Text) + "\",\"remark\":\"\"}"));
                        // A child with no checked items is left out of SubmitStr entirely.
                        if (opts != "")
                        {
                            parts.Add("\"" + u.ID + "\":[" + opts + "]");
                        }
                    }
                }
            }
            // SubmitStr has no surrounding braces; it is a comma-separated list of members such as
            // "a":"1","b":[...], so it has to be placed inside an enclosing object.
            SubmitStr = string.Join(",", parts);
            if (Txt != null)
            {
                Txt.Text = string.Join(",", chosen.Select(i => i.Text));
                // Tag receives the values in the same order as the texts, so the two lists line up
                // item by item.
                Txt.Tag = string.Join(",", chosen.Select(i => i.Tag.ToString()));
            }
            // DialogResult is not set, so callers read SubmitStr and Txt rather than the dialog
            // result.
            Close();
        }
    }
}
