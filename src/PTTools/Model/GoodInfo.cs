/*
 * Holds one collected item and turns it into the JSON body sent when it is published, using the
 * page-data object pdc to map the item's own property and option names onto the form's controls
 * and value codes. GetDefaultSubmitStr writes, in order, status and title, matched properties, up
 * to five main images, one block per spec control, the description HTML and fixed sale settings;
 * getSkuStr walks the SKU headers recursively to emit every option combination. Images appear only
 * when SubmitImage maps their path to an uploaded URL. Building the body also edits the item,
 * adding fallback spec groups and possibly resetting Price. GoodInfo_List saves and loads all
 * items as one binary file.
 */
using PTTools.Control;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Windows.Forms;
using System.Runtime.Serialization.Formatters.Binary;

namespace PTTools.Model
{
    /// <summary>
    /// Serializable because GoodInfo_List writes it with BinaryFormatter, so every field type it
    /// holds, SKU included, must be serializable as well.
    /// </summary>
    [Serializable]
    public class GoodInfo
    {
        /// <summary>
        /// 宝贝新旧状态(6:二手,其它:全新)
        /// </summary>
        public int StuffStatus = 5;
        /// <summary>
        /// 商品ID
        /// </summary>
        public string GoodID = "";
        /// <summary>
        /// 完整信息的URL
        /// </summary>
        public string Url = "";
        /// <summary>
        /// 商品分类
        /// </summary>
        public string Category = "";
        /// <summary>
        /// Written without quotes as catId, so it must stay numeric text; the default "0" gives a
        /// number even when no category was set.
        /// </summary>
        public string CategoryID = "0";
        /// <summary>
        /// 商品标题
        /// </summary>
        public string Title = "";
        /// <summary>
        /// 商品描述
        /// </summary>
        public string Desc = "";
        /// <summary>
        /// 默认价格
        /// </summary>
        public decimal Price = 0;
        /// <summary>
        /// 最大价格
        /// </summary>
        public decimal MaxPrice = 0;
        /// <summary>
        /// 最小价格
        /// </summary>
        public decimal MinPrice = 0;
        /// <summary>
        /// 主图路径
        /// </summary>
        public List<string> MainImagePath = new List<string>();
        /// <summary>
        /// 详情图路径
        /// </summary>
        public List<string> DetailsImagePath = new List<string>();
        /// <summary>
        /// 视频路径
        /// </summary>
        public string VideoPath = "";
        /// <summary>
        /// 属性(key:属性名称,Value:Key:标准属性名称,Value:属性值)
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> Specification = new Dictionary<string, Dictionary<string, string>>();
        /// <summary>
        /// 图片替换库(TheValue:SubmitUrl)
        /// </summary>
        public Dictionary<string, string> SubmitImage = new Dictionary<string, string>();
        /// <summary>
        /// 额外的属性
        /// </summary>
        public Dictionary<string, string> PropertyDic = new Dictionary<string, string>();
        /// <summary>
        /// SKU列表
        /// </summary>
        public Dictionary<string, SKU> SkuMap = new Dictionary<string, SKU>();
        /// <summary>
        /// 发布状态
        /// </summary>
        public byte PublishState = 0;
        /// <summary>
        /// 发布时间
        /// </summary>
        public DateTime PublishTime = DateTime.MinValue;
        /// <summary>
        /// 采集时间
        /// </summary>
        public DateTime DownloadTime = DateTime.MinValue;
        /// <summary>
        /// 记录上次提交数据
        /// </summary>
        public string SubmitStr = "";
        /// <summary>
        /// 发布结果记录
        /// </summary>
        public string PublishLog = "";
        /// <summary>
        /// 发布结果记录
        /// </summary>
        /// <param name="log"></param>
        public void AddLog(string log)
        {
            // Entries end with CRLF and are only ever appended.
            this.PublishLog += log + "\r\n";
        }
        /// <summary>
        /// Returns the whole submit body as one JSON object built by string concatenation; only the
        /// title and Desc are JavaScript-escaped, while option texts, image URLs and IDs are
        /// inserted as they are. pdc must already hold the parsed form, since every control match
        /// and value code comes from it.
        /// </summary>
        public string GetDefaultSubmitStr(TaoBaoModel.PageDataCls pdc)
        {
            bool match = false;
            string Mess = "";

            // "预售" is removed and the result is cut to 60 bytes in the system default encoding
            // only when it is longer than that; a shorter title is kept as it is, "预售" included.
            // Where each Chinese character takes two bytes, a 40-character title (80 bytes) is cut
            // to about 30 characters.
            string title = System.Text.Encoding.Default.GetBytes(this.Title.Replace("预售", "")).Length > 60 ? BaseTools.SubstringByte(this.Title.Replace("预售", ""), 0, 60) : this.Title;
            // A StuffStatus of 6 is sent as 6, and any other value is sent as 5.
            StringBuilder sb = new StringBuilder("{\"stuffStatus\":" + (this.StuffStatus == 6 ? 6 : 5) + ",\"title\":\"" + HttpUtility.JavaScriptStringEncode(title) + "\"");

            // SmartMatch with the group title returns that group's controls; GetSubmitStr fills
            // them from this item and returns JSON members. An empty result means nothing matched,
            // and no comma is added.
            List<TaoBaoModel.UIControl> list = pdc.SmartMatch("宝贝属性", true);
            //先处理宝贝属性；
            string strResult = pdc.GetSubmitStr(list, this);
            if (strResult != "")
            {
                sb.Append("," + strResult);
            }
            //处理主图
            string strResult1 = "";
            // pos counts only images that were actually added, so skipped paths leave no gap:
            // paths A, B (not uploaded) and C give positions 0 and 1, and only A is marked major.
            int pos = 0;
            foreach (string key in MainImagePath)
            {
                if (key == "" || !SubmitImage.ContainsKey(key)) continue;
                if (strResult1 == "")
                {
                    strResult1 = "{\"url\":\"" + SubmitImage[key] + "\",\"major\":true,\"position\":" + pos + "}";
                }
                else
                {
                    strResult1 += ",{\"url\":\"" + SubmitImage[key] + "\",\"major\":false,\"position\":" + pos + "}";
                }
                pos++;
                // At most five main images are sent; any later ones are ignored.
                if (pos >= 5) break;
            }
            // With no uploaded main image, the image array is sent empty.
            sb.Append(",\"multiMedia\":{\"image\":[" + strResult1 + "],\"imageVideo\":{\"interactiveId\":\"\",\"videoId\":\"\"}}");
            //处理规格属性
            list = pdc.SmartMatch("宝贝规格", true);
            // Only the first control returned for the spec group is read; its Items are the
            // individual spec controls, and each one is handled according to its Type.
            if (list != null && list.Count > 0)
            {
                foreach (TaoBaoModel.UIControl ctl2 in list[0].Items)
                {
                    match = false;
                    // Each control starts unmatched; a branch that finds data sets match, and
                    // otherwise this message goes to the queued app log after the branches.
                    Mess = "没有找到" + ctl2.Title + "对应的数据!";
                    if (ctl2.Type == "sku_color_new")
                    {
                        #region  颜色
                        // If no Specification key equals the control title or contains "颜色", a
                        // one-value group named "不区分" plus the title is added, so the control
                        // still gets a value; the added group stays in the item.
                        bool goNext = true;
                        foreach (string key in Specification.Keys)
                        {
                            if (key == ctl2.Title || key.IndexOf("颜色") >= 0)
                            {
                                goNext = false;
                            }
                        }
                        if (goNext)
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("不区分" + ctl2.Title, "");
                            Specification.Add(ctl2.Title, dic);
                        }
                        strResult1 = "";
                        // Only the first matching group is used, because of the break below. Each
                        // of its value names is resolved by GetColorDef, whose first result
                        // supplies value and text. The group's inner value is looked up in
                        // SubmitImage as an image path, and a missing one gives an empty imgUrl.
                        foreach (string key in Specification.Keys)
                        {
                            Dictionary<string, string> dic = Specification[key];
                            if (key == ctl2.Title || key.IndexOf("颜色") >= 0)
                            {
                                foreach (string key2 in dic.Keys)
                                {
                                    List<TaoBaoModel.ColorDef> colorset = pdc.GetColorDef(key2);
                                    if (strResult1 == "")
                                    {
                                        strResult1 = "{\"value\":\"" + colorset[0].Value + "\",\"text\":\"" + colorset[0].Text + "\",\"remark\":\"\",\"custom\":false,\"imgUrl\":\"" + (SubmitImage.ContainsKey(dic[key2]) ? SubmitImage[dic[key2]] : "") + "\"}";
                                    }
                                    else
                                    {
                                        strResult1 += ",{\"value\":\"" + colorset[0].Value + "\",\"text\":\"" + colorset[0].Text + "\",\"remark\":\"\",\"custom\":false,\"imgUrl\":\"" + (SubmitImage.ContainsKey(dic[key2]) ? SubmitImage[dic[key2]] : "") + "\"}";
                                    }
                                }
                                match = true;
                                break;
                            }
                        }
                        sb.Append(",\"" + ctl2.ID + "\":[" + strResult1 + "]");
                        #endregion
                    }
                    else if (ctl2.Type == "frame")
                    {
                        #region 尺码
                        // The same fallback applies to sizes, matching on the control title or on
                        // a key containing "尺码".
                        bool goNext = true;
                        foreach (string key in Specification.Keys)
                        {
                            if (key == ctl2.Title || key.IndexOf("尺码") >= 0)
                            {
                                goNext = false;
                            }
                        }
                        if (goNext)
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("不区分" + ctl2.Title, "");
                            Specification.Add(ctl2.Title, dic);
                        }
                        foreach (string key in Specification.Keys)
                        {
                            Dictionary<string, string> dic = Specification[key];
                            if (key == ctl2.Title || key.IndexOf("尺码") >= 0)
                            {
                                // All size names of the group are joined with commas, so S, M and
                                // L become "S,M,L", and resolved in a single GetSizeDef call whose
                                // keys are used directly as the JSON member names.
                                string strKeys = "";
                                foreach (string key2 in dic.Keys)
                                {
                                    if (strKeys == "") strKeys = key2;
                                    else strKeys += "," + key2;
                                }
                                Dictionary<string, TaoBaoModel.UIControl> sizeSet = pdc.GetSizeDef(strKeys);
                                foreach (string skey in sizeSet.Keys)
                                {
                                    strResult1 = "";
                                    // sku_radio sends only its first option's value, size_template
                                    // sends only a hidden marker, and any other type sends all of
                                    // its options as an array; strResult1 is reset per field so
                                    // arrays don't mix.
                                    if (sizeSet[skey].Type == "sku_radio")
                                    {
                                        sb.Append(",\"" + skey + "\":\"" + sizeSet[skey].Options[0].Value + "\"");
                                    }
                                    else if (sizeSet[skey].Type == "size_template")
                                    {
                                        sb.Append(",\"" + skey + "\":{\"isShow\":false}");//仅记录
                                    }
                                    else
                                    {
                                        foreach (TaoBaoModel.Option option in sizeSet[skey].Options)
                                        {
                                            if (strResult1 == "")
                                            {
                                                strResult1 = "{\"value\":\"" + option.Value + "\",\"text\":\"" + option.Text + "\",\"remark\":\"\"}";
                                            }
                                            else
                                            {
                                                strResult1 += ",{\"value\":\"" + option.Value + "\",\"text\":\"" + option.Text + "\",\"remark\":\"\"}";
                                            }
                                        }
                                        sb.Append(",\"" + skey + "\":[" + strResult1 + "]");
                                    }
                                }
                                match = true;
                                break;
                            }
                        }
                        #endregion
                    }
                    else if (ctl2.Type == "sku_listbox")
                    {
                        #region 其它规格属性

                        // Other spec lists match only on an exact title, with the same "不区分"
                        // fallback; GetOtherDef supplies the code for each value.
                        bool goNext = true;
                        foreach (string key in Specification.Keys)
                        {
                            if (key == ctl2.Title)
                            {
                                goNext = false;
                            }
                        }
                        if (goNext)
                        {
                            Dictionary<string, string> dic = new Dictionary<string, string>();
                            dic.Add("不区分" + ctl2.Title, "");
                            Specification.Add(ctl2.Title, dic);
                        }
                        strResult1 = "";
                        foreach (string key in Specification.Keys)
                        {
                            Dictionary<string, string> dic = Specification[key];
                            if (key == ctl2.Title)
                            {
                                foreach (string key2 in dic.Keys)
                                {
                                    List<TaoBaoModel.Option> otherSet = pdc.GetOtherDef(key2);
                                    if (strResult1 == "")
                                    {
                                        strResult1 = "{\"value\":\"" + otherSet[0].Value + "\",\"text\":\"" + otherSet[0].Text + "\"}";
                                    }
                                    else
                                    {
                                        strResult1 += ",{\"value\":\"" + otherSet[0].Value + "\",\"text\":\"" + otherSet[0].Text + "\"}";
                                    }
                                }
                                match = true;
                                break;
                            }
                        }
                        sb.Append(",\"" + ctl2.ID + "\":[" + strResult1 + "]");
                        #endregion
                    }
                    else if (ctl2.Type == "sku")//处理SKU
                    {
                        #region 处理SKU
                        string strResult2 = "";
                        int stock = 0;
                        // getSkuStr fills strResult2 with one entry per option combination and
                        // adds each entry's quantity to stock, which becomes the item total.
                        getSkuStr(pdc, ctl2.Sku_Headers, 0, ref strResult2, "", "", ref stock);
                        sb.Append(",\"sku\":[" + strResult2 + "]");
                        decimal MaxPrice = 0;
                        decimal MinPrice = 0;
                        foreach (string key in SkuMap.Keys)
                        {
                            SKU sku = SkuMap[key];
                            if (MaxPrice == 0 || MaxPrice < sku.Price)
                                MaxPrice = sku.Price;
                            if (MinPrice == 0 || MinPrice > sku.Price)
                                MinPrice = sku.Price;
                        }
                        // When SKUs exist and Price lies outside their range, the highest SKU
                        // price replaces it: a Price of 5 with SKUs at 12 and 30 becomes 30. This
                        // runs after getSkuStr, so unmatched combinations already carry the
                        // earlier Price.
                        if (SkuMap.Count > 0 && (this.Price > MaxPrice || this.Price < MinPrice))
                            this.Price = MaxPrice;
                        // quantity is the total gathered by getSkuStr; with no SKU headers it
                        // stays 0.
                        sb.Append(",\"price\":" + this.Price + ",\"quantity\":" + stock + ",\"outerId\":\"\"");
                        match = true;
                        #endregion
                    }
                    else if (ctl2.Type == "saleprop_custom")
                    {
                        // saleprop_custom controls count as matched and send nothing.
                        match = true;

                    }
                    if (!match)
                    {
                        TalleRa.AppLog.AddLog(this.Title + ":" + Mess);
                    }
                }
            }
            // The placeholder text is used only when Desc is blank and there are no detail images;
            // a blank Desc with images starts an empty paragraph before the images.
            string JsonResult = "<p>" + ((Desc.Trim() == "" && DetailsImagePath.Count == 0) ? "比较懒，什么都没写" : HttpUtility.JavaScriptStringEncode(Desc));
            //处理宝贝详情
            foreach (string key in DetailsImagePath)
            {
                if (key == "" || !SubmitImage.ContainsKey(key)) continue;
                // Detail images follow the text as img tags with their quotes written as
                // backslash-quote, because this HTML sits inside a JSON string; paths without an
                // uploaded URL are skipped.
                JsonResult += "<br/><img style=\\\"max-width: 750px;\\\"  src=\\\"" + SubmitImage[key] + "\\\" />";
            }
            JsonResult += "</p>";

            ///处理供货属性

            string _UC = "";
            if (this.Title.IndexOf("预售") >= 0)
            {
                _UC = ",\"payMode\":{\"type\":1}";
            }
            else
            {
                _UC = ",\"payMode\":{\"type\":1}";
            }
            // Apart from the description, catId and itemId, these members are fixed values; catId
            // and itemId are written without quotes.
            sb.Append(",\"purchaseLocation\":{\"isGlobalStock\":\"false\"}" + _UC +

                ",\"descEditorType\":{\"pc\":0,\"mobile\":0},\"descForPC\":\" " + JsonResult +
                " \",\"deliverWay\":[1],\"deliverTemplate\":1642571730" +
                ",\"afterSale\":{\"sellPromise\":[1],\"forceYes\":[1]}" +
                ",\"subStockType\":1,\"startTime\":{\"startType\":0},\"vipDiscount\":0" +
                ",\"promote\":[1]" +
                ",\"catId\":" + this.CategoryID + ",\"itemId\":" + this.GoodID);
            sb.Append("}");
            return sb.ToString();

        }
        /// <summary>
        /// Builds the SKU list depth-first over Sku_Headers. At level index it finds the
        /// Specification group for that header, and for each option it records the code, extends
        /// the key text and value key, and recurses; at the last level one full combination is
        /// emitted. skuStr and stock are accumulated across all calls. Groups color {Red, Blue} and
        /// size {S, M} give four entries: Red/S, Red/M, Blue/S, Blue/M.
        /// </summary>
        private void getSkuStr(TaoBaoModel.PageDataCls pdc, List<TaoBaoModel.SkuSetting> Sku_Headers, int index, ref string skuStr, string skuKey, string sku_val_key, ref int stock)
        {
            // Ends the recursion, so an empty header list emits nothing.
            if (index >= Sku_Headers.Count)
                return;
            bool goNext = true;
            string strResult1 = "";
            TaoBaoModel.SkuSetting setting = Sku_Headers[index];
            foreach (string key in Specification.Keys)
            {
                // A group matches a header when their texts are equal, or when both contain "颜色"
                // or both contain "尺码". Only the first matching group is used, because of the
                // break at the end. A header with no group ends that branch, so no entries are
                // produced for it.
                if (key == setting.Text || (key.IndexOf("颜色") >= 0 && setting.Text.IndexOf("颜色") >= 0) || (key.IndexOf("尺码") >= 0 && setting.Text.IndexOf("尺码") >= 0))
                {
                    goNext = false;
                    foreach (string subKey in Specification[key].Keys)
                    {
                        strResult1 = "";
                        // Where the code comes from depends on the header control's Type; any
                        // other Type leaves the code empty.
                        TaoBaoModel.UIControl ctl2 = pdc.SmartMatchByID(setting.Id, true);
                        string m_PType = ctl2.Type;
                        if (m_PType == "sku_color_new")
                        {
                            strResult1 = pdc.GetColorDef(subKey)[0].Value;
                        }
                        else if (m_PType == "frame")
                        {
                            strResult1 = pdc.GetSku_SizeDef(subKey)[0].Value;
                        }
                        else if (m_PType == "sku_listbox")
                        {
                            strResult1 = pdc.GetOtherDef(subKey)[0].Value;
                        }
                        // The code is stored on the shared header object, so at the last level
                        // every header's CurrValue describes the current combination.
                        Sku_Headers[index].CurrValue = strResult1;
                        // With header id "p1" and code "28", this level adds "$p1:28$" to the
                        // value key, and a second level with "p2" and "5" gives "$p1:28$$p2:5$";
                        // subSkuKey gathers the matching "id":{value,text} members.
                        string skuValKey = sku_val_key + "$" + setting.Id + ":" + strResult1 + "$";
                        string subSkuKey = (skuKey == "" ? "" : skuKey + ",") + "\"" + setting.Id + "\":{\"value\":\"" + strResult1 + "\",\"text\":\"" + subKey + "\"}";
                        if (index == Sku_Headers.Count - 1)
                        {
                            bool matchValue = true;
                            // Each SkuMap entry is tested: for every header, a SKU spec name that
                            // equals or contains the header text is resolved to a code in
                            // CheckValue. The SKU matches when every CheckValue equals its
                            // CurrValue, and the first match supplies price, stock and CustomID.
                            foreach (string TheKey in SkuMap.Keys)
                            {
                                matchValue = true;
                                foreach (TaoBaoModel.SkuSetting headL in Sku_Headers)
                                {
                                    foreach (string key2 in SkuMap[TheKey].Specification.Keys)
                                    {
                                        if (headL.Text == key2 || key2.IndexOf(headL.Text) != -1)
                                        {
                                            string itemValue = SkuMap[TheKey].Specification[key2];
                                            headL.CheckValue = "";
                                            // Only these three exact header texts use color codes
                                            // and only "尺码" uses size codes; every other header
                                            // goes through GetOtherDef.
                                            if (headL.Text == "颜色" || headL.Text == "颜色分类" || headL.Text == "主要颜色")
                                            {
                                                headL.CheckValue = pdc.GetColorDef(itemValue)[0].Value;
                                            }
                                            else if (headL.Text == "尺码")
                                            {
                                                headL.CheckValue = pdc.GetSku_SizeDef(itemValue)[0].Value;
                                            }
                                            else
                                            {
                                                headL.CheckValue = pdc.GetOtherDef(itemValue)[0].Value;
                                            }
                                        }
                                    }
                                }
                                foreach (TaoBaoModel.SkuSetting headL in Sku_Headers)
                                {
                                    if (headL.CheckValue != headL.CurrValue)
                                    {
                                        matchValue = false;
                                    }
                                }
                                if (matchValue)
                                {
                                    if (skuStr == "")
                                    {
                                        skuStr = "{" + subSkuKey + ",\"sku_val_key\":\"" + skuValKey + "\",\"price\":\"" + SkuMap[TheKey].Price + "\",\"quantity\":\"" + SkuMap[TheKey].Stock + "\",\"outerId\":\"" + SkuMap[TheKey].CustomID + "\"}";
                                    }
                                    else
                                    {
                                        skuStr += ",{" + subSkuKey + ",\"sku_val_key\":\"" + skuValKey + "\",\"price\":\"" + SkuMap[TheKey].Price + "\",\"quantity\":\"" + SkuMap[TheKey].Stock + "\",\"outerId\":\"" + SkuMap[TheKey].CustomID + "\"}";
                                    }
                                    stock += SkuMap[TheKey].Stock;
                                    break;
                                }
                            }
                            // With no matching SKU the combination is still sent, at the item
                            // Price with a quantity of 200, and 200 is added to stock.
                            if (!matchValue)
                            {
                                if (skuStr == "")
                                {
                                    skuStr = "{" + subSkuKey + ",\"sku_val_key\":\"" + skuValKey + "\",\"price\":\"" + this.Price + "\",\"quantity\":\"200\",\"outerId\":\"\"}";
                                }
                                else
                                {
                                    skuStr += ",{" + subSkuKey + ",\"sku_val_key\":\"" + skuValKey + "\",\"price\":\"" + this.Price + "\",\"quantity\":\"200\",\"outerId\":\"\"}";
                                }
                                stock += 200;
                            }

                        }
                        // The extended key text and value key are passed down, so deeper levels
                        // append to this option's prefix.
                        if (index < Sku_Headers.Count - 1)
                        {
                            getSkuStr(pdc, Sku_Headers, index + 1, ref skuStr, subSkuKey, skuValKey, ref stock);
                        }
                    }
                    break;
                }
            }



        }
    }
    /// <summary>
    /// Saved as a whole: Save() writes PT_GoodInfo.ast beside the executable and hides it,
    /// Save(fileName) writes to any path without hiding it, and both rethrow after printing the
    /// error to the console. Load returns an empty list when the file is missing or can't be read.
    /// </summary>
    [Serializable]
    public class GoodInfo_List : List<GoodInfo>
    {
        public void Save()
        {
            FileStream fs = null;
            try
            {
                string strInfoPath = Application.StartupPath + "\\PT_GoodInfo.ast";
                if (File.Exists(strInfoPath))
                {
                    // The attributes are reset first because opening an existing hidden or
                    // read-only file with FileMode.Create fails.
                    File.SetAttributes(strInfoPath, FileAttributes.Normal);
                }
                fs = new FileStream(strInfoPath, FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, this);
                fs.Close();
                File.SetAttributes(strInfoPath, FileAttributes.Hidden);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
                throw;
            }
        }
        public void Save(string fileName)
        {
            FileStream fs = null;
            try
            {
                if (File.Exists(fileName))
                {
                    File.SetAttributes(fileName, FileAttributes.Normal);
                }
                fs = new FileStream(fileName, FileMode.Create);
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(fs, this);
                fs.Close();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
                throw;
            }
        }
        public static GoodInfo_List Load()
        {
            FileStream fs = null;
            List<string> files = new List<string>();
            files.Add(Application.StartupPath + "\\PT_GoodInfo.ast");
            try
            {
                // The list holds a single path, so the loop returns as soon as that file exists.
                foreach (string item in files)
                {
                    if (File.Exists(item))
                    {
                        fs = new FileStream(item, FileMode.Open);
                        BinaryFormatter bf = new BinaryFormatter();
                        // The binder is set before Deserialize, so it applies to every type read
                        // from the file.
                        bf.Binder = new ModelBinder();
                        GoodInfo_List List = (GoodInfo_List)bf.Deserialize(fs);
                        fs.Close();
                        return List;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
                if (fs != null)
                    fs.Close();
            }
            // A missing file and a failed read both end here with an empty list, so a caller can't
            // tell them apart.
            return new GoodInfo_List();
        }
        public static GoodInfo_List Load(string fileName1)
        {
            List<string> files = new List<string>();
            files.Add(fileName1);
            FileStream fs = null;
            try
            {
                foreach (string item in files)
                {
                    if (File.Exists(item))
                    {
                        fs = new FileStream(item, FileMode.Open);
                        BinaryFormatter bf = new BinaryFormatter();
                        bf.Binder = new ModelBinder();
                        GoodInfo_List List = (GoodInfo_List)bf.Deserialize(fs);
                        fs.Close();
                        return List;
                    }
                }
            }
            catch (Exception e)
            {
                if (fs != null)
                    fs.Close();
                Console.WriteLine(e.Message);
            }
            return new GoodInfo_List();
        }
    }
}
