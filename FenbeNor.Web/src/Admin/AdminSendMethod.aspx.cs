/*
 * Admin list of delivery methods bound to the ListData grid, keyed by SendMethodID. OnInit runs
 * the permission check on every request, and the grid loads only on the first request. Each row
 * command loads the method by the row's key, toggles a flag, moves it or deletes it, and then
 * rebinds. Row events add a delete confirmation and row colours when rows are created, and icon
 * images and an edit link when they are bound.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// SendMethod 的摘要说明。
	/// </summary>
	public class AdminSendMethod : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.DataGrid ListData;

		#region 初始化页面

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if (!Page.IsPostBack)
			{
				LoadData();
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			IsHaveAuth();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ListData.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListData_ItemCreated);
			this.ListData.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListData_ItemCommand);
			this.ListData.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListData_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion
        /// <summary>权限验证</summary>
        private void IsHaveAuth()
        {
            this.CheckAuth(AuthorityName.SendMethod);
        }
		/// <summary>
		/// 加载列表
		/// </summary>
		private void LoadData()
		{
            FenbeNor.Components.Business.SendMethod sendMethod = new FenbeNor.Components.Business.SendMethod();

            // DataKeyField must be set before DataBind so that DataKeys holds each row's
            // SendMethodID, which the edit link and every command read by ItemIndex.
            ListData.DataKeyField = "SendMethodID";
            ListData.DataSource = sendMethod.GetSendMethod();
			ListData.DataBind();
		}

		/// <summary> 初始化列表
		/// </summary>
		private void ListData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType != ListItemType.Header & e.Item.ItemType!=ListItemType.Footer)
			{
				// Every row that is not a header or footer needs a Del control in its last cell;
				// otherwise FindControl returns null and the Attributes call throws.
				LinkButton btn=(LinkButton)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Del");
				btn.Attributes.Add("onclick","return confirm('您确定要删除该配送方式吗？');");
				FenbeNor.Components.Sit.SetRowColor(e);
			}
		}


		/// <summary> 绑定列表
		/// </summary>
		private void ListData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType != ListItemType.Header && e.Item.ItemType != ListItemType.Footer)
			{
				// Cells 3 and 4 are button columns whose text arrives as the bound boolean, for
				// example "True". Convert.ToBoolean parses that text before it is replaced with a
				// state image.
				LinkButton btn=(LinkButton)e.Item.Cells[3].Controls[0];
				if (Convert.ToBoolean(btn.Text))
				{
					btn.Text=FenbeNor.Components.Sit.ImgState(true);
					btn.ToolTip="状态：默认配送方式";
				}
				else
				{
					btn.Text=FenbeNor.Components.Sit.ImgState(false);
				}
                
				btn=(LinkButton)e.Item.Cells[4].Controls[0];
				if (Convert.ToBoolean(btn.Text))
				{
					btn.Text=FenbeNor.Components.Sit.ImgState(true);
				}
				else
				{
					btn.Text=FenbeNor.Components.Sit.ImgState(false);
				}
                HyperLink ln = (HyperLink)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Edit");
                ln.NavigateUrl = "AddSendMethod.aspx?id=" + ListData.DataKeys[e.Item.ItemIndex].ToString();
			}
		}

		/// <summary>
		///编辑，删除
		/// </summary>
		private void ListData_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The method is loaded from the row key before the switch, so even Del fetches it
			// first. The toggles flip the stored value and save it with Update.
			FenbeNor.Components.Business.SendMethod sendMethod = new FenbeNor.Components.Business.SendMethod(Convert.ToInt32(ListData.DataKeys[e.Item.ItemIndex]));
            switch (e.CommandName)
            {
                case "IsDefault"://默认配送方式；
                    sendMethod.IsDefault = !sendMethod.IsDefault;
                    sendMethod.Update();
                    break;
                case "IsDisabled"://是否起用
                    sendMethod.IsDisabled = !sendMethod.IsDisabled;
                    sendMethod.Update();
                    break;
                case "Up"://上移
                case "Down"://下移
                    // The command name itself, Up or Down, is passed as the direction of the move.
                    sendMethod.SwitchSendMethod(e.CommandName);
                    break;
                case "Del"://删除
                    sendMethod.Delete();
                    break;
            }

			// Rebinding after every command shows the changed order and flags, because Page_Load
			// binds only on the first request.
			LoadData();
		}
	}
}
