/*
 * Shows one user's detail fields in labels, choosing the user by the UserID query value, and
 * points three tab links at UserInfo.aspx with states 1 to 3 for that same user. On the first
 * request the links are built and the labels are filled. On postbacks the labels keep their text
 * through view state. When loading the user reports an error, a message panel replaces the
 * details.
 */
namespace FenbeNor.Web.Admin.Ascx
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.WebBase;

    /// <summary>
    ///	UserDetailInfo 的摘要说明。
    /// </summary>
    public class UserDetailInfo : CalveLiaControl
    {
        protected Label lblRealname;
        protected Label lblIdentityCard;
        protected Label lblSex;
        protected Label lblBirthday;
        protected Label lblState;
        protected Label lblCity;
        protected Label lblAddress;
        protected Label lblZipCode;
        protected Label lblMobile;
        protected Label lblHomeTel;
        protected Label lblCountry;
        protected Panel pnlMsg;
        protected Panel pnlUserMsg;
        protected HtmlAnchor a1;
        protected HtmlAnchor a3;
        protected HtmlAnchor a2;
        protected Label lblEmail;
        /// <summary>
        /// Comes from the query string; Convert.ToInt32 turns a missing value into 0 and throws on
        /// non-numeric text.
        /// </summary>
        private int id;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.id = Convert.ToInt32(base.Request.QueryString["UserID"]);
            if (!Page.IsPostBack)
            {
                // The three links share the UserID and differ only in state, e.g. UserID 42 gives
                // state=1, state=2 and state=3.
                this.a1.HRef = "../UserInfo.aspx?state=1&UserID=" + this.id.ToString();
                this.a2.HRef = "../UserInfo.aspx?state=2&UserID=" + this.id.ToString();
                this.a3.HRef = "../UserInfo.aspx?state=3&UserID=" + this.id.ToString();
                this.InitAttrible();
            }
        }

        private void InitAttrible()
        {
            UserDetail u = new UserDetail(this.id);
            // On error the details panel is hidden and no label is filled.
            if (u.HaveError)
            {
                this.pnlMsg.Visible = true;
                this.pnlUserMsg.Visible = false;
                return;
            }
            // pnlUserMsg is not set on success, so it keeps whatever visibility the markup gives
            // it.
            this.pnlMsg.Visible = false;
            lblEmail.Text = u.Email;
            this.lblRealname.Text = u.UserName;//显示真实姓名
            this.lblIdentityCard.Text = u.IdentityCard;//显示身份证
            this.lblSex.Text = u.Sex;
            this.lblBirthday.Text = u.Birthday;
            this.lblCountry.Text = u.Country;
            this.lblState.Text = u.State;
            this.lblCity.Text = u.City;
            this.lblAddress.Text = u.Address;
            this.lblZipCode.Text = u.ZipCode;
            this.lblMobile.Text = u.Mobile;
            this.lblHomeTel.Text = u.HomeTelphone;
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
