/*
 * Shows one user's account details, picked by the UserID query value, and lets an admin change the
 * user's group, special permission and goods discount, or delete the user. Page_Load builds the
 * User object on every request, because the button handlers update or delete that same instance.
 * Links, the group list and field values are filled only on the first request. Initddl must run
 * before InitData so the stored GroupID can be selected in the bound list.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    /// ShowUserInfo 的摘要说明。
    /// </summary>
    public class ShowUserInfo : CalveLiaControl
    {
        protected System.Web.UI.WebControls.Label lblEail;
        protected System.Web.UI.WebControls.Label lblBEmail;
        protected System.Web.UI.WebControls.Label lblJifen;
        protected System.Web.UI.WebControls.Label lblLoginNumber;
        protected System.Web.UI.WebControls.DropDownList ddl;
        protected System.Web.UI.WebControls.Label lblJoinDate;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Label lblLastLoginDate;
        protected System.Web.UI.WebControls.RadioButton authSet1;
        protected System.Web.UI.WebControls.RadioButton authSet2;
        protected System.Web.UI.WebControls.TextBox txtDiscount;
        protected System.Web.UI.WebControls.Button btnDel;
        protected System.Web.UI.HtmlControls.HtmlAnchor a1;
        protected System.Web.UI.HtmlControls.HtmlAnchor a2;

        int id;
        protected System.Web.UI.WebControls.CheckBox isDiscount;
        protected System.Web.UI.HtmlControls.HtmlAnchor a3;
        protected System.Web.UI.HtmlControls.HtmlAnchor a4;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.RegularExpressionValidator rev1;
        User u;

        private void Page_Load(object sender, System.EventArgs e)
        {
            btnDel.Attributes["onclick"] = "return confirm('您确定要删除此会员吗？');";
            // Convert.ToInt32 returns 0 for a missing query value and throws on a non-numeric one.
            id = Convert.ToInt32(Request.QueryString["UserID"]);
            u = new User(id);
            if (!IsPostBack)
            {
                a1.HRef = "../UserInfo.aspx?state=1&UserID=" + id.ToString();
                a2.HRef = "../UserInfo.aspx?state=2&UserID=" + id.ToString();
                a3.HRef = "../UserInfo.aspx?state=3&UserID=" + id.ToString();
                a4.HRef = "../UserDetail.aspx?userid=" + id.ToString();
                Initddl();
                InitData();
            }
            Script();
        }

        private void InitData()
        {
            lblEail.Text = u.Email;
            // Shows 无 in place of an empty secondary email.
            if (u.UserEmail != "" || u.UserEmail != string.Empty)
            {
                lblBEmail.Text = u.UserEmail;
            }
            else
            {
                lblBEmail.Text = "无";
            }
            // Throws if the user's GroupID is not among the bound group values.
            ddl.SelectedValue = u.GroupID.ToString();
            lblJifen.Text = u.Jifen.ToString();
            lblJoinDate.Text = u.JoinDate.ToString();
            lblLoginNumber.Text = u.LoginCount.ToString();
            lblLastLoginDate.Text = u.LastLoginTime.ToString();
            if (!u.SpecialPermission)
            {
                authSet1.Checked = true;
            }
            else
            {
                authSet2.Checked = true;
                // A discount of 100 counts as no discount, so the checkbox is cleared and the text
                // box disabled; any other value is shown for editing. The discount is shown only
                // when special permission is set.
                if (u.AuthSetting.GoodsDiscount == (float)100)
                {
                    isDiscount.Checked = false;
                    txtDiscount.Enabled = false;
                }
                else
                {
                    isDiscount.Checked = true;
                    txtDiscount.Text = u.AuthSetting.GoodsDiscount.ToString();
                }
            }

        }


        private void Initddl()
        {
            ddl.DataSource = GetGroupList();
            ddl.DataTextField = "GroupName";
            ddl.DataValueField = "GroupID";
            ddl.DataBind();
        }

        private DataTable GetGroupList()
        {
            Components.Business.UserGroup ug = new Components.Business.UserGroup();
            DataTable dt = ug.GetAllUserGroupsInfo();
            return dt;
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
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void btnOK_Click(object sender, System.EventArgs e)
        {
            // Without special permission the stored discount is left unchanged.
            u.GroupID = Convert.ToInt32(ddl.SelectedValue);
            u.SpecialPermission = authSet2.Checked;
            if (u.SpecialPermission)
            {
                if (isDiscount.Checked)
                {
                    // Empty or non-numeric text saves nothing.
                    float discount;
                    // Returning here also drops the group and permission changes made above, since
                    // Update is never reached; parsing follows the server's current culture.
                    if (!float.TryParse(txtDiscount.Text, out discount))
                    {
                        return;
                    }
                    u.AuthSetting.GoodsDiscount = discount;
                }
                else
                {
                    // An unchecked discount box stores 100, which InitData later shows as no
                    // discount.
                    u.AuthSetting.GoodsDiscount = 100f;
                }
            }
            // On success the fields are reloaded from the updated object, and window.saved is set
            // for the client script.
            bool result = u.Update();
            if (result)
            {
                InitData();
                Page.RegisterStartupScript("ShowUserInfo_Saved", "<script>window.saved=true;</script>");
            }
        }

        /// <summary>
        /// Registered on every request, this exposes the special-permission radio, discount
        /// checkbox and discount box as global script variables for the client handlers wired
        /// above.
        /// </summary>
        private void Script()
        {
            authSet1.Attributes["onclick"] = "Radio_Click()";
            authSet2.Attributes["onclick"] = "Radio_Click()";
            isDiscount.Attributes["onclick"] = "CheckBox_Click()";
            txtDiscount.Attributes["onblur"] = "discountCheck()";

            StringBuilder sub = new StringBuilder();
            sub.Append("<script>");
            sub.Append(string.Format("var radio = document.getElementById('{0}');", this.authSet2.ClientID));
            sub.Append(string.Format("var checkbox = document.getElementById('{0}');", this.isDiscount.ClientID));
            sub.Append(string.Format("var c = document.getElementById('{0}');", this.txtDiscount.ClientID));
            sub.Append("window.isShow = null;");
            sub.Append("</script>");
            Page.RegisterStartupScript("radio", sub.ToString());
        }

        /// <summary>
        /// Runs after the confirm prompt set in Page_Load. On success the admin is sent to the
        /// all-users list; on failure the page stays with no message.
        /// </summary>
        private void btnDel_Click(object sender, System.EventArgs e)
        {
            bool result = u.Delete();
            if (result)
            {
                Response.Redirect("AdminUser.aspx?groupID=-1");
            }

        }
    }
}
