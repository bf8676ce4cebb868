using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace PTTools.Model
{
    /// <summary>
    /// 绑定的平台账户与类目表，保存在程序目录
    /// </summary>
    [Serializable]
    public class AppInfo
    {
        public string BindLoginName = "";
        public string BindLonginPwd = "";
        /// <summary>
        /// 类目ID对应类目路径
        /// </summary>
        public Dictionary<string, string> AllCategory = new Dictionary<string, string>();

        public void Save()
        {
            FileStream fs = null;
            try
            {
                string strInfoPath = Application.StartupPath + "\\PT_AppInfo.ast";
                if (File.Exists(strInfoPath))
                {
                    File.SetAttributes(strInfoPath, FileAttributes.Normal);
                }
                fs = new FileStream(strInfoPath, FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, this);
                fs.Close();
                File.SetAttributes(strInfoPath, FileAttributes.Hidden);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
            }
        }

        public static AppInfo Load()
        {
            FileStream fs = null;
            string strInfoPath = Application.StartupPath + "\\PT_AppInfo.ast";
            try
            {
                if (File.Exists(strInfoPath))
                {
                    fs = new FileStream(strInfoPath, FileMode.Open);
                    BinaryFormatter bf = new BinaryFormatter();
                    AppInfo info = (AppInfo)bf.Deserialize(fs);
                    fs.Close();
                    return info;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
            }
            return new AppInfo();
        }
    }
}
