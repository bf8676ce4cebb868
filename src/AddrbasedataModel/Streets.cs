/*
 * Holds one street row tied upward to its district, with name, code and collection time. It has
 * the same serializable, clonable shape as the province record. The six properties are plain
 * pass-throughs. Clone and the full constructor each set all six.
 */
using System;
using System.Data.SQLite;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 街道:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    [DataContract]
    public class Streets
    {
        #region Model

		/// <summary>
		/// StreetId and DistrictId are nullable, so a default-constructed street has neither and is
		/// not yet tied to any district.
		/// </summary>
		private int? _streetId;
        /// <summary>
        /// The district is referenced by both DistrictId and DistrictCode. Setting one never
        /// updates the other, so callers must keep the pair consistent.
        /// </summary>
        private int? _districtId;
        private string _districtCode;
        private string _streetName;
        private string _streetCode;
        private DateTime? _creatime;

		/// <summary>
		/// These two ids have no summary but still take Order 0 and 1. The codes, name and time
		/// follow from Order 2 to 5.
		/// </summary>
		[DataMember(Order = 0)]
        public int? StreetId
        {
            set { _streetId = value; }
            get { return _streetId; }
        }
		[DataMember(Order = 1)]
        public int? DistrictId
        {
            set { _districtId = value; }
            get { return _districtId; }
        }
        /// <summary>
        /// 区（县）编码
        /// </summary>
		[DataMember(Order = 2)]
        public string DistrictCode
        {
            set { _districtCode = value; }
            get { return _districtCode; }
        }
        /// <summary>
        /// 街道地区名称
        /// </summary>
		[DataMember(Order = 3)]
        public string StreetName
        {
            set { _streetName = value; }
            get { return _streetName; }
        }
        /// <summary>
        /// 街道编码
        /// </summary>
		[DataMember(Order = 4)]
        public string StreetCode
        {
            set { _streetCode = value; }
            get { return _streetCode; }
        }
        /// <summary>
        /// 采集数据时间
        /// </summary>
		[DataMember(Order = 5)]
        public DateTime? Creatime
        {
            set { _creatime = value; }
            get { return _creatime; }
        }
        #endregion Model

        /// <summary>
        /// 获取完整的类属性字段（克隆副本）
        /// </summary>
        public Streets Clone()
        {
            // Copies all six members. For example, a street with DistrictId 12 that is cloned and
            // then given DistrictId 13 on the copy leaves the original at 12.
            Streets b = new Streets();

            b.StreetId = this.StreetId;
            b.DistrictId = this.DistrictId;
            b.DistrictCode = this.DistrictCode;
            b.StreetName = this.StreetName;
            b.StreetCode = this.StreetCode;
            b.Creatime = this.Creatime;

            return b;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
		public Streets()
		{}

        /// <summary>
        /// 构造函数
        /// </summary>
        public Streets(int _StreetId,int _DistrictId,string _DistrictCode,string _StreetName,string _StreetCode,DateTime _Creatime)
        {
            // The int and DateTime arguments are widened to nullable, so both ids and the time are
            // non-null after this constructor.
            this.StreetId=_StreetId;
            this.DistrictId=_DistrictId;
            this.DistrictCode=_DistrictCode;
            this.StreetName=_StreetName;
            this.StreetCode=_StreetCode;
            this.Creatime=_Creatime;

        }
    }
}
