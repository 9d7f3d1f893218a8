using System;

using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		RegisterOk 的摘要说明。
	/// </summary>
	public class RegisterOk : FenbeNor.Components.WebBase.CalveLiaControlFullPage
	{
		/// <summary>
		/// Handles the <see cref="System.Web.UI.Control.Load"/> event.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.BinderTitle(Language.Member_Register_SuccessPageTitle);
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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
