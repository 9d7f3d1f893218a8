/*
 * Chooses a user control from the state query value and adds it to the page on every request: 2
 * gives UserSendAdress.ascx, 3 gives UserDetailInfo.ascx, and 1, a missing value or anything else
 * gives showUserInfo.ascx.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

using FenbeNor.Components.WebBase;
namespace FenbeNor.Web.Admin
{
	public class UserInfo : CalveLiaAdminPage
	{
        
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Calls this page's parameterless LoadControl, not Page.LoadControl(string), which
			// that method uses itself.
			LoadControl();
		}
		private void LoadControl()
		{
			string strControl ="showUserInfo.ascx";
			string op = base.Request.QueryString["state"];
			switch(op)
			{
				case "1":
					strControl="showUserInfo.ascx";
					break;
				case "2":
					strControl="UserSendAdress.ascx";
					break;
				case "3":
					strControl="UserDetailInfo.ascx";
					break;
				default:
					break;
			}

			strControl="ascx/"+ strControl ;
			Control c = LoadControl(strControl);
			this.Controls.Add(c);

		}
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
