/*
 * Provides static data access for the GoodsInfo table: reads (whole table, filtered, sorted,
 * distinct, paged, by id), row and page counts, inserts, updates, upserts and deletes. Most
 * methods borrow a connection from DALCommon.getDbConn, run one statement through DbConnCls, give
 * the connection back with DALCommon.ReturnDbConn, and turn result tables into GoodsInfo_List via
 * LoadFormDataTable. Overloads that take a connection and transaction run inside the caller's
 * transaction and leave the connection to the caller. Every write method sets the shared _isChange
 * flag, so the next SelectStatie_GoodsInfo call reloads the cached full-table list. The where,
 * orderBy, fieldName and updateStr arguments are pasted into the SQL text as given, so callers
 * pass SQL fragments rather than values.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using AddrbasedataModel;
using TalleRa;

namespace AddrbasedataDAL
{
	/// <summary>
	/// All members are static, so the cache fields below are shared by every caller in the process.
	/// </summary>
	public class GoodsInfo
	{
		/// <summary>
		/// Starts true so the first SelectStatie_GoodsInfo call loads from the database; every
		/// write in this class sets it back to true.
		/// </summary>
		private static bool _isChange = true;
		/// <summary>
		/// Result of the last full-table load, returned by SelectStatie_GoodsInfo until _isChange
		/// is set again.
		/// </summary>
		private static GoodsInfo_List _staticData;
		/// <summary>
		/// Items whose insert affected no rows when Insert_GoodsInfo was called with isSave true;
		/// stays null until the first such case loads it through GoodsInfo_List.Load.
		/// </summary>
		private static GoodsInfo_List _errorData;
		/// <summary>
		/// Read-only access to _errorData; yields null until a failed saved insert has loaded the
		/// list.
		/// </summary>
		private static GoodsInfo_List ErrorDataList
		{
			get
			{
				return _errorData;
			}
		}


		#region 查询数据

		/// <summary>
		/// Loads every row with no order by, so row order is whatever the database returns.
		/// </summary>
		public static GoodsInfo_List Select_GoodsInfo()
		{
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select * from [GoodsInfo]";
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		/// <summary>
		/// where must be a complete SQL condition without the keyword, for example "Price &gt; 10";
		/// it is appended verbatim after "where ".
		/// </summary>
		public static GoodsInfo_List Select_GoodsInfo(string where)
		{
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select * from [GoodsInfo] where " + where;
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		/// <summary>
		/// orderBy is placed verbatim after "order by"; isDesc appends " desc", which under SQL
		/// rules applies only to the last expression in orderBy.
		/// </summary>
		public static GoodsInfo_List Select_GoodsInfo(string orderBy, bool isDesc)
		{
			DbConnection conn = DALCommon.getDbConn();
			string isDescStr = isDesc ? " desc" : "";
			string sql = "select * from [GoodsInfo] order by " + orderBy + isDescStr;
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		/// <summary>
		/// Combines the filter and the ordering rules of the two previous overloads in one
		/// statement.
		/// </summary>
		public static GoodsInfo_List Select_GoodsInfo(string where, string orderBy, bool isDesc)
		{
			DbConnection conn = DALCommon.getDbConn();
			string isDescStr = isDesc ? " desc" : "";
			string sql = "select * from [GoodsInfo]  where " + where + " order by " + orderBy + isDescStr;
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		/// <summary>
		/// Returns the raw DataTable rather than a GoodsInfo_List, since the result holds only the
		/// distinct values of the named column or columns.
		/// </summary>
		public static DataTable SelectDistinct_GoodsInfo(string fieldName)
		{
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select Distinct " + fieldName + " from [GoodsInfo]";
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return tab;
		}

		/// <summary>
		/// Returns the shared cached list, reloading only when a write in this class has set
		/// _isChange or nothing is cached yet; writes made elsewhere are not seen until then, and
		/// every caller gets the same list instance.
		/// </summary>
		public static GoodsInfo_List SelectStatie_GoodsInfo()
		{
			if (_isChange || _staticData == null)
			{
				_staticData = Select_GoodsInfo();
				_isChange = false;
			}
			return _staticData;
		}


		#endregion


		#region 分页查询

		/// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="pageNum">页数 小于1的显示第一页 大于页数总数的显示最后页</param>
		/// <param name="pageSize">每页行数</param>
		public static GoodsInfo_List SelectPage_GoodsInfo(int pageNum, int pageSize)
		{
			// A separate count query runs first so the requested page can be clamped to the pages
			// that exist.
			int pageCount = GetPageCount(pageSize);
			// Converts the 1-based pageNum to a 0-based index and clamps it: values up to 1 give
			// the first page, values at or above pageCount give the last, so pageNum 7 with 5
			// pages becomes index 4.
			if (pageNum <= 1)
				pageNum = 0;
			else if (pageNum >= pageCount)
				pageNum = pageCount - 1;
			else
				pageNum--;
			DbConnection conn = DALCommon.getDbConn();
			// Numbers rows by GoodId, takes the first (index+1)*pageSize of them, then keeps
			// numbers from index*pageSize+1 on; pageNum 3, pageSize 10, 5 pages gives index 2, top
			// 30 and _rn_>=21, so rows 21 to 30. Each result row also carries the _rn_ column.
			string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by GoodId) _rn_, * from GoodsInfo)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		/// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="pageNum">页数 小于1的显示第一页 大于页数总数的显示最后页</param>
		/// <param name="pageSize">每页行数</param>
		/// <param name="where">修饰符</param>
		public static GoodsInfo_List SelectPage_GoodsInfo(int pageNum, int pageSize, string where)
		{
			// Counts pages with the same filter, so clamping matches the filtered row set rather
			// than the whole table.
			int pageCount = GetPageCount(where, pageSize);
			if (pageNum <= 1)
				pageNum = 0;
			else if (pageNum >= pageCount)
				pageNum = pageCount - 1;
			else
				pageNum--;
			DbConnection conn = DALCommon.getDbConn();
			// Same windowing as the unfiltered overload; the filter sits inside the subquery
			// before numbering, so _rn_ counts only matching rows.
			string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by GoodId) _rn_, * from GoodsInfo where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		/// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="pageNum">页数 小于1的显示第一页 大于页数总数的显示最后页</param>
		/// <param name="pageSize">每页行数</param>
		/// <param name="orderBy">排序字段</param>
		/// <param name="isDesc">是否倒叙</param>
		public static GoodsInfo_List SelectPage_GoodsInfo(int pageNum, int pageSize, string orderBy, bool isDesc)
		{
			// Sorting does not change the row total, so the unfiltered page count is used.
			int pageCount = GetPageCount(pageSize);
			if (pageNum <= 1)
				pageNum = 0;
			else if (pageNum >= pageCount)
				pageNum = pageCount - 1;
			else
				pageNum--;
			DbConnection conn = DALCommon.getDbConn();
			string isDescStr = isDesc ? " desc" : "";
			// GoodId is added as a second sort key so rows tying on orderBy keep one order across
			// pages; isDesc affects only orderBy, GoodId stays ascending.
			string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + isDescStr + " ,GoodId) _rn_, * from GoodsInfo)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		/// <summary>
		/// 分页查询
		/// </summary>
		/// <param name="pageNum">页数 小于1的显示第一页 大于页数总数的显示最后页</param>
		/// <param name="pageSize">每页行数</param>
		/// <param name="where">修饰符</param>
		/// <param name="orderBy">排序字段</param>
		/// <param name="isDesc">是否倒叙</param>
		public static GoodsInfo_List SelectPage_GoodsInfo(int pageNum, int pageSize, string where, string orderBy, bool isDesc)
		{
			// Page count and window both use the same filter, with the sort applied to the
			// filtered rows.
			int pageCount = GetPageCount(where, pageSize);
			if (pageNum <= 1)
				pageNum = 0;
			else if (pageNum >= pageCount)
				pageNum = pageCount - 1;
			else
				pageNum--;
			DbConnection conn = DALCommon.getDbConn();
			string isDescStr = isDesc ? " desc" : "";
			// Filter inside the subquery, then numbering by orderBy plus GoodId, then the same top
			// and _rn_ window as the other overloads.
			string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + isDescStr + " ,GoodId) _rn_, * from GoodsInfo where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}


		#endregion


		#region 查询数量

		/// <summary>
		/// 获取数据总行数
		/// </summary>
		public static int GetCount()
		{
			// count(GoodId) counts rows whose GoodId is not null; -1 comes back only when
			// DbConnCls returns no table.
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select count(GoodId) from [GoodsInfo]";
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			if (tab != null)
			{
				// A count query yields a single row with a single cell, read here as the total.
				return Convert.ToInt32(tab.Rows[0][0]);
			}
			return -1;
		}

		/// <summary>
		/// 获取数据总行数
		/// </summary>
		/// <param name="where">修饰符</param>
		public static int GetCount(string where)
		{
			// Same count restricted by the raw where condition.
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select count(GoodId) from [GoodsInfo] where " + where;
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			if (tab != null)
			{
				return Convert.ToInt32(tab.Rows[0][0]);
			}
			return -1;
		}

		/// <summary>
		/// 获取总页数
		/// </summary>
		/// <param name="PageSize">每页行数</param>
		public static int GetPageCount(int PageSize)
		{
			// A page size of 0 becomes 1 and a negative one is made positive, so -10 behaves as 10
			// and the division below has no zero divisor.
			PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select count(GoodId) from [GoodsInfo]";
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			if (tab != null)
			{
				int rows = Convert.ToInt32(tab.Rows[0][0]);
				// Ceiling division: 25 rows at 10 per page gives 2 with remainder 5, so 3 pages; 0
				// rows gives 0 pages.
				return rows % PageSize == 0 ? rows / PageSize : rows / PageSize + 1;
			}
			// -1 means no table came back, which paging callers receive as pageCount.
			return -1;
		}

		/// <summary>
		/// 获取总页数
		/// </summary>
		/// <param name="where">修饰符</param>
		/// <param name="PageSize">每页行数</param>
		public static int GetPageCount(string where, int PageSize)
		{
			// Same normalisation and ceiling division as the unfiltered overload, over the rows
			// matching where.
			PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select count(GoodId) from [GoodsInfo] where " + where;
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn);
			DALCommon.ReturnDbConn(conn);
			if (tab != null)
			{
				int rows = Convert.ToInt32(tab.Rows[0][0]);
				return rows % PageSize == 0 ? rows / PageSize : rows / PageSize + 1;
			}
			return -1;
		}

		#endregion


		#region 根据ID查询

		/// <summary>
		/// Looks up by item.GoodId only, bound as an Int32 parameter; the list is empty when no row
		/// matches, which InsertOrUpdate_GoodsInfo uses to choose between insert and update.
		/// </summary>
		public static GoodsInfo_List Select_GoodsInfoByID(AddrbasedataModel.GoodsInfo item)
		{
			DBParams param = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			string sql = "select * from [GoodsInfo] where [GoodId]=@GoodId";
			param.AddParam(DALCommon.ConnName, "@GoodId", DbType.Int32, item.GoodId);
			DataTable tab = DbConnCls.ExecuteQueryToDataTable(sql, conn, param);
			DALCommon.ReturnDbConn(conn);
			return GoodsInfo_List.LoadFormDataTable(tab);
		}

		#endregion

		/// <summary>
		/// Doubles single quotes so a value can sit inside a quoted SQL literal, turning O'Neil
		/// into O''Neil; null passes through as null.
		/// </summary>
		private static string EscapeSql(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// 拼接插入数据SQL
		/// </summary>
		public static string GetInsert_GoodsInfoSQL(AddrbasedataModel.GoodsInfo item)
		{
			// Builds the literal INSERT text instead of running it; the values are appended in the
			// same order as the column list in strSql.
			StringBuilder sb = new StringBuilder();
			string strSql = "INSERT INTO [GoodsInfo]([GoodId],[GoodNo],[Title],[Category],[Desc],[Price],[MainImages],[DetailsImages],[VideoPath],[Colors],[Sizes],[PublishState],[URL]) values (";
			// Numeric columns are written without quotes; text columns go inside quotes after
			// escaping.
			sb.AppendFormat("{0},", item.GoodId.Value);
			// A null string reaches AppendFormat as null, which formats as empty, so null text
			// fields come out as '' rather than NULL.
			sb.AppendFormat("'{0}',", EscapeSql(item.GoodNo));
			sb.AppendFormat("'{0}',", EscapeSql(item.Title));
			sb.AppendFormat("'{0}',", EscapeSql(item.Category));
			sb.AppendFormat("'{0}',", EscapeSql(item.Desc));
			// Price is formatted with the invariant culture, so the decimal separator is a dot
			// whatever the thread culture is.
			sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture, "{0},", item.Price.Value);
			sb.AppendFormat("'{0}',", EscapeSql(item.MainImages));
			sb.AppendFormat("'{0}',", EscapeSql(item.DetailsImages));
			sb.AppendFormat("'{0}',", EscapeSql(item.VideoPath));
			sb.AppendFormat("'{0}',", EscapeSql(item.Colors));
			sb.AppendFormat("'{0}',", EscapeSql(item.Sizes));
			sb.AppendFormat("{0},", item.PublishState.Value);
			// The last value has no trailing comma; the closing parenthesis is added on the next
			// line.
			sb.AppendFormat("'{0}'", EscapeSql(item.URL));
			strSql = strSql + sb.ToString() + ")";
			return strSql;
		}


		#region 插入

		/// <summary>
		/// Parameterized insert of all thirteen columns, including GoodId, so the caller supplies
		/// the key; returns the count from DbConnCls.Execute.
		/// </summary>
		public static int Insert_GoodsInfo(AddrbasedataModel.GoodsInfo item)
		{
			DBParams param = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			string strSql = "INSERT INTO [GoodsInfo]([GoodId],[GoodNo],[Title],[Category],[Desc],[Price],[MainImages],[DetailsImages],[VideoPath],[Colors],[Sizes],[PublishState],[URL]) values (@GoodId,@GoodNo,@Title,@Category,@Desc,@Price,@MainImages,@DetailsImages,@VideoPath,@Colors,@Sizes,@PublishState,@URL)";
			param.AddParam(DALCommon.ConnName, "@GoodId", DbType.Int32, item.GoodId);
			param.AddParam(DALCommon.ConnName, "@GoodNo", DbType.String, item.GoodNo);
			param.AddParam(DALCommon.ConnName, "@Title", DbType.String, item.Title);
			param.AddParam(DALCommon.ConnName, "@Category", DbType.String, item.Category);
			param.AddParam(DALCommon.ConnName, "@Desc", DbType.String, item.Desc);
			param.AddParam(DALCommon.ConnName, "@Price", DbType.Decimal, item.Price);
			param.AddParam(DALCommon.ConnName, "@MainImages", DbType.String, item.MainImages);
			param.AddParam(DALCommon.ConnName, "@DetailsImages", DbType.String, item.DetailsImages);
			param.AddParam(DALCommon.ConnName, "@VideoPath", DbType.String, item.VideoPath);
			param.AddParam(DALCommon.ConnName, "@Colors", DbType.String, item.Colors);
			param.AddParam(DALCommon.ConnName, "@Sizes", DbType.String, item.Sizes);
			param.AddParam(DALCommon.ConnName, "@PublishState", DbType.Byte, item.PublishState);
			param.AddParam(DALCommon.ConnName, "@URL", DbType.String, item.URL);
			int num = DbConnCls.Execute(strSql, conn, param);
			DALCommon.ReturnDbConn(conn);
			// Marks the cache stale after the statement runs so SelectStatie_GoodsInfo picks up
			// the new row.
			_isChange = true;
			return num;
		}

		/// <summary>
		/// Runs on the caller's connection inside tran; the connection is not returned here, and
		/// the caller commits or rolls back.
		/// </summary>
		public static int Insert_GoodsInfo(DbConnection conn, DbTransaction tran, AddrbasedataModel.GoodsInfo item)
		{
			DBParams param = new DBParams();
			string strSql = "INSERT INTO [GoodsInfo]([GoodId],[GoodNo],[Title],[Category],[Desc],[Price],[MainImages],[DetailsImages],[VideoPath],[Colors],[Sizes],[PublishState],[URL]) values (@GoodId,@GoodNo,@Title,@Category,@Desc,@Price,@MainImages,@DetailsImages,@VideoPath,@Colors,@Sizes,@PublishState,@URL)";
			param.AddParam(DALCommon.ConnName, "@GoodId", DbType.Int32, item.GoodId);
			param.AddParam(DALCommon.ConnName, "@GoodNo", DbType.String, item.GoodNo);
			param.AddParam(DALCommon.ConnName, "@Title", DbType.String, item.Title);
			param.AddParam(DALCommon.ConnName, "@Category", DbType.String, item.Category);
			param.AddParam(DALCommon.ConnName, "@Desc", DbType.String, item.Desc);
			param.AddParam(DALCommon.ConnName, "@Price", DbType.Decimal, item.Price);
			param.AddParam(DALCommon.ConnName, "@MainImages", DbType.String, item.MainImages);
			param.AddParam(DALCommon.ConnName, "@DetailsImages", DbType.String, item.DetailsImages);
			param.AddParam(DALCommon.ConnName, "@VideoPath", DbType.String, item.VideoPath);
			param.AddParam(DALCommon.ConnName, "@Colors", DbType.String, item.Colors);
			param.AddParam(DALCommon.ConnName, "@Sizes", DbType.String, item.Sizes);
			param.AddParam(DALCommon.ConnName, "@PublishState", DbType.Byte, item.PublishState);
			param.AddParam(DALCommon.ConnName, "@URL", DbType.String, item.URL);
			int num = DbConnCls.Execute(strSql, conn, param, tran);
			// Marks the cache stale even though the transaction is still open; a later rollback
			// only costs one extra reload.
			_isChange = true;
			return num;
		}

		/// <summary>
		/// Same insert as the first overload; in addition, with isSave true a row count below 1
		/// keeps the item in _errorData and persists that list.
		/// </summary>
		public static int Insert_GoodsInfo(AddrbasedataModel.GoodsInfo item, bool isSave)
		{
			DBParams param = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			string strSql = "INSERT INTO [GoodsInfo]([GoodId],[GoodNo],[Title],[Category],[Desc],[Price],[MainImages],[DetailsImages],[VideoPath],[Colors],[Sizes],[PublishState],[URL]) values (@GoodId,@GoodNo,@Title,@Category,@Desc,@Price,@MainImages,@DetailsImages,@VideoPath,@Colors,@Sizes,@PublishState,@URL)";
			param.AddParam(DALCommon.ConnName, "@GoodId", DbType.Int32, item.GoodId);
			param.AddParam(DALCommon.ConnName, "@GoodNo", DbType.String, item.GoodNo);
			param.AddParam(DALCommon.ConnName, "@Title", DbType.String, item.Title);
			param.AddParam(DALCommon.ConnName, "@Category", DbType.String, item.Category);
			param.AddParam(DALCommon.ConnName, "@Desc", DbType.String, item.Desc);
			param.AddParam(DALCommon.ConnName, "@Price", DbType.Decimal, item.Price);
			param.AddParam(DALCommon.ConnName, "@MainImages", DbType.String, item.MainImages);
			param.AddParam(DALCommon.ConnName, "@DetailsImages", DbType.String, item.DetailsImages);
			param.AddParam(DALCommon.ConnName, "@VideoPath", DbType.String, item.VideoPath);
			param.AddParam(DALCommon.ConnName, "@Colors", DbType.String, item.Colors);
			param.AddParam(DALCommon.ConnName, "@Sizes", DbType.String, item.Sizes);
			param.AddParam(DALCommon.ConnName, "@PublishState", DbType.Byte, item.PublishState);
			param.AddParam(DALCommon.ConnName, "@URL", DbType.String, item.URL);
			int num = DbConnCls.Execute(strSql, conn, param);
			DALCommon.ReturnDbConn(conn);
			_isChange = true;
			// Failure is judged only by the returned count being below 1.
			if (num < 1 && isSave)
			{
				// The list is loaded once through GoodsInfo_List.Load, then each later failure
				// appends to the same instance before Save.
				if (_errorData == null)
					_errorData = GoodsInfo_List.Load();
				_errorData.Add(item);
				_errorData.Save();
			}
			return num;
		}

		#endregion


		#region 修改

		/// <summary>
		/// Rewrites every non-key column of the row whose GoodId matches item.GoodId; returns the
		/// count from Execute.
		/// </summary>
		public static int Update_GoodsInfo(AddrbasedataModel.GoodsInfo item)
		{
			DBParams param = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			string strSql = "update [GoodsInfo] set [GoodNo]=@GoodNo,[Title]=@Title,[Category]=@Category,[Desc]=@Desc,[Price]=@Price,[MainImages]=@MainImages,[DetailsImages]=@DetailsImages,[VideoPath]=@VideoPath,[Colors]=@Colors,[Sizes]=@Sizes,[PublishState]=@PublishState,[URL]=@URL where [GoodId]=@GoodId";
			param.AddParam(DALCommon.ConnName, "@GoodNo", DbType.String, item.GoodNo);
			param.AddParam(DALCommon.ConnName, "@Title", DbType.String, item.Title);
			param.AddParam(DALCommon.ConnName, "@Category", DbType.String, item.Category);
			param.AddParam(DALCommon.ConnName, "@Desc", DbType.String, item.Desc);
			param.AddParam(DALCommon.ConnName, "@Price", DbType.Decimal, item.Price);
			param.AddParam(DALCommon.ConnName, "@MainImages", DbType.String, item.MainImages);
			param.AddParam(DALCommon.ConnName, "@DetailsImages", DbType.String, item.DetailsImages);
			param.AddParam(DALCommon.ConnName, "@VideoPath", DbType.String, item.VideoPath);
			param.AddParam(DALCommon.ConnName, "@Colors", DbType.String, item.Colors);
			param.AddParam(DALCommon.ConnName, "@Sizes", DbType.String, item.Sizes);
			param.AddParam(DALCommon.ConnName, "@PublishState", DbType.Byte, item.PublishState);
			param.AddParam(DALCommon.ConnName, "@URL", DbType.String, item.URL);
			// GoodId is bound only for the where clause, so the key itself is never changed by
			// this statement.
			param.AddParam(DALCommon.ConnName, "@GoodId", DbType.Int32, item.GoodId);
			int num = DbConnCls.Execute(strSql, conn, param);
			DALCommon.ReturnDbConn(conn);
			_isChange = true;
			return num;
		}

		/// <summary>
		/// Transactional form of the update above; the caller owns conn and tran and returns the
		/// connection itself.
		/// </summary>
		public static int Update_GoodsInfo(DbConnection conn, DbTransaction tran, AddrbasedataModel.GoodsInfo item)
		{
			DBParams param = new DBParams();
			string strSql = "update [GoodsInfo] set [GoodNo]=@GoodNo,[Title]=@Title,[Category]=@Category,[Desc]=@Desc,[Price]=@Price,[MainImages]=@MainImages,[DetailsImages]=@DetailsImages,[VideoPath]=@VideoPath,[Colors]=@Colors,[Sizes]=@Sizes,[PublishState]=@PublishState,[URL]=@URL where [GoodId]=@GoodId";
			param.AddParam(DALCommon.ConnName, "@GoodNo", DbType.String, item.GoodNo);
			param.AddParam(DALCommon.ConnName, "@Title", DbType.String, item.Title);
			param.AddParam(DALCommon.ConnName, "@Category", DbType.String, item.Category);
			param.AddParam(DALCommon.ConnName, "@Desc", DbType.String, item.Desc);
			param.AddParam(DALCommon.ConnName, "@Price", DbType.Decimal, item.Price);
			param.AddParam(DALCommon.ConnName, "@MainImages", DbType.String, item.MainImages);
			param.AddParam(DALCommon.ConnName, "@DetailsImages", DbType.String, item.DetailsImages);
			param.AddParam(DALCommon.ConnName, "@VideoPath", DbType.String, item.VideoPath);
			param.AddParam(DALCommon.ConnName, "@Colors", DbType.String, item.Colors);
			param.AddParam(DALCommon.ConnName, "@Sizes", DbType.String, item.Sizes);
			param.AddParam(DALCommon.ConnName, "@PublishState", DbType.Byte, item.PublishState);
			param.AddParam(DALCommon.ConnName, "@URL", DbType.String, item.URL);
			param.AddParam(DALCommon.ConnName, "@GoodId", DbType.Int32, item.GoodId);
			int num = DbConnCls.Execute(strSql, conn, param, tran);
			_isChange = true;
			return num;
		}

		/// <summary>
		/// updateStr is a raw SET list such as "Price=9.5, PublishState=1" and where a raw
		/// condition; the DBParams is empty because nothing here is parameterized.
		/// </summary>
		public static int Update_GoodsInfo(string updateStr, string where)
		{
			DBParams param = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			string strSql = "update [GoodsInfo] set " + updateStr + " where " + where;
			int num = DbConnCls.Execute(strSql, conn, param);
			DALCommon.ReturnDbConn(conn);
			_isChange = true;
			return num;
		}

		/// <summary>
		/// Transactional form of the raw update; the connection stays with the caller.
		/// </summary>
		public static int Update_GoodsInfo(DbConnection conn, DbTransaction tran, string updateStr, string where)
		{
			DBParams param = new DBParams();
			string strSql = "update [GoodsInfo] set " + updateStr + " where " + where;
			int num = DbConnCls.Execute(strSql, conn, param, tran);
			_isChange = true;
			return num;
		}

		#endregion


		#region 根据是否有记录自动判断修改或者插入数据

		/// <summary>
		/// Makes two round trips, an id lookup and then Update_GoodsInfo or Insert_GoodsInfo, each
		/// on its own borrowed connection; the returned number comes from whichever write ran.
		/// </summary>
		public static int InsertOrUpdate_GoodsInfo(AddrbasedataModel.GoodsInfo item)
		{
			int num = 0;
			GoodsInfo_List list = Select_GoodsInfoByID(item);
			if (list.Count > 0)
			{
				num = Update_GoodsInfo(item);
			}
			else
			{
				num = Insert_GoodsInfo(item);
			}
			return num;
		}

		#endregion


		#region 删除

		/// <summary>
		/// Deletes by item.GoodId only; all other fields of item are ignored.
		/// </summary>
		public static int Delete_GoodsInfo(AddrbasedataModel.GoodsInfo item)
		{
			DBParams param = new DBParams();
			DbConnection conn = DALCommon.getDbConn();
			string strSql = "DELETE FROM [GoodsInfo] where [GoodId]=@GoodId";
			param.AddParam(DALCommon.ConnName, "@GoodId", DbType.Int32, item.GoodId);
			int num = DbConnCls.Execute(strSql, conn, param);
			DALCommon.ReturnDbConn(conn);
			_isChange = true;
			return num;
		}

		/// <summary>
		/// Raw condition form, executed without any DBParams, unlike the other write methods.
		/// </summary>
		public static int Delete_GoodsInfo(string where)
		{
			DbConnection conn = DALCommon.getDbConn();
			string strSql = "DELETE FROM [GoodsInfo] where " + where;
			int num = DbConnCls.Execute(strSql, conn);
			DALCommon.ReturnDbConn(conn);
			_isChange = true;
			return num;
		}


		#endregion





	}
}
