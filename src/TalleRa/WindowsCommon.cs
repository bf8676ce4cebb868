using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Management;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using Microsoft.Win32;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;

namespace TalleRa
{
    public class WindowsCommon
    {
        /// <summary>
        /// Lets a Windows Forms process open a console window for output, and FreeConsole releases
        /// it.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool AllocConsole();

        [DllImport("kernel32.dll")]
        public static extern bool FreeConsole();

        public  WindowsCommon()
        {
        }
        //清空文件夹
        public static void DelAllFile(string path)
        {
            // Only files directly in path are deleted and subfolders stay. A missing folder is a
            // no-op, and files that cannot be deleted are skipped silently.
            if (Directory.Exists(path)) {
                string[] f = Directory.GetFiles(path);
                foreach (string item in f)
                {
                    try
                    {
                        File.Delete(item);
                    }
                    catch
                    {
                    }
                }
            }
        }

        public static void StartProc(string ProcName, string args)
        {
            ProcessStartInfo p=new ProcessStartInfo();
            p.FileName = ProcName;
            p.Arguments = args;
            // Only Win32Exception, such as a missing program file, is caught and logged. Other
            // start errors reach the caller.
            try
            {
                Process px = Process.Start(p);
            }
            catch (Win32Exception ex)
            {
                AppLog.AddErrLog("系统找不到指定的程序文件。" + ex.ToString());
            }
            
        }

        //ListView控件项移动到
        public static void ListViewItemMoveTo(ListView lvSource, ListView lvObj)
        {
            
            // Walks the selection backwards because each Remove shrinks SelectedItems. As a
            // result, the moved items land in the target in reverse order.
            for (int i = lvSource.SelectedItems.Count - 1; i >= 0; i--)
            {
                // A ListViewItem can belong to only one ListView, so a clone is added before the
                // original is removed.
                lvObj.Items.Add((ListViewItem)lvSource.SelectedItems[i].Clone());
                lvSource.Items.Remove(lvSource.SelectedItems[i]);
            }
        }

        
        /* Web Browser Feature Control */

        public static void SetWebBrowserFeatures(int ieVersion)
        {
            // don't change the registry if running in-proc inside VS IDE
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;



            // FeatureControl settings are per-process
            var fileName = System.IO.Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
            
            // for ie7 settings should be KEY_CURRENT_USER
            var featureControl = @"HKEY_CURRENT_USER\Software\Microsoft\Internet Explorer\Main\FeatureControl\";

            // Enable feature for the requested IE version
            Registry.SetValue(featureControl + "FEATURE_BROWSER_EMULATION", fileName, GeoEmulationModee(ieVersion), RegistryValueKind.DWord);
            // Keyed by the executable's file name under the current user. It therefore applies to
            // any program with that name and needs no administrator rights.
            Registry.SetValue(featureControl + "FEATURE_ENABLE_CLIPCHILDREN_OPTIMIZATION", fileName, 1, RegistryValueKind.DWord);
        }

        /// <summary>
        /// Get the IE Browser version installed in the system
        /// </summary>
        /// <returns></returns>

        public static int GetBrowserVersion()
        {
            int browserVersion = 0;

            using (var ieKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Internet Explorer",
                RegistryKeyPermissionCheck.ReadSubTree,
                System.Security.AccessControl.RegistryRights.QueryValues))
            {
                var version = ieKey.GetValue("svcVersion");

                // if "svcVersion" is null, then check the version value
                if (null == version)
                {
                    version = ieKey.GetValue("Version");

                    // if there is not a version information return with exception
                    if (null == version) throw new ApplicationException("Microsoft Internet Explorer is required!");
                }

                // Takes the major part, so "11.0.9600.16428" gives 11. An unparsable value leaves
                // 0, which fails the check below.
                int.TryParse(version.ToString().Split('.')[0], out browserVersion);
            }

            if (browserVersion < 7)
            {
                throw new ApplicationException("不支持的浏览器版本!");
            }
            return browserVersion;
        }

        /// <summary>
        /// GeoEmulationModee
        /// http://msdn.microsoft.com/en-us/library/ee330730.aspx#browser_emulation
        /// </summary>
        /// <param name="browserVersion"></param>
        /// <returns></returns>
        static uint GeoEmulationModee(int browserVersion)
        {
            uint mode = 11000; // Internet Explorer 11. Webpages are displayed in IE11 Standards mode, regardless of the !DOCTYPE directive.

            // Versions 7 to 11 map to major × 1000. Anything else, including versions below 7,
            // gets 11000.
            switch (browserVersion)
            {
                case 7:
                    mode = 7000; // Webpages are always rendered in Quirks Mode or Standards mode, depending on the presence of a !DOCTYPE directive.
                    break;
                case 8:
                    mode = 8000; // Internet Explorer 8. Webpages that contain a standards-based !DOCTYPE directive are displayed in IE8 mode.
                    break;
                case 9:
                    mode = 9000; // Internet Explorer 9. Webpages that contain a standards-based !DOCTYPE directive are displayed in IE9 mode.
                    break;
                case 10:
                    mode = 10000; // Internet Explorer 10.Webpages that contain a standards-based !DOCTYPE directive are displayed in IE10 mode.
                    break;
                case 11:
                    mode = 11000; // Internet Explorer 11.Webpages that contain a standards-based !DOCTYPE directive are displayed in IE11 mode.
                    break;
                default:
                    mode = 11000;
                    break;
            }
            return mode;
        }
        
        
        public static string CheckInput(string var) {
            // Each single quote is rebuilt by concatenation inside a quoted SQL literal. For
            // example, O'Neil becomes O'+char(39)+'Neil, which inside '...' yields O'Neil.
            // Surrounding spaces are trimmed first, and null input throws.
            return var.Trim().Replace("'", "'+char(39)+'");
        }
    }
    
}
