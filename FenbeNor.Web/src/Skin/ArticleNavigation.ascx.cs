/*
 * Shows the name and the navigation path of an article class. The class comes from the "acid"
 * query string, or from the ParentID of the article in "aid". Binding happens on first load only.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components.WebBase;
	
	/// <summary>
	/// ArticleNavigation 的摘要说明。
	/// </summary>
	public class ArticleNavigation : CalveLiaControl
	{
		protected Literal ClassName;
		protected Literal ANavigation;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				InitData();
			}
		}
	
		private void InitData()
		{
			//文章分类 ID
			int classID = Request.QueryString["acid"] == null?0:Convert.ToInt32(Request.QueryString["acid"]);
			//文章 ID
			int aid = Request.QueryString["aid"] == null?0:Convert.ToInt32(Request.QueryString["aid"]);
			
			// When "acid" is absent or 0, the article is loaded to find its class.
			if(classID == 0)
			{
				//获取文章信息
				FenbeNor.Components.Business.Article article = new FenbeNor.Components.Business.Article(aid);
				classID = article.ParentID;
			}
			
			// When no class id is found either way, both literals are left unbound.
			if(classID != 0)
			{
				ArticleClass ac = new ArticleClass(classID);
				BinderLiteral(ClassName,ac.Name);
				string acPath = ac.GetArticleClassPath();
				BinderLiteral(ANavigation,acPath);
			}
		}

	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
