using System;
using System.Runtime.Serialization;

namespace AddrbasedataModel
{
    /// <summary>
    /// 商品链接:实体类
    /// </summary>
    [Serializable]
    [DataContract]
    public class GoodLink
    {
        #region Model
        /// <summary>
        /// 商品ID
        /// </summary>
        [DataMember(Order = 0)]
        public string GoodId { get; set; }
        /// <summary>
        /// 商品链接(列link)
        /// </summary>
        [DataMember(Order = 1)]
        public string Link { get; set; }
        #endregion Model

        /// <summary>
        /// 构造函数
        /// </summary>
        public GoodLink()
        {}
    }
}
