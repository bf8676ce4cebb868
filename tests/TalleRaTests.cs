/*
 * Tests the TalleRa log writers and two WinForms helpers. AppLog writes on background threads that
 * Fixture starts and stops, so the log tests poll the log folder every 100 ms, up to 50 times,
 * instead of reading the file straight after the call. The file names are built from AppLogPath
 * and today's year, month and day.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TalleRa;
using Xunit;

namespace Tests
{
    [Collection("All")]
    public class TalleRaTests : TestBase
    {
        [Fact]
        public void ErrorLogIsWrittenToFile()
        {
            // Guid.Empty gives a fixed marker that the search below can find.
            AppLog.AddErrLog("boom-" + Guid.Empty);
            string dir = System.Configuration.ConfigurationManager.AppSettings["AppLogPath"];
            string file = null;
            for (int i = 0; i < 50 && file == null; i++)
            {
                System.Threading.Thread.Sleep(100);
                // Every subfolder is searched for an ErrLog_ file holding the marker, so the test
                // does not depend on the writer's folder layout.
                file = Directory.Exists(dir) ? Directory.GetFiles(dir, "*ErrLog_*", SearchOption.AllDirectories).FirstOrDefault(f => File.ReadAllText(f).Contains("boom-")) : null;
            }
            Assert.NotNull(file);
        }

        [Fact]
        public void LogWritersGetPastAFileTheyCannotWrite()
        {
            // The month folder is AppLogPath plus "year_month\", with the numbers as plain
            // integers.
            string month = System.Configuration.ConfigurationManager.AppSettings["AppLogPath"] + DateTime.Now.Year + "_" + DateTime.Now.Month + "\\";
            // a folder standing where a log file goes makes every write to it fail
            string named = month + "AppLog_blocked_" + DateTime.Now.Day + ".txt", daily = month + "AppLog_" + DateTime.Now.Day + ".txt";
            // Any existing log file is deleted and a folder of the same name created, so every
            // write to those paths fails.
            foreach (string f in new[] { named, daily })
            {
                if (File.Exists(f)) File.Delete(f);
                Directory.CreateDirectory(f);
            }
            try
            {
                // AddLog must return within five seconds even while its target cannot be written.
                Assert.True(System.Threading.Tasks.Task.Run(() => AppLog.AddLog("blocked", "x")).Wait(5000));
                AppLog.AddLog("lost");
                // The pause gives the writer thread time to try, and fail, on the blocked daily
                // file.
                System.Threading.Thread.Sleep(2500);
            }
            finally
            {
                // Once the blocking folders are gone, the "kept-" line must reach the daily file,
                // showing the writer kept running after the failed writes.
                Directory.Delete(named);
                Directory.Delete(daily);
            }
            AppLog.AddLog("kept-" + Guid.Empty);
            for (int i = 0; i < 50 && !(File.Exists(daily) && File.ReadAllText(daily).Contains("kept-")); i++) System.Threading.Thread.Sleep(100);
            Assert.Contains("kept-", File.ReadAllText(daily));
        }

        [Fact]
        public void SelectAllBoxChecksEveryRow()
        {
            var form = new Form();
            var dgv = new DataGridView { AllowUserToAddRows = false };
            dgv.Columns.Add(new DataGridViewCheckBoxColumn());
            dgv.Rows.Add(false);
            dgv.Rows.Add(false);
            form.Controls.Add(dgv);
            form.Show();
            // The grid is handed over through a static field before AddFullSelect adds a "全选"
            // check box inside it.
            AddCheckBoxToDataGridView.dgv = dgv;
            AddCheckBoxToDataGridView.AddFullSelect();
            var cb = dgv.Controls.OfType<CheckBox>().Single(c => c.Text == "全选");
            cb.Checked = false;
            // Setting Checked both ways shows each state copied into the first cell of every row.
            Assert.All(dgv.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(false, r.Cells[0].Value));
            cb.Checked = true;
            Assert.All(dgv.Rows.Cast<DataGridViewRow>(), r => Assert.Equal(true, r.Cells[0].Value));
            form.Close();
        }

        [Fact]
        public void ListViewItemsMoveToTarget()
        {
            var form = new Form();
            var a = new ListView(); var b = new ListView();
            a.Items.Add("x"); a.Items.Add("y"); a.Items.Add("z");
            form.Controls.Add(a); form.Controls.Add(b);
            form.Show();
            // x and z are selected. They arrive in b as z then x, and y stays in a.
            a.Items[0].Selected = true; a.Items[2].Selected = true;
            WindowsCommon.ListViewItemMoveTo(a, b);
            Assert.Equal(new[] { "z", "x" }, b.Items.Cast<ListViewItem>().Select(i => i.Text));
            Assert.Equal(new[] { "y" }, a.Items.Cast<ListViewItem>().Select(i => i.Text));
            form.Close();
        }
    }
}
