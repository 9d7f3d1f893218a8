/*
 * Admin home dashboard. On the first request it fills literals with the current admin's name and
 * last login, alert lines built from Admin.GetShopInfo counts, the new site-message count, the
 * goods total and three storage sizes from config. It then binds today's registered members into a
 * repeater. On every request it wires the two search buttons to client-side redirects. The refresh
 * link recalculates the file sizes and rebuilds both sections.
 */
using System;
using System.Data;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using System.Web.UI.WebControls;


using System.Web.UI.HtmlControls;

namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// 后台首页
    /// </summary>
    public class AdminShopInfo : FenbeNor.Components.WebBase.CalveLiaAdminPage
    {

        protected System.Web.UI.WebControls.Literal LeaveWordCount;
        protected System.Web.UI.WebControls.Literal CommentCount;
        protected System.Web.UI.WebControls.Literal GoodsAlertCount;
        protected System.Web.UI.WebControls.Literal ImgSpace;
        protected System.Web.UI.WebControls.Literal DataSpace;
        protected System.Web.UI.WebControls.Literal SumSpace;
        protected System.Web.UI.WebControls.Literal OrderCount;
        protected System.Web.UI.WebControls.Literal UserName;
        protected System.Web.UI.WebControls.Literal LastLoginTime;
        protected System.Web.UI.WebControls.Button OrderSearch;
        protected System.Web.UI.WebControls.Button MeberSearch;
        protected System.Web.UI.WebControls.TextBox OrderForm;
        protected System.Web.UI.WebControls.TextBox MemberInfo;
        protected System.Web.UI.WebControls.Repeater MListInfo;
        protected System.Web.UI.WebControls.Literal GoodsCount;
        /// <summary>
        /// The repeater handler finds per-row controls with these IDs and stores them in locals of
        /// the same names, which hide these fields.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlAnchor MemberName;
        protected System.Web.UI.WebControls.LinkButton reFileSize;
        protected System.Web.UI.WebControls.Literal SiteMessageCount;
        protected System.Web.UI.HtmlControls.HtmlTableCell JoinDate;

        #region 初始化页面

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            if (!Page.IsPostBack)
            {
                LoadData();
                LoadMember();
            }
            // ClientID gives the id the text box renders with, so the script reads the box's
            // current value and puts it in the target page's query string.
            OrderSearch.Attributes.Add("onclick", "window.location = 'AdminOrderForm.aspx?search='+document.getElementById('" + OrderForm.ClientID + "').value+'';return;");
            MeberSearch.Attributes.Add("onclick", "window.location = 'MemberList.aspx?key='+document.getElementById('" + MemberInfo.ClientID + "').value+'';return;");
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
            this.reFileSize.Click += new System.EventHandler(this.reFileSize_Click);
            this.MListInfo.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.MListInfo_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #endregion

        #region 数据绑定

        private void LoadData()
        {
            FenbeNor.Components.Business.Admin admin = new FenbeNor.Components.Business.Admin();

            // The array is read by position as new orders, unreplied messages, unreviewed
            // comments, stock alerts and total goods, so it must have at least five entries.
            int[] st = admin.GetShopInfo();

            BinderLiteral(UserName, CurrentAdmin.Name);
            BinderLiteral(LastLoginTime, CurrentAdmin.LastLoginTime.ToString());
            // An alert literal is filled only when its count is above zero; a zero leaves the
            // literal with its markup default.
            if (st[0] > 0)
                BinderLiteral(OrderCount, "您有新订单 " + st[0] + " 条 <a href='AdminOrderForm.aspx?state=1' target='main'>[点击查看]</a>");
            if (st[1] > 0)
                BinderLiteral(LeaveWordCount, "您有未回复留言 " + st[1] + " 条 <a href='AdminLeaveWord.aspx?state=2' target='main'>[点击查看]</a>");
            if (st[2] > 0)
                BinderLiteral(CommentCount, "您有未审核的商品评论 " + st[2] + " 条 <a href='AdminComment.aspx?state=2' target='main'>[点击查看]</a>");
            if (st[3] > 0)
                BinderLiteral(GoodsAlertCount, "商品库存警告 " + st[3] + " 件 <a href='#' target='main'>[点击查看]</a>");

            FenbeNor.Components.Business.SiteMessage sMessage = new FenbeNor.Components.Business.SiteMessage();
            int NewMessageCount = sMessage.GetUserNewMessageCount(-1);
            if (NewMessageCount > 0)
            {
                BinderLiteral(SiteMessageCount, "您有新邮件 " + NewMessageCount.ToString() + " 封 <a href='AdminSiteMessage.aspx?state=1&ms=1' target='main'>[点击查看]</a>");
            }


            // Unlike the alerts above, the goods total is shown even when it is zero.
            BinderLiteral(GoodsCount, "您的网站已有商品 " + st[4] + " 件  <a href='ViewGoods.aspx' target='main'>[点击查看]</a>");

            Config config = new Config();
            // The sizes come from stored config values and are not measured here; reFileSize_Click
            // calls SFile.UpdateFileSize before it reloads them.
            BinderLiteral(ImgSpace, SFile.GetFileSizeForString(config.BasicInfo[Components.Business.Configs.BasicConfigNames.ImageFilesSize].ToString()));
            BinderLiteral(DataSpace, SFile.GetFileSizeForString(config.BasicInfo[Components.Business.Configs.BasicConfigNames.DataFilesSize].ToString()));
            BinderLiteral(SumSpace, SFile.GetFileSizeForString(config.BasicInfo[Components.Business.Configs.BasicConfigNames.AllFilesSize].ToString()));
        }

        private void LoadMember()
        {
            FenbeNor.Components.Business.User Members = new FenbeNor.Components.Business.User();
            MListInfo.DataSource = Members.GetTodayRegisteredUsers();
            MListInfo.DataBind();
            // The count is checked after DataBind, so zero means no members registered today. The
            // script then replaces the content of the ListMeber element with a notice, so the
            // markup must contain that element id.
            if (MListInfo.Items.Count == 0)
            {
                Page.RegisterStartupScript("nomember", "<script>document.getElementById('ListMeber').innerHTML ='<table width=\"100%\" height = \"100%\" border=\"0\" cellpadding=\"3\" cellspacing=\"0\"><tr><td  align =center class=\"fontsize_black\">今日没有注册会员</td></tr></table>'</script>");
            }
        }
        #endregion

        private void MListInfo_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            // Only data rows carry a DataRowView, so header, footer and separator templates are
            // skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView dv = (DataRowView)e.Item.DataItem;
                HtmlAnchor MemberName = (HtmlAnchor)e.Item.FindControl("MemberName");
                MemberName.InnerText = dv["Email"].ToString();
                // UrlEncode keeps characters such as + or & in the email intact inside the query
                // string.
                MemberName.HRef = "AdminUser.aspx?key=" + Server.UrlEncode(dv["Email"].ToString());
                MemberName.Title = "查看更多信息";
                HtmlTableCell JoinDate = (HtmlTableCell)e.Item.FindControl("JoinDate");
                JoinDate.InnerText = dv["JoinDate"].ToString();
                HtmlTableRow mj = (HtmlTableRow)e.Item.FindControl("mj");
                // Only plain items get the grey background, which makes the rows alternate in
                // colour.
                if (e.Item.ItemType == ListItemType.Item)
                {
                    mj.Attributes.Add("style", "BACKGROUND-COLOR:#dddddd");
                }
                // On mouse-out the row gets back the background read from its style at bind time;
                // mouse-over sets a darker grey.
                mj.Attributes.Add("onmouseout", "this.style.backgroundColor=\"" + mj.Style["BACKGROUND-COLOR"] + "\"");
                mj.Attributes.Add("onmouseover", "this.style.backgroundColor=\"#cccccc\"");

            }
        }

        private void reFileSize_Click(object sender, System.EventArgs e)
        {
            // The stored sizes are recalculated first so the reload shows the new values. Both
            // loaders run again here because Page_Load skips them on postback.
            SFile.UpdateFileSize(true, true);
            LoadData();
            LoadMember();
        }

    }
}
