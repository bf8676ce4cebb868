/*
 * Writes two kinds of log text to dated files under the AppLogPath setting. AddLog and AddErrLog
 * only stamp and enqueue an entry, then StartUp makes sure one background thread per queue is
 * running. Each thread wakes once a second, drains its queue into files chosen by each entry's own
 * month and day, and exits after AboutThread clears its flag. The two-argument AddLog instead
 * writes at once on the caller's thread, and only when the IsAppLog setting is "yes".
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using System.Configuration;

namespace TalleRa
{
    /// <summary>
    /// LogTime is taken when the entry is queued, so the entry goes to the file for the day it was
    /// logged, not the day it is written.
    /// </summary>
    public struct LogInfo
    {
        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime LogTime { get; set; }
        /// <summary>
        /// 记录信息
        /// </summary>
        public string Info { get; set; }
    }
    /// <summary>
    /// 日志队列，后台异步执行日志写入，提高上台执行效率
    /// </summary>
    public class LogInfo_Queue : ConcurrentQueue<LogInfo>
    {

    }
    /// <summary>
    /// All state is static: the two queues and the run flags are shared by every caller, and an
    /// AppLog instance holds nothing.
    /// </summary>
    public class AppLog
    {
        /// <summary>
        /// 是否持续运行App日志写入线程
        /// </summary>
        static bool IsRun_AppLog = false;
        /// <summary>
        /// 是否持续运行Err日志写入线程
        /// </summary>
        static bool IsRun_ErrLog = false;
        /// <summary>
        /// 缓存App日志信息
        /// </summary>
        static LogInfo_Queue applogInfo_Queue = new LogInfo_Queue();
        /// <summary>
        /// 缓存Err日志信息
        /// </summary>
        static LogInfo_Queue errlogInfo_Queue = new LogInfo_Queue();
        public AppLog()
        {
        }
        /// <summary>
        /// 记录Err日志
        /// </summary>
        /// <param name="ErrInfo">日志内容</param>
        public static void AddErrLog(string ErrInfo)
        {
            LogInfo li = new LogInfo();
            li.LogTime = DateTime.Now;
            li.Info = ErrInfo;
            errlogInfo_Queue.Enqueue(li);
            // Calling StartUp on every entry means logging after AboutThread restarts the writers,
            // and both threads are started, not just this queue's.
            StartUp();
        }
        /// <summary>
        /// 记录App日志
        /// </summary>
        /// <param name="AppInfo">日志内容</param>
        public static void AddLog(string AppInfo)
        {
            LogInfo li = new LogInfo();
            li.LogTime = DateTime.Now;
            li.Info = AppInfo;
            applogInfo_Queue.Enqueue(li);
            StartUp();
        }
        /// <summary>
        /// 添加App日志
        /// </summary>
        /// <param name="fileName1">文件名</param>
        /// <param name="Info">内容</param>
        public static void AddLog(string fileName1, string Info)
        {

            // Settings are read on every call, so this form needs the IsAppLog and AppLogPath keys
            // to be present; the writing happens on the caller's thread, not through the queues.
            string IsAppLog = System.Configuration.ConfigurationManager.AppSettings["IsAppLog"].Trim().ToLower();
            if (IsAppLog == "yes")
            {
                bool ErrState = false;
                int tries = 0;
                string fileName = System.Configuration.ConfigurationManager.AppSettings["AppLogPath"];
                fileName = fileName.Replace("[StartupPath]", Application.StartupPath);
                fileName = fileName + DateTime.Now.Year.ToString()+"_"+DateTime.Now.Month.ToString()+"\\";
                if (!Directory.Exists(fileName))
                {
                    Directory.CreateDirectory(fileName);
                }
                // With AppLogPath "[StartupPath]\Logs\", fileName1 "Sync", month 3 and day 7, text
                // goes to <startup folder>\Logs\<year>_3\AppLog_Sync_7.txt. Month and day have no
                // leading zero, and AppLogPath must end with a separator because the parts are
                // joined directly.
                fileName = fileName + "AppLog_"+fileName1+"_"+ DateTime.Now.Day.ToString() + ".txt";
                // A file that stays locked or unwritable is given up after ten tries (about a
                // second), so the caller is not held forever.
                do
                {
                    try
                    {
                        ErrState = false;
                        StreamWriter sw = new StreamWriter(fileName, true);
                        sw.WriteLine(DateTime.Now);
                        sw.WriteLine(Info);
                        sw.WriteLine();
                        sw.Close();
                    }
                    catch
                    {
                        ErrState = true;
                        Thread.Sleep(100);
                    }
                } while (ErrState && ++tries < 10);
            }
        }
        /// <summary>
        /// 确保写日志线程的运行状态
        /// </summary>
        public static void StartUp()
        {
            // Each flag is set before its thread starts, so later calls see it and do not start a
            // second writer for the same queue.
            if (!IsRun_AppLog)
            {
                IsRun_AppLog = true;
                Thread thrAppLog = new Thread(WriteAppLogThread);
                thrAppLog.Start();
            }
            if (!IsRun_ErrLog)
            {
                IsRun_ErrLog = true;
                Thread thrErrLog = new Thread(WriteErrLogThread);
                thrErrLog.Start();
            }
        }
        /// <summary>
        /// 关闭线程
        /// </summary>
        public static void AboutThread()
        {
            // This only clears the flags: each writer still drains its queue once after its
            // current sleep, then exits. Entries queued afterwards wait until the next AddLog
            // restarts the threads.
            IsRun_AppLog = false;
            IsRun_ErrLog = false;
        }
        /// <summary>
        /// 写入App日志工作线程函数
        /// </summary>
        private static void WriteAppLogThread()
        {
            // The base path is read once per thread start, so a changed AppLogPath takes effect
            // only after the writer is restarted.
            string fileName = System.Configuration.ConfigurationManager.AppSettings["AppLogPath"];
            fileName = fileName.Replace("[StartupPath]", Application.StartupPath);
            while (IsRun_AppLog)
            {
                string m_RunPath = "";
                string m_File = "";
                string m_NowFile = "";
                StreamWriter sw = null;
                // The sleep batches the work: each wake drains everything queued so far.
                Thread.Sleep(1000);
                LogInfo li;
                try
                {
                    while (applogInfo_Queue.TryDequeue(out li))
                    {
                        m_RunPath = li.LogTime.Year.ToString() + "_" + li.LogTime.Month.ToString() + "\\";
                        m_File = "AppLog_" + li.LogTime.Day.ToString() + ".txt";
                        // A new writer is opened only when the target file changes; a batch
                        // holding a day-7 and a day-8 entry writes to AppLog_7.txt and then
                        // AppLog_8.txt.
                        if (m_NowFile != fileName + m_RunPath + m_File)
                        {
                            if (!Directory.Exists(fileName + m_RunPath))
                            {
                                Directory.CreateDirectory(fileName + m_RunPath);
                            }
                            if (sw != null)
                            {
                                sw.Flush();
                                sw.Close();
                                sw.Dispose();
                            }
                            m_NowFile = fileName + m_RunPath + m_File;
                            sw = new StreamWriter(m_NowFile, true);
                        }

                        sw.WriteLine(li.LogTime);
                        sw.WriteLine(li.Info);
                        sw.WriteLine();

                    }
                    // The file is closed after each batch, so it is not held open between rounds.
                    if (sw != null)
                    {
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch (Exception)
                {
                    // A folder or file that can't be written now costs the entries in hand;
                    // the thread goes on, and later entries are written on a later round.
                }
            }

            // Reached only after the flag was cleared; it stays false, so the next StartUp creates
            // a new thread.
            IsRun_AppLog = false;
        }
        /// <summary>
        /// 写入Err日志工作线程函数
        /// </summary>
        private static void WriteErrLogThread()
        {
            // Mirrors the App writer except for its queue and the ErrLog_ file prefix; both
            // writers use the same year_month folders.
            string fileName = System.Configuration.ConfigurationManager.AppSettings["AppLogPath"];
            fileName = fileName.Replace("[StartupPath]", Application.StartupPath);
            while (IsRun_ErrLog)
            {
                string m_RunPath = "";
                string m_File = "";
                string m_NowFile = "";
                StreamWriter sw = null;
                Thread.Sleep(1000);
                LogInfo li;
                try
                {
                    while (errlogInfo_Queue.TryDequeue(out li))
                    {
                        m_RunPath = li.LogTime.Year.ToString() + "_" + li.LogTime.Month.ToString() + "\\";
                        m_File = "ErrLog_" + li.LogTime.Day.ToString() + ".txt";
                        if (m_NowFile != fileName + m_RunPath + m_File)
                        {
                            if (!Directory.Exists(fileName + m_RunPath))
                            {
                                Directory.CreateDirectory(fileName + m_RunPath);
                            }
                            if (sw != null)
                            {
                                sw.Flush();
                                sw.Close();
                                sw.Dispose();
                            }
                            m_NowFile = fileName + m_RunPath + m_File;
                            sw = new StreamWriter(m_NowFile, true);
                        }

                        sw.WriteLine(li.LogTime);
                        sw.WriteLine(li.Info);
                        sw.WriteLine();

                    }
                    if (sw != null)
                    {
                        sw.Flush();
                        sw.Close();
                    }
                }
                catch (Exception)
                {
                    // A folder or file that can't be written now costs the entries in hand;
                    // the thread goes on, and later entries are written on a later round.
                }

            }
            IsRun_ErrLog = false;
        }
    }
}
