using System;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 区县:实体类
    /// </summary>
    [Serializable]
    [DataContract]
    public class Districts
    {
        #region Model
        /// <summary>
        /// 区县ID
        /// </summary>
        [DataMember(Order = 0)]
        public int? DistrictId { get; set; }
        /// <summary>
        /// 市ID
        /// </summary>
        [DataMember(Order = 1)]
        public int? CityId { get; set; }
        /// <summary>
        /// 市编码
        /// </summary>
        [DataMember(Order = 2)]
        public string CityCode { get; set; }
        /// <summary>
        /// 区县名称
        /// </summary>
        [DataMember(Order = 3)]
        public string DistrictName { get; set; }
        /// <summary>
        /// 区县编码
        /// </summary>
        [DataMember(Order = 4)]
        public string DistrictCode { get; set; }
        /// <summary>
        /// 采集数据时间
        /// </summary>
        [DataMember(Order = 5)]
        public DateTime? Creatime { get; set; }
        #endregion Model

        /// <summary>
        /// 构造函数
        /// </summary>
        public Districts()
        {}
    }
}
