/*
 * Reads and edits help entries, either directly through Provider or, when CacheConfig enables Help
 * caching, by filtering one full help table held in the cache. On the cached path every lookup,
 * list and search starts from GetHelp, and Insert, Update and Delete clear that table so the next
 * read reloads it. Query methods overwrite the inherited dataTable, dataRows and dataRow, so an
 * instance keeps only its latest result.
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
/// Summary description for Help
/// </summary>
namespace FenbeNor.Components.Business {
	/// <summary>
	/// 帮助
	/// </summary>
	public class Help : DbBaseClass {		
		private int			helpID = 0;
		private int			classID = 0;
		private string		helpTitle = "";
		private string		helpContent = "";
		private DateTime	joinDate = DateTime.Now;
		private string 		key = "";
		/// <summary>
		/// Prefixing the host name gives each host its own cache entry.
		/// </summary>
		private readonly string dataHelp=Sit.GetHostName() + "_dataHelp";
		/// <summary>
		/// Whether this instance uses the cached path is decided once, here in the constructor.
		/// </summary>
		public Help() {
			CheckCache();
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">编号</param>
		public Help(int id) {
			CheckCache();
			if(isCache) {
				dataRow=HelpCache(id);
			} else {
			dataRow=Provider.GetHelp(id);
			}
			InitData(dataRow);
		}

		/// <summary>
		/// Finds the entry by HelpID in the full table. No table or no match returns null, which
		/// InitData turns into haveError.
		/// </summary>
		private DataRow HelpCache(int id) {
			dataTable=GetHelp();
			if(dataTable!=null) {
			dataRows=dataTable.Select("HelpID="+id);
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
				helpID=Convert.ToInt32(dr["HelpID"]);
				classID=Convert.ToInt32(dr["ClassID"]);
				helpTitle=dr["HelpTitle"].ToString();
				helpContent=dr["HelpContent"].ToString();
				joinDate=Convert.ToDateTime(dr["JoinDate"]);
			} else {
				haveError=true;
			}
		}
		/// <summary>
		/// 获取帮助列表
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable GetHelps() {
			// A non-empty Key, set through the Key property, turns the listing into a title
			// search.
			if(key!="") {
				dataTable=SearchHelp();
			} else {
				dataTable=GetHelp();
				}
			return dataTable;
		}			
		/// <summary>
		/// 获取帮助列表
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable GetHelp() {
			if(isCache) {
				dataTable=GetHelpsCache();
			} else {
				dataTable=Provider.GetHelp();
			}
			return dataTable;
		}

		private DataTable GetHelpsCache() {
			dataCache=Cache.GetCache(dataHelp);
			// A null table from Provider is not cached, so the next call asks Provider again.
			if(dataCache==null) {
				dataTable=Provider.GetHelp();
				if(dataTable!=null) {
				  Cache.AddCache(dataHelp,dataTable);
				}
			} else {
				dataTable=(DataTable)dataCache;
			}
			return dataTable;
		}
		/// <summary>
		/// 搜索帮助
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable SearchHelp() {
			if(isCache) {
				dataTable=SearchHelpCache();
			} else {
			dataTable=Provider.SearchHelp(this);
			}
			return dataTable;
		}
		private DataTable SearchHelpCache() {
			dataTable=GetHelp();
			if(dataTable!=null) {
			// The keyword becomes a LIKE pattern on HelpTitle in DataTable.Select. No match gives
			// null rather than an empty table.
			dataRows=dataTable.Select("HelpTitle like '%"+key+"%'");
				if(dataRows.Length>0) {
				dataTable=Sit.GetConvertDataRowToDataTable(dataRows);
				} else {
					dataTable=null;
				}
		   } else {
				dataTable=null;
			}
			return dataTable;
		}

		/// <summary>
		/// 获取帮助分类和帮助的DataTable对象
		/// </summary>
		/// <returns></returns>
		public DataTable GetHelpClassAndHelp() {
			return Provider.GetHelpClassAndHelp();
		}
		/// <summary>
		/// 获取指定分类的帮助
		/// </summary>
		/// <param name="id">帮助分类编号</param>
		/// <returns></returns>
		public DataTable GetClassHelp(int id){
			// The id is kept in classID because the cached filter reads it from there, so the call
			// also changes this instance's ClassID.
			classID=id;
			if(isCache) {
			dataTable=GetClassHelpCache();
			} else {
			dataTable=Provider.GetClassHelps(classID);
			}
			return dataTable;
		}
		private DataTable GetClassHelpCache() {
			dataTable=GetHelp();
			if(dataTable!=null) {
			dataRows=dataTable.Select("ClassID="+classID);
				if(dataRows.Length>0) {
					dataTable=Sit.GetConvertDataRowToDataTable(dataRows);
				} else {
					dataTable=null;
				}
		   } else {
				dataTable=null;
			}
			return dataTable;
		}
		/// <summary>
		/// 新增帮助
		/// </summary>
		/// <returns></returns>
		public bool Insert(){
			// Returns true whatever Provider does; the cache is cleared after the write.
			Provider.HelpInsert(this);			
			MoveCache();
			return true;
		}

		/// <summary>
		/// 更新帮助
		/// </summary>
		/// <returns></returns>
		public bool Update(){
			Provider.HelpUpdate(this);
			MoveCache();
			return true;
		}

		/// <summary>
		/// 删除帮助
		/// </summary>
		/// <returns></returns>
		public bool Delete(){
			Provider.HelpDelete(ID);
			MoveCache();
			return true;
		}
				
		/// <summary>
		/// Internal so that HelpClass.Delete can clear the help cache. It does nothing when this
		/// instance has Help caching off.
		/// </summary>
		internal void MoveCache() {
      if(isCache) {
			Cache.RemoveCache(dataHelp);
      }
		}
		private void CheckCache() {
			CacheConfig cg=new CacheConfig();
			isCache=cg.CheckCache(CacheConfigNames.Help.ToString());
		}

		/// <summary>
		/// 编号
		/// </summary>
		public int ID {
			get {return helpID;}
			set {helpID=value;}
		}

		/// <summary>
		/// 帮助分类
		/// </summary>
		public int ClassID {
			get {return classID;}
			set {classID=value;}
		}

		/// <summary>
		/// 标题
		/// </summary>
		public string Title {
			get {return helpTitle;}
			// Title and Content are stored after Sit.GetReplacedSqlString, so the getters return
			// the replaced text.
			set {helpTitle=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 内容
		/// </summary>
		public string Content {
			get {return helpContent;}
			set {helpContent=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 添加日期
		/// </summary>
		public DateTime JoinDate {
			get {return joinDate;}
			set {joinDate=value;}
		}
		/// <summary>
		///搜索关键字
		/// </summary>
		public string Key {
			get {return key;}
			set{key=Sit.GetFilterSql( value);}
		}
		}
	}
