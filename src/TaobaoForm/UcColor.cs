/*
 * A colour row control that exposes its parts directly. Checked, ColorText and SelectColor read
 * and write the check box state, the button caption and the button background, and Text is
 * redirected to the remark box. Button clicks and check-state changes are re-raised as
 * ColorButtonClick and CheckedChanged with the row itself as sender, so one handler can serve many
 * rows. Value, IsCustom and ImagePath are plain properties that the control never reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace AnalysisTools.Control
{
    /// <summary>
    /// One row of the colour list: a check box, a colour button showing the chosen colour and its
    /// name, and a remark box. Text is the remark.
    /// </summary>
    public class UcColor : UserControl
    {
        private CheckBox chkColor = new CheckBox();
        private Button butColor = new Button();
        private TextBox txtRemark = new TextBox();

        public event EventHandler ColorButtonClick;
        public event EventHandler CheckedChanged;

        /// <summary>
        /// 颜色值，自定义颜色为空
        /// </summary>
        public string Value { get; set; }
        public bool IsCustom { get; set; }
        public string ImagePath { get; set; }

        public UcColor()
        {
            // ImagePath starts empty, while Value starts null.
            ImagePath = "";
            chkColor.Location = new Point(3, 10);
            chkColor.Size = new Size(18, 18);
            // The null-conditional call lets the row work with no handler attached.
            chkColor.CheckedChanged += (s, e) => CheckedChanged?.Invoke(this, e);
            butColor.Location = new Point(25, 5);
            butColor.Size = new Size(150, 28);
            butColor.Text = "选择颜色";
            butColor.Click += (s, e) => ColorButtonClick?.Invoke(this, e);
            txtRemark.Location = new Point(185, 8);
            txtRemark.Size = new Size(320, 23);
            Controls.Add(chkColor);
            Controls.Add(butColor);
            Controls.Add(txtRemark);
            // A width of 515 is the remark box's right edge (185 + 320 = 505) plus a 10-pixel
            // margin.
            Size = new Size(515, 40);
        }

        public bool Checked
        {
            get { return chkColor.Checked; }
            set { chkColor.Checked = value; }
        }

        /// <summary>
        /// 颜色名称，显示在颜色按钮上
        /// </summary>
        public string ColorText
        {
            get { return butColor.Text; }
            set { butColor.Text = value; }
        }

        public Color SelectColor
        {
            get { return butColor.BackColor; }
            set { butColor.BackColor = value; }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public override string Text
        {
            // Because Text is overridden, any code that sets the row's Text fills the remark box
            // rather than a caption.
            get { return txtRemark.Text; }
            set { txtRemark.Text = value; }
        }
    }
}
