using System;
using System.Web;
using System.Web.Caching;
namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// 描述：Cache 数据缓存，Cookie,操作控制类
    /// </summary>


    #region Cache 操作类
    public class Cache
    {
        /// <summary>
        /// 缓存有效时间 秒
        /// </summary>
        private static double CacheTime = 300000;

        /// <summary>
        /// 缓存的键名
        /// </summary>
        private static string CacheKey = DateTime.Now.ToString();

        /// <summary>
        /// 描述：缓存添加
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="_value">值</param>
        public static void AddCache(string key, object _value)
        {
            // Site-wide values expire after CacheTime seconds of no reads, not at a fixed time.
            AddCache(key, _value, false);
        }

        /// <summary>
        /// 描述：缓存添加
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="_value">值</param>
        /// <param name="isDebug">是否开启debug模式</param>
        public static void AddCache(string key, object _value, bool isDebug)
        {
            AddCache(key, _value, CacheTime, isDebug);
        }


        /// <summary>
        /// 描述：缓存添加
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="_value">值</param>
        /// <param name="_time">时间 单位为秒</param>
        public static void AddCache(string key, object _value, double _time)
        {
            AddCache(key, _value, _time, false);
        }

        public static void AddCache(string key, object _value, double _time, bool isDebug)
        {
            // With isDebug true nothing is ever stored, whatever the debugging state; a null value
            // is skipped in either mode.
            if (isDebug)
            {
                if (Sit.Current != null && Sit.Current.IsDebuggingEnabled) return;
            }
            else if (_value != null)
            {
                // Every key is prefixed with CacheKey, set once per process from the current time,
                // so entries from an earlier run of the application are never found under the same
                // key.
                HttpRuntime.Cache.Insert(CacheKey + key, _value, null, DateTime.MaxValue, TimeSpan.FromSeconds(_time));
            }
        }


        /// <summary>
        /// 描述：获取缓存对象
        /// </summary>
        /// <param name="key">键</param>
        /// <returns>返回值</returns>
        public static object GetCache(string key)
        {
            // Reads must use the same prefix as AddCache, or the lookup misses.
            key= CacheKey + key;
            return HttpRuntime.Cache[key];
        }

        /// <summary>
        /// 描述：删除缓存键
        /// </summary>
        /// <param name="key">键</param>
        public static void RemoveCache(string key)
        {
            key = CacheKey + key;
            // The entry is removed through both the request context's cache and HttpRuntime.Cache,
            // and removing a missing key is harmless.
            if (Sit.Current != null)  Sit.Current.Cache.Remove(key);
            HttpRuntime.Cache.Remove(key);
        }

        /// <summary>
        /// 获取缓存对象
        /// </summary>
        public static System.Web.Caching.Cache Caches
        {
            get { return HttpRuntime.Cache; }
        }


        /// <summary>
        /// 添加当前页面缓存--生命周期为当前引发请求到处理完成
        /// </summary>
        /// <param name="key">键</param>
        /// <param name="_value">存储对象</param>
        public static void AddCurrent(string key, object _value)
        {
            // Items lives only for the current request; Sit.Current must not be null here, so this
            // fails outside a request.
            Sit.Current.Items[(CacheKey + key)] = _value;
        }
        /// <summary>
        /// 获取当前页面缓存--生命周期为当前引发请求到处理完成
        /// </summary>
        /// <param name="key">键</param>
        /// <returns>返回对象</returns>
        public static object GetCurrent(string key)
        {
            return Sit.Current.Items[(CacheKey + key)];
        }
    }
    #endregion
}
