/*
 * Admin page for media files that picks one of four user controls from the "op" query value and
 * places it in the ImgMan placeholder. Where an op code is set, it also registers a startup script
 * that highlights the matching navigation entry. The control is loaded on every request, postbacks
 * included, so its own events still fire. Access requires the media-admin permission, checked in
 * OnInit.
 */
using System;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// ImagesManage 的摘要说明。
	/// </summary>
	public class ImagesManage : CalveLiaAdminPage
	{
        protected System.Web.UI.WebControls.PlaceHolder ImgMan;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Page.SmartNavigation = false;
			InitControl();
		}

		#region InitControl()
		/// <summary>
		/// InitControl
		/// </summary>
		private void InitControl()
		{
			string ascx ="";
			string op ="";
			switch(Request.QueryString["op"])
			{
				// The delete view leaves op empty, so no navigation script is registered for it.
				case "1":
					ascx = "DeleteFile.ascx";
					break;
				case "2":
					ascx ="UploadFile.ascx";
					op="1";
					break;
				case "3":
					ascx ="ImageSetting.ascx";
					op="2";
					break;
				// Any missing or unknown op value falls back to the image list, with navigation
				// index 0.
				default:
					ascx ="ImageList.ascx";
					op="0";
					break;
			}
			if(op!="")
			{
				// For example op=3 emits SetCurrentNavi(2) for the browser to run once the page
				// loads.
				this.Page.RegisterStartupScript("navi","<script>SetCurrentNavi("+op+")</script>");
			}
			System.Web.UI.Control control ;
		    // The path is relative to this page's folder, giving ascx/ImageList.ascx and so on.
		    control=this.Page.LoadControl("ascx/"+ascx);
			ImgMan.Controls.Add(control);
		}
		#endregion

		#region Web 窗体设计器生成的代码
		protected override void OnInit(EventArgs e)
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
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		#region 判断是否有管理权限
		private void IsHaveAuth()
        {
            CheckAuth(AuthorityName.AdminMedia);
        }
		#endregion
	}
}
