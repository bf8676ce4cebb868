/*
 * Carries GoodsInfo records between database rows, XML and JSON text, and a hidden GoodsInfo.mls
 * file under the folder named by the ModelSavePath setting. LoadFormDataTable converts each row
 * column by column, and ToXmlString supplies the text that Save writes. Load reverses Save through
 * LoadFromXml and gives an empty list whenever the file is absent or cannot be parsed. The Table
 * reference exists in memory only, because XML serialization of a collection writes just its
 * items.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Configuration;

namespace AddrbasedataModel
{
	/// <summary>
	/// 实体类列表 GoodsInfo_List
	/// </summary>
	[Serializable]
	public class GoodsInfo_List:List<GoodsInfo>
	{	/// <summary>
		/// 数据表
		///</summary>        
		private System.Data.DataTable _table ;
        public	System.Data.DataTable Table
        {
            get {return _table;}
            set { _table=value;}
        }

		/// <summary> 
		/// 生成Json字符串，使用的是DataContractJsonSerializer方法。 
		/// </summary> 
		/// <returns>Json字符串</returns> 
		public string ToJsonString() 
		{ 
		     using (var memStrm = new MemoryStream()) 
		     { 
			     var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(Type.GetType("AddrbasedataModel.GoodsInfo_List")); 
		         // WriteObject encodes as UTF-8, which is why the bytes are decoded with
		         // Encoding.UTF8.
		         serializer.WriteObject(memStrm, this); 
		
		         return Encoding.UTF8.GetString(memStrm.ToArray()); 
		     } 
		} 

		/// <summary> 
		/// 生成Xml字符串，使用的是XmlSerializer方法。 
		/// </summary> 
		/// <returns>Xml字符串</returns> 
		public string ToXmlString() 
		{ 
			string strResult="";
		    var ms = new MemoryStream(); 
			 
			Type t = Type.GetType("AddrbasedataModel.GoodsInfo_List"); 
		    var xmlSerializer = new XmlSerializer(t); 
		    try 
		    { 
			  // Exceptions other than InvalidOperationException pass up without being logged here.
			  xmlSerializer.Serialize(ms, this); 
			} 
			catch (InvalidOperationException ex) 
			{ 
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				throw;
			} 
			
		    // Without rewinding to the start, the reader would begin at the end of the written XML
		    // and return an empty string.
		    ms.Position = 0; 
		
			var strRead = new StreamReader(ms);
			strResult=strRead.ReadToEnd();
			
		  return strResult; 
		} 

		/// <summary> 
		/// 根据Xml字符串生成对象，使用的是XmlSerializer方法。 
		/// </summary> 
		/// <param name="xmlStr">Xml字符串</param> 
		/// <returns>对象O</returns> 
		public static GoodsInfo_List LoadFromXml(string xmlStr) 
		{ 
			try
			{
			using (StringReader srdr=new StringReader(xmlStr)) 
			{ 
			    Type t = Type.GetType("AddrbasedataModel.GoodsInfo_List"); 
			    var xmlSerializer = new XmlSerializer(t); 
			   return (GoodsInfo_List)xmlSerializer.Deserialize(srdr); 
			} 
			} catch (Exception ex) {
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				// Logging and returning null here turns malformed or null input into the
				// empty-list fallback in Load.
				return null;
			}
		} 

	  /// <summary>
	  /// 获取数据对象
	  /// </summary>
	  /// <param name="dt">数据表</param>
	  /// <returns>对象O</returns> 
	  public static GoodsInfo_List LoadFormDataTable(DataTable dt){
		GoodsInfo_List lstObj=new GoodsInfo_List();
		lstObj.Table =dt;
		if(dt!=null){
			foreach (DataRow dr in dt.Rows) {
		   var tmpObj=new GoodsInfo();
	            
		// A table missing any of the thirteen columns read below throws from the DataRow indexer;
		// each DBNull becomes null.
		if(dr["GoodId"]==DBNull.Value){
			tmpObj.GoodId=null;
		}else{
			tmpObj.GoodId=Convert.ToInt32(dr["GoodId"]);
		}
		
		if(dr["GoodNo"]==DBNull.Value){
			tmpObj.GoodNo=null;
		}else{
			tmpObj.GoodNo=Convert.ToString(dr["GoodNo"]).Trim();
		}
		
		if(dr["Title"]==DBNull.Value){
			tmpObj.Title=null;
		}else{
			tmpObj.Title=Convert.ToString(dr["Title"]).Trim();
		}
		
		if(dr["Category"]==DBNull.Value){
			tmpObj.Category=null;
		}else{
			tmpObj.Category=Convert.ToString(dr["Category"]).Trim();
		}
		
		if(dr["Desc"]==DBNull.Value){
			tmpObj.Desc=null;
		}else{
			tmpObj.Desc=Convert.ToString(dr["Desc"]).Trim();
		}
		
		if(dr["Price"]==DBNull.Value){
			tmpObj.Price=null;
		}else{
			// Convert.ToDecimal accepts numeric columns or parsable text, so 19.9 and "19.9" both
			// give 19.9m; unparsable text throws and stops the whole conversion.
			tmpObj.Price=Convert.ToDecimal(dr["Price"]);
		}
		
		if(dr["MainImages"]==DBNull.Value){
			tmpObj.MainImages=null;
		}else{
			tmpObj.MainImages=Convert.ToString(dr["MainImages"]).Trim();
		}
		
		if(dr["DetailsImages"]==DBNull.Value){
			tmpObj.DetailsImages=null;
		}else{
			tmpObj.DetailsImages=Convert.ToString(dr["DetailsImages"]).Trim();
		}
		
		if(dr["VideoPath"]==DBNull.Value){
			tmpObj.VideoPath=null;
		}else{
			tmpObj.VideoPath=Convert.ToString(dr["VideoPath"]).Trim();
		}
		
		if(dr["Colors"]==DBNull.Value){
			tmpObj.Colors=null;
		}else{
			tmpObj.Colors=Convert.ToString(dr["Colors"]).Trim();
		}
		
		if(dr["Sizes"]==DBNull.Value){
			tmpObj.Sizes=null;
		}else{
			tmpObj.Sizes=Convert.ToString(dr["Sizes"]).Trim();
		}
		
		if(dr["PublishState"]==DBNull.Value){
			tmpObj.PublishState=null;
		}else{
			// Convert.ToByte limits PublishState to 0 through 255, so a stored 256 throws an
			// OverflowException.
			tmpObj.PublishState=Convert.ToByte(dr["PublishState"]);
		}
		
		if(dr["URL"]==DBNull.Value){
			tmpObj.URL=null;
		}else{
			tmpObj.URL=Convert.ToString(dr["URL"]).Trim();
		}
			 lstObj.Add(tmpObj);
			 }
		}
        return lstObj;
	}
	
        public void Save(){

            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            string filePath = txtSavePath + "GoodsInfo.mls";

            if (File.Exists(filePath))
            {
                // 清除文件属性
                File.SetAttributes(filePath, FileAttributes.Normal);
            }

            File.WriteAllText(filePath, ToXmlString(), Encoding.UTF8);

            // 保存后设置隐藏属性
            File.SetAttributes(filePath, FileAttributes.Hidden);
        }

        public static GoodsInfo_List Load()
        {

            List<string> lstFile = new List<string>();

            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            // The setting is used as a prefix, so E:\cache\ yields E:\cache\GoodsInfo.mls, and an
            // absent setting leaves just GoodsInfo.mls in the current directory.
            string filePath = txtSavePath + "GoodsInfo.mls";
            lstFile.Add(filePath);
            try
            {
                foreach (string tmpFilePath in lstFile)
                {
                    if (File.Exists(tmpFilePath))
                    {
                        // Reading with UTF-8 matches the encoding that Save writes with.
                        var gloObj = LoadFromXml(File.ReadAllText(tmpFilePath, Encoding.UTF8));
                        if (gloObj != null)
                            return gloObj;
                    }
                }
            }
            catch
            {
            }

            return new GoodsInfo_List();
        }
	}
}
