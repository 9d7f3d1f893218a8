/*
 * Edits one user's special permission, named by UserID in the query string: either none, or a
 * setting with its own goods discount. The form shows the email and group and checks authSet1 or
 * authSet2 from SpecialPermission. A registered script disables the discount and amount boxes
 * while authSet1 is checked. Submit writes the choice back and goes to UserInfo.aspx on success.
 */
using System;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    public partial class EditUserAuthSetting : CalveLiaControl
    {
        protected System.Web.UI.WebControls.Label email;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton authSet1;
        protected System.Web.UI.HtmlControls.HtmlInputRadioButton authSet2;
        protected System.Web.UI.WebControls.TextBox txtDiscount;
        protected System.Web.UI.WebControls.TextBox txtOverMoney;
        protected System.Web.UI.WebControls.Button submit;
        protected System.Web.UI.WebControls.Label groupName;
        private User u = null;
        private void Page_Load(object sender, System.EventArgs e)
        {
            int userID = Convert.ToInt32(Request.QueryString["UserID"]);
            u = new User(userID);
            this.Script();
            if (!IsPostBack)
            {
                InitAttrible();
            }
        }

        /// <summary>
        /// Without special permission the text boxes start disabled on the server side, matching
        /// what Radio_Click does in the browser.
        /// </summary>
        private void InitAttrible()
        {
            this.email.Text = this.u.Email;
            this.groupName.Text = this.u.Group.Name;
            if (u.SpecialPermission == false)
            {
                this.authSet1.Checked = true;

                this.txtDiscount.Enabled = false;
                this.txtOverMoney.Enabled = false;
            }
            else
            {
                this.authSet2.Checked = true;
                this.txtDiscount.Text = u.AuthSetting.GoodsDiscount.ToString();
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.submit.Click += new System.EventHandler(this.submit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// Registered on every request, postbacks included. It finds the controls by ClientID, and
        /// Radio_Click sets each box's disabled flag to whether authSet1 is checked.
        /// </summary>
        private void Script()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script>");
            sb.Append(String.Format("var c1 = document.getElementById('{0}');", this.txtDiscount.ClientID));
            sb.Append(String.Format("var c2 = document.getElementById('{0}');", this.txtOverMoney.ClientID));
            sb.Append(String.Format("var radio = document.getElementById('{0}');", this.authSet1.ClientID));
            sb.Append("function Radio_Click()\t\r\n\t\t\t\t\t\t\t{\r\n\t\t\t\t\t \t\tc1.disabled = radio.checked;\r\n\t\t\t\t\t\t\tc2.disabled = radio.checked;\r\n\t\t\t\t\t\t\t} ");
            sb.Append("</script>");
            this.Page.RegisterStartupScript("radio", sb.ToString());
        }

        private void submit_Click(object sender, System.EventArgs e)
        {
            u.SpecialPermission = this.authSet2.Checked;
            if (u.SpecialPermission)
            {
                float discount;
                // A discount that does not parse, such as "9折", returns without saving and without
                // a message.
                if (!float.TryParse(this.txtDiscount.Text, out discount))
                {
                    return;
                }
                u.AuthSetting.GoodsDiscount = discount;
            }
            // When Update returns false, the page re-renders with the posted values.
            bool result = u.Update();
            if (result)
            {
                Response.Redirect("UserInfo.aspx");
            }
        }
    }
}
