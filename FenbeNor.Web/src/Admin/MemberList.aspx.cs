/*
 * Admin member list with keyword search, paging, links to login history and confirmed deletion.
 * Page_Load checks the user-admin permission and then calls InitData on every request. InitData
 * picks LoadSearch for a non-blank keyword and LoadData otherwise. Both fill the inherited Dt
 * table before BindData, and li_ItemCreated reads that table's row count when it builds the
 * Pagination control. Page and keyword are carried in query strings so pages linked from here can
 * return to the same view.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// MemberList 的摘要说明。
	/// </summary>
	public class MemberList : CalveLiaAdminPage
	{

		#region 页面控件
		protected System.Web.UI.WebControls.DataGrid li;
		protected System.Web.UI.HtmlControls.HtmlInputText KeyWord;
		protected System.Web.UI.HtmlControls.HtmlInputButton Search;
		protected System.Web.UI.WebControls.RequiredFieldValidator RKeyWord;

		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		#endregion

		#region 页面加载事件
		private void Page_Load(object sender, System.EventArgs e)
		{
			// The permission check runs before any data is loaded.
			CheckAuth(AuthorityName.AdminUser);
			InitData();

        }
		#endregion		

		#region 绑定数据
		private  void InitData()
		{
			// Trim means a keyword of only spaces counts as empty and shows the full list.
			if(KeyWord.Value.Trim() != "")
				LoadSearch();
			else
				LoadData();
		}
		#endregion

		#region 获取搜索信息
		private  void LoadSearch()
		{
			User user=new User();
			user.Key = KeyWord.Value;
			Dt = user.SearchUser();
			BindData(Dt);
		}
		#endregion

		#region 绑定数据~从库里获取数据@LoadData
		private  void LoadData()
		{
			User user=new User();
			if(! IsPostBack)
			{
				if(Request.QueryString["Page"]!=null)
				{
					// Page is 1-based in the query: Page=2 gives index 1. It is read independently
					// of key.
					li.CurrentPageIndex =Convert.ToInt32(Request.QueryString["Page"])-1;
				}
				// A key on the first request both refills the search box and filters the result.
				if(Request.QueryString["key"]!=null)
				{
					KeyWord.Value =  Request.QueryString["key"].ToString();
                    user.Key = Request.QueryString["key"].ToString();
					Dt = user.SearchUser();
				}
				else
				{
					Dt = user.GetUsersAndGroup();
				}
			}
			else
			{
				// Postbacks reach here only with a blank keyword, so they show all users and
				// groups.
				Dt = user.GetUsersAndGroup();
			}
			BindData(Dt);
		}
		#endregion

		#region 绑定数据源BindData
		private  void BindData(DataTable dt)
		{
			li.DataSource = dt;
			// DataKeyField makes the grid's DataKeys hold each row's UserID.
			li.DataKeyField = "UserID";
			// The page index is passed through Sit.GetCurrentPage with the new table before
			// binding.
			li.CurrentPageIndex = Sit.GetCurrentPage(li,dt);
			li.DataBind();
		}
		#endregion

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.li.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemCreated);
			this.li.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_ItemCommand);
			this.li.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemDataBound);
			this.Search.ServerClick += new System.EventHandler(this.Search_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 列表数据绑定
		private void li_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			//绑定前对删除按钮做处理
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Sit.SetRowColor(e);
				Drv = (DataRowView)e.Item.DataItem;//将item对象赋到Drv
				TableCell tcell = e.Item.Cells[e.Item.Cells.Count-1];
				// The last cell's first control is taken as the delete LinkButton, and the first
				// cell's text as the user id.
				LinkButton Del = (LinkButton)tcell.Controls[0];
				Del.CommandName ="Del";
				Del.CommandArgument =  e.Item.Cells[0].Text;
				Del.Attributes.Add("onclick","return confirm('您确定要删除这个会员吗？')");
				// The second-to-last cell holds the login-history hyperlink.
				tcell = e.Item.Cells[e.Item.Cells.Count-2];
				HyperLink hp = (HyperLink)tcell.Controls[0];

				// A LoginCount of "0" disables the link and explains why in its tooltip. Any other
				// value links to UserLogInfo.aspx with the uid, the 1-based page and the keyword.
				if(Drv["LoginCount"].ToString() == "0")	//判断是否删除过
				{
					hp.Enabled = false;
					hp.Attributes.Add("title","您已将此会员的登录信息全部删除！");
				}
				else
				{
					hp.NavigateUrl = "UserLogInfo.aspx?uid=" + e.Item.Cells[0].Text
						+ "&Page=" + (li.CurrentPageIndex + 1).ToString()
						+ "&key=" + (KeyWord.Value).ToString();
				}
			}
		}        

		#endregion

		#region 运行命令
		private void li_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// Rows whose first cell is empty are ignored, and no rebind happens for them.
			if(e.Item.Cells[0].Text != null && e.Item.Cells[0].Text != "")
			{
				User user = new User(Convert.ToInt32(e.Item.Cells[0].Text));
				if(e.CommandName == "Del")
				{
					// Only the "Del" command deletes, but every command with an id rebinds.
					user.Delete();
				}
				InitData();	//重新绑定
			}
		}
		#endregion 

		#region 列表绑定前处理
		private void li_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//绑定分页控件
			if(e.Item.ItemType == ListItemType.Pager)
			{
				Pagination pg = new Pagination();
				// With Dt unset in this request the pager gets 0 records.
				pg.TotalRecord =Dt != null?Dt.DefaultView.Count:0;
				pg.CurrentPageIndex = li.CurrentPageIndex+1;  
				pg.PageSize =li.PageSize;
				pg.ChangePageClick +=new CommandEventHandler(pg_ChangePageClick);
				pg.SelectedChangePage +=new EventHandler(pg_SelectedChangePage);
				pg.EnableViewState=true;
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg);
			}
		}
		#endregion

		#region 翻页
		private void pg_ChangePageClick(object sender, CommandEventArgs e)
		{
			// Paging changes the index and then reruns InitData, which keeps the current keyword.
			li.CurrentPageIndex =Convert.ToInt32(e.CommandArgument);
			InitData();
		}
		#endregion

		#region 换政页
		private void pg_SelectedChangePage(object sender, EventArgs e)
		{
			// The sender is Pagination's drop-down, and its value becomes the page index.
			li.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
			InitData();
		}
		#endregion

		#region 搜索
		private void Search_ServerClick(object sender, System.EventArgs e)
		{
			// A search just reruns InitData, which uses the now-filled keyword box.
			InitData();
		}
		#endregion

	}
}
