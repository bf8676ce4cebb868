/*
 * Holds a list of Citys records and moves it between a DataTable, XML and JSON text, and a hidden
 * Citys.mls file in the folder named by the ModelSavePath setting. LoadFormDataTable builds the
 * list from query rows. Save writes the ToXmlString output to the file, and Load reads it back
 * through LoadFromXml. Load never returns null: a missing file, unreadable XML or any exception
 * gives an empty list. XmlSerializer writes only the items of a collection, so the Table reference
 * is not saved and a list from Load has Table null.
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
	/// 实体类列表 Citys_List
	/// </summary>
	[Serializable]
	public class Citys_List:List<Citys>
	{	/// <summary>
		/// 数据表
		///</summary>        
		private System.Data.DataTable _table ;
        /// <summary>
        /// LoadFormDataTable sets this to the table the list was built from, even when that table
        /// is null.
        /// </summary>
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
			     var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(Type.GetType("AddrbasedataModel.Citys_List")); 
		         // WriteObject emits UTF-8 bytes into memory, and GetString turns them back into a
		         // string with the same encoding.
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
			 
			Type t = Type.GetType("AddrbasedataModel.Citys_List"); 
		    var xmlSerializer = new XmlSerializer(t); 
		    try 
		    { 
			  xmlSerializer.Serialize(ms, this); 
			} 
			catch (InvalidOperationException ex) 
			{ 
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				throw;
			} 
			
		    // Serialize leaves the stream at its end; without this rewind, ReadToEnd would return
		    // an empty string.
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
		public static Citys_List LoadFromXml(string xmlStr) 
		{ 
			try
			{
			using (StringReader srdr=new StringReader(xmlStr)) 
			{ 
			    Type t = Type.GetType("AddrbasedataModel.Citys_List"); 
			    var xmlSerializer = new XmlSerializer(t); 
			   return (Citys_List)xmlSerializer.Deserialize(srdr); 
			} 
			} catch (Exception ex) {
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				// Any failure, including a null xmlStr or malformed XML, is logged and becomes
				// null; Load relies on that null to fall back to an empty list.
				return null;
			}
		} 

	  /// <summary>
	  /// 获取数据对象
	  /// </summary>
	  /// <param name="dt">数据表</param>
	  /// <returns>对象O</returns> 
	  public static Citys_List LoadFormDataTable(DataTable dt){
		Citys_List lstObj=new Citys_List();
		lstObj.Table =dt;
		if(dt!=null){
			foreach (DataRow dr in dt.Rows) {
		   var tmpObj=new Citys();
	            
		// Each column is read by name, so a table lacking any of these six columns throws from the
		// indexer. DBNull becomes null and text is trimmed, for example " 0571 " becomes "0571".
		if(dr["CityId"]==DBNull.Value){
			tmpObj.CityId=null;
		}else{
			tmpObj.CityId=Convert.ToInt32(dr["CityId"]);
		}
		
		if(dr["ProvinceId"]==DBNull.Value){
			tmpObj.ProvinceId=null;
		}else{
			tmpObj.ProvinceId=Convert.ToInt32(dr["ProvinceId"]);
		}
		
		if(dr["ProvinceCode"]==DBNull.Value){
			tmpObj.ProvinceCode=null;
		}else{
			tmpObj.ProvinceCode=Convert.ToString(dr["ProvinceCode"]).Trim();
		}
		
		if(dr["CityName"]==DBNull.Value){
			tmpObj.CityName=null;
		}else{
			tmpObj.CityName=Convert.ToString(dr["CityName"]).Trim();
		}
		
		if(dr["CityCode"]==DBNull.Value){
			tmpObj.CityCode=null;
		}else{
			tmpObj.CityCode=Convert.ToString(dr["CityCode"]).Trim();
		}
		
		if(dr["Creatime"]==DBNull.Value){
			tmpObj.Creatime=null;
		}else{
			tmpObj.Creatime=Convert.ToDateTime(dr["Creatime"]);
		}
			 lstObj.Add(tmpObj);
			 }
		}
        return lstObj;
	}
	
        public void Save(){

            // The setting is joined to the file name with no separator, so it needs a trailing
            // backslash: D:\models\ gives D:\models\Citys.mls. A missing setting gives just
            // Citys.mls, relative to the current directory.
            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            string filePath = txtSavePath + "Citys.mls";

            // Overwriting a hidden or read-only file fails, so the attributes left by the previous
            // Save are reset first.
            if (File.Exists(filePath))
            {
                // 清除文件属性
                File.SetAttributes(filePath, FileAttributes.Normal);
            }

            File.WriteAllText(filePath, ToXmlString(), Encoding.UTF8);

            // 保存后设置隐藏属性
            File.SetAttributes(filePath, FileAttributes.Hidden);
        }

        public static Citys_List Load()
        {

            List<string> lstFile = new List<string>();

            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            string filePath = txtSavePath + "Citys.mls";
            lstFile.Add(filePath);
            try
            {
                foreach (string tmpFilePath in lstFile)
                {
                    if (File.Exists(tmpFilePath))
                    {
                        var gloObj = LoadFromXml(File.ReadAllText(tmpFilePath, Encoding.UTF8));
                        if (gloObj != null)
                            return gloObj;
                    }
                }
            }
            catch
            {
            }

            return new Citys_List();
        }
	}
}
