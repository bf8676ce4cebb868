/*
 * Static data access for the OrderInfo table. Each method borrows a connection from
 * DALCommon.getDbConn, runs SQL through DbConnCls, returns the connection with
 * DALCommon.ReturnDbConn, and turns result tables into OrderInfo_List through LoadFormDataTable.
 * Overloads that take a DbConnection and DbTransaction use the caller's connection and never
 * borrow or return one. The static _isChange flag links writes to reads: each insert, update and
 * delete method sets it, and SelectStatie_OrderInfo rereads the whole table into _staticData only
 * while it is set. Paged selects run a count query first to clamp the page number, then run a
 * ROW_NUMBER query.
 */
using System;
using System.Text;
using System.Linq;
using System.Data;
using System.Data.Common;
using TalleRa;
using System.Data.OleDb;
namespace AddrbasedataDAL
{
    ///<summary>
    ///OrderInfo
    ///调试记录:
    ///无
    ///</summary>
    public class OrderInfo
    {
        /// <summary>
        /// 处理数据是否变化
        /// </summary>
        static bool _isChange = true;

        /// <summary>
        /// Holds items whose insert through the isSave overload of Insert_OrderInfo affected fewer
        /// than one row. It stays null until the first such failure, when it is filled from
        /// OrderInfo_List.Load() and then grows one item at a time.
        /// </summary>
        static AddrbasedataModel.OrderInfo_List _errorData;
        /// <summary>
        /// 插入不成功的数据
        /// </summary>
        static AddrbasedataModel.OrderInfo_List ErrorDataList
        {
            // Returns the field as it stands, so callers get null until an insert with isSave has
            // failed. The property has no access modifier, so it is private to this class.
            get { return OrderInfo._errorData; }
        }
        #region Select 方法
        /// <summary>
        /// 查询返回对象列表(慎用)
        /// </summary>
        /// <returns>返回对象列表</returns>
        public static AddrbasedataModel.OrderInfo_List Select_OrderInfo()
        {
            // Reads every row with no filter or order. The connection is returned before the
            // conversion, so it is held only for the query itself.
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "select * from [OrderInfo]";
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            // LoadFormDataTable builds the model objects from the DataTable's rows; the raw table
            // is not kept.
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 查询返回对象列表(慎用)
        /// </summary>
        /// <param name="where">SQL语句</param>
        /// <returns>返回对象列表</returns>
        public static AddrbasedataModel.OrderInfo_List Select_OrderInfo(string @where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // The fragment is appended after the where keyword exactly as given, so the caller
            // writes only the condition. For example, "order_status='1'" gives "select * from
            // [OrderInfo] where order_status='1'". An empty fragment leaves a bare where.
            string sqlcmd = "select * from [OrderInfo] where " + @where;
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 查询返回对象列表(慎用)
        /// </summary>
        /// <param name="orderBy">排序语句</param>        
        /// <param name="isDesc">是否降序</param>        
        /// <returns>返回对象列表</returns>
        public static AddrbasedataModel.OrderInfo_List Select_OrderInfo(string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            // The leading space lets the suffix join straight onto orderBy, so "confirm_time" with
            // isDesc true gives "order by confirm_time desc". If orderBy lists several columns,
            // desc applies only to the last one, because SQL attaches it per column.
            string desc = isDesc ? " desc" : "";
            string sqlcmd = "select * from [OrderInfo] order by " + orderBy + desc;
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 查询返回对象列表(慎用)
        /// </summary>
        /// <param name="where">SQL语句</param>   
        /// <param name="orderBy">排序语句</param>        
        /// <param name="isDesc">是否降序</param>        
        /// <returns>返回对象列表</returns>
        public static AddrbasedataModel.OrderInfo_List Select_OrderInfo(string @where, string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // Follows the same rules as the where-only and order-only overloads: the condition
            // comes first, then the sort, and the desc suffix follows the last sort column.
            string sqlcmd = "select * from [OrderInfo]  where " + @where + " order by " + orderBy + desc;
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 查询指定列的不重复值
        /// </summary>
        /// <param name="fieldName">查询字段名</param>
        /// <returns>返回查询结果集</returns>
        public static DataTable SelectDistinct_OrderInfo(string fieldName)
        {
            DbConnection conn = DALCommon.getDbConn();
            // fieldName is placed in the select list as written, so it may also be an expression
            // or a comma list, in which case Distinct works on the whole combination. The raw
            // DataTable is returned because its rows don't match the OrderInfo model.
            string sqlcmd = "select Distinct " + fieldName + " from [OrderInfo]";
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return dt;
        }

        /// <summary>
        /// Whole-table cache, filled by SelectStatie_OrderInfo from the unfiltered
        /// Select_OrderInfo. This class only replaces it and never modifies it.
        /// </summary>
        static AddrbasedataModel.OrderInfo_List _staticData;
        /// <summary>
        /// 查询返回对象列表(可用时尽量使用)
        /// </summary>
        /// <returns>返回对象列表</returns>
        public static AddrbasedataModel.OrderInfo_List SelectStatie_OrderInfo()
        {
            // _isChange starts true and is set by every insert, update and delete method here, so
            // the first call, and the first call after any write, rereads the table. Otherwise the
            // same list instance goes to every caller, and changes one caller makes to it are seen
            // by later callers.
            if (_isChange || _staticData == null)
            {
                _staticData = Select_OrderInfo();
                // The flag is cleared only after the reload has returned, so a reload that throws
                // leaves it set and the next call tries again.
                _isChange = false;
            }
            return _staticData;
        }

        /// <summary>
        /// 分页查询对象列表(使用ROW_NUMBER)
        /// </summary>///
        /// <param name="pageNum">指定页码1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <returns>返回结果集</returns>
        public static AddrbasedataModel.OrderInfo_List SelectPage_OrderInfo(int pageNum, int pageSize)
        {
            // Counts the rows first so an out-of-range page can be pulled back to the last page.
            // pageSize is not normalised here: GetPageCount turns 0 into 1 and negatives into
            // positives only for its own count, while the query below uses the value as passed.
            int totalPages = GetPageCount(pageSize);
            // Converts the 1-based page number to a 0-based index and clamps it. With 25 rows and
            // pageSize 10 there are 3 pages, so pageNum 0 or 1 gives index 0, 2 gives 1, and 7
            // gives 2. With no rows totalPages is 0, so pageNum 2 gives index -1, then top 0 and
            // an empty result.
            if (pageNum <= 1) pageNum = 0;
            else if (pageNum >= totalPages) pageNum = totalPages - 1;
            else pageNum--;

            DbConnection conn = DALCommon.getDbConn();
            // The inner query keeps the first (index+1)*pageSize rows numbered by order_sn, and
            // the outer query drops those below index*pageSize+1. For index 1 and pageSize 10 that
            // is top 20 and _rn_>=11, so rows 11 to 20. The _rn_ column comes back in the table
            // alongside the OrderInfo columns.
            string sqlcmd = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by order_sn) _rn_, * from OrderInfo)t where _rn_>=" + ((pageNum) * pageSize + 1).ToString();

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 分页查询对象列表(使用ROW_NUMBER)
        /// </summary>///
        /// <param name="where">SQL语句</param>
        /// <param name="pageNum">指定页码1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <returns>返回结果集</returns>
        public static AddrbasedataModel.OrderInfo_List SelectPage_OrderInfo(int pageNum, int pageSize, string @where)
        {
            // The count uses the same condition, so the clamp is against the number of filtered
            // pages, not pages of the whole table.
            int totalPages = GetPageCount(@where, pageSize);
            if (pageNum <= 1) pageNum = 0;
            else if (pageNum >= totalPages) pageNum = totalPages - 1;
            else pageNum--;

            DbConnection conn = DALCommon.getDbConn();
            // The condition sits inside the inner query, so row numbers run over matching rows
            // only and page 1 always starts at the first match.
            string sqlcmd = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by order_sn) _rn_, * from OrderInfo where " + @where + ")t where _rn_>=" + ((pageNum) * pageSize + 1).ToString();
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 分页查询对象列表(使用ROW_NUMBER)
        /// </summary>///
        /// <param name="pageNum">指定页码1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="orderBy">排序语句</param>        
        /// <param name="isDesc">是否降序</param>        
        /// <returns>返回结果集</returns>
        public static AddrbasedataModel.OrderInfo_List SelectPage_OrderInfo(int pageNum, int pageSize, string orderBy, bool isDesc)
        {
            int totalPages = GetPageCount(pageSize);
            if (pageNum <= 1) pageNum = 0;
            else if (pageNum >= totalPages) pageNum = totalPages - 1;
            else pageNum--;

            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            // orderBy and the desc suffix lead the ROW_NUMBER ordering, and order_sn is added as a
            // second key so rows with equal sort values still get a fixed order. order_sn itself
            // is always ascending; for example, orderBy "city" with isDesc true gives "order by
            // city desc ,order_sn".
            string sqlcmd = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,order_sn) _rn_, * from OrderInfo)t where _rn_>=" + ((pageNum) * pageSize + 1).ToString();

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 分页查询对象列表(使用ROW_NUMBER)
        /// </summary>///
        /// <param name="where">SQL语句</param>
        /// <param name="pageNum">指定页码1开始</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="orderBy">排序语句</param>        
        /// <param name="isDesc">是否降序</param>        
        /// <returns>返回结果集</returns>
        public static AddrbasedataModel.OrderInfo_List SelectPage_OrderInfo(int pageNum, int pageSize, string @where, string orderBy, bool isDesc)
        {
            // Combines the filtered count with the caller's ordering, so both the page clamp and
            // the row numbering see only rows that match the condition.
            int totalPages = GetPageCount(@where, pageSize);
            if (pageNum <= 1) pageNum = 0;
            else if (pageNum >= totalPages) pageNum = totalPages - 1;
            else pageNum--;
            DbConnection conn = DALCommon.getDbConn();
            string desc = isDesc ? " desc" : "";
            string sqlcmd = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + desc + " ,order_sn) _rn_, * from OrderInfo where " + @where + ")t where _rn_>=" + ((pageNum) * pageSize + 1).ToString();

            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        #endregion
        #region Select 统计
        /// <summary>
        /// 得到数据表的记录数
        /// </summary>
        /// <returns>记录数</returns>
        public static int GetCount()
        {
            DbConnection conn = DALCommon.getDbConn();
            // count(order_sn) counts only rows whose order_sn is not null.
            string sqlcmd = "select count(order_sn) from [OrderInfo]";
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            // A null table from the query helper is reported as -1, which callers can tell apart
            // from a real count of 0. A table is expected to hold one row with the count in its
            // first column.
            if (dt != null)
                return Convert.ToInt32(dt.Rows[0][0]);
            else return -1;
        }
        /// <summary>
        /// 得到数据表的记录数
        /// </summary>
        /// <param name="where">SQL语句</param>
        /// <returns>记录数</returns>
        public static int GetCount(string @where)
        {
            // Works like GetCount but counts only rows that match the condition fragment.
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "select count(order_sn) from [OrderInfo] where " + @where;
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
                return Convert.ToInt32(dt.Rows[0][0]);
            else return -1;
        }
        /// <summary>
        /// 计算数据表的记录一页可分成的页数
        /// </summary>
        /// <param name="PageSize">每一页的数量</param>
        /// <returns>总页数</returns>
        public static int GetPageCount(int PageSize)
        {
            // Guards the division below: 0 becomes 1 and a negative size uses its absolute value,
            // so -10 counts as 10. Only this local copy changes.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "select count(order_sn) from [OrderInfo]";
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int count = Convert.ToInt32(dt.Rows[0][0]);
                // Ceiling division: 25 rows at size 10 gives 25/10=2, plus 1 for the remainder of
                // 5, so 3 pages. 20 rows gives exactly 2, and an empty table gives 0 pages.
                return count % PageSize == 0 ? (count / PageSize) : (count / PageSize + 1);
            }
            else return -1;
        }
        /// <summary>
        /// 计算数据表的记录一页可分成的页数
        /// </summary>
        /// <param name="where">SQL语句</param>
        /// <param name="PageSize">每一页的数量</param>
        /// <returns>总页数</returns>
        public static int GetPageCount(string @where, int PageSize)
        {
            // Filtered counterpart of GetPageCount(int), with the same size normalisation and
            // rounding.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "select count(order_sn) from [OrderInfo] where " + @where;
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn); ;
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int count = Convert.ToInt32(dt.Rows[0][0]);
                return count % PageSize == 0 ? (count / PageSize) : (count / PageSize + 1);
            }
            else return -1;
        }
        #endregion
        #region Select OrderByID
        ///<summary>
        ///查询返回对象列表
        ///</summary>
        ///<param name="item">OrderInfo对象</param>
        /// <returns>返回对象列表</returns>
        public static AddrbasedataModel.OrderInfo_List Select_OrderInfoByID(AddrbasedataModel.OrderInfo item)
        {
            // Looks the row up by its key only, using a bound parameter; the other fields of item
            // are ignored and a null item throws on item.Order_sn. InsertOrUpdate_OrderInfo treats
            // any returned row as proof that the key exists.
            DBParams param = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "select * from [OrderInfo] where [order_sn]=@order_sn";
            param.AddParam(DALCommon.ConnName, "@order_sn", DbType.String, item.Order_sn);
            DataTable dt = DbConnCls.ExecuteQueryToDataTable(sqlcmd, conn, param);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.OrderInfo_List.LoadFormDataTable(dt);
        }
        #endregion

        #region Insert 插入方法
        ///<summary>
        ///生成插入SQL
        ///<param name="item">OrderInfo对象</param>
        /// <returns>返回 SQL语句</returns>
        ///</summary>
        public static string GetInsert_OrderInfoSQL(AddrbasedataModel.OrderInfo item)
        {
            // Builds an insert statement with the values written in as quoted literals rather than
            // parameters. Nothing is executed and _isChange is not touched. Values must be
            // appended in the same order as the column list in sqlcmd.
            StringBuilder strSql = new StringBuilder();
            string sqlcmd = "INSERT INTO [OrderInfo]([order_sn],[UserName],[receiver_name],[receiver_phone],[country],[province],[city],[town],[address],[logistics_id],[tracking_number],[goods_id],[goods_name],[goods_count],[goods_price],[goods_spec],[confirm_time],[order_status],[remark],[refund_status]) values (";
            // Every value, including counts, prices and times, is wrapped in single quotes, so the
            // database receives it as text. A null property becomes '' rather than NULL.
            strSql.AppendFormat("'{0}',", EscapeSql(item.Order_sn));
            strSql.AppendFormat("'{0}',", EscapeSql(item.UserName));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Receiver_name));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Receiver_phone));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Country));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Province));
            strSql.AppendFormat("'{0}',", EscapeSql(item.City));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Town));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Address));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Logistics_id));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Tracking_number));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Goods_id));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Goods_name));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Goods_count));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Goods_price));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Goods_spec));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Confirm_time));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Order_status));
            strSql.AppendFormat("'{0}',", EscapeSql(item.Remark));
            // The last value has no trailing comma; the closing parenthesis is added when the
            // pieces are joined below.
            strSql.AppendFormat("'{0}'", EscapeSql(item.Refund_status));
            sqlcmd += strSql.ToString() + ")";
            return sqlcmd;
        }

        /// <summary>
        /// 转义SQL字符串值中的单引号
        /// </summary>
        static string EscapeSql(object value)
        {
            // Null becomes an empty string. Other values go through ToString() and have each
            // single quote doubled, so it's becomes it''s and stays inside its quoted literal.
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        ///<summary>
        ///插入OrderInfo对象
        ///<param name="item">OrderInfo对象</param>
        ///</summary>
        public static int Insert_OrderInfo(AddrbasedataModel.OrderInfo item)
        {
            // Binds all twenty columns as named parameters, each declared DbType.String whatever
            // the model property holds. The placeholders in sqlcmd and the AddParam calls are in
            // the same order, which matters for providers that bind by position.
            DBParams param = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "INSERT INTO [OrderInfo]([order_sn],[UserName],[receiver_name],[receiver_phone],[country],[province],[city],[town],[address],[logistics_id],[tracking_number],[goods_id],[goods_name],[goods_count],[goods_price],[goods_spec],[confirm_time],[order_status],[remark],[refund_status]) values (@order_sn,@UserName,@receiver_name,@receiver_phone,@country,@province,@city,@town,@address,@logistics_id,@tracking_number,@goods_id,@goods_name,@goods_count,@goods_price,@goods_spec,@confirm_time,@order_status,@remark,@refund_status)";
            param.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
            param.AddParam(DALCommon.ConnName, "@UserName", System.Data.DbType.String, item.UserName);
            param.AddParam(DALCommon.ConnName, "@receiver_name", System.Data.DbType.String, item.Receiver_name);
            param.AddParam(DALCommon.ConnName, "@receiver_phone", System.Data.DbType.String, item.Receiver_phone);
            param.AddParam(DALCommon.ConnName, "@country", System.Data.DbType.String, item.Country);
            param.AddParam(DALCommon.ConnName, "@province", System.Data.DbType.String, item.Province);
            param.AddParam(DALCommon.ConnName, "@city", System.Data.DbType.String, item.City);
            param.AddParam(DALCommon.ConnName, "@town", System.Data.DbType.String, item.Town);
            param.AddParam(DALCommon.ConnName, "@address", System.Data.DbType.String, item.Address);
            param.AddParam(DALCommon.ConnName, "@logistics_id", System.Data.DbType.String, item.Logistics_id);
            param.AddParam(DALCommon.ConnName, "@tracking_number", System.Data.DbType.String, item.Tracking_number);
            param.AddParam(DALCommon.ConnName, "@goods_id", System.Data.DbType.String, item.Goods_id);
            param.AddParam(DALCommon.ConnName, "@goods_name", System.Data.DbType.String, item.Goods_name);
            param.AddParam(DALCommon.ConnName, "@goods_count", System.Data.DbType.String, item.Goods_count);
            param.AddParam(DALCommon.ConnName, "@goods_price", System.Data.DbType.String, item.Goods_price);
            param.AddParam(DALCommon.ConnName, "@goods_spec", System.Data.DbType.String, item.Goods_spec);
            param.AddParam(DALCommon.ConnName, "@confirm_time", System.Data.DbType.String, item.Confirm_time);
            param.AddParam(DALCommon.ConnName, "@order_status", System.Data.DbType.String, item.Order_status);
            param.AddParam(DALCommon.ConnName, "@remark", System.Data.DbType.String, item.Remark);
            param.AddParam(DALCommon.ConnName, "@refund_status", System.Data.DbType.String, item.Refund_status);
            // ret is whatever DbConnCls.Execute reports; the isSave overload treats a value below
            // 1 as a failed insert.
            int ret = DbConnCls.Execute(sqlcmd, conn, param);
            DALCommon.ReturnDbConn(conn);
            // Set after the connection is returned and regardless of ret, so the next cached read
            // reloads even when nothing was inserted.
            _isChange = true;
            return ret;
        }
        ///<summary>
        ///插入OrderInfo对象
        ///<param name="conn">指定连接</param>
        ///<param name="tran">指定事务处理</param>
        ///<param name="item">OrderInfo对象</param>
        ///</summary>
        public static int Insert_OrderInfo(DbConnection conn,DbTransaction tran, AddrbasedataModel.OrderInfo item)
        {
            // Runs on the caller's open connection inside the caller's transaction. This method
            // neither borrows nor returns a connection, so committing, rolling back and releasing
            // it are the caller's job.
            DBParams param = new DBParams();
            string sqlcmd = "INSERT INTO [OrderInfo]([order_sn],[UserName],[receiver_name],[receiver_phone],[country],[province],[city],[town],[address],[logistics_id],[tracking_number],[goods_id],[goods_name],[goods_count],[goods_price],[goods_spec],[confirm_time],[order_status],[remark],[refund_status]) values (@order_sn,@UserName,@receiver_name,@receiver_phone,@country,@province,@city,@town,@address,@logistics_id,@tracking_number,@goods_id,@goods_name,@goods_count,@goods_price,@goods_spec,@confirm_time,@order_status,@remark,@refund_status)";
            param.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
            param.AddParam(DALCommon.ConnName, "@UserName", System.Data.DbType.String, item.UserName);
            param.AddParam(DALCommon.ConnName, "@receiver_name", System.Data.DbType.String, item.Receiver_name);
            param.AddParam(DALCommon.ConnName, "@receiver_phone", System.Data.DbType.String, item.Receiver_phone);
            param.AddParam(DALCommon.ConnName, "@country", System.Data.DbType.String, item.Country);
            param.AddParam(DALCommon.ConnName, "@province", System.Data.DbType.String, item.Province);
            param.AddParam(DALCommon.ConnName, "@city", System.Data.DbType.String, item.City);
            param.AddParam(DALCommon.ConnName, "@town", System.Data.DbType.String, item.Town);
            param.AddParam(DALCommon.ConnName, "@address", System.Data.DbType.String, item.Address);
            param.AddParam(DALCommon.ConnName, "@logistics_id", System.Data.DbType.String, item.Logistics_id);
            param.AddParam(DALCommon.ConnName, "@tracking_number", System.Data.DbType.String, item.Tracking_number);
            param.AddParam(DALCommon.ConnName, "@goods_id", System.Data.DbType.String, item.Goods_id);
            param.AddParam(DALCommon.ConnName, "@goods_name", System.Data.DbType.String, item.Goods_name);
            param.AddParam(DALCommon.ConnName, "@goods_count", System.Data.DbType.String, item.Goods_count);
            param.AddParam(DALCommon.ConnName, "@goods_price", System.Data.DbType.String, item.Goods_price);
            param.AddParam(DALCommon.ConnName, "@goods_spec", System.Data.DbType.String, item.Goods_spec);
            param.AddParam(DALCommon.ConnName, "@confirm_time", System.Data.DbType.String, item.Confirm_time);
            param.AddParam(DALCommon.ConnName, "@order_status", System.Data.DbType.String, item.Order_status);
            param.AddParam(DALCommon.ConnName, "@remark", System.Data.DbType.String, item.Remark);
            param.AddParam(DALCommon.ConnName, "@refund_status", System.Data.DbType.String, item.Refund_status);
            int ret = DbConnCls.Execute(sqlcmd, conn, param,tran);
            // The flag is set before the caller commits; after a rollback the cache simply rereads
            // unchanged data.
            _isChange = true;
            return ret;
        }
        ///<summary>
        ///插入OrderInfo对象
        ///<param name="item">OrderInfo对象</param>
        ///</summary>
        public static int Insert_OrderInfo(AddrbasedataModel.OrderInfo item,bool isSave)
        {
            // Runs the same insert as the single-argument overload and, when isSave is true, also
            // records the item if the insert did not take.
            DBParams param = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "INSERT INTO [OrderInfo]([order_sn],[UserName],[receiver_name],[receiver_phone],[country],[province],[city],[town],[address],[logistics_id],[tracking_number],[goods_id],[goods_name],[goods_count],[goods_price],[goods_spec],[confirm_time],[order_status],[remark],[refund_status]) values (@order_sn,@UserName,@receiver_name,@receiver_phone,@country,@province,@city,@town,@address,@logistics_id,@tracking_number,@goods_id,@goods_name,@goods_count,@goods_price,@goods_spec,@confirm_time,@order_status,@remark,@refund_status)";
            param.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
            param.AddParam(DALCommon.ConnName, "@UserName", System.Data.DbType.String, item.UserName);
            param.AddParam(DALCommon.ConnName, "@receiver_name", System.Data.DbType.String, item.Receiver_name);
            param.AddParam(DALCommon.ConnName, "@receiver_phone", System.Data.DbType.String, item.Receiver_phone);
            param.AddParam(DALCommon.ConnName, "@country", System.Data.DbType.String, item.Country);
            param.AddParam(DALCommon.ConnName, "@province", System.Data.DbType.String, item.Province);
            param.AddParam(DALCommon.ConnName, "@city", System.Data.DbType.String, item.City);
            param.AddParam(DALCommon.ConnName, "@town", System.Data.DbType.String, item.Town);
            param.AddParam(DALCommon.ConnName, "@address", System.Data.DbType.String, item.Address);
            param.AddParam(DALCommon.ConnName, "@logistics_id", System.Data.DbType.String, item.Logistics_id);
            param.AddParam(DALCommon.ConnName, "@tracking_number", System.Data.DbType.String, item.Tracking_number);
            param.AddParam(DALCommon.ConnName, "@goods_id", System.Data.DbType.String, item.Goods_id);
            param.AddParam(DALCommon.ConnName, "@goods_name", System.Data.DbType.String, item.Goods_name);
            param.AddParam(DALCommon.ConnName, "@goods_count", System.Data.DbType.String, item.Goods_count);
            param.AddParam(DALCommon.ConnName, "@goods_price", System.Data.DbType.String, item.Goods_price);
            param.AddParam(DALCommon.ConnName, "@goods_spec", System.Data.DbType.String, item.Goods_spec);
            param.AddParam(DALCommon.ConnName, "@confirm_time", System.Data.DbType.String, item.Confirm_time);
            param.AddParam(DALCommon.ConnName, "@order_status", System.Data.DbType.String, item.Order_status);
            param.AddParam(DALCommon.ConnName, "@remark", System.Data.DbType.String, item.Remark);
            param.AddParam(DALCommon.ConnName, "@refund_status", System.Data.DbType.String, item.Refund_status);
            int ret = DbConnCls.Execute(sqlcmd, conn, param);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            // & evaluates both operands, but with two bools the outcome matches &&: the item is
            // recorded only when ret is below 1 and isSave is true.
            if (ret < 1 & isSave) //如果没有成功并且要求存储插入错误数据
            {
                // The error list is loaded on first use, so entries kept earlier by OrderInfo_List
                // stay, and new failures are appended after them.
                if (_errorData == null) 
                {
                    _errorData= AddrbasedataModel.OrderInfo_List.Load();
                }
                // There is no duplicate check, so an item that fails twice is added twice. Save
                // runs after each addition, so every failure is written out straight away.
                _errorData.Add(item);
                _errorData.Save();
            }
            return ret;
        }
        #endregion
        #region Update 方法
        /// <summary>
        /// 修改一行数据
        /// <param name="item">OrderInfo对象</param>
        /// </summary>
        public static int Update_OrderInfo(AddrbasedataModel.OrderInfo item)
        {
            // Rewrites every column except order_sn, which only picks the row, so a partly filled
            // item replaces the stored values with its own. Zero matching rows means nothing
            // changes, but the flag is still set.
            DBParams param = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "update [OrderInfo] set [UserName]=@UserName,[receiver_name]=@receiver_name,[receiver_phone]=@receiver_phone,[country]=@country,[province]=@province,[city]=@city,[town]=@town,[address]=@address,[logistics_id]=@logistics_id,[tracking_number]=@tracking_number,[goods_id]=@goods_id,[goods_name]=@goods_name,[goods_count]=@goods_count,[goods_price]=@goods_price,[goods_spec]=@goods_spec,[confirm_time]=@confirm_time,[order_status]=@order_status,[remark]=@remark,[refund_status]=@refund_status where [order_sn]=@order_sn";
            param.AddParam(DALCommon.ConnName, "@UserName", System.Data.DbType.String, item.UserName);
            param.AddParam(DALCommon.ConnName, "@receiver_name", System.Data.DbType.String, item.Receiver_name);
            param.AddParam(DALCommon.ConnName, "@receiver_phone", System.Data.DbType.String, item.Receiver_phone);
            param.AddParam(DALCommon.ConnName, "@country", System.Data.DbType.String, item.Country);
            param.AddParam(DALCommon.ConnName, "@province", System.Data.DbType.String, item.Province);
            param.AddParam(DALCommon.ConnName, "@city", System.Data.DbType.String, item.City);
            param.AddParam(DALCommon.ConnName, "@town", System.Data.DbType.String, item.Town);
            param.AddParam(DALCommon.ConnName, "@address", System.Data.DbType.String, item.Address);
            param.AddParam(DALCommon.ConnName, "@logistics_id", System.Data.DbType.String, item.Logistics_id);
            param.AddParam(DALCommon.ConnName, "@tracking_number", System.Data.DbType.String, item.Tracking_number);
            param.AddParam(DALCommon.ConnName, "@goods_id", System.Data.DbType.String, item.Goods_id);
            param.AddParam(DALCommon.ConnName, "@goods_name", System.Data.DbType.String, item.Goods_name);
            param.AddParam(DALCommon.ConnName, "@goods_count", System.Data.DbType.String, item.Goods_count);
            param.AddParam(DALCommon.ConnName, "@goods_price", System.Data.DbType.String, item.Goods_price);
            param.AddParam(DALCommon.ConnName, "@goods_spec", System.Data.DbType.String, item.Goods_spec);
            param.AddParam(DALCommon.ConnName, "@confirm_time", System.Data.DbType.String, item.Confirm_time);
            param.AddParam(DALCommon.ConnName, "@order_status", System.Data.DbType.String, item.Order_status);
            param.AddParam(DALCommon.ConnName, "@remark", System.Data.DbType.String, item.Remark);
            param.AddParam(DALCommon.ConnName, "@refund_status", System.Data.DbType.String, item.Refund_status);
            // @order_sn is added last because its placeholder comes last, in the where clause.
            // Keeping parameters in placeholder order matters for providers that bind by position.
            param.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
            int ret = DbConnCls.Execute(sqlcmd, conn, param);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }
        /// <summary>
        /// 修改一行数据
        /// <param name="conn">指定连接</param>
        /// <param name="tran">指定事务处理</param>
        /// <param name="item">OrderInfo对象</param>
        /// </summary>
        public static int Update_OrderInfo(DbConnection conn, DbTransaction tran, AddrbasedataModel.OrderInfo item)
        {
            // Transactional form of the update above. The caller owns the connection and the
            // transaction, and the parameter order follows the placeholders as in the other
            // overload.
            DBParams param = new DBParams();
            string sqlcmd = "update [OrderInfo] set [UserName]=@UserName,[receiver_name]=@receiver_name,[receiver_phone]=@receiver_phone,[country]=@country,[province]=@province,[city]=@city,[town]=@town,[address]=@address,[logistics_id]=@logistics_id,[tracking_number]=@tracking_number,[goods_id]=@goods_id,[goods_name]=@goods_name,[goods_count]=@goods_count,[goods_price]=@goods_price,[goods_spec]=@goods_spec,[confirm_time]=@confirm_time,[order_status]=@order_status,[remark]=@remark,[refund_status]=@refund_status where [order_sn]=@order_sn";
            param.AddParam(DALCommon.ConnName, "@UserName", System.Data.DbType.String, item.UserName);
            param.AddParam(DALCommon.ConnName, "@receiver_name", System.Data.DbType.String, item.Receiver_name);
            param.AddParam(DALCommon.ConnName, "@receiver_phone", System.Data.DbType.String, item.Receiver_phone);
            param.AddParam(DALCommon.ConnName, "@country", System.Data.DbType.String, item.Country);
            param.AddParam(DALCommon.ConnName, "@province", System.Data.DbType.String, item.Province);
            param.AddParam(DALCommon.ConnName, "@city", System.Data.DbType.String, item.City);
            param.AddParam(DALCommon.ConnName, "@town", System.Data.DbType.String, item.Town);
            param.AddParam(DALCommon.ConnName, "@address", System.Data.DbType.String, item.Address);
            param.AddParam(DALCommon.ConnName, "@logistics_id", System.Data.DbType.String, item.Logistics_id);
            param.AddParam(DALCommon.ConnName, "@tracking_number", System.Data.DbType.String, item.Tracking_number);
            param.AddParam(DALCommon.ConnName, "@goods_id", System.Data.DbType.String, item.Goods_id);
            param.AddParam(DALCommon.ConnName, "@goods_name", System.Data.DbType.String, item.Goods_name);
            param.AddParam(DALCommon.ConnName, "@goods_count", System.Data.DbType.String, item.Goods_count);
            param.AddParam(DALCommon.ConnName, "@goods_price", System.Data.DbType.String, item.Goods_price);
            param.AddParam(DALCommon.ConnName, "@goods_spec", System.Data.DbType.String, item.Goods_spec);
            param.AddParam(DALCommon.ConnName, "@confirm_time", System.Data.DbType.String, item.Confirm_time);
            param.AddParam(DALCommon.ConnName, "@order_status", System.Data.DbType.String, item.Order_status);
            param.AddParam(DALCommon.ConnName, "@remark", System.Data.DbType.String, item.Remark);
            param.AddParam(DALCommon.ConnName, "@refund_status", System.Data.DbType.String, item.Refund_status);
            param.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
            int ret = DbConnCls.Execute(sqlcmd, conn, param, tran);
            _isChange = true;
            return ret;
        }
        /// <summary>
        /// 根据条件修改数据
        /// <param name="updateStr">更新SQL片段,不含Set字符</param>
        /// <param name="where">过虑语句</param>
        ///</summary>
        public static int Update_OrderInfo(string updateStr, string @where)
        {
            DBParams param = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // updateStr is the assignment list without the set keyword. For example,
            // "order_status='2',remark='x'" with "order_sn='A1'" gives "update [OrderInfo] set
            // order_status='2',remark='x' where order_sn='A1'". The empty DBParams passes no
            // parameters, so all values must be inside the fragments.
            string sqlcmd = "update [OrderInfo] set " + updateStr + " where " + @where;
            int ret = DbConnCls.Execute(sqlcmd, conn, param);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }
        /// <summary>
        /// 根据条件修改数据
        /// <param name="conn">指定连接</param>
        /// <param name="tran">指定事务处理</param>
        /// <param name="updateStr">更新SQL片段,不含Set字符</param>
        /// <param name="where">过虑语句</param>
        ///</summary>
        public static int Update_OrderInfo(DbConnection conn, DbTransaction tran,  string updateStr, string @where)
        {
            DBParams param = new DBParams();
            // Runs the same statement as the overload above, on the caller's connection and
            // transaction.
            string sqlcmd = "update [OrderInfo] set " + updateStr + " where " + @where;
            int ret = DbConnCls.Execute(sqlcmd, conn, param,tran);
            _isChange = true;
            return ret;
        }
        /// <summary>
        /// 添加或修改一个对象
        /// 注意：此方法比较耗时
        /// </summary>
        /// <param name="item">OrderInfo对象</param>
        /// <returns>影响行数</returns>
        public static int InsertOrUpdate_OrderInfo(AddrbasedataModel.OrderInfo item)
        {
            // Costs a lookup plus the write, each on its own borrowed connection and outside any
            // shared transaction. ret carries the result of whichever write ran.
            int ret = 0;
            // Only the key of item is used for the lookup.
            AddrbasedataModel.OrderInfo_List list = Select_OrderInfoByID(item);
            // Any row with this order_sn leads to the update. Otherwise the plain insert runs,
            // which does not record failures the way the isSave overload does.
            if (list.Count > 0)            
                ret = Update_OrderInfo(item);            
            else
                ret = Insert_OrderInfo(item);            
            return ret;
        }

        #endregion
        #region Delete 删除方法
        ///<summary>
        ///删除OrderInfo对象
        ///<param name="item">OrderInfo对象</param>
        ///</summary>
        public static int Delete_OrderInfo(AddrbasedataModel.OrderInfo item)
        {
            // Deletes by key only; the other fields of item are ignored.
            DBParams param = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            string sqlcmd = "DELETE FROM [OrderInfo] where [order_sn]=@order_sn";
            param.AddParam(DALCommon.ConnName, "@order_sn", System.Data.DbType.String, item.Order_sn);
            int ret = DbConnCls.Execute(sqlcmd, conn, param);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }
        /// <summary>
        /// 根据条件删除数据
        /// <param name="where">过虑语句</param>
        ///</summary>
        public static int Delete_OrderInfo(string @where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // Runs with no parameter set, so the condition must carry its own values. An empty
            // fragment leaves a bare where.
            string sqlcmd = "DELETE FROM [OrderInfo] where " + @where;
            int ret = DbConnCls.Execute(sqlcmd, conn);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }
        #endregion
        #region 顺便进行检测表结构
        /// <summary>
        /// Checks the table and the V_OrderInfo view for a refund_status column and adds it where
        /// it is missing. A probe that returns no reader is taken to mean the column is absent. All
        /// statements run on one borrowed connection, which is returned at the end, and _isChange
        /// is left as it is.
        /// </summary>
        public static void addRefund_status()
        {
            DbConnection conn = DALCommon.getDbConn();
            // limit 1 keeps the probe to at most one row; only whether a reader comes back
            // matters, not its contents.
            string sqlcmd = "select refund_status from orderinfo  limit 1";
            IDataReader d = DbConnCls.ExecuteQuery(sqlcmd, conn);
            // The reader is closed before the next command on the same connection, since ADO.NET
            // providers generally don't allow a second command while a reader is open. A null
            // reader is skipped by ?. and then signals that the table must be altered.
            d?.Close();
            if (d == null)
            {
                // Adds the column as nvarchar(10); existing rows hold null in it.
                sqlcmd = "ALTER TABLE OrderInfo add [refund_status] nvarchar(10)";
                int ret = DbConnCls.Execute(sqlcmd, conn);
            }
            // The view is probed separately because V_OrderInfo names its columns, so adding one
            // to the table does not add it to the view until the view is rebuilt.
            sqlcmd = "select refund_status from V_OrderInfo  limit 1";
            d = DbConnCls.ExecuteQuery(sqlcmd, conn);
            d?.Close();
            if (d == null)
            {
                // The drop's result is not checked, so the create below runs whether or not an
                // older view existed.
                sqlcmd = "drop view [V_OrderInfo]";
                int ret = DbConnCls.Execute(sqlcmd, conn);

                // The left outer join keeps every OrderInfo row and leaves the OrderInfoEx columns
                // null where OrderInfoEx has no row with the same order_sn.
                sqlcmd = @"create VIEW [V_OrderInfo]
AS
SELECT  OrderInfo.order_sn, OrderInfo.UserName, OrderInfo.receiver_name, OrderInfo.receiver_phone, 
                   OrderInfo.country, OrderInfo.province, OrderInfo.city, OrderInfo.town, OrderInfo.address, 
                   OrderInfo.logistics_id, OrderInfo.tracking_number, OrderInfo.goods_id, OrderInfo.goods_name, 
                   OrderInfo.goods_count, OrderInfo.goods_price, OrderInfo.goods_spec, OrderInfo.confirm_time, 
                   OrderInfo.order_status,refund_status, OrderInfo.remark, OrderInfoEx.taobaoOrderNo, OrderInfoEx.taobaoID, 
                   OrderInfoEx.link, OrderInfoEx.sellerId, OrderInfoEx.orderTM
FROM      OrderInfo LEFT OUTER JOIN
                   OrderInfoEx ON OrderInfo.order_sn = OrderInfoEx.order_sn";
                ret = DbConnCls.Execute(sqlcmd, conn);

            }
            // Reached on every path, so the connection is returned once for all the probes and
            // changes.
            DALCommon.ReturnDbConn(conn);
        }
        #endregion
    }
}
