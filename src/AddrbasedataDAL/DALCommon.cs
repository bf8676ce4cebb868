/*
 * Keeps a hand-built pool of open connections for the connection string named by ConnName, and
 * supplies SqlDate for writing dates into SQL text. getDbConn hands out an idle queued connection,
 * or opens a new one and records it in DBConnList. ReturnDbConn puts a known connection back on
 * the queue while fewer than ConnPoolingSize are waiting, and closes and forgets the rest.
 * DBConnList tracks every pooled connection, idle or lent out, while DBConnQueue holds only the
 * idle ones. Each collection is guarded by a lock on itself.
 */
using System;
using System.Collections.Generic;
using TalleRa;
using System.Data;
using System.Data.Common;


namespace AddrbasedataDAL
{
    /// <summary>
    /// 公共基础方法，包含连接池管理等
    /// </summary>
    public class DALCommon
    {
        public DALCommon()
        {

        }
        /// <summary>
        /// 数据库连接串名称
        /// </summary>
        public static string ConnName = "AddrBaseData";

        private static bool _isWaitConnect = false;
        private static int _ConnPoolingSize = 50;//连接池大小
        /// <summary>
        /// 设置或读取连接池最大数量，必须大于等于1
        /// </summary>
        public static int ConnPoolingSize
        {
            // The setter does no checking. With a value of 0 or less, ReturnDbConn closes every
            // returned connection. Lowering the value does not close connections that are already
            // queued.
            set { _ConnPoolingSize = value; }
            get { return _ConnPoolingSize; }
        }

        /// <summary>
        /// 定义一个队列，用于存储可用数据库连接
        /// </summary>
        static Queue<DbConnection> DBConnQueue = new Queue<DbConnection>();
        /// <summary>
        /// 定义一个数组，用于存储所有创建的数据库连接
        /// </summary>
        static List<DbConnection> DBConnList = new List<DbConnection>();
        
        /// <summary>
        /// 从连接池中获取连接，如果当前连接池没有可用连接则新建连接
        /// </summary>
        /// <returns></returns>
        public static DbConnection getDbConn()
        {

            // Only the dequeue happens under the lock. Opening a new connection happens outside
            // it, so other callers are not held up.
            lock (DBConnQueue)
            {
                if (DBConnQueue.Count > 0)
                {
                    return DBConnQueue.Dequeue();
                }
            }

            // Nothing limits how many connections are lent out at once. ConnPoolingSize only caps
            // how many idle ones are kept.
            DbConnection TConn = TalleRa.DbConnCls.OpenConnect(ConnName);
            lock (DBConnList)
            {
                DBConnList.Add(TConn);
            }
            return TConn;
        }

        /// <summary>
        /// 变相的连接池断开，将连接归还连接池
        /// </summary>
        /// <param name="Conn"></param>
        public static void ReturnDbConn(DbConnection Conn)
        {
            bool isConnError = false;
            if (Conn == null)
            {
                return;
            }

            lock (DBConnList)
            {
                // A connection this pool did not create, or has already dropped, is closed instead
                // of being queued.
                if (DBConnList.IndexOf(Conn) == -1)
                {
                    isConnError = true;
                }
            }

            if (isConnError)
            {
                if (Conn.State == ConnectionState.Open)
                {
                    Conn.Close();
                }
                // Setting the parameter to null clears only the local copy. The caller's variable
                // still refers to the closed connection.
                Conn = null;
                return;
            }
            lock (DBConnQueue)
            {
                // Queues the connection only while the idle count is below the cap. Past the cap
                // it is removed from DBConnList and closed.
                if (DBConnQueue.Count < ConnPoolingSize)
                {
                    DBConnQueue.Enqueue(Conn);
                    return;
                }
            }
            lock (DBConnList)
            {
                DBConnList.Remove(Conn);
            }

            if (Conn.State == ConnectionState.Open)
            {
                Conn.Close();
            }
            Conn = null;

        }

        /// <summary>
        /// 将数据库连接池的当地有空连接数填充到某个量级
        /// </summary>
        /// <param name="UpperLimit">数量级</param>
        /// <returns></returns>
        public static int FillConnPool(int UpperLimit)
        {
            int len = 0;
            // Fills up to the smaller of UpperLimit and ConnPoolingSize. With UpperLimit 80, a cap
            // of 50 and 20 idle connections, it opens 30 and returns 30. If enough are already
            // idle, it returns 0.
            int count = UpperLimit < ConnPoolingSize ? UpperLimit : ConnPoolingSize;
            lock (DBConnQueue)
            {
                while (DBConnQueue.Count < count)
                {
                    DbConnection TConn = TalleRa.DbConnCls.OpenConnect(ConnName);
                    DBConnQueue.Enqueue(TConn);
                    // DBConnList's lock is taken inside DBConnQueue's lock. getDbConn and
                    // ReturnDbConn never hold both locks at once.
                    lock (DBConnList)
                    {
                        DBConnList.Add(TConn);
                    }
                    len++;
                }
            }
            return len;
        }

        /// <summary>
        /// 返回连接池当前总连接数
        /// </summary>
        /// <returns></returns>
        public static int GetCurrPoolSize()
        {
            // Counts both idle and lent-out connections that the pool still tracks.
            lock (DBConnList)
            {
                return DBConnList.Count;
            }
        }

        /// <summary>
        /// 返回连接池当前可用连接数
        /// </summary>
        /// <returns></returns>
        public static int GetCurrEnablePoolSize()
        {
            lock (DBConnQueue)
            {
                return DBConnQueue.Count;
            }
        }

        /// <summary>
        /// 拼接SQL时的日期写法：空值为null，否则为与区域设置无关的'yyyy-MM-dd HH:mm:ss'
        /// </summary>
        public static string SqlDate(DateTime? value)
        {
            // Null becomes an unquoted SQL null. Any other value is quoted with the invariant
            // culture, so the separators do not depend on the machine's locale, and fractional
            // seconds are dropped.
            return value == null ? "null" : string.Format(System.Globalization.CultureInfo.InvariantCulture, "'{0:yyyy-MM-dd HH:mm:ss}'", value);
        }

        /// <summary>
        /// 返回当前数据库连接池状态，可用/总数
        /// </summary>
        /// <returns></returns>
        public static string GetStateInfo()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // The result reads as the connection name followed by idle/total, for example
            // "...AddrBaseData...:3/10".
            sb.AppendFormat("数据库{0}连接池状态(可用/总数):{1}/{2}", ConnName, GetCurrEnablePoolSize(), GetCurrPoolSize());
            return sb.ToString();
        }
    }
}
