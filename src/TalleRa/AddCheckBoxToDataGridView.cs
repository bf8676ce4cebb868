/*
 * Puts a "全选" checkbox over the header of column 0 of the static grid dgv, and copies its checked
 * state into column 0 of every row whenever it is toggled.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace TalleRa
{
   public class AddCheckBoxToDataGridView
    {
       //需要加全选的
      public static DataGridView dgv;
      /// <summary>
      /// dgv must be set before this is called; the box starts checked, but the rows only change
      /// once it is toggled.
      /// </summary>
      public static void AddFullSelect()
       {
           CheckBox cb = new CheckBox();
           cb.Text = "全选";
           cb.Checked = true;
           Rectangle headerCellLocation = dgv.GetCellDisplayRectangle(0, -1, true);
           cb.Size = new Size(50, 18);
           cb.Location = headerCellLocation.Location;
           cb.CheckedChanged += new EventHandler(ckBox_CheckedChanged);
           dgv.Controls.Add(cb);
       }
       //绑定到事件，实现全选和全不选的功能
      private static void ckBox_CheckedChanged(object sender, EventArgs e)
       {
           for (int i = 0; i < dgv.Rows.Count; i++)
           {
               dgv.Rows[i].Cells[0].Value = ((CheckBox)sender).Checked;
           }
           dgv.EndEdit();
       }
    }
}
