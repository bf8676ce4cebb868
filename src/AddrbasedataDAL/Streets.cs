/*
 * Reads and writes rows of the Streets table, taking a pooled connection from DALCommon, running
 * one command through DbConnCls and returning the connection before mapping the DataTable to a
 * Streets_List. The overloads that take a caller's connection and transaction neither open nor
 * return it. Query overloads splice the caller's where, order-by and field text straight into the
 * SQL, while insert, update and delete by item bind typed parameters. Every write sets _isChange,
 * so SelectStatie_Streets reloads its cached copy of the whole table on its next call.
 */
using System;
using System.Text;
using System.Data;
using System.Data.Common;
using TalleRa;

namespace AddrbasedataDAL
{
    /// <summary>
    /// 街道信息表 数据访问类
    /// </summary>
    public class Streets
    {
        /// <summary>
        /// Starts true so the first SelectStatie_Streets call loads from the database. Each write
        /// sets it true again, and a reload clears it.
        /// </summary>
        private static bool _isChange=true;
        /// <summary>
        /// Holds the cached result of Select_Streets. The same list object goes to every caller
        /// until the next reload.
        /// </summary>
        private static AddrbasedataModel.Streets_List _staticData;
        /// <summary>
        /// Holds rows that Insert_Streets(item, true) failed to insert. It stays null until the
        /// first such failure.
        /// </summary>
        private static AddrbasedataModel.Streets_List _errorData;
        /// <summary>
        /// Gives private read-only access to _errorData and returns null while no failure has been
        /// recorded.
        /// </summary>
        private static AddrbasedataModel.Streets_List ErrorDataList
        {
            get { return Streets._errorData; }
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static AddrbasedataModel.Streets_List Select_Streets()
        {
            // The connection is taken before the query and returned right after it, and the list
            // is built from the DataTable only once the connection is back.
            DbConnection conn = DALCommon.getDbConn();
            string commandText = @"select * from [Streets]";
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }
		
		/// <summary>
        /// 返回列表
        /// </summary>
        public static AddrbasedataModel.Streets_List Select_Streets(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // where is inserted as raw SQL after the keyword, so it must be a complete, non-empty
            // condition such as DistrictId=5.
            string commandText = @"select * from [Streets] where " + where;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }

        public static AddrbasedataModel.Streets_List Select_Streets(string orderBy,bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            // isDesc only appends " desc" after the last part of orderBy, so with orderBy "A,B"
            // only B is sorted descending.
            string descStr = isDesc?" desc":"";
            string commandText = @"select * from [Streets] order by " + orderBy + descStr;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }

        public static AddrbasedataModel.Streets_List Select_Streets(string where, string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            string descStr = isDesc ? " desc" : "";
            // Splices where first and then order by, so both must be non-empty SQL fragments.
            string commandText = @"select * from [Streets]  where " + where + " order by " + orderBy + descStr;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }

        public static DataTable SelectDistinct_Streets(string fieldName)
        {
            DbConnection conn = DALCommon.getDbConn();
            // fieldName becomes the select list and may name one column or several. The raw
            // DataTable is returned rather than a Streets_List.
            string commandText = @"select Distinct " + fieldName + " from [Streets]";
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return resultTable;
        }

        public static AddrbasedataModel.Streets_List SelectStatie_Streets()
        {
            // Reloads the entire table on the first call or after any write made through this
            // class. Writes made by other code are not seen until one of those happens.
            if (_isChange || _staticData == null)
            {
                _staticData = Select_Streets();
                _isChange = false;
            }
            return _staticData;
        }
        public static AddrbasedataModel.Streets_List SelectPage_Streets(int pageNum, int pageSize)
        {
            // Turns the one-based pageNum into a zero-based index. An input of 1 or less gives 0,
            // an input of cnt or more gives cnt-1, the last page, and anything else has one
            // subtracted.
            int cnt = GetPageCount(pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= cnt)
            {
                pageNum = cnt - 1;
            }
            else
            {
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            // ROW_NUMBER numbers rows by StreetId, top keeps the first (index+1)*pageSize of them,
            // and the outer filter drops the earlier pages. Example: pageNum 3, pageSize 10 and
            // cnt 5 give index 2, top 30 and _rn_>=21, so rows 21 to 30. pageNum 9 with the same
            // cnt gives index 4 and rows 41 to 50.
            string commandText =
            @"select * from (select top " + (pageNum * pageSize + pageSize) + @" ROW_NUMBER() over (order by StreetId) _rn_, * from Streets)t where _rn_>=" + (pageNum * pageSize + 1);
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }
		
		        public static AddrbasedataModel.Streets_List SelectPage_Streets(int pageNum, int pageSize, string where)
        {
            // The page count uses the same where, so clamping to the last page matches the
            // filtered row count.
            int cnt = GetPageCount(where, pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= cnt)
            {
                pageNum = cnt - 1;
            }
            else
            {
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            // Uses the same window as the unfiltered overload, with where inside the inner select
            // so rows are numbered after filtering.
            string commandText =
            @"select * from (select top " + (pageNum * pageSize + pageSize) + @" ROW_NUMBER() over (order by StreetId) _rn_, * from Streets where " + where + @")t where _rn_>=" + (pageNum * pageSize + 1);
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }

        public static AddrbasedataModel.Streets_List SelectPage_Streets(int pageNum, int pageSize, string orderBy, bool isDesc)
        {
            // Clamps against the page count of the whole table, since this overload has no filter.
            int cnt = GetPageCount(pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= cnt)
            {
                pageNum = cnt - 1;
            }
            else
            {
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            string descStr = isDesc ? " desc" : "";
            // StreetId follows the caller's ordering as a tie-breaker, so rows with equal orderBy
            // values keep a fixed numbering and don't move between pages. descStr applies only to
            // orderBy, and StreetId stays ascending.
            string commandText =
            @"select * from (select top " + (pageNum * pageSize + pageSize) + @" ROW_NUMBER() over (order by " + orderBy + descStr + " ,StreetId) _rn_, * from Streets)t where _rn_>=" + (pageNum * pageSize + 1);
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }
		
		public static AddrbasedataModel.Streets_List SelectPage_Streets(int pageNum, int pageSize,string where, string orderBy, bool isDesc)
        {
            // Combines the filtered page count with filtered, ordered numbering. where sits in the
            // inner select, and orderBy plus StreetId drive ROW_NUMBER.
            int cnt = GetPageCount(where, pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= cnt)
            {
                pageNum = cnt - 1;
            }
            else
            {
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            string descStr = isDesc ? " desc" : "";
            string commandText =
            @"select * from (select top " + (pageNum * pageSize + pageSize) + @" ROW_NUMBER() over (order by " + orderBy + descStr + " ,StreetId) _rn_, * from Streets where " + where + @")t where _rn_>=" + (pageNum * pageSize + 1);
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }

        public static int GetCount()
        {
            DbConnection conn = DALCommon.getDbConn();
            const string commandText = @"select count(StreetId) from [Streets]";
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            // Returns -1 when the helper gives back no table. Otherwise it returns the first cell
            // of the single count row.
            return resultTable!=null?Convert.ToInt32(resultTable.Rows[0][0]):-1;
        }
		
		        public static int GetCount(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // Counts only rows matching where and uses the same -1 result when no table comes
            // back.
            string commandText = @"select count(StreetId) from [Streets] where " + where;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return resultTable!=null?Convert.ToInt32(resultTable.Rows[0][0]):-1;
        }

        public static int GetPageCount(int PageSize)
        {
            // A page size of 0 is treated as 1 and a negative size as its absolute value, so the
            // modulo and division below never divide by zero.
            PageSize = (PageSize == 0) ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            const string commandText = @"select count(StreetId) from [Streets]";
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            if (resultTable != null)
            {
                int recordSum = Convert.ToInt32(resultTable.Rows[0][0]);
                // Ceiling division: 25 rows at page size 10 gives 25%10=5, so 25/10+1 = 3 pages.
                // 20 rows gives exactly 2, and an empty table gives 0.
                return ((recordSum % PageSize) == 0) ? (recordSum / PageSize) : ((recordSum / PageSize) + 1);
            }
            else
            {
                // -1 signals that the count query returned no table.
                return -1;
            }
        }
		
		        public static int GetPageCount(string where, int PageSize)
        {
            // Applies the same normalisation and ceiling division as GetPageCount(int), but over
            // the rows matching where.
            PageSize = (PageSize == 0) ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            string commandText = @"select count(StreetId) from [Streets] where " + where;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            if (resultTable != null)
            {
                int recordSum = Convert.ToInt32(resultTable.Rows[0][0]);
                return ((recordSum % PageSize) == 0) ? (recordSum / PageSize) : ((recordSum / PageSize) + 1);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// 通过id返回街道信息表信息列表
        /// </summary>
        public static AddrbasedataModel.Streets_List Select_StreetsByID(AddrbasedataModel.Streets item)
        {
            // Looks up only item.StreetId, bound as an Int32 parameter. The result is a list,
            // empty when no row has that id.
            DBParams db_params = new DBParams();

            DbConnection conn = DALCommon.getDbConn();
            const string commandText = @"select * from [Streets] where [StreetId]=@StreetId";
            db_params.AddParam(DALCommon.ConnName, "@StreetId", DbType.Int32, item.StreetId);
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn, db_params);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }



        #region CUD操作
        
        
        /// <summary>
        /// 得到用于插入的SQL语句
        /// </summary>
        public static string GetInsert_StreetsSQL(AddrbasedataModel.Streets item)
        {
            // Builds a literal INSERT statement as text instead of binding parameters. StreetId is
            // left out of the column list.
            StringBuilder db_paramValues = new StringBuilder();
            string commandText = @"INSERT INTO [Streets]([DistrictId],[DistrictCode],[StreetName],[StreetCode],[Creatime]) values (";

            // DistrictId is nullable, and .Value throws InvalidOperationException when it has no
            // value.
            db_paramValues.AppendFormat("{0},", item.DistrictId.Value);

            // Text values are written inside single quotes after EscapeSql doubles any quote. A
            // null value formats as an empty string, so it is written as '' rather than NULL.
            db_paramValues.AppendFormat("'{0}',", EscapeSql(item.DistrictCode));

            db_paramValues.AppendFormat("'{0}',", EscapeSql(item.StreetName));

            db_paramValues.AppendFormat("'{0}',", EscapeSql(item.StreetCode));

            // Creatime is appended without a trailing comma, which ends the value list. Its text
            // comes from DALCommon.SqlDate.
            db_paramValues.Append(DALCommon.SqlDate(item.Creatime));

            commandText += db_paramValues.ToString() + ")";
            return commandText;
        }

        private static string EscapeSql(string value)
        {
            // Doubles each single quote, so it's becomes it''s inside a quoted SQL literal. Null
            // passes through unchanged.
            return value == null ? null : value.Replace("'", "''");
        }


        /// <summary>
        /// 插入街道信息表
        /// </summary>
        public static int Insert_Streets(AddrbasedataModel.Streets item)
        {
            // Binds parameters by name, with DbTypes matching the columns. StreetId is not in the
            // column list, so the inserted row's id is not taken from item.
            DBParams db_params = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            const string commandText = @"INSERT INTO [Streets]([DistrictId],[DistrictCode],[StreetName],[StreetCode],[Creatime]) values (@DistrictId,@DistrictCode,@StreetName,@StreetCode,@Creatime)";

            db_params.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);

            db_params.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);

            db_params.AddParam(DALCommon.ConnName, "@StreetName", DbType.String, item.StreetName);

            db_params.AddParam(DALCommon.ConnName, "@StreetCode", DbType.String, item.StreetCode);

            db_params.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);

            // result is whatever DbConnCls.Execute returns. _isChange is raised afterwards so the
            // next SelectStatie_Streets call reloads.
            int result = DbConnCls.Execute(commandText, conn, db_params);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }
		
		/// <summary>
        /// 插入街道信息表
        /// </summary>
        public static int Insert_Streets(DbConnection conn,DbTransaction tran,AddrbasedataModel.Streets item)
        {
            // Runs on the caller's connection inside tran and leaves the connection open. The
            // caller handles commit, rollback and returning the connection.
            DBParams db_params = new DBParams();
            const string commandText = @"INSERT INTO [Streets]([DistrictId],[DistrictCode],[StreetName],[StreetCode],[Creatime]) values (@DistrictId,@DistrictCode,@StreetName,@StreetCode,@Creatime)";
            db_params.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);
            db_params.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);
            db_params.AddParam(DALCommon.ConnName, "@StreetName", DbType.String, item.StreetName);
            db_params.AddParam(DALCommon.ConnName, "@StreetCode", DbType.String, item.StreetCode);
            db_params.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int result = DbConnCls.Execute(commandText, conn, db_params,tran);
            _isChange = true;
            return result;
        }

		/// <summary>
        /// 插入街道信息表,若插入错误，则保存记录
        /// </summary>
        public static int Insert_Streets(AddrbasedataModel.Streets item, bool isSave)
        {
            DBParams db_params = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            const string commandText = @"INSERT INTO [Streets]([DistrictId],[DistrictCode],[StreetName],[StreetCode],[Creatime]) values (@DistrictId,@DistrictCode,@StreetName,@StreetCode,@Creatime)";
            db_params.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);
            db_params.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);
            db_params.AddParam(DALCommon.ConnName, "@StreetName", DbType.String, item.StreetName);
            db_params.AddParam(DALCommon.ConnName, "@StreetCode", DbType.String, item.StreetCode);
            db_params.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);
            int result = DbConnCls.Execute(commandText, conn, db_params);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            // A result below 1 counts as a failure. Only then, and only when isSave is true, is
            // the item recorded.
            if ( result < 1 && isSave)
            {
                if (_errorData == null)
                {
                    // _errorData is created from Streets_List.Load on the first failure and reused
                    // afterwards, so failed items build up across calls before each Save.
                    _errorData = AddrbasedataModel.Streets_List.Load();
                }
                _errorData.Add(item);
                _errorData.Save();
            }
            return result;
        }

        /// <summary>
        /// 修改街道信息表
        /// </summary>
        public static int Update_Streets(AddrbasedataModel.Streets item)
        {
            DBParams db_params = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // Overwrites every data column of the row whose StreetId equals item.StreetId. An id
            // with no matching row updates nothing.
            const string commandText = @"update [Streets] set [DistrictId]=@DistrictId,[DistrictCode]=@DistrictCode,[StreetName]=@StreetName,[StreetCode]=@StreetCode,[Creatime]=@Creatime where [StreetId]=@StreetId";

            db_params.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);

            db_params.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);

            db_params.AddParam(DALCommon.ConnName, "@StreetName", DbType.String, item.StreetName);

            db_params.AddParam(DALCommon.ConnName, "@StreetCode", DbType.String, item.StreetCode);

            db_params.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);

            db_params.AddParam(DALCommon.ConnName, "@StreetId", DbType.Int32, item.StreetId);

            int result = DbConnCls.Execute(commandText, conn, db_params);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }

        /// <summary>
        /// 修改街道信息表
        /// </summary>
        public static int Update_Streets(DbConnection conn, DbTransaction tran, AddrbasedataModel.Streets item)
        {
            // Runs the same full-row update inside the caller's transaction. The connection is
            // neither taken from nor returned to the pool here.
            DBParams db_params = new DBParams();
            const string commandText = @"update [Streets] set [DistrictId]=@DistrictId,[DistrictCode]=@DistrictCode,[StreetName]=@StreetName,[StreetCode]=@StreetCode,[Creatime]=@Creatime where [StreetId]=@StreetId";

            db_params.AddParam(DALCommon.ConnName, "@DistrictId", DbType.Int32, item.DistrictId);

            db_params.AddParam(DALCommon.ConnName, "@DistrictCode", DbType.String, item.DistrictCode);

            db_params.AddParam(DALCommon.ConnName, "@StreetName", DbType.String, item.StreetName);

            db_params.AddParam(DALCommon.ConnName, "@StreetCode", DbType.String, item.StreetCode);

            db_params.AddParam(DALCommon.ConnName, "@Creatime", DbType.DateTime, item.Creatime);

            db_params.AddParam(DALCommon.ConnName, "@StreetId", DbType.Int32, item.StreetId);

            int result = DbConnCls.Execute(commandText, conn, db_params, tran);
            _isChange = true;
            return result;
        }
		
		
		        /// <summary>
        /// 修改街道信息表
        /// </summary>
        public static int Update_Streets(string updateStr,string where)
        {
            DBParams db_params = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            // updateStr and where are spliced in as raw SQL, for example updateStr StreetName='X'
            // and where StreetId=3. db_params stays empty.
            string commandText = @"update [Streets] set " + updateStr + " where " + where;
            int result = DbConnCls.Execute(commandText, conn, db_params);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }
        
         /// <summary>
        /// 修改街道信息表
        /// </summary>
        public static int Update_Streets(DbConnection conn, DbTransaction tran, string updateStr, string where)
        {
            DBParams db_params = new DBParams();
            // Runs the same raw update inside tran, leaving the caller's connection open.
            string commandText = @"update [Streets] set " + updateStr + " where " + where;
            int result = DbConnCls.Execute(commandText, conn, db_params, tran);
            _isChange = true;
            return result;
        }
		
        /// <summary>
        /// 插入或更新街道信息表
        /// </summary>
        public static int InsertOrUpdate_Streets(AddrbasedataModel.Streets item)
        {
            int result = 0;
            // Checks existence by StreetId with a separate query, then runs one of the two writes.
            // The check and the write use separate connections and no shared transaction.
            AddrbasedataModel.Streets_List itemList = Select_StreetsByID(item);
            if (itemList.Count > 0)
            {
                result = Update_Streets(item);
            }
            else
            {
                // The insert path does not write StreetId, so the new row's id need not equal
                // item.StreetId.
                result = Insert_Streets(item);
            }
            return result;
        }

        /// <summary>
        /// 删除街道信息表
        /// </summary>
        public static int Delete_Streets(AddrbasedataModel.Streets item)
        {
            DBParams db_params = new DBParams();
            DbConnection conn = DALCommon.getDbConn();
            const string commandText = @"DELETE FROM [Streets] where [StreetId]=@StreetId";

            // Only rows whose StreetId equals item.StreetId are deleted.
            db_params.AddParam(DALCommon.ConnName, "@StreetId", DbType.Int32, item.StreetId);

            int result = DbConnCls.Execute(commandText, conn, db_params);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }
		
		        public static int Delete_Streets(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // Deletes every row matching where. Since where is raw text, a condition such as 1=1
            // removes all rows.
            string commandText = @"DELETE FROM [Streets] where " + where;
            int result = DbConnCls.Execute(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            _isChange = true;
            return result;
        }        
        #endregion


        public static AddrbasedataModel.Streets_List SelectPage_Streets2(int pageNum, int pageSize, string where)
        {
            // Clamps pages the same way as SelectPage_Streets, but pages with LIMIT offset,count
            // instead of ROW_NUMBER and applies no order by.
            int cnt = GetPageCount(where, pageSize);
            if (pageNum <= 1)
            {
                pageNum = 0;
            }
            else if (pageNum >= cnt)
            {
                pageNum = cnt - 1;
            }
            else
            {
                pageNum--;
            }
            DbConnection conn = DALCommon.getDbConn();
            string commandText =
            @"select  * from Streets where " + where + " limit " + (pageNum * pageSize) + "," + pageSize;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.Streets_List.LoadFormDataTable(resultTable);
        }
    }
}
