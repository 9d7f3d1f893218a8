/*
 * Shows the current user's cookie value in the CurrentUser literal. On Load, InitData reads entry
 * 1 of the user cookie and binds it only when that entry exists; otherwise the literal keeps the
 * text from the template.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// LeftMenu 的摘要说明。
	/// </summary>

	public class LeftMenu : CalveLiaControl
	{
		protected System.Web.UI.WebControls.Literal CurrentUser;
		#region 页面加载处理
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
		}
		private void InitData()
		{
			if(Components.Business.User.GetUserCookie(1) != null)
			{
				BinderLiteral(CurrentUser,Components.Business.User.GetUserCookie(1).ToString());
			}
		}

		#endregion

		#region 注册组件事件
		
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
			this.Load += new System.EventHandler(this.Page_Load);
		}

		#endregion
	}
}
