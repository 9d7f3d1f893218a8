using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web
{
	/// <summary>
	/// OnlineReceive 的摘要说明。
	/// </summary>
	public class OnlineReceive : CalveLiaWebPage
	{
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				// Loaded only on the first request. A postback adds no control here.
				LoadControl();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// Registers Page_Load before the base Init runs.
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

		/// <summary>
		/// 加载当前页面所须加载的控件
		/// </summary>
		private void LoadControl()
		{
			// The skin must provide OnlineReceive.ascx; the shopping cart's step 5 loads the same
			// file name.
			Control ctrl=Sit.GetSkinControl(this,"OnlineReceive.ascx");
			Controls.Add(ctrl);
		}
	}
}
