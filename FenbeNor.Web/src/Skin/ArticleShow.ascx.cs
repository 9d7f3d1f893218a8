/*
 * Displays one article from the "aid" query string. On first load it increments the article's
 * browse count, then fills the header title, keywords and description and the article's title,
 * content, date and view count.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;

	/// <summary>
	/// ArticleShow 的摘要说明。
	/// </summary>
	public class ArticleShow : CalveLiaControlFullPage
	{
		protected Literal ArticleJoinDate;
		protected Literal ArticleTitle;
		protected Literal BrowseTime;
		protected HyperLink ArticleList;
		protected Literal ArticleContent;
	
		private int aid = 0;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			aid = Request.QueryString["aid"] != null ? Convert.ToInt32(Request.QueryString["aid"]):0;
			// Postbacks skip LoadData, so only the first request of a visit counts as a view.
			if(!IsPostBack)
			{
				LoadData();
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
	
		private void LoadData()
		{
			//获取文章信息
			Article article = new Article(aid);
			//设置文章浏览次数
			article.SetBrowseTime();
			//绑定Meta信息
			BinderLiteral(HeaderTitle,article.Title);
			BinderLiteral(HeaderKeyWords,article.Keyword);
			BinderLiteral(HeaderDescription,article.Description);
			
			BinderLiteral(ArticleTitle,article.Title);
			BinderLiteral(ArticleContent,article.Content);
			BinderLiteral(ArticleJoinDate,article.JoinDate.ToShortDateString());
			// The count shown is read after SetBrowseTime has been called.
			BinderLiteral(BrowseTime,article.BrowseTime.ToString());
			
			// The list link is fixed to ArticleCenter.aspx and opens in the same window.
			BinderHyperLink(ArticleList,null,"../../ArticleCenter.aspx",false);
		}

	}
}
