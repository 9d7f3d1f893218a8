/*
 * Shows one bulletin, chosen by the "bid" query-string value. On Load it builds a Bulletin from
 * that id and copies its title, content and publish date into three literals, and also uses the
 * title as the page title.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// BulletinItem 的摘要说明。
	/// </summary>
	public class BulletinItem : CalveLiaControlFullPage
	{
	
		protected System.Web.UI.WebControls.Literal CurrentBulletinTitle;
		protected System.Web.UI.WebControls.Literal BulletinContent;
		protected System.Web.UI.WebControls.Literal PublishDate;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 turns a missing "bid" (null) into 0 and throws FormatException on
			// non-numeric text, so a malformed link fails before anything is bound.
			Components.Business.Bulletin current=new FenbeNor.Components.Business.Bulletin(Convert.ToInt32(Request.QueryString["bid"]));
			BinderLiteral(CurrentBulletinTitle,current.Title);
			BinderLiteral(BulletinContent,current.Content);
			// ToShortDateString uses the current thread culture, so the same date can print
			// differently under another server culture.
			BinderLiteral(PublishDate,current.JoinDate.ToShortDateString());	
			BinderTitle(current.Title);		
		}
	
		#region Web ControlSkin 生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web ControlSkin 设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
