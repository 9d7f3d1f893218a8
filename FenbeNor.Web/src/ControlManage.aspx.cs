/*
 * Hosts the page control management screens by loading one user control chosen from the op query
 * value. op values 1 and 2 both load the edit control, 3 loads the detail control and 4 the
 * attribute list; any other value, or none, loads the control list. The class derives from Page
 * directly rather than from CalveLiaAdminPage.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web
{
	/// <summary>
	/// 用于页面控制信息管理类
	/// </summary>
	public class ControlManage : System.Web.UI.Page
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			LocadControl();
		}
		#region 加载服务器控件
		private void LocadControl()
		{
			string ControlFile ="ascx/ControlList.ascx";
			string strOp = Request.QueryString["op"];
			switch(strOp)
			{
				case "1":
					ControlFile ="ascx/ControlEdit.ascx";
					break;
				case "2":
					ControlFile ="ascx/ControlEdit.ascx";
					break;
				case "3":
					ControlFile ="ascx/ControlDetail.ascx";
					break;
				case "4":
					ControlFile ="ascx/ControlAttributesList.ascx";
					break;
				default:
					break;				
			}
			// Loaded on every request, postbacks included, so the added control exists to receive
			// its events.
			Control addLoginEdit = this.Page.LoadControl(ControlFile);
			this.Controls.Add(addLoginEdit);
		}
		#endregion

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
