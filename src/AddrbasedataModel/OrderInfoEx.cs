using System;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 订单扩展信息:实体类
    /// </summary>
    [Serializable]
    [DataContract]
    public class OrderInfoEx
    {
        #region Model
        /// <summary>
        /// 订单编号
        /// </summary>
        [DataMember(Order = 0)]
        public string Order_sn { get; set; }
        /// <summary>
        /// 淘宝订单号
        /// </summary>
        [DataMember(Order = 1)]
        public string TaobaoOrderNo { get; set; }
        /// <summary>
        /// 淘宝ID
        /// </summary>
        [DataMember(Order = 2)]
        public string TaobaoID { get; set; }
        /// <summary>
        /// 商品链接
        /// </summary>
        [DataMember(Order = 3)]
        public string Link { get; set; }
        /// <summary>
        /// 下单人ID
        /// </summary>
        [DataMember(Order = 4)]
        public string SellerId { get; set; }
        /// <summary>
        /// 下单的平台，淘宝，天猫
        /// </summary>
        [DataMember(Order = 5)]
        public string OrderTM { get; set; }
        #endregion Model

        /// <summary>
        /// 构造函数
        /// </summary>
        public OrderInfoEx()
        {}
    }
}
