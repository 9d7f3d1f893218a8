/*
 * Lists article classes whose parent id is 0. Under each one it nests an ArticleChildClass control
 * that receives this control's display settings. Page_Load also writes the name of the "acid"
 * class into the parent's HeaderTitle literal. PartialCaching keeps the rendered output for 300
 * seconds. While that cached output is served this code does not run, so the header title is set
 * only on requests that actually render the control.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components.Business;
	using FenbeNor.Components;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;
	
	/// <summary>
	/// ArticleClassList 的摘要说明。
	/// </summary>
	[PartialCaching(300)]
	public class ArticleClassList : CalveLiaControl
	{
		//类别列表显示个数
		private int listCount = 1;
		//公告标题显示长度
		private int titleLength = 10;
		//是否开启新窗口
		private bool isBlank = false;
		//列表样式
		private string showClass = "";
		//是否以DIV的方式
		private bool isDiv = false;
		
		//栏目ID
		int classID = 0;
		//当前页数
		private int page = 1;
	
		#region 公共属性信息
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
	
		public string ShowClass
		{
			get{return showClass;}
			set{showClass = value;}
		}
		public bool IsDiv
		{
			set{isDiv = value;}
		}
		#endregion
		
		protected HyperLink ArticleClassTitle;
		protected HyperLink ArticleClassRss;
		protected Repeater ArticleDataList;
		protected Panel ArticleChildClass;
		protected Literal HeaderTitle;
		protected Literal HeaderTitleRss;
		protected Literal HeaderBulletinDate;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			classID = Sit.GetID(Request.QueryString["acid"]);
			if(classID != 0)
			{
				ArticleClass ac = new ArticleClass(classID);
				// HeaderTitle is looked up in the parent control, not in this one.
				BinderLiteral((Literal)this.Parent.FindControl("HeaderTitle"),ac.Name);
			}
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
			this.ArticleDataList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.ArticleDataList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	
		//装载数据
		private void LoadData()
		{
			//获取文章分类信息
			ArticleClass ac = new ArticleClass();
			// Lists the child classes of parent id 0. The result is bound without a null check.
			dt = ac.GetArticleChildClass(0);
			ArticleDataList.DataSource = dt;
			ArticleDataList.DataBind();
		}
		
		private void ArticleDataList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			//数据项绑定处理
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				DataRowView _drv = (DataRowView)e.Item.DataItem;
				
				BinderHyperLink((HyperLink)e.Item.FindControl("ArticleClassTitle"),_drv["ClassName"].ToString(),"../../" + UrlLink.GetArticleClassLink(_drv["ClassID"].ToString(),page.ToString()),isBlank);
				
				BinderHyperLink((HyperLink)e.Item.FindControl("ArticleClassRss"),null,"../../" + UrlLink.GetArticleClassRssLink(_drv["ClassID"].ToString()),true);
				// Called once per data item, so each class gets its own child-class control.
				DataBound(_drv,e);
			}
		}
		
		private void DataBound(DataRowView _drv,RepeaterItemEventArgs e)
		{
			//文章子分类列表
			ArticleChildClass ac = (ArticleChildClass)LoadControl("ArticleChildClass.ascx");
			ac.ParentID = Convert.ToInt32(_drv["ClassID"]);
			ac.TitleLength = titleLength;
			ac.IsBlank = IsBlank;
			ac.ShowClass = showClass;
			// The child's ListCount setter raises values below 1 to 1.
			ac.ListCount = listCount;
			ac.IsDiv = isDiv;
			// Every item template must contain an "ArticleChildClass" panel, or the Add call fails
			// on null.
			Panel panel1 = (Panel)e.Item.FindControl("ArticleChildClass");
			panel1.Controls.Add(ac);
		}
	}
}
