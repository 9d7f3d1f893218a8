/*
 * Full page that lists help entries with a pager. On load it sets the window title from the shop
 * name and a localized heading, then fetches all help rows and binds them to HelpList page by
 * page. Page size and page number come from the text of two literals in the markup. A missing or
 * empty table shows the no-help panel instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
    /// <summary>
    /// 首页帮助信息列表
    /// </summary>
    public class HelpCenter : CalveLiaControlFullPage
    {
        protected Literal HelpTitle = null;
        protected Literal Abstract = null;
        protected HtmlAnchor HelpLink = null;
        protected Literal PublishDate = null;
        protected Panel Paging = null;
        protected Literal PageSize = null;
        protected Literal PageNumber = null;
        protected Repeater HelpList = null;
        protected Panel CurrentHelp = null;
        protected Literal NoHelp = null;
        protected Panel InexistenceHelp = null;
        string title = "";		// 这个列表显示什么信息
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            title = Language.HelpCenter_PageTitle;
            BinderTitle(Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.ShopName].ToString() + "-" + title);

            InitData();
        }
        #region 数据绑定
        private void InitData()
        {
            Help mHelp = new Help();
            DataTable dt = mHelp.GetHelp();

            // A null table leaves the inherited dataView as it was, and the count check below then
            // decides the branch.
            if (dt != null)
            {
                dataView = dt.DefaultView;
            }
            if ((dataView != null) && (dataView.Count > 0))
            {
                Paging.Controls.AddAt(0, Pagination.Paging());

                Pagination p = new Pagination();
                // Both literals must hold whole numbers: Convert.ToInt32 throws FormatException on
                // empty or non-numeric text.
                p.PageSize = Convert.ToInt32(PageSize.Text);
                p.PageNumber = Convert.ToInt32(PageNumber.Text);
                p.RepeaterDataBind(this.HelpList, dataView, Paging, UrlLink.GetHelpCenterPage("$Page$"));
            }
            else
            {
                CurrentHelp.Visible = false;
                InexistenceHelp.Visible = true;
                NoHelp.Text = Language.HelpCenter_NotHaveHelp;
            }
        }

        /// <summary>
        /// The item handler is attached here, so it is in place before Page_Load binds HelpList.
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
            this.HelpList.ItemDataBound += new RepeaterItemEventHandler(this.HelpList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        private void HelpList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((ListItemType.Item == e.Item.ItemType) || (ListItemType.AlternatingItem == e.Item.ItemType))
            {
                // All three calls pass the same anchor and the link built from HelpID; the last
                // two also pass HelpTitle.
                drv = (DataRowView)e.Item.DataItem;
                HtmlAnchor a = (HtmlAnchor)e.Item.FindControl("HelpLink");
                BinderHtmlAnchor(a, "../../" + UrlLink.GetHelpLink(drv["HelpID"].ToString()), true);
                BinderHtmlAnchor(a, true, "../../" + UrlLink.GetHelpLink(drv["HelpID"].ToString()), drv["HelpTitle"].ToString());
                BinderHtmlAnchor(a, drv["HelpTitle"].ToString(), "../../" + UrlLink.GetHelpLink(drv["HelpID"].ToString()), true);

                Literal Abstract = (Literal)e.Item.FindControl("Abstract");
                // The abstract is HelpContent run through Sit.DeHtml and then Sit.Left with a
                // limit of 200.
                BinderLiteral(Abstract, Sit.Left(Sit.DeHtml(drv["HelpContent"].ToString()), 200));
            }
        }
        #endregion
        protected override int PageType
        {
            get
            {
                return 5;// 帮助中心列表页
            }
        }
    }
}
