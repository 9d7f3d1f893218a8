/*
 * Reads and edits guest-book messages through Provider or, when LeaveWord caching is enabled, by
 * filtering one full message table held in the cache under a host-prefixed key. InitData() with no
 * arguments loads that table for the single-message lookup, the per-email list and the replied
 * list. Insert, Update and Delete clear it after writing. Provider calls that take this instance
 * read their parameters from its fields, so those fields are set first.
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
/// Summary description for LeaveWord
/// </summary>
namespace FenbeNor.Components.Business {
	/// <summary>
	/// 留言本
	/// </summary>
	public class LeaveWord : DbBaseClass{
		private int			leaveID = 0;
		private string		nickName = "";
		private string		email = "";
		private string		telephone = "";
		private string		ip = "";
		private string		content = "";
		private string		replyContent = "";
		private bool		isReply = false;
		private DateTime	leaveDate = DateTime.Now;
		private DateTime	replyDate = DateTime.Now;
		private string      state="";
		private string dataLeaveWord=Sit.GetHostName() + "_dataLeaveWord";
		private string keywords="";
		public LeaveWord() {
			CheckCache();
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">编号</param>
		public LeaveWord(int id) {
			CheckCache();
			// leaveID is set first because both Provider.GetLeaveWord(this) and the cached lookup
			// read it from the instance.
			leaveID=id;
			if(isCache) {
				dataRow=LeaveWordCache();
			} else {
				dataRow=Provider.GetLeaveWord(this);
			}
			InitData(dataRow);
		}

		/// <summary>
		/// Looks up leaveID in the full table and returns the first matching row.
		/// </summary>
		private DataRow LeaveWordCache() {
			InitData();
			if(dataTable!=null) {
				dataRows=dataTable.Select("LeaveID="+leaveID);
					if(dataRows.Length>0) {
						dataRow=dataRows[0];
					}
			}
			return dataRow;
	   }
		
		/// <summary>
		/// Takes the table from the cache, or from Provider on a miss. A null table is not cached,
		/// so the next call asks Provider again.
		/// </summary>
		private void InitData() {
		dataCache=Cache.GetCache(dataLeaveWord);
			if(dataCache!=null) {
				dataTable=(DataTable)dataCache;
			} else {
				dataTable=Provider.GetLeaveWord();
				if(dataTable!=null) {
				  Cache.AddCache(dataLeaveWord,dataTable);
				}
			}
		}
		/// <summary>
		/// 初始化DataRow
		/// </summary>
		/// <param name="dr">DataRow</param>
		private void InitData(DataRow dr) {
			if(dr!=null) {
				leaveID=Convert.ToInt32(dr["LeaveID"]);
				nickName=dr["NickName"].ToString();
				email=dr["Email"].ToString();
				telephone=dr["Telephone"].ToString();
				ip=dr["IP"].ToString();
				content=dr["Content"].ToString();
				replyContent=dr["ReplyContent"].ToString();
				// IsReply is read with Convert.ToBoolean. State and Keywords are not loaded from
				// the row and keep their defaults.
				isReply=Convert.ToBoolean(dr["IsReply"]);
				leaveDate=Convert.ToDateTime(dr["LeaveDate"]);
				replyDate=Convert.ToDateTime(dr["ReplyDate"]);
			} else {
				haveError=true;
			}
		}
		/// <summary>
		/// 搜索留言
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable SearchLeaveWord() {
			// Searching always goes to Provider, whether caching is on or not.
			dataTable=Provider.SearchLeaveWord(this);
			return dataTable;
		}
		/// <summary>
		/// 获取留言列表
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable GetLeaveWords() {
			if(isCache) {
				dataTable=GetLeaveWordsCache();
			} else {
				dataTable=Provider.GetLeaveWord();
			}
			return Provider.GetLeaveWord();
		}

		private DataTable GetLeaveWordsCache() {
			InitData();
			return dataTable;
		}

		/// <summary>
		/// 获取指定提交者的留言内容
		/// </summary>
		/// <param name="userEmail">提交者Email地址</param>
		/// <returns>DataTable类型</returns>
		public DataTable GetTempLeaveWord(string userEmail) {
			// The value goes straight into the field, bypassing the Email setter's
			// GetReplacedSqlString. Both the cached filter and Provider.GetTempLeaveWord(this)
			// read it from there.
			email=userEmail;
         if(isCache) {
			 dataTable=GetTempLeaveWordCache();
		 } else {
			dataTable=Provider.GetTempLeaveWord(this);
		 }
		 return dataTable;
		}

		private DataTable GetTempLeaveWordCache() {
			InitData();
			if(dataTable!=null) {
			// Single quotes are doubled for the Select literal, and a null email counts as empty,
			// so O'Neil gives Email='O''Neil'. When nothing matches, the empty result still goes
			// through GetConvertDataRowToDataTable rather than becoming null.
			dataRows=dataTable.Select("Email='"+(email==null?"":email.Replace("'","''"))+"'");
			dataTable=Sit.GetConvertDataRowToDataTable(dataRows);
			}
			return dataTable;
		}
		/// <summary>
		/// 获取简要留言内容
		/// </summary>
		/// <returns>DataTable类型</returns>
		public DataTable GetIndexLeaveWord() {
			if(isCache) {
				dataTable=GetIndexLeaveWordCache();
			} else {
				dataTable=Provider.GetIndexLeaveWord();
			}
			return dataTable;			
		}

		private DataTable GetIndexLeaveWordCache() {
			InitData();
			if(dataTable!=null) {
			// Keeps only messages whose IsReply column is true.
			dataRows=dataTable.Select("IsReply = true");
			dataTable=Sit.GetConvertDataRowToDataTable(dataRows);
			} else {
				dataTable=null;
			}
			return dataTable;
		}
		/// <summary>
		/// 新增留言
		/// </summary>
		/// <returns></returns>
		public bool Insert() {
			// Returns true whatever Provider does, and the cache is cleared after the write.
			Provider.LeaveWordInsert(this);
			RemoveCache();
			return true;
		}

		/// <summary>
		/// 更新留言
		/// </summary>
		/// <returns></returns>
		public bool Update(){
			Provider.LeaveWordUpdate(this);
			RemoveCache();
			return true;
		}

		/// <summary>
		/// 删除留言
		/// </summary>
		/// <returns></returns>
		public bool Delete(){
			Provider.LeaveWordDelete(ID);
			RemoveCache();
			return true;
		}

		private void RemoveCache() {
			if(isCache) {
			  Cache.RemoveCache(dataLeaveWord);
			}
		}
		private void CheckCache() {
			CacheConfig cg=new CacheConfig();
			isCache=cg.CheckCache(CacheConfigNames.LeaveWord.ToString());
		}
		/// <summary>
		/// 编号
		/// </summary>
		public int ID {
			get {return leaveID;}
			set {leaveID=value;}
		}
		/// <summary>
		/// 对方昵称
		/// </summary>
		public string NickName {
			get {return nickName;}
			// These string setters store Sit.GetReplacedSqlString of the value, so the getters
			// return the replaced text.
			set {nickName=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 联系Email
		/// </summary>
		public string Email {
			get {return email;}
			set {email=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 联系电话/手机
		/// </summary>
		public string Telephone {
			get {return telephone;}
			set {telephone=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// IP地址
		/// </summary>
		public string IP {
			get {return ip;}
			set {ip=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 留言状态,0未处理,1已回复,2完毕
		/// </summary>
		public string State {
			get {return state;} 
			set {state=value;}
		}
		/// <summary>
		/// 留言内容
		/// </summary>
		public string Content {
			get {return content;}
			set {content=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 回复内容
		/// </summary>
		public string ReplyContent {
			get {return replyContent;}
			set {replyContent=Sit.GetReplacedSqlString(value);}
		}
		/// <summary>
		/// 是否已回复
		/// </summary>
		public bool IsReply {
			get {return isReply;}
			set {isReply=value;}
		}
		/// <summary>
		/// 留言日期
		/// </summary>
		public DateTime LeaveDate {
			get {return leaveDate;}
			set {leaveDate=value;}
		}
		/// <summary>
		/// 回复日期
		/// </summary>
		public DateTime ReplyDate {
			get {return replyDate;}
			set {replyDate=value;}
		}
		/// <summary>
		/// Keywords is stored exactly as given, with no filtering.
		/// </summary>
		public string Keywords {
			get {return keywords;}
			set {keywords=value;}
		}
	}
}
