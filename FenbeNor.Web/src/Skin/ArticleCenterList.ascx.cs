/*
 * Lists one page of articles from the class in the "acid" query string in a Repeater, with page
 * links. Page_Load reads the class id on every request. LoadData fetches a PageDataSource for the
 * current page, stores its record count and hands it to LoadPageInfo, which adds the pager and
 * binds the repeater. ArticleDataList_ItemDataBound then counts items, closes a table row after
 * every cellCount items and appends empty cells after the item whose count equals recordCount.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
    using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;
	
	/// <summary>
	/// ArticleCenterList 的摘要说明。
	/// </summary>
	public class ArticleCenterList : CalveLiaControl
	{
		//文章分类 ID
		private int classID = 0;
		//每行显示的单元个数
		private int cellCount = 1;
		//正文截取长度
		private int titleLength = 50;
		//每页显示的列表数目
		private int pageSize = 10;
		//显示页数码的数目
		private int pageNumber = 5;
		//是否显示日期
		private bool showDate = false;
		//是否允许开启新窗口
		private bool isBlank = true;
		//列表样式
		private string showClass = "";
		
		//公告记录总条数
		private int recordCount = 0;
		//当前记录条数
		private int currentRecord = 0;
	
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
		
		/// <summary>
		/// ListCount is an alias of CellCount and reads and writes the same cellCount field.
		/// </summary>
		public int ListCount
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
		
		public int PageSize
		{
			get{return pageSize;}
			set{pageSize = value;}
		}
		
		public int PageNumber
		{
			get{return pageNumber;}
			set{pageNumber = value;}
		}
		
		public string ShowClass
		{
			get{return showClass;}
			set{showClass = value;}
		}
		#endregion
		
		protected Repeater ArticleDataList;
		protected HyperLink ArticleTitleRss;
		protected HyperLink ArticleTitle;
		protected Literal JoinDate;
		protected Panel PageInfo;
		protected System.Web.UI.WebControls.Literal NoDataList;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The query string replaces any ClassID set from markup, on postbacks too.
			classID = Sit.GetID(Request.QueryString["acid"]);
			if(!IsPostBack)
			{
				LoadData();
			}
		}
	
		/// <summary>
		/// Read again from Sit on each access rather than stored.
		/// </summary>
		private int CurrentPage
		{
			//当前页码
			get{return Sit.GetPageIndex();}
		}
		
		private void LoadData()
		{
			//获取文章信息
			Article article = new Article();
			PageDataSource pds = article.GetArticle(null,classID,PageSize,CurrentPage);
			// Stored before binding, because the item handler compares its running count against
			// it to find the last item.
			recordCount = pds.RecordCount;
			//装载分页控件和页面列表信息
			LoadPageInfo(pds);
		}
		
		private void LoadPageInfo(PageDataSource pds)
		{
			//添加页码链接信息
			PageInfo.Controls.AddAt(0,FenbeNor.Components.Utility.Pagination.Paging());
			
			Pagination pg = new Pagination();
			pg.PageSize = pds.PageSize; pg.PageNumber = PageNumber;
			// The page argument of the class link is the literal text "$Page$" rather than a
			// number.
			pg.RepeaterDataBind(ArticleDataList,pds,PageInfo,UrlLink.GetArticleClassLink( classID.ToString(),"$Page$"));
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
				currentRecord++;
				DataRowView _drv = (DataRowView)e.Item.DataItem;
				
				BinderHyperLink((HyperLink)e.Item.FindControl("ArticleTitle"),Sit.Left(_drv["Title"].ToString(),titleLength),"../../" + UrlLink.GetArticleLink(_drv["ArticleID"].ToString())
					,isBlank);
				
				if(ShowDate)
				{
					BinderLiteral((Literal)e.Item.FindControl("JoinDate"),Convert.ToDateTime(_drv["JoinDate"].ToString()).ToShortDateString());
				}
		
				// cellCount is the divisor here, so it must be at least 1. Example: with cellCount
				// 3, "</tr><tr>" is emitted after items 3 and 6.
				if(currentRecord%cellCount == 0)
				{
					e.Item.Controls.Add(new LiteralControl("</tr><tr>"));
				}
				//当是最后一行时，为最后的空白单元格画出边框线
				if(recordCount == currentRecord)
				{
					// cellCount empty cells are appended whatever the fill of the current row.
					// Example: cellCount 3 and recordCount 4 give "</tr><tr>" after item 3, then
					// item 4 followed by three empty cells.
					for(int i=0;i<cellCount;i++)
					{
						e.Item.Controls.Add(new LiteralControl("<td class='" + showClass + "'></td>"));
					}
				}
			}
		}



	}
}
