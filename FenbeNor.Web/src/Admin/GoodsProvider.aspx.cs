/*
 * Admin page for goods providers that, on every load, picks one user control under ascx/ by the op
 * query value and adds it to the page.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// 商品供应商管理
	/// </summary>
	public class GoodsProvider : CalveLiaAdminPage
	{
		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			this.SmartNavigation = false;
			InitControl();
		}
		/// <summary>
		/// 初始化操作页面
		/// </summary>
		private void InitControl()
		{
			string op = Request.QueryString["op"];
			string path = "GoodsProviderView.ascx";
			// op "1" selects edit, "2" key, "3", "4", "5" and "7" the key change steps 1 to 4, and
			// "6" GetKey. A missing or other op keeps the view control; op "7", for example, loads
			// "ascx/GoodsProviderKeyChange4.ascx".
			switch(op)
			{
                case "1":
                    path = "GoodsProviderEdit.ascx";
                    break;
                case "2":
                    path = "GoodsProviderKey.ascx";
                    break;
                case "3":
                    path = "GoodsProviderKeyChange1.ascx";
                    break;
                case "4":
                    path = "GoodsProviderKeyChange2.ascx";
                    break;
                case "5":
                    path = "GoodsProviderKeyChange3.ascx";
                    break;
                case "6":
                    path = "GetKey.ascx";
                    break;
                case "7":
                    path = "GoodsProviderKeyChange4.ascx";
                    break;
			}
            path = "ascx/" + path;
			// Loaded on postbacks as well, since a dynamically added control must exist on each
			// request for its events and view state to work.
			System.Web.UI.Control c = LoadControl(path);
			this.Controls.Add(c);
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
