/*
 * Sets the targets of three links that change how many goods a list page shows. SetNavigationUrls
 * fills the template's $pageSize$ placeholder with each link's own text, so the markup's link
 * captions double as the page-size values.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
    public class SwitchGoodsListPage : CalveLiaControl
    {
		protected HyperLink Style1;
		protected HyperLink Style2;
		protected HyperLink Style3;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		public void SetNavigationUrls(string urlTemplate)
		{
			// A Style1 link whose text is 20 gets a URL with 20 in the page-size slot; the text is
			// inserted as is.
			this.Style1.NavigateUrl = "../../" + urlTemplate.Replace("$pageSize$", this.Style1.Text);
			this.Style2.NavigateUrl = "../../" + urlTemplate.Replace("$pageSize$", this.Style2.Text);
			this.Style3.NavigateUrl = "../../" + urlTemplate.Replace("$pageSize$", this.Style3.Text);
		}

		protected override void OnInit(EventArgs e)
		{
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
	}
}
