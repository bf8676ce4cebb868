/*
 * Carries one order row as twenty text properties serialized in a fixed order. The row runs from
 * the order number and receiver address through goods and logistics to order and after-sale
 * status. Every value, including count, price and confirm time, is a string, so this class does no
 * parsing and callers convert as needed. The parameterless constructor leaves all twenty null,
 * while the full constructor and Clone set all of them. Adding a column means a field, a property
 * with Order 20 or higher, and a line in each.
 */
using System;
using System.Data.SQLite;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 订单详情:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    [DataContract]
	public class OrderInfo
	{
		#region Model
		/// <summary>
		/// Nothing here enforces that the order number is unique or non-empty, so two instances can
		/// carry the same value.
		/// </summary>
		private string _order_sn;
		private string _userName;
		private string _receiver_name;
		private string _receiver_phone;
		/// <summary>
		/// The address is split from country down to the detailed line. Each part is stored on its
		/// own, and nothing checks that the town lies in the city or the city in the province.
		/// </summary>
		private string _country;
		private string _province;
		private string _city;
		private string _town;
		private string _address;
		/// <summary>
		/// The logistics code and tracking number stay null until set, so a default-built order has
		/// no shipping data.
		/// </summary>
		private string _logistics_id;
		private string _tracking_number;
		private string _goods_id;
		private string _goods_name;
		/// <summary>
		/// Count and price are text, so "2" and "2.0" are different values here and arithmetic
		/// needs an explicit parse. For example, parsing "19.90" as decimal and "2" as int and
		/// multiplying them gives 39.80.
		/// </summary>
		private string _goods_count;
		private string _goods_price;
		private string _goods_spec;
		/// <summary>
		/// Confirm time is text rather than DateTime, so its format is whatever the source
		/// supplied, and ordering by it is string ordering.
		/// </summary>
		private string _confirm_time;
		private string _order_status;
		private string _remark;
		private string _refund_status;
		/// <summary>
		/// 订单编号
		/// </summary>
		[DataMember(Order = 0)]		
		public string Order_sn
		{
			set{ _order_sn=value;}
			get{return _order_sn;}
		}
        /// <summary>
        /// 用户名
        /// </summary>
        [DataMember(Order = 1)]
        public string UserName
        {
            // Order 1 puts the user name between the order number and the receiver. Renumbering
            // any member changes the serialized layout.
            set { _userName = value; }
            get { return _userName; }
        }
        /// <summary>
        /// 收件人姓名
        /// </summary>
		[DataMember(Order = 2)]
		public string Receiver_name
		{
			set{ _receiver_name=value;}
			get{return _receiver_name;}
		}
		/// <summary>
		/// 收件人电话
		/// </summary>
		[DataMember(Order = 3)]		
		public string Receiver_phone
		{
			set{ _receiver_phone=value;}
			get{return _receiver_phone;}
		}
		/// <summary>
		/// 国家
		/// </summary>
		[DataMember(Order = 4)]		
		public string Country
		{
			set{ _country=value;}
			get{return _country;}
		}
		/// <summary>
		/// 省
		/// </summary>
		[DataMember(Order = 5)]		
		public string Province
		{
			set{ _province=value;}
			get{return _province;}
		}
		/// <summary>
		/// 市
		/// </summary>
		[DataMember(Order = 6)]		
		public string City
		{
			set{ _city=value;}
			get{return _city;}
		}
		/// <summary>
		/// 县、区
		/// </summary>
		[DataMember(Order = 7)]		
		public string Town
		{
			set{ _town=value;}
			get{return _town;}
		}
		/// <summary>
		/// 详细地址
		/// </summary>
		[DataMember(Order = 8)]		
		public string Address
		{
			set{ _address=value;}
			get{return _address;}
		}
		/// <summary>
		/// 物流公司编码
		/// </summary>
		[DataMember(Order = 9)]		
		public string Logistics_id
		{
			set{ _logistics_id=value;}
			get{return _logistics_id;}
		}
		/// <summary>
		/// 物流单号
		/// </summary>
		[DataMember(Order = 10)]		
		public string Tracking_number
		{
			set{ _tracking_number=value;}
			get{return _tracking_number;}
		}
		/// <summary>
		/// 商品ID
		/// </summary>
		[DataMember(Order = 11)]		
		public string Goods_id
		{
			set{ _goods_id=value;}
			get{return _goods_id;}
		}
		/// <summary>
		/// 商品名称
		/// </summary>
		[DataMember(Order = 12)]		
		public string Goods_name
		{
			set{ _goods_name=value;}
			get{return _goods_name;}
		}
		/// <summary>
		/// 商品数量
		/// </summary>
		[DataMember(Order = 13)]		
		public string Goods_count
		{
			set{ _goods_count=value;}
			get{return _goods_count;}
		}
		/// <summary>
		/// 商品价格
		/// </summary>
		[DataMember(Order = 14)]		
		public string Goods_price
		{
			set{ _goods_price=value;}
			get{return _goods_price;}
		}
		/// <summary>
		/// 商品规格
		/// </summary>
		[DataMember(Order = 15)]		
		public string Goods_spec
		{
			set{ _goods_spec=value;}
			get{return _goods_spec;}
		}
		/// <summary>
		/// 确认时间
		/// </summary>
		[DataMember(Order = 16)]		
		public string Confirm_time
		{
			set{ _confirm_time=value;}
			get{return _confirm_time;}
		}
		/// <summary>
		/// 订单状态
		/// </summary>
		[DataMember(Order = 17)]		
		public string Order_status
		{
			set{ _order_status=value;}
			get{return _order_status;}
		}
		/// <summary>
		/// 备注
		/// </summary>
		[DataMember(Order = 18)]		
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		/// <summary>
		/// 售后状态
		/// </summary>
		[DataMember(Order = 19)]		
		public string Refund_status
		{
			set{ _refund_status=value;}
			get{return _refund_status;}
		}
		#endregion Model

        /// <summary>
        /// 获取完整的类属性字段（克隆副本）
        /// </summary>
        public OrderInfo Clone()
        {
            // All twenty members are strings, and strings are immutable, so this member-wise copy
            // is fully independent. Reassigning Remark on the copy leaves the original's Remark
            // unchanged.
            OrderInfo b = new OrderInfo();

            b.Order_sn = this.Order_sn;
            b.UserName = this.UserName;
            b.Receiver_name = this.Receiver_name;
            b.Receiver_phone = this.Receiver_phone;
            b.Country = this.Country;
            b.Province = this.Province;
            b.City = this.City;
            b.Town = this.Town;
            b.Address = this.Address;
            b.Logistics_id = this.Logistics_id;
            b.Tracking_number = this.Tracking_number;
            b.Goods_id = this.Goods_id;
            b.Goods_name = this.Goods_name;
            b.Goods_count = this.Goods_count;
            b.Goods_price = this.Goods_price;
            b.Goods_spec = this.Goods_spec;
            b.Confirm_time = this.Confirm_time;
            b.Order_status = this.Order_status;
            b.Remark = this.Remark;
            b.Refund_status = this.Refund_status;

            return b;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderInfo()
		{}

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderInfo(string _Order_sn, string _UserName,string _Receiver_name,string _Receiver_phone,string _Country,string _Province,string _City,string _Town,string _Address,string _Logistics_id,string _Tracking_number,string _Goods_id,string _Goods_name,string _Goods_count,string _Goods_price,string _Goods_spec,string _Confirm_time,string _Order_status,string _Remark,string _Refund_status)
        {
            // Arguments are stored exactly as passed, with nulls included. Nothing is trimmed or
            // validated, so an empty tracking number stays empty rather than becoming null.
            this.Order_sn=_Order_sn;
            this.UserName = _UserName;
            this.Receiver_name=_Receiver_name;
            this.Receiver_phone=_Receiver_phone;
            this.Country=_Country;
            this.Province=_Province;
            this.City=_City;
            this.Town=_Town;
            this.Address=_Address;
            this.Logistics_id=_Logistics_id;
            this.Tracking_number=_Tracking_number;
            this.Goods_id=_Goods_id;
            this.Goods_name=_Goods_name;
            this.Goods_count=_Goods_count;
            this.Goods_price=_Goods_price;
            this.Goods_spec=_Goods_spec;
            this.Confirm_time=_Confirm_time;
            this.Order_status=_Order_status;
            this.Remark=_Remark;
            this.Refund_status=_Refund_status;

        }
	}
}
