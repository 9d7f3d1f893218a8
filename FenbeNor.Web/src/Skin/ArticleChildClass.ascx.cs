/*
 * Lists the child article classes of ParentID in a Repeater. Each item gets a title link cut to
 * TitleLength and an RSS link. Unless IsDiv is set, items are laid out as table rows of ListCount
 * cells, and the last row is padded with empty cells. ArticleClassList creates this control
 * through LoadControl and sets its properties before adding it to a panel, so the properties are
 * in place when this control's Load binds the data.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components.Business;
	using FenbeNor.Components;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;
	using System.Web.UI;
	
	/// <summary>
	/// ArticleChildClass 的摘要说明。
	/// </summary>
	public class ArticleChildClass : CalveLiaControl
	{
		//类别列表显示个数
		private int listCount = 1;
		//公告标题显示长度
		private int titleLength = 20;
		//是否开启新窗口
		private bool isBlank = false;
		//列表样式
		private string showClass = "";
		//父类别ID
		private int parentID = 0;
		
		//公告记录总条数
		private int recordCount = 0;
		//当前记录条数
		private int currentRecord = 0;
	
		//当前页数
		private int page = 1;
		//是否以DIV的方式
		private bool isDiv = false;
	
	
		#region 公共属性信息
		public int ListCount
		{
			get{return listCount;}
			// Values below 1 are raised to 1, which keeps the modulo divisor in the item handler
			// nonzero.
			set
			{
				listCount = value;
				if(listCount < 1)
					listCount = 1;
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
		
		public bool IsBlank
		{
			get
			{
				return isBlank;
			}
			set
			{
				isBlank = value; 
			}
		}
	
		public int ParentID
		{
			get{return parentID;}
			set{parentID = value;}
		}
	
		public string ShowClass
		{
			get{return showClass;}
			set{showClass = value;}
		}
		
		/// <summary>
		/// Write-only; only the item handler reads the field.
		/// </summary>
		public bool IsDiv
		{
			set{isDiv = value;}
		}
		
		#endregion
		
		protected Repeater ArticleDataList;
		protected HyperLink ArticleClassTitle;
		protected HyperLink ArticleClassRss;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				LoadData();
			}
		}
		
		//装载数据
		private void LoadData()
		{
			//获取文章分类信息
			ArticleClass ac = new ArticleClass();
			dt = ac.GetArticleChildClass(ParentID);
			// A null result becomes an empty table, so the count and the binding work with zero
			// rows.
			if(dt==null)
				dt = new DataTable();
			// Set before DataBind, because the item handler needs the total to recognise the last
			// item.
			recordCount = dt.Rows.Count;
			ArticleDataList.DataSource = dt;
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
				currentRecord++;
				DataRowView _drv = (DataRowView)e.Item.DataItem;
				
				// page is never changed in this class, so class links always point to page 1.
				BinderHyperLink((HyperLink)e.Item.FindControl("ArticleClassTitle"),Sit.Left(_drv["ClassName"].ToString(),titleLength),"../../" + UrlLink.GetArticleClassLink(_drv["ClassID"].ToString(),page.ToString()),isBlank);
				
				// The RSS link gets no text and always opens in a new window.
				BinderHyperLink((HyperLink)e.Item.FindControl("ArticleClassRss"),null,"../../" + UrlLink.GetArticleClassRssLink(_drv["ClassID"].ToString()),true);
				//如是以Div方式来现实,那么这里的现实代码将不应该存在
				if(!isDiv)
				{
					if(currentRecord%listCount == 0)
					{
						e.Item.Controls.Add(new LiteralControl("</tr><tr>"));
					}
					//当是最后一行时，为最后的空白单元格画出边框线
					if(recordCount == currentRecord)
					{
						int td_num; 
						// Example with listCount 4: for 2 records, 4 - 2 = 2 padding cells. For 6
						// records, 6 % 4 = 2, so 2 cells. For 8 records, 8 % 4 = 0, so 4 cells
						// fill the row just opened by "</tr><tr>".
						if(recordCount <= listCount)
						{
							td_num = listCount - recordCount;
						}
						else
						{
							td_num = listCount - currentRecord%listCount;
						}
						for(int i=0;i<td_num;i++)
						{
							e.Item.Controls.Add(new LiteralControl("<td class='" + showClass + "'></td>"));
						}
					}
				}
			}
		}
	}
}
