/*
 * Holds one province row with an id, name, code and collection time, and both the binary and
 * data-contract serializers can write it. Properties are plain pass-throughs, and Clone copies all
 * four.
 */
using System;
using System.Data.SQLite;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 省:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    [DataContract]
    public class Provinces
    {
        #region Model

		/// <summary>
		/// Id and time are nullable, so an unset row can be told apart from id 0 or
		/// DateTime.MinValue. The full constructor always sets both.
		/// </summary>
		private int? _provinceId;
        private string _provinceName;
        private string _provinceCode;
        private DateTime? _creatime;

        /// <summary>
        /// 省ID
        /// </summary>
		[DataMember(Order = 0)]
        public int? ProvinceId
        {
            set { _provinceId = value; }
            get { return _provinceId; }
        }
        /// <summary>
        /// 省地区名称
        /// </summary>
		[DataMember(Order = 1)]
        public string ProvinceName
        {
            set { _provinceName = value; }
            get { return _provinceName; }
        }
        /// <summary>
        /// 省编码
        /// </summary>
		[DataMember(Order = 2)]
        public string ProvinceCode
        {
            set { _provinceCode = value; }
            get { return _provinceCode; }
        }
        /// <summary>
        /// 采集数据时间
        /// </summary>
		[DataMember(Order = 3)]
        public DateTime? Creatime
        {
            set { _creatime = value; }
            get { return _creatime; }
        }
        #endregion Model

        /// <summary>
        /// 获取完整的类属性字段（克隆副本）
        /// </summary>
        public Provinces Clone()
        {
            // DateTime? is a value type and the name and code are immutable strings, so the clone
            // shares nothing mutable with the source. Changing its Creatime leaves the original's
            // time unchanged.
            Provinces b = new Provinces();

            b.ProvinceId = this.ProvinceId;
            b.ProvinceName = this.ProvinceName;
            b.ProvinceCode = this.ProvinceCode;
            b.Creatime = this.Creatime;

            return b;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
		public Provinces()
		{}

        /// <summary>
        /// 构造函数
        /// </summary>
        public Provinces(int _ProvinceId,string _ProvinceName,string _ProvinceCode,DateTime _Creatime)
        {
            // The int and DateTime arguments become non-null nullable values.
            this.ProvinceId=_ProvinceId;
            this.ProvinceName=_ProvinceName;
            this.ProvinceCode=_ProvinceCode;
            this.Creatime=_Creatime;

        }
    }
}
