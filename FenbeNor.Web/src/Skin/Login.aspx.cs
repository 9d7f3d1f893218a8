/*
 * Signs a member in by email and password, after an optional verification code. Page_Load fills
 * the header, points the register link at the same return address and wires the Enter key on the
 * password and code boxes. Submit_ServerClick checks the code through IsValidate, runs the forum
 * lookup and loads the user by email. On a password match it sets the cookie, records the login,
 * raises the user's counters and sends the browser on by script. The return address comes from the
 * Url query value, is used only when IsLocalUrl accepts it, and is written into the script through
 * EncodeJsString.
 */
using System;
using System.Web;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.Configs;
using System.Web.UI.WebControls;
using System.Text;


namespace FenbeNor.Web.Skin
{
	///<summary>
	///Login。
	///</summary>
	public class Login : CalveLiaControlFullPage
	{
		
		protected HtmlInputText EmailAddress;
		protected HtmlInputText Password;
		protected HtmlInputButton Submit;
		protected RequiredFieldValidator REmailAddress;
		protected RegularExpressionValidator ReEmailAddress;
		protected System.Web.UI.WebControls.Literal ErrorPassword, ErrorEmail;
		protected RequiredFieldValidator RPassword;
		protected TextBox ValidateCode;
		protected RequiredFieldValidator RValidateCode;
		protected System.Web.UI.WebControls.Literal InValidateCode;
        protected HtmlAnchor RegisterLink;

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
            this.Submit.ServerClick += new System.EventHandler(this.Submit_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            BinderLiteral(HeaderTitle, Language.Member_Login_PageTitle);
            BinderLiteral(HeaderBulletinDate, DateTime.Now.ToString("d"));
            // Runs on every request, postbacks included, so the register link always carries the
            // current Url query value.
            InitRegisterLink();         //动态改变【会员注册】超级链接

            if (!this.IsPostBack)
            {
                // The focus script is built only on the first render. ClientID is used because the
                // rendered element id can differ from the server-side id.
                StringBuilder strScript = new StringBuilder();
                strScript.Append("<script language=javascript>");
                strScript.Append("window.onload = function(){");
                strScript.Append("document.getElementById(\"" + EmailAddress.ClientID + "\").focus();}");
                strScript.Append("</script>");
                string jsSetFirstFocus = strScript.ToString();
                this.Page.RegisterStartupScript("Setfirstfocus",jsSetFirstFocus);
            }
            if (ReEmailAddress != null)
            {
                //email正则表达式不开启
                ReEmailAddress.Enabled = false;
            }

            if (Password != null)
            {
                // The password and code boxes both send key presses to the client checkMemberLogin
                // function with the submit button's client id, so that function can reach the
                // button.
                Password.Attributes["onkeydown"] = "return checkMemberLogin(this,'" + this.Submit.ClientID + "')";
            }

            if (ValidateCode != null)
            {
                ValidateCode.Attributes["onkeydown"] = "return checkMemberLogin(this,'" + this.Submit.ClientID + "')";
            }
        }

        private void InitRegisterLink()
        {
            //动态设置会员注册的超级连结的NavigateUrl
            if(Request.QueryString["Url"] != null)
                BinderHtmlAnchor(RegisterLink, "../../Register.aspx?Url="+ HttpUtility.UrlEncode(Request.QueryString["Url"]), false);
            else
                BinderHtmlAnchor(RegisterLink, "../../Register.aspx", false);
        }
        /// <summary>
        /// 验证码验证
        /// </summary>
        /// <returns></returns>
        private bool IsValidate()
        {
            // Starts false and turns true only when there is no code box or the code matches. On a
            // mismatch the error text is set and false is returned.
            bool flag = false;
            if (this.ValidateCode == null) //如果无验证码，则验证为true
            {
                flag = true;
            }
            else
            {
                if (!ValidateCodeBase.CheckCode(ValidateCode.Text))
                {
                    InValidateCode.Text = Language.Member_Register_VerifyCodeError;
                }
                else
                {
                    flag = true;
                }
            }
            return flag;
        }

        private void Submit_ServerClick(object sender, System.EventArgs e)
        {
            if(IsValidate())
            {
                //去空格,避免用户复制E-mail时误带空格导致登录出错
                string _email = EmailAddress.Value.Trim();
                // Unlike the email, the password is not trimmed, so leading and trailing spaces
                // count.
                string _password = Password.Value;

                //登录论坛
                UserInfoFromBbs(_email);

                // The forum lookup above runs before the user is loaded by email. An ID of 0 after
                // loading means no account matched that address.
                User _user = new User(_email);

                if(_user.ID == 0)
                {
                    ErrorEmail.Text = Language.Login_Inexistent_Email;
                }
                else if(!_user.CheckPassWord(_password))
                {
                    ErrorPassword.Text = Language.Login_Error_Password;
                }
                else
                {
                    // On success the steps run in this order: set the cookie, insert a login
                    // record with the time and client address, then save the higher login count
                    // and the last login time.
                    _user.SetCookie();

                    Log _log = new Log();
                    _log.UserID = _user.ID;
                    _log.LoginDate = DateTime.Now;
                    _log.LoginIP = Request.UserHostAddress;
                    _log.Insert();

                    _user.LoginCount += 1;
                    _user.LastLoginTime = DateTime.Now;
                    _user.Update();
				
                    string returnUrl = Request.QueryString["Url"];
                    // A missing Url, or one that IsLocalUrl rejects, such as an empty string,
                    // falls back to MemberShip.aspx?c=1.
                    if(returnUrl != null && IsLocalUrl(returnUrl))
					    Sit.ResponseJavascript("window.location = '" + EncodeJsString(returnUrl) + "'");
				    else
					    Sit.ResponseJavascript("window.location = 'MemberShip.aspx?c=1'");		

                }
            }
        }

        private static bool IsLocalUrl(string url)
        {
            if (url.Length == 0)
                return false;
            foreach (char c in url)
            {
                if (char.IsControl(c))
                    return false;
            }
            string u = url.Trim();
            if (u.StartsWith("//") || u.StartsWith("/\\") || u.StartsWith("\\"))
                return false;
            int end = u.IndexOfAny(new char[] { '/', '?', '#' });
            string head = end < 0 ? u : u.Substring(0, end);
            return head.IndexOf(':') < 0;
        }

        private static string EncodeJsString(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length * 2);
            foreach (char c in value)
            {
                if (c < 128 && char.IsLetterOrDigit(c))
                    sb.Append(c);
                else
                    sb.Append("\\u").Append(((int)c).ToString("x4"));
            }
            return sb.ToString();
        }

        protected override int PageType
        {
            get
            {
                return 6;
            }
        }

        /// <summary>
        /// Uses the shared BbsBase.Current instance and passes only the email. The call's result,
        /// if any, is not used.
        /// </summary>
        private void UserInfoFromBbs(string email)
        {
            //结合论坛的更改登陆，查找是否有论坛的用户
            //能过邮箱对比
            BbsBase bb = Components.Business.BbsBase.Current;
            bb.GetBbsToUserInfo(email);
        }

	}
}
