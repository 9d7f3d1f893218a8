/*
 * Lists the log entries of the user given by uid in a paged grid, numbers the rows and gives each
 * row a delete link that asks for confirmation. A delete lowers that user's login count by one,
 * deletes the entry and rebinds. Paging also rebinds through InitData.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.WebControlLibrary;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;


namespace FenbeNor.Web.Admin
{
	public class UserLogInfo : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.DataGrid li;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				InitData();
			}
		}
		private void InitData()
		{
			Log Logs = new Log();
			System.Data.DataView logs = Logs.GetUserLog(Convert.ToInt32(base.Request.QueryString["uid"]));
			// A null result binds an empty table so the grid and the pager count still work.
			Dt = logs == null ? new System.Data.DataTable() : logs.Table;
			li.DataSource=Dt;
			li.CurrentPageIndex =Sit.GetCurrentPage(li,Dt); 
			li.DataBind();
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.li.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemCreated);
			this.li.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_ItemCommand);
			this.li.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void li_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				if(e.Item.ItemIndex != -1)
				{
					// Cell 2 shows the 1-based position within the current page, since ItemIndex
					// restarts on each page; the second row of any page shows 2.
					e.Item.Cells[2].Text = (e.Item.ItemIndex + 1).ToString();
				}	

				TableCell tc = e.Item.Cells[e.Item.Cells.Count-1];
				LinkButton lb =((LinkButton)tc.Controls[0]);
				lb.Attributes.Add("onclick","return confirm('您确定要删除这条记录吗？')");
				// CommandName is set here so that the Del case in li_ItemCommand matches the
				// click.
				lb.CommandName = "Del";
			}

		}

		private void li_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			// Cells 0 and 1 are read as the log id and the user id for any command, before the
			// command name is checked.
			Log l=new Log(Convert.ToInt32(e.Item.Cells[0].Text));
			User u=new User(Convert.ToInt32(e.Item.Cells[1].Text));
			switch(e.CommandName)
			{
				case "Del":
					//删除日志
					u.LoginCount-=1;
					u.Update();

					l.Delete();
					break;
				default:
					break;
			}
			InitData();
		
		}

		private void li_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Pager)
			{
				WebControlLibrary.Pagination pg1=new WebControlLibrary.Pagination();
				// The total falls back to 0 when Dt is null.
				pg1.TotalRecord=Dt != null?Dt.DefaultView.Count:0;
				pg1.CurrentPageIndex=li.CurrentPageIndex+1;
				pg1.PageSize=li.PageSize;
				pg1.ChangePageClick+=new CommandEventHandler(pg_ChangePageClick);
				pg1.SelectedChangePage +=new EventHandler(pg_SelectedChangePage);
				pg1.EnableViewState=true;
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg1);
			}
		}
		private void pg_ChangePageClick(object sender,CommandEventArgs e)
		{

			li.CurrentPageIndex = System.Convert.ToInt32(e.CommandArgument);
			
			InitData();
		}
		private void pg_SelectedChangePage(object sender,EventArgs e)
		{	
			
			li.CurrentPageIndex = System.Convert.ToInt32(((DropDownList)sender).SelectedValue);
			
			InitData();
		}
	}
}
