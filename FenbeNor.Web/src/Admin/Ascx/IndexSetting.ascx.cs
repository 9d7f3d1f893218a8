/*
 * Admin form for home-page settings kept in IndexConfig: the title, meta description, meta
 * keywords and five counts (bulletins, recommended goods, recent goods, hot goods and search
 * results per page). On every request Page_Load attaches numeric-only key handlers to the count
 * boxes. On the first GET only, it fills the fields from a new IndexConfig, so posted values
 * survive until the click handler reads them. IndexSave_Click copies every field into a new
 * IndexConfig, calls Update, and shows a confirmation.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		默认首页设置 的摘要说明。
	/// </summary>
	public class IndexSetting : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.RequiredFieldValidator RIndexTitle;
		protected System.Web.UI.WebControls.RequiredFieldValidator RIndexMeta;
		protected System.Web.UI.WebControls.RequiredFieldValidator RIndexMetaKeyword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RBulletinCount;
		protected System.Web.UI.WebControls.RangeValidator RangeValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RRecommendGoodsCount;
		protected System.Web.UI.WebControls.RangeValidator RgRecommendGoods;
		protected System.Web.UI.WebControls.RequiredFieldValidator RRecentGoodsCount;
		protected System.Web.UI.WebControls.RangeValidator RgRecentGoods;
		protected System.Web.UI.WebControls.RequiredFieldValidator RHotGoodsCount;
		protected System.Web.UI.WebControls.RangeValidator RgHotGoods;
		protected System.Web.UI.WebControls.RequiredFieldValidator RSearchCountPerPage;
		protected System.Web.UI.WebControls.RangeValidator RgSearchGoods;
		protected System.Web.UI.HtmlControls.HtmlInputText IndexTitle;
		protected System.Web.UI.HtmlControls.HtmlTextArea IndexMeta;
		protected System.Web.UI.HtmlControls.HtmlTextArea IndexMetaKeywords;
		protected System.Web.UI.HtmlControls.HtmlInputText BulletinCount;
		protected System.Web.UI.HtmlControls.HtmlInputText RecommendGoodsCount;
		protected System.Web.UI.HtmlControls.HtmlInputText RecentGoodsCount;
		protected System.Web.UI.HtmlControls.HtmlInputText HotGoodsCount;
		protected System.Web.UI.WebControls.Button IndexSave;
		protected System.Web.UI.HtmlControls.HtmlInputText SearchCountPerPage;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			InitScript();
			if(!IsPostBack)
			{
				InitData();
			}
		}
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.IndexSave.Click += new System.EventHandler(this.IndexSave_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void InitScript()
		{
			// InputNum is a client function not defined here; returning its result from onkeydown
			// lets it cancel a key press.
			this.BulletinCount.Attributes.Add("onkeydown","return InputNum()"); 
			this.RecommendGoodsCount.Attributes.Add("onkeydown","return InputNum()"); 
			this.RecentGoodsCount.Attributes.Add("onkeydown","return InputNum()"); 
			this.HotGoodsCount.Attributes.Add("onkeydown","return InputNum()"); 
			this.SearchCountPerPage.Attributes.Add("onkeydown","return InputNum()"); 
		}

		private void InitData()
		{
            // Each count is stored as an integer and shown through ToString; the three text
            // settings are copied as they are.
            IndexConfig indexConfig=new IndexConfig();
			this.BulletinCount.Value=indexConfig.BulletinCount.ToString();
			this.RecommendGoodsCount.Value=indexConfig.RecommendGoodsCount.ToString();
			this.RecentGoodsCount.Value=indexConfig.RecentGoodsCount.ToString();
			this.HotGoodsCount.Value=indexConfig.HotGoodsCount.ToString();
			this.SearchCountPerPage.Value=indexConfig.SearchCountPerPage.ToString();
			this.IndexTitle.Value=indexConfig.IndexTitle;
			this.IndexMeta.Value=indexConfig.IndexMeta;
			this.IndexMetaKeywords.Value=indexConfig.IndexMetaKeywords;
		}

		/// <summary>
		/// The three text fields are assigned before the counts, but Update comes last. So if
		/// Convert.ToInt32 throws on a count such as "12a", nothing is written.
		/// </summary>
		private void IndexSave_Click(object sender, System.EventArgs e)
		{
			IndexConfig indexConfig=new IndexConfig();
			indexConfig.IndexTitle=IndexTitle.Value;
			indexConfig.IndexMeta=IndexMeta.Value;
			indexConfig.IndexMetaKeywords=IndexMetaKeywords.Value;
			indexConfig.BulletinCount=Convert.ToInt32(BulletinCount.Value);
			indexConfig.RecommendGoodsCount=Convert.ToInt32(RecommendGoodsCount.Value);
			indexConfig.RecentGoodsCount=Convert.ToInt32(RecentGoodsCount.Value);
			indexConfig.HotGoodsCount=Convert.ToInt32(HotGoodsCount.Value);
			indexConfig.SearchCountPerPage=Convert.ToInt32(SearchCountPerPage.Value);
			indexConfig.Update();
	       
			// Shown only after Update returns without an exception.
			MessageBox.Show(this.Page,"保存成功！");
		}
	}
}
