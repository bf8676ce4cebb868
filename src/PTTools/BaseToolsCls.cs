/*
 * Provides the HTTP helpers and the dictionary-to-model conversion that the site tool classes
 * inherit. OpenUrl and DownloadPicture send HttpWebRequest calls and, on failure, log the error
 * and return "" or false instead of throwing. Response cookies go into the static container, which
 * every instance shares, so a session set up by one request carries over to later ones that ask
 * for cookies. getGoodInfo splits the separator-joined dictionary that a Get_ItemInfo builds,
 * using the same two separators, and stamps DownloadTime.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
namespace PTTools
{
    /// <summary>
    /// Base for the site tool classes. The cookie container is static, so one session serves every
    /// instance and every request that uses cookies.
    /// </summary>
    public class BaseToolsCls
    {
        //region 实现浏览器session保持
        public static CookieContainer container = new CookieContainer();
        //endregion
        public bool DownloadPicture(string PicPath, string SavePath)
        {
            // Streams the picture at PicPath into SavePath in reads of up to 512 bytes each, then
            // returns true.
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(PicPath);
                request.Method = "Get";
                request.ContentType = "image/jpeg";
                response = (HttpWebResponse)request.GetResponse();
                //返回的 HttpWebResponse 对象的 GetResponseStream 方法，既得到请求网址的响应流
                using (Stream responseStream = response.GetResponseStream())
                {
                    // Create empties an existing file, so it ends up holding just the downloaded picture.
                    FileStream fs = new FileStream(SavePath, FileMode.Create, FileAccess.Write);
                    //根据文件路径创建文件 
                    byte[] bArr = new byte[512];  //按缓冲区大小实例化
                    // Read returns 0 only at the end of the stream, so the loop copies each chunk
                    // until the response is used up.
                    int size = responseStream.Read(bArr, 0, bArr.Length);  //流的读取
                    while (size > 0)  //当读到的位数超过0
                    {
                        fs.Write(bArr, 0, size);  //流的写入位数
                        size = responseStream.Read(bArr, 0, bArr.Length);  //再一次读取下一批位数同时赋值                                                                                      
                    }
                    fs.Close();   //关闭
                    fs.Dispose();  //释放所有资源
                }
                return true;
            }
            catch (Exception ex)
            {
                // A failure in the request, the read or the file write is logged with its message
                // and reported only as false.
                TalleRa.AppLog.AddErrLog("BaseToolsCls.DownloadPicture(string PicPath, string SavePath):"+ex.Message);
                return false;
            }
        }

        /// <summary>
        /// 通过创建HttpWebRequest请求获取URL地址的内容
        /// </summary>
        /// <param name="url"></param>
        /// <param name="Method">Method值Post或Get</param>
        /// <param name="postData">要传输的字串</param>
        /// <param name="encodeing"></param>
        /// <returns></returns>
        public  string OpenUrl(string url, string Method, string postData, bool useCookie,Dictionary<string,string> Heards, Encoding encodeing)
        {
            // Builds one request from the arguments, sends an optional UTF-8 body and returns the
            // whole response decoded with encodeing. On any exception it returns "", as the
            // existing catch comment states.
            HttpWebRequest request = null;
            HttpWebResponse response = null;
            try
            {
                request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = Method;
                request.ContentType = "application/x-www-form-urlencoded; charset=UTF-8";

                // A default browser user agent, which a "user-agent" entry in Heards replaces.
                request.UserAgent = "Mozilla/5.0 (Windows NT 10.0; WOW64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/68.0.3423.2 Safari/537.36";
                if (Heards != null)
                {
                    foreach (string skey in Heards.Keys)
                    {
                        // HttpWebRequest rejects headers such as Referer, Host, User-Agent,
                        // Accept, Content-Type and Connection when they are added through
                        // Headers.Add, so these are set through their properties. Keys are
                        // compared in lower case, so "Referer" and "referer" both match.
                        if (skey.ToLower() == "referer")
                        {
                            request.Referer = Heards[skey];
                        }
                        else if (skey.ToLower() == "host")
                        {
                            request.Host = Heards[skey];
                        }
                        else if (skey.ToLower() == "user-agent")
                        {
                            request.UserAgent = Heards[skey];
                        }
                        else if (skey.ToLower() == "accept")
                        {
                            request.Accept = Heards[skey];
                        }
                        else if (skey.ToLower() == "content-type")
                        {
                            request.ContentType = Heards[skey];
                        }
                        else if (skey.ToLower() == "connection")
                        {
                            request.Connection = Heards[skey];
                        }
                        else
                        {
                            // Any other header goes into the collection as given.
                            request.Headers.Add(skey, Heards[skey]);
                        }
                    }
                }
                request.AllowAutoRedirect = true;
                // The shared container is attached only on request, so cookieless calls send no
                // stored session cookies.
                if (useCookie)
                {
                    request.CookieContainer = container;
                  CookieCollection c= request.CookieContainer.GetCookies(request.RequestUri);
                }
                request.KeepAlive = true;
                // A null or empty postData sends no body, even for "Post".
                if (postData != null && postData != "")
                {
                    UTF8Encoding encoding = new UTF8Encoding();
                    byte[] bytes = encoding.GetBytes(postData);
                    // ContentLength is the UTF-8 byte count, not the character count: a single CJK
                    // character counts as 3 bytes. It must be set before GetRequestStream is
                    // called.
                    request.ContentLength = bytes.Length;

                    using (Stream outputStream = request.GetRequestStream())
                    {
                        outputStream.Write(bytes, 0, bytes.Length);
                    }
                }

                response = (HttpWebResponse)request.GetResponse();
                string responseStr = string.Empty;
                using (Stream responseStream = response.GetResponseStream())
                {
                    // Cookies from the response are added to the shared container for later
                    // requests.
                    container.Add(response.Cookies);
                    // The body is decoded with the caller's encoding, for instance GBK for the
                    // detail page read by Get_ItemInfo.
                    StreamReader reader = new StreamReader(responseStream, encodeing);
                    responseStr = reader.ReadToEnd();
                }
                return responseStr;
            }
            catch (Exception ex)
            {
                // A failed request gives an empty body, never the error text, so callers don't
                // parse the message as a page; the error goes to the log.
                TalleRa.AppLog.AddErrLog("BaseToolsCls.OpenUrl(" + url + "):" + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// 带会话Cookie、无附加头、按UTF-8读取返回内容的简写形式
        /// </summary>
        public string OpenUrl(string url, string Method, string postData, bool useCookie = true)
        {
            // Shorthand that uses the session cookies by default, sends no extra headers and reads
            // the body as UTF-8.
            return OpenUrl(url, Method, postData, useCookie, null, Encoding.UTF8);
        }





        /// <summary>
        /// Turns the separator-joined dictionary from Get_ItemInfo into a GoodInfo. A missing key reads
        /// as empty.
        /// </summary>
        protected Model.GoodInfo getGoodInfo(Dictionary<string, string> dic)
        {
            Model.GoodInfo goodInfo = new Model.GoodInfo();
            string CollocValueSeg = "*M*-*FG2*";
            string CollocValueSeg2 = "*M*-*FG3*";

            goodInfo.Title = (dic.ContainsKey("商品标题") ? dic["商品标题"] : "").Replace("\r", "").Replace("\n", "");
            // The price comes from "商品价格", else from "商品现价", else it is 0. Convert.ToDecimal
            // throws on text that is not a number.
            goodInfo.Price = Convert.ToDecimal(dic.ContainsKey("商品价格") ? dic["商品价格"] : (dic.ContainsKey("商品现价") ? dic["商品现价"] : "0"));
            // Main images are split on the outer separator only. The lists below split on both
            // separators, so a sub-field such as an option's image URL becomes an entry of its
            // own.
            string[] MainIamgeArry = (dic.ContainsKey("商品主图") ? dic["商品主图"] : "").Replace("\r", "").Replace("\n", "").Split(new string[] { CollocValueSeg }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string img in MainIamgeArry)
            {
                goodInfo.MainImagePath.Add(img);
            }


            string[] DetailIamgeArry = (dic.ContainsKey("商品详情图") ? dic["商品详情图"] : "").Replace("\r", "").Replace("\n", "").Split(new string[] { CollocValueSeg, CollocValueSeg2 }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string img in DetailIamgeArry)
            {
                goodInfo.DetailsImagePath.Add(img);
            }

            Dictionary<string, string> ColorDic = new Dictionary<string, string>();
            string[] ColorArry = (dic.ContainsKey("商品颜色") ? dic["商品颜色"] : "").Replace("\r", "").Replace("\n", "").Split(new string[] { CollocValueSeg, CollocValueSeg2 }, StringSplitOptions.RemoveEmptyEntries);
            // Colours and sizes become keys with empty values under "商品颜色" and "商品尺码". Both groups
            // are added even when empty.
            foreach (string ch in ColorArry)
            {
                ColorDic.Add(ch, "");
            }
            goodInfo.Specification.Add("商品颜色", ColorDic);



            Dictionary<string, string> ChicunDic = new Dictionary<string, string>();
            string[] ChicunArry = (dic.ContainsKey("商品尺码") ? dic["商品尺码"] : "").Replace("\r", "").Replace("\n", "").Split(new string[] { CollocValueSeg, CollocValueSeg2 }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string ch in ChicunArry)
            {
                ChicunDic.Add(ch, "");
            }
            goodInfo.Specification.Add("商品尺码", ChicunDic);


            string[] PaopertyArry = (dic.ContainsKey("商品属性") ? dic["商品属性"] : "").Replace("\r", "").Replace("\n", "").Split(new string[] { CollocValueSeg, CollocValueSeg2 }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string pros in PaopertyArry)
            {
                // A property is "name:value" or a name alone, which gets an empty value. Values
                // containing ':' are cut at the first one.
                string[] proArry = pros.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                goodInfo.PropertyDic.Add(proArry[0], proArry.Length > 1 ? proArry[1] : "");
            }



            string skumapstr = dic.ContainsKey("商品SKU图构造") ? dic["商品SKU图构造"] : "";
            string[] SkuMapArry = skumapstr.Replace("\r", "").Replace("\n", "").Split(new string[] { CollocValueSeg }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string skuStr in SkuMapArry)
            {
                // Fields are read by position: 0 id, 1 colour, 2 size, 4 price, 6 stock, 7
                // CustomID. Positions 3, 5 and 8 are not read.
                string[] skuInfoArry = skuStr.Split(new string[] { CollocValueSeg2 }, StringSplitOptions.RemoveEmptyEntries);
                Model.SKU skuInfo = new Model.SKU();
                skuInfo.SkuID = skuInfoArry[0];
                skuInfo.Specification.Add("商品颜色", skuInfoArry[1]);
                skuInfo.Specification.Add("商品尺码", skuInfoArry[2]);
                skuInfo.Price = Convert.ToDecimal(skuInfoArry[4]);
                skuInfo.Stock = Convert.ToInt32(skuInfoArry[6]);
                skuInfo.CustomID = skuInfoArry[7];
                // A repeated SkuID is replaced by the current SKU count. With two SKUs stored, a
                // third record reusing an id gets the id "2".
                if (goodInfo.SkuMap.ContainsKey(skuInfo.SkuID))
                {
                    skuInfo.SkuID = goodInfo.SkuMap.Count.ToString();
                }
                goodInfo.SkuMap.Add(skuInfo.SkuID, skuInfo);
            }


            // SKU images are assigned by position, in the order the SkuMap keys are enumerated.
            // Images beyond the SKU count are ignored, and SKUs beyond the image count keep their
            // image path unchanged.
            if (dic.ContainsKey("商品SKU图"))
            {

                string[] skumapimage = dic["商品SKU图"].Replace("\r", "").Replace("\n", "").Split(new string[] { CollocValueSeg }, StringSplitOptions.RemoveEmptyEntries);

                int i = 0;
                foreach (string key in goodInfo.SkuMap.Keys)
                {
                    if (i < skumapimage.Length)
                    {
                        goodInfo.SkuMap[key].SkuImagePath = skumapimage[i];
                    }
                    i++;
                }
            }
            goodInfo.DownloadTime = DateTime.Now;
            return goodInfo;
        }

    }
}
