/*
 * Wraps ADO.NET for the application: it opens connections from configuration entries or raw
 * strings, runs text SQL with optional DBParams lists and transactions, and turns readers into
 * DataTables, including two paging styles. ExecuteQuery is the core, and the DataTable overloads
 * load or copy its reader, so a failed query reaches them as a null table. Most failures are
 * caught, logged through AppLog and stored in the shared static lastSqlErrInfo. They are then
 * signalled by null, false or negative counts instead of exceptions. Every command takes the
 * static CommandTimeout. Parameters built by getParameter with the same configuration name as the
 * connection get a matching provider type.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using TalleRa;
using System.Data.SQLite;

namespace TalleRa
{
    /// <summary>
    /// 数据库连接管理类
    /// </summary>
    public class DbConnCls
    {
        /// <summary>
        /// Holds the message of the most recent failure from any method here, with the SQL appended
        /// for statement failures. It is static, so each failure overwrites the previous one and a
        /// success never clears it; read it right after a null, false or negative result.
        /// </summary>
        private static string lastSqlErrInfo;
        /// <summary>
        /// Applied to every command this class creates, in seconds, so changing CommandTimeout
        /// affects all later calls across the application.
        /// </summary>
        private static int commandTimeout=60;//数据库连接超时  秒

        public static string LastSqlErrInfo
        {
            get { return lastSqlErrInfo; }
        }

        /// <summary>
        /// 获取或设置查询超时时间
        /// </summary>
        public static int CommandTimeout
        {
            get { return DbConnCls.commandTimeout; }
            set { DbConnCls.commandTimeout = value; }
        }

        public DbConnCls() { }


        /// <summary>
        /// Return an opened connection
        /// </summary>
        /// <param name="connName">connectionStrings's connectName</param>
        /// <returns></returns>
        public static DbConnection OpenConnect(string connName)
        {
            DbConnection Conn;

            // Looks up the named entry in the application configuration's connectionStrings
            // section. Nothing in this method catches exceptions, so an unknown name, an unknown
            // provider or a failed open reaches the caller instead of returning null.
            System.Configuration.ConnectionStringSettings connSetting = System.Configuration.ConfigurationManager.ConnectionStrings[connName];
            
            // The SQLite connection is constructed directly rather than through
            // DbProviderFactories, so it needs no factory registration; getParameter makes the
            // same choice so that parameters match connections.
            if (connSetting.ProviderName == "System.Data.SQLite")
            {
                Conn = new SQLiteConnection();
            }
            else
            {
                DbProviderFactory factroy = System.Data.Common.DbProviderFactories.GetFactory(connSetting.ProviderName);
                Conn = factroy.CreateConnection();
            }
            // The "[appPath]" placeholder lets configuration point at the program folder. For
            // example, "Data Source=[appPath]\data.db" with the program started from C:\App
            // becomes "Data Source=C:\App\data.db".
            Conn.ConnectionString = connSetting.ConnectionString.Replace("[appPath]", Application.StartupPath);
            Conn.Open();

            return Conn;

        }

        /// <summary>
        /// Return an opened connection
        /// </summary>
        /// <param name="connStr">connection string</param>
        /// <param name="Provider">such as System.Data.SQLite</param>
        /// <returns>
        /// Return Conn, null if failed.
        /// </returns>
        /// 
        public static DbConnection OpenConnect(string connStr, string Provider)
        {
            // Unlike the configuration-based overload, this one always resolves the provider
            // through DbProviderFactories, so the invariant name must be registered. Any failure
            // returns null and leaves the message in LastSqlErrInfo.
            try
            {
                DbConnection conn;
                DbProviderFactory factroy = System.Data.Common.DbProviderFactories.GetFactory(Provider);
                conn = factroy.CreateConnection();
                conn.ConnectionString = connStr;
                conn.Open();
                return conn;
            }
            catch (Exception e)
            {
                lastSqlErrInfo = e.Message;
                AppLog.AddErrLog("TalleRa.DbConnCls.OpenConnect(string connStr, string Provider)"+lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 根据SQL以及Conn返回DataTable
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static DataTable ExecuteQueryToDataTable(string sql, DbConnection Conn)
        {
            // Returns null when ExecuteQuery fails and an empty table when the query succeeds with
            // no rows, so callers can tell the two apart. Load consumes the whole reader before it
            // is closed; the connection itself stays open.
            DataTable dt = new DataTable();
            IDataReader rd = ExecuteQuery(sql, Conn);
            if (rd != null)
            {
                dt.Load(rd);
                rd.Close();
                return dt;
            }
            else
            {
                return null;
            }
        }

        /******************************************
                   * 用于SQL SERVER分页查询
                   *传递sql格式
                   *select * from where */
        public static DataTable ExecuteQueryToDataTable(string sql, DbConnection Conn, int pageNum, int pageSize, int Count, string select, string orderBy)
        {
            // pageNum arrives 1-based and comes back 0-based and clamped.
            pageNum = pageNum_Inspect(pageNum, pageSize, Count);

            // Builds a SQL Server ROW_NUMBER query. The sql argument supplies everything after the
            // row-number column, such as "* from orders where x=1", and select is the outer column
            // list. For pageNum 3, pageSize 20 and Count 100, pageNum becomes 2, TOP is 2*20+20=60
            // and the filter is row>=41, giving rows 41 to 60; orderBy decides which row gets
            // which number.
            sql = "select  " + select + " from (select top " + (pageNum * pageSize + pageSize).ToString() + "  ROW_NUMBER() over (order by " + orderBy + " )as 'row', " + sql + " ) as t where t.row>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = new DataTable();
            IDataReader rd = ExecuteQuery(sql, Conn);
            if (rd != null)
            {
                dt.Load(rd);
                rd.Close();
                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts a 1-based page number to 0-based and caps it at Count/pageSize+1 using integer
        /// division. For Count 95 and pageSize 20 the cap is 95/20+1=5, so page 10 becomes 9 and
        /// then 5. Page 0 or below is treated as page 1 and becomes 0, and a pageSize of 0 throws
        /// DivideByZeroException.
        /// </summary>
        private static int pageNum_Inspect(int pageNum, int pageSize, int Count)
        {
            if (pageNum <= 0)
                pageNum = 1;

            pageNum--;

            if (pageNum > Count / pageSize + 1)
                pageNum = Count / pageSize + 1;

            return pageNum;
        }
        /// <summary>
        /// 根据SQL以及Conn返回DataTable
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <param name="Start">返回的开始位置</param>
        /// <param name="Max">返回记录总数</param>
        /// <returns></returns>
        public static DataTable ExecuteQueryToDataTable(string sql, DbConnection Conn, int Start, int Max)
        {
            // Builds the table column by column and copies rows by hand so it can skip Start rows
            // and stop after Max. The try block turns any failure, including errors while reading,
            // into a null result with the SQL in LastSqlErrInfo.
            try
            {
                Int32 i = 0;
                DataTable dtable = null;
                IDataReader rd = ExecuteQuery(sql, Conn);
                if (rd != null)
                {
                    dtable = new DataTable();
                    for (int s = 0; s < rd.FieldCount; s++)
                    {
                        // For reader columns id, name, id, the third column becomes "id(2)"; a
                        // fourth id would count both id and id(2) and become "id(3)".
                        int ColumnsCount = 1;
                        string ColumnName = rd.GetName(s);
                        foreach (DataColumn dc in dtable.Columns)
                        {
                            // Earlier repeats are named "name(2)", "name(3)"..., so they count too.
                            if (dc.ColumnName == ColumnName || dc.ColumnName.StartsWith(ColumnName + "("))
                            {
                                ColumnsCount++;
                            }
                        }
                        if (ColumnsCount > 1)
                        {
                            ColumnName += "(" + ColumnsCount.ToString() + ")";
                        }


                        // Column types come from the reader so that copied values keep their
                        // types; DBNull values are accepted in any column.
                        dtable.Columns.Add(ColumnName, rd.GetFieldType(s));
                    }
                    // Skips up to Start rows. Because i++ < Start is tested before Read, Start 0
                    // reads nothing and Start 2 consumes two rows, stopping early if the result
                    // runs out.
                    while (i++ < Start && rd.Read())
                    {
                    }
                    i = 0;

                    // Read runs before the Max check, so after Max rows have been copied one more
                    // row is read but not added. A Max of 0 or less returns a table with columns
                    // but no rows.
                    while (rd.Read() && i < Max)
                    {
                        DataRow nrow = dtable.NewRow();
                        for (int j = 0; j < rd.FieldCount; j++)
                        {
                            // Copies by position, which lines up because the columns were added in
                            // reader order.
                            nrow[j] = rd[j];
                        }
                        dtable.Rows.Add(nrow);
                        i++;
                    }
                    rd.Close();
                    return dtable;
                }
                return null;
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteQueryToDataTable(string sql, System.Data.Common.DbConnection Conn, int Start, int Max):" + lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 根据SQL以及Conn返回DataTable(带参数，主要用于SQLITE防止单引号以及以及限制字符串长度防止sql截断)
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static DataTable ExecuteQueryToDataTable(string sql, DbConnection Conn, DBParams param)
        {
            // Works like the unparameterized overload, but the parameters flow through
            // ExecuteQuery(sql, Conn, param) onto the command.
            DataTable dt = new DataTable();
            IDataReader rd = ExecuteQuery(sql, Conn, param);
            if (rd != null)
            {
                dt.Load(rd);
                rd.Close();
                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据SQL以及Conn返回DataTable(带参数，主要用于SQLITE防止单引号以及以及限制字符串长度防止sql截断)
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static DataTable ExecuteQueryToDataTable(string sql, DbConnection Conn, DBParams param, DbTransaction tran)
        {
            DataTable dt = new DataTable();
            // The transaction is handed down to the command, so it must be one that was begun on
            // Conn.
            IDataReader rd = ExecuteQuery(sql, Conn, param,tran);
            if (rd != null)
            {
                dt.Load(rd);
                rd.Close();
                return dt;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 根据SQL以及Conn返回DataTable(带参数，主要用于SQLITE防止单引号以及以及限制字符串长度防止sql截断)
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static DataTable ExecuteQueryToDataTable(string sql, DbConnection Conn, DBParams param, int Start, int Max)
        {
            // Pairs the parameterized reader with the same Start/Max skipping and duplicate-name
            // renaming as the unparameterized paging overload above.
            try
            {
                Int32 i = 0;
                DataTable dtable = null;
                
                IDataReader rd = ExecuteQuery(sql, Conn, param);
                if (rd != null)
                {
                    dtable = new DataTable();
                    for (int s = 0; s < rd.FieldCount; s++)
                    {
                        int ColumnsCount = 1;
                        string ColumnName = rd.GetName(s);
                        foreach (DataColumn dc in dtable.Columns)
                        {
                            // Earlier repeats are named "name(2)", "name(3)"..., so they count too.
                            if (dc.ColumnName == ColumnName || dc.ColumnName.StartsWith(ColumnName + "("))
                            {
                                ColumnsCount++;
                            }
                        }
                        if (ColumnsCount > 1)
                        {
                            ColumnName += "(" + ColumnsCount.ToString() + ")";
                        }


                        dtable.Columns.Add(ColumnName, rd.GetFieldType(s));
                    }
                    while (i++ < Start && rd.Read())
                    {
                    }
                    i = 0;

                    while (rd.Read() && i < Max)
                    {
                        DataRow nrow = dtable.NewRow();
                        for (int j = 0; j < rd.FieldCount; j++)
                        {
                            nrow[j] = rd[j];
                        }
                        dtable.Rows.Add(nrow);
                        i++;
                    }
                    rd.Close();
                    return dtable;
                }
                return null;
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteQueryToDataTable(string sql, System.Data.Common.DbConnection Conn, DBParams param, int Start, int Max):" + lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 根据查询SQL字符串以及连接返回IDataReader
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static IDataReader ExecuteQuery(string sql, DbConnection Conn)
        {
            // Returns an open reader that the caller must close, and the connection stays open
            // while it is in use. A null connection returns null without setting LastSqlErrInfo,
            // so the message there may come from an earlier failure.
            IDataReader data = null;
            if (Conn == null)
            {
                return null;
            }

            try
            {
                // Only a Closed connection is opened here, so callers may pass a connection that
                // was created but not yet opened.
                if (Conn.State == ConnectionState.Closed)
                {
                    Conn.Open();
                }
                IDbCommand cmd = Conn.CreateCommand();
                cmd.CommandTimeout = DbConnCls.commandTimeout;
                cmd.CommandText = sql;
                data = cmd.ExecuteReader();
                return data; ;
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteQuery(string sql, System.Data.Common.DbConnection Conn):" + lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 返回数据阅读器（参数，主要用于SQLITE防止单引号以及以及限制字符串长度防止sql截断）
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static IDataReader ExecuteQuery(string sql, DbConnection Conn, DBParams param)
        {
            IDataReader data = null;

            if (Conn == null)
            {
                return null;
            }

            try
            {
                if (Conn.State == ConnectionState.Closed)
                {
                    Conn.Open();
                }
                IDbCommand cmd = Conn.CreateCommand();
                cmd.CommandTimeout = DbConnCls.commandTimeout;
                cmd.CommandText = sql;
                // Each item of the DBParams list is attached to this command in list order;
                // placeholders in sql must match their ParameterName values.
                for (int i = 0; i < param.Count; i++)
                {
                    cmd.Parameters.Add(param[i]);
                }
                data = cmd.ExecuteReader();
                return data; ;
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteQuery(string sql, System.Data.Common.DbConnection Conn, DBParams param):" + lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 返回数据阅读器（参数，主要用于SQLITE防止单引号以及以及限制字符串长度防止sql截断）
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static IDataReader ExecuteQuery(string sql, DbConnection Conn, DBParams param, DbTransaction tran)
        {
            IDataReader data = null;

            if (Conn == null)
            {
                return null;
            }

            try
            {
                if (Conn.State == ConnectionState.Closed)
                {
                    Conn.Open();
                }
                IDbCommand cmd = Conn.CreateCommand();
                cmd.CommandTimeout = DbConnCls.commandTimeout;
                // Setting Transaction ties the command to tran, which must come from Conn; a null
                // tran leaves the command without a transaction.
                cmd.Transaction = tran;
                cmd.CommandText = sql;
                for (int i = 0; i < param.Count; i++)
                {
                    cmd.Parameters.Add(param[i]);
                }
                data = cmd.ExecuteReader();
                return data; ;
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteQuery(string sql, System.Data.Common.DbConnection Conn, DBParams param):" + lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 执行查询，返回首行首列
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql, DbConnection Conn)
        {
            // ExecuteScalar yields the first column of the first row. A null result means either a
            // failure or no rows at all, while DBNull.Value means the value was SQL NULL.
            if (Conn == null)
            {
                return null;
            }

            try
            {
                if (Conn.State == ConnectionState.Closed)
                {
                    Conn.Open();
                }
                IDbCommand cmd = Conn.CreateCommand();
                cmd.CommandTimeout = DbConnCls.commandTimeout;
                cmd.CommandText = sql;
                return cmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteScalar(string sql, System.Data.Common.DbConnection Conn):" + lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 带参数
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static object ExecuteScalar(string sql, DbConnection Conn, DBParams param)
        {
            // The null and DBNull results mean the same as in the overload above, with the
            // DBParams list attached to the command first.
            if (Conn == null)
            {
                return null;
            }

            try
            {
                if (Conn.State == ConnectionState.Closed)
                {
                    Conn.Open();
                }
                IDbCommand cmd = Conn.CreateCommand();
                cmd.CommandTimeout = DbConnCls.commandTimeout;
                cmd.CommandText = sql;
                for (int i = 0; i < param.Count; i++)
                {
                    cmd.Parameters.Add(param[i]);
                }
                return cmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteScalar(string sql, System.Data.Common.DbConnection Conn, DBParams param):" + lastSqlErrInfo);
                return null;
            }
        }

        /// <summary>
        /// 执行数据库语句  返回影响行
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static int Execute(string sql, DbConnection Conn)
        {
            // Returns the affected row count, -2 for a null connection and -3 when the statement
            // fails. Unlike the query methods, it does not open a closed connection. Providers can
            // also return -1 for statements that report no row count.
            if (Conn == null)
            {
                AppLog.AddErrLog("TalleRa.DbConnCls.Execute(string sql, System.Data.Common.DbConnection Conn):连接对象为空!");
                return -2;
            }

            IDbCommand cmd = Conn.CreateCommand();
            cmd.CommandTimeout = DbConnCls.commandTimeout;
            cmd.CommandText = sql;
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.Execute(string sql, System.Data.Common.DbConnection Conn):" + lastSqlErrInfo);
                return -3;
            }
        }


        /// <summary>
        /// 执行数据库语句  返回影响行
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static int Execute(string sql, DbConnection Conn, DBParams param)
        {
            if (Conn == null)
            {
                AppLog.AddErrLog("TalleRa.DbConnCls.Execute(string sql, System.Data.Common.DbConnection Conn, System.Data.Common.DbParameter[] param):连接对象为空!");
                return -2;
            }

            IDbCommand cmd = Conn.CreateCommand();
            cmd.CommandTimeout = DbConnCls.commandTimeout;
            cmd.CommandText = sql;
            // The parameters are attached before the try block, so an exception while adding them
            // reaches the caller instead of becoming -3.
            for (int i = 0; i < param.Count; i++)
            {
                cmd.Parameters.Add(param[i]);
            }
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.Execute(string sql, System.Data.Common.DbConnection Conn, System.Data.Common.DbParameter[] param):" + lastSqlErrInfo);
                return -3;
            }
        }

        /// <summary>
        /// 执行数据库语句  返回影响行
        /// </summary>
        /// <param name="sql"></param>
        /// <param name="Conn"></param>
        /// <returns></returns>
        public static int Execute(string sql, DbConnection Conn, DBParams param, DbTransaction tran)
        {
            if (Conn == null)
            {
                AppLog.AddErrLog("TalleRa.DbConnCls.Execute(string sql, System.Data.Common.DbConnection Conn, DBParams param,System.Data.Common.DbTransaction tran):连接对象为空!");
                return -2;
            }

            IDbCommand cmd = Conn.CreateCommand();
            cmd.CommandTimeout = DbConnCls.commandTimeout;
            // Passing the same tran to several Execute calls lets the caller commit or roll them
            // back together; tran must come from Conn.
            cmd.Transaction = tran;
            cmd.CommandText = sql;
            for (int i = 0; i < param.Count; i++)
            {
                cmd.Parameters.Add(param[i]);
            }
            try
            {
                return cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sql;
                AppLog.AddErrLog("TalleRa.DbConnCls.Execute(string sql, System.Data.Common.DbConnection Conn, DBParams param,System.Data.Common.DbTransaction tran):" + lastSqlErrInfo);
                return -3;
            }
        }

        /// <summary>
        /// 执行数据库语句数组，内部已经事物处理
        /// </summary>
        /// <param name="sqls">sql语句数组</param>
        /// <param name="Conn">数据库连接对象</param>
        /// <returns></returns>
        public static Boolean ExecuteTrans(String[] sqls, DbConnection Conn)
        {
            // Records the statement currently running so that the error message names the one that
            // failed.
            string sqlStr = "";

            if (Conn == null)
            {
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteTrans(string[] sqls):连接对象为空!");
                return false;
            }

            // One command is reused for all statements, with only CommandText changing, all under
            // a transaction begun here. The connection is not opened here, so it must already be
            // open.
            IDbCommand cmd = Conn.CreateCommand();
            cmd.CommandTimeout = DbConnCls.commandTimeout;
            IDbTransaction tran = Conn.BeginTransaction();
            cmd.Transaction = tran;
            try
            {
                foreach (String sql in sqls)
                {
                    // Null entries are skipped, so an array with gaps is accepted. An empty array
                    // commits an empty transaction and returns true.
                    if (sql != null)
                    {
                        cmd.CommandText = sql;
                        sqlStr = sql;
                        cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message + Environment.NewLine+"SQL:"+sqlStr;
                // Rollback undoes every statement that succeeded earlier in the array, so the
                // batch applies all or nothing.
                tran.Rollback();
                AppLog.AddErrLog("TalleRa.DbConnCls.ExecuteTrans(string[] sqls):" + lastSqlErrInfo);
                return false;
            }

            return true;
        }
        

        /// <summary>
        /// Creates an empty parameter for the provider configured under connName, matching the
        /// connection that OpenConnect(connName) creates for the same name. On failure it returns
        /// null with LastSqlErrInfo set.
        /// </summary>
        public static DbParameter getParameter(string connName) {

            System.Configuration.ConnectionStringSettings connSetting = System.Configuration.ConfigurationManager.ConnectionStrings[connName];

            try
            {
                if (connSetting.ProviderName == "System.Data.SQLite")
                {
                    return new SQLiteParameter();
                }
                else
                {
                    DbProviderFactory factroy = System.Data.Common.DbProviderFactories.GetFactory(connSetting.ProviderName);
                    return (DbParameter)factroy.CreateParameter();
                }
            }
            catch (Exception e)
            {
                DbConnCls.lastSqlErrInfo = e.Message;
                AppLog.AddErrLog("TalleRa.DbConnCls.getParameter(string connName):"+ lastSqlErrInfo);
                return null;
            }
        }

        public static DbParameter getParameter(string connName, string parameterName, System.Data.DbType dbType,  object value)
        {
            DbParameter param = getParameter(connName);
            param.ParameterName = parameterName;
            // A null value becomes DBNull.Value and DbType stays at the provider default;
            // otherwise DbType is set before Value. For example, ("@id", DbType.Int32, 5) gives an
            // Int32 parameter holding 5.
            if (value != null)
            {
                param.DbType = dbType;
                param.Value = value;
            }
            else
            {
                param.Value = DBNull.Value;
            }
            return param;
        }
    }

    /// <summary>
    /// An ordered list of provider parameters; the parameterized methods attach its items to a
    /// command in list order.
    /// </summary>
    public class DBParams : List<DbParameter>
    {
        /// <summary>
        /// connName selects which provider's parameter type is created, so pass the name the
        /// connection was opened with.
        /// </summary>
        public void AddParam(string connName, string parameterName, System.Data.DbType dbType,  object value)
        { 
            this.Add(DbConnCls.getParameter(connName, parameterName,dbType,  value));
        }
    }
}
