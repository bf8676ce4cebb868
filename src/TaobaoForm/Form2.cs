/*
 * Two dialogs that hand their result back through static fields. FrmColorSelet needs the static
 * ColorGroups set before it loads, and may also get ColorText, RemarkText and ColorsDic. Load
 * builds a hidden popup that holds a custom-text row, a column of color groups and a flow panel of
 * that group's colors. It then rebuilds one UcColor row for each color already listed in
 * ColorText. Clicking a row's color button makes that row current and shows the popup, and a pick
 * fills the row and hides the popup again. Save turns the checked rows into a JSON array and comma
 * lists. FrmMutiSelect ticks list items that match a bound text box and writes the checked ones
 * back to it.
 */
using AnalysisTools.Control;
using Newtonsoft.Json;
using PTTools;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Web;
using System.Windows.Forms;
using static PTTools.BaseTools;

namespace TaobaoForm
{
    public class FrmColorSelet : Form
    {
        #region 界面上的控件
        private Panel panelEx1;
        private Button ButSave;

        private Panel PanSelectColor;
        private UcColor ucColor1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Must be assigned before the form loads, because Load enumerates it directly.
        /// </summary>
        public static List<TaoBaoModel.ColorGroup> ColorGroups = null;

        #endregion
        #region 变量
        /// <summary>
        /// The row that the popup's picks are written into. It is set by a row's color-button
        /// click, by checking a row, and by Load as it appends each restored row.
        /// </summary>
        private UcColor CurrButton = null;
        /// <summary>
        /// Contract with the caller. SubmitDataStr and ColorValues are reset in Load and filled on
        /// save. ColorText and RemarkText are comma lists that Load reads to restore rows and that
        /// save rewrites.
        /// </summary>
        public static string SubmitDataStr = "";
        public static string ColorText = "";
        public static string RemarkText = "";
        public static string ColorValues = "";
        private FlowLayoutPanel p2 = null;
        private Panel panBack;
        /// <summary>
        /// Text of the group whose colors p2 currently shows, so FillColor can skip the rebuild
        /// when the same group is hovered again.
        /// </summary>
        public string CurrColorGroup = "";
        /// <summary>
        /// Maps color text to image path. Load reads it to restore each row's image, and save
        /// clears it and refills it from the checked rows.
        /// </summary>
        public Dictionary<string, string> ColorsDic = new Dictionary<string, string>();
        /// <summary>
        /// True only while Load runs, so that checking the restored rows does not make
        /// ucColor1_CheckedChanged add or remove rows. Load appends the rows itself.
        /// </summary>
        private bool isInit = true;
        #endregion
        public FrmColorSelet()
        {
            InitializeComponent();
        }
        private void FrmColorSelet_Load(object sender, EventArgs e)
        {
            isInit = true;

            // Restoration starts by filling the designer's row, ucColor1.
            CurrButton = ucColor1;

            SubmitDataStr = "";
            ColorValues = "";


            //生成一个新的分组界面
            PanSelectColor.Top = 0;
            PanSelectColor.Left = 0;
            PanSelectColor.Width = this.Width;
            PanSelectColor.Height = this.Height;
            // The popup covers the whole form and stays hidden until a row's color button is
            // clicked.
            PanSelectColor.Visible = false;

            int index = 0;

            PanSelectColor.Controls.Clear();
            //载入所有的
            Panel pInput = new Panel();
            pInput.Top = 1;
            pInput.Left = 1;
            pInput.Width = this.Width;
            pInput.Height = 30;
            pInput.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            PanSelectColor.Controls.Add(pInput);
            Label Label = new Label();
            Label.Top = 4;
            Label.Left = 3;
            Label.Text = "自定义颜色";
            Label.AutoSize = true;
            pInput.Controls.Add(Label);
            //加一个输入框
            TextBox txt = new TextBox();
            txt.Top = 1;
            txt.Left = Label.Left + Label.Width + 5;
            txt.Width = 120;
            // Custom color text is limited to six characters.
            txt.MaxLength = 6;
            // Keeps the sibling button disabled while the box is empty.
            txt.TextChanged += Txb_TextChanged;
            pInput.Controls.Add(txt);
            //加一个按钮
            Button Button = new Button();
            Button.Top = 1;
            Button.Left = txt.Left + txt.Width + 5;
            Button.Width = 100;
            Button.Height = 23;
            Button.Text = "使用自定义颜色";
            Button.Enabled = false;
            Button.Click += But_Click;
            pInput.Controls.Add(Button);


            // p2 sits right of the group column, whose panels are 80 wide at left 3, and starts
            // under the 30-high custom-text row.
            p2 = new FlowLayoutPanel();
            p2.BorderStyle = BorderStyle.Fixed3D;
            p2.BackColor = Color.White;
            p2.Top = 30;
            p2.Left = 85;
            p2.Width = this.Width - 82;
            p2.Height = PanSelectColor.Height - 3;
            p2.Click += P2_Click;
            PanSelectColor.Controls.Add(p2);

           
            // Group panels stack 25 pixels apart from y=30, so the third group (index 2) sits at
            // 30+2*25=80. Each panel's Tag holds its group so the hover handlers can fill p2.
            foreach (TaoBaoModel.ColorGroup cg in ColorGroups)
            {
                Panel pan = new Panel();
                pan.Tag = cg;
                pan.BackColor = Color.White;
                pan.Width = 80;
                pan.Height = 25;
                pan.Top = 30 + index * pan.Height;
                pan.Left = 3;
                pan.MouseLeave += Pan_MouseLeave;
                pan.MouseEnter += Pan_MouseEnter;
                PictureBox PictureBox = new PictureBox();
                PictureBox.BorderStyle = BorderStyle.Fixed3D;
                PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                PictureBox.MouseEnter += L2_MouseEnter;
                PictureBox.MouseLeave += L2_MouseLeave;
                PictureBox.Left = 0;
                PictureBox.Width = 15;
                PictureBox.Height = 18;
                PictureBox.Top = 3;
                // An RGB value containing '#' is parsed into a swatch color. One starting with
                // "//" is a protocol-relative image URL, loaded with "http:" prefixed. Any other
                // value leaves the swatch blank.
                if (cg.RGB.IndexOf("#") >= 0)
                {
                    Color c = cg.RGB.ConvertColor();
                    PictureBox.BackColor = c;
                }
                else if (cg.RGB.IndexOf("//") == 0)
                {
                    PictureBox.ImageLocation = "http:" + cg.RGB;
                }
                pan.Controls.Add(PictureBox);
                Label lb = new Label();
                lb.MouseLeave += L2_MouseLeave;
                lb.MouseEnter += L2_MouseEnter;
                lb.Text = cg.Text;
                lb.Top = 3;
                lb.Left = PictureBox.Left + PictureBox.Width + 5;
                pan.Controls.Add(lb);

                PanSelectColor.Controls.Add(pan);
                // Simulates a hover on the first group so its colors show as soon as the popup
                // opens.
                if (index == 0)
                {
                    Pan_MouseEnter(pan, null);
                }
                index++;
            }
           
            // Each saved color name is looked up by text across all groups. A match restores its
            // value and color; a name with no match becomes a custom row with a wheat swatch.
            if (ColorText != "")
            {
                string[] colores = ColorText.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                // Empty entries are kept here so that the n-th remark pairs with the n-th color.
                // For example, ColorText "红,蓝" with RemarkText ",深" gives 红 an empty remark and 蓝
                // "深". Missing trailing remarks become "".
                string[] remarks = RemarkText.Split(",".ToCharArray()); //备注
                int numRemart = 0;
                foreach (string s in colores)
                {
                    bool isFind = false;
                    foreach (TaoBaoModel.ColorGroup cg in ColorGroups)
                    {
                        foreach (TaoBaoModel.ColorDef col in cg.Colors)
                        {
                            if (col.Text == s)
                            {
                                isFind = true;
                                CurrButton.ColorText = col.Text;
                                if (col.RGB.IndexOf("#") >= 0)
                                {
                                    CurrButton.SelectColor = col.RGB.ConvertColor();
                                }
                                CurrButton.Value = col.Value;
                                CurrButton.Text = numRemart>=remarks.Length?"":remarks[numRemart];
                                CurrButton.Checked = true;
                                if (ColorsDic.ContainsKey(col.Text))
                                {
                                    CurrButton.ImagePath = ColorsDic[s];
                                }
                                break;
                            }
                        }
                        if (isFind)
                        {
                            break;
                        }
                    }
                    if(!isFind)
                    {
                        CurrButton.ColorText = s;
                        CurrButton.SelectColor = Color.Wheat;
                        CurrButton.Text = numRemart >= remarks.Length ? "" : remarks[numRemart];
                        CurrButton.IsCustom = true;
                        CurrButton.Checked = true;
                        if (ColorsDic.ContainsKey(s))
                        {
                            CurrButton.ImagePath = ColorsDic[s];
                        }

                    }
                    // After each restored color a fresh row is appended and made current, so the
                    // list always ends with one empty row.
                    CurrButton = AddColorCtr();
                    numRemart++;
                }
               
            }
             isInit = false;
        }
        /// <summary>
        /// Applies the typed text from the same row panel as a custom color on the current row.
        /// </summary>
        private void But_Click(object sender, EventArgs e)
        {
            Button but = (Button)sender;
            Panel f = (Panel)but.Parent;
            foreach (Control c in f.Controls)
            {
                if (c is TextBox)
                {
                    // Commas are stripped because color texts are later joined into comma lists.
                    // Value is cleared, since custom colors get a generated value on save.
                    CurrButton.ColorText = c.Text.Replace(",", "");
                    CurrButton.SelectColor = Color.Wheat;
                    CurrButton.IsCustom = true;
                    CurrButton.Value = "";
                    break;
                }
            }
            // Hiding the popup runs PanSelectColor_VisibleChanged, which rejects a text that
            // another row already uses.
            CurrButton.Checked = true;
            PanSelectColor.Hide();
        }
        /// <summary>
        /// Finds the button inside the same row panel as the text box and enables it only when the
        /// box holds text.
        /// </summary>
        private void Txb_TextChanged(object sender, EventArgs e)
        {
            TextBox txb = (TextBox)sender;
            Panel f = (Panel)txb.Parent;
            foreach (Control c in f.Controls)
            {
                if (c is Button)
                {
                    if (txb.Text == "")
                    {
                        c.Enabled = false;
                    }
                    else
                    {
                        c.Enabled = true;
                    }
                    break;
                }
            }
        }
        //色系选型
        private void P2_Click(object sender, EventArgs e)
        {
            // A click on p2 itself, outside any color, puts the current row back to the
            // placeholder text and unchecks it.
            CurrButton.ColorText = "选择颜色";
            CurrButton.SelectColor = this.BackColor;
            CurrButton.Checked = false;
            PanSelectColor.Hide();
        }
        /// <summary>
        /// Rebuilds p2 with one 90x25 panel per color in the group, keeping p2 hidden during the
        /// rebuild.
        /// </summary>
        private void FillColor(TaoBaoModel.ColorGroup cg)
        {
            // The cache key is the group's Text, so two groups with the same Text would not switch
            // the displayed colors.
            if (this.CurrColorGroup == cg.Text) return;
            p2.Hide();
            p2.Controls.Clear();
            foreach (TaoBaoModel.ColorDef color in cg.Colors)
            {
                Panel pan = new Panel();
                pan.Tag = color;
                pan.BackColor = Color.White;
                pan.Width = 90;
                pan.Height = 25;
                pan.MouseLeave += Pan_MouseLeave;
                pan.MouseEnter += Pan_MouseEnter2;
                pan.Click += Pan_Click;
                PictureBox PictureBox = new PictureBox();
                PictureBox.BorderStyle = BorderStyle.Fixed3D;
                PictureBox.SizeMode = PictureBoxSizeMode.StretchImage;
                PictureBox.MouseEnter += L2_MouseEnter2;
                PictureBox.MouseLeave += L2_MouseLeave;
                PictureBox.Click += L2_Click;
                PictureBox.Left = 0;
                PictureBox.Width = 15;
                PictureBox.Height = 18;
                PictureBox.Top = 3;
                // The swatch kind is chosen by the group's RGB, not the color's. '#' in the
                // group's value parses each color's RGB as a color, and "//" loads each color's
                // RGB as an image.
                if (cg.RGB.IndexOf("#") >= 0)
                {
                    Color c = color.RGB.ConvertColor();
                    PictureBox.BackColor = c;
                }
                else if (cg.RGB.IndexOf("//") == 0)
                {
                    PictureBox.ImageLocation = "http:" + color.RGB;
                }
                pan.Controls.Add(PictureBox);

                Label lb = new Label();
                lb.MouseLeave += L2_MouseLeave;
                lb.MouseEnter += L2_MouseEnter2;
                lb.Click += L2_Click;
                lb.Text = color.Text;
                lb.Top = 3;
                lb.Left = PictureBox.Left + PictureBox.Width + 5;
                pan.Controls.Add(lb);
                p2.Controls.Add(pan);
            }
            p2.Show();
            this.CurrColorGroup = cg.Text;
        }
        /// <summary>
        /// Copies the clicked color into the current row and closes the popup. For image-based
        /// colors without '#', SelectColor keeps its old value.
        /// </summary>
        private void Pan_Click(object sender, EventArgs e)
        {
            Panel pan = (Panel)sender;
            TaoBaoModel.ColorDef col = (TaoBaoModel.ColorDef)pan.Tag;
            CurrButton.ColorText = col.Text;
            CurrButton.Value = col.Value;
            if (col.RGB.IndexOf("#") >= 0)
            {
                Color c = col.RGB.ConvertColor();
                CurrButton.SelectColor = c;
            }
            CurrButton.Checked = true;
            PanSelectColor.Hide();
        }
        /// <summary>
        /// Handles clicks on a swatch or label by reading the ColorDef from the parent panel's Tag,
        /// so it gives the same result as Pan_Click.
        /// </summary>
        private void L2_Click(object sender, EventArgs e)
        {
            Control pc = (Control)sender;
            Panel pan = (Panel)pc.Parent;
            TaoBaoModel.ColorDef col = (TaoBaoModel.ColorDef)pan.Tag;
            CurrButton.ColorText = col.Text;
            CurrButton.Value = col.Value;
            if (col.RGB.IndexOf("#") >= 0)
            {
                Color c = col.RGB.ConvertColor();
                CurrButton.SelectColor = c;
            }
            CurrButton.Checked = true;
            PanSelectColor.Hide();
        }
        /// <summary>
        /// Appends a row one row-height plus one pixel below the lowest existing row. For example,
        /// a 40-high new row under a row at Top 41 lands at 40+41+1=82. It wires the same two
        /// handlers as the designer's row.
        /// </summary>
        private UcColor AddColorCtr()
        {
            int maxIndex = 0;
            foreach (Control c in this.panBack.Controls)
            {
                if (c is UcColor && c.Top > maxIndex)
                {
                    maxIndex = c.Top;
                }
            }
            UcColor c1 = new UcColor();
            c1.Top = c1.Height + maxIndex + 1;
            c1.Left = 4;
            c1.ColorButtonClick += ucColor1_ColorButtonClick;
            c1.CheckedChanged += ucColor1_CheckedChanged;
            panBack.Controls.Add(c1);
            return c1;
        }
        /// <summary>
        /// Highlights the group and shows its colors in p2.
        /// </summary>
        private void Pan_MouseEnter(object sender, EventArgs e)
        {
            Panel pan = (Panel)sender;
            pan.BackColor = Color.Wheat;
            TaoBaoModel.ColorGroup cg = (TaoBaoModel.ColorGroup)pan.Tag;
            FillColor(cg);
        }
        private void Pan_MouseEnter2(object sender, EventArgs e)
        {
            Panel pan = (Panel)sender;
            pan.BackColor = Color.Wheat;
        }
        private void Pan_MouseLeave(object sender, EventArgs e)
        {
            Panel pan = (Panel)sender;
            pan.BackColor = Color.White;
        }

        /// <summary>
        /// Hover on a swatch or label acts on the parent group panel, so it behaves like hovering
        /// the panel itself.
        /// </summary>
        private void L2_MouseEnter(object sender, EventArgs e)
        {
            Control pc = (Control)sender;
            Panel pan = (Panel)pc.Parent;
            pan.BackColor = Color.Wheat;
            TaoBaoModel.ColorGroup cg = (TaoBaoModel.ColorGroup)pan.Tag;
            FillColor(cg);
        }
        private void L2_MouseEnter2(object sender, EventArgs e)
        {
            Control pc = (Control)sender;
            Panel pan = (Panel)pc.Parent;
            pan.BackColor = Color.Wheat;
        }
        /// <summary>
        /// Restores white on the parent panel. It is shared by group and color children.
        /// </summary>
        private void L2_MouseLeave(object sender, EventArgs e)
        {
            Control pc = (Control)sender;
            Panel pan = (Panel)pc.Parent;
            pan.BackColor = Color.White;
        }

        /// <summary>
        /// Makes the clicked row current and raises the popup above the row list.
        /// </summary>
        private void ucColor1_ColorButtonClick(object sender, EventArgs e)
        {
            CurrButton = (UcColor)sender;
            PanSelectColor.Show();
            PanSelectColor.BringToFront();
        }

        /// <summary>
        /// When the popup hides, a current row whose text matches another row reopens the popup
        /// with a warning. The placeholder text is exempt, so several empty rows can coexist.
        /// </summary>
        private void PanSelectColor_VisibleChanged(object sender, EventArgs e)
        {
            if (!PanSelectColor.Visible)
            {
                foreach (Control c in this.panBack.Controls)
                {
                    if (c is UcColor)
                    {
                        UcColor cc = (UcColor)c;
                        if (CurrButton != cc && CurrButton.ColorText == cc.ColorText && CurrButton.ColorText!="选择颜色")
                        {
                            MessageBox.Show(this, "与其它颜色重复，请修改");
                            PanSelectColor.Show();
                            PanSelectColor.BringToFront();
                            break;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Skipped during Load. Checking a row makes it current and appends a new empty row.
        /// Unchecking removes the row and closes the gap, and an emptied list gets a new row.
        /// </summary>
        private void ucColor1_CheckedChanged(object sender, EventArgs e)
        {
            if (isInit)
            {
                return;
            }
            UcColor cc = (UcColor)sender;
            if (cc.Checked)
            {
                CurrButton = cc;
                AddColorCtr();
            }
            else
            {
                // Rows below the removed one move up one row-height plus one. For example, with
                // 40-high rows at 0, 41 and 82, removing the one at 41 moves the last row to 41.
                foreach (Control c in this.panBack.Controls)
                {
                    if (c is UcColor)
                    {
                        UcColor cc2 = (UcColor)c;
                        if (cc2.Top > cc.Top)
                        {
                            cc2.Top -= cc2.Height + 1;
                        }

                    }
                }
                this.panBack.Controls.Remove(cc);
                cc.Dispose(); cc = null;
            }
            if (this.panBack.Controls.Count == 0)
            {
                AddColorCtr();
            }

           
        }

        /// <summary>
        /// Walks panBack's rows in collection order and builds the JSON array, the color-text list
        /// and the remark list in parallel.
        /// </summary>
        private void ButSave_Click(object sender, EventArgs e)
        {
            StringBuilder sbSubJson = new StringBuilder("[");
            StringBuilder sbSubText = new StringBuilder();
            StringBuilder sbSubText2 = new StringBuilder();
            // Counts every control, checked or not, so a custom row's generated value depends on
            // its position. For example, a custom third control gets "-100003".
            int index = 1;
            ColorsDic.Clear();
            foreach (Control c in this.panBack.Controls)
            {
                if (c is UcColor)
                {
                    UcColor cc = (UcColor)c;
                    if (cc.Checked)
                    {
                        // A checked row still showing the placeholder aborts the save before any
                        // static field is written.
                        if (cc.ColorText == "选择颜色")
                        {
                            MessageBox.Show("请选择颜色！");
                            return;
                        }
                        // This relies on checked rows having distinct texts, which the popup's
                        // duplicate check enforces when a pick is made.
                        ColorsDic.Add(cc.ColorText, cc.ImagePath);
                        if (sbSubJson.ToString() == "[")
                        {
                            sbSubJson.Append("{");
                            // Text and remark are JavaScript-escaped, and imgUrl is always written
                            // as an empty string.
                            sbSubJson.AppendFormat("\"value\":\"{0}\",\"text\":\"{1}\",\"remark\":\"{2}\",\"custom\":{3},\"imgUrl\":\"\"",
                                 cc.IsCustom ? "-10000" + index.ToString() : cc.Value, HttpUtility.JavaScriptStringEncode(cc.ColorText), HttpUtility.JavaScriptStringEncode(cc.Text), cc.IsCustom ? "true" : "false");
                            sbSubJson.Append("}");
                            sbSubText.Append(cc.ColorText);
                            sbSubText2.Append(cc.Text);
                            ColorValues = cc.IsCustom ? "-10000" + index.ToString() : cc.Value;
                        }
                        else
                        {
                            sbSubJson.Append(",{");
                            sbSubJson.AppendFormat("\"value\":\"{0}\",\"text\":\"{1}\",\"remark\":\"{2}\",\"custom\":{3},\"imgUrl\":\"\"",
                                cc.IsCustom ? "-10000" + index.ToString() : cc.Value, HttpUtility.JavaScriptStringEncode(cc.ColorText), HttpUtility.JavaScriptStringEncode(cc.Text), cc.IsCustom ? "true" : "false");
                            sbSubJson.Append("}");
                            sbSubText.Append(","+cc.ColorText);
                            sbSubText2.Append("," + cc.Text);
                            ColorValues += "," + (cc.IsCustom ? "-10000" + index.ToString() : cc.Value);
                        }
                    }
                }
                index++;
            }
            // The array is appended rather than assigned. Load resets it, so one save per showing
            // yields a single array, and no checked rows gives "[]".
            FrmColorSelet.SubmitDataStr += sbSubJson.ToString() + "]";
            FrmColorSelet.RemarkText = sbSubText2.ToString();
            FrmColorSelet.ColorText = sbSubText.ToString();
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. PanSelectColor is small here and is resized to the whole form in Load,
        /// and ucColor1 starts unchecked with the placeholder text.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEx1 = new System.Windows.Forms.Panel();
            this.ButSave = new System.Windows.Forms.Button();
            this.PanSelectColor = new System.Windows.Forms.Panel();
            this.panBack = new System.Windows.Forms.Panel();
            this.ucColor1 = new AnalysisTools.Control.UcColor();
            this.panelEx1.SuspendLayout();
            this.panBack.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.ButSave);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx1.Location = new System.Drawing.Point(0, 539);
            this.panelEx1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(567, 49);
            this.panelEx1.TabIndex = 3;
            // 
            // ButSave
            // 
            this.ButSave.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButSave.Location = new System.Drawing.Point(232, 9);
            this.ButSave.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ButSave.Name = "ButSave";
            this.ButSave.Size = new System.Drawing.Size(84, 28);
            this.ButSave.TabIndex = 0;
            this.ButSave.Text = "保存";
            this.ButSave.Click += new System.EventHandler(this.ButSave_Click);
            // 
            // PanSelectColor
            // 
            this.PanSelectColor.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.PanSelectColor.Location = new System.Drawing.Point(459, 330);
            this.PanSelectColor.Name = "PanSelectColor";
            this.PanSelectColor.Size = new System.Drawing.Size(61, 52);
            this.PanSelectColor.TabIndex = 10;
            this.PanSelectColor.Visible = false;
            this.PanSelectColor.VisibleChanged += new System.EventHandler(this.PanSelectColor_VisibleChanged);
            // 
            // panBack
            // 
            this.panBack.AutoScroll = true;
            this.panBack.Controls.Add(this.ucColor1);
            this.panBack.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panBack.Location = new System.Drawing.Point(0, 0);
            this.panBack.Name = "panBack";
            this.panBack.Size = new System.Drawing.Size(567, 539);
            this.panBack.TabIndex = 12;
            // 
            // ucColor1
            // 
            this.ucColor1.Checked = false;
            this.ucColor1.ColorText = "选择颜色";
            this.ucColor1.ImagePath = "";
            this.ucColor1.IsCustom = false;
            this.ucColor1.Location = new System.Drawing.Point(4, 0);
            this.ucColor1.Name = "ucColor1";
            this.ucColor1.SelectColor = System.Drawing.SystemColors.Control;
            this.ucColor1.Size = new System.Drawing.Size(515, 40);
            this.ucColor1.TabIndex = 12;
            this.ucColor1.Value = null;
            this.ucColor1.ColorButtonClick += new System.EventHandler(this.ucColor1_ColorButtonClick);
            this.ucColor1.CheckedChanged += new System.EventHandler(this.ucColor1_CheckedChanged);
            // 
            // FrmColorSelet
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(567, 588);
            this.Controls.Add(this.panBack);
            this.Controls.Add(this.PanSelectColor);
            this.Controls.Add(this.panelEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmColorSelet";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "颜色分类";
            this.Load += new System.EventHandler(this.FrmColorSelet_Load);
            this.panelEx1.ResumeLayout(false);
            this.panBack.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }


    /// <summary>
    /// Multi-select dialog over a checkbox list bound to a caller's text box through Txt.
    /// </summary>
    public class FrmMutiSelect : Form
    {
        #region 标准函数
        private System.Windows.Forms.ListView listView1;
        private Panel panelEx1;
        private System.Windows.Forms.Button buttonX1;
        /// <summary>
        /// Comma-joined JSON objects without enclosing brackets. It is reset on each save click.
        /// </summary>
        public static string SubmitStr = "";
        /// <summary>
        /// The bound box. Its comma-separated Text preselects items on load, and on save it
        /// receives the checked texts, with their values in Tag.
        /// </summary>
        public TextBox Txt = null;
        /// <summary>
        /// Value given to typed entries that are not in the list, counting up from 30001. These
        /// tags are ints, whereas AddItems stores strings.
        /// </summary>
        private int orderIndex = 30001;
        private System.ComponentModel.IContainer components = null;
        public FrmMutiSelect()
        {
            InitializeComponent();
            // Removes the designer's sample items, so the list holds only what AddItems adds.
            // AddItems must be called before the form loads, because Load matches against the
            // list.
            listView1.Items.Clear();
        }
        private void Form1_Load(object sender, EventArgs e)
        {
            if (Txt != null)
            {
                // Each comma part is compared trimmed against item texts. A match is ticked;
                // otherwise a checked item is added with the untrimmed text. For example, Txt "A,
                // B" with only A listed ticks A and adds " B" with tag 30001.
                string[] tags = Txt.Text.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                foreach (string s in tags)
                {
                    bool isAdd = true;
                    foreach (ListViewItem it in this.listView1.Items)
                    {
                        if (it.Text.Trim() == s.Trim())
                        {
                            it.Checked = true;
                            isAdd = false;
                            break;
                        }
                    }
                    if (isAdd)
                    {
                        ListViewItem it = new ListViewItem();
                        it.Text = s;
                        it.Tag = orderIndex;
                        it.Checked = true;
                        this.listView1.Items.Add(it);
                        orderIndex++;
                    }
                }
            }
        }
        public void setTextBox(TextBox tx)
        {
            this.Txt = tx;
        }

        //自定义方式
        public void AddItems(string text,string value)
        {
            // Text and value are trimmed before storing.
            ListViewItem it = new ListViewItem();
            it.Text = text.Trim();
            it.Tag = value.Trim();
            listView1.Items.Add(it);
        }
         
        /// <summary>
        /// With no bound box, SubmitStr stays empty and the dialog just closes.
        /// </summary>
        private void buttonX1_Click(object sender, EventArgs e)
        {
            SubmitStr = "";
            if (Txt != null)
            {
                string sub = "";
                string vals = "";
                foreach (ListViewItem item in this.listView1.Items)
                {
                    if (item.Checked)
                    {
                        if (sub == "")
                        {
                            sub = item.Text;
                            // Values are written unescaped, unlike the texts. For example, checked
                            // A (tag "1") and B (tag 30001) give Text "A,B", Tag "1,30001" and two
                            // JSON objects in list order.
                            vals = item.Tag.ToString();
                            SubmitStr += "{\"text\":\"" + HttpUtility.JavaScriptStringEncode(item.Text) + "\",\"value\":\"" + item.Tag.ToString() + "\"}";
                        }
                        else
                        {
                            sub += "," + item.Text;
                            vals += "," + item.Tag.ToString();
                            SubmitStr += ",{\"text\":\"" + HttpUtility.JavaScriptStringEncode(item.Text) + "\",\"value\":\"" + item.Tag.ToString() + "\"}";
                        }
                    }
                }
                this.Txt.Text = sub;
                this.Txt.Tag = vals;
            }
            this.Close();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Designer layout. The five sample items added here are cleared in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.listView1 = new System.Windows.Forms.ListView();
            this.panelEx1 = new System.Windows.Forms.Panel();
            this.buttonX1 = new System.Windows.Forms.Button();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            this.listView1.CheckBoxes = true;
            this.listView1.Dock = System.Windows.Forms.DockStyle.Fill;
            System.Windows.Forms.ListViewItem listViewItem1 = new System.Windows.Forms.ListViewItem("11111");
            listViewItem1.StateImageIndex = 0;
            System.Windows.Forms.ListViewItem listViewItem2 = new System.Windows.Forms.ListViewItem("22222");
            listViewItem2.StateImageIndex = 0;
            System.Windows.Forms.ListViewItem listViewItem3 = new System.Windows.Forms.ListViewItem("333333");
            listViewItem3.StateImageIndex = 0;
            System.Windows.Forms.ListViewItem listViewItem4 = new System.Windows.Forms.ListViewItem("444444");
            listViewItem4.StateImageIndex = 0;
            System.Windows.Forms.ListViewItem listViewItem5 = new System.Windows.Forms.ListViewItem("555555");
            listViewItem5.StateImageIndex = 0;
            this.listView1.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            listViewItem1,
            listViewItem2,
            listViewItem3,
            listViewItem4,
            listViewItem5});
            this.listView1.Location = new System.Drawing.Point(0, 0);
            this.listView1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(428, 325);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.List;
            // 
            // panelEx1
            // 
            this.panelEx1.Controls.Add(this.buttonX1);
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelEx1.Location = new System.Drawing.Point(0, 325);
            this.panelEx1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(428, 49);
            this.panelEx1.TabIndex = 2;
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX1.Location = new System.Drawing.Point(180, 9);
            this.buttonX1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.buttonX1.Name = "buttonX1";
            this.buttonX1.Size = new System.Drawing.Size(84, 28);
            this.buttonX1.TabIndex = 0;
            this.buttonX1.Text = "保存";
            this.buttonX1.Click += new System.EventHandler(this.buttonX1_Click);
            // 
            // FrmMutiSelect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 18F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(428, 374);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panelEx1);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("宋体", 10.8F, ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)), System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmMutiSelect";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.panelEx1.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

      
    }
}
