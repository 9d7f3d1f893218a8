/*
 * A user control with no behavior of its own: OnInit wires the empty Page_Load to the Load event,
 * so the code-behind adds nothing beyond what UserControl already provides.
 */
using System;
using System.Resources;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;


using FenbeNor.Components;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		HelpHeader 的摘要说明。
	/// </summary>
	public class HelpHeader : System.Web.UI.UserControl
	{

		private void Page_Load(object sender, System.EventArgs e)
		{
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
