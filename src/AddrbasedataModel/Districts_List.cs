/*
 * Keeps a list of Districts and converts it between DataTable rows, XML and JSON text, and a
 * hidden Districts.mls file under the ModelSavePath folder. Rows enter through LoadFormDataTable.
 * Save stores the ToXmlString form, and Load restores it through LoadFromXml. Load returns an
 * empty list rather than null when the file is absent or unreadable. XmlSerializer writes only the
 * list items, so the Table reference does not survive a Save and Load round trip.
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
	/// 实体类列表 Districts_List
	/// </summary>
	[Serializable]
	public class Districts_List:List<Districts>
	{	/// <summary>
		/// 数据表
		///</summary>        
		private System.Data.DataTable _table ;
        /// <summary>
        /// LoadFormDataTable sets this to its input table; no other method in this class reads it.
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
			     var serializer = new System.Runtime.Serialization.Json.DataContractJsonSerializer(Type.GetType("AddrbasedataModel.Districts_List")); 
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
			 
			Type t = Type.GetType("AddrbasedataModel.Districts_List"); 
		    var xmlSerializer = new XmlSerializer(t); 
		    try 
		    { 
			  // Only InvalidOperationException, which XmlSerializer raises for serialization
			  // errors, is logged here before being rethrown to the caller.
			  xmlSerializer.Serialize(ms, this); 
			} 
			catch (InvalidOperationException ex) 
			{ 
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				throw;
			} 
			
		    // Serialize leaves the position after the last byte written, so the stream is rewound
		    // before it is read.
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
		public static Districts_List LoadFromXml(string xmlStr) 
		{ 
			try
			{
			using (StringReader srdr=new StringReader(xmlStr)) 
			{ 
			    Type t = Type.GetType("AddrbasedataModel.Districts_List"); 
			    var xmlSerializer = new XmlSerializer(t); 
			   return (Districts_List)xmlSerializer.Deserialize(srdr); 
			} 
			} catch (Exception ex) {
				TalleRa.AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
				// Every exception is logged and reported as null, including null input and XML
				// whose root does not match this type.
				return null;
			}
		} 

	  /// <summary>
	  /// 获取数据对象
	  /// </summary>
	  /// <param name="dt">数据表</param>
	  /// <returns>对象O</returns> 
	  public static Districts_List LoadFormDataTable(DataTable dt){
		Districts_List lstObj=new Districts_List();
		lstObj.Table =dt;
		if(dt!=null){
			foreach (DataRow dr in dt.Rows) {
		   var tmpObj=new Districts();
	            
		// Columns are looked up by name, so DistrictId, CityId, CityCode, DistrictName,
		// DistrictCode and Creatime must all exist. DBNull maps to null, and a stored "12" or 12
		// both become the int 12 through Convert.ToInt32.
		if(dr["DistrictId"]==DBNull.Value){
			tmpObj.DistrictId=null;
		}else{
			tmpObj.DistrictId=Convert.ToInt32(dr["DistrictId"]);
		}
		
		if(dr["CityId"]==DBNull.Value){
			tmpObj.CityId=null;
		}else{
			tmpObj.CityId=Convert.ToInt32(dr["CityId"]);
		}
		
		if(dr["CityCode"]==DBNull.Value){
			tmpObj.CityCode=null;
		}else{
			tmpObj.CityCode=Convert.ToString(dr["CityCode"]).Trim();
		}
		
		if(dr["DistrictName"]==DBNull.Value){
			tmpObj.DistrictName=null;
		}else{
			tmpObj.DistrictName=Convert.ToString(dr["DistrictName"]).Trim();
		}
		
		if(dr["DistrictCode"]==DBNull.Value){
			tmpObj.DistrictCode=null;
		}else{
			tmpObj.DistrictCode=Convert.ToString(dr["DistrictCode"]).Trim();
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

            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            // With ModelSavePath set to C:\data\, the file becomes C:\data\Districts.mls. The
            // value is used as is, so without a trailing separator the file name runs into the
            // folder name.
            string filePath = txtSavePath + "Districts.mls";

            // Overwriting a file that still has Hidden or ReadOnly set fails, which is why the
            // attributes are reset before writing.
            if (File.Exists(filePath))
            {
                // 清除文件属性
                File.SetAttributes(filePath, FileAttributes.Normal);
            }

            // If serialization fails, ToXmlString logs and throws before anything is written, so
            // the earlier file stays whole. The Hidden attribute set afterwards replaces all
            // other attributes, including read-only.
            File.WriteAllText(filePath, ToXmlString(), Encoding.UTF8);

            // 保存后设置隐藏属性
            File.SetAttributes(filePath, FileAttributes.Hidden);
        }

        public static Districts_List Load()
        {

            List<string> lstFile = new List<string>();

            string txtSavePath = ConfigurationManager.AppSettings["ModelSavePath"];
            string filePath = txtSavePath + "Districts.mls";
            lstFile.Add(filePath);
            try
            {
                foreach (string tmpFilePath in lstFile)
                {
                    // A missing file goes straight to the empty list. A file that fails to parse
                    // ends the same way, because LoadFromXml returns null, and the empty catch
                    // below swallows any other error.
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

            return new Districts_List();
        }
	}
}
