using System;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 市:实体类
    /// </summary>
    [Serializable]
    [DataContract]
    public class Citys
    {
        #region Model
        /// <summary>
        /// 市ID
        /// </summary>
        [DataMember(Order = 0)]
        public int? CityId { get; set; }
        /// <summary>
        /// 省ID
        /// </summary>
        [DataMember(Order = 1)]
        public int? ProvinceId { get; set; }
        /// <summary>
        /// 省编码
        /// </summary>
        [DataMember(Order = 2)]
        public string ProvinceCode { get; set; }
        /// <summary>
        /// 市名称
        /// </summary>
        [DataMember(Order = 3)]
        public string CityName { get; set; }
        /// <summary>
        /// 市编码
        /// </summary>
        [DataMember(Order = 4)]
        public string CityCode { get; set; }
        /// <summary>
        /// 采集数据时间
        /// </summary>
        [DataMember(Order = 5)]
        public DateTime? Creatime { get; set; }
        #endregion Model

        /// <summary>
        /// 构造函数
        /// </summary>
        public Citys()
        {}
    }
}
