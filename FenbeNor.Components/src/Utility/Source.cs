/*
 * Reads text resources embedded in this assembly, removes block comments and splits the text into
 * entries on the "|||" separator. GetConfig and GetJs name the two resources used.
 * GetJsForHashTable pairs the script entries, by position, with the values of the JSFunction enum
 * and keeps the resulting table in the cache, so the resource is parsed once until that entry is
 * evicted.
 */
using System;
using System.Reflection;
using System.IO;
using System.Collections;
using System.Text.RegularExpressions;

namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// 数据来源
    /// </summary>
    public class Source
    {
        private static string splitStr = "|||";
        private static string GetJsForHashTableSN = "GetJsForHashTable";
        private static string JSFunctionLocation = "FenbeNor.Components.Utility.JSFunction";
        /// <summary>
        /// 获取指定的Source的文本文件
        /// </summary>
        /// <param name="nameSpace">nameSpace名称</param>
        /// <returns>数组内容，内容用|||分割</returns>
        public static string[] GetSource(string nameSpace)
        {

            string[] sc = null;
            StreamReader m;
            try
            {
                 // GetManifestResourceStream gives null for an unknown name and StreamReader then
                 // throws, so a wrong resource name surfaces as an exception rather than as a null
                 // result.
                 m = new StreamReader(
                    Assembly.GetExecutingAssembly().GetManifestResourceStream(nameSpace),
                                Sit.CurrentEncoding);
            }
            catch
            {
                throw;
            }
           
            if (m != null)
            {
                string configs = m.ReadToEnd();
                m.Close();
                // A line break just before a separator is removed, so an entry written on its own
                // line does not end with \r\n.
                configs = configs.Replace("\r\n|||", "|||").Replace("\r\n||", "||");
                sc = Sit.Split(FilteComment(configs), splitStr);
            }


            return sc;
        }
        /// <summary>
        /// 获取配置资料
        /// </summary>
        /// <returns></returns>
        public static string[] GetConfig()
        {
            string[] sc = GetSource("FenbeNor.Components.Config.txt");
            return sc;
        }

        /// <summary>
        /// 获取Js代码数组
        /// </summary>
        /// <returns></returns>
        public static string[] GetJs()
        {
            string[] sc = GetSource("FenbeNor.Components.JsFunction.txt");
            return sc;
        }


        /// <summary>
        /// 把js函数放到HashTable
        /// </summary>
        /// <returns></returns>
        public static Hashtable GetJsForHashTable()
        {
           
            return GetJsForHashTableForPrivate();


        }

        private static Hashtable GetJsForHashTableForPrivate()
        {
            Hashtable table = null;
            Object obj = Cache.GetCache(GetJsForHashTableSN);
            if (obj==null)
            {
                string[] sc = Source.GetJs();
                table = new Hashtable();
                if (sc != null)
                {
                    int i = 0;
                    // Enum.GetValues returns the members in ascending value order, and the i-th
                    // entry of the file goes to the i-th member. Members beyond the file's entries
                    // get an empty string, and surplus entries are ignored.
                    foreach (JSFunction jf in Enum.GetValues(Type.GetType(JSFunctionLocation)))
                    {
                        string js = "";
                        if (i < sc.Length)
                        {
                            js = sc[i];
                        }
                        table[jf] = js;
                        i++;
                    }
                }
                // The table is cached even when the resource gave no entries; in that case it
                // stays empty.
                obj = table;
                Cache.AddCache(GetJsForHashTableSN, obj);
            }
            if (table == null)
            {
                table = (Hashtable)obj;
            }

            return table;
        }

        /// <summary>
        /// 去掉内容中的注释
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string FilteComment(string input)
        {
            return Regex.Replace(input,
                @"/\*[^\*/]{0,}\*/","");
        }
    }
}
