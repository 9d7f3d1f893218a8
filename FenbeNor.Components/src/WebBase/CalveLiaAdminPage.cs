/*
 * Base page for admin screens. During OnInit it checks the admin login stored in a cookie and
 * calls the clear-cookie and login-redirect helpers if the check fails. It then stamps the admin's
 * last-active time into the cookie, registers the top-menu and frame scripts, and may send the
 * request to CheckKey.aspx before the rest of the init chain runs. CurrentAdmin builds the Admin
 * from the cookie once per page instance and reuses it after that. Derived pages override
 * SetLayer, IsMain and IsCheckCDKeyPage to change this flow, and call CheckAuth, BinderLiteral and
 * SetNoDataStyle for permissions and grid display.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// Summary description for Page.
	/// </summary>
	public class CalveLiaAdminPage : CalveLiaPage
	{
		protected DataTable Dt = null;
		private Admin currentAdmin;

		protected override void OnInit(EventArgs e)
		{ 
			// Runs first so the folder layer is set before the login check and the scripts;
			// derived pages override SetLayer to pick another layer.
			this.SetLayer();
			// The first read of CurrentAdmin here builds the Admin from the cookie.
			if(!Admin.CheckAdminLogin(CurrentAdmin))
			{
				Admin.ClearCookie();
				Admin.RedirectToLoginPage();
			}
 
			// Refreshing the time and rewriting the cookie on each admin request keeps the stored
			// activity time current.
			CurrentAdmin.LastActiveTime = DateTime.Now;
			CurrentAdmin.SetCookie(true);

			this.SetCert();
			// The script source carries sc=1, which is the query value SetCert looks for when it
			// writes its script output.
			this.RegisterClientScriptBlock("sd","<script language=JavaScript src='TopMenu.aspx?sc=1'></script>");
            
			if(this.IsMain())
			{
				// Emitted only when IsMain is true; it tells the parent frame's Top object about
				// this window, but only if that object and its setMainLocation function exist.
				this.RegisterClientScriptBlock("sd1","<script language=JavaScript>if(parent && parent.Top && parent.Top.setMainLocation)parent.Top.setMainLocation(window)</script>");
			}
            
			// Pages that override IsCheckCDKeyPage to return true are exempt, so the key-check
			// page is not redirected to itself in a loop.
			if(!this.IsCheckCDKeyPage() && Sit.MustBeValid &&  Sit.IsValid == 1)
			{
				Response.Redirect("CheckKey.aspx");
			}
            
			base.OnInit (e);
		}
        
		protected virtual bool IsCheckCDKeyPage()
		{
			return false;
		}
        
		protected virtual bool IsMain()
		{
			return true;
		}
        
		/// <summary>
		/// Writes script through Sit.Write only when the request has an sc query value; the state
		/// variable is added only when there is no referrer.
		/// </summary>
		private void SetCert()
		{
			if(Request.QueryString["sc"] != null)
			{
				if(Request.UrlReferrer == null)
				{
					Sit.Write("var state = 1;");
				}

				string clientScript = @"function setState(){
			window.status = ""欢迎使用示例网店系统！如果您在使用过程中遇到问题，请到Http://bbs.shop-forum.example/交流！"";
			window.parent.document.title = ""示例网店系统－中国最具营销价值的网上购物系统"";
			setTimeout(""setState()"",""1"");}
			setTimeout(""setState()"",""1"")";
				Sit.Write(clientScript);
			}
		}

		/// <summary>
		/// 定位栏
		/// </summary>
		protected virtual void SetLayer()
		{
			Sit.CurrentFolderLayer = 1;
		}

		protected Admin CurrentAdmin
		{
			get
			{
				// Lazy: the cookie is read only on first access, and later reads return the same
				// instance.
				if(currentAdmin == null)
				{
					InitCurrentAdmin();
				}
				return currentAdmin;
			}
		}

		private void InitCurrentAdmin()
		{
			currentAdmin = new Admin();
			currentAdmin.InitFromCookie();
		}

		/// <summary>
		/// Passes for system admins or when CheckAuthority grants au; otherwise Server.Transfer
		/// hands the request to ErrorMessage.aspx.
		/// </summary>
		protected void CheckAuth(AuthorityName au)
		{
			if(CurrentAdmin.IsSystemAdmin || CurrentAdmin.CheckAuthority(au))
			{
				 
			}
			else
			{
				Server.Transfer("ErrorMessage.aspx");
			}
		}

		#region Data Binder
		/// <summary>
		/// Skips null literals, so pages can call it for literals their markup may not declare;
		/// button below treats null buttons the same way.
		/// </summary>
		protected void BinderLiteral(Literal lt,string content)
		{
			if(lt != null)
			{
				lt.Text = content;
			}
		}
		#endregion

		public void button(Button bt,bool visable)
		{
			if (bt != null)
			{
				bt.Visible = visable;
			}
		}

		/// <summary>
		/// 查询的菜单项改变（为了有时候查询项不是下拉框怕调用这个报错，所以把这个方法写到默认的地方）
		/// </summary>
		public virtual void SelectChanged(object sender, EventArgs e)
		{
			Response.Write("xxx");
		}

		/// <summary>
		/// Plain holders that derived pages set and read; nothing in this class reads them.
		/// </summary>
		public DataRow[] Drl
		{
			get{ return drl; }
			set{ drl = value; }
		}

		public DataRowView Drv
		{
			get{ return drv; }
			set{ drv = value; }
		}
		DataRow[] drl = null; 
		DataRowView drv = null;
		#region "DataGrid DefaultItem Style"
		/// <summary>
		/// Meant for a DataGrid item event. With no rows, cell 0 spans the others and shows
		/// noDataText; for example, 5 cells give ColumnSpan 4 and cells 1 to 4 are hidden. With
		/// rows present, the whole item is hidden.
		/// </summary>
		protected void SetNoDataStyle(DataGridItemEventArgs e,DataGrid dataGrid,string noDataText)
		{
			if(dataGrid.Items.Count == 0)
			{
				e.Item.Cells[0].CssClass = "List_Footer_NoData";
				e.Item.Cells[0].ColumnSpan = e.Item.Cells.Count -1;
				e.Item.Cells[0].Text = noDataText;
				// Column 0 is forced visible so the message cell appears even if that column was
				// hidden.
				dataGrid.Columns[0].Visible = true;
				for( int i=1; i<e.Item.Cells.Count; i++)
				{
					e.Item.Cells[i].Visible = false;
				}
			}
			else
			{
				e.Item.Visible = false;
			}
		}
		#endregion
	}
}
