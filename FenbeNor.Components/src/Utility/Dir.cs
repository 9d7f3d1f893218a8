/*
 * Holds one folder in two unrelated forms: a plain path string, or an array of path segments
 * together with a separately supplied long-form string. Which fields are filled depends on the
 * constructor used, and the rest keep their defaults: null, or an empty pathString.
 */
using System;
using System.IO;
using System.Security.Permissions;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Utility{
	public class Dir
	{
        private String name = null;
        private String[] paths = null;
        private String  path = null;
        private System.String  pathString = System.String.Empty;
        public Dir()
        {
        }

        public Dir(String path)
        {
            this.path = path;
        }

        public Dir(String[] path, System.String pathString)
        {
            // The last segment becomes Name, so an empty array throws here. Paths keeps the same
            // array reference, including that last segment.
            name = path[path.Length - 1];
            paths = path;
            this.pathString = pathString;
        }

        /// <summary>
        /// 得到文件夹名称
        /// </summary>
        /// <returns></returns>
        public String Name
        {
            get{
                return name;
            }
            set {
                name = value;
            }
        }

        /// <summary>
        /// 得到文件夹父目录
        /// </summary>
        /// <returns></returns>
        public String[] Paths
        {
            get{
                return paths;
            }
            set {
                paths = value;
            }
        }
        
        /// <summary>
        /// 得到父目录字符串
        /// </summary>
        /// <returns></returns>
        public System.String GetPath()
        {
            // Joins every segment with "/", e.g. {"a","b"} gives "a/b". paths stays null after the
            // parameterless or string constructor unless Paths is set first.
            return System.String.Join("/", paths);
        }

        /// <summary>
        /// 目录路径
        /// </summary>
        public String Path{ 
            get{
                return path;
            }
            set{
                path = value;
            }
        }
        /// <summary>
        /// 目录长路径表示形式
        /// </summary>
        /// <returns>返回目录长路径表示形式</returns>
       public System.String PathString
        {
			get {
				return pathString;
			}
        }
        
	}
}
