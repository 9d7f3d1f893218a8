/*
 * Lists the delivery addresses of the user given by the UserID query value and builds three tab
 * links to UserInfo.aspx for that user. InitData runs on every request and rebinds the grid each
 * time. It must run before the links are built, because it sets the id they use.
 */
namespace FenbeNor.Web.Admin.Ascx
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.WebBase;

    /// <summary>
    ///	UserSendAdress 的摘要说明。
    /// </summary>
    public class UserSendAdress : CalveLiaControl
    {
        protected Label lblMsg1;
        protected Panel pnl1;
        protected HtmlAnchor a1;
        protected HtmlAnchor a2;
        protected DataGrid dg;
        protected HtmlAnchor a3;
        private int id;


        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.InitData();
            if (!Page.IsPostBack)
            {
                this.a1.HRef = "../UserInfo.aspx?state=1&UserID=" + this.id.ToString();
                this.a2.HRef = "../UserInfo.aspx?state=2&UserID=" + this.id.ToString();
                this.a3.HRef = "../UserInfo.aspx?state=3&UserID=" + this.id.ToString();

            }
        }
        private void InitData()
        {
            // A missing UserID becomes 0 through Convert.ToInt32.
            this.id = Convert.ToInt32(base.Request.QueryString["UserID"]);
            User u = new User();
            DataTable dt = u.GetConsignees(this.id);
            // A null table hides the grid panel and shows a no-address message instead; a non-null
            // empty table binds an empty grid and keeps the panel.
            if (dt != null)
            {
                this.dg.DataSource = dt;
                this.dg.DataBind();
            }
            else
            {
                this.pnl1.Visible = false;
                this.lblMsg1.Visible = true;
                lblMsg1.Text = "暂无送货地址！";
            }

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
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
