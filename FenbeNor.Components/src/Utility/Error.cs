/*
 * Gathers details of the current request's unhandled error into an Error object and hands it to
 * TWeb.SubmitData: query string, form, cookies, path, referrer, client IP and exception text. For
 * OLE DB failures it also builds a dump of each provider error, logs it to errors.log and keeps it
 * in Backup. Every string property setter rewrites "&" as "|+|", so no field value can split the
 * "&name=value" string that GetErrorString builds. Nothing is collected when there is no current
 * context or error, or when debug mode is on.
 */
using System;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Text;
using System.Web;
using System.IO;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.Utility
{
    public class Error
    {
        /// <summary>
        /// 执行错误
        /// </summary>
        public static void ExecuteError()
        {
            // Stays "-" unless the base exception is an OleDbException.
            string backup = "-";

            if (Sit.Current != null && Sit.Current.Error != null && !Sit.IsDebug)
            {
                // GetBaseException reaches the innermost exception, so an OleDbException wrapped
                // by the page framework is still found.
                if (Sit.Current.Error.GetBaseException() is OleDbException)
                {
                    OleDbException oleDBDException = (OleDbException)Sit.Current.Error.GetBaseException();
                    string __exResult = "";
                    // One block per provider error, numbered from 0, giving its message, native
                    // code, source and SQL state.
                    for (int __i = 0; __i < oleDBDException.Errors.Count; __i++)
                    {
                        __exResult = __exResult + "Index #" + __i + "\nMessage: " + oleDBDException.Errors[__i].Message + "\nNativeError: " + oleDBDException.Errors[__i].NativeError + "\nSource: " + oleDBDException.Errors[__i].Source + "\nSQLState: " + oleDBDException.Errors[__i].SQLState + "\n";
                    }

                    __exResult = __exResult + oleDBDException.GetBaseException().ToString();
                    backup = __exResult;

                    SFile.AppendLog(Sit.SiteRootAndPath + "errors.log", __exResult);
                }

                Error dbError = new Error();
                dbError.Backup = backup;

                HttpRequest Req = Sit.Current.Request;


                #region 生成Query字符串
                // The pairs are joined with "|||" before the setter runs, so "a=1&b=2" is stored
                // as "a=1|||b=2" and the setter finds no "&" left.
                dbError.QueryString = Req.QueryString.ToString().Replace("&", "|||");
                #endregion

                #region 生成WQuery字符串
                dbError.FormString = Req.Form.ToString().Replace("&", "|||");
                #endregion

                #region 生成Cookies字符串
                StringBuilder __cookie = new StringBuilder();

                for (int i = 0; i < Req.Cookies.Count; i++)
                {
                    // Each cookie becomes name=values followed by "|||". Any "&" between a
                    // cookie's own keys is turned into "|+|" by the setter.
                    __cookie.Append(Req.Cookies[i].Name + "=" + Req.Cookies[i].Values + "|||");
                }
                dbError.Cookies = __cookie.ToString();
                #endregion

                dbError.Path = Req.Path;
                dbError.Reason = Sit.Current.Error.GetBaseException().ToString();
                // "-" when the request carries no referrer.
                dbError.Referrer = (Req.UrlReferrer == null) ? "-" : Req.UrlReferrer.ToString();
                dbError.ClientIP = Req.UserHostAddress;
                // ErrorType keeps the message of the top-level exception, while Reason keeps the
                // full text of the innermost one.
                dbError.ErrorType = Sit.Current.Error.Message;

                dbError.SubmitData();

            }

        }

        public static void Submit(Error err)
        {
            StringBuilder __SqlQuery = new StringBuilder();

            __SqlQuery.Append("");


        }

        /// <summary>
        /// 获取错误时需要重写的字符串
        /// </summary>
        /// <returns></returns>
        public string GetErrorString()
        {

            // Starts with "&" so the result can be appended to an existing query string; the
            // values are not URL-encoded, and only "&" was replaced.
            StringBuilder __err = new StringBuilder();
            __err.Append("&haveError=true");
            __err.Append("&Cookies=" + Cookies);
            __err.Append("&QueryStr=" + QueryString);
            __err.Append("&FormStr=" + FormString);
            __err.Append("&ClientIP=" + ClientIP);
            __err.Append("&Path=" + Path);
            __err.Append("&ErrorType=" + ErrorType);
            __err.Append("&Referrer=" + Referrer);
            __err.Append("&Reason=" + Reason);

            return __err.ToString();
        }

        /// <summary>
        /// 获取安全字符串
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string GetString(string str)
        {
            // Null input throws, so each string property must be given a non-null value.
            return str.Replace("&", "|+|");
        }

        /// <summary>
        /// 提交数据
        /// </summary>
        /// <returns>提交成功失败</returns>
        public string SubmitData()
        {
            // Passes the current user data and this record to TWeb and returns whatever result
            // string it gives back.
            return TWeb.SubmitData(UserData.GetUserData(), this);
        }

        #region 属性

        private int eID = 0;
        private string cookies = "";
        private string queryString = "";
        private string formString = "";
        private string clientIP = "";
        private string path = "";
        private string errorType = "";
        private string reason = "";
        private string referrer = "";
        private string backup = "";

        public int EID
        {
            get { return eID; }
            set
            {
                eID = value;
            }
        }
        public string Cookies
        {
            get { return cookies; }
            set
            {
                cookies = GetString(value);
            }
        }
        public string QueryString
        {
            get { return queryString; }
            set
            {
                queryString = GetString(value);
            }
        }
        public string FormString
        {
            get { return formString; }
            set
            {
                formString = GetString(value);
            }
        }
        public string ClientIP
        {
            get { return clientIP; }
            set
            {
                clientIP = GetString(value);
            }
        }
        public string Path
        {
            get { return path; }
            set
            {
                path = GetString(value);
            }
        }
        public string ErrorType
        {
            get { return errorType; }
            set
            {
                errorType = GetString(value);
            }
        }
        public string Reason
        {
            get { return reason; }
            set
            {
                reason = GetString(value);
            }
        }
        public string Referrer
        {
            get { return referrer; }
            set
            {
                referrer = GetString(value);
            }
        }
        public string Backup
        {
            get { return backup; }
            set
            {
                backup = GetString(value);
            }
        }
        #endregion
    }
}
