/*
 * Defines five list types, one each for OrderInfoEx, OrderInfo, Provinces, Streets and
 * V_OrderInfo, and all five have the same set of members: build from a DataTable, write JSON or
 * XML text, parse XML text, and save to or load from a hidden .mls file in the folder named by the
 * ModelSavePath app setting. Data comes in through LoadFormDataTable, which copies each row into a
 * new model column by column and keeps the source table in Table, or through LoadFromXml and Load,
 * which run XmlSerializer over a string or the file. Save writes ToXmlString output, so the file
 * and LoadFromXml accept the same XML. On failure the paths differ: ToXmlString logs and rethrows,
 * LoadFromXml logs and returns null, Load returns an empty list without logging, and
 * LoadFormDataTable lets the exception propagate.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Configuration;
using System.Data;
using System.Runtime.Serialization.Json;
using System.Xml.Serialization;
using TalleRa;
using System.Linq;

namespace AddrbasedataModel
{
    /// <summary>
    /// List of OrderInfoEx rows. XmlSerializer and DataContractJsonSerializer both treat a
    /// List&lt;T&gt; subclass as a collection and write only its items. Table is therefore never
    /// part of the XML or JSON, and a list rebuilt by LoadFromXml or Load has Table set to null.
    /// </summary>
    [System.Serializable()]
    public class OrderInfoEx_List : List<OrderInfoEx>
    {
        #region  系列化相关
        /// <summary>
        /// Backing field for Table. Only LoadFormDataTable assigns it. It is null until then, and
        /// it stays null for lists made by the constructor or by deserialization.
        /// </summary>
        private DataTable _table;
        public System.Data.DataTable Table
        {
            get
            {
                return _table;
            }

            set
            {
                _table = value;
            }
        }
        
        /// <summary>
        /// Produces a JSON array of the items. Because the list is a collection contract, Table is
        /// not written.
        /// </summary>
        public string ToJsonString()
        {
            //序列化  
            using (MemoryStream memStream = new MemoryStream())
            {
 
                // The serializer is built for the runtime type, so an instance of a derived class
                // is serialized with that class's contract.
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(this.GetType());
                serializer.WriteObject(memStream, this);
                // DataContractJsonSerializer writes UTF-8 bytes, so decoding them as UTF-8 gives
                // the JSON text. Calling ToArray copies the whole buffer regardless of the stream
                // position, so no rewind is needed here.
                return System.Text.Encoding.UTF8.GetString(memStream.ToArray());  
            } 

        }

        /// <summary>
        /// Returns the list as XML text. If Serialize throws InvalidOperationException, the error
        /// is logged and passed on, so no partial text is returned.
        /// </summary>
        public String ToXmlString()
        {
            // XmlSerializer writes UTF-8 into this stream and adds an XML declaration that names
            // utf-8 as the encoding. Because Save then writes the text with UTF8, the declaration
            // and the bytes in the file match.
            MemoryStream memStream = new MemoryStream();
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            try
            {
                xmlSerializer.Serialize(memStream, this);
            }
            catch (InvalidOperationException ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
            // After Serialize, the position is at the end of the stream. Without this rewind,
            // ReadToEnd would return an empty string.
            memStream.Position = 0;
            StreamReader reader = new StreamReader(memStream);
            return reader.ReadToEnd();
        }


        #endregion

        #region 数据加载

        /// <summary>
        /// Parses text as produced by ToXmlString or read from an .mls file. On any exception,
        /// including ArgumentNullException from StringReader when xmlStr is null and
        /// InvalidOperationException for malformed XML, the method logs and returns null. Callers
        /// must check for null, unlike Load, which returns an empty list.
        /// </summary>
        public static OrderInfoEx_List LoadFromXml(string xmlStr)
        {
            try
            {
                
                using (System.IO.StringReader xreader = new System.IO.StringReader(xmlStr))
                {
                    // The serializer is fixed to OrderInfoEx_List, so the root element must be the
                    // one ToXmlString writes for this exact type.
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(OrderInfoEx_List));
                    return (OrderInfoEx_List)xmlSerializer.Deserialize(xreader);
                }
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine +  ex.StackTrace);
                // A null result here means the input failed to parse. It never means the XML held
                // zero items, because empty valid XML gives an empty list.
                return null;
            }
        }

        /// <summary>
        /// Builds one OrderInfoEx per row, in dt.Rows order. A missing column makes the indexer
        /// throw ArgumentException, and nothing here catches it, so the caller gets no partial
        /// list. For example, a table without a "link" column fails on the first row.
        /// </summary>
        public static OrderInfoEx_List LoadFormDataTable(DataTable dt)
        {
            OrderInfoEx_List lst = new OrderInfoEx_List();
            // Stores a reference to dt, not a copy. Later edits to the table show through Table,
            // but the already-built models do not change.
            lst.Table = dt;
            // A null table gives an empty list with Table null. This is not an error.
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    OrderInfoEx model = new OrderInfoEx();
                     // Each column follows the same rule: DBNull becomes null, and any other value
                     // is turned into a string and trimmed. For example, " TB123 " becomes
                     // "TB123". A value made only of spaces becomes "", not null.
                     if (dr["order_sn"] == DBNull.Value)
                    { model.Order_sn = null; }
                     else
                     {  model.Order_sn = Convert.ToString(dr["order_sn"]).Trim();}
                     if (dr["taobaoOrderNo"] == DBNull.Value)
                    { model.TaobaoOrderNo = null; }
                     else
                     {  model.TaobaoOrderNo = Convert.ToString(dr["taobaoOrderNo"]).Trim();}
                     if (dr["taobaoID"] == DBNull.Value)
                    { model.TaobaoID = null; }
                     else
                     {  model.TaobaoID = Convert.ToString(dr["taobaoID"]).Trim();}
                     if (dr["link"] == DBNull.Value)
                    { model.Link = null; }
                     else
                     {  model.Link = Convert.ToString(dr["link"]).Trim();}
                     if (dr["sellerId"] == DBNull.Value)
                    { model.SellerId = null; }
                     else
                     {  model.SellerId = Convert.ToString(dr["sellerId"]).Trim();}
                     if (dr["orderTM"] == DBNull.Value)
                    { model.OrderTM = null; }
                     else
                     {  model.OrderTM = Convert.ToString(dr["orderTM"]).Trim();}
                     // Each model is added only after all six columns are read. An exception
                     // partway through a row leaves that row out and ends the whole call.
                     lst.Add(model);
                }
            }
            return lst;
        }



        #endregion

        #region Model文件化相关

        /// <summary>
        /// Overwrites the single OrderInfoEx.mls file with the current items. Table is not saved.
        /// </summary>
        public void Save()
        {
            // A null setting (missing key) turns into an empty string in the concatenation below,
            // so the file lands in the current directory.
            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];

            // No separator is inserted, so the setting must end with one. For example, "D:\data\"
            // gives "D:\data\OrderInfoEx.mls", while "D:\data" gives "D:\dataOrderInfoEx.mls".
            string fileName = modelSavePath +  "OrderInfoEx.mls";
            if (File.Exists(fileName))
            {
                // File.WriteAllText cannot overwrite a hidden file and throws
                // UnauthorizedAccessException, so the attribute from the last Save is cleared
                // first. Setting Normal also removes any read-only flag.
                File.SetAttributes(fileName, FileAttributes.Normal);

            }
            File.WriteAllText(fileName, ToXmlString(), Encoding.UTF8);
            // The file is written only after the list has serialized, so a failure leaves the
            // earlier file whole (though visible). It is hidden again after the write.
            File.SetAttributes(fileName, FileAttributes.Hidden);
        }

        /// <summary>
        /// Reads the list saved by Save. If the file is missing, unreadable or not valid XML for
        /// this type, an empty list comes back, so callers cannot tell "no data saved" apart from
        /// "saved data unusable".
        /// </summary>
        public static OrderInfoEx_List Load()
        {

            List<string> fileNameLst = new List<string>();


            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];
            // The candidate list holds just this one path, and the loop returns on the first file
            // that exists.
            fileNameLst.Add(modelSavePath + "OrderInfoEx.mls");

            try
            {
                foreach (string fileName in fileNameLst)
                {
                    if (File.Exists(fileName))
                    {
                        // Opening with FileMode.Open ignores the Hidden attribute set by Save, so
                        // the hidden file is read normally.
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(OrderInfoEx_List));
                            OrderInfoEx_List mlst = (OrderInfoEx_List)xs.Deserialize(fs);
                            fs.Close();
                            return mlst;
                        }
                    }
                }
            }
            catch
            { }

            // Reached when no file exists or any exception was swallowed above. Table is null in
            // every list this method returns.
            return new OrderInfoEx_List();
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor to create the list before it adds
        /// deserialized items.
        /// </summary>
        public OrderInfoEx_List()
        {

        }
        #endregion
    }

    /// <summary>
    /// List of OrderInfo rows, with the same members and rules as OrderInfoEx_List. Only the
    /// columns read by LoadFormDataTable and the file name differ.
    /// </summary>
    [System.Serializable()]
    public class OrderInfo_List : List<OrderInfo>
    {
        #region  系列化相关
        private DataTable _table;
        public System.Data.DataTable Table
        {
            get
            {
                return _table;
            }

            set
            {
                _table = value;
            }
        }
        
        /// <summary>
        /// Writes the items as a JSON array. Table is left out, as in the other lists.
        /// </summary>
        public string ToJsonString()
        {
            //序列化  
            using (MemoryStream memStream = new MemoryStream())
            {
 
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(this.GetType());
                serializer.WriteObject(memStream, this);
                return System.Text.Encoding.UTF8.GetString(memStream.ToArray());  
            } 

        }

        /// <summary>
        /// Serialize errors are logged and thrown on.
        /// </summary>
        public String ToXmlString()
        {
            MemoryStream memStream = new MemoryStream();
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            try
            {
                xmlSerializer.Serialize(memStream, this);
            }
            catch (InvalidOperationException ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
            // Rewinds so the reader starts at the first byte written. Otherwise the result would
            // be empty.
            memStream.Position = 0;
            StreamReader reader = new StreamReader(memStream);
            return reader.ReadToEnd();
        }


        #endregion

        #region 数据加载

        /// <summary>
        /// Returns null on any parse or argument failure after logging it, so a null here differs
        /// from an empty but valid list.
        /// </summary>
        public static OrderInfo_List LoadFromXml(string xmlStr)
        {
            try
            {
                
                using (System.IO.StringReader xreader = new System.IO.StringReader(xmlStr))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(OrderInfo_List));
                    return (OrderInfo_List)xmlSerializer.Deserialize(xreader);
                }
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine +  ex.StackTrace);
                // The exception is not rethrown. The log entry is the only trace of why parsing
                // failed.
                return null;
            }
        }

        /// <summary>
        /// Maps each row to an OrderInfo by the column names below, in dt.Rows order. Every column
        /// must exist in dt, even if all its values are DBNull, or the indexer throws
        /// ArgumentException out of this method.
        /// </summary>
        public static OrderInfo_List LoadFormDataTable(DataTable dt)
        {
            OrderInfo_List lst = new OrderInfo_List();
            lst.Table = dt;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    OrderInfo model = new OrderInfo();
                     if (dr["order_sn"] == DBNull.Value)
                    { model.Order_sn = null; }
                     else
                     {  model.Order_sn = Convert.ToString(dr["order_sn"]).Trim();}
                     if (dr["UserName"] == DBNull.Value)
                    { model.UserName = null; }
                     else
                     {  model.UserName = Convert.ToString(dr["UserName"]).Trim();}
                     if (dr["receiver_name"] == DBNull.Value)
                    { model.Receiver_name = null; }
                     else
                     {  model.Receiver_name = Convert.ToString(dr["receiver_name"]).Trim();}
                     if (dr["receiver_phone"] == DBNull.Value)
                    { model.Receiver_phone = null; }
                     else
                     {  model.Receiver_phone = Convert.ToString(dr["receiver_phone"]).Trim();}
                     if (dr["country"] == DBNull.Value)
                    { model.Country = null; }
                     else
                     {  model.Country = Convert.ToString(dr["country"]).Trim();}
                     if (dr["province"] == DBNull.Value)
                    { model.Province = null; }
                     else
                     {  model.Province = Convert.ToString(dr["province"]).Trim();}
                     if (dr["city"] == DBNull.Value)
                    { model.City = null; }
                     else
                     {  model.City = Convert.ToString(dr["city"]).Trim();}
                     if (dr["town"] == DBNull.Value)
                    { model.Town = null; }
                     else
                     {  model.Town = Convert.ToString(dr["town"]).Trim();}
                     if (dr["address"] == DBNull.Value)
                    { model.Address = null; }
                     else
                     {  model.Address = Convert.ToString(dr["address"]).Trim();}
                     if (dr["logistics_id"] == DBNull.Value)
                    { model.Logistics_id = null; }
                     else
                     {  model.Logistics_id = Convert.ToString(dr["logistics_id"]).Trim();}
                     if (dr["tracking_number"] == DBNull.Value)
                    { model.Tracking_number = null; }
                     else
                     {  model.Tracking_number = Convert.ToString(dr["tracking_number"]).Trim();}
                     if (dr["goods_id"] == DBNull.Value)
                    { model.Goods_id = null; }
                     else
                     {  model.Goods_id = Convert.ToString(dr["goods_id"]).Trim();}
                     if (dr["goods_name"] == DBNull.Value)
                    { model.Goods_name = null; }
                     else
                     {  model.Goods_name = Convert.ToString(dr["goods_name"]).Trim();}
                     // All fields here, counts and prices included, are stored as strings. A
                     // numeric column is formatted with the current culture, so a decimal 12.50
                     // becomes "12.50" or "12,50" depending on the machine.
                     if (dr["goods_count"] == DBNull.Value)
                    { model.Goods_count = null; }
                     else
                     {  model.Goods_count = Convert.ToString(dr["goods_count"]).Trim();}
                     // As with goods_count, the price text keeps the digits of the column value.
                     // For example, a decimal 8.00 stays "8.00", and only surrounding spaces are
                     // trimmed.
                     if (dr["goods_price"] == DBNull.Value)
                    { model.Goods_price = null; }
                     else
                     {  model.Goods_price = Convert.ToString(dr["goods_price"]).Trim();}
                     if (dr["goods_spec"] == DBNull.Value)
                    { model.Goods_spec = null; }
                     else
                     {  model.Goods_spec = Convert.ToString(dr["goods_spec"]).Trim();}
                     // If this column holds a DateTime, Convert.ToString formats it in the current
                     // culture. The same instant can therefore give different strings on different
                     // machines.
                     if (dr["confirm_time"] == DBNull.Value)
                    { model.Confirm_time = null; }
                     else
                     {  model.Confirm_time = Convert.ToString(dr["confirm_time"]).Trim();}
                     if (dr["order_status"] == DBNull.Value)
                    { model.Order_status = null; }
                     else
                     {  model.Order_status = Convert.ToString(dr["order_status"]).Trim();}
                     if (dr["remark"] == DBNull.Value)
                    { model.Remark = null; }
                     else
                     {  model.Remark = Convert.ToString(dr["remark"]).Trim();}
                     if (dr["refund_status"] == DBNull.Value)
                    { model.Refund_status = null; }
                     else
                     {  model.Refund_status = Convert.ToString(dr["refund_status"]).Trim();}
                     lst.Add(model);
                }
            }
            return lst;
        }



        #endregion

        #region Model文件化相关

        /// <summary>
        /// Same steps as the other Save methods: clear attributes, write UTF-8 XML, hide. The path
        /// is ModelSavePath + "OrderInfo.mls".
        /// </summary>
        public void Save()
        {
            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];

            string fileName = modelSavePath +  "OrderInfo.mls";
            // The existence check avoids a FileNotFoundException from SetAttributes on the first
            // save, when no file is there yet.
            if (File.Exists(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Normal);

            }
            File.WriteAllText(fileName, ToXmlString(), Encoding.UTF8);
            // The file is re-hidden only when the write completed.
            File.SetAttributes(fileName, FileAttributes.Hidden);
        }

        /// <summary>
        /// Reads OrderInfo.mls if it exists. The bare catch below turns every failure, including a
        /// file locked by another process, into an empty list with no log entry.
        /// </summary>
        public static OrderInfo_List Load()
        {

            List<string> fileNameLst = new List<string>();


            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];
            fileNameLst.Add(modelSavePath + "OrderInfo.mls");

            try
            {
                foreach (string fileName in fileNameLst)
                {
                    if (File.Exists(fileName))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(OrderInfo_List));
                            OrderInfo_List mlst = (OrderInfo_List)xs.Deserialize(fs);
                            fs.Close();
                            return mlst;
                        }
                    }
                }
            }
            catch
            { }

            // An empty list, not null, so callers of Load never need a null check.
            return new OrderInfo_List();
        }

        /// <summary>
        /// Public parameterless constructor, needed by XmlSerializer to create the list.
        /// </summary>
        public OrderInfo_List()
        {

        }
        #endregion
    }

    /// <summary>
    /// List of Provinces rows. Unlike the order lists, its loader converts an id column to int and
    /// a time column to DateTime, and these conversions can throw on bad data.
    /// </summary>
    [System.Serializable()]
    public class Provinces_List : List<Provinces>
    {
        #region  系列化相关
        private DataTable _table;
        public System.Data.DataTable Table
        {
            get
            {
                return _table;
            }

            set
            {
                _table = value;
            }
        }
        
        public string ToJsonString()
        {
            //序列化  
            using (MemoryStream memStream = new MemoryStream())
            {
 
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(this.GetType());
                serializer.WriteObject(memStream, this);
                return System.Text.Encoding.UTF8.GetString(memStream.ToArray());  
            } 

        }

        /// <summary>
        /// Errors are logged and thrown on.
        /// </summary>
        public String ToXmlString()
        {
            // The serializer is built for the runtime type, while LoadFromXml and Load read with
            // typeof(Provinces_List). Text from a derived instance may therefore not read back.
            MemoryStream memStream = new MemoryStream();
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            try
            {
                xmlSerializer.Serialize(memStream, this);
            }
            catch (InvalidOperationException ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
            memStream.Position = 0;
            StreamReader reader = new StreamReader(memStream);
            return reader.ReadToEnd();
        }


        #endregion

        #region 数据加载

        /// <summary>
        /// Parses XML into a Provinces_List. On any failure it logs and returns null.
        /// </summary>
        public static Provinces_List LoadFromXml(string xmlStr)
        {
            try
            {
                
                using (System.IO.StringReader xreader = new System.IO.StringReader(xmlStr))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(Provinces_List));
                    return (Provinces_List)xmlSerializer.Deserialize(xreader);
                }
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine +  ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Builds Provinces models in row order. The four columns below must all exist. A value
        /// that cannot be converted, such as "abc" in ProvinceId, throws FormatException out of
        /// this method, and no list is returned.
        /// </summary>
        public static Provinces_List LoadFormDataTable(DataTable dt)
        {
            Provinces_List lst = new Provinces_List();
            lst.Table = dt;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    Provinces model = new Provinces();
                     // Convert.ToInt32 accepts any numeric or numeric-string value. A long 5 gives
                     // 5, the string "12" gives 12, and a decimal 2.5 rounds to even and gives 2.
                     // A value above int.MaxValue throws OverflowException.
                     if (dr["ProvinceId"] == DBNull.Value)
                    { model.ProvinceId = null; }
                     else
                     {  model.ProvinceId = Convert.ToInt32(dr["ProvinceId"]);}
                     if (dr["ProvinceName"] == DBNull.Value)
                    { model.ProvinceName = null; }
                     else
                     {  model.ProvinceName = Convert.ToString(dr["ProvinceName"]).Trim();}
                     if (dr["ProvinceCode"] == DBNull.Value)
                    { model.ProvinceCode = null; }
                     else
                     {  model.ProvinceCode = Convert.ToString(dr["ProvinceCode"]).Trim();}
                     // A DateTime column passes through unchanged. A string column is parsed with
                     // the current culture, so "03/04/2020" can mean March or April depending on
                     // the machine.
                     if (dr["Creatime"] == DBNull.Value)
                    { model.Creatime = null; }
                     else
                     {  model.Creatime = Convert.ToDateTime(dr["Creatime"]);}
                     lst.Add(model);
                }
            }
            return lst;
        }



        #endregion

        #region Model文件化相关

        /// <summary>
        /// Writes the list to ModelSavePath + "Provinces.mls" and leaves the file hidden.
        /// </summary>
        public void Save()
        {
            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];

            string fileName = modelSavePath +  "Provinces.mls";
            if (File.Exists(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Normal);

            }
            // ToXmlString runs before WriteAllText opens the file, so a serialization error leaves
            // the existing file unchanged, though no longer hidden.
            File.WriteAllText(fileName, ToXmlString(), Encoding.UTF8);
            // SetAttributes replaces all attributes, so the file ends up with Hidden alone. Any
            // other flags are dropped.
            File.SetAttributes(fileName, FileAttributes.Hidden);
        }

        /// <summary>
        /// Returns the saved provinces, or an empty list when the file is absent or cannot be read
        /// as Provinces_List.
        /// </summary>
        public static Provinces_List Load()
        {

            List<string> fileNameLst = new List<string>();


            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];
            fileNameLst.Add(modelSavePath + "Provinces.mls");

            try
            {
                foreach (string fileName in fileNameLst)
                {
                    if (File.Exists(fileName))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(Provinces_List));
                            Provinces_List mlst = (Provinces_List)xs.Deserialize(fs);
                            fs.Close();
                            return mlst;
                        }
                    }
                }
            }
            catch
            { }

            // Table is never restored from the file and stays null here.
            return new Provinces_List();
        }

        public Provinces_List()
        {

        }
        #endregion
    }

    /// <summary>
    /// List of Streets rows. Its loader converts two id columns to int and one time column to
    /// DateTime. The remaining columns are kept as trimmed strings.
    /// </summary>
    [System.Serializable()]
    public class Streets_List : List<Streets>
    {
        #region  系列化相关
        private DataTable _table;
        public System.Data.DataTable Table
        {
            get
            {
                return _table;
            }

            set
            {
                _table = value;
            }
        }
        
        public string ToJsonString()
        {
            //序列化  
            using (MemoryStream memStream = new MemoryStream())
            {
 
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(this.GetType());
                serializer.WriteObject(memStream, this);
                return System.Text.Encoding.UTF8.GetString(memStream.ToArray());  
            } 

        }

        /// <summary>
        /// Errors are logged and thrown on.
        /// </summary>
        public String ToXmlString()
        {
            MemoryStream memStream = new MemoryStream();
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            try
            {
                xmlSerializer.Serialize(memStream, this);
            }
            catch (InvalidOperationException ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
            memStream.Position = 0;
            StreamReader reader = new StreamReader(memStream);
            return reader.ReadToEnd();
        }


        #endregion

        #region 数据加载

        /// <summary>
        /// Parses XML into a Streets_List. On any failure it logs and returns null, so the result
        /// must be checked before use.
        /// </summary>
        public static Streets_List LoadFromXml(string xmlStr)
        {
            try
            {
                
                using (System.IO.StringReader xreader = new System.IO.StringReader(xmlStr))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(Streets_List));
                    return (Streets_List)xmlSerializer.Deserialize(xreader);
                }
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine +  ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Builds a Streets model for each row. The six columns below must be present. A conversion
        /// failure in StreetId, DistrictId or Creatime throws and ends the call with no list.
        /// </summary>
        public static Streets_List LoadFormDataTable(DataTable dt)
        {
            Streets_List lst = new Streets_List();
            lst.Table = dt;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    Streets model = new Streets();
                     // Same int rules as ProvinceId. For example, a decimal 7.5 gives 8, because
                     // the value rounds to the nearest even number.
                     if (dr["StreetId"] == DBNull.Value)
                    { model.StreetId = null; }
                     else
                     {  model.StreetId = Convert.ToInt32(dr["StreetId"]);}
                     // DistrictId is converted to int, while DistrictCode just below stays a
                     // string, so codes keep any leading zeros from the source.
                     if (dr["DistrictId"] == DBNull.Value)
                    { model.DistrictId = null; }
                     else
                     {  model.DistrictId = Convert.ToInt32(dr["DistrictId"]);}
                     if (dr["DistrictCode"] == DBNull.Value)
                    { model.DistrictCode = null; }
                     else
                     {  model.DistrictCode = Convert.ToString(dr["DistrictCode"]).Trim();}
                     if (dr["StreetName"] == DBNull.Value)
                    { model.StreetName = null; }
                     else
                     {  model.StreetName = Convert.ToString(dr["StreetName"]).Trim();}
                     if (dr["StreetCode"] == DBNull.Value)
                    { model.StreetCode = null; }
                     else
                     {  model.StreetCode = Convert.ToString(dr["StreetCode"]).Trim();}
                     // DateTime values pass through unchanged. String values are parsed in the
                     // current culture and throw FormatException if they cannot be parsed.
                     if (dr["Creatime"] == DBNull.Value)
                    { model.Creatime = null; }
                     else
                     {  model.Creatime = Convert.ToDateTime(dr["Creatime"]);}
                     lst.Add(model);
                }
            }
            return lst;
        }



        #endregion

        #region Model文件化相关

        /// <summary>
        /// Overwrites ModelSavePath + "Streets.mls" with the current items and then hides it.
        /// </summary>
        public void Save()
        {
            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];

            string fileName = modelSavePath +  "Streets.mls";
            if (File.Exists(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Normal);

            }
            File.WriteAllText(fileName, ToXmlString(), Encoding.UTF8);
            File.SetAttributes(fileName, FileAttributes.Hidden);
        }

        /// <summary>
        /// Reads Streets.mls if present. A read or parse failure is swallowed, not logged.
        /// </summary>
        public static Streets_List Load()
        {

            List<string> fileNameLst = new List<string>();


            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];
            fileNameLst.Add(modelSavePath + "Streets.mls");

            try
            {
                foreach (string fileName in fileNameLst)
                {
                    if (File.Exists(fileName))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(Streets_List));
                            Streets_List mlst = (Streets_List)xs.Deserialize(fs);
                            fs.Close();
                            return mlst;
                        }
                    }
                }
            }
            catch
            { }

            // Fallback for a missing or unusable file: an empty list with Table null.
            return new Streets_List();
        }

        public Streets_List()
        {

        }
        #endregion
    }

    /// <summary>
    /// List of V_OrderInfo rows. Its loader reads every OrderInfo column plus the OrderInfoEx
    /// columns, with order_sn shared, so the source table must contain all of them.
    /// </summary>
    [System.Serializable()]
    public class V_OrderInfo_List : List<V_OrderInfo>
    {
        #region  系列化相关
        private DataTable _table;
        public System.Data.DataTable Table
        {
            get
            {
                return _table;
            }

            set
            {
                _table = value;
            }
        }
        
        public string ToJsonString()
        {
            //序列化  
            using (MemoryStream memStream = new MemoryStream())
            {
 
                DataContractJsonSerializer serializer = new DataContractJsonSerializer(this.GetType());
                serializer.WriteObject(memStream, this);
                return System.Text.Encoding.UTF8.GetString(memStream.ToArray());  
            } 

        }

        /// <summary>
        /// Errors are logged and thrown on.
        /// </summary>
        public String ToXmlString()
        {
            MemoryStream memStream = new MemoryStream();
            XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
            try
            {
                xmlSerializer.Serialize(memStream, this);
            }
            catch (InvalidOperationException ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine + ex.StackTrace);
                throw;
            }
            memStream.Position = 0;
            StreamReader reader = new StreamReader(memStream);
            return reader.ReadToEnd();
        }


        #endregion

        #region 数据加载

        /// <summary>
        /// Parses XML into a V_OrderInfo_List. On any failure it logs and returns null.
        /// </summary>
        public static V_OrderInfo_List LoadFromXml(string xmlStr)
        {
            try
            {
                
                using (System.IO.StringReader xreader = new System.IO.StringReader(xmlStr))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(typeof(V_OrderInfo_List));
                    return (V_OrderInfo_List)xmlSerializer.Deserialize(xreader);
                }
            }
            catch (Exception ex)
            {
                AppLog.AddErrLog(ex.Message + Environment.NewLine +  ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Maps each row to a V_OrderInfo model, with every field stored as a trimmed string or
        /// null. A single missing column among the twenty-five read below throws ArgumentException,
        /// and no list is returned.
        /// </summary>
        public static V_OrderInfo_List LoadFormDataTable(DataTable dt)
        {
            V_OrderInfo_List lst = new V_OrderInfo_List();
            lst.Table = dt;
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    V_OrderInfo model = new V_OrderInfo();
                     // Same DBNull-to-null and trim rule as the other order lists. For example, "
                     // 1001 " becomes "1001", and DBNull becomes null.
                     if (dr["order_sn"] == DBNull.Value)
                    { model.Order_sn = null; }
                     else
                     {  model.Order_sn = Convert.ToString(dr["order_sn"]).Trim();}
                     if (dr["UserName"] == DBNull.Value)
                    { model.UserName = null; }
                     else
                     {  model.UserName = Convert.ToString(dr["UserName"]).Trim();}
                     if (dr["receiver_name"] == DBNull.Value)
                    { model.Receiver_name = null; }
                     else
                     {  model.Receiver_name = Convert.ToString(dr["receiver_name"]).Trim();}
                     if (dr["receiver_phone"] == DBNull.Value)
                    { model.Receiver_phone = null; }
                     else
                     {  model.Receiver_phone = Convert.ToString(dr["receiver_phone"]).Trim();}
                     if (dr["country"] == DBNull.Value)
                    { model.Country = null; }
                     else
                     {  model.Country = Convert.ToString(dr["country"]).Trim();}
                     if (dr["province"] == DBNull.Value)
                    { model.Province = null; }
                     else
                     {  model.Province = Convert.ToString(dr["province"]).Trim();}
                     if (dr["city"] == DBNull.Value)
                    { model.City = null; }
                     else
                     {  model.City = Convert.ToString(dr["city"]).Trim();}
                     if (dr["town"] == DBNull.Value)
                    { model.Town = null; }
                     else
                     {  model.Town = Convert.ToString(dr["town"]).Trim();}
                     if (dr["address"] == DBNull.Value)
                    { model.Address = null; }
                     else
                     {  model.Address = Convert.ToString(dr["address"]).Trim();}
                     if (dr["logistics_id"] == DBNull.Value)
                    { model.Logistics_id = null; }
                     else
                     {  model.Logistics_id = Convert.ToString(dr["logistics_id"]).Trim();}
                     if (dr["tracking_number"] == DBNull.Value)
                    { model.Tracking_number = null; }
                     else
                     {  model.Tracking_number = Convert.ToString(dr["tracking_number"]).Trim();}
                     if (dr["goods_id"] == DBNull.Value)
                    { model.Goods_id = null; }
                     else
                     {  model.Goods_id = Convert.ToString(dr["goods_id"]).Trim();}
                     if (dr["goods_name"] == DBNull.Value)
                    { model.Goods_name = null; }
                     else
                     {  model.Goods_name = Convert.ToString(dr["goods_name"]).Trim();}
                     if (dr["goods_count"] == DBNull.Value)
                    { model.Goods_count = null; }
                     else
                     {  model.Goods_count = Convert.ToString(dr["goods_count"]).Trim();}
                     if (dr["goods_price"] == DBNull.Value)
                    { model.Goods_price = null; }
                     else
                     {  model.Goods_price = Convert.ToString(dr["goods_price"]).Trim();}
                     if (dr["goods_spec"] == DBNull.Value)
                    { model.Goods_spec = null; }
                     else
                     {  model.Goods_spec = Convert.ToString(dr["goods_spec"]).Trim();}
                     if (dr["confirm_time"] == DBNull.Value)
                    { model.Confirm_time = null; }
                     else
                     {  model.Confirm_time = Convert.ToString(dr["confirm_time"]).Trim();}
                     if (dr["order_status"] == DBNull.Value)
                    { model.Order_status = null; }
                     else
                     {  model.Order_status = Convert.ToString(dr["order_status"]).Trim();}
                     if (dr["refund_status"] == DBNull.Value)
                    { model.Refund_status = null; }
                     else
                     {  model.Refund_status = Convert.ToString(dr["refund_status"]).Trim();}
                     if (dr["remark"] == DBNull.Value)
                    { model.Remark = null; }
                     else
                     {  model.Remark = Convert.ToString(dr["remark"]).Trim();}
                     // From here on the columns match those OrderInfoEx_List reads. The values get
                     // the same string conversion, so the two lists give equal text for the same
                     // row.
                     if (dr["taobaoOrderNo"] == DBNull.Value)
                    { model.TaobaoOrderNo = null; }
                     else
                     {  model.TaobaoOrderNo = Convert.ToString(dr["taobaoOrderNo"]).Trim();}
                     if (dr["taobaoID"] == DBNull.Value)
                    { model.TaobaoID = null; }
                     else
                     {  model.TaobaoID = Convert.ToString(dr["taobaoID"]).Trim();}
                     if (dr["link"] == DBNull.Value)
                    { model.Link = null; }
                     else
                     {  model.Link = Convert.ToString(dr["link"]).Trim();}
                     if (dr["sellerId"] == DBNull.Value)
                    { model.SellerId = null; }
                     else
                     {  model.SellerId = Convert.ToString(dr["sellerId"]).Trim();}
                     if (dr["orderTM"] == DBNull.Value)
                    { model.OrderTM = null; }
                     else
                     {  model.OrderTM = Convert.ToString(dr["orderTM"]).Trim();}
                     lst.Add(model);
                }
            }
            return lst;
        }



        #endregion

        #region Model文件化相关

        /// <summary>
        /// Writes ModelSavePath + "V_OrderInfo.mls" in the same order as the other Save methods.
        /// Serialization happens first, then the write, then the Hidden flag.
        /// </summary>
        public void Save()
        {
            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];

            string fileName = modelSavePath +  "V_OrderInfo.mls";
            if (File.Exists(fileName))
            {
                File.SetAttributes(fileName, FileAttributes.Normal);

            }
            File.WriteAllText(fileName, ToXmlString(), Encoding.UTF8);
            File.SetAttributes(fileName, FileAttributes.Hidden);
        }

        /// <summary>
        /// Returns the saved V_OrderInfo list, or an empty list when the file is missing or
        /// unreadable. No exception reaches the caller.
        /// </summary>
        public static V_OrderInfo_List Load()
        {

            List<string> fileNameLst = new List<string>();


            string modelSavePath = System.Configuration.ConfigurationManager.AppSettings["ModelSavePath"];
            fileNameLst.Add(modelSavePath + "V_OrderInfo.mls");

            try
            {
                foreach (string fileName in fileNameLst)
                {
                    if (File.Exists(fileName))
                    {
                        using (FileStream fs = new FileStream(fileName, FileMode.Open))
                        {
                            XmlSerializer xs = new XmlSerializer(typeof(V_OrderInfo_List));
                            V_OrderInfo_List mlst = (V_OrderInfo_List)xs.Deserialize(fs);
                            fs.Close();
                            return mlst;
                        }
                    }
                }
            }
            catch
            { }

            // Reached when no saved file exists or loading failed. The two cases give the same
            // empty result.
            return new V_OrderInfo_List();
        }

        /// <summary>
        /// Public parameterless constructor, which XmlSerializer uses when it rebuilds the list in
        /// LoadFromXml and Load.
        /// </summary>
        public V_OrderInfo_List()
        {

        }
        #endregion
    }
}
