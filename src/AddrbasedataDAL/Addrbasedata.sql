-- SQLite schema of the AddrBaseData database, as the DAL classes read and write it.
CREATE TABLE IF NOT EXISTS [Provinces]([ProvinceId] INTEGER PRIMARY KEY AUTOINCREMENT,[ProvinceName] nvarchar(50),[ProvinceCode] nvarchar(20),[Creatime] datetime);
CREATE TABLE IF NOT EXISTS [Citys]([CityId] INTEGER PRIMARY KEY AUTOINCREMENT,[ProvinceId] int,[ProvinceCode] nvarchar(20),[CityName] nvarchar(50),[CityCode] nvarchar(20),[Creatime] datetime);
CREATE TABLE IF NOT EXISTS [Districts]([DistrictId] INTEGER PRIMARY KEY AUTOINCREMENT,[CityId] int,[CityCode] nvarchar(20),[DistrictName] nvarchar(50),[DistrictCode] nvarchar(20),[Creatime] datetime);
CREATE TABLE IF NOT EXISTS [Streets]([StreetId] INTEGER PRIMARY KEY AUTOINCREMENT,[DistrictId] int,[DistrictCode] nvarchar(20),[StreetName] nvarchar(50),[StreetCode] nvarchar(20),[Creatime] datetime);
CREATE TABLE IF NOT EXISTS [GoodsInfo]([GoodId] int PRIMARY KEY,[GoodNo] nvarchar(50),[Title] nvarchar(200),[Category] nvarchar(200),[Desc] text,[Price] decimal(18,2),[MainImages] text,[DetailsImages] text,[VideoPath] nvarchar(500),[Colors] text,[Sizes] text,[PublishState] tinyint,[URL] nvarchar(500));
CREATE TABLE IF NOT EXISTS [GoodLink]([GoodId] nvarchar(50),[link] nvarchar(500));
CREATE TABLE IF NOT EXISTS [OrderInfo]([order_sn] nvarchar(50) PRIMARY KEY,[UserName] nvarchar(50),[receiver_name] nvarchar(50),[receiver_phone] nvarchar(50),[country] nvarchar(50),[province] nvarchar(50),[city] nvarchar(50),[town] nvarchar(50),[address] nvarchar(200),[logistics_id] nvarchar(50),[tracking_number] nvarchar(50),[goods_id] nvarchar(50),[goods_name] nvarchar(200),[goods_count] nvarchar(10),[goods_price] nvarchar(20),[goods_spec] nvarchar(200),[confirm_time] nvarchar(30),[order_status] nvarchar(10),[remark] nvarchar(500),[refund_status] nvarchar(10));
CREATE TABLE IF NOT EXISTS [OrderInfoEx]([order_sn] nvarchar(50) PRIMARY KEY,[taobaoOrderNo] nvarchar(50),[taobaoID] nvarchar(50),[link] nvarchar(500),[sellerId] nvarchar(50),[orderTM] nvarchar(20));
CREATE VIEW IF NOT EXISTS [V_OrderInfo]
AS
SELECT  OrderInfo.order_sn, OrderInfo.UserName, OrderInfo.receiver_name, OrderInfo.receiver_phone,
                   OrderInfo.country, OrderInfo.province, OrderInfo.city, OrderInfo.town, OrderInfo.address,
                   OrderInfo.logistics_id, OrderInfo.tracking_number, OrderInfo.goods_id, OrderInfo.goods_name,
                   OrderInfo.goods_count, OrderInfo.goods_price, OrderInfo.goods_spec, OrderInfo.confirm_time,
                   OrderInfo.order_status,refund_status, OrderInfo.remark, OrderInfoEx.taobaoOrderNo, OrderInfoEx.taobaoID,
                   OrderInfoEx.link, OrderInfoEx.sellerId, OrderInfoEx.orderTM
FROM      OrderInfo LEFT OUTER JOIN
                   OrderInfoEx ON OrderInfo.order_sn = OrderInfoEx.order_sn;
