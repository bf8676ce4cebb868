/*
 * Describes one order line as twenty-five string properties covering order number, user, receiver,
 * address, logistics, goods, status, remark and order identifiers. Each property wraps a private
 * field and carries a DataMember order from 0 to 24, which fixes the member sequence for data
 * contract serialization. Clone copies every property into a new instance. The positional
 * constructor fills the same properties in the same order as the DataMember numbers. No value is
 * validated or converted, so counts, prices and times stay as text exactly as supplied.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace AddrbasedataModel
{
	/// <summary>
	/// 实体类 V_OrderInfo
	/// </summary>
	[Serializable]
	[DataContract]
	public class V_OrderInfo
	{		

		#region 实体数据

		/// <summary>
		/// The backing fields start null and are read and written in this class only through the
		/// properties of the same name.
		/// </summary>
		private string _order_sn ;

		private string _userName ;

		private string _receiver_name ;

		/// <summary>
		/// The receiver phone is plain text with no format check.
		/// </summary>
		private string _receiver_phone ;

		private string _country ;

		private string _province ;

		private string _city ;

		private string _town ;

		/// <summary>
		/// Country, province, city, town and address are five independent strings; nothing here
		/// combines them into one address line.
		/// </summary>
		private string _address ;

		private string _logistics_id ;

		private string _tracking_number ;

		private string _goods_id ;

		private string _goods_name ;

		/// <summary>
		/// Count and price are stored as strings, so "2" and "19.90" are kept verbatim, and any
		/// arithmetic needs parsing by the caller.
		/// </summary>
		private string _goods_count ;

		private string _goods_price ;

		private string _goods_spec ;

		/// <summary>
		/// The confirm time is also free text; no date format is enforced.
		/// </summary>
		private string _confirm_time ;

		private string _order_status ;

		private string _refund_status ;

		private string _remark ;

		/// <summary>
		/// TaobaoOrderNo and TaobaoID are separate strings, and nothing in this class links one to
		/// the other.
		/// </summary>
		private string _taobaoOrderNo ;

		private string _taobaoID ;

		private string _link ;

		private string _sellerId ;

		/// <summary>
		/// The last field is set from the twenty-fifth constructor argument and serialized at Order
		/// 24.
		/// </summary>
		private string _orderTM ;

		/// <summary>
		/// The XML data contract serializer writes members by ascending Order and expects them in
		/// that sequence when reading, so renumbering changes the serialized layout.
		/// </summary>
		[DataMember(Order=0)]
        public string Order_sn
		{
			get { return _order_sn;}
			set { _order_sn = value;}
		}

		/// <summary>
		/// 用户
		///</summary> 
		[DataMember(Order=1)]
        public string UserName
		{
			get { return _userName;}
			set { _userName = value;}
		}

		[DataMember(Order=2)]
        public string Receiver_name
		{
			get { return _receiver_name;}
			set { _receiver_name = value;}
		}

		[DataMember(Order=3)]
        public string Receiver_phone
		{
			get { return _receiver_phone;}
			set { _receiver_phone = value;}
		}

		[DataMember(Order=4)]
        public string Country
		{
			get { return _country;}
			set { _country = value;}
		}

		[DataMember(Order=5)]
        public string Province
		{
			get { return _province;}
			set { _province = value;}
		}

		[DataMember(Order=6)]
        public string City
		{
			get { return _city;}
			set { _city = value;}
		}

		[DataMember(Order=7)]
        public string Town
		{
			get { return _town;}
			set { _town = value;}
		}

		[DataMember(Order=8)]
        public string Address
		{
			get { return _address;}
			set { _address = value;}
		}

		[DataMember(Order=9)]
        public string Logistics_id
		{
			get { return _logistics_id;}
			set { _logistics_id = value;}
		}

		[DataMember(Order=10)]
        public string Tracking_number
		{
			get { return _tracking_number;}
			set { _tracking_number = value;}
		}

		[DataMember(Order=11)]
        public string Goods_id
		{
			get { return _goods_id;}
			set { _goods_id = value;}
		}

		[DataMember(Order=12)]
        public string Goods_name
		{
			get { return _goods_name;}
			set { _goods_name = value;}
		}

		[DataMember(Order=13)]
        public string Goods_count
		{
			get { return _goods_count;}
			set { _goods_count = value;}
		}

		[DataMember(Order=14)]
        public string Goods_price
		{
			get { return _goods_price;}
			set { _goods_price = value;}
		}

		[DataMember(Order=15)]
        public string Goods_spec
		{
			get { return _goods_spec;}
			set { _goods_spec = value;}
		}

		[DataMember(Order=16)]
        public string Confirm_time
		{
			get { return _confirm_time;}
			set { _confirm_time = value;}
		}

		[DataMember(Order=17)]
        public string Order_status
		{
			get { return _order_status;}
			set { _order_status = value;}
		}

		[DataMember(Order=18)]
        public string Refund_status
		{
			get { return _refund_status;}
			set { _refund_status = value;}
		}

		[DataMember(Order=19)]
        public string Remark
		{
			get { return _remark;}
			set { _remark = value;}
		}

		/// <summary>
		/// 淘宝订单号
		///</summary> 
		[DataMember(Order=20)]
        public string TaobaoOrderNo
		{
			get { return _taobaoOrderNo;}
			set { _taobaoOrderNo = value;}
		}

		[DataMember(Order=21)]
        public string TaobaoID
		{
			get { return _taobaoID;}
			set { _taobaoID = value;}
		}

		[DataMember(Order=22)]
        public string Link
		{
			get { return _link;}
			set { _link = value;}
		}

		/// <summary>
		/// 下单人ID
		///</summary> 
		[DataMember(Order=23)]
        public string SellerId
		{
			get { return _sellerId;}
			set { _sellerId = value;}
		}

		/// <summary>
		/// 下单的平台，淘宝，天猫
		///</summary> 
		[DataMember(Order=24)]
        public string OrderTM
		{
			get { return _orderTM;}
			set { _orderTM = value;}
		}
		
		#endregion
		
		/// <summary>
		/// 克隆实体
		/// </summary>
		/// <returns></returns>
		public V_OrderInfo Clone() 
		{
			// Every property is copied by assignment, and strings are immutable, so a later change
			// to the source cannot alter the clone. A property added to the class must also be
			// added here, or the clone leaves it null.
			V_OrderInfo clone = new V_OrderInfo();  
				 						 
			 clone.Order_sn = this.Order_sn;  						
			 clone.UserName = this.UserName;  						
			 clone.Receiver_name = this.Receiver_name;  						
			 clone.Receiver_phone = this.Receiver_phone;  						
			 clone.Country = this.Country;  						
			 clone.Province = this.Province;  						
			 clone.City = this.City;  						
			 clone.Town = this.Town;  						
			 clone.Address = this.Address;  						
			 clone.Logistics_id = this.Logistics_id;  						
			 clone.Tracking_number = this.Tracking_number;  						
			 clone.Goods_id = this.Goods_id;  						
			 clone.Goods_name = this.Goods_name;  						
			 clone.Goods_count = this.Goods_count;  						
			 clone.Goods_price = this.Goods_price;  						
			 clone.Goods_spec = this.Goods_spec;  						
			 clone.Confirm_time = this.Confirm_time;  						
			 clone.Order_status = this.Order_status;  						
			 clone.Refund_status = this.Refund_status;  						
			 clone.Remark = this.Remark;  						
			 clone.TaobaoOrderNo = this.TaobaoOrderNo;  						
			 clone.TaobaoID = this.TaobaoID;  						
			 clone.Link = this.Link;  						
			 clone.SellerId = this.SellerId;  						
			 clone.OrderTM = this.OrderTM;  			
			// The result is a separate object, so setting clone.City afterwards leaves the source
			// City unchanged.
			return clone;
		}

        /// <summary>
        /// 构造函数
        /// </summary>
        public V_OrderInfo(){
		
		}

        /// <summary>
        /// 构造函数
        /// </summary>
        public V_OrderInfo(
              string _Order_sn
            , string _UserName
            , string _Receiver_name
            , string _Receiver_phone
            , string _Country
            , string _Province
            , string _City
            , string _Town
            , string _Address
            , string _Logistics_id
            , string _Tracking_number
            , string _Goods_id
            , string _Goods_name
            , string _Goods_count
            , string _Goods_price
            , string _Goods_spec
            , string _Confirm_time
            , string _Order_status
            , string _Refund_status
            , string _Remark
            , string _TaobaoOrderNo
            , string _TaobaoID
            , string _Link
            , string _SellerId
            , string _OrderTM
            ){
		
			// All twenty-five parameters are strings, so two swapped arguments at a call site
			// still compile. The order follows DataMember Order 0 to 24; for example, the ninth
			// argument sets Address.
			this.Order_sn = _Order_sn;
			this.UserName = _UserName;
			this.Receiver_name = _Receiver_name;
			this.Receiver_phone = _Receiver_phone;
			this.Country = _Country;
			this.Province = _Province;
			this.City = _City;
			this.Town = _Town;
			this.Address = _Address;
			this.Logistics_id = _Logistics_id;
			this.Tracking_number = _Tracking_number;
			this.Goods_id = _Goods_id;
			this.Goods_name = _Goods_name;
			this.Goods_count = _Goods_count;
			this.Goods_price = _Goods_price;
			this.Goods_spec = _Goods_spec;
			this.Confirm_time = _Confirm_time;
			this.Order_status = _Order_status;
			this.Refund_status = _Refund_status;
			this.Remark = _Remark;
			this.TaobaoOrderNo = _TaobaoOrderNo;
			this.TaobaoID = _TaobaoID;
			this.Link = _Link;
			this.SellerId = _SellerId;
			// OrderTM is assigned last, matching its DataMember Order of 24.
			this.OrderTM = _OrderTM;
		}
	}
}
