/*
 * Maps GoodLink records, each a GoodId and a Link string, between a DataTable, XML and JSON
 * strings, and the hidden GoodLink.mls file in the ModelSavePath folder. Save writes the XML
 * produced by ToXmlString. Load parses it back with LoadFromXml and returns an empty list instead
 * of null on any failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Xml.Serialization;
using System.Configuration;

namespace AddrbasedataModel
{
	/// <summary>
	/// 实体类列表 GoodLink_List
	/// </summary>
	[Serializable]
	public class GoodLink_List:List<GoodLink>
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
			     var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(Type.GetType("AddrbasedataModel.GoodLink_List")); 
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
			 
			Type t = Type.GetType("AddrbasedataModel.GoodLink_List"); 
		    // The serializer is built for the list type itself, so the root element stands for the
		    // whole list and each GoodLink becomes a child element.
		    var xmlSerializer = new XmlSerializer(t); 
		    try 
		    { 
			  xmlSerializer.Serialize(ms, this); 
			} 
			catch (InvalidOperationException ex) 
			{ 
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				// Rethrowing after logging means callers such as Save still see the failure.
				throw;
			} 
			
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
		public static GoodLink_List LoadFromXml(string xmlStr) 
		{ 
			try
			{
			using (StringReader srdr=new StringReader(xmlStr)) 
			{ 
			    Type t = Type.GetType("AddrbasedataModel.GoodLink_List"); 
			    var xmlSerializer = new XmlSerializer(t); 
			   // A successful read always yields this type, because the serializer was created for
			   // it; any parse error goes to the catch and yields null.
			   return (GoodLink_List)xmlSerializer.Deserialize(srdr); 
			} 
			} catch (Exception ex) {
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				return null;
			}
		} 

	  /// <summary>
	  /// 获取数据对象
	  /// </summary>
	  /// <param name="dt">数据表</param>
	  /// <returns>对象O</returns> 
	  public static GoodLink_List LoadFormDataTable(DataTable dt){
		GoodLink_List lstObj=new GoodLink_List();
		lstObj.Table =dt;
		if(dt!=null){
			foreach (DataRow dr in dt.Rows) {
		   var tmpObj=new GoodLink();
	            
		if(dr["GoodId"]==DBNull.Value){
			tmpObj.GoodId=null;
		}else{
			// GoodId is kept as trimmed text rather than converted to a number, so " 1024 "
			// becomes "1024"; both columns map DBNull to null.
			tmpObj.GoodId=Convert.ToString(dr["GoodId"]).Trim();
		}
		
		if(dr["link"]==DBNull.Value){
			tmpObj.Link=null;
		}else{
			tmpObj.Link=Convert.ToString(dr["link"]).Trim();
		}
			 lstObj.Add(tmpObj);
			 }
		}
        // A null table gives an empty list whose Table is also null.
        return lstObj;
	}
	
        public void Save(){

            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            string filePath = txtSavePath + "GoodLink.mls";

            // The Hidden attribute from the last save would make the overwrite fail, so it is
            // cleared to Normal first.
            if (File.Exists(filePath))
            {
                // 清除文件属性
                File.SetAttributes(filePath, FileAttributes.Normal);
            }

            // WriteAllText replaces the whole file, so each Save stores exactly the current items.
            File.WriteAllText(filePath, ToXmlString(), Encoding.UTF8);

            // 保存后设置隐藏属性
            File.SetAttributes(filePath, FileAttributes.Hidden);
        }

        public static GoodLink_List Load()
        {

            List<string> lstFile = new List<string>();

            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            string filePath = txtSavePath + "GoodLink.mls";
            lstFile.Add(filePath);
            try
            {
                foreach (string tmpFilePath in lstFile)
                {
                    if (File.Exists(tmpFilePath))
                    {
                        var gloObj = LoadFromXml(File.ReadAllText(tmpFilePath, Encoding.UTF8));
                        // A null here means the file did not parse as this list; the loop then
                        // ends and the empty list below is returned.
                        if (gloObj != null)
                            return gloObj;
                    }
                }
            }
            catch
            {
            }

            // Callers get a list rather than null, so they can add items and call Save directly.
            return new GoodLink_List();
        }
	}
}
