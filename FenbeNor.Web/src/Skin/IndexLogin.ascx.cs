/*
 * Home-page login box. Page_Load wires the client-side empty-field check to the submit button and,
 * when the UserInfo cookie exists, shows the logged-in panel with the user's email and new-message
 * count. Submit_Click looks up the user, checks the password, sets the cookie, logs the login and
 * updates the user's counters. It then redirects to the same URL so the next load finds the
 * cookie. Quit_Click clears the cookie and sends the browser to Index.aspx.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.Utility;

    using FenbeNor.Components.WebBase;


    public class IndexLogin : CalveLiaControl
    {
        protected TextBox Name;
        protected TextBox Password;
        protected Panel Login;
        protected Literal UserEmail;
        protected LinkButton Quit;
        protected Panel LoginSuccess;
        protected Button IndexSubmit;
        protected HyperLink siteMessage;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 为登录按钮添加非空，合法性验证的脚本
            string _CheckLogin = "return CheckLogin(" + Name.ClientID + "," + Password.ClientID + ");";
            IndexSubmit.Attributes.Add("onclick", _CheckLogin);

            if (Cookie.GetCookie("UserInfo") != null)
            {
                this.Login.Visible = false;
                LoginSuccess.Visible = true;
                // Cookie slot 1 is shown as the email, and slot 0 below is converted by Sit.GetID
                // into the user number for the message count.
                UserEmail.Text = User.GetUserCookie(1);
                SiteMessage sm = new SiteMessage();
                if (siteMessage != null)
                {
                    // Appends the count in parentheses to the markup's text, e.g. "Messages"
                    // becomes "Messages(3)"; the text is not kept across postbacks.
                    siteMessage.EnableViewState = false;
                    siteMessage.Text += "(" + sm.GetUserNewMessageCount(Sit.GetID(User.GetUserCookie(0))).ToString() + ")";
                    siteMessage.NavigateUrl = "../../MemberShip.aspx?c=12";
                }
            }

            InitCheckLogin();
        }

        private void InitCheckLogin()
        {
            // The key "CheckLogin" keeps the script to one copy even when several instances of
            // this control sit on the page.
            if (!this.Page.IsClientScriptBlockRegistered("CheckLogin"))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                sb.Append("<script >");

                sb.Append("function CheckLogin(n,p){");
                sb.Append("var name = n.value;");
                sb.Append("var pass = p.value;");

                sb.Append("var emailReg = /^\\w+([-+.]\\w+)*@\\w+([-.]\\w+)*\\.\\w+([-.]\\w+)*$/; ");
                                
                sb.Append("var flag = true;");

                // Name is checked first, and flag then stops the password check, so at most one
                // alert shows and focus goes to the first empty box; returning false from the
                // onclick cancels the postback.
                sb.Append("if((name == '' || isNull(name)) && flag){");
                sb.Append("alert('" + this.Language.Login_Empty_Email + "');n.focus();flag = false;}");

                sb.Append("if((pass == '' || isNull(pass)) && flag){");
                sb.Append("alert('" + this.Language.Login_Empty_Password + "');p.focus();flag = false;}");

                sb.Append("return flag;}");

                sb.Append("</script>");

                string csname = sb.ToString();
                this.Page.RegisterClientScriptBlock("CheckLogin", csname);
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
            if (Password != null)
            {
                Password.TextChanged += new System.EventHandler(this.Password_TextChanged);
            }

            if (Quit != null)
            {
                Quit.Click += new System.EventHandler(this.Quit_Click);
            }

            if (IndexSubmit != null)
            {
                this.IndexSubmit.Click += new System.EventHandler(this.Submit_Click);
            }

            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void Submit_Click(object sender, System.EventArgs e)
        {
            // The email is trimmed here, and the password is trimmed too when it is checked below.
            string userMail = Name.Text.Trim();
            //从论坛获取用户账号信息
            UserInfoFromBbs(userMail);

            // The forum account lookup runs just before this; an ID of 0 means no user matched the
            // email.
            User us = new User(userMail);
            //用户名不存在
            if (us.ID == 0)
            {
                FenbeNor.Components.Utility.MessageBox.Show(this.Page, this.Language.Login_Inexistent_Email);
                return;
            }

            //密码错误
            if (!us.CheckPassWord(Password.Text.Trim()))
            {
                FenbeNor.Components.Utility.MessageBox.Show(this.Page, this.Language.Login_Error_Password);
                return;
            }

            //登录成功：记录cookie
            us.SetCookie();

            //记录登录日志
            Log log = new Log();
            // One log row is written per successful login, with the server time and the request's
            // host address.
            log.UserID = us.ID;
            log.LoginDate = DateTime.Now;
            log.LoginIP = Request.UserHostAddress;
            log.Insert();

            //更新用户最后登录日期、登录次数
            us.LoginCount += 1;
            // Update saves the login count and the last-login time together.
            us.LastLoginTime = DateTime.Now;
            us.Update();

            this.Login.Visible = false;
            UserEmail.Text = us.Email;
            LoginSuccess.Visible = true;
            // Redirect ends this response, so the panel changes above are not what the browser
            // sees; the reloaded page rebuilds them from the new cookie.
            Response.Redirect(Request.Url.ToString());

        }


        private void Quit_Click(object sender, System.EventArgs e)
        {
            Cookie.ClearCookie("UserInfo");
            // The relative path resolves against the current page's URL.
            Response.Redirect("Index.aspx");
        }

        private void Password_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Asks the current forum base for the account matching this email; Submit_Click calls it
        /// before loading the local User.
        /// </summary>
        private void UserInfoFromBbs(string email)
        {
            BbsBase bb = BbsBase.Current;
            bb.GetBbsToUserInfo(email);
        }

    }
}
