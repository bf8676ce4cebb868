/*
 * Gives read-only access to the V_OrderInfo view: list queries with optional raw where and
 * order-by text, a distinct-values query, row and page counts, a cached full copy and one paged
 * query. Each method takes a pooled connection from DALCommon, runs one query through DbConnCls,
 * and returns the connection before mapping the DataTable to V_OrderInfo_List. No member here
 * writes, so the cache is filled on the first SelectStatie_V_OrderInfo call and kept from then on.
 */
using System;
using System.Data;
using System.Data.Common;
using TalleRa;

namespace AddrbasedataDAL
{
    /// <summary>
    /// V_OrderInfo 数据访问类
    /// </summary>
    public class V_OrderInfo
    {
        /// <summary>
        /// Starts true to force the first load. No member of this class sets it back to true.
        /// </summary>
        private static bool _isChange = true;
        private static AddrbasedataModel.V_OrderInfo_List _staticData;
        /// <summary>
        /// Created empty when the type is initialised. Within this class only ErrorDataList reads
        /// it.
        /// </summary>
        private static AddrbasedataModel.V_OrderInfo_List _errorData = new AddrbasedataModel.V_OrderInfo_List();
        private static AddrbasedataModel.V_OrderInfo_List ErrorDataList
        {
            get { return V_OrderInfo._errorData; }
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static AddrbasedataModel.V_OrderInfo_List Select_V_OrderInfo()
        {
            DbConnection conn = DALCommon.getDbConn();
            string commandText = @"select * from [V_OrderInfo]";
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.V_OrderInfo_List.LoadFormDataTable(resultTable);
        }

        /// <summary>
        /// 返回列表
        /// </summary>
        public static AddrbasedataModel.V_OrderInfo_List Select_V_OrderInfo(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            // where is spliced in as raw SQL and must be a complete condition.
            string commandText = @"select * from [V_OrderInfo] where " + where;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.V_OrderInfo_List.LoadFormDataTable(resultTable);
        }

        public static AddrbasedataModel.V_OrderInfo_List Select_V_OrderInfo(string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            // " desc" follows only the last part of orderBy, so earlier columns in a list keep
            // ascending order.
            string descStr = isDesc ? " desc" : "";
            string commandText = @"select * from [V_OrderInfo] order by " + orderBy + descStr;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.V_OrderInfo_List.LoadFormDataTable(resultTable);
        }

        public static AddrbasedataModel.V_OrderInfo_List Select_V_OrderInfo(string where, string orderBy, bool isDesc)
        {
            DbConnection conn = DALCommon.getDbConn();
            string descStr = isDesc ? " desc" : "";
            string commandText = @"select * from [V_OrderInfo]  where " + where + " order by " + orderBy + descStr;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.V_OrderInfo_List.LoadFormDataTable(resultTable);
        }

        public static DataTable SelectDistinct_V_OrderInfo(string fieldName)
        {
            DbConnection conn = DALCommon.getDbConn();
            // fieldName becomes the column list, and the raw DataTable is returned without
            // mapping.
            string commandText = @"select Distinct " + fieldName + " from [V_OrderInfo]";
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return resultTable;
        }

        public static AddrbasedataModel.V_OrderInfo_List SelectStatie_V_OrderInfo()
        {
            // After the first load the same list object is returned on every call, so later
            // changes to the view are not seen through this method.
            if (_isChange || _staticData == null)
            {
                _staticData = Select_V_OrderInfo();
                _isChange = false;
            }
            return _staticData;
        }
        public static int GetCount()
        {
            DbConnection conn = DALCommon.getDbConn();
            // count(*) counts every row of the view. -1 means the helper returned no table.
            const string commandText = @"select count(*) from [V_OrderInfo]";
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return resultTable != null ? Convert.ToInt32(resultTable.Rows[0][0]) : -1;
        }

        public static int GetCount(string where)
        {
            DbConnection conn = DALCommon.getDbConn();
            string commandText = @"select count(*) from [V_OrderInfo] where " + where;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return resultTable != null ? Convert.ToInt32(resultTable.Rows[0][0]) : -1;
        }

        public static int GetPageCount(int PageSize)
        {
            // Zero becomes 1 and a negative size its absolute value. 45 rows at size 20 gives
            // 45%20=5, so 45/20+1 = 3 pages.
            PageSize = (PageSize == 0) ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            const string commandText = @"select count(*) from [V_OrderInfo]";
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

        public static int GetPageCount(string where, int PageSize)
        {
            // Applies the same normalisation and ceiling division, but over rows matching where.
            PageSize = (PageSize == 0) ? 1 : Math.Abs(PageSize);
            DbConnection conn = DALCommon.getDbConn();
            string commandText = @"select count(*) from [V_OrderInfo] where " + where;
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

        public static AddrbasedataModel.V_OrderInfo_List SelectPage_OrderInfo(int pageNum, int pageSize, string where, string orderBy, bool isDesc)
        {
            // Clamps the one-based pageNum to a zero-based index. 1 or less gives 0, cnt or more
            // gives cnt-1, and anything else gives pageNum-1.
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
            @"select * From [V_OrderInfo] where " + where + " order by " + orderBy + descStr + " limit " + (pageNum * pageSize) + "," + pageSize;
            DataTable resultTable = DbConnCls.ExecuteQueryToDataTable(commandText, conn);
            DALCommon.ReturnDbConn(conn);
            return AddrbasedataModel.V_OrderInfo_List.LoadFormDataTable(resultTable);
        }
    }
}
