/*
 * Shows the home-page bulletins. InitData loads them through Bulletin.GetIndexBulletin and binds
 * the li repeater, or, when there are none, swaps the list panel for the empty panel and its
 * message. Each row gets a link to the bulletin with its title cut to SubTextCount and, when
 * ShowDate was set true, the short join date. PartialCaching keeps the output for 300 seconds, so
 * new bulletins appear only after the cache expires.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.Security;

    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using FenbeNor.Components;
    using System.Data;
    using FenbeNor.Components.Business;

    using FenbeNor.Components.WebBase;

    /// <summary>
    /// 15条公告
    /// </summary>
    [System.Web.UI.PartialCachingAttribute(300)]
    public class IndexBulletin : CalveLiaControl, ILinkStyle
    {
        protected Panel CurrentBulletinList;
        protected Panel InexistenceBulletin;
        protected Literal NoBulletin;
        protected Literal MoreLink;
        protected Repeater li;
        protected Literal JoinDate;

        #region 控件内部变量
        /// <summary>
        /// Shared by SubTextCount and TitleLength; 0 means InitData's default of 12.
        /// </summary>
        private int subTextCount = 0;
        // 是否显示发布日期
        private bool showDate = false; 
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();
        }

        #region InitData 读取首页公告信息
        private void InitData()
        {
            // A length of 0 becomes 12, so an unset length still shows a title; negative values
            // are kept as given.
            if (subTextCount == 0)
            {
                subTextCount = 12;
            }
            // 读取首页公告信息
            Bulletin BulletinBase = new Bulletin();
            dataView = BulletinBase.GetIndexBulletin();

            // A null view is treated like an empty one.
            if (dataView != null && dataView.Count > 0)
            {
                this.BinderRepeater(li, dataView);
            }
            else
            {
                // Each panel is touched only when the skin declares it.
                if (CurrentBulletinList != null)
                {
                    CurrentBulletinList.Visible = false;
                }
                if (InexistenceBulletin != null)
                {
                    InexistenceBulletin.Visible = true;
                }
                this.BinderLiteral(NoBulletin, Language.Bulletin_List_Empty);
            }

            // 更多公告 链接
            if (MoreLink != null)
            {
                // The link URL for page 1 of the bulletin list is written as the literal's text.
                MoreLink.Text = UrlLink.GetBulletinListLink("1");
            }
        } 
        #endregion


        /// <summary>
        /// 显示的信息摘要长度。
        /// </summary>
        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        /// <summary>
        /// 控制标题的显示长度。
        /// </summary>
        public int TitleLength
        {
            // Same field as SubTextCount, so setting either sets both.
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        /// <summary>
        ///控制是否显示公告发布时间
        /// </summary>
        public bool ShowDate
        {
            // Write-only; li_ItemDataBound reads the field to decide whether to fill JoinDate.
            set
            {
                if (this.showDate.GetType().ToString() == "System.Boolean")
                {
                    this.showDate = (bool)value;
                }
            }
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
            this.li.ItemDataBound += new RepeaterItemEventHandler(this.li_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        // ItemDataBound 链接到标题内容
        private void li_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                HtmlAnchor ShowBulletin = (HtmlAnchor)e.Item.FindControl("BulletinLink");
                this.BinderHtmlAnchor(ShowBulletin, drv["BulletinTitle"].ToString(), "../../"+UrlLink.GetBulletinLink(drv["BulletinID"].ToString()), subTextCount, true, drv["BulletinTitle"].ToString());
                // 发布时间
                if (this.showDate)
                {
                    // ToShortDateString follows the current culture's short date pattern.
                    this.BinderLiteral((Literal)e.Item.FindControl("JoinDate"), Convert.ToDateTime(drv["JoinDate"]).ToShortDateString());
                }

            }
        } 
        #endregion
       
    }
}
