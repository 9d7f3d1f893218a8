using System;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// LeftMenu 的摘要说明。
	/// </summary>
	public class LeftMenu : CalveLiaAdminPage
    {
        protected HtmlTableCell version;

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (version == null)
            {
                Sit.Write("");
            }
            version.InnerHtml = CYVORIAVersion.CurrentVersionName + "<br>版权所有：<br>示例软件工作室";
		}

        /// <summary>
        /// The base page reads this value; true marks this page as one it treats as a CD-key page.
        /// </summary>
        protected override bool IsCheckCDKeyPage()
        {
            return true;
        }



        /// <summary>
        /// Returns false so the base page does not treat this frame as the main page.
        /// </summary>
        protected override bool IsMain()
        {
            return false;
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
