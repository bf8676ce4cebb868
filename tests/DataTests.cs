/*
 * Integration tests for the address, goods, link and order data layer against a SQLite database,
 * run in the shared All collection and derived from TestBase. They exercise the DAL's insert,
 * select, update, delete and count helpers, and the raw TalleRa.DbConnCls transaction and query
 * calls. They also cover the connection pool, the BLL's queued insert, and the list types' JSON,
 * XML and file round trips. Several tests pin the error conventions: bad conditions give empty
 * lists or negative numbers, and the last SQL error text stays in LastSqlErrInfo.
 */
using System;
using System.Linq;
using M = AddrbasedataModel;
using DAL = AddrbasedataDAL;
using BLL = AddrbasedataBLL;
using Xunit;

namespace Tests
{
    [Collection("All")]
    public class DataTests : TestBase
    {
        [Fact]
        public void AddressTablesCrud()
        {
            // A fixed time with seconds lets the round trip check that Creatime keeps full
            // precision to the second.
            var now = new DateTime(2026, 1, 2, 3, 4, 5);
            Assert.Equal(1, DAL.Provinces.Insert_Provinces(new M.Provinces { ProvinceName = "浙江省", ProvinceCode = "33", Creatime = now }));
            // Single() also asserts that exactly one row has this code.
            var p = DAL.Provinces.Select_Provinces("ProvinceCode='33'").Single();
            Assert.NotNull(p.ProvinceId);
            // The city is linked through the id the database assigned to the province.
            Assert.Equal(1, DAL.Citys.Insert_Citys(new M.Citys { ProvinceId = p.ProvinceId, ProvinceCode = "33", CityName = "杭州市", CityCode = "3301", Creatime = now }));
            var c = DAL.Citys.Select_Citys("CityCode='3301'").Single();
            Assert.Equal(p.ProvinceId, c.ProvinceId);
            Assert.Equal(now, c.Creatime);
            Assert.Equal(1, DAL.Districts.Insert_Districts(new M.Districts { CityId = c.CityId, CityCode = "3301", DistrictName = "西湖区", DistrictCode = "330106", Creatime = now }));
            var d = DAL.Districts.Select_Districts("DistrictCode='330106'").Single();
            Assert.Equal(1, DAL.Streets.Insert_Streets(new M.Streets { DistrictId = d.DistrictId, DistrictCode = "330106", StreetName = "北山街道", StreetCode = "330106001", Creatime = now }));
            var s = DAL.Streets.Select_Streets("StreetCode='330106001'").Single();
            Assert.Equal(d.DistrictId, s.DistrictId);

            c.CityName = "杭州";
            // Update_Citys and Select_CitysByID find the row by the city id read back above.
            Assert.Equal(1, DAL.Citys.Update_Citys(c));
            Assert.Equal("杭州", DAL.Citys.Select_CitysByID(c).Single().CityName);
            Assert.Equal(1, DAL.Citys.GetCount("CityCode='3301'"));
            // Delete reports one row, and the street can no longer be found by its id.
            Assert.Equal(1, DAL.Streets.Delete_Streets(s));
            Assert.Empty(DAL.Streets.Select_StreetsByID(s));
        }

        [Fact]
        public void InsertSqlTextRuns()
        {
            var now = new DateTime(2026, 11, 3, 8, 30, 15);
            // a culture that writes dates day first and decimals with a comma
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // The SQL text is built while de-DE is the thread culture, where 3 November 2026
            // prints as 03.11.2026 and 1.5 as 1,5. The culture is restored before execution, so
            // the statements must not depend on the culture that built them.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            var conn = DAL.DALCommon.getDbConn();
            // O'Hare carries a single quote, and the last province has no Creatime, so a null date
            // must be written as NULL.
            var sqls = new[] {
                DAL.Provinces.GetInsert_ProvincesSQL(new M.Provinces { ProvinceName = "p", ProvinceCode = "sql0", Creatime = now }),
                DAL.Citys.GetInsert_CitysSQL(new M.Citys { ProvinceId = 9, ProvinceCode = "9", CityName = "O'Hare", CityCode = "sql1", Creatime = now }),
                DAL.Districts.GetInsert_DistrictsSQL(new M.Districts { CityId = 9, CityCode = "9", DistrictName = "d", DistrictCode = "sql2", Creatime = now }),
                DAL.Streets.GetInsert_StreetsSQL(new M.Streets { DistrictId = 9, DistrictCode = "9", StreetName = "s", StreetCode = "sql3", Creatime = now }),
                DAL.GoodsInfo.GetInsert_GoodsInfoSQL(new M.GoodsInfo { GoodId = 900, GoodNo = "n", Title = "t", Price = 1.5m, PublishState = 0, URL = "u" }),
                DAL.Provinces.GetInsert_ProvincesSQL(new M.Provinces { ProvinceName = "p", ProvinceCode = "sql4" }),
            };
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            // All six statements run in one transaction; on failure the assertion message shows
            // LastSqlErrInfo.
            bool ok = TalleRa.DbConnCls.ExecuteTrans(sqls, conn);
            DAL.DALCommon.ReturnDbConn(conn);
            Assert.True(ok, TalleRa.DbConnCls.LastSqlErrInfo);
            Assert.Equal(now, DAL.Provinces.Select_Provinces("ProvinceCode='sql0'").Single().Creatime);
            // The quote is doubled in the condition, as SQL string literals require.
            Assert.Equal(now, DAL.Citys.Select_Citys("CityName='O''Hare'").Single().Creatime);
            Assert.Equal(now, DAL.Districts.Select_Districts("DistrictCode='sql2'").Single().Creatime);
            Assert.Equal(now, DAL.Streets.Select_Streets("StreetCode='sql3'").Single().Creatime);
            Assert.Equal(1.5m, DAL.GoodsInfo.Select_GoodsInfo("GoodId=900").Single().Price);
            // A missing Creatime reads back as null, not as a default date.
            Assert.Null(DAL.Provinces.Select_Provinces("ProvinceCode='sql4'").Single().Creatime);
        }

        [Fact]
        public void TransactionRollsBackOnBadStatement()
        {
            var conn = DAL.DALCommon.getDbConn();
            // The second statement names a table that does not exist, so the whole transaction
            // fails.
            bool ok = TalleRa.DbConnCls.ExecuteTrans(new[] {
                "INSERT INTO [GoodLink]([GoodId],[link]) values ('rb','x')", "INSERT INTO [NoSuchTable] values (1)" }, conn);
            DAL.DALCommon.ReturnDbConn(conn);
            Assert.False(ok);
            Assert.Contains("NoSuchTable", TalleRa.DbConnCls.LastSqlErrInfo);
            // The first insert was rolled back, so no rb link remains.
            Assert.Equal(0, DAL.GoodLink.GetCount("GoodId='rb'"));
        }

        [Fact]
        public void GoodsAndLinks()
        {
            var g = new M.GoodsInfo { GoodId = 7, GoodNo = "A-7", Title = "连衣裙", Category = "女装", Desc = "d", Price = 59.9m, MainImages = "a.jpg", DetailsImages = "b.jpg", VideoPath = "", Colors = "红色", Sizes = "S,M", PublishState = 1, URL = "http://x" };
            Assert.Equal(1, DAL.GoodsInfo.Insert_GoodsInfo(g));
            g.Title = "长裙";
            // InsertOrUpdate on an existing GoodId returns 1 and replaces the title; the row is
            // still single.
            Assert.Equal(1, DAL.GoodsInfo.InsertOrUpdate_GoodsInfo(g));
            var back = DAL.GoodsInfo.Select_GoodsInfoByID(g).Single();
            Assert.Equal("长裙", back.Title);
            Assert.Equal(59.9m, back.Price);
            // PublishState reads back as a byte.
            Assert.Equal((byte)1, back.PublishState);

            Assert.Equal(1, DAL.GoodLink.Insert_GoodLink(new M.GoodLink { GoodId = "7", Link = "http://a" }));
            Assert.Equal("http://a", DAL.GoodLink.Select_GoodLink("GoodId='7'").Single().Link);
            Assert.Equal(1, DAL.GoodLink.Delete_GoodLink("GoodId='7'"));
            Assert.Equal(1, DAL.GoodsInfo.Delete_GoodsInfo(g));
            Assert.Equal(0, DAL.GoodsInfo.GetCount("GoodId=7"));
        }

        [Fact]
        public void OrdersJoinInView()
        {
            Assert.Equal(1, DAL.OrderInfo.Insert_OrderInfo(new M.OrderInfo { Order_sn = "S1", UserName = "u", Receiver_name = "张三", Goods_count = "2", Goods_price = "19.90", Refund_status = "0" }));
            Assert.Equal(1, DAL.OrderInfo.Insert_OrderInfo(new M.OrderInfo { Order_sn = "S2", UserName = "u" }));
            Assert.Equal(1, DAL.OrderInfoEx.Insert_OrderInfoEx(new M.OrderInfoEx { Order_sn = "S1", TaobaoOrderNo = "T1", TaobaoID = "tb", Link = "l", SellerId = "s", OrderTM = "淘宝" }));
            // The false flag sorts by order_sn ascending, so S1 comes first.
            var v = DAL.V_OrderInfo.Select_V_OrderInfo("order_sn in ('S1','S2')", "order_sn", false);
            Assert.Equal(2, v.Count);
            Assert.Equal("T1", v[0].TaobaoOrderNo);
            Assert.Equal("张三", v[0].Receiver_name);
            // S2 has no OrderInfoEx row, so the view leaves its Taobao fields null.
            Assert.Null(v[1].TaobaoOrderNo);
            Assert.Equal(2, DAL.V_OrderInfo.GetCount("order_sn in ('S1','S2')"));
            // Sorted descending (true), page 1 of size 1 is S2; sorted ascending, page 2 of size 1
            // is also S2.
            Assert.Equal("S2", DAL.V_OrderInfo.SelectPage_OrderInfo(1, 1, "order_sn in ('S1','S2')", "order_sn", true).Single().Order_sn);
            Assert.Equal("S2", DAL.V_OrderInfo.SelectPage_OrderInfo(2, 1, "order_sn in ('S1','S2')", "order_sn", false).Single().Order_sn);
            // After addRefund_status runs on a table that already has rows, inserts must still
            // work.
            DAL.OrderInfo.addRefund_status();
            Assert.Equal(1, DAL.OrderInfo.Insert_OrderInfo(new M.OrderInfo { Order_sn = "S3", UserName = "u" }));
            Assert.Equal(1, DAL.OrderInfoEx.Delete_OrderInfoEx("order_sn='S1'"));
            // All three orders go in one delete, so it reports 3.
            Assert.Equal(3, DAL.OrderInfo.Delete_OrderInfo("order_sn in ('S1','S2','S3')"));
        }

        [Fact]
        public void QueuedInsertThroughBll()
        {
            // BeginInsert hands rows to the queue started here, so the test polls for them rather
            // than waiting on a call.
            BLL.GoodLink.StartUp();
            BLL.GoodLink.BeginInsert(new M.GoodLink { GoodId = "q1", Link = "l1" });
            BLL.GoodLink.BeginInsert(new M.GoodLink { GoodId = "q1", Link = "l2" });
            // Polls up to 50 times at 100 ms, about five seconds, until both rows appear. Two
            // links with the same GoodId are both kept.
            for (int i = 0; i < 50 && DAL.GoodLink.GetCount("GoodId='q1'") < 2; i++) System.Threading.Thread.Sleep(100);
            BLL.GoodLink.AboutThread();
            Assert.Equal(2, DAL.GoodLink.GetCount("GoodId='q1'"));
        }

        [Fact]
        public void FailedInsertIsSavedAndKept()
        {
            // a failure saved by an earlier run
            new M.OrderInfoEx_List { new M.OrderInfoEx { Order_sn = "old" } }.Save();
            // The first dup insert succeeds. The second, with the true flag, fails and must be
            // appended to the saved failure list after old.
            DAL.OrderInfoEx.Insert_OrderInfoEx(new M.OrderInfoEx { Order_sn = "dup" });
            Assert.True(DAL.OrderInfoEx.Insert_OrderInfoEx(new M.OrderInfoEx { Order_sn = "dup", TaobaoID = "again" }, true) < 1);
            var saved = M.OrderInfoEx_List.Load();
            // The earlier saved failure is kept, and the new one follows it with its own fields.
            Assert.Equal(new[] { "old", "dup" }, saved.Select(o => o.Order_sn));
            Assert.Equal("again", saved[1].TaobaoID);
        }

        [Fact]
        public void ListJsonXmlAndFileRoundTrip()
        {
            var list = new M.Citys_List { new M.Citys { CityId = 1, CityName = "宁波", Creatime = new DateTime(2020, 5, 6) } };
            Assert.Contains("宁波", list.ToJsonString());
            // LoadFromXml reverses ToXmlString and keeps the date; text that is not XML gives null
            // instead of throwing.
            var back = M.Citys_List.LoadFromXml(list.ToXmlString());
            Assert.Equal("宁波", back.Single().CityName);
            Assert.Equal(new DateTime(2020, 5, 6), back[0].Creatime);
            list.Save();
            Assert.Equal(1, M.Citys_List.Load().Single().CityId);
            Assert.Null(M.Citys_List.LoadFromXml("not xml"));

            // a list the serializer can't write (a name cut through an emoji) leaves the saved file as it was
            string cut = "宁波\U0001F600".Substring(0, 3);
            // Substring(0, 3) keeps the two Chinese characters and only the emoji's high
            // surrogate, an invalid string that the serializer rejects.
            var bad = new M.Citys_List { new M.Citys { CityId = 2, CityName = cut } };
            // Save throws, and the earlier file still loads with CityId 1, so a failed write
            // leaves the saved list in place.
            Assert.ThrowsAny<InvalidOperationException>(() => bad.Save());
            Assert.Equal(1, M.Citys_List.Load().Single().CityId);
            new M.Provinces_List { new M.Provinces { ProvinceId = 1, ProvinceName = "浙江" } }.Save();
            // The same holds for the provinces list.
            Assert.ThrowsAny<InvalidOperationException>(() => new M.Provinces_List { new M.Provinces { ProvinceId = 2, ProvinceName = cut } }.Save());
            Assert.Equal("浙江", M.Provinces_List.Load().Single().ProvinceName);
        }

        [Fact]
        public void RepeatedColumnNamesAreNumbered()
        {
            var conn = DAL.DALCommon.getDbConn();
            string sql = "select 1 as id, 2 as id, 3 as id";
            var paged = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn, 0, 10);
            var withParams = TalleRa.DbConnCls.ExecuteQueryToDataTable(sql, conn, new TalleRa.DBParams(), 0, 10);
            DAL.DALCommon.ReturnDbConn(conn);
            foreach (var dt in new[] { paged, withParams })
            {
                // Repeated names get a counter from the second on: id, id(2), id(3), in both
                // overloads.
                Assert.Equal(new[] { "id", "id(2)", "id(3)" }, dt.Columns.Cast<System.Data.DataColumn>().Select(c => c.ColumnName));
                // SQLite returns these integers as long.
                Assert.Equal(new object[] { 1L, 2L, 3L }, dt.Rows[0].ItemArray);
            }
        }

        [Fact]
        public void PoolReusesReturnedConnections()
        {
            var a = DAL.DALCommon.getDbConn();
            // Both counts are taken while a is checked out.
            int total = DAL.DALCommon.GetCurrPoolSize(), free = DAL.DALCommon.GetCurrEnablePoolSize();
            DAL.DALCommon.ReturnDbConn(a);
            // Returning a adds one free connection.
            Assert.Equal(free + 1, DAL.DALCommon.GetCurrEnablePoolSize());
            // The next request reuses a without growing the pool.
            Assert.Same(a, DAL.DALCommon.getDbConn());
            Assert.Equal(total, DAL.DALCommon.GetCurrPoolSize());
            DAL.DALCommon.ReturnDbConn(new System.Data.SQLite.SQLiteConnection());
            // A connection the pool did not hand out does not raise the free count.
            Assert.Equal(free, DAL.DALCommon.GetCurrEnablePoolSize());
            // a goes back so the pool ends as the test found it.
            DAL.DALCommon.ReturnDbConn(a);
        }
        [Fact]
        public void BadConditionsGiveEmptyListsAndMinusOne()
        {
            // Failures are not thrown: a select gives an empty list, counts give -1, and
            // Delete_GoodLink gives -3.
            Assert.Empty(DAL.Citys.Select_Citys("NoSuchColumn=1"));
            Assert.Equal(-1, DAL.Citys.GetCount("NoSuchColumn=1"));
            Assert.Equal(-1, DAL.GoodsInfo.GetPageCount("NoSuchColumn=1", 10));
            Assert.Equal(-3, DAL.GoodLink.Delete_GoodLink("NoSuchColumn=1"));
            // The failing statement's message is left in LastSqlErrInfo.
            Assert.Contains("NoSuchColumn", TalleRa.DbConnCls.LastSqlErrInfo);
        }
    }
}
