/*
 * Reads and writes rows of the Provinces table for the AddrbasedataModel.Provinces entity, turning
 * query results into a Provinces_List through LoadFormDataTable. Most methods borrow a connection
 * from DALCommon.getDbConn, run one statement through TalleRa.DbConnCls and hand the connection
 * back with ReturnDbConn. The overloads that take a connection and a transaction leave both to the
 * caller. Every write method sets the shared _isChange flag, so SelectStatie_Provinces reloads its
 * cached full list on its next call. The paging methods first count the matching rows with
 * GetPageCount, clamp the requested page to that range, then fetch one window of rows numbered by
 * ROW_NUMBER.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using TalleRa;
using AddrbasedataModel;

namespace AddrbasedataDAL
{
    public class Provinces
    {
        /// <summary>
        /// Starts true so the first SelectStatie_Provinces call goes to the database; each insert,
        /// update or delete sets it back to true to mark the cache stale.
        /// </summary>
        private static bool _isChange = true;
        /// <summary>
        /// Loaded lazily by the Insert_Provinces overload with isSave, and then kept for the life
        /// of the process.
        /// </summary>
        private static Provinces_List _errorData;
        /// <summary>
        /// Holds the full table as last read by SelectStatie_Provinces; it is shared by all callers
        /// because it is static.
        /// </summary>
        private static Provinces_List _staticData = null;
        private static Provinces_List ErrorDataList { get { return _errorData; } }

        public static Provinces_List Select_Provinces()
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select * from [Provinces]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }

        /// <summary>
        /// The where text is appended verbatim after the keyword "where", so callers pass only the
        /// condition, for example "ProvinceCode='01'".
        /// </summary>
        public static Provinces_List Select_Provinces(string where)
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select * from [Provinces] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }

        public static Provinces_List Select_Provinces(string orderBy, bool isDesc)
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            // The suffix lands after the whole orderBy text, so with orderBy "A,B" the SQL becomes
            // "order by A,B desc" and only B is descending.
            string DESC = isDesc ? " desc" : "";
            string sql = "select * from [Provinces] order by " + orderBy + DESC;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }

        public static Provinces_List Select_Provinces(string where, string orderBy, bool isDesc)
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string DESC = isDesc ? " desc" : "";
            string sql = "select * from [Provinces]  where " + where + " order by " + orderBy + DESC;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }
        /// <summary>
        /// 去重查询(如果要多个字段去重，fieldName格式为“字段1,字段2,字段3...”)
        /// </summary>
        /// <param name="fieldName">要去重的字段名</param>
        /// <returns></returns>
        public static DataTable SelectDistinct_Provinces(string fieldName)
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            // Several names such as "A,B" yield one row per distinct pair; the raw DataTable is
            // returned rather than a Provinces_List because those rows are not whole entities.
            string sql = "select Distinct " + fieldName + " from [Provinces]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return dt;
        }

        public static Provinces_List SelectStatie_Provinces()
        {
            // Reloads when a write has flagged a change or nothing is cached yet; otherwise it
            // returns the same list object as the previous call.
            if (_isChange || _staticData == null)
            {
                _staticData = Provinces.Select_Provinces();
                _isChange = false;
            }
            return _staticData;
        }

        public static Provinces_List SelectPage_Provinces(int pageNum, int pageSize)
        {

            // pageNum is 1-based on input and becomes a 0-based index: 1 or less gives 0, values
            // at or past pageCount give pageCount-1, and others drop by one. With 5 pages, pageNum
            // 3 becomes 2 and pageNum 9 becomes 4.
            int pageCount = GetPageCount(pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= pageCount)
                pageNum = pageCount - 1;
            else
                pageNum--;

            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            // For index 2 and pageSize 10, the inner query takes the top 30 rows ordered by
            // ProvinceId and the outer filter keeps _rn_ >= 21, giving rows 21 to 30.
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by ProvinceId) _rn_, * from Provinces)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }

        public static Provinces_List SelectPage_Provinces(int pageNum, int pageSize, string where)
        {

            // The count uses the same where text as the fetch, so the page is clamped against the
            // filtered row total, not the whole table.
            int pageCount = GetPageCount(where, pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= pageCount)
                pageNum = pageCount - 1;
            else
                pageNum--;

            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by ProvinceId) _rn_, * from Provinces where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }

        public static Provinces_List SelectPage_Provinces(int pageNum, int pageSize, string orderBy, bool isDesc)
        {

            int pageCount = GetPageCount(pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= pageCount)
                pageNum = pageCount - 1;
            else
                pageNum--;

            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string DESC = isDesc ? " desc" : "";
            // ProvinceId is added after the caller's ordering as a tiebreaker, so rows with equal
            // orderBy values still receive a fixed _rn_ and no row repeats or goes missing across
            // pages.
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + DESC + " ,ProvinceId) _rn_, * from Provinces)t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }

        public static Provinces_List SelectPage_Provinces(int pageNum, int pageSize, string where, string orderBy, bool isDesc)
        {

            int pageCount = GetPageCount(where, pageSize);
            if (pageNum <= 1)
                pageNum = 0;
            else if (pageNum >= pageCount)
                pageNum = pageCount - 1;
            else
                pageNum--;

            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string DESC = isDesc ? " desc" : "";
            // Combines the filter and the custom ordering; the window arithmetic is the same as in
            // the other paging overloads.
            string sql = "select * from (select top " + (pageNum * pageSize + pageSize).ToString() + " ROW_NUMBER() over (order by " + orderBy + DESC + " ,ProvinceId) _rn_, * from Provinces where " + where + ")t where _rn_>=" + (pageNum * pageSize + 1).ToString();
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }


        public static int GetCount()
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select count(ProvinceId) from [Provinces]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            // The single cell of the first row holds the count; -1 is returned when the query
            // gives back no table.
            if (dt != null)
                return Convert.ToInt32(dt.Rows[0][0]);
            else
                return -1;
        }

        public static int GetCount(string where)
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select count(ProvinceId) from [Provinces] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
                return Convert.ToInt32(dt.Rows[0][0]);
            else
                return -1;
        }



        public static int GetPageCount(int PageSize)
        {
            // Only affects the page arithmetic below: 0 becomes 1, and a negative size such as -10
            // becomes 10.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select count(ProvinceId) from [Provinces]";
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int count = Convert.ToInt32(dt.Rows[0][0]);
                // Rounds up to whole pages: 25 rows at size 10 gives 25/10 = 2, plus 1 for the
                // remainder of 5, so 3 pages; 20 rows give exactly 2.
                int ret = count % PageSize == 0 ? (count / PageSize) : (count / PageSize + 1);
                return ret;
            }
            else
                return -1;
        }

        public static int GetPageCount(string where, int PageSize)
        {
            // Same normalisation as the unfiltered overload, applied before counting the rows that
            // match where.
            PageSize = PageSize == 0 ? 1 : Math.Abs(PageSize);

            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select count(ProvinceId) from [Provinces] where " + where;
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn);
            DALCommon.ReturnDbConn(conn);
            if (dt != null)
            {
                int count = Convert.ToInt32(dt.Rows[0][0]);
                int ret = count % PageSize == 0 ? (count / PageSize) : (count / PageSize + 1);
                return ret;
            }
            else
                return -1;
        }

        public static Provinces_List Select_ProvincesByID(AddrbasedataModel.Provinces item)
        {
            DBParams pm = new DBParams();
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "select * from [Provinces] where [ProvinceId]=@ProvinceId";
            // Only ProvinceId is read from item; the returned list is empty when no row matches.
            pm.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            DataTable dt = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn, pm);
            DALCommon.ReturnDbConn(conn);
            return Provinces_List.LoadFormDataTable(dt);
        }

        public static string GetInsert_ProvincesSQL(AddrbasedataModel.Provinces item)
        {
            StringBuilder sb = new StringBuilder();
            string sql = "INSERT INTO [Provinces]([ProvinceName],[ProvinceCode],[Creatime]) values (";
            // Single quotes are doubled so the value stays inside its SQL string literal, and a
            // null name or code is written as an empty string.
            sb.AppendFormat("'{0}',", (item.ProvinceName ?? "").Replace("'", "''"));
            sb.AppendFormat("'{0}',", (item.ProvinceCode ?? "").Replace("'", "''"));
            // The date literal comes from DALCommon.SqlDate. The method only builds and returns
            // the statement text and never executes it, so it neither touches the database nor
            // marks the cache stale.
            sb.Append(DALCommon.SqlDate(item.Creatime));
            sql += sb.ToString() + ")";
            return sql;
        }

        public static int Insert_Provinces(AddrbasedataModel.Provinces item)
        {
            DBParams pm = new DBParams();
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            // ProvinceId is not in the column list, so any id already set on item is not written
            // by the insert.
            string sql = "INSERT INTO [Provinces]([ProvinceName],[ProvinceCode],[Creatime]) values (@ProvinceName,@ProvinceCode,@Creatime)";
            pm.AddParam(DALCommon.ConnName, "@ProvinceName", DbType.String, item.ProvinceName);
            pm.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            pm.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int ret = TalleRa.DbConnCls.Execute(sql, conn, pm);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }
        //这个地方需要重载,因为使用文字拼接的方式sql会变成：.....values(...,'2011-11-66:66:66')
        public static int Insert_Provinces(System.Data.Common.DbConnection conn,System.Data.Common.DbTransaction tran, AddrbasedataModel.Provinces item)
        {
            DBParams pm = new DBParams();
            string sql = "INSERT INTO [Provinces]([ProvinceName],[ProvinceCode],[Creatime]) values (@ProvinceName,@ProvinceCode,@Creatime)";
            pm.AddParam(DALCommon.ConnName, "@ProvinceName", DbType.String, item.ProvinceName);
            pm.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            pm.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            // Runs inside the caller's transaction and does not return the connection, so the
            // caller must commit or roll back and release conn; the cache is marked stale before
            // any commit happens.
            int ret = TalleRa.DbConnCls.Execute(sql, conn,pm,tran);
            _isChange = true;
            return ret;
        }

        public static int Insert_Provinces(AddrbasedataModel.Provinces item, bool isSave)
        {
            DBParams pm = new DBParams();
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "INSERT INTO [Provinces]([ProvinceName],[ProvinceCode],[Creatime]) values (@ProvinceName,@ProvinceCode,@Creatime)";
            pm.AddParam(DALCommon.ConnName, "@ProvinceName", DbType.String, item.ProvinceName);
            pm.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            pm.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int ret = TalleRa.DbConnCls.Execute(sql, conn, pm);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            // The single & evaluates both operands. When isSave is true and the insert reports
            // fewer than one affected row, the item is appended to the error list and that list is
            // saved.
            if (ret < 1 & isSave)
            {
                // The first failed insert loads the saved error list; later failures reuse the
                // same static instance.
                if (_errorData == null)
                    _errorData = Provinces_List.Load();
                _errorData.Add(item);
                _errorData.Save();
            }
            return ret;
        }

        public static int Update_Provinces(AddrbasedataModel.Provinces item)
        {
            DBParams pm = new DBParams();
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            // The row is matched by ProvinceId, and all three other columns are overwritten from
            // item; the result is 0 when no row has that id.
            string sql = "update [Provinces] set [ProvinceName]=@ProvinceName,[ProvinceCode]=@ProvinceCode,[Creatime]=@Creatime where [ProvinceId]=@ProvinceId";
            pm.AddParam(DALCommon.ConnName, "@ProvinceName", DbType.String, item.ProvinceName);
            pm.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            pm.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            pm.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            int ret = TalleRa.DbConnCls.Execute(sql, conn, pm);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }

        public static int Update_Provinces(System.Data.Common.DbConnection conn,System.Data.Common.DbTransaction tran, AddrbasedataModel.Provinces item)
        {
            DBParams pm = new DBParams();
            string sql = "update [Provinces] set [ProvinceName]=@ProvinceName,[ProvinceCode]=@ProvinceCode,[Creatime]=@Creatime where [ProvinceId]=@ProvinceId";
            pm.AddParam(DALCommon.ConnName, "@ProvinceName", DbType.String, item.ProvinceName);
            pm.AddParam(DALCommon.ConnName, "@ProvinceCode", DbType.String, item.ProvinceCode);
            pm.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            pm.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            // Like the transactional insert, this leaves commit, rollback and the connection to
            // the caller.
            int ret = TalleRa.DbConnCls.Execute(sql, conn, pm,tran);
            _isChange = true;
            return ret;
        }

        public static int Update_Provinces(string updateStr, string where)
        {
            DBParams pm = new DBParams();
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            // updateStr is the raw SET list, for example "[ProvinceName]='X'", and the parameter
            // list passed alongside it stays empty.
            string sql = "update [Provinces] set " + updateStr + " where " + where;
            int ret = TalleRa.DbConnCls.Execute(sql, conn, pm);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }

        public static int Update_Provinces(System.Data.Common.DbConnection conn, System.Data.Common.DbTransaction tran, string updateStr, string where)
        {
            DBParams pm = new DBParams();
            // Transactional form of the text-based update; conn and tran remain owned by the
            // caller.
            string sql = "update [Provinces] set " + updateStr + " where " + where;
            int ret = TalleRa.DbConnCls.Execute(sql, conn, pm, tran);
            _isChange = true;
            return ret;
        }

        public static int InsertOrUpdate_Provinces(AddrbasedataModel.Provinces item)
        {
            int ret = 0;
            // Chooses update when a row with item's ProvinceId exists and insert otherwise; the
            // lookup and the write each borrow their own connection as separate calls.
            Provinces_List list = Select_ProvincesByID(item);
            if (list.Count > 0)
                ret = Update_Provinces(item);
            else
                ret = Insert_Provinces(item);
            return ret;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="item">完整的实体对象</param>
        /// <returns>影响行数</returns>
        public static int Delete_Provinces(AddrbasedataModel.Provinces item)
        {
            DBParams pm = new DBParams();
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            string sql = "DELETE FROM [Provinces] where [ProvinceId]=@ProvinceId";
            // Only ProvinceId matters; the other properties of item are ignored.
            pm.AddParam(DALCommon.ConnName, "@ProvinceId", DbType.Int32, item.ProvinceId);
            int ret = TalleRa.DbConnCls.Execute(sql, conn, pm);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="where">Where语句</param>
        /// <returns>影响行数</returns>
        public static int Delete_Provinces( string where)
        {
            System.Data.Common.DbConnection conn = DALCommon.getDbConn();
            // The condition is required, since the keyword "where" is always emitted, and every
            // row that matches it is deleted.
            string sql = "DELETE FROM [Provinces] where " + where;
            int ret = TalleRa.DbConnCls.Execute(sql, conn);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return ret;
        }
    }
}
