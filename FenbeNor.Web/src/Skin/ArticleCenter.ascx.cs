/*
 * Sets the page header title to the name of the article class taken from the "acid" query string.
 * This happens on first load only, so postbacks keep the title from view state.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;

	/// <summary>
	/// ArticleCenter 的摘要说明。
	/// </summary>
	public class ArticleCenter : CalveLiaControlFullPage
	{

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
			int acid = Sit.GetID(Request.QueryString["acid"]);
			// When the id is 0, no class is loaded and the header title is left as it is.
			if(acid != 0)
			{
				ArticleClass ac = new ArticleClass(acid);
				BinderLiteral(HeaderTitle,ac.Name);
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
