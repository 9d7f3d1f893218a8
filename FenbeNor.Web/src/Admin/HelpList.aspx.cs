/*
 * Admin page that lists help entries in a paged DataGrid, with keyword search, edit links and
 * confirmed deletion. Every request, including postbacks, goes through InitDataSource: a non-empty
 * keyword box selects LoadSearch, otherwise LoadData. Both fill the inherited Dt table and hand it
 * to BindData. Dt stays set for the rest of the request, so the pager built in li_ItemCreated can
 * read the row count. Page number and keyword travel in the query string, so the edit page can
 * send the user back to the same list.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// HelpList 的摘要说明。
	/// </summary>
	public class HelpList : CalveLiaAdminPage
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlInputButton Search;
        protected System.Web.UI.HtmlControls.HtmlInputText Keywords;
        protected System.Web.UI.WebControls.RequiredFieldValidator RKeywords;
		protected System.Web.UI.WebControls.DataGrid li;

		
		#region Page_Load
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on postbacks too, so delete, search and paging handlers find the grid already
			// bound and then bind it again.
			InitDataSource();
		}
		#endregion

		#region 绑定数据
		private void InitDataSource()
		{
			// The keyword box is empty on a first visit even when the query has a key; LoadData
			// then restores it.
			if(this.Keywords.Value !="")
				LoadSearch();
			else
				LoadData();
		}
		#endregion

		#region 获取搜索信息
		private void LoadSearch()
		{
			Help help=new Help();
			help.Key = Keywords.Value;
			Dt = help.GetHelps();
			BindData(Dt);
		}
		#endregion

		#region 绑定数据~从库里获取数据@LoadData
		private void LoadData()
		{
			Help help=new Help();
			if(!IsPostBack)
			{
				if(Request.QueryString["Page"] != null)
				{
					// The query page is 1-based and the grid index is 0-based: ?Page=3 gives
					// CurrentPageIndex 2. The value must be numeric for Convert.ToInt32.
					li.CurrentPageIndex = Convert.ToInt32(Request.QueryString["Page"])-1;
					// The key is only read when Page is also present, as in the links that
					// li_ItemDataBound builds.
					if(Request.QueryString["key"] != null)
					{
						this.Keywords.Value = Request.QueryString["key"];
						help.Key = Request.QueryString["key"];
					}


				}
			}
			// With no key set this fetches all help entries; after a restored key it is filtered.
			Dt = help.GetHelps();
			BindData(Dt);
		}
		#endregion
	  
		#region 绑定数据源BindData
		private  void BindData(DataTable dt)
		{
			li.DataSource = dt;
			// The page index is passed through Sit.GetCurrentPage with the new table before
			// binding, rather than used as set above.
			li.CurrentPageIndex = Sit.GetCurrentPage(li, dt);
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
			// The help-admin permission check runs after base initialisation, before Load.
			IsHaveAuth();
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

		#region 判断是否有管理权限
		private void IsHaveAuth()
		{
			CheckAuth(AuthorityName.AdminHelp);
		}
		#endregion
		
		#region 列表数据绑定
		private void li_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			// Only data rows are decorated; header, footer and pager rows have no DataItem or
			// Edit/Del controls.
			if( (e.Item.ItemType != ListItemType.Header) && (e.Item.ItemType != ListItemType.Footer) && (e.Item.ItemType != ListItemType.Pager))
			{
				Sit.SetRowColor(e);
				Drv = (DataRowView)e.Item.DataItem;//将item对象赋到Drv
				// 修改
				HyperLink Editbtn ;
				Editbtn = (HyperLink)e.Item.Cells[e.Item.Cells.Count-1].FindControl("Edit");
				// The edit URL carries the row id plus the 1-based page and the keyword, so a grid
				// on index 1 searching "abc" links to AddHelp.aspx?helpid=..&Page=2&key=abc.
				Editbtn.NavigateUrl = "AddHelp.aspx?helpid="+ Drv["HelpID"].ToString()
									+ "&Page=" + (li.CurrentPageIndex + 1).ToString()
									+ "&key=" + Keywords.Value.ToString();
				Editbtn.Text ="修改";
				// 删除
				LinkButton Del ;
				Del = (LinkButton)e.Item.Cells[e.Item.Cells.Count-1].FindControl("Del");
				Del.Text ="删除";
				Del.CommandName ="Del";
				// The id is also placed on the button, but li_ItemCommand reads it from the first
				// cell instead.
				Del.CommandArgument = Drv["HelpID"].ToString();

				// 链接
				DataRowView drv = (DataRowView)e.Item.DataItem;
				HyperLink link;

				// The second column's first control is taken to be a HyperLink; it is pointed one
				// folder up at the public help page.
				link = (HyperLink)e.Item.Cells[1].Controls[0];
				link.NavigateUrl= "../" + UrlLink.GetHelpLink(drv["HelpID"].ToString());




			}
		}
		#endregion

		#region 列表绑定前处理
		private void li_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			//绑定前对运行删除命令的按钮处理
			if(e.Item.ItemType == ListItemType.Item ||(e.Item.ItemType ==ListItemType.AlternatingItem ) )
			{
				TableCell tcell = e.Item.Cells[e.Item.Cells.Count -1];
				LinkButton Del = (LinkButton)tcell.FindControl("Del");
				// This keeps the keyword's RequiredFieldValidator from blocking a delete when the
				// search box is empty; the browser confirm dialog can still cancel the postback.
				Del.CausesValidation = false;
				Del.Attributes.Add("onclick","return confirm('您确定要删除这条帮助吗？')");
			}
			//绑定分页控件
			if(e.Item.ItemType == ListItemType.Pager)
			{
				Pagination pg = new Pagination();
				// The total comes from Dt, so this works only when a bind in the same request
				// filled Dt; otherwise the pager reports 0 records.
				pg.TotalRecord =Dt != null?Dt.DefaultView.Count:0;
				// Pagination is given a 1-based page number.
				pg.CurrentPageIndex = li.CurrentPageIndex+1;  
				pg.PageSize =li.PageSize;
				pg.ChangePageClick +=new CommandEventHandler(pg_ChangePageClick);
				pg.SelectedChangePage +=new EventHandler(pg_SelectedChangePage);
				pg.EnableViewState=true;
				// The grid's default pager contents are replaced by the Pagination control, whose
				// events lead back here.
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg);
				e.Item.HorizontalAlign = HorizontalAlign.Right;
			}
		}
		#endregion
		
		#region 数据项被选择时所发生的事件@li_ItemCommand
		private void li_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			if(e.CommandName == "Del")
			{
				// The help id is read from the first cell's text, so that column must render the
				// numeric HelpID.
				Help help=new Help(Convert.ToInt32(e.Item.Cells[0].Text));
				help.Delete();
			}
			// Any command rebinds so that a deleted row disappears from the current view.
			InitDataSource();
		}
		#endregion

		#region 搜索事件
		private void Search_ServerClick(object sender, System.EventArgs e)
		{
			LoadSearch();
		}
		#endregion

		#region 翻页
		private void pg_ChangePageClick(object sender, CommandEventArgs e)
		{
			// The command argument from Pagination becomes the grid index as is, and the data is
			// rebound so the new page shows.
			li.CurrentPageIndex =Convert.ToInt32(e.CommandArgument);
			InitDataSource();
		}
		#endregion

		#region 转至
		private void pg_SelectedChangePage(object sender, EventArgs e)
		{
			// Here the sender is the drop-down inside Pagination, and its selected value becomes
			// the page index.
			li.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
			InitDataSource();
		}
		#endregion
    }
}
