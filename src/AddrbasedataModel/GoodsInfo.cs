/*
 * Holds one goods record as a mutable data object that two serializers can write out. The binary
 * serializer reads the private fields, and the data-contract serializer reads the thirteen ordered
 * properties. Every property passes straight through to its backing field with no checks. Clone
 * and the full constructor each set all thirteen properties. A new column therefore needs a field,
 * a property with the next Order number, and a line in both.
 */
using System;
using System.Data.SQLite;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 货品表:实体类(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable]
    [DataContract]
    public class GoodsInfo
    {
        #region Model

		/// <summary>
		/// Id, price and publish state are nullable, so an instance made with the parameterless
		/// constructor leaves them null rather than zero. The full constructor always fills them.
		/// </summary>
		private int? _goodId;
        private string _goodNo;
        private string _title;
        private string _category;
        private string _desc;
        private decimal? _price;
        /// <summary>
        /// The image, color and size lists are each kept as one delimited string exactly as given.
        /// This class neither splits them nor checks the separators.
        /// </summary>
        private string _mainImages;
        private string _detailsImages;
        private string _videoPath;
        private string _colors;
        private string _sizes;
        /// <summary>
        /// Stored as a byte rather than a bool, so any value from 0 to 255 is accepted as is, not
        /// just the two listed states.
        /// </summary>
        private byte? _publishState;
        private string _uRL;

		/// <summary>
		/// Order values fix the element sequence in the data contract. Keep them unique and add new
		/// members after Order 12, so data written earlier still lines up.
		/// </summary>
		[DataMember(Order = 0)]
        public int? GoodId
        {
            set { _goodId = value; }
            get { return _goodId; }
        }
        /// <summary>
        /// SKU编号
        /// </summary>
		[DataMember(Order = 1)]
        public string GoodNo
        {
            set { _goodNo = value; }
            get { return _goodNo; }
        }
        /// <summary>
        /// 商品标题
        /// </summary>
		[DataMember(Order = 2)]
        public string Title
        {
            set { _title = value; }
            get { return _title; }
        }
        /// <summary>
        /// 品类
        /// </summary>
		[DataMember(Order = 3)]
        public string Category
        {
            set { _category = value; }
            get { return _category; }
        }
        /// <summary>
        /// 描述
        /// </summary>
		[DataMember(Order = 4)]
        public string Desc
        {
            set { _desc = value; }
            get { return _desc; }
        }
        /// <summary>
        /// 默认值:0.00
        /// </summary>
		[DataMember(Order = 5)]
        public decimal? Price
        {
            set { _price = value; }
            get { return _price; }
        }
        /// <summary>
        /// 多个图片地址用|分割
        /// </summary>
		[DataMember(Order = 6)]
        public string MainImages
        {
            set { _mainImages = value; }
            get { return _mainImages; }
        }
        /// <summary>
        /// 多个图片地址用|分割
        /// </summary>
		[DataMember(Order = 7)]
        public string DetailsImages
        {
            set { _detailsImages = value; }
            get { return _detailsImages; }
        }
        /// <summary>
        /// 视频地址
        /// </summary>
		[DataMember(Order = 8)]
        public string VideoPath
        {
            set { _videoPath = value; }
            get { return _videoPath; }
        }
        /// <summary>
        /// 颜色属性值用|分割
        /// </summary>
		[DataMember(Order = 9)]
        public string Colors
        {
            set { _colors = value; }
            get { return _colors; }
        }
        /// <summary>
        /// 大小属性值用|分割
        /// </summary>
		[DataMember(Order = 10)]
        public string Sizes
        {
            set { _sizes = value; }
            get { return _sizes; }
        }
        /// <summary>
        /// 发布状态 0：下架 1：在售  
        /// </summary>
		[DataMember(Order = 11)]
        public byte? PublishState
        {
            set { _publishState = value; }
            get { return _publishState; }
        }
        /// <summary>
        /// 拼多多商品地址
        /// </summary>
		[DataMember(Order = 12)]
        public string URL
        {
            set { _uRL = value; }
            get { return _uRL; }
        }
    #endregion Model

        /// <summary>
        /// 获取完整的类属性字段（克隆副本）
        /// </summary>
        public GoodsInfo Clone()
        {
            // This is a member-wise copy. Strings are immutable and the nullable numbers are
            // values, so changing a property on the copy never affects the original. For example,
            // clone a record with Price 9.90, set the copy's Price to 12.00, and the original
            // still reads 9.90.
            GoodsInfo b = new GoodsInfo();

            b.GoodId = this.GoodId;
            b.GoodNo = this.GoodNo;
            b.Title = this.Title;
            b.Category = this.Category;
            b.Desc = this.Desc;
            b.Price = this.Price;
            b.MainImages = this.MainImages;
            b.DetailsImages = this.DetailsImages;
            b.VideoPath = this.VideoPath;
            b.Colors = this.Colors;
            b.Sizes = this.Sizes;
            b.PublishState = this.PublishState;
            b.URL = this.URL;

            return b;
        }

        /// <summary>
        /// 构造函数
        /// </summary>
		public GoodsInfo()
		{}

        /// <summary>
        /// 构造函数
        /// </summary>
        public GoodsInfo(int _GoodId,string _GoodNo,string _Title,string _Category,string _Desc,decimal _Price,string _MainImages,string _DetailsImages,string _VideoPath,string _Colors,string _Sizes,byte _PublishState,string _URL)
        {
            // The int, decimal and byte arguments are widened to nullable here. So GoodId, Price
            // and PublishState always hold a value after this constructor: passing 0 for the price
            // stores 0, not null.
            this.GoodId=_GoodId;
            this.GoodNo=_GoodNo;
            this.Title=_Title;
            this.Category=_Category;
            this.Desc=_Desc;
            this.Price=_Price;
            this.MainImages=_MainImages;
            this.DetailsImages=_DetailsImages;
            this.VideoPath=_VideoPath;
            this.Colors=_Colors;
            this.Sizes=_Sizes;
            this.PublishState=_PublishState;
            this.URL=_URL;

        }
    }
}
