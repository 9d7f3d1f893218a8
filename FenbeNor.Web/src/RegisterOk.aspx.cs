using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web
{
	/// <summary>
	/// RegisterOk 的摘要说明。
	/// </summary>
	public class RegisterOk : CalveLiaPage
	{
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Unlike the other pages, this one loads the control by theme path through the
			// framework LoadControl, not through Sit.GetSkinControl.
			Controls.Clear();
			
			// ThemePath is joined to the file name by simple concatenation.
			Control c=LoadControl(Sit.ThemePath+"RegisterOk.ascx");
			Controls.Add(c);


		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Wires Page_Load before base Init.
		/// </summary>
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
