using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
    public class Login : CalveLiaControl
	{
		protected System.Web.UI.WebControls.TextBox UserName;
		protected System.Web.UI.WebControls.TextBox CheckCode;
		protected System.Web.UI.WebControls.ImageButton LoginIn;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.HtmlControls.HtmlTableRow validCodeShow;
		protected System.Web.UI.WebControls.TextBox UserPassword;
		private void Page_Load(object sender, System.EventArgs e)
		{
			// For example, after two failures the count is 2, which is greater than 1, so the
			// captcha row shows; after one failure it stays hidden.
			if(getShowValidCode()){
				// 验证码代码
				validCodeShow.Visible=true;

			}else{
				validCodeShow.Visible=false;
			}
			this.Page.RegisterStartupScript("focus","<script>document.getElementById('"+UserName.ClientID+"').focus();</script>");

			if (!IsPostBack && Sit.MustBeValid)
			{//检查域名是否匹配
				string url=getCurrentDomain();
				// The comparison ignores case, and a blank Sit.Domain skips the prompt entirely.
				if (string.Compare("http://"+Sit.Domain,url,true)!=0 && Sit.Domain.Trim()!=string.Empty)
				{
					this.Page.RegisterStartupScript("alert","<script>if(confirm(\"为了您的系统安全，请用“http://"+Sit.Domain+"/admin/”登陆后台！\"))location='http://"+Sit.Domain+"/admin/'</script>");
				}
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
			this.LoginIn.Click += new System.Web.UI.ImageClickEventHandler(this.LoginIn_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		/// <summary>
		/// Used only as the prefix of the Application key; nothing in this class writes it as a
		/// cookie.
		/// </summary>
		private string cookieName="zdfw2ss";
		/// <summary>
		/// Failure counts are kept in application state under cookieName plus the client address,
		/// so a new session does not start again from zero.
		/// </summary>
		private void AddErrorTime(int num)
		{
			Application[cookieName+Request.UserHostAddress]= num.ToString();
		}
		private int getErrorTime()
		{
			int num=(int )Sit.GetID(Application[cookieName+Request.UserHostAddress],0);
			return num;
		}
		
		/// <summary>
		/// 登陆超过了指定次数是否要启用验证码
		/// </summary>
		/// <param name="count"></param>
		/// <returns></returns>
		private bool getShowValidCode(int count)
		{
			// The captcha row is shown, and checked, once failures go above 1.
			return getErrorTime()>count;
		}
		private bool getShowValidCode()
		{
			return getShowValidCode(1);
		}

		/// <summary>
		/// 返回当前登陆域名
		/// </summary>
		/// <returns></returns>
		private string getCurrentDomain()
		{
			string url=Request.Url.ToString().ToLower();
			url=url.Substring(0,url.IndexOf("/admin"));
			return url;
		}

		/// <summary>
		/// A wrong captcha returns before any lookup and does not raise the failure count.
		/// </summary>
		private void LoginIn_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{ 
            // 验证码
			if(getShowValidCode() && !FenbeNor.Components.WebBase.ValidateCodeBase.CheckCode(this.CheckCode.Text.Trim()))
			{
				MessageBox.Show(this.Page, "验证码不正确");
				return ;
			}
			FenbeNor.Components.Business.Admin admin=new FenbeNor.Components.Business.Admin(UserName.Text.Trim());
			
			if(admin.HaveError)
			{
				MessageBox.Show(this.Page,"用户名不存在！");
				AddErrorTime(getErrorTime()+1);
				return;
			}
			if(!admin.Enabled)
			{
				MessageBox.Show(this.Page,"对不起，此会员已被禁用！");
				AddErrorTime(getErrorTime()+1);
				return; 
			}
			if(admin.CheckPassword(UserPassword.Text.Trim()))
			{	//记录shopurl
				// On every successful login, the domain used to sign in is saved as ShopUrl.
				BasicConfig bconfig=new BasicConfig();
				bconfig.ShopUrl=getCurrentDomain();
				bconfig.Update();
				admin.SetCookie(true);
				admin.LoginTimes+=1;
				admin.LastLoginIP=Request.UserHostAddress;
				admin.LastLoginTime=DateTime.Now;
				admin.Update();

				// The count is reset before Response.Redirect, because Redirect ends the response
				// and code after it does not run.
				AddErrorTime(0);
				Response.Redirect("./");
			}
			else
			{
				MessageBox.Show(this.Page,"密码错误！");
				AddErrorTime(getErrorTime()+1);
			}
		}
    }
}
