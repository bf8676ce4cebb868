/*
 * Reads and writes rows of the GoodLink table, which has a GoodId key and a link column, and maps
 * query results into GoodLink_List through LoadFormDataTable. Each method that is not handed a
 * connection takes one from DALCommon.getDbConn, runs one command through DbConnCls, and passes
 * the connection back to ReturnDbConn before it builds its result. Overloads that take a
 * connection and a transaction use them as given and leave both to the caller. Static fields
 * shared by all callers hold a cached full-table list, which any write marks stale, and a list of
 * failed inserts that are kept on request. Paged reads first count the pages, then clamp the
 * requested page, then fetch that page with a ROW_NUMBER window.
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
    /// 表GoodLink的数据访问类。
    /// </summary>
	public class GoodLink
    {
        #region 初始化错误数据表及读写方法
        /// <summary>
        /// Starts true so the first SelectStatie_GoodLink call loads from the database. Every
        /// insert, update and delete method sets it back to true, so the next cached read reloads
        /// the table.
        /// </summary>
        static bool _isChange = true;
        /// <summary>
        /// Holds the list that SelectStatie_GoodLink loaded last. The same instance is handed to
        /// each caller until a reload replaces it.
        /// </summary>
        private static AddrbasedataModel.GoodLink_List _staticData;
        /// <summary>
        /// Inserts that failed are collected here when the caller asks for them to be kept. It starts
        /// null, so the first failure loads the failures saved before.
        /// </summary>
        private static AddrbasedataModel.GoodLink_List _errorData;

        private static AddrbasedataModel.GoodLink_List ErrorDataList
        {
            get { return _errorData; }
        }
        #endregion 初始化错误数据表及读写方法


        #region 复杂查询
        //------------------------------------------------------------------

        /// <summary>
        /// 根据条件提取[GoodLink]表的所有数据到GoodLink类。
        /// </summary>
        public static AddrbasedataModel.GoodLink_List Select_GoodLink()
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            // The connection is handed back right after the query, before the rows are mapped, so
            // mapping does not hold it.
            DbConnection dbConn = DALCommon.getDbConn();

            string commandText = @"select * from [GoodLink]";

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }
        /// <summary>
        /// 根据条件提取[GoodLink]表的数据到GoodLink类。
        /// </summary>
        /// <param name="where">查询条件语句</param>
        public static AddrbasedataModel.GoodLink_List Select_GoodLink(string where)
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            DbConnection dbConn = DALCommon.getDbConn();

            // The where text is appended verbatim after the keyword, so the caller supplies only
            // the condition. For example, "GoodId='7'" gives select * from [GoodLink] where
            // GoodId='7'. An empty string leaves a bare where at the end of the command.
            string commandText = @"select * from [GoodLink] where " + where;

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }

        /// <summary>
        /// 根据条件提取[GoodLink]表的数据到GoodLink类。
        /// </summary>
        /// <param name="orderBy">排序语句</param>
        public static AddrbasedataModel.GoodLink_List Select_GoodLink(string orderBy, bool isDesc)
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            DbConnection dbConn = DALCommon.getDbConn();

            // The " desc" suffix follows the whole orderBy text, so only the last listed column
            // sorts descending. For example, "link, GoodId" with isDesc true gives order by link,
            // GoodId desc.
            string cDesc = isDesc ? " desc" : "";

            string commandText = @"select * from [GoodLink] order by " + orderBy + cDesc;

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }

        /// <summary>
        /// 根据条件提取[GoodLink]表的数据到GoodLink类。
        /// </summary>
        /// <param name="where">查询条件语句</param>
        /// <param name="orderBy">排序语句</param>
        public static AddrbasedataModel.GoodLink_List Select_GoodLink(string where, string orderBy, bool isDesc)
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            DbConnection dbConn = DALCommon.getDbConn();

            string cDesc = isDesc ? " desc" : "";

            // Filter and sort follow the same rules as the single-purpose overloads: both texts go
            // in verbatim, and desc applies to the last orderBy column.
            string commandText = @"select * from [GoodLink]  where " + where + " order by " + orderBy + cDesc;

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }

        /// <summary>
        /// 根据条件提取[GoodLink]表的指定字段的去重值。
        /// </summary>
        /// <param name="fieldName">字段名称。</param>
        public static DataTable SelectDistinct_GoodLink(string fieldName)
        {
            DbConnection dbConn = DALCommon.getDbConn();

            // fieldName is placed verbatim after Distinct, so a comma list returns the distinct
            // combinations of those columns. The raw DataTable is returned without mapping to the
            // model.
            string commandText = @"select Distinct " + fieldName + " from [GoodLink]";

            DataTable dt= TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);

            return dt;
        }
        //------------------------------------------------------------------
        #endregion 复杂查询


        #region 简单静态缓存提取


        /// <summary>
        /// 初始化静态GoodLink数据到GoodLink实体类。
        /// </summary>
        public static AddrbasedataModel.GoodLink_List SelectStatie_GoodLink()
        {
            // Reloads when a write has flagged the cache or when nothing has been loaded yet.
            if (_isChange || _staticData==null)
            {
                _staticData = Select_GoodLink();
                // The flag is cleared only after the load returns. If Select_GoodLink throws, the
                // flag stays set and the next call tries again.
                _isChange = false;
            }

            return _staticData;
        }
        #endregion 简单静态缓存提取


        #region 分页查询
        /// <summary>
        /// 根据条件提取[GoodLink]表的指定页数据到GoodLink类（索引页码从1开始）。
        /// </summary>
        /// <param name="pageNum">页标（从1开始）</param>
        /// <param name="pageSize">每页大小</param>
        public static AddrbasedataModel.GoodLink_List SelectPage_GoodLink(int pageNum, int pageSize)
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            // The page count drives the clamp, which turns the 1-based pageNum into a 0-based
            // index. With 25 rows and pageSize 10, maxPageNum is 3: page 1 or less becomes 0, page
            // 2 becomes 1, and page 3 or higher becomes 2, the last page. On an empty table
            // maxPageNum is 0, so a pageNum above 1 becomes -1.
            int maxPageNum = GetPageCount(pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= maxPageNum)
                pageNum = maxPageNum - 1;
            else
                pageNum--;

            DbConnection dbConn = DALCommon.getDbConn();

            // The inner query numbers rows by GoodId and keeps the first (pageNum+1)*pageSize of
            // them through top. The outer query then keeps those numbered from pageNum*pageSize+1.
            // For index 2 with pageSize 10, that is top 30 with _rn_>=21, so rows 21 to 30 are
            // returned.
            string commandText = @"select * from (select top " + ((pageNum *pageSize) + pageSize).ToString() + @" ROW_NUMBER() over (order by GoodId) _rn_, * from GoodLink)t where _rn_>=" + ((pageNum *pageSize) + 1).ToString();

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }

        /// <summary>
        /// 根据条件提取[GoodLink]表的数据指定页到GoodLink类（索引页码从1开始）。
        /// </summary>
        /// <param name="pageNum">页标（从1开始）</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="where">查询条件语句</param>
        public static AddrbasedataModel.GoodLink_List SelectPage_GoodLink(int pageNum, int pageSize, string where)
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            // The page count uses the same where text as the fetch, so the clamp follows the
            // number of filtered rows rather than the whole table.
            int maxPageNum = GetPageCount(where, pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= maxPageNum)
                pageNum = maxPageNum - 1;
            else
                pageNum--;

            DbConnection dbConn = DALCommon.getDbConn();

            // The filter sits inside the numbered subquery, so row numbers count only matching
            // rows. Page boundaries therefore fall on filtered positions.
            string commandText = @"select * from (select top " + ((pageNum * pageSize) + pageSize).ToString() + @" ROW_NUMBER() over (order by GoodId) _rn_, * from GoodLink where " + where + ")t where _rn_>=" + ((pageNum * pageSize) + 1).ToString();

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }

        /// <summary>
        /// 根据条件提取[GoodLink]表的数据到GoodLink类（索引页码从1开始）。
        /// </summary>
        /// <param name="pageNum">页标（从1开始）</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="orderBy">排序语句</param>
        public static AddrbasedataModel.GoodLink_List SelectPage_GoodLink(int pageNum, int pageSize, string orderBy, bool isDesc)
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            int maxPageNum = GetPageCount(pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= maxPageNum)
                pageNum = maxPageNum - 1;
            else
                pageNum--;

            DbConnection dbConn = DALCommon.getDbConn();

            string cDesc = isDesc ? " desc" : "";

            // GoodId follows the caller's sort as a tie-breaker, so rows with equal sort values
            // get a fixed order and do not move between pages. The desc suffix applies to the last
            // orderBy column, not to GoodId.
            string commandText = @"select * from (select top " + ((pageNum * pageSize) + pageSize).ToString() + @" ROW_NUMBER() over (order by " + orderBy + cDesc + @" ,GoodId) _rn_, * from GoodLink)t where _rn_>=" + ((pageNum * pageSize) + 1).ToString();

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }

        /// <summary>
        /// 根据条件提取[GoodLink]表的数据到GoodLink类（索引页码从1开始）。
        /// </summary>
        /// <param name="pageNum">页标（从1开始）</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="where">查询条件语句</param>
        /// <param name="orderBy">排序语句</param>
        public static AddrbasedataModel.GoodLink_List SelectPage_GoodLink(int pageNum, int pageSize, string where, string orderBy, bool isDesc)
        {
            AddrbasedataModel.GoodLink_List returnModelList;

            // This combines the filtered count with the caller's sort plus the GoodId tie-breaker.
            // Numbering, clamping and bounds work as in the other paged overloads.
            int maxPageNum = GetPageCount(where, pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= maxPageNum)
                pageNum = maxPageNum - 1;
            else
                pageNum--;

            DbConnection dbConn = DALCommon.getDbConn();

            string cDesc = isDesc ? " desc" : "";

            string commandText = @"select * from (select top " + ((pageNum * pageSize) + pageSize).ToString() + @" ROW_NUMBER() over (order by " + orderBy + cDesc + @" ,GoodId) _rn_, * from GoodLink where " + where + ")t where _rn_>=" + ((pageNum * pageSize) + 1).ToString();

            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            returnModelList = GoodLink_List.LoadFormDataTable(dt);

            return returnModelList;
        }
        #endregion 分页查询


        #region 简易查询
        /// <summary>
        /// 获得提取[GoodLink]表的总记录数。
        /// </summary>
        public static int GetCount()
        {

            DbConnection dbConn = DALCommon.getDbConn();
            // count(GoodId) skips rows whose GoodId is null. The query always returns one row,
            // which Rows[0][0] reads.
            string commandText = @"select count(GoodId) from [GoodLink]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);

            // SQLite returns the count as Int64, so it is converted. A null table yields -1
            // rather than a count, so callers must tell -1 apart from an empty table, which yields
            // 0.
            if (dt != null)
                return Convert.ToInt32(dt.Rows[0][0]);
            else
                return -1;

        }
        /// <summary>
        /// 获得根据条件提取[GoodLink]表的总记录数。
        /// </summary>
        /// <param name="where">查询条件语句</param>
        public static int GetCount(string where)
        {

            DbConnection dbConn = DALCommon.getDbConn();
            // The where text is appended verbatim, as in the filtered selects. A null DataTable
            // gives -1, as in the unfiltered count.
            string commandText = @"select count(GoodId) from [GoodLink] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            if (dt != null)
                return Convert.ToInt32(dt.Rows[0][0]);
            else
                return -1;

        }

        /// <summary>
        /// 获得按指定页大小的数据页总数。
        /// </summary>
        /// <param name="PageSize">自定义每页的大小。</param>
        /// <returns></returns>
        public static int GetPageCount(int PageSize)
        {
            // A page size of 0 becomes 1 and a negative size is made positive, so -10 counts as
            // 10. This keeps the division below from dividing by zero.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            DbConnection dbConn = DALCommon.getDbConn();
            string commandText = @"select count(GoodId) from [GoodLink]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);

            if (dt != null)
            {
                int dtCount = Convert.ToInt32(dt.Rows[0][0]);
                // This is a ceiling division. For 25 rows and size 10, 25 % 10 is 5, so the result
                // is 25 / 10 + 1 = 3. For 20 rows the result is 2, and for 0 rows it is 0.
                return (dtCount) % PageSize == 0 ? (dtCount) / PageSize : (dtCount) / PageSize + 1;

            }
            else
                return -1;
        }

        /// <summary>
        /// 获得按指定条件和页大小的数据页总数。
        /// </summary>
        /// <param name="where">查询条件语句。</param>
        /// <param name="PageSize">自定义每页的大小。</param>
        /// <returns></returns>
        public static int GetPageCount(string where, int PageSize)
        {
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            DbConnection dbConn = DALCommon.getDbConn();
            // The same count as GetCount(where) feeds the same ceiling division, so filtered
            // paging clamps against the matching rows only.
            string commandText = @"select count(GoodId) from [GoodLink] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);

            if (dt != null)
            {
                int dtCount = Convert.ToInt32(dt.Rows[0][0]);
                return (dtCount) % PageSize == 0 ? (dtCount) / PageSize : (dtCount) / PageSize + 1;
            }
            else
                return -1;
        }
        #endregion 简易查询




        #region 根据组件查询
        /// <summary>
        /// 根据主键提取[GoodLink]表的数据到GoodLink类。
        /// </summary>
        public static AddrbasedataModel.GoodLink_List Select_GoodLinkByID(AddrbasedataModel.GoodLink item)
        {
            DBParams parms = new DBParams();

            DbConnection dbConn = DALCommon.getDbConn();

            // The key is sent as a parameter rather than pasted into the text. The result is a
            // list with zero or more rows, and InsertOrUpdate_GoodLink relies on its Count.
            string commandText = @"select * from [GoodLink] where [GoodId]=@GoodId";
            parms.AddParam(DALCommon.ConnName, "@GoodId", DbType.String, item.GoodId);
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(commandText, dbConn, parms);
            DALCommon.ReturnDbConn(dbConn);

            return GoodLink_List.LoadFormDataTable(dt);
        }
        #endregion 根据组件查询数据


        #region 增删改操作
        /// <summary>
        /// 通过SQL语句 插入数据。
        /// </summary>
        public static string GetInsert_GoodLinkSQL(AddrbasedataModel.GoodLink item)
        {
            // The INSERT text is only built here, not run. Both values are placed in single quotes
            // after SqlText escapes them.
            StringBuilder fieldValuesStr = new StringBuilder();
            string commandText = "INSERT INTO [GoodLink]([GoodId],[link]) values (";
            fieldValuesStr.AppendFormat("'{0}',", SqlText(item.GoodId));
            fieldValuesStr.AppendFormat("'{0}'", SqlText(item.Link));
            commandText += fieldValuesStr.ToString() + ")";

            return commandText;
        }

        /// <summary>
        /// Doubles each single quote so a value stays inside its quoted literal, so it's becomes
        /// 'it''s'. A null value returns null, which AppendFormat writes as empty text, so a null
        /// GoodId ends up as '' rather than SQL NULL.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? null : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 将GoodLink实例插入[GoodLink]表。
        /// </summary>
        public static int Insert_GoodLink(AddrbasedataModel.GoodLink item)
        {
            DBParams parms = new DBParams();

            DbConnection dbConn = DALCommon.getDbConn();

            // Unlike GetInsert_GoodLinkSQL, the values go in as parameters, so no quoting is
            // needed. The return value is the affected-row count from Execute.
            string commandText = "INSERT INTO [GoodLink]([GoodId],[link]) values (@GoodId,@link)";

            parms.AddParam(DALCommon.ConnName, "@GoodId", DbType.String, item.GoodId);
            parms.AddParam(DALCommon.ConnName, "@link", DbType.String, item.Link);
            int retR = TalleRa.DbConnCls.Execute(commandText, dbConn, parms);
            DALCommon.ReturnDbConn(dbConn);
            _isChange = true;
            return retR;
        }
        /// <summary>
        /// 将GoodLink实例插入[GoodLink]表。
        /// </summary>
        public static int Insert_GoodLink(DbConnection conn, DbTransaction tran, AddrbasedataModel.GoodLink item)
        {
            DBParams parms = new DBParams();


            string commandText = "INSERT INTO [GoodLink]([GoodId],[link]) values (@GoodId,@link)";

            parms.AddParam(DALCommon.ConnName, "@GoodId", DbType.String, item.GoodId);
            parms.AddParam(DALCommon.ConnName, "@link", DbType.String, item.Link);
            // This overload runs on the caller's connection and transaction and never returns the
            // connection. The cache flag is set as soon as the command runs, whatever later
            // happens to the transaction.
            int retR = TalleRa.DbConnCls.Execute(commandText, conn, parms, tran);
            _isChange = true;
            return retR;
        }
        /// <summary>
        /// 将GoodLink实例插入[GoodLink]表。
        /// </summary>
        public static int Insert_GoodLink(AddrbasedataModel.GoodLink item, bool isSave)
        {
            DBParams parms = new DBParams();

            DbConnection dbConn = DALCommon.getDbConn();

            string commandText = "INSERT INTO [GoodLink]([GoodId],[link]) values (@GoodId,@link)";

            parms.AddParam(DALCommon.ConnName, "@GoodId", DbType.String, item.GoodId);
            parms.AddParam(DALCommon.ConnName, "@link", DbType.String, item.Link);
            int retR = TalleRa.DbConnCls.Execute(commandText, dbConn, parms);
            DALCommon.ReturnDbConn(dbConn);
            _isChange = true;
            // The item is kept only when no row was affected and the caller asked for it. The list
            // is saved after each addition. If Execute throws, this block is never reached.
            if (retR < 1 && isSave)
            {
                if (_errorData == null)
                    _errorData = GoodLink_List.Load();
                _errorData.Add(item);
                _errorData.Save();
            }
            return retR;
        }


        /// <summary>
        /// 将GoodLink实例更新[GoodLink]表。
        /// </summary>
        public static int Update_GoodLink(AddrbasedataModel.GoodLink item)
        {
            DBParams parms = new DBParams();

            DbConnection dbConn = DALCommon.getDbConn();

            // Only link is changed, and GoodId selects the row. When no row has that key, the
            // result is 0 and nothing is inserted.
            string commandText = @"update [GoodLink] set [link]=@link where [GoodId]=@GoodId";

            parms.AddParam(DALCommon.ConnName, "@link", DbType.String, item.Link);
            parms.AddParam(DALCommon.ConnName, "@GoodId", DbType.String, item.GoodId);
            int retR = TalleRa.DbConnCls.Execute(commandText, dbConn, parms);
            DALCommon.ReturnDbConn(dbConn);
            _isChange = true;
            return retR;
        }
        /// <summary>
        /// 将GoodLink实例更新[GoodLink]表。
        /// </summary>
        public static int Update_GoodLink(DbConnection conn, DbTransaction tran, AddrbasedataModel.GoodLink item)
        {
            DBParams parms = new DBParams();


            string commandText = @"update [GoodLink] set [link]=@link where [GoodId]=@GoodId";

            parms.AddParam(DALCommon.ConnName, "@link", DbType.String, item.Link);
            parms.AddParam(DALCommon.ConnName, "@GoodId", DbType.String, item.GoodId);
            // This is the transactional twin of the keyed update. The caller owns the connection
            // and transaction, and the cache flag is set regardless of commit.
            int retR = TalleRa.DbConnCls.Execute(commandText, conn, parms, tran);
            _isChange = true;
            return retR;
        }
        /// <summary>
        /// 根据条件更新[GoodLink]表。
        /// </summary>
        public static int Update_GoodLink(string updateStr, string where)
        {
            DBParams parms = new DBParams();

            DbConnection dbConn = DALCommon.getDbConn();

            // Both texts go in verbatim. For example, "[link]='x'" and "[GoodId]='7'" give update
            // [GoodLink] set [link]='x' where [GoodId]='7'. The parameter set stays empty, so any
            // values must already be written into the text.
            string commandText = "update [GoodLink] set " + updateStr + " where " + where;
            int retR = TalleRa.DbConnCls.Execute(commandText, dbConn, parms);
            DALCommon.ReturnDbConn(dbConn);
            _isChange = true;
            return retR;
        }

        /// <summary>
        /// 根据条件更新[GoodLink]表。
        /// </summary>
        public static int Update_GoodLink(DbConnection conn, DbTransaction tran, string updateStr, string where)
        {
            DBParams parms = new DBParams();


            string commandText = "update [GoodLink] set " + updateStr + " where " + where;
            // The transactional form of the free-text update follows the same rules. It uses an
            // empty parameter set and leaves the connection open for the caller.
            int retR = TalleRa.DbConnCls.Execute(commandText, conn, parms, tran);
            _isChange = true;
            return retR;
        }

        /// <summary>
        /// 根据键值插入或修改[GoodLink]表。
        /// </summary>
        public static int InsertOrUpdate_GoodLink(AddrbasedataModel.GoodLink item)
        {
            int r = 0;
            // The lookup and the write run as two separate calls, each with its own connection.
            // The result is the affected-row count of whichever write ran, and either write marks
            // the cache stale.
            AddrbasedataModel.GoodLink_List dt = Select_GoodLinkByID(item);
            if (dt.Count > 0)
                r = Update_GoodLink(item);
            else
                r = Insert_GoodLink(item);
            return r;
        }

        /// <summary>
        /// 根据主键删除[GoodLink]表数据。
        /// </summary>
        public static int Delete_GoodLink(AddrbasedataModel.GoodLink item)
        {
            DBParams parms = new DBParams();

            DbConnection dbConn = DALCommon.getDbConn();

            // The row is deleted by its key alone. The result is 0 when no row has that GoodId.
            string commandText = @"DELETE FROM [GoodLink] where [GoodId]=@GoodId";
            parms.AddParam(DALCommon.ConnName, "@GoodId", DbType.String, item.GoodId);
            int retR = TalleRa.DbConnCls.Execute(commandText, dbConn, parms);
            DALCommon.ReturnDbConn(dbConn);
            _isChange = true;
            return retR;
        }

        /// <summary>
        /// 根据条件语句删除[GoodLink]表数据。
        /// </summary>
        public static int Delete_GoodLink(string where)
        {

            DbConnection dbConn = DALCommon.getDbConn();

            // The condition is appended verbatim and no parameters are passed. An empty where
            // leaves a bare where at the end of the command.
            string commandText = @"DELETE FROM [GoodLink] where " + where;

            int retR = TalleRa.DbConnCls.Execute(commandText, dbConn);
            DALCommon.ReturnDbConn(dbConn);
            _isChange = true;
            return retR;
        }
        #endregion 根据组件修改数据

    }
}
