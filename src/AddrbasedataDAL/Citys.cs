/*
 * Reads and writes rows of the [Citys] table, turning query results into
 * AddrbasedataModel.Citys_List through LoadFormDataTable. Each method that is not handed a
 * caller's connection borrows one from DALCommon.getDbConn, runs a single statement through
 * TalleRa.DbConnCls, and gives the connection back with ReturnDbConn before it converts the
 * result. The paged reads first call GetPageCount to clamp the requested page, then number the
 * rows with ROW_NUMBER and keep one window of them. Every write sets the shared _isChange flag, so
 * the next SelectStatie_Citys call reloads its in-memory copy. An insert that fails can be added
 * to a locally saved error list.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using TalleRa;
namespace AddrbasedataDAL
{
    public class Citys
    {

        #region 初始静态数据
        /// <summary>
        /// Starts as true so the first SelectStatie_Citys call always queries the database. Each
        /// insert, update and delete in this class sets it back to true.
        /// </summary>
        private static bool _isChange = true;
        /// <summary>
        /// The whole table as last loaded by SelectStatie_Citys. It is shared by all callers and
        /// replaced as a whole on reload.
        /// </summary>
        private static AddrbasedataModel.Citys_List _staticData;
        /// <summary>
        /// Stays null until Insert_Citys(item, true) first has a failed insert to keep. It is then
        /// filled by Citys_List.Load and saved again after each item is added.
        /// </summary>
        private static AddrbasedataModel.Citys_List _errorData;/*暂存错误数据*/
        private static AddrbasedataModel.Citys_List ErrorDataList
        {
            get { return _errorData; }
        }
        #endregion

        #region 基础方法
        /*
         *读相关的方法前缀使用"Select"，修改相关的使用"Modify"或者"Update"，添加相关的方法前缀使用"Insert"，删除方法前缀使用"Delete"
         */
        /// <summary>
        /// 返回指定的Citys，如果没有找到则返回null
        /// </summary>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List Select_Citys()
        {
            // The connection is returned right after the query, because building the list needs
            // only the DataTable and not the connection.
            DbConnection conn = DALCommon.getDbConn();
            string querySql = "select * from [Citys]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 返回符合条件的Citys，如果没有找到则返回null
        /// </summary>
        /// <param name="where">Sql条件表达式，完整的where后的条件语句，例如"id=1"</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List Select_Citys(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // The where text is appended verbatim after "where ", so it must be a complete
            // condition such as "ProvinceId=3".
            string querySql = "select * from [Citys] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 返回指定的Citys，如果没有找到则返回null
        /// </summary>
        /// <param name="orderBy">排序字段</param>
        /// <param name="isDesc">是否降序（ture=降，false=升序）</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List Select_Citys(string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            // With isDesc true the query becomes "... order by CityName desc". With false nothing
            // is appended and SQL Server sorts ascending by default.
            string desc = isDesc ? " desc" : "";
            string querySql = "select * from [Citys] order by " + orderBy + desc;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 返回符合条件的Citys，如果没有找到则返回null
        /// </summary>
        /// <param name="where">Sql条件表达式，完整的where后的条件语句，例如"id=1"</param>
        /// <param name="orderBy">排序字段</param>
        /// <param name="isDesc">是否降序（ture=降，false=升序）</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List Select_Citys(string where, string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // The where clause comes before order by, for example "where ProvinceId=3 order by
            // CityName desc".
            string querySql = "select * from [Citys]  where " + where + " order by " + orderBy + desc;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 查询指定字段，剔除重复记录
        /// </summary>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        public static DataTable SelectDistinct_Citys(string fieldName)
        {
            DbConnection conn = DALCommon.getDbConn();
            // fieldName is inserted as is, so a comma-separated list such as
            // "ProvinceId,ProvinceCode" gives the distinct combinations. The raw DataTable is
            // returned because its columns are only the ones named.
            string querySql = "select Distinct " + fieldName + " from [Citys]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return dt;
        }

        /// <summary>
        /// 静态读取，如果没有数据则会从数据库检索，如果有数据则从内存获得
        /// </summary>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List SelectStatie_Citys()
        {
            // Reloads when a write has flagged a change or nothing has been loaded yet. Otherwise
            // every caller gets the same list instance.
            if (_isChange || _staticData == null)
            {
                _staticData = Select_Citys();
                _isChange = false;
            }
            return _staticData;
        }

        /// <summary>
        /// 分页读取，指定页码，指定页大小，如果sql中_rn_出现在其他字段名中将导致订制失败
        /// </summary>
        /// <param name="pageNum">页码（不为0）</param>
        /// <param name="pageSize">页大小（不小于1）</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List SelectPage_Citys(int pageNum, int pageSize)
        {
            // The page count comes from the whole table, matching the unfiltered query below.
            int pageCount = GetPageCount(pageSize);

            // Turns the 1-based pageNum into a 0-based page and clamps it. With pageSize 10 and 35
            // rows, pageCount is 4: pageNum 0 or 1 becomes 0, pageNum 2 becomes 1, and pageNum 7
            // becomes 3, which is the last page. With an empty table pageCount is 0, so any
            // pageNum above 1 becomes -1, the top count works out to 0, and no rows come back.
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
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            // The inner query takes the first (pageNum+1)*pageSize rows numbered by CityId, and
            // the outer filter keeps those from pageNum*pageSize+1 on. For pageNum 1 and pageSize
            // 10 that is top 20 with _rn_>=11, which gives rows 11 to 20. The _rn_ column is
            // returned along with the table's own columns.
            string querySql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by CityId) _rn_, * from Citys)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 分页读取，指定页码，指定页大小
        /// </summary>
        /// <param name="pageNum">页码（不为0）</param>
        /// <param name="pageSize">页大小（不小于1）</param>
        /// <param name="where">Sql条件表达式，完整的Where条件后的条件语句，例如"id=1"</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List SelectPage_Citys(int pageNum, int pageSize, string where)
        {
            // Counts with the same where text, so the clamp matches the number of filtered rows.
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
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            // The where clause sits inside the numbered subquery, so _rn_ counts only the matching
            // rows.
            string querySql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by CityId) _rn_, * from Citys where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 分页读取，指定页码，指定页大小
        /// </summary>
        /// <param name="pageNum">页码（不为0）</param>
        /// <param name="pageSize">页大小（不小于1）</param>
        /// <param name="orderBy">排序字段</param>
        /// <param name="isDesc">是否降序（ture=降，false=升序）</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List SelectPage_Citys(int pageNum, int pageSize, string orderBy, bool isDesc)
        {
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
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // CityId is a second sort key, so ties on orderBy get a fixed numbering. The desc
            // applies only to orderBy, and CityId always sorts ascending.
            string querySql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,CityId) _rn_, * from Citys)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 分页读取，指定页码，指定页大小
        /// </summary>
        /// <param name="pageNum">页码（不为0）</param>
        /// <param name="pageSize">页大小（不小于1）</param>
        /// <param name="where">Sql条件表达式，完整的条件语句，例如"id=1"</param>
        /// <param name="orderBy">排序字段</param>
        /// <param name="isDesc">是否降序（ture=降，false=升序）</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List SelectPage_Citys(int pageNum, int pageSize, string where, string orderBy, bool isDesc)
        {
            // Counts with the same where text, so the clamp matches the number of filtered rows.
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
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // Filtering and the orderBy-then-CityId numbering both happen in the inner query, and
            // the outer query keeps one page of _rn_ values.
            string querySql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,CityId) _rn_, * from Citys where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);

            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 返回查询到的记录数，仅适用于求笔数
        /// </summary>
        /// <returns></returns>
        public static int GetCount()
        {
            // count(CityId) counts the rows whose CityId is not null.
            DbConnection conn = DALCommon.getDbConn();
            string querySql = "select count(CityId) from [Citys]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);
            // Returns -1 when the helper gives back no table. Otherwise it reads the single count
            // cell.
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
        /// 返回查询到的记录数，仅适用于求笔数
        /// </summary>
        /// <param name="where">Sql条件表达式，完整的条件语句，例如"id=1"</param>
        /// <returns></returns>
        public static int GetCount(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            string querySql = "select count(CityId) from [Citys] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);
            // Returns -1 when the helper gives back no table, the same way as the unfiltered
            // count.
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
        /// 求得总页码
        /// </summary>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public static int GetPageCount(int PageSize)
        {
            // A PageSize of 0 is treated as 1 and a negative one is made positive, so -5 acts as
            // 5.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            DbConnection conn = DALCommon.getDbConn();
            string querySql = "select count(CityId) from [Citys]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int recordCount = Convert.ToInt32(dt.Rows[0][0]);
                // Rounds up: 35 rows with size 10 gives 35/10=3 plus 1 for the remainder, so 4. 30
                // rows gives 3, and 0 rows gives 0.
                return recordCount % PageSize == 0 ? recordCount / PageSize : recordCount / PageSize + 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 求得总页码
        /// </summary>
        /// <param name="where">Sql条件表达式，完整的条件语句，例如"id=1"</param>
        /// <param name="PageSize"></param>
        /// <returns></returns>
        public static int GetPageCount(string where, int PageSize)
        {
            // The same PageSize normalising as the unfiltered GetPageCount: 0 becomes 1 and
            // negatives are made positive.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            DbConnection conn = DALCommon.getDbConn();
            string querySql = "select count(CityId) from [Citys] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn);
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int recordCount = Convert.ToInt32(dt.Rows[0][0]);
                // Rounds up in the same way, but over the filtered count only.
                return recordCount % PageSize == 0 ? recordCount / PageSize : recordCount / PageSize + 1;
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 根据item对象返回数据库检索结果的List对象
        /// </summary>
        /// <param name="item">需要检索的数据对象</param>
        /// <returns></returns>
        public static AddrbasedataModel.Citys_List Select_CitysByID(AddrbasedataModel.Citys item)
        {
            // Only item.CityId is used. It is passed as a typed parameter, and the other fields of
            // item are ignored.
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string querySql = "select * from [Citys] where [CityId]=@CityId";
            dbParams.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(querySql, conn, dbParams);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Citys_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// 转义sql字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value can sit inside a '...' literal: O'Hare
            // becomes O''Hare. Null stays null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 返回一条插入数据的sql语句
        /// </summary>
        /// <param name="item">插入sql数据元</param>
        /// <returns></returns>
        public static string GetInsert_CitysSQL(AddrbasedataModel.Citys item)
        {
            // Builds the statement as literal SQL text and returns it without running it.
            StringBuilder sb = new StringBuilder();
            string insertSql = "INSERT INTO [Citys]([ProvinceId],[ProvinceCode],[CityName],[CityCode],[Creatime]) values (";
            sb.AppendFormat("{0},", item.ProvinceId.Value);
            // A null string reaches AppendFormat as null, which it writes as empty, so the column
            // gets '' and not NULL.
            sb.AppendFormat("'{0}',", EscapeSql(item.ProvinceCode));
            sb.AppendFormat("'{0}',", EscapeSql(item.CityName));
            sb.AppendFormat("'{0}',", EscapeSql(item.CityCode));
            // SqlDate writes either an unquoted null or a quoted date. No comma follows, because
            // this is the last column.
            sb.Append(DALCommon.SqlDate(item.Creatime));
            // The result has the form INSERT INTO [Citys](...) values (3,'AB','Name','CD',null).
            insertSql = insertSql + sb.ToString() + ")";
            return insertSql;
        }



        /// <summary>
        /// 插入数据，并返回成功条数
        /// </summary>
        /// <param name="item">要插入的对象</param>
        /// <returns></returns>
        public static int Insert_Citys(AddrbasedataModel.Citys item)
        {
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // CityId is not in the column list, so item.CityId is ignored when inserting.
            string insertSql = "INSERT INTO [Citys]([ProvinceId],[ProvinceCode],[CityName],[CityCode],[Creatime]) values (@ProvinceId,@ProvinceCode,@CityName,@CityCode,@Creatime)";
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            dbParams.AddParam(DALCommon.ConnName, "@CityName", DbType.String, item.CityName);
            dbParams.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            dbParams.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int result = TalleRa.DbConnCls.Execute(insertSql, conn, dbParams);
            DALCommon.ReturnDbConn(conn);
            // Flags the cached list as stale so SelectStatie_Citys reloads it.
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 插入数据，指定外部连接并参与事物，并返回成功条数
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <param name="item"></param>
        /// <returns></returns>
        public static int Insert_Citys(DbConnection conn, DbTransaction tran, AddrbasedataModel.Citys item)
        {
            // Runs on the caller's connection and transaction and never returns the connection to
            // the pool, because the caller owns it.
            DBParams dbParams = new DBParams();
            string insertSql = "INSERT INTO [Citys]([ProvinceId],[ProvinceCode],[CityName],[CityCode],[Creatime]) values (@ProvinceId,@ProvinceCode,@CityName,@CityCode,@Creatime)";
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            dbParams.AddParam(DALCommon.ConnName, "@CityName", DbType.String, item.CityName);
            dbParams.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            dbParams.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int result = TalleRa.DbConnCls.Execute(insertSql, conn, dbParams, tran);
            // The flag is set even if the caller later rolls back, which only costs one extra
            // reload.
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 插入数据，并可选择没有插入成功的数据是否保存本地。返回成功条数
        /// </summary>
        /// <param name="item">插入对象</param>
        /// <param name="isSave">是否保存失败数据本地，为以后重试</param>
        /// <returns></returns>
        public static int Insert_Citys(AddrbasedataModel.Citys item, bool isSave)
        {
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string insertSql = "INSERT INTO [Citys]([ProvinceId],[ProvinceCode],[CityName],[CityCode],[Creatime]) values (@ProvinceId,@ProvinceCode,@CityName,@CityCode,@Creatime)";
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            dbParams.AddParam(DALCommon.ConnName, "@CityName", DbType.String, item.CityName);
            dbParams.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            dbParams.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int result = TalleRa.DbConnCls.Execute(insertSql, conn, dbParams);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            // The non-short-circuit & evaluates both sides but gives the same result as &&. The
            // item is kept only when fewer than one row was inserted and isSave is true.
            if (result < 1 & isSave)
            {
                // The error list is loaded once, on the first failure, and then kept in the static
                // field.
                if (_errorData == null)
                {
                    _errorData = AddrbasedataModel.Citys_List.Load();
                }
                _errorData.Add(item);
                // Save runs after every addition, so each kept failure is written at once.
                _errorData.Save();
            }
            return result;
        }



        /// <summary>
        /// 将指定的Citys对象更新进数据库，返回成功笔数
        /// </summary>
        /// <param name="item">Citys对象</param>
        /// <returns></returns>
        public static int Update_Citys(AddrbasedataModel.Citys item)
        {
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // Overwrites all five data columns, null values included, on the row whose CityId
            // matches. If no row matches, no rows are changed.
            string modifySql = "update [Citys] set [ProvinceId]=@ProvinceId,[ProvinceCode]=@ProvinceCode,[CityName]=@CityName,[CityCode]=@CityCode,[Creatime]=@Creatime where [CityId]=@CityId";
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            dbParams.AddParam(DALCommon.ConnName, "@CityName", DbType.String, item.CityName);
            dbParams.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            dbParams.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            dbParams.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            int result = TalleRa.DbConnCls.Execute(modifySql, conn, dbParams);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }



        /// <summary>
        /// 带事务的更新方法，返回成功笔数
        /// </summary>
        /// <param name="item">Citys对象</param>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <returns></returns>
        public static int Update_Citys(DbConnection conn, DbTransaction tran, AddrbasedataModel.Citys item)
        {
            DBParams dbParams = new DBParams();
            // The same full-row update as above, but run on the caller's connection and
            // transaction.
            string modifySql = "update [Citys] set [ProvinceId]=@ProvinceId,[ProvinceCode]=@ProvinceCode,[CityName]=@CityName,[CityCode]=@CityCode,[Creatime]=@Creatime where [CityId]=@CityId";
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            dbParams.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            dbParams.AddParam(DALCommon.ConnName, "@CityName", DbType.String, item.CityName);
            dbParams.AddParam(DALCommon.ConnName, "@CityCode", DbType.String, item.CityCode);
            dbParams.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            dbParams.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            int result = TalleRa.DbConnCls.Execute(modifySql, conn, dbParams, tran);
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 更新符合条件的记录
        /// </summary>
        /// <param name="updateStr">更新语句，但不包含Update或者set，举例id=1</param>
        /// <param name="where">Sql条件表达式，完整的where后的条件语句，例如"id=1"</param>
        /// <returns></returns>
        public static int Update_Citys(string updateStr, string where)
        {
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // updateStr goes after set and where after where, so "CityName='X'" with "CityId=1"
            // gives "update [Citys] set CityName='X' where CityId=1". The parameter list passed is
            // empty.
            string modifySql = "update [Citys] set " + updateStr + " where " + where;
            int result = TalleRa.DbConnCls.Execute(modifySql, conn, dbParams);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 带事务的更新方法，返回成功笔数
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="tran"></param>
        /// <param name="updateStr">更新语句，但不包含Update或者set，举例id=1</param>
        /// <param name="where">Sql条件表达式，完整的where后的条件语句，例如"id=1"</param>
        /// <returns></returns>
        public static int Update_Citys(DbConnection conn, DbTransaction tran, string updateStr, string where)
        {
            DBParams dbParams = new DBParams();
            // The same text building as the overload above, but run inside the caller's
            // transaction without touching the pool.
            string modifySql = "update [Citys] set " + updateStr + " where " + where;
            int result = TalleRa.DbConnCls.Execute(modifySql, conn, dbParams, tran);
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 将指定的Citys更新进数据库，若数据库没有数据则插入
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static int InsertOrUpdate_Citys(AddrbasedataModel.Citys item)
        {
            int r = 0;
            // Looks the row up by CityId and then either updates or inserts. Each step borrows its
            // own connection and runs as a separate statement.
            AddrbasedataModel.Citys_List TItem = Select_CitysByID(item);
            if (TItem.Count > 0)
            {
                r = Update_Citys(item);
            }
            else
            {
                // Insert does not write CityId, so the new row's id is not taken from item.
                r = Insert_Citys(item);
            }
            return r;
        }


        /// <summary>
        /// 删除指定的对象，返回成功笔数
        /// </summary>
        /// <param name="item">Citys对象</param>
        /// <returns></returns>
        public static int Delete_Citys(AddrbasedataModel.Citys item)
        {
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // Deletes by key only. Any other fields of item play no part.
            string deleteSql = "DELETE FROM [Citys] where [CityId]=@CityId";
            dbParams.AddParam(DALCommon.ConnName, "@CityId", DbType.Int32, item.CityId);
            int result = TalleRa.DbConnCls.Execute(deleteSql, conn, dbParams);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 删除符合条件记录
        /// </summary>
        /// <param name="where">Sql条件表达式，完整的where后的条件语句，例如"id=1"</param>
        /// <returns></returns>
        public static int Delete_Citys(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // The where text is appended as is, and no parameters are passed.
            string deleteSql = "DELETE FROM [Citys] where " + where;
            int result = TalleRa.DbConnCls.Execute(deleteSql, conn);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }
        #endregion


    }
}
