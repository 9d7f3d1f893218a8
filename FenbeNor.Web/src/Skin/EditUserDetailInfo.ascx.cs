/*
 * Lets the signed-in user view and edit a profile record. Page_Load reads the user ID, name and
 * email from the cookie, loads the UserDetail for that ID and fills the drop-down lists, and on
 * first load only it copies the record into the form. The fields ud, isHave, uID and userEmail set
 * in Page_Load are used by every later step, so Page_Load must run before submit_Click. Script
 * writes client variables that SelectCity.js uses to fill the city list from the chosen province,
 * and the chosen city comes back through a hidden field. On submit the form is written back,
 * inserting a new record when loading reported an error and updating otherwise.
 */
namespace FenbeNor.Web.Skin{

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Configs;
using FenbeNor.Components.WebBase;
	public class EditUserDetailInfo : CalveLiaControl{

		protected System.Web.UI.WebControls.Literal email;
		protected System.Web.UI.WebControls.TextBox realName;
		protected System.Web.UI.WebControls.DropDownList identity;
		protected System.Web.UI.WebControls.TextBox identityCard;
		protected System.Web.UI.WebControls.RadioButton man,women;
		protected System.Web.UI.WebControls.TextBox year;
		protected System.Web.UI.WebControls.DropDownList month,day;
		protected System.Web.UI.WebControls.DropDownList country,state;
		protected System.Web.UI.HtmlControls.HtmlSelect city;
		protected System.Web.UI.WebControls.TextBox address;
		protected System.Web.UI.WebControls.TextBox zipCode;
		protected System.Web.UI.WebControls.TextBox mobile;
		protected System.Web.UI.WebControls.TextBox telphone1,telphone2,telphone3;
		protected System.Web.UI.WebControls.Button submit;
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.HtmlControls.HtmlInputHidden cityHidden;

		/// <summary>
		/// Profile record loaded in Page_Load; InitAttrible may replace it with a blank one, and
		/// submit_Click fills and saves it.
		/// </summary>
		UserDetail ud;
		/// <summary>
		/// Copied from UserDetail.HaveError; true makes the form start blank and makes submit
		/// insert instead of update.
		/// </summary>
		bool isHave;
		protected System.Web.UI.WebControls.Panel SuccessEdit;
		protected System.Web.UI.WebControls.Panel EditTable	;
		string uName;
		protected System.Web.UI.WebControls.TextBox BEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RegularExpressionValidator BCEmail;
		int uID;
		string userEmail=string.Empty;
		private void Page_Load(object sender, System.EventArgs e){
			uID=Convert.ToInt32(FenbeNor.Components.Business.User.GetUserCookie((int)UserCookieKeys.UserID));
			uName=FenbeNor.Components.Business.User.GetUserCookie((int)UserCookieKeys.UserName);
			ud=new UserDetail(uID);
			// A stored profile email wins, and only an empty one falls back to the email cookie.
			if(ud.Email!="")
			{
				userEmail=ud.Email;
			}
			else
				userEmail=FenbeNor.Components.Business.User.GetUserCookie((int)UserCookieKeys.Email);
			isHave=ud.HaveError;
			// Lists are bound on every request, while field values are copied only on the first
			// load, so posted edits are not overwritten before submit_Click reads them.
			Initddl();
			if(!IsPostBack)
				InitAttrible();
			Script();
			// The check keeps the script include to one copy even if the control appears more than
			// once on a page.
			if(!Page.IsClientScriptBlockRegistered("FunctionJS"))
				Page.RegisterClientScriptBlock("FunctionJS","<script src=\"Js/SelectCity.js\"></script>");

		}
			
			
		#region 下拉框数据绑定及属性的初始化
		private void Initddl(){
			string[] monthArry={"1","2","3","4","5","6","7","8","9","10","11","12"};
			string[] dayArry={"1","2","3","4","5","6","7","8","9","10","11","12","13","14","15","16","17","18","19","20","21","22","23","24","25","26","27","28","29","30","31"};
			// The first item is a placeholder, and submit stores whatever item is selected,
			// placeholder included.
			string[] stateArry={"请选择","安徽省","北京市","福建省","甘肃省","广东省","广西","贵州省","海南省","河北省","河南省","黑龙江","湖北省","湖南省","吉林省","江苏省","江西省","辽宁省","内蒙古","宁夏","青海省","山东省","山西省","陕西省","上海市","四川省","天津市","西藏","新疆","云南省","浙江省","重庆市","其它"};
			month.DataSource=monthArry;
			month.DataBind();
			day.DataSource=dayArry;
			day.DataBind();
			state.DataSource=stateArry;
			state.DataBind();
		}


		private void InitAttrible(){
			// When loading reported an error, a blank UserDetail is shown instead of the failed
			// one.
			if(isHave)
			{
				ud=new UserDetail();
			}
			// The literal shows the cookie user name, while the editable BEmail box gets the email
			// chosen in Page_Load.
			email.Text=uName;//读cookie
			if(BEmail!=null)
				BEmail.Text=userEmail;
			realName.Text=ud.UserName;
			identityCard.Text=ud.IdentityCard;
			if(ud.Sex=="男")man.Checked=true;
			else women.Checked=true;
			//出生日期
			string[] splitDate;
			// Birthday is stored as year-month-day, so "1990-5-20" gives year 1990, month 5 and
			// day 20; month and day must match the unpadded list items, which is the form
			// submit_Click writes.
			if(ud.Birthday!="")
			{
				splitDate=ud.Birthday.Split('-');
				year.Text=splitDate[0];
				month.SelectedValue=splitDate[1];
				day.SelectedValue=splitDate[2];
			}			
			if(ud.State!="")
				state.SelectedValue=ud.State;

			address.Text=ud.Address;
			zipCode.Text=ud.ZipCode;
			mobile.Text=ud.Mobile;
			if(ud.HomeTelphone!="")
			{
				// The home phone is kept as three dash-joined parts, the same form submit_Click
				// builds, so "010-1234-5678" fills the three boxes in order.
				splitDate=ud.HomeTelphone.Split('-');
				telphone1.Text=splitDate[0];
				telphone2.Text=splitDate[1];
				telphone3.Text=splitDate[2];
			}
		}

		#endregion



		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e){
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
		private void InitializeComponent(){
			this.submit.Click += new System.EventHandler(this.submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion


		/// <summary>
		/// 客户端脚本：省市下拉框连动
		/// </summary>
		private void Script(){
			//绑定三级地区联动
			state.Attributes["onchange"]="SelectCity()";
			// Emits the saved city name and the client IDs of the hidden city, state, city and
			// address controls, so the client script can find them and preselect the city.
			System.Text.StringBuilder sBuilder=new System.Text.StringBuilder();
			sBuilder.Append("<script language='javascript'>");
			sBuilder.Append(string.Format("var cityName = '{0}';",JsStringEncode(ud.City)));
			sBuilder.Append(string.Format("var con = document.getElementById('{0}');",cityHidden.ClientID));
			sBuilder.Append(string.Format("var stateC = document.getElementById('{0}');",state.ClientID));
			sBuilder.Append(string.Format("var cityC = document.getElementById('{0}');",city.ClientID));
			sBuilder.Append(string.Format("var addressC = document.getElementById('{0}');",address.ClientID));
			sBuilder.Append("</script>");			
			Page.RegisterStartupScript("ddl",sBuilder.ToString());
		}

		private static string JsStringEncode(string value){
			if(value==null)
				return string.Empty;
			System.Text.StringBuilder sb=new System.Text.StringBuilder(value.Length);
			foreach(char c in value)
			{
				if(c<0x20||c=='\''||c=='"'||c=='\\'||c=='<'||c=='>'||c=='&'||c=='\u2028'||c=='\u2029')
					sb.AppendFormat("\\u{0:x4}",(int)c);
				else
					sb.Append(c);
			}
			return sb.ToString();
		}
		/// <summary>
		/// 提交信息
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void submit_Click(object sender, System.EventArgs e){
			ud.UserID=uID;
			ud.UserName=realName.Text;
			if(BEmail!=null)
			{//修改email
				// The email change goes to the User account first, and the profile then copies the
				// value the account holds.
				User user=new User(uID);	
				user.UserEmail=BEmail.Text;
				user.Update();
				ud.Email=user.UserEmail;
			}
			ud.IdentityCard=identityCard.Text;
			if(man.Checked)
				ud.Sex="男";
			else ud.Sex="女";
			ud.Birthday=year.Text+"-"+month.SelectedValue+"-"+day.SelectedValue;
			ud.Country=country.SelectedValue;
			ud.State=state.SelectedValue;
			ud.City=cityHidden.Value;//在JS事件中设置其值，进行POST传值
			ud.Address=address.Text;
			ud.ZipCode=zipCode.Text;
			ud.Mobile=mobile.Text;
			ud.HomeTelphone=telphone1.Text+"-"+telphone2.Text+"-"+telphone3.Text;
			// isHave still holds the load result, so a user without a usable record gets a new row
			// and others get their row updated; both paths hide the form and show the success
			// panel.
			if(isHave)
			{
				ud.Insert();
				SuccessEdit.Visible=true;
				EditTable.Visible=false;
			}
			else
			{
				ud.Update();	
				SuccessEdit.Visible=true;
				EditTable.Visible=false;
			}
			Page.RegisterStartupScript("aa","<script language='javascript'> bl=false;</script>");
		}
	}
}
