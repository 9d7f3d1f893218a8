/*
 * Paged admin list of all user-control records. Page_Load binds GetControlList() to the grid at 20
 * rows per page on every request. ItemCreated swaps the pager row's content for a Pagination
 * control, whose events set the grid's page index and rebind. ItemDataBound turns each row's first
 * cell into a link and points the edit and detail links at the row's ID.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business.Control;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		ControlList 的摘要说明。
	/// </summary>
	public class ControlList : CalveLiaControl
	{
		protected System.Web.UI.WebControls.DataGrid controlList;
		private UserControl uc;
		private DataTable dataSource;

		private void Page_Load(object sender, System.EventArgs e)
		{
			InitDataSource();
		}

		private void InitDataSource()
		{
			uc = new UserControl();
			// Set before DataBind so the grid splits the table into pages of 20.
			controlList.PageSize = 20;
			dataSource = uc.GetControlList();
			controlList.DataSource = dataSource; 
			controlList.DataBind();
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
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			if ( controlList != null)
				this.controlList.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.controlList_ItemCreated);
			if ( controlList != null)
				this.controlList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.controlList_ItemDataBound);
		}
		#endregion

		private void controlList_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if ( e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Pager )
			{
				//取出控件
				Pagination pg = new Pagination();
				// Rows are counted through DefaultView, giving 0 when no table is held. The grid's
				// 0-based page index is passed on 1-based: CurrentPageIndex 2 shows as page 3.
				pg.TotalRecord	= dataSource != null ? dataSource.DefaultView.Count : 0;
				pg.CurrentPageIndex = controlList.CurrentPageIndex + 1;
				pg.PageSize = controlList.PageSize;
				pg.ChangePageClick += new System.Web.UI.WebControls.CommandEventHandler( this.pg_ChangePageClick );
				pg.SelectedChangePage += new EventHandler( this.pg_SelectedChangePage );
				pg.EnableViewState = true;
               
				// Clears the default pager links so only the Pagination control renders in that
				// cell.
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg);
               
				((TableRow) e.Item).HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;
			}

		}

		private void pg_ChangePageClick(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{
		    // The command argument becomes the grid's page index unchanged before rebinding.
		    controlList.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
			InitDataSource();
		}

		private void pg_SelectedChangePage(object sender, EventArgs e)
		{
			// The sender is the page drop-down, and its selected value becomes the page index.
			controlList.CurrentPageIndex = Convert.ToInt32(((DropDownList) sender).SelectedValue);
			InitDataSource();
		}

		private void controlList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.AlternatingItem || 
				e.Item.ItemType == ListItemType.Item )
			{
				DataRowView view1 = (DataRowView) e.Item.DataItem;

				//创建自定义列
				int index = 0;
				string id = view1["ID"].ToString();
                
				// Wraps cell 0's bound text in an op=1 link for the row; ID 5 gives
				// ControlManage.aspx?op=1&ID=5.
				e.Item.Cells[index].Text = "<a href=\"ControlManage.aspx?op=1&ID="+ id + "\">" + e.Item.Cells[index].Text + "</a>";
				LinkButton lb = (LinkButton)e.Item.Cells[2].FindControl("delete");
				if(lb!=null)
				{
					lb.Attributes["onclick"] = "return confirm('确定要删除此控件吗?')";
				}

                HyperLink hl=(HyperLink)e.Item.Cells[2].FindControl("Edit");
				if(hl!=null)
				{
					// The edit and detail links target the same page and differ only by op=2 and
					// op=3.
					hl.NavigateUrl = "../ControlManage.aspx?op=2&id="+id;
				}
				hl=(HyperLink)e.Item.Cells[2].FindControl("detail");
				if(hl!=null)
				{
					hl.NavigateUrl = "../ControlManage.aspx?op=3&id="+id;
				}
			}
		}

	}
}
