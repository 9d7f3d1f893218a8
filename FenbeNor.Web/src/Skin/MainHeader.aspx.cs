/*
 * Fills the site header: the logo with the shop name, the sale and recommend links, an optional
 * goods-centre URL literal, a navigation bar built from the Navigation table, and the visibility
 * of the embedded IndexLogin box. Controls that a skin may leave out are null-checked before use,
 * and everything is set again on every load, postbacks included.
 */
using System;
using System.Data;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Configs;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// MainHeader 的摘要说明。
	/// </summary>
	public class MainHeader : CalveLiaControl
	{
		#region 页面上控件
		
		protected System.Web.UI.WebControls.Literal GoodsCenterUrl;
		protected System.Web.UI.HtmlControls.HtmlImage Logo;
        protected Search Search;
        protected IndexLogin IndexLogin ;
        protected HyperLink SaleLink;
        protected HyperLink RecommendLink;
        protected Literal NavigationLinks;

		#endregion

        #region 属性

        /// <summary>
        /// Defaults to true, so the login box shows unless the host page sets IsShowLogin to false
        /// before this control's Load runs.
        /// </summary>
        private bool isShowLogin = true;

        public bool IsShowLogin
        {
            get { return isShowLogin; }
            set { isShowLogin = value; }
        }

        #endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN： 该调用是 ASP.NET Web 窗体设计器所必需的。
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

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Height and width are read back from the Logo tag itself, so only the image source
            // and the alt text come from settings.
            BinderHtmlImage(Logo, "../../"+Sit.SiteLogo, Logo.Height.ToString(), Logo.Width.ToString(), Config.Current.BasicInfo[BasicConfigNames.ShopName].ToString());

            BinderHyperLink(SaleLink, "../../" + UrlLink.GetGoodsCenterLink("0"));
            BinderHyperLink(RecommendLink, "../../" + UrlLink.GetGoodsCenterLink("1"));

            if (GoodsCenterUrl != null)
            {
                GoodsCenterUrl.Text = UrlLink.GetGoodsCenterLink(null);
            }

            //导航栏: 后台设为显示的栏目(存于 Hidden 列), 按序号; NType 为真时在新窗口打开
            DataTable navigations = new Navigation().GetNavigations();
            if (NavigationLinks != null && navigations != null)
            {
                NavigationLinks.Text = "";
                foreach (DataRow dr in navigations.Select("Hidden=true"))
                {
                    // Every link, the last one included, is followed by " | ". NType goes through
                    // Convert.ToBoolean, so that column must hold a value convertible to a
                    // boolean.
                    NavigationLinks.Text += "<a href=\"" + dr["NUrl"] + "\"" + (Convert.ToBoolean(dr["NType"]) ? " target=\"_blank\"" : "") + ">" + dr["NName"] + "</a> | ";
                }
            }

            if (this.IndexLogin != null)
            {
                this.IndexLogin.Visible = IsShowLogin;
            }
		}
	}
}
