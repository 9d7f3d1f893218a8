/*
 * Handles new-member sign-up. Page_Load prepares the form on every request: focus script,
 * city-selection script, date and province lists, and the membership terms. On submit, the page
 * validators and then the captcha in IsValidate are checked explicitly. An account is created only
 * when no store user exists for the email, after forum data for that email has been pulled in. The
 * new user is then pushed to the forum, reloaded, given a login cookie, logged, optionally given a
 * detail record, mailed and redirected. The return URL from the query string is followed only if
 * IsLocalUrl accepts it.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		Register 的摘要说明。
	/// </summary>
	public class Register : FenbeNor.Components.WebBase.CalveLiaControl
	{
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Literal HeaderTitle;
		protected System.Web.UI.WebControls.Literal HeaderDescription;
		protected System.Web.UI.WebControls.Literal HeaderKeyWords;
		protected System.Web.UI.WebControls.TextBox realName;
		protected System.Web.UI.WebControls.RequiredFieldValidator ReName;
		protected System.Web.UI.WebControls.DropDownList identity;
		protected System.Web.UI.WebControls.TextBox identityCard;
		protected System.Web.UI.WebControls.RadioButton man;
		protected System.Web.UI.WebControls.RadioButton women;
		protected System.Web.UI.WebControls.TextBox year;
		protected System.Web.UI.WebControls.DropDownList month;
		protected System.Web.UI.WebControls.DropDownList day;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReYear;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReMonth;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReDay;
		protected System.Web.UI.WebControls.DropDownList country;
		protected System.Web.UI.WebControls.DropDownList state;
		protected System.Web.UI.WebControls.TextBox address;
		protected System.Web.UI.WebControls.TextBox zipCode;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReZipCode;
		protected System.Web.UI.WebControls.TextBox mobile;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReMobile;
		protected System.Web.UI.WebControls.TextBox telphone1;
		protected System.Web.UI.WebControls.TextBox telphone2;
		protected System.Web.UI.WebControls.TextBox telphone3;
		protected System.Web.UI.HtmlControls.HtmlSelect city;
		/// <summary>
		/// Its value, not the city select's, is saved as UserDetail.City; Script() exposes both
		/// client IDs to page script.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden cityHidden;
		protected System.Web.UI.WebControls.TextBox ServerClause;
		protected System.Web.UI.WebControls.Literal ExitEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator REmail;
		protected System.Web.UI.WebControls.TextBox Email;
		protected System.Web.UI.WebControls.RequiredFieldValidator RPassword;
		protected System.Web.UI.WebControls.TextBox Password;
		protected System.Web.UI.WebControls.CompareValidator CpPassword;
		protected System.Web.UI.WebControls.RequiredFieldValidator RPasswordAgain;
		protected System.Web.UI.WebControls.TextBox PasswordAgain;
		protected System.Web.UI.WebControls.Literal InValidateCode;
		protected System.Web.UI.WebControls.RequiredFieldValidator RValidateCode;
		protected System.Web.UI.WebControls.TextBox ValidateCode;
		protected System.Web.UI.WebControls.CheckBox isAddInfo;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReEmail;
		protected System.Web.UI.WebControls.TextBox BEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator BCEmail;
		protected System.Web.UI.WebControls.Literal HeaderBulletinDate;
	

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.BinderLiteral(this.HeaderBulletinDate,System.DateTime.Now.ToString("d"));
			this.Email.MaxLength=30;
			// Runs on postbacks too, rebinding the month, day and province lists on every request.
			this.InitDateTime_DropDownList();
			// The focus script is needed only on first display.
			if(!this.IsPostBack)
			{
				StringBuilder sbst=new StringBuilder();
				sbst.Append("<script language=javascript>");
				sbst.Append("window.onload = function(){");
				sbst.Append("document.getElementById(\""+this.Email.ClientID+"\").focus();}");
				sbst.Append("</script>");
				string script=sbst.ToString();
				this.Page.RegisterStartupScript("Setfirstfocus",script);
			}
			//注册地址相关JS
			if(!Page.IsClientScriptBlockRegistered("FunctionJS"))
			{
				// Registered once per page under the key FunctionJS, even if several controls ask
				// for it.
				Page.RegisterClientScriptBlock("FunctionJS","<script src=\"Js/SelectCity.js\"></script>");
			}
			Script();
			// A validator with Visible false is skipped by Page.Validate, so ReEmail never checks
			// the email format.
			if(this.ReEmail!=null)
				ReEmail.Visible=false;
			//会员注册协议
			if(this.ServerClause!=null)
			{
				// The terms text is bound into the ServerClause textbox. The script copies that
				// value into the body of the ServerClauseShow iframe, deferred by 100 ms through
				// setTimeout.
				StringBuilder sbst=new StringBuilder();
				sbst.Append("<script language=javascript>");
				sbst.Append("function ShowClause(){");
				sbst.Append("var serverclause = document.getElementById(\""+this.ServerClause.ClientID+"\");");
				sbst.Append("var clauseShow = document.getElementById('ServerClauseShow');");
				sbst.Append("if(serverclause && clauseShow){");
				sbst.Append("var showObj2 = clauseShow.contentWindow.document.body;");
				sbst.Append(" if(showObj2)showObj2.innerHTML =serverclause.value;");
				sbst.Append("}}");
				sbst.Append("setTimeout('ShowClause()',100);");
				sbst.Append("</script>");
				Page.RegisterStartupScript("serverclause",sbst.ToString());
				BinderTextBox(this.ServerClause,Components.Business.Config.Current.ServerClause);
			}
		}

		/// <summary>
		/// Returns false and shows the verify-code error when CheckCode rejects the typed code;
		/// page validators are checked separately in Submit_ServerClick.
		/// </summary>
		private bool IsValidate()
		{
			//如果验证码输入错误
			if(!Components.WebBase.ValidateCodeBase.CheckCode(ValidateCode.Text))
			{
				this.InValidateCode.Text=this.Language.Member_Register_VerifyCodeError;
				return false;
			}
			return true;
		}

		/// <summary>
		/// 初始化日期下拉列表
		/// </summary>
		private void InitDateTime_DropDownList()
		{
		
			// The lists carry no placeholder item, so any day 1-31 can be picked with any month.
			// The province list starts with 请选择.
			string[] strMonth={"1","2","3","4","5","6","7","8","9","10","11","12"};
			string[] strDay={"1","2","3","4","5","6","7","8","9","10","11","12",
								"13","14","15","16","17","18","19","20","21","22",
								"23","24","25","26","27","28","29","30","31"};
			string[] strstate={"请选择","安徽省","北京市","福建省","甘肃省","广东省","广西","贵州省","海南省",
								  "河北省","河南省","黑龙江","湖北省","湖南省","吉林省",
								  "江苏省","江西省","辽宁省","内蒙古","宁夏","青海省","山东省",
								  "山西省","陕西省","上海市","四川省","天津市","西藏","新疆",
								  "云南省","浙江省","重庆市","其它"};
			
			this.month.DataSource = strMonth;
			this.month.DataBind();
			this.day.DataSource = strDay;
			this.day.DataBind();
			this.state.DataSource = strstate;
			this.state.DataBind();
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
			this.Submit.ServerClick += new System.EventHandler(this.Submit_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Submit_ServerClick(object sender, System.EventArgs e)
		{
			//按钮不引发验证（CausesValidation="false"，Mono 才能输出可用的 onclick），在此验证
			Page.Validate();
			// Short-circuit: the captcha is checked only after all page validators pass.
			if(Page.IsValid && IsValidate())
			{
				string Email = this.Email.Text.Trim();
				string bbsEmail = string.Empty;
				if(this.BEmail!=null)
					bbsEmail = this.BEmail.Text.Trim();
				string password = Password.Text;

				//把BBS用户信息覆盖到商店中
				UserInfoFromBbs(Email);
				//实例化用户类
				User user = new User(Email);

				// ID 0 means no store user exists for this email. That check sees any changes the
				// forum call above made to the store. Otherwise the existing-email message is
				// shown.
				if(user.ID==0)
				{
					//添加这个账号
					user.Email       = Email;
					user.UserEmail 	 = bbsEmail;
					// The password is stored through SetNewPassword, not through the Password
					// property.
					user.SetNewPassword(password);
					// Counts the registration as the first login, since SetCookie below signs the
					// user in.
					user.LoginCount  = 1;
					user.Insert();

					//把用户信息同步到论坛
					UserInfoToBbs(user);

					//刷新缓存
					user = new User(Email);
					//实例化完成登录
					user.SetCookie();
					// Read from the reloaded user, because the object built before Insert had ID
					// 0. It links the log and detail rows.
					int userID = user.ID;

					//放入登录日志表
					Components.Business.Log log = new Components.Business.Log();
					log.UserID		= userID;
					log.LoginDate	= System.DateTime.Now;
					log.LoginIP		= Request.UserHostAddress;
					log.Insert();

					// A detail row is written only when isAddInfo is ticked. Its Email is the
					// reloaded user's UserEmail, the BEmail text or empty.
					if(isAddInfo.Checked)
					{
						//实例化用户详细类
						UserDetail userDetail = new UserDetail();
						userDetail.UserID = userID;
						userDetail.Email = user.UserEmail;
						userDetail.UserName = realName.Text;
						userDetail.IdentityCard = identityCard.Text;
						if(man.Checked)
							userDetail.Sex = "男";
						else
							userDetail.Sex = "女";

						// Birthday is unpadded year-month-day text, e.g. year 1990, month 5 and
						// day 7 give "1990-5-7". The year is not checked, so a blank year gives
						// "-5-7".
						if(month.SelectedValue!="请选择" && day.SelectedValue!="请选择")
							userDetail.Birthday = year.Text+"-"+month.SelectedValue+"-"+day.SelectedValue;
						
						userDetail.Country = country.SelectedValue;
						userDetail.State = state.SelectedValue;
						userDetail.City = cityHidden.Value;
						userDetail.Address = address.Text;
						userDetail.ZipCode = zipCode.Text;
						userDetail.Mobile = mobile.Text;
						// The three boxes are joined by hyphens even when empty, e.g. "010",
						// "12345678" and "" give "010-12345678-".
						userDetail.HomeTelphone = telphone1.Text+"-"+telphone2.Text+"-"+telphone3.Text;
						userDetail.Insert();
					}
					//发送注册成功Email给用户
					user.Password = Password.Text ;
					// Password is set to the typed text only here, just before the confirmation
					// mail, after Insert and SetCookie have run.
					user.RegisterOKEamil();

					object a=Request.QueryString["url"];
					// The return URL is used only when IsLocalUrl accepts it, with single quotes
					// encoded as %27. Otherwise the user goes to RegisterOk.aspx.
					if (a!=null && IsLocalUrl(a.ToString()))
					{
						MessageBox.ShowAndRedirect(this.Page, Language.Member_Register_SuccessText,a.ToString().Replace("'","%27"));
					}
					else
						Response.Redirect("RegisterOk.aspx");
				}
				else
				{
					// Reached when the email already belongs to a store user.
					this.ExitEmail.Text = this.Language.Member_EditEmail_ExistEmail;
				}
			}
		}

		/// <summary>
		/// 判断跳转地址是否为本站地址
		/// </summary>
		private bool IsLocalUrl(string url)
		{
			Uri absolute;
			if(Uri.TryCreate(url, UriKind.Absolute, out absolute))
			{
				return (absolute.Scheme == Uri.UriSchemeHttp || absolute.Scheme == Uri.UriSchemeHttps)
					&& string.Compare(absolute.Host, Request.Url.Host, true) == 0
					&& Uri.IsWellFormedUriString(url, UriKind.Absolute);
			}
			// Relative URLs starting with // or /\ are rejected because browsers resolve them
			// against another host; e.g. /Member/Index.aspx passes and //otherhost/a fails.
			return !url.StartsWith("//") && !url.StartsWith("/\\") && Uri.IsWellFormedUriString(url, UriKind.Relative);
		}

		/// <summary>
		/// The handlers set here call SelectCity() and CheckBox_Click() by name. The startup script
		/// declares global variables holding the rendered client IDs, which differ from the server
		/// IDs inside naming containers.
		/// </summary>
		private void Script(){
			this.state.Attributes["onchange"]="SelectCity()";
			this.isAddInfo.Attributes["onclick"]="CheckBox_Click()";

			StringBuilder sb = new StringBuilder();
			sb.Append("<script language='javascript'>");
			sb.Append(string.Format("var cbCon = document.getElementById('{0}');",this.isAddInfo.ClientID));
			sb.Append(string.Format("var addressC = document.getElementById('{0}');",address.ClientID));
			sb.Append(string.Format("var con = document.getElementById('{0}');",this.cityHidden.ClientID));
			sb.Append(string.Format("var stateC = document.getElementById('{0}');",this.state.ClientID));
			sb.Append(string.Format("var cityC = document.getElementById('{0}');",this.city.ClientID));
			sb.Append("</script>");
			Page.RegisterStartupScript("ddl",sb.ToString());

		}

		#region 用户数据转换
		/// <summary>
		/// 从论坛获取用户数据添加用商店用户不存在的用户
		/// </summary>
		/// <param name="email"></param>
		void UserInfoFromBbs(string email)
		{
			// Delegates to BbsBase.Current and runs before the store lookup in Submit_ServerClick.
			FenbeNor.Components.Business.BbsBase.Current.GetBbsToUserInfo(email);
		}

		void UserInfoToBbs(FenbeNor.Components.Business.User u)
		{
			// Passes the inserted user to BbsBase.Current.InsertAndUpdate, after Insert and before
			// the user is reloaded.
			FenbeNor.Components.Business.BbsBase.Current.InsertAndUpdate(u);
		}

		#endregion
	}
}
