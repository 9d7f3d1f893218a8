/*
 * On every load, clears the shared static state of GoodsProvider: the four encryption and
 * decryption progress counters go to zero, and TemplateEncryptKey and Key both go to null. Because
 * these fields are static, the reset is seen by every later request in the application that reads
 * them.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GoodsProviderKeyChange4 的摘要说明。
	/// </summary>
	public class GoodsProviderKeyChange4 : System.Web.UI.UserControl
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			Components.Business.GoodsProvider.EncryptCount = 0;
			Components.Business.GoodsProvider.UnEncryptIndex = 0;
			Components.Business.GoodsProvider.UnEncryptCount = 0;
			Components.Business.GoodsProvider.EncryptIndex = 0;
			Components.Business.GoodsProvider.TemplateEncryptKey = null;
			Components.Business.GoodsProvider.Key = null;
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
