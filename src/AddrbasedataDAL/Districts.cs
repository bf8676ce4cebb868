/*
 * Reads and writes the Districts table through shared connection helpers, returning rows as
 * Districts_List objects or raw tables. Each self-contained method gets a connection from
 * DALCommon, runs one statement through DbConnCls, returns the connection, and converts the
 * DataTable. Every write sets the static _isChange flag, so the next SelectStatie_Districts call
 * reloads its cached full list from the database. Paged queries first call GetPageCount to clamp
 * the requested page, then number rows with ROW_NUMBER and keep one window. Overloads taking a
 * connection and transaction leave opening, committing and returning that connection to the
 * caller.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using TalleRa;
using AddrbasedataModel;

namespace AddrbasedataDAL
{
    /// <summary>
    /// Holds only static members, so the cache flag, cached list and error list are shared by every
    /// caller in the process.
    /// </summary>
    public class Districts
    {

        #region 初始化静态变量

        /// <summary>
        /// Starts true so the first SelectStatie_Districts call loads from the database; every
        /// insert, update and delete in this class sets it back to true.
        /// </summary>
        private static bool _isChange = true;
        /// <summary>
        /// Cached result of the last full-table load, returned as-is until _isChange is set again.
        /// </summary>
        private static Districts_List _staticData;

        /// <summary>
        /// 保存错误日志数据
        /// </summary>
        private static Districts_List _errorData;
        /// <summary>
        /// Returns the field directly, so it stays null until a failed insert with isSave loads it.
        /// </summary>
        private static Districts_List ErrorDataList
        {
            get
            {
                return _errorData;
            }
        }

        #endregion

        #region 查询方法

        /// <summary>
        /// 获取所有的数据
        /// </summary>
        public static Districts_List Select_Districts()
        {
            // Each query method follows the same get, execute, return sequence; the connection is
            // returned before the table is converted, so the conversion never holds it.
            DbConnection conn = DALCommon.getDbConn();
            string sql = "select * from [Districts]";

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 根据where查询
        /// </summary>
        public static Districts_List Select_Districts(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // The where text is appended verbatim after the keyword, so it must be a complete SQL
            // condition without a leading "where".
            string sql = "select * from [Districts] where " + where;

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 根据OrderBy查询
        /// </summary>
        public static Districts_List Select_Districts(string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            // An empty suffix leaves the database's default ascending order; " desc" is added only
            // when isDesc is true.
            string desc = isDesc ? " desc" : "";
            string sql = "select * from [Districts] order by " + orderBy + desc;

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 根据查询，排序
        /// </summary>
        public static Districts_List Select_Districts(string where, string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // Both fragments are appended verbatim, so where must be a condition and orderBy a
            // valid column list for the Districts table.
            string sql = "select * from [Districts] " + " where " + where + " order by " + orderBy + desc;

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 获取某字段的不重复值
        /// </summary>
        public static DataTable SelectDistinct_Districts(string fieldName)
        {
            DbConnection conn = DALCommon.getDbConn();
            // Returns the raw DataTable rather than a Districts_List, because the result has only
            // the one requested column.
            string sql = "select Distinct " + fieldName + " from [Districts]";

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return dt;
        }
        /// <summary>
        /// 得到静态对象实体
        /// </summary>
        public static Districts_List SelectStatie_Districts()
        {
            // Reloads when a write has happened since the last load or when nothing has been
            // loaded yet; otherwise the same list instance is handed back without a query.
            if (_isChange || _staticData == null)
            {
                _staticData = Select_Districts();
                _isChange = false;
            }
            return _staticData;
        }

        #endregion

        #region 分页查询

        /// <summary>
        /// 获取所有的数据（分页）
        /// </summary>
        public static Districts_List SelectPage_Districts(int pageNum, int pageSize)
        {
            // Page numbers are 1-based from the caller; the total count is read first so an
            // out-of-range page can be pulled back to the last page.
            int pageCount = GetPageCount(pageSize);
            if (pageNum <= 1)
            {
                // Any page of 1 or less, including zero and negatives, becomes index 0, the first
                // page.
                pageNum = 0;
            }
            else if (pageNum >= pageCount)
            {
                // With 35 rows and pageSize 10, pageCount is 4, so asking for page 9 gives index
                // 3, the last page. With no rows pageCount is 0, so page 2 gives index -1 and the
                // TOP below becomes 0, returning no rows.
                pageNum = pageCount - 1;
            }
            else
            {
                pageNum = pageNum - 1;
            }

            DbConnection conn = DALCommon.getDbConn();
            // Takes the first (index+1)*pageSize rows numbered by DistrictId, then keeps those
            // numbered from index*pageSize+1. For index 2 and pageSize 10 this is TOP 30 with _rn_
            // >= 21, giving rows 21 to 30. The raw pageSize is used here, so a pageSize of 0
            // yields TOP 0 even though GetPageCount treats it as 1.
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by DistrictId) _rn_, * from Districts)t where _rn_>=" + (pageNum * pageSize + 1).ToString();

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 获取所有的数据（查询）
        /// </summary>
        public static Districts_List SelectPage_Districts(int pageNum, int pageSize, string where)
        {
            // Counts pages under the same condition used in the query below, so clamping matches
            // the filtered row set.
            int pageCount = GetPageCount(where, pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= pageCount)
            {
                pageNum = pageCount - 1;
            }
            else
            {
                pageNum = pageNum - 1;
            }

            DbConnection conn = DALCommon.getDbConn();
            // The condition filters before numbering, so _rn_ counts only matching rows and the
            // window is taken within the filtered set.
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by DistrictId) _rn_, * from Districts where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 获取所有的数据（排序）
        /// </summary>
        public static Districts_List SelectPage_Districts(int pageNum, int pageSize, string orderBy, bool isDesc)
        {
            // Counts the whole table, since this overload sorts but does not filter.
            int pageCount = GetPageCount(pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= pageCount)
            {
                pageNum = pageCount - 1;
            }
            else
            {
                pageNum = pageNum - 1;
            }

            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // DistrictId is appended after the caller's sort columns so rows with equal sort
            // values still get a fixed order and page boundaries do not shift between calls.
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,DistrictId) _rn_, * from Districts)t where _rn_>=" + (pageNum * pageSize + 1).ToString();

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 获取所有的数据（查询）（排序）
        /// </summary>
        public static Districts_List SelectPage_Districts(int pageNum, int pageSize, string where, string orderBy, bool isDesc)
        {
            // Same clamping as the other paged overloads, using the filtered count so the last
            // page refers to matching rows only.
            int pageCount = GetPageCount(where, pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= pageCount)
            {
                pageNum = pageCount - 1;
            }
            else
            {
                pageNum = pageNum - 1;
            }

            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // Combines filtering and caller-defined ordering; the where text filters inside the
            // numbered subquery and DistrictId again breaks ties in the row numbering.
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,DistrictId) _rn_, * from Districts where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        #endregion

        #region 获取页数

        /// <summary>
        /// 得到记录总数
        /// </summary>
        public static int GetCount()
        {
            DbConnection conn = DALCommon.getDbConn();
            // Counts DistrictId values, so rows where that column is null would not be counted.
            string sql = "select count(DistrictId) from [Districts]";

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            // A null table is reported as -1 so callers can tell a failed query from an empty
            // table, which returns 0.
            if (dt != null)
            {
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 得到记录总数（条件）
        /// </summary>
        public static int GetCount(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // Same as GetCount but restricted by the caller's condition text.
            string sql = "select count(DistrictId) from [Districts] where " + where;
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                return Convert.ToInt32(dt.Rows[0][0]);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 得到总页数
        /// </summary>
        public static int GetPageCount(int PageSize)
        {
            // A zero page size is treated as 1 and a negative one as its absolute value, so the
            // division below never divides by zero.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            DbConnection conn = DALCommon.getDbConn();
            string sql = "select count(DistrictId) from [Districts]";

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);

            if (dt != null)
            {
                int total = Convert.ToInt32(dt.Rows[0][0]);
                // Rounds up: 35 rows at 10 per page gives 3 remainder 5, so 4 pages; 30 rows gives
                // exactly 3.
                return total % PageSize == 0 ? total / PageSize : total / PageSize + 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 得到总页数（条件）
        /// </summary>
        public static int GetPageCount(string where, int PageSize)
        {
            // Normalizes the page size the same way as the unfiltered overload before counting
            // matching rows.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            DbConnection conn = DALCommon.getDbConn();
            string sql = "select count(DistrictId) from [Districts] where " + where;
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn);

            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int total = Convert.ToInt32(dt.Rows[0][0]);
                // Same rounding-up rule applied to the filtered total; the paged overloads rely on
                // this value to clamp the requested page.
                return total % PageSize == 0 ? total / PageSize : total / PageSize + 1;
            }
            else
            {
                return -1;
            }
        }

        #endregion

        #region 增加，修改，删除方法

        /// <summary>
        /// 获取一个对象实体
        /// </summary>
        public static Districts_List Select_DistrictsByID(AddrbasedataModel.Districts item)
        {
            // Only DistrictId is read from the item; the other fields are ignored for the lookup.
            DBParams ps = new DBParams();
            DbConnection conn = DALCommon.getDbConn();

            string sql = "select * from [Districts] where [DistrictId]=@DistrictId";
            // Passed as a typed parameter rather than concatenated text, so the value never
            // becomes part of the SQL string.
            ps.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sql, conn, ps);
            DALCommon.ReturnDbConn(conn);

            return Districts_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 获取插入的SQL
        /// </summary>
        public static string GetInsert_DistrictsSQL(AddrbasedataModel.Districts item)
        {
            // Builds the VALUES list as literal text for the caller to run later; nothing is
            // executed here and _isChange is not touched.
            StringBuilder s1 = new StringBuilder();
            string sql = "INSERT INTO [Districts]([CityId],[CityCode],[DistrictName],[DistrictCode],[Creatime]) values (";

            // Reads CityId.Value directly and writes it unquoted as a number.
            s1.AppendFormat("{0},", item.CityId.Value);
            // Null strings become empty literals, and each single quote is doubled so an
            // apostrophe inside a name stays part of the string literal.
            s1.AppendFormat("'{0}',", (item.CityCode ?? "").Replace("'", "''"));
            s1.AppendFormat("'{0}',", (item.DistrictName ?? "").Replace("'", "''"));
            s1.AppendFormat("'{0}',", (item.DistrictCode ?? "").Replace("'", "''"));
            // The date literal comes from DALCommon.SqlDate and is appended last, with no trailing
            // comma before the closing parenthesis.
            s1.Append(DALCommon.SqlDate(item.Creatime));

            sql += s1.ToString() + ")";
            return sql;
        }

        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static int Insert_Districts(AddrbasedataModel.Districts item)
        {
            DBParams ps = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // DistrictId is not in the column list, so the inserted row does not take the item's
            // DistrictId from this statement.
            string sql = "INSERT INTO [Districts]([CityId],[CityCode],[DistrictName],[DistrictCode],[Creatime]) values (@CityId,@CityCode,@DistrictName,@DistrictCode,@Creatime)";
            ps.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            ps.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            ps.AddParam(DALCommon.ConnName, "@DistrictName", DbType.String, item.DistrictName);
            ps.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);
            ps.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            // The result is the value DbConnCls.Execute reports for the insert; the flag below is
            // set whatever that value is.
            int result = DbConnCls.Execute(sql, conn, ps);
            DALCommon.ReturnDbConn(conn);
            //修改后设状态为true
            _isChange = true;
            return result;
        }

        /// <summary>
        /// Runs inside the caller's connection and transaction and neither opens nor returns the
        /// connection, so the caller controls commit and cleanup. The cache is marked stale once
        /// the statement runs, whether or not the transaction later commits.
        /// </summary>
        public static int Insert_Districts(System.Data.Common.DbConnection conn, System.Data.Common.DbTransaction tran, AddrbasedataModel.Districts item)
        {
            DBParams ps = new DBParams();
            string sql = "INSERT INTO [Districts]([CityId],[CityCode],[DistrictName],[DistrictCode],[Creatime]) values (@CityId,@CityCode,@DistrictName,@DistrictCode,@Creatime)";
            ps.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            ps.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            ps.AddParam(DALCommon.ConnName, "@DistrictName", DbType.String, item.DistrictName);
            ps.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);
            ps.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int result = DbConnCls.Execute(sql, conn, ps, tran);
            //修改后设状态为true
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 添加一条数据
        /// </summary>
        public static int Insert_Districts(AddrbasedataModel.Districts item, bool isSave)
        {
            DBParams ps = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string sql = "INSERT INTO [Districts]([CityId],[CityCode],[DistrictName],[DistrictCode],[Creatime]) values (@CityId,@CityCode,@DistrictName,@DistrictCode,@Creatime)";
            ps.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            ps.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            ps.AddParam(DALCommon.ConnName, "@DistrictName", DbType.String, item.DistrictName);
            ps.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);
            ps.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            // Same insert as the single-argument overload; only the handling of a failed result
            // below differs.
            int result = DbConnCls.Execute(sql, conn, ps);
            DALCommon.ReturnDbConn(conn);
            //修改后设状态为true
            _isChange = true;

            //判断如果插入的数据不成功将数据保存到日志文件中
            if ((result < 1) && isSave)
            {
                if (_errorData == null)
                {
                    // The error list is loaded on first failure and then kept in the static field,
                    // so later failures add to the same list before each save.
                    _errorData = Districts_List.Load();
                }

                _errorData.Add(item);
                _errorData.Save();
            }

            return result;
        }

        /// <summary>
        /// 修改一条数据
        /// </summary>
        public static int Update_Districts(AddrbasedataModel.Districts item)
        {
            DBParams ps = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // Overwrites every non-key column with the item's values, matched on DistrictId; a
            // DistrictId with no row updates nothing.
            string sql = "update [Districts] set [CityId]=@CityId,[CityCode]=@CityCode,[DistrictName]=@DistrictName,[DistrictCode]=@DistrictCode,[Creatime]=@Creatime where [DistrictId]=@DistrictId";
            ps.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            ps.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            ps.AddParam(DALCommon.ConnName, "@DistrictName", DbType.String, item.DistrictName);
            ps.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);
            ps.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            ps.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);
            int result = DbConnCls.Execute(sql, conn, ps);
            DALCommon.ReturnDbConn(conn);
            //修改后设状态为true
            _isChange = true;
            return result;
        }

        /// <summary>
        /// Transactional form of the item update; the caller supplies an open connection and
        /// transaction and returns the connection afterwards.
        /// </summary>
        public static int Update_Districts(System.Data.Common.DbConnection conn, System.Data.Common.DbTransaction tran, AddrbasedataModel.Districts item)
        {
            DBParams ps = new DBParams();
            string sql = "update [Districts] set [CityId]=@CityId,[CityCode]=@CityCode,[DistrictName]=@DistrictName,[DistrictCode]=@DistrictCode,[Creatime]=@Creatime where [DistrictId]=@DistrictId";
            ps.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            ps.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            ps.AddParam(DALCommon.ConnName, "@DistrictName", DbType.String, item.DistrictName);
            ps.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);
            ps.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            ps.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);
            int result = DbConnCls.Execute(sql, conn, ps, tran);
            //修改后设状态为true
            _isChange = true;
            return result;
        }
        /// <summary>
        /// 修改数据（字符串，条件）
        /// </summary>
        public static int Update_Districts(string updateStr, string where)
        {
            // The parameter set stays empty because both the assignments and the condition arrive
            // as ready-made SQL text.
            DBParams ps = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // updateStr must be a complete SET list such as column=value pairs, and where a
            // complete condition, since both are appended verbatim.
            string sql = "update [Districts] set " + updateStr + " where " + where;
            int result = DbConnCls.Execute(sql, conn, ps);
            DALCommon.ReturnDbConn(conn);
            //修改后设状态为true
            _isChange = true;
            return result;
        }

        /// <summary>
        /// Transactional form of the text-based update, running on the caller's connection and
        /// transaction without getting or returning a connection.
        /// </summary>
        public static int Update_Districts(System.Data.Common.DbConnection conn, System.Data.Common.DbTransaction tran, string updateStr, string where)
        {
            DBParams ps = new DBParams();
            string sql = "update [Districts] set " + updateStr + " where " + where;
            int result = DbConnCls.Execute(sql, conn, ps, tran);
            //修改后设状态为true
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 插入或者修改数据（根据主键）
        /// </summary>
        public static int InsertOrUpdate_Districts(AddrbasedataModel.Districts item)
        {
            // Returns whichever count the chosen update or insert reports.
            int result = 0;

            //根据主键查询记录是否存在来判断
            Districts_List tmp = Select_DistrictsByID(item);
            // Any row found for the item's DistrictId leads to an update; otherwise a new row is
            // inserted. The lookup and the write are separate calls, each with its own connection
            // from DALCommon.
            if (tmp.Count > 0)
            {
                //做修改操作
                result = Update_Districts(item);
            }
            else
            {
                //做插入操作
                result = Insert_Districts(item);
            }
            return result;
        }
        /// <summary>
        /// 删除数据（根据主键）
        /// </summary>
        public static int Delete_Districts(AddrbasedataModel.Districts item)
        {
            // Deletes at most the rows whose DistrictId equals the item's; the other fields of the
            // item are not used.
            DBParams ps = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string sql = "DELETE FROM [Districts] where [DistrictId]=@DistrictId";
            ps.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);
            int result = DbConnCls.Execute(sql, conn, ps);
            DALCommon.ReturnDbConn(conn);
            //删除后设状态为true
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 删除数据（条件）
        /// </summary>
        public static int Delete_Districts(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // Deletes every row matching the condition text; the overload without parameters is
            // used since nothing is bound.
            string sql = "DELETE FROM [Districts] where " + where;
            int result = DbConnCls.Execute(sql, conn);
            DALCommon.ReturnDbConn(conn);
            //删除后设状态为true
            _isChange = true;
            return result;
        }
        #endregion
    }
}
