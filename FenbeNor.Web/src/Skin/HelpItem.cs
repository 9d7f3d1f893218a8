/*
 * Shows one help article. Page_Load turns the id query value into an integer through Sit.GetID,
 * loads the Help record for it, and binds its title, content and publish date into the skin's
 * literals and the page title.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// 首页帮助信息列表
	/// </summary>
	public class HelpItem : CalveLiaControlFullPage
    {
        protected Literal CurrentHelpTitle = null;
        protected Literal CurrentHelpContent = null;
        protected Literal PublishDate = null;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			InitHelp((int)Sit.GetID(Request.QueryString["id"]));
		}

        /// <summary>
        /// The one title fills three places: the header literal, the browser title and the article
        /// heading.
        /// </summary>
        private void InitHelp(int id)
        {
            Help mHelp = new Help(id);
            // The help title fills the header literal, the page title and the article heading.
            BinderLiteral(HeaderTitle, mHelp.Title);
            BinderTitle(mHelp.Title);
            BinderLiteral(CurrentHelpTitle, mHelp.Title);
            BinderLiteral(CurrentHelpContent, mHelp.Content);
            // ToShortDateString formats the date in the current thread culture's short date
            // pattern.
            BinderLiteral(PublishDate, mHelp.JoinDate.ToShortDateString());
        }

		/// <summary>
		/// InitializeComponent wires Page_Load to Load before base.OnInit runs.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 激发 Load 事件，完成控件创建后即会执行此方法
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
	}
}
