/*
 * Renders an advanced goods search control. On every request it fills the header title and today's
 * date. On the first load only, it binds the goods-class drop-down and preselects the "gc" query
 * value. It then registers three client scripts: a popup calendar set up with Chinese labels, a
 * `con` array, and search functions taken from `Source.GetJsForHashTable`.
 */
namespace FenbeNor.Web.Skin 
{
	using System;
	using System.Collections;
	using System.Web;
	using System.Text;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components.WebBase;
	using FenbeNor.WebControlLibrary;



	/// <summary>
	///		SeniorSearch 的摘要说明。
	/// </summary>
	public class SeniorSearch : CalveLiaControl 
	{
		protected System.Web.UI.WebControls.DropDownList ClassName;
		protected System.Web.UI.WebControls.Literal HeaderTitle;
		protected System.Web.UI.WebControls.Literal HeaderBulletinDate;


		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderLiteral(HeaderTitle, Language.SeniorSearchGoods_PageTitle);
			// The "d" format gives the short date pattern of the current culture, so the header
			// shows only the date.
			BinderLiteral(HeaderBulletinDate, DateTime.Now.ToString("d"));
			// 在此处放置用户代码以初始化页面
			if (!IsPostBack)
			{
				GoodsSort.DropDownListBind(ClassName);
				// FindByValue is checked first because setting SelectedValue to a value missing
				// from the list throws; an unknown "gc" simply leaves the default selection.
				if (Request.QueryString["gc"] != null && ClassName.Items.FindByValue(Request.QueryString["gc"]) != null)
				{
					ClassName.SelectedValue = Request.QueryString["gc"];
				}
			}
			// Registered scripts are not kept between requests, so both run on postbacks as well
			// as first loads.
			InitCalendar();
			InitSearch();
		}


		private void InitSearch()
		{
			StringBuilder sb = new StringBuilder();
			//js 定义查询控件
			sb.Append("<script>var con = new Array();");
			// Maps the server ID to the rendered client ID so search script can find the drop-down
			// by its short name.
			sb.Append("con['" + ClassName.ID + "'] = '" + ClassName.ClientID + "';");
			sb.Append("</script>");
			Page.RegisterStartupScript("con", sb.ToString());

			// The search functions are built only if no control on the page has registered
			// "search" yet, which avoids building the hashtable twice.
			if (!this.Page.IsStartupScriptRegistered("search"))
			{
				//生成查询Hash表
				Hashtable ht = Source.GetJsForHashTable();
				//弹起 js
				sb = new StringBuilder();
				sb.Append("<script>");
				sb.Append(ht[JSFunction.Search]);
				sb.Append(ht[JSFunction.GetExStr]);
				sb.Append("</script>");
				Page.RegisterStartupScript("search", sb.ToString());
			}
		}



		/// <summary>
		/// 初始化生成日历。
		/// </summary>
		private void InitCalendar()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<script >");
			sb.Append("var oCalendarChs= new PopupCalendar('oCalendarChs');");
			sb.Append("oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');");
			sb.Append("oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');");
			sb.Append("oCalendarChs.oBtnTodayTitle='今天';");
			sb.Append("oCalendarChs.oBtnCancelTitle='取消';");
			sb.Append("oCalendarChs.Init();");
			sb.Append("</script>");

			string strScript=sb.ToString();
			
			// The script block calls PopupCalendar immediately, so that constructor must already
			// be defined by script loaded earlier in the page.
			Page.RegisterClientScriptBlock("Setfirstfocus",strScript);//注册客户端脚本
		}
		
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the Load event can fire.
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
