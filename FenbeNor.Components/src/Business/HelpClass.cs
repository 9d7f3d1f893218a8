/*
 * Reads and edits help categories through Provider or, when HelpClass caching is enabled, by
 * filtering one full category table held in the cache under a host-prefixed key. On that path
 * GetHelpClass serves both single lookups and the help menu. Each change clears the cached table
 * after the write, and deleting a category clears the help cache as well.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Configs;
/// <summary>
/// Summary description for HelpClass
/// </summary>
namespace FenbeNor.Components.Business {
	/// <summary>
	/// 　帮助分类
	/// </summary>
	public class HelpClass : DbBaseClass{
		private int			classID = 0;
		private string		className = "";
		private int			orders = 0;
		private DateTime	joinDate = DateTime.Now;
		private readonly string dataHelpClass=Sit.GetHostName() + "_dataHelpClass";
		/// <summary>
		/// Number of categories shown in the help menu, 7 by default. InitHelpMenuCache overwrites
		/// it with the number of rows it actually returns.
		/// </summary>
		private int listCount=7;
		public HelpClass() {
			CheckCache();
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="_classid">编号</param>
		public HelpClass(int _classid) {
			CheckCache();
			if(isCache) {
				dataRow=HelpClassCache(_classid);
			} else {
				dataRow=Provider.GetHelpClass(_classid);
			}
			InitData(dataRow);
		}

		/// <summary>
		/// Finds a category by ClassID in the full table. No table or no match gives null, which
		/// InitData turns into haveError.
		/// </summary>
		private DataRow HelpClassCache(int id) {
			dataTable=GetHelpClass();
			if(dataTable!=null) {
			dataRows=dataTable.Select("ClassID="+id);
				if(dataRows.Length>0) {
				dataRow=dataRows[0];
				} else {
					dataRow=null;
				}
		   } else {
				dataRow=null;
			}
			return dataRow;
		}
		/// <summary>
		/// 初始化DataRow
		/// </summary>
		/// <param name="dr">DataRow</param>
		private void InitData(DataRow dr) {
			if(dr!=null) {
				classID=Convert.ToInt32(dr["ClassID"]);
				className=dr["ClassName"].ToString();
				orders=Convert.ToInt32(dr["Orders"]);
				joinDate=Convert.ToDateTime(dr["JoinDate"]);
			} else {
				haveError=true;
			}
		}
		/// <summary>
		/// 获取帮助分类列表
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable GetHelpClass() {
			if(isCache) {
				dataTable=GetHelpClassCache();
			} else {
				dataTable=Provider.GetHelpClass();
			}
			return dataTable;
		}		

		private DataTable GetHelpClassCache() {
			dataCache=Cache.GetCache(dataHelpClass);
			if(dataCache==null) {
				dataTable=Provider.GetHelpClass();
				if(dataTable!=null) {
				  Cache.AddCache(dataHelpClass,dataTable);
				}
			} else {
				dataTable=(DataTable)dataCache;
			}
			return dataTable;
		}

        /// <summary>
        /// 转移分类排序
        /// </summary>
        /// <param name="commandName">分类排序命令</param>
		public void SwitchHelpClass(string commandName) {
			// Provider reorders the category using this instance and commandName, and the cache is
			// then cleared so the new order is read next time.
			Provider.SwitchHelpClass(this,commandName);
			MoveCache();
		}
		/// <summary>
		/// 初始化帮助菜单
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable InitHelpMenu(){
			if(isCache) {
			dataTable=InitHelpMenuCache();
			} else {
				dataTable=Provider.GetHelpClassTop(listCount);
			}
			return dataTable;
		}

		/// <summary>
		/// Takes all rows of the full table. With more rows than listCount, listCount is set to 7;
		/// otherwise it is set to the row count. Example: with the default 7, 12 rows give 7 menu
		/// rows, while 4 rows give 4 and leave listCount at 4 for later calls.
		/// </summary>
		private DataTable InitHelpMenuCache() {
			dataTable=GetHelpClass();
				if(dataTable!=null) {
					dataRows=dataTable.Select();
					if(dataRows.Length>listCount) {
						listCount=7;
					} else {
						listCount=dataRows.Length;
					}
					dataTable=Sit.GetConvertDataRowToDataTable(dataRows,listCount);
				} else {
					dataTable=null;
				}					
			return dataTable;
		}
		/// <summary>
		/// 新增帮助分类
		/// </summary>
		/// <returns></returns>
		public bool Insert(){
			Provider.HelpClassInsert(this);
			MoveCache();
			return true;
		}
		
		/// <summary>
		/// 编辑帮助分类
		/// </summary>
		/// <returns></returns>
		public bool Update(){
			Provider.HelpClassUpdate(this);
			if(isCache) {
			   Cache.RemoveCache(dataHelpClass);
			}
			return true;
		}

		/// <summary>
		/// 删除帮助分类
		/// </summary>
		/// <returns></returns>
		public bool Delete(){
			// Provider.HelpDeleteClass runs before the category itself is deleted, and the help
			// cache is cleared in between. The new Help instance clears it only when Help caching
			// is enabled.
			Provider.HelpDeleteClass(classID);
			new Help().MoveCache();
			Provider.HelpClassDelete(classID);
			MoveCache();
			return true;
		}
		private void CheckCache() {
			CacheConfig cg=new CacheConfig();
			isCache=cg.CheckCache(CacheConfigNames.HelpClass.ToString());
		}

		private void MoveCache() {
      if(isCache) {
			  Cache.RemoveCache(dataHelpClass);
		  }
		}
		/// <summary>
		/// 编号
		/// </summary>
		public int ID {
			get {return classID;}
			set {classID=value;}
		}
		/// <summary>
		/// 分类名称
		/// </summary>
		public string Name {
			get {return className;}
			// The name is stored after Sit.GetReplacedSqlString.
			set {className=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 排序
		/// </summary>
		public int Orders {
			get {return orders;}
			set {orders=value;}
		}
		/// <summary>
		/// 加入日期
		/// </summary>
		public DateTime JoinDate {
			get {return joinDate;}
			set {joinDate=value;}
		}
		/// <summary>
		/// 首页显示条数
		/// </summary>
		public int ListCount{
			get {
				return listCount;
			}
			set {
				listCount=value;
			}
		}
	}
}
