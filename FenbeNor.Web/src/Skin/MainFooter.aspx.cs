using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Configs;
using System.Web.UI.WebControls;


namespace FenbeNor.Web.Skin
{
	///<summary>
	///MainFooter。
	///</summary>
	public class MainFooter : MainFooterBase
	{
		protected Repeater HelpList;
        protected Literal StatisticCode;
        protected Literal PowerBy;
        protected HyperLink CertLink;       //ICP
        protected Literal CopyRight;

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
            this.HelpList.ItemDataBound += new RepeaterItemEventHandler(HelpList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void Page_Load(object sender, System.EventArgs e)
		{
            InitData();

            HelpClass help = new HelpClass();
            BinderRepeater(this.HelpList, help.InitHelpMenu());
            InitCertLink();
		}

        /// <summary>
        /// 初始化右下角备案链接
        /// </summary>
        private void InitCertLink()
        {
            Config con = Config.Current;
            bool IsCreate = false;
            // When the markup has no CertLink, one is created here. It is added to this control's
            // Controls at the end of the method so the link still renders.
            if (CertLink == null)
            {
                IsCreate = true;
                CertLink = new HyperLink();
            }
            CertLink.Text = con.BasicInfo[BasicConfigNames.CertAreaName].ToString();

            string CertSite = Sit.GetWebConfig("CertSite");
            // A null or empty CertSite setting falls back to a built-in address.
            if (CertSite == null || CertSite.Equals(""))
            {
                CertSite = "http://www.miibeian.gov.cn";
            }

            CertLink.NavigateUrl = CertSite;
            CertLink.Target = "_Blank";
            if (IsCreate)
                this.Controls.Add(CertLink);
        }

        private void InitData()
        {
            BasicConfig _basic = new BasicConfig();
            BinderLiteral(CopyRight, _basic.Copyright);
            //商城版本
            if (Sit.GetHaveCYVORIAVersion())
            {
                this.Controls.Add(new LiteralControl(Sit.GetVersionForMainFooter()));
            }


            Config _config = Config.Current;
            //第三方统计代码
            if (_config.BasicInfo[BasicConfigNames.StatisticCodeSwitch].ToString() == "1")
            {
                BinderLiteral(StatisticCode, _config.BasicInfo[BasicConfigNames.StatisticCode].ToString());
                
            }
            else //Statistic
            {
                //统计配置
                OtherConfig _other = new OtherConfig();
                if (_other.IsShowStat)
                {
                    string html = "网站访问量：";//Warning 不要带有样式
                    // The application-wide BrowseAmount value is used whenever it is set; only
                    // without it is the count read through Statistic.
                    if (Application["BrowseAmount"] != null)
                    {
                        html += "<font color='red'>" + Application["BrowseAmount"].ToString() + "</font>";
                    }
                    else //兼容历史，取数据库中的值
                    {
                        Statistic st = new Statistic();
                        html += "<font color='red'>" + st.GetBrowseAmount().ToString() + "</font>";
                    }

                    BinderLiteral(StatisticCode, html);
                }
            }
        }

        private void HelpList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no data item, so only item and alternating
            // rows are bound. Each one gets ClassName as its text and a help-class link built from
            // ClassID, prefixed with ../../.
            if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
            {
                drv = (DataRowView)e.Item.DataItem;

                HtmlAnchor ha = (HtmlAnchor)e.Item.FindControl("HelpItem");
                this.BinderHtmlAnchor(ha, drv["ClassName"].ToString(), "../../" + UrlLink.GetHelpClassLink(drv["ClassID"].ToString()), false);

            }
        }
	}
}
