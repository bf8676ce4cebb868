/*
 * Stores the accounts. Each PddUser keeps its cookie container, store identity, token with its
 * expiry time, state and login details, and PddUser_List writes the whole list as one binary file
 * and reads it back through ModelBinder. Save() uses PT_PddUser_List.ast beside the executable and
 * Save(fileName) any given path; both hide the written file and rethrow errors after printing
 * them. Load returns an empty list when the file is missing or unreadable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace PTTools.Model
{
    [Serializable]
    public class PddUser
    {
        /// <summary>
        /// CookieContainer is serializable, so the session cookies are saved and restored together
        /// with the account.
        /// </summary>
        public CookieContainer Container=new CookieContainer();
        public string Id = "0";
        public string StoresId = "0";
        public string StoresName = "";
        public string access_token = "";
        public DateTime OutTime = DateTime.MinValue;
        public int State = 0;
        public string userName = "";
        public string Pwd = "";

        /// <summary>
        /// 密码和令牌只以加密形式写入文件，写完及读入后还原为明文
        /// </summary>
        [OnSerializing]
        private void ProtectSecrets(StreamingContext context)
        {
            Pwd = BaseTools.Protect(Pwd);
            access_token = BaseTools.Protect(access_token);
        }

        /// <summary>
        /// Both callbacks are needed: without the OnSerialized step, the object in memory would
        /// keep the protected values after Save, and a second Save would protect them twice.
        /// </summary>
        [OnSerialized, OnDeserialized]
        private void UnprotectSecrets(StreamingContext context)
        {
            Pwd = BaseTools.Unprotect(Pwd);
            access_token = BaseTools.Unprotect(access_token);
        }
    }
    [Serializable]
    public class PddUser_List : List<PddUser>
    {
        /// <summary>
        /// The attributes are set to Normal first because opening an existing hidden or read-only
        /// file with FileMode.Create fails; the file is hidden again once it has been written.
        /// </summary>
        public void Save()
        {
            FileStream fs = null;
            try
            {
                string strInfoPath = Application.StartupPath + "\\PT_PddUser_List.ast";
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
                throw;
            }
        }
        public void Save(string fileName)
        {
            FileStream fs = null;
            try
            {
                if (File.Exists(fileName))
                {
                    File.SetAttributes(fileName, FileAttributes.Normal);
                }
                fs = new FileStream(fileName, FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, this);
                fs.Close();
                File.SetAttributes(fileName, FileAttributes.Hidden);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
                throw;
            }
        }
        /// <summary>
        /// Any read failure, such as a damaged file, is printed to the console and yields an empty
        /// list, so a caller can't tell a failed read from a missing file.
        /// </summary>
        public static PddUser_List Load()
        {
            FileStream fs = null;
            List<string> files = new List<string>();
            files.Add(Application.StartupPath + "\\PT_PddUser_List.ast");
            try
            {
                foreach (string item in files)
                {
                    if (File.Exists(item))
                    {
                        fs = new FileStream(item, FileMode.Open);
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new ModelBinder();
                        PddUser_List List = (PddUser_List)bf.Deserialize(fs);
                        fs.Close();
                        return List;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
            }
            return new PddUser_List();
        }
        /// <summary>
        /// Follows the same contract as Load(), for a path chosen by the caller.
        /// </summary>
        public static PddUser_List Load(string fileName1)
        {
            List<string> files = new List<string>();
            files.Add(fileName1);
            FileStream fs = null;
            try
            {
                foreach (string item in files)
                {
                    if (File.Exists(item))
                    {
                        fs = new FileStream(item, FileMode.Open);
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new ModelBinder();
                        PddUser_List List = (PddUser_List)bf.Deserialize(fs);
                        fs.Close();
                        return List;
                    }
                }
            }
            catch (Exception e)
            {
                if (fs != null)
                    fs.Close();
                Console.WriteLine(e.Message);
            }
            return new PddUser_List();
        }
    }
}
