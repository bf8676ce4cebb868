/*
 * Holds the bound platform login and the category map, and persists them with BinaryFormatter to
 * PT_AppInfo.ast in the program directory. The serialization callbacks pass the password through
 * BaseTools.Protect just before writing, and through Unprotect after writing and after reading.
 * Load reads through ModelBinder, so only allowed types are rebuilt. It falls back to an empty
 * AppInfo when the file is missing or cannot be read.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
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

        /// <summary>
        /// 密码只以加密形式写入文件，写完及读入后还原
        /// </summary>
        [OnSerializing]
        private void ProtectPwd(StreamingContext context)
        {
            BindLonginPwd = BaseTools.Protect(BindLonginPwd);
        }

        /// <summary>
        /// Runs after serializing as well as after deserializing, so the live object gets the
        /// Unprotect result in both cases.
        /// </summary>
        [OnSerialized, OnDeserialized]
        private void UnprotectPwd(StreamingContext context)
        {
            BindLonginPwd = BaseTools.Unprotect(BindLonginPwd);
        }

        public void Save()
        {
            FileStream fs = null;
            try
            {
                string strInfoPath = Application.StartupPath + "\\PT_AppInfo.ast";
                if (File.Exists(strInfoPath))
                {
                    // The saved file is hidden, and FileMode.Create fails on a hidden file on
                    // Windows, so the attribute is cleared before the file is rewritten.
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
                // The error is printed, the stream is closed and the exception is rethrown, so a
                // failed save reaches the caller.
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
                throw;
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
                    bf.Binder = new ModelBinder();
                    AppInfo info = (AppInfo)bf.Deserialize(fs);
                    fs.Close();
                    return info;
                }
            }
            catch (Exception e)
            {
                // Unlike Save, load errors are swallowed here, including a type rejected by
                // ModelBinder, and an empty AppInfo is returned.
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
            }
            return new AppInfo();
        }
    }
}
