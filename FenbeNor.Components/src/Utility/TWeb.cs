using System;
using System.Text;
using System.Net;
using System.IO;
using FenbeNor.Components.Utility;
namespace FenbeNor.Components.Utility{
	/// <summary>
	/// 网络处理类
	/// </summary>
	public class TWeb
	{	
		/// <summary>
		/// 获得url地址所有信息
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static string GetUrlContent(string url)
		{
			// Errors are not separated from content: on a WebException the exception message is
			// returned in place of the page text, so callers cannot tell a failed fetch from a
			// page by the result alone.
			string UrlContent="";
			WebClient objwebclient=new WebClient();
			try   
			{   
				// The bytes are decoded with Sit.CurrentEncoding rather than the encoding the
				// server declares.
				byte[] webData=objwebclient.DownloadData(url);
                UrlContent = GetStringFromByte(webData);
			}
			catch(WebException exp)   
			{   
                UrlContent = exp.Message;
			}   
			return UrlContent;
		}

        /// <summary>
        /// HTTP连接方式下载文件
        /// </summary>
        /// <param name="url">下载网址</param>
        /// <param name="filePath">文件保存位置</param>
        /// <returns></returns>
        public static bool DownLoadFile(string url, string filePath)
        {
            System.Boolean result = true;
            WebClient objwebclient = new WebClient();
            try
            {
                // Any failure yields false; only when Sit.IsDebug is set is the exception rethrown
                // to the caller.
                objwebclient.DownloadFile(url, filePath);
            }
            catch {
                result = false;
                if (Sit.IsDebug)//安全检查
                {
                    throw;
                }
            }
            return result;
        }

        /// <summary>
		/// 从Url获得内容字节
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static byte[] GetUrlContentForByte(string url)
		{
			// Stays null when the download throws, so callers must check for null before use.
			byte[] webData=null;
			WebClient objwebclient=new WebClient();
			try   
			{   
				 webData=objwebclient.DownloadData(url);
			}
			catch   
			{   
			}   
			return webData;
		}

		/// <summary>
		/// 根据byte获得文本
		/// </summary>
		/// <param name="by"></param>
		/// <returns></returns>
		public static string GetStringFromByte(byte[] by)
		{
            
			string str=Sit.CurrentEncoding.GetString(by);
			return str;
		}

		/// <summary>
		/// 根据URL得到域名
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static string GetDomain(string url)
		{
			//去掉报文头
			url=url.ToLower().Replace(@"\","/").Replace("//","/");
			url=url.Substring(url.IndexOf("/")+1);
            // A URL with no path after the host has no further slash and is returned whole.
            int trimIndex = url.IndexOf("/");
            if (trimIndex != -1)
                url = url.Substring(0, url.IndexOf("/"));
            return url;
		}

		/// <summary>
		/// 根据URL得到真实URL
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static string GetRealUrl(string url)
		{
			url=url.ToLower().Replace(@"http://","").Replace(@"\","/");

            System.String[] urllist = url.Split('/');
            System.Int32 len = urllist.Length;
            System.Int32 first_point = 0;
            for (System.Int32 i = 0; i < urllist.Length; i++)
            {
                //当前需要跳过
                if (urllist[i] == "..")
                {
                    // The position of the first ".." segment is recorded, but nothing below reads
                    // it.
                    if (first_point == 0)
                        first_point = i;
                    urllist[i] = null;
                    len -= 1;
                    // The nearest segment still kept before it goes too; the host at 0 stays.
                    for (System.Int32 j = i - 1; j > 0; j--)
                    {
                        if (urllist[j] != null)
                        {
                            urllist[j] = null;
                            len -= 1;
                            break;
                        }
                    }
                }
                // An empty segment, left by a doubled slash, nulls every segment from index 1
                // through i and stops scanning, so only the host and the segments after it remain.
                // The empty last segment of a trailing slash is kept, so the URL still ends in "/".
                if (urllist[i] == "" && i < urllist.Length - 1)
                {
                    for (System.Int32 j = 1; j <= i; j++)
                    {
                        if (urllist[j] != null)
                            len -= 1;
                        urllist[j] = null;
                    }
                    break;
                }
            }
            // len must equal the count of non-null entries left, or the copy below overruns or
            // leaves null gaps in the joined result.
            System.String[] url_of_null = new System.String[len];
            len = 0;
            //把空值去掉，形成地址数组
            for (System.Int32 i = 0; i < urllist.Length; i++)
            {
                //当前需要跳过
                if (urllist[i] != null)
                {
                    url_of_null[len] = urllist[i];
                    ++len;
                }
            }
            return "http://" + System.String.Join("/", url_of_null);
		}
        
		/// <summary>
		/// 得到HttpContext对象
		/// </summary>
		public static System.Web.HttpContext Current
		{
			get{return System.Web.HttpContext.Current;}
		}

        /// <summary>
        /// 根据规定的路径过滤，返回能够满足路径的URL
        /// </summary>
        /// <param name="urls"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string[] GetUrlsInPath(string[] urls, string path)
        {
            // Matching is a case-insensitive substring test against path, not a prefix test.
            System.Collections.ArrayList success = new System.Collections.ArrayList();
            for (int i = 0; i < urls.Length; i++)
            {
                if (GetUrlInPath(urls[i], path) != "")
                {
                    success.Add(urls[i]);
                }
            }
            System.String[] temp = new System.String[success.Count];
            int j = 0;
            foreach (string str in success)
            {
                temp[j] = str;
                j++;
            }
            return temp;
        }


        /// <summary>
        /// 根据规定的路径过滤，返回能够满足路径的URL
        /// </summary>
        /// <param name="urls"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string GetUrlInPath(string urls, string path)
        {
            urls = urls.ToLower();
            path = path.ToLower();
            string result = urls;
            // Returns the lowercased URL on a match and "" otherwise, so callers test for ""
            // rather than null.
            if (urls.IndexOf(path) == -1)
            {
                result = "";
            }
            return result;
        }

        /// <summary>
        /// 提交处理参数
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
		private static byte[] EncodedData(string data)
		{
            // '?', '=' and '&' are kept literal so that the key/value structure of the form data
            // survives, while the text between them is URL-encoded with Sit.CurrentEncoding.
            // Example: "a=b c&d=e" is sent as "a=b+c&d=e".
            char[] invalidChars = {'?','=','&'};
			// A null argument gives an empty array, which the caller sends as a zero-length body.
			byte[] encodedData = new byte[0];
			if (data != null)
			{	
				StringBuilder sb = new StringBuilder();
				int StartIndex = 0;
				while(StartIndex < data.Length )
				{
					int NextIndex = data.IndexOfAny(invalidChars,StartIndex);
					if( NextIndex == -1)
					{
						sb.Append( System.Web.HttpUtility.UrlEncode( data.Substring(StartIndex , data.Length-StartIndex), Sit.CurrentEncoding ) );
						break;
					}
					sb.Append(System.Web.HttpUtility.UrlEncode(data.Substring( StartIndex , NextIndex - StartIndex), Sit.CurrentEncoding));
					sb.Append(data.Substring( NextIndex, 1));
					StartIndex = NextIndex + 1;
				}

				
				encodedData = Sit.CurrentEncoding.GetBytes( sb.ToString() );

			}
			return encodedData;
		}
			
		/// <summary>
		/// 地址 + 数据封装发送数据
		/// </summary>
		/// <param name="url"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		public static string SendData(string url, string data)
		{
			return SendData(url, data, "POST");
		}
			
		/// <summary>
		/// 地址 + 数据 + 方式提交数据
		/// </summary>
		/// <param name="url"></param>
		/// <param name="data"></param>
		/// <param name="method"></param>
		/// <returns></returns>
		public static string SendData(string url, string data, string method)
		{
			WebRequest webReq=WebRequest.Create(url);
			webReq.Method=method;
			webReq.ContentType="application/x-www-form-urlencoded";
			
			string html;
			try
			{
			if(data!=null)
			{  
				byte[] sendData=EncodedData(data);
				// ContentLength must be set before GetRequestStream is opened.
				webReq.ContentLength=sendData.Length;
				// Writing the request is inside the try, so a server that is down gives its
				// message like a failed response does.
				Stream toServer=webReq.GetRequestStream();
				toServer.Write(sendData , 0 , sendData.Length);
				toServer.Close();
			}
			else
			{
				webReq.ContentLength=0;
			}
				//长度为`512`的`recBuffer`接受数据传送
				WebResponse webRes=webReq.GetResponse();
				Stream fromServer=webRes.GetResponseStream();
				// Each chunk of up to 512 bytes is decoded on its own, so a multi-byte character
				// split across two reads can be decoded wrongly.
				byte[] recBuffer = new byte[512];
				int    numBytesRead=fromServer.Read(recBuffer , 0 , 512);
				html="";
				while (numBytesRead>0)
				{
					Encoding _encoder=Sit.CurrentEncoding;
					html+=(_encoder.GetString(recBuffer , 0 , numBytesRead));
					numBytesRead=fromServer.Read(recBuffer , 0, 512);
				}	
				// Closed, so that its connection goes back to the pool; open responses use up the
				// connections to the server, and the next request waits for one for ever.
				webRes.Close();
			}
			catch(Exception exp)
			{
				// As in GetUrlContent, the exception message is returned as if it were the
				// response body.
				html=exp.Message;
			}
			return html;
						
		}

        /// <summary>
        /// 提交用户信息到官方服务器
        /// </summary>
        /// <param name="orderCount"></param>
        /// <param name="orderPrice"></param>
        /// <param name="userCount"></param>
        /// <param name="realName"></param>
        /// <param name="tEL"></param>
        /// <param name="address"></param>
        /// <param name="email"></param>
        /// <param name="goodsCount"></param>
        /// <param name="onlinePay"></param>
        /// <param name="qq"></param>
        /// <param name="errorInfo">用户的错误信息</param>
        /// <returns></returns>
        public static string SubmitData(int orderCount, float orderPrice,
            int userCount, string realName, string tEL, string address,
            string email, int goodsCount, string onlinePay, string qq, string errorInfo)
        {
            // "a=1" opens the string so that every later field can begin with "&".
            string param = "a=1";
            param += "&orderCount=" + orderCount;
            param += "&orderPrice=" + orderPrice;
            param += "&userCount=" + userCount;
            param += "&GoodsCount=" + goodsCount;
            param += "&OnlinePay=" + onlinePay;
            // Null optional fields are left out, but the values are not escaped here; EncodedData
            // keeps '&' and '=' literal, so a value holding either changes the field layout.
            if (realName != null)
                param += "&realName=" + realName;
            param += "&Domain=" + Sit.Domain;
            param += "&Version=" + Business.SFile.GetCurrentVersion();
            // The IP is "" when the lookup fails, so the field is then sent empty.
            param += "&IP=" + GetIPByDomain(Sit.Domain);
            param += "&CyvoriaLink=" + Business.Config.Current.BasicInfo[Business.Configs.BasicConfigNames.CyvoriaLink].ToString();
            if (tEL != null)
                param += "&tEL=" + tEL;
            if (address != null)
                param += "&address=" + address;
            if (email != null)
                param += "&email=" + email;
            if (qq != null)
                param += "&QQ=" + qq;

            // errorInfo is appended as-is, so it must already begin with "&" and be in key=value
            // form.
            param += errorInfo;//错误信息

            string Url = Sit.CheckUpdateServer + "Incept.aspx?key=" + Sit.UserKey;
            return SendData(Url, param);
        }

        /// <summary>
        /// 提交用户信息到官方服务器
        /// </summary>
        /// <param name="orderCount"></param>
        /// <param name="orderPrice"></param>
        /// <param name="userCount"></param>
        /// <param name="realName"></param>
        /// <param name="tEL"></param>
        /// <param name="address"></param>
        /// <param name="email"></param>
        /// <param name="goodsCount"></param>
        /// <param name="onlinePay"></param>
        /// <param name="qq"></param>
        /// <returns></returns>
        public static string SubmitData(int orderCount, float orderPrice,
            int userCount, string realName, string tEL, string address,
            string email, int goodsCount, string onlinePay, string qq)
        {
            return SubmitData(orderCount, orderPrice,
            userCount, realName, tEL, address,
            email, goodsCount, onlinePay, qq, "");
        }

        /// <summary>
        /// 提交用户信息到官方服务器
        /// </summary>
        /// <param name="ud"></param>
        /// <returns></returns>
        public static string SubmitData(UserData ud)
        {
            return SubmitData(ud.OrderCount, ud.OrderPrice,
            ud.UserCount, ud.RealName, ud.Tel, ud.Address,
            ud.Email, ud.GoodsCount, ud.OnlinePay, ud.QQ);
        }

        /// <summary>
        /// 提交用户信息和用户错误信息到官方服务器
        /// </summary>
        /// <param name="ud"></param>
        /// <returns></returns>
        public static string SubmitData(UserData ud, Error err)
        {
            return SubmitData(ud.OrderCount, ud.OrderPrice,
            ud.UserCount, ud.RealName, ud.Tel, ud.Address,
            ud.Email, ud.GoodsCount, ud.OnlinePay, ud.QQ, err.GetErrorString());
        }

        /// <summary>
        /// 根据域名得到IP(如果有多个则取第一个)
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        public static string GetIPByDomain(string domain)
        {
            string ip = "";
             try
             {
                 // Only the first resolved address is used; any lookup failure leaves "".
                 System.Net.IPHostEntry ipHost = System.Net.Dns.GetHostByName(domain);
                 if (ipHost.AddressList.Length > 0)
                 {
                     ip = ipHost.AddressList[0].ToString();
                 }
             }
             catch {
                 //无法取出域名IP
             }
            return ip;
        }
	}
}
