/*
 * Reads and writes rows of the OrderInfoEx table through shared helpers, turning query results
 * into OrderInfoEx_List objects with LoadFormDataTable. Most methods borrow a connection from
 * DALCommon.getDbConn, run one statement through DbConnCls and hand the connection back with
 * ReturnDbConn. The overloads that take a connection and transaction leave both to the caller.
 * Every write sets the static _isChange flag, so SelectStatie_OrderInfoEx reloads its cached copy
 * on the next call. Paged reads first call GetPageCount to clamp the page number, then build a
 * ROW_NUMBER query. Where, order-by and update fragments are concatenated into the SQL text as
 * given, while the single-record methods bind parameters.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Data.SqlClient;
using AddrbasedataModel;
using TalleRa;

namespace AddrbasedataDAL
{
	/// <summary>
	///OrderInfoEx
	/// </summary>
	public class OrderInfoEx
	{
		/// <summary>
		/// Starts true so the first SelectStatie_OrderInfoEx call loads from the database; every
		/// insert, update and delete in this class sets it back to true.
		/// </summary>
		static bool _isChange = true;
		/// <summary>
		/// Full-table result served by SelectStatie_OrderInfoEx, replaced as a whole on each reload
		/// rather than patched.
		/// </summary>
		static OrderInfoEx_List _staticData;
		/// <summary>
		/// Items whose insert affected no rows. It stays null until the first such failure in
		/// Insert_OrderInfoEx(item, isSave), which loads it with OrderInfoEx_List.Load and saves it
		/// after each addition.
		/// </summary>
		static OrderInfoEx_List _errorData;
		static OrderInfoEx_List ErrorDataList { get { return _errorData; } }

		#region Select



            #region 静态数据
            #endregion 静态数据

            /// <summary>
            /// 读取表数据
            /// </summary>
            /// <returns></returns>
            public static OrderInfoEx_List Select_OrderInfoEx()
		{
			// Reads the whole table with no ordering, so row order is whatever the server returns.
			DbConnection conn = DALCommon.getDbConn();
			string sqlStr = "select * from [OrderInfoEx]";
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            // The connection goes back before the rows are converted, since the DataTable already
            // holds the result.
            DALCommon.ReturnDbConn(conn); 
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}

		/// <summary>
		/// 读取表数据
		/// </summary>
		/// <returns></returns>
		public static OrderInfoEx_List Select_OrderInfoEx(string where)
		{
			DbConnection conn = DALCommon.getDbConn();
		    // The caller passes only the condition, without the where keyword; for example
		    // "sellerId='a'" gives "select * from [OrderInfoEx] where sellerId='a'".
		    string sqlStr = "select * from [OrderInfoEx] where " + where;
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn); 
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}

		/// <summary>
		/// 读取表数据
		/// </summary>
		/// <returns></returns>
		public static OrderInfoEx_List Select_OrderInfoEx(string orderBy, bool isDesc)
		{
			DbConnection conn = DALCommon.getDbConn();
			// With orderBy "orderTM" and isDesc true the query ends in "order by orderTM desc". If
			// orderBy lists several columns, the desc applies only to the last one.
			string desc = isDesc ? " desc" : "";
		    string sqlStr = "select * from [OrderInfoEx] order by " + orderBy + desc;
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn); 
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}

		/// <summary>
		/// 读取表数据
		/// </summary>
		/// <returns></returns>
		public static OrderInfoEx_List Select_OrderInfoEx(string where, string orderBy, bool isDesc)
		{
			DbConnection conn = DALCommon.getDbConn();
			string desc = isDesc ? " desc" : "";
		    // Same rules as the single-condition and single-order overloads: the condition text
		    // goes first, then the order-by text with an optional desc.
		    string sqlStr = "select * from [OrderInfoEx]  where " + where +" order by " + orderBy + desc ;
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn); 
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}

		/// <summary>
		/// 读取单一字段的不重复的记录集
		/// </summary>
		/// <param name="fieldName">字段Field名称</param>
		/// <returns></returns>
		public static System.Data.DataTable SelectDistinct_OrderInfoEx(string fieldName)
		{
			DbConnection conn = DALCommon.getDbConn();
			// Returns the raw one-column DataTable instead of a typed list, since each row holds
			// only the distinct values of fieldName.
			string sqlStr = "select Distinct " + fieldName + " from [OrderInfoEx]";
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn); 
            return dt;
		}

        /// <summary>
        /// 读取静态数据
        /// </summary>
        /// <returns></returns>
        public static OrderInfoEx_List SelectStatie_OrderInfoEx()
        {
			// Reloads when a write in this class has set the flag, or when nothing has been loaded
			// yet.
			if (_isChange || _staticData == null)
			{
				_staticData = Select_OrderInfoEx();
				_isChange = false;
			}
            // Returns the shared instance, so a caller that changes the list changes what later
            // callers see until the next reload.
            return _staticData;
        }

        /// <summary>
        /// 分页读取表数据
        /// </summary>
        /// <param name="pageNum">页码</param>
        /// <param name="pageSize">每页记录数量</param>
        /// <returns></returns>
        public static OrderInfoEx_List SelectPage_OrderInfoEx(int pageNum, int pageSize)
		{
			//取总的记录数
			int pagecount = GetPageCount(pageSize);

			// Turns the 1-based page number into a 0-based index. Values of 1 or less give the
			// first page, values at or past the page count give the last page, and anything
			// between is decremented.
			if (pageNum <= 1) pageNum = 0;
			else if (pageNum >= pagecount) pageNum = pagecount - 1;
			else pageNum--;

			DbConnection conn = DALCommon.getDbConn();
			// TOP caps the inner result at the end of the page and the outer filter drops rows
			// numbered before its start. For page 3 with pageSize 10 the index is 2, which gives
			// top 30 and _rn_>=21, so rows 21 to 30.
			string sqlStr = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by order_sn) _rn_, * from OrderInfoEx)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn);
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}

		/// <summary>
		/// 分页读取表数据
		/// </summary>
        /// <param name="pageNum">页码</param>
        /// <param name="pageSize">每页记录数量</param>
		/// <returns></returns>
		public static OrderInfoEx_List SelectPage_OrderInfoEx(int pageNum, int pageSize, string where)
		{
			//取总的记录数
			int pagecount = GetPageCount(where, pageSize);

			// The page count comes from the same where text, so the clamp uses the filtered row
			// count rather than the table total.
			if (pageNum <= 1) pageNum = 0;
			else if (pageNum >= pagecount) pageNum = pagecount - 1;
			else pageNum--;

			DbConnection conn = DALCommon.getDbConn();
			// Same windowing as the unfiltered overload, with the condition placed inside the
			// numbered subquery so row numbers count only matching rows.
			string sqlStr = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by order_sn) _rn_, * from OrderInfoEx where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn);
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}

		/// <summary>
		/// 分页读取表数据
		/// </summary>
		/// <returns></returns>
		public static OrderInfoEx_List SelectPage_OrderInfoEx(int pageNum, int pageSize, string orderBy, bool isDesc)
		{
			//取总的记录数
			int pagecount = GetPageCount(pageSize);

			// The clamp counts the whole table, because this overload has no filter.
			if (pageNum <= 1) pageNum = 0;
			else if (pageNum >= pagecount) pageNum = pagecount - 1;
			else pageNum--;

			DbConnection conn = DALCommon.getDbConn();
			string desc = isDesc ? " desc" : "";
			// order_sn is appended after the caller's ordering as a tie-breaker, so rows with
			// equal sort values still get a fixed row number from one page request to the next.
			string sqlStr = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,order_sn) _rn_, * from OrderInfoEx)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn);
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}

		/// <summary>
		/// 分页读取表数据
		/// </summary>
        /// <param name="pageNum">页码</param>
        /// <param name="pageSize">每页记录数量</param>
		/// <returns></returns>
		public static OrderInfoEx_List SelectPage_OrderInfoEx(int pageNum, int pageSize, string where, string orderBy, bool isDesc)
		{
			//取总的记录数
			int pagecount = GetPageCount(where, pageSize);

			// The clamp uses the filtered count from GetPageCount(where, pageSize).
			if (pageNum <= 1) pageNum = 0;
			else if (pageNum >= pagecount) pageNum = pagecount - 1;
			else pageNum--;

			DbConnection conn = DALCommon.getDbConn();
			string desc = isDesc ? " desc" : "";
			// Combines the filter inside the subquery with the caller's ordering plus the order_sn
			// tie-breaker.
			string sqlStr = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,order_sn) _rn_, * from OrderInfoEx where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn);
            return OrderInfoEx_List.LoadFormDataTable(dt);
		}


		/// <summary>
		/// 取得总记录数
		/// </summary>
		/// <returns></returns>
		public static int GetCount()
		{
			DbConnection conn = DALCommon.getDbConn();
			// count(order_sn) counts only rows whose order_sn is not NULL.
			string sqlStr = "select count(order_sn) from [OrderInfoEx]";
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn); 
			// Returns -1 when the helper gives back no table; otherwise the single count cell is
			// converted to int.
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
		/// 取得总记录数
		/// </summary>
		public static int GetCount(string where)
		{
			DbConnection conn = DALCommon.getDbConn();
			// The condition text is appended as in Select_OrderInfoEx(where).
			string sqlStr = "select count(order_sn) from [OrderInfoEx] where " + where;
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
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
        /// 格据每页记录数量，获取总的页数
        /// </summary>
        /// <param name="PageSize">默认页大小</param>
        /// <returns></returns>
        public static int GetPageCount(int PageSize)
        {
            // A page size of 0 becomes 1 and a negative size becomes its absolute value, so the
            // division below never divides by zero.
            PageSize = (PageSize == 0) ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            string sqlStr = "select count(order_sn) from [OrderInfoEx]";
            System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn); 
            if (dt != null)
            {
                int count = Convert.ToInt32(dt.Rows[0][0]);
                // Rounds up. For example, 25 rows with PageSize 10 leaves a remainder of 5, giving
                // 2 + 1 = 3 pages, while 20 rows give exactly 2.
                return (count % PageSize == 0) ? (count / PageSize) : (count / PageSize + 1);
            }
            else
            {
                // Returns -1 when no table comes back. The paging methods then use this value as
                // their upper bound when clamping.
                return -1;
            }
        }

        /// <summary>
        /// 格据每页记录数量，获取总的页数
        /// </summary>
        /// <param name="PageSize">默认页大小</param>
        /// <returns></returns>
        public static int GetPageCount(string where, int PageSize)
        {
            PageSize = (PageSize == 0) ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            // Counts only rows matching the same condition text the paged query will use.
            string sqlStr = "select count(order_sn) from [OrderInfoEx] where " + where;
            System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn);
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int count = Convert.ToInt32(dt.Rows[0][0]);
                return (count % PageSize == 0) ? (count / PageSize) : (count / PageSize + 1);
            }
            else
            {
                return -1;
            }
        }

		/// <summary>
		/// 读取单行记录
		/// </summary>
        /// <returns></returns>
        public static OrderInfoEx_List Select_OrderInfoExByID(AddrbasedataModel.OrderInfoEx item)
        {
            DBParams dbParams = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			// Matches on order_sn only; the other fields of item are ignored.
			string sqlStr = "select * from [OrderInfoEx] where [order_sn]=@order_sn";
			// The key is bound as a string parameter, so its value is not spliced into the SQL
			// text.
			dbParams.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
			System.Data.DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlStr, conn, dbParams);
		    DALCommon.ReturnDbConn(conn);
            // The returned list is empty when no row matches. InsertOrUpdate_OrderInfoEx depends
            // on that Count.
            return OrderInfoEx_List.LoadFormDataTable(dt);
        }



        #endregion Select

        #region Insert

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        static string EscapeSql(object value)
        {
            // A null value becomes an empty string, so the column receives '' rather than NULL.
            // Each single quote is doubled, so O'Neil becomes O''Neil inside the quoted literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// 获取插入记录的SQL语句
        /// </summary>
        public static string GetInsert_OrderInfoExSQL(AddrbasedataModel.OrderInfoEx item)
        {
            StringBuilder fields = new StringBuilder();
			// Only builds the statement text and does not run it. Every value, OrderTM included,
			// is written as a quoted string literal in the same column order as the field list.
			string sqlStr = "INSERT INTO [OrderInfoEx]([order_sn],[taobaoOrderNo],[taobaoID],[link],[sellerId],[orderTM]) values (";
			fields.AppendFormat("'{0}',", EscapeSql(item.Order_sn));
			fields.AppendFormat("'{0}',", EscapeSql(item.TaobaoOrderNo));
			fields.AppendFormat("'{0}',", EscapeSql(item.TaobaoID));
			fields.AppendFormat("'{0}',", EscapeSql(item.Link));
			fields.AppendFormat("'{0}',", EscapeSql(item.SellerId));
			fields.AppendFormat("'{0}',", EscapeSql(item.OrderTM));
            // TrimEnd strips the comma left after the last value before the closing parenthesis is
            // added.
            sqlStr += fields.ToString().TrimEnd(',') + ")";
            return sqlStr;
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <returns></returns>
		public static int Insert_OrderInfoEx(AddrbasedataModel.OrderInfoEx item)
		{
			DBParams dbParams = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			// Each of the six values is bound as a DbType.String parameter whose name matches its
			// placeholder.
			string sqlStr = "INSERT INTO [OrderInfoEx]([order_sn],[taobaoOrderNo],[taobaoID],[link],[sellerId],[orderTM]) values (@order_sn,@taobaoOrderNo,@taobaoID,@link,@sellerId,@orderTM)";
			dbParams.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoOrderNo", System.Data.DbType.String, item.TaobaoOrderNo);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoID", System.Data.DbType.String, item.TaobaoID);
			dbParams.AddParam(DALCommon.ConnName, "@link", System.Data.DbType.String, item.Link);
			dbParams.AddParam(DALCommon.ConnName, "@sellerId", System.Data.DbType.String, item.SellerId);
			dbParams.AddParam(DALCommon.ConnName, "@orderTM", System.Data.DbType.String, item.OrderTM);
			// The result is the helper's return value, which the isSave overload treats as the
			// affected row count.
			var ret= DbConnCls.Execute(sqlStr, conn, dbParams);
		    DALCommon.ReturnDbConn(conn);
		    // Marks the cache stale so the next SelectStatie_OrderInfoEx call re-reads the table.
		    _isChange = true;
		    return ret;
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <returns></returns>
        public static int Insert_OrderInfoEx(DbConnection conn, DbTransaction tran, AddrbasedataModel.OrderInfoEx item)
        {
            // The caller owns conn and tran. The connection is not returned to DALCommon here, so
            // it can be reused for further statements in the same transaction.
            DBParams dbParams = new DBParams();
			string sqlStr = "INSERT INTO [OrderInfoEx]([order_sn],[taobaoOrderNo],[taobaoID],[link],[sellerId],[orderTM]) values (@order_sn,@taobaoOrderNo,@taobaoID,@link,@sellerId,@orderTM)";
			dbParams.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoOrderNo", System.Data.DbType.String, item.TaobaoOrderNo);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoID", System.Data.DbType.String, item.TaobaoID);
			dbParams.AddParam(DALCommon.ConnName, "@link", System.Data.DbType.String, item.Link);
			dbParams.AddParam(DALCommon.ConnName, "@sellerId", System.Data.DbType.String, item.SellerId);
			dbParams.AddParam(DALCommon.ConnName, "@orderTM", System.Data.DbType.String, item.OrderTM);
            var ret= DbConnCls.Execute(sqlStr, conn, dbParams, tran);
		    // The flag is set as soon as the statement runs, whether or not the caller later
		    // commits.
		    _isChange = true;
		    return ret;
        }

        /// <summary>
        /// 插入记录
        /// </summary>
        /// <param name="isSave">是否保存到错误数据表</param>
        /// <returns></returns>
        public static int Insert_OrderInfoEx(AddrbasedataModel.OrderInfoEx item, bool isSave)
        {
            int result = 0;
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
			string sqlStr = "INSERT INTO [OrderInfoEx]([order_sn],[taobaoOrderNo],[taobaoID],[link],[sellerId],[orderTM]) values (@order_sn,@taobaoOrderNo,@taobaoID,@link,@sellerId,@orderTM)";
			dbParams.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoOrderNo", System.Data.DbType.String, item.TaobaoOrderNo);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoID", System.Data.DbType.String, item.TaobaoID);
			dbParams.AddParam(DALCommon.ConnName, "@link", System.Data.DbType.String, item.Link);
			dbParams.AddParam(DALCommon.ConnName, "@sellerId", System.Data.DbType.String, item.SellerId);
			dbParams.AddParam(DALCommon.ConnName, "@orderTM", System.Data.DbType.String, item.OrderTM);
            result = DbConnCls.Execute(sqlStr, conn, dbParams);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            // Uses the non-short-circuit &, which on two bools still means both must be true. A
            // failure is recorded only when no row was inserted and isSave is set.
            if (result < 1 & isSave)
            {
                // The error list is loaded lazily on the first recorded failure and then kept for
                // the life of the process.
                if (_errorData == null)
                    _errorData = OrderInfoEx_List.Load();
                _errorData.Add(item);
                // Saves after every addition, so each recorded failure is persisted right away.
                _errorData.Save();
            }
            return result;
        }

        #endregion Insert

        #region Update

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <returns></returns>
		public static int Update_OrderInfoEx(AddrbasedataModel.OrderInfoEx item)
		{
			DBParams dbParams = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			// order_sn is used only in the where clause as the row key. It is never changed, so an
			// update cannot move a record to a new key.
			string sqlStr = "update [OrderInfoEx] set [taobaoOrderNo]=@taobaoOrderNo,[taobaoID]=@taobaoID,[link]=@link,[sellerId]=@sellerId,[orderTM]=@orderTM where [order_sn]=@order_sn";
			dbParams.AddParam(DALCommon.ConnName, "@taobaoOrderNo", System.Data.DbType.String, item.TaobaoOrderNo);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoID", System.Data.DbType.String, item.TaobaoID);
			dbParams.AddParam(DALCommon.ConnName, "@link", System.Data.DbType.String, item.Link);
			dbParams.AddParam(DALCommon.ConnName, "@sellerId", System.Data.DbType.String, item.SellerId);
			dbParams.AddParam(DALCommon.ConnName, "@orderTM", System.Data.DbType.String, item.OrderTM);
			dbParams.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
			var ret= DbConnCls.Execute(sqlStr, conn, dbParams);
		    DALCommon.ReturnDbConn(conn);
		    _isChange = true;
		    return ret;
        }

        /// <summary>
        /// 更新记录
        /// </summary>
        /// <returns></returns>
        public static int Update_OrderInfoEx(DbConnection conn, DbTransaction tran, AddrbasedataModel.OrderInfoEx item)
        {
            DBParams dbParams = new DBParams();
			// Same statement as the pooled-connection overload, run on the caller's connection
			// inside tran.
			string sqlStr = "update [OrderInfoEx] set [taobaoOrderNo]=@taobaoOrderNo,[taobaoID]=@taobaoID,[link]=@link,[sellerId]=@sellerId,[orderTM]=@orderTM where [order_sn]=@order_sn";
			dbParams.AddParam(DALCommon.ConnName, "@taobaoOrderNo", System.Data.DbType.String, item.TaobaoOrderNo);
			dbParams.AddParam(DALCommon.ConnName, "@taobaoID", System.Data.DbType.String, item.TaobaoID);
			dbParams.AddParam(DALCommon.ConnName, "@link", System.Data.DbType.String, item.Link);
			dbParams.AddParam(DALCommon.ConnName, "@sellerId", System.Data.DbType.String, item.SellerId);
			dbParams.AddParam(DALCommon.ConnName, "@orderTM", System.Data.DbType.String, item.OrderTM);
			dbParams.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
			var ret= DbConnCls.Execute(sqlStr, conn, dbParams, tran);
		    _isChange = true;
		    return ret;
        }

        /// <summary>
        /// 更新指定的字段和条件的记录
        /// </summary>
        /// <returns></returns>
		public static int Update_OrderInfoEx(string updateStr, string where)
		{
			DBParams dbParams = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			// Both fragments are inserted verbatim. For example, updateStr "link='x'" with where
			// "order_sn='1'" gives "update [OrderInfoEx] set link='x' where order_sn='1'".
			string sqlStr = "update [OrderInfoEx] set " + updateStr + " where " + where;
			// An empty DBParams is passed, because all values are already in the SQL text.
			var ret= DbConnCls.Execute(sqlStr, conn, dbParams);
		    DALCommon.ReturnDbConn(conn);
		    _isChange = true;
		    return ret;
		}

        /// <summary>
        /// 更新指定的字段和条件的记录
        /// </summary>
        /// <returns></returns>
        public static int Update_OrderInfoEx(DbConnection conn, DbTransaction tran, string updateStr, string where)
        {
            DBParams dbParams = new DBParams();
			string sqlStr = "update [OrderInfoEx] set " + updateStr + " where " + where;

            // Runs inside the caller's transaction and leaves the connection open for them.
            var ret= DbConnCls.Execute(sqlStr, conn, dbParams, tran);
		    _isChange = true;
		    return ret;
		}

        /// <summary>
        /// 插入或更新OrderInfoEx
        /// </summary>
        /// <returns></returns>
        public static int InsertOrUpdate_OrderInfoEx(AddrbasedataModel.OrderInfoEx item)
        {
            int result = 0;
            // Looks the record up by order_sn first. The lookup and the write that follows run as
            // separate statements, each on its own borrowed connection.
            var dt = Select_OrderInfoExByID(item);
            // Any matching row leads to an update of every non-key column; no match leads to an
            // insert of all six.
            if (dt.Count > 0)
            {
                result = Update_OrderInfoEx(item);
            }
            else
            {
                result = Insert_OrderInfoEx(item);
            }
            return result;
        }


        #endregion Update

        #region Delete

        /// <summary>
        /// 删除记录
        /// </summary>
        /// <returns></returns>
        public static int Delete_OrderInfoEx(AddrbasedataModel.OrderInfoEx item)
        {
            DBParams dbParams = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
			// Deletes every row whose order_sn equals item.Order_sn.
			string sqlStr = "DELETE FROM [OrderInfoEx] where [order_sn]=@order_sn";
			dbParams.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);

			var ret= DbConnCls.Execute(sqlStr, conn, dbParams);
		    DALCommon.ReturnDbConn(conn);
		    _isChange = true;
		    return ret;
			
       }

        /// <summary>
        /// 删除记录
        /// </summary>
        public static int Delete_OrderInfoEx(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // The condition text is appended as given. For example, "sellerId='a'" removes all
            // rows for that seller.
            var sqlStr = "DELETE FROM [OrderInfoEx] where " + where;
            // Uses the Execute overload without parameters, since nothing is bound.
            var ret = DbConnCls.Execute(sqlStr, conn);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }


        #endregion Delete



	}
}
