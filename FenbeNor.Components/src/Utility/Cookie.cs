using System;
using System.Web;
using FenbeNor.Components.Business;
namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// 描述：Cookie操作类
    /// </summary>
    public class Cookie
    {
        /// <summary>
        /// 新建或者替换Cookie
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_value">Cookie要赋予的值</param>
        public static void SetCookie(string _name, string _value)
        {
            SetCookie(_name, _value, true);
        }


        /// <summary>
        ///  新建带键的Cookie集合
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_key">Cookie键</param>
        /// <param name="_value">Cookie要赋予的值</param>        
        public static void SetCookie(string _name, string _key, string _value)
        {
            SetCookie(_name, _key, _value, false);
        }


        /// <summary>
        /// 新建或者替换Cookie
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_value">Cookie要赋予的值</param>
        /// <param name="isEncrypy">是否加密</param>
        public static void SetCookie(string _name, string _value, bool isEncrypy)
        {
            // The flag is overwritten, so values are always stored only URL-encoded; Sit.Encrypt
            // is never reached.
            isEncrypy = false;
            _value = HttpUtility.UrlEncode(_value);
            if (isEncrypy)
                _value = Sit.Encrypt(_value);

            // Outside a request nothing is written and no error is raised.
            if (Sit.Current != null)
                Sit.Current.Response.AppendCookie(new HttpCookie(_name, _value));
        }


        /// <summary>
        ///  新建带键的Cookie集合
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_key">Cookie键</param>
        /// <param name="_value">Cookie要赋予的值</param>
        /// <param name="isEncrypy">是否加密</param>
        public static void SetCookie(string _name, string _key, string _value, bool isEncrypy)
        {
            // The existing request cookie is reused so its other keys are sent back along with the
            // new one.
            isEncrypy = false;
            _value = HttpUtility.UrlEncode(_value);
            HttpCookie _cookie;
            // A new cookie joins the request's cookies, as ASP.NET on .NET does with every cookie
            // added to the response (Mono does not), so that the next key set in this request
            // goes into the same cookie and not into a second one that replaces it.
            if (Sit.Current.Request.Cookies[_name] == null) Sit.Current.Request.Cookies.Add(_cookie = new HttpCookie(_name));
            else _cookie = Sit.Current.Request.Cookies[_name];

            if (isEncrypy)
                _cookie.Values[_key] = Sit.Encrypt(_value);
            else
                _cookie.Values[_key] = _value;


            // After the assignment above the count is at least one, so the cookie is always
            // appended.
            if (_cookie.Values.Count > 0)
                Sit.Current.Response.AppendCookie(_cookie);
        }


        /// <summary>
        /// 获取Cookie值
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <returns>Cookie的值</returns>
        public static string GetCookie(string _name)
        {
            // Passing true has no effect, because the callee resets the flag and reads the plain
            // value.
            return GetCookie(_name, true);
        }


        /// <summary>
        /// 获取Cookie值
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_key">Cookie键</param>
        /// <returns>Cookie的值</returns>
        public static string GetCookie(string _name, string _key)
        {
            if (Sit.Current.Request.Cookies[_name] != null)
                return GetCookie(_name, _key, false);

            return null;
        }


        /// <summary>
        /// 获取Cookie值
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="isEncrypy">是否解密</param>
        /// <returns>Cookie的值</returns>
        public static string GetCookie(string _name, bool isEncrypy)
        {
            // The flag is reset, so stored values are only URL-decoded, matching SetCookie.
            isEncrypy = false;
            if (Sit.Current.Request.Cookies[_name] == null)
            {
                return null;
            }

            string _retValue;

            if (isEncrypy)
                _retValue = Sit.UnEncrypt(Sit.Current.Request.Cookies[_name].Value);
            else
                _retValue = Sit.Current.Request.Cookies[_name].Value;

            // UrlDecode undoes the UrlEncode done when the cookie was set; a value written some
            // other way may decode differently.
            return HttpUtility.UrlDecode(_retValue);
        }

        /// <summary>
        /// Cookie集合
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_key">Cookie键</param>
        /// <param name="isEncrypy">是否解密</param>
        /// <returns>Cookie的值</returns>
        public static string GetCookie(string _name, string _key, bool isEncrypy)
        {
            isEncrypy = false;
            // Null is returned both for a missing cookie and for a missing key within it.
            if (Sit.Current.Request.Cookies[_name] == null || Sit.Current.Request.Cookies[_name][_key] == null)
            {
                return null;
            }

            string _retValue;

            if (isEncrypy)
                _retValue = Sit.UnEncrypt(Sit.Current.Request.Cookies[_name][_key]);
            else
                _retValue = Sit.Current.Request.Cookies[_name][_key];

            return HttpUtility.UrlDecode(_retValue);
        }


        /// <summary>
        /// 获取指定Cookie集合下的所有键的值集合
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <returns>所有键的值集合</returns>
        public static string[] GetCookieKey(string _name)
        {
            if (Sit.Current.Request.Cookies[_name] != null)
            {
                // Only key names are returned, not their values; a cookie without keys can still
                // yield an empty or null-named entry.
                return Sit.Current.Request.Cookies[_name].Values.AllKeys;
            }
            else
            {
                return null;
            }
        }


        /// <summary>
        /// 设置Cookie的有效期
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_time">时间</param>
        /// <param name="_state">时间取值：0为天、1为小时、2为分钟</param>
        public static void SetCookieDateTime(string _name, int _time, int _state)
        {
            // A _state other than 0, 1 or 2 leaves the expiry unchanged.
            switch (_state)
            {
                // Reading Response.Cookies by name creates the cookie if it is absent, so this
                // always succeeds.
                case 0: Sit.Current.Response.Cookies[_name].Expires = DateTime.Now.AddDays(_time); break;
                case 1: Sit.Current.Response.Cookies[_name].Expires = DateTime.Now.AddHours(_time); break;
                case 2: Sit.Current.Response.Cookies[_name].Expires = DateTime.Now.AddMinutes(_time); break;

            }
        }

        /// <summary>
        /// 清除Cookie
        /// </summary>
        public static void ClearCookie()
        {
            // This only drops cookies queued in this response; the browser keeps the ones it
            // already has.
            Sit.Current.Response.Cookies.Clear();
        }

        /// <summary>
        /// 清除Cookie
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        public static void ClearCookie(string _name)
        {
            // A date in the past tells the browser to delete the cookie; removing it from the
            // response alone would not.
            Sit.Current.Response.Cookies[_name].Expires = DateTime.Now.AddDays(-1);
        }

        /// <summary>
        /// 删除Cookie
        /// </summary>
        /// <param name="_name">Cookie的名字</param>
        public static void RemoveCookie(string _name)
        {
            // The indexer creates a missing cookie, so this check is always true.
            if (Sit.Current.Response.Cookies[_name] != null)
            {
                Sit.Current.Response.Cookies.Remove(_name);
            }
        }

        /// <summary>
        /// 删除Cookie集合下的值--或者删除Cookie集合
        /// </summary>
        /// <param name="_name">Cookie名字</param>
        /// <param name="_key">Cookie键</param>
        public static void RemoveCookie(string _name, string _key)
        {
            if (Sit.Current.Request.Cookies[_name] != null && Sit.Current.Request.Cookies[_name].Values.Count > 0)
            {
                // If the last key is being removed, the whole cookie is expired rather than sent
                // back empty.
                if (Sit.Current.Request.Cookies[_name].Values.Count == 1)
                {
                    Sit.Current.Response.Cookies[_name].Expires = DateTime.Now.AddDays(-1);
                }
                else
                {
                    HttpCookie __cookie = Sit.Current.Request.Cookies[_name];
                    __cookie.Values.Remove(_key);
                    // The request cookie, minus the key, is written back so the browser replaces
                    // its copy.
                    Sit.Current.Response.Cookies.Add(__cookie);
                }
            }
        }
    }
}
