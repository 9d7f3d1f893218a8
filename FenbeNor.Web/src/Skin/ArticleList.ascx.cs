/*
 * Shows the first listCount articles of one class, with a link to that class. The class comes from
 * the ClassID property. When ClassID is 0, the article class of the goods class in the "gcid"
 * query string is used, through GoodsSort. Titles are cut to titleLength, and the join date is
 * shown when showDate is set.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components;
	using FenbeNor.Components.WebBase;

	/// <summary>
	/// ArticleList 的摘要说明。
	/// </summary>
	public class ArticleList : CalveLiaControl
	{
		//文章分类 ID
		private int classID = 0;
		//每行显示的单元个数
		private int cellCount = 1;
		//正文截取长度
		private int titleLength = 20;
		//文章列表显示条数
		private int listCount = 10;
		//是否显示日期
		private bool showDate = false;
		//是否允许开启新窗口
		private bool isBlank = true;
	
		//商品分类ID
		int goodsClassID=0;
	
		#region 公共属性信息
		public int ClassID
		{
			get
			{
				return classID;
			}
			set
			{
				classID = value; 
			}
		}
		
		public int CellCount
		{
			get
			{
				return cellCount;
			}
			set
			{
				cellCount = value; 
			}
		}
		
		public int TitleLength
		{
			get
			{
				return titleLength;
			}
			set
			{
				titleLength = value; 
			}
		}
		
		public int ListCount
		{
			get
			{
				return listCount;
			}
			set
			{
				listCount = value; 
			}
		}
		
		public bool ShowDate
		{
			get{return showDate;}
			set{showDate = value;}
		}
		
		public bool IsBlank
		{
			get{return isBlank;}
			set{isBlank = value;}
		}
		#endregion
		
		protected Repeater ArticleDataList;
		protected HyperLink ArticleTitle;
		protected System.Web.UI.WebControls.Literal JoinDate;
		protected HyperLink ArticleClassLink;
		protected HyperLink ArticleClassName;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The goods-class lookup happens on every request, but data is bound only on the
			// first.
			if(classID == 0)
			{
				// A missing "gcid" gives 0. A non-numeric value makes Convert.ToInt32 throw.
				goodsClassID = Request.QueryString["gcid"] != null ? Convert.ToInt32(Request.QueryString["gcid"]):0;
				if(goodsClassID != 0)
				{
					GoodsSort gs = new GoodsSort(goodsClassID);
					classID = gs.ArticleClassID;
				}
			}
			if(!IsPostBack)
			{
				LoadData();
			}
		}
		
		private void LoadData()
		{
			//绑定文章分类超链接
			ArticleClass ac = new ArticleClass(classID);
			// Both the class name link and the class link point to page "1" of the class.
			BinderHyperLink(ArticleClassName,ac.Name,"../../" + UrlLink.GetArticleClassLink(ac.ID.ToString(),"1"),isBlank);
			BinderHyperLink(ArticleClassLink,"../../" + UrlLink.GetArticleClassLink(ac.ID.ToString(),"1"),null,isBlank,null);
			//获取文章信息
			Article article = new Article();
			// Only the first page of listCount rows is requested, with null as the first argument.
			FenbeNor.Components.Utility.PageDataSource pds = article.GetArticle(null,classID,listCount,1);
			//绑定数据列表
			if(pds.DataSource == null)
			{
				// A null source becomes an empty table, so the repeater binds zero rows.
				pds.DataSource = new DataTable(); 
			}		
			ArticleDataList.DataSource = pds.DataSource;
			ArticleDataList.DataBind();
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
			this.ArticleDataList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.ArticleDataList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		private void ArticleDataList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			//数据项绑定处理
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				DataRowView _drv = (DataRowView)e.Item.DataItem;
				
				BinderHyperLink((HyperLink)e.Item.FindControl("ArticleTitle"),Sit.Left(_drv["Title"].ToString(),titleLength),"../../" + UrlLink.GetArticleLink(_drv["ArticleID"].ToString())
					,isBlank);
				
				if(showDate)
				{
					// JoinDate goes through its string form and is parsed and printed as a short
					// date in the current culture.
					BinderLiteral((System.Web.UI.WebControls.Literal)e.Item.FindControl("JoinDate"),Convert.ToDateTime(_drv["JoinDate"].ToString()).ToShortDateString());
				}
		
			}
		}



	}
}
