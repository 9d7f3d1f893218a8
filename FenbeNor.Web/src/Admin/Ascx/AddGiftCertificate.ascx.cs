/*
 * Admin user control for adding or editing a gift certificate chosen by the gcid query value.
 * Page_Load registers a popup calendar script for the two date inputs and InputNum key handlers on
 * the money boxes, and on first load fills the form from an existing certificate. Submit_Click
 * builds a GiftCertificate from the entered number and copies every field into it. It then either
 * checks HaveError and inserts, or updates, and redirects to the certificate list.
 */
namespace FenbeNor.Web.Admin.Ascx
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;


	public class AddGiftCertificate : CalveLiaControl
	{
		protected System.Web.UI.WebControls.TextBox GCName;
		protected System.Web.UI.WebControls.TextBox GCNumber;
		protected System.Web.UI.WebControls.TextBox IdentifyingCode;
		protected System.Web.UI.WebControls.TextBox GCMoney;
		protected System.Web.UI.HtmlControls.HtmlInputText StartTime;
		protected System.Web.UI.HtmlControls.HtmlInputText EndTime;
		protected System.Web.UI.WebControls.TextBox MinConsumeMoney;
		protected System.Web.UI.WebControls.TextBox GCExplain;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvName ;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvIden ; 
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvMoney ;
		protected System.Web.UI.WebControls.RequiredFieldValidator rfvMinConsumeMoney ;
		/// <summary>
		/// This is read from the query on every request, and 0 selects add mode in both
		/// InitAttrible and Submit_Click.
		/// </summary>
		private int id=0;
		private GiftCertificate gc;

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.Page.SmartNavigation =false;
			id=Sit.GetID(Request.QueryString["gcid"]);
			InitCalendar();
			if (!IsPostBack)
			{
				InitAttrible();
			}
			GCMoney.Attributes.Add("onkeydown","return InputNum()");
			MinConsumeMoney.Attributes.Add("onkeydown","return InputNum()");
		}

		private void InitAttrible()
		{
			if(id==0)
			{
				gc=new GiftCertificate();
				Submit.Text="添加";
			}
			else
			{
				gc=new GiftCertificate(id);
				Submit.Text="更新";
				GCName.Text=gc.Name;
				// The number and identifying code are shown but disabled when editing, so they
				// cannot be changed on an existing certificate.
				GCNumber.Enabled=false;
				GCNumber.Text=gc.Number;
				IdentifyingCode.Enabled=false;
				IdentifyingCode.Text=gc.IdentifyingCode;
				GCMoney.Text=gc.Money.ToString();
				// Dates are written with DateTime.ToString in the server's current culture, and
				// Submit_Click parses them back only when Sit.IsDate accepts both.
				StartTime.Value =gc.StartTime.ToString();
				EndTime.Value =gc.EndTime.ToString();
				MinConsumeMoney.Text=gc.MinConsumeMoney.ToString();
				GCExplain.Text=gc.Explain;
			}
		}

		private void InitCalendar()
		{
			// Both date inputs open the same oCalendarChs object declared in the script below;
			// PopupCalendar and getDateString are page script that must already be defined when
			// this block runs.
			StartTime.Attributes["onclick"]="getDateString(this,oCalendarChs)" ;
			EndTime.Attributes["onclick"]="getDateString(this,oCalendarChs)" ;
			System.Text.StringBuilder Script = new System.Text.StringBuilder();
			Script.Append("<script >");
			Script.Append("var oCalendarChs= new PopupCalendar('oCalendarChs');");
			Script.Append("oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');");
			Script.Append("oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');");
			Script.Append("oCalendarChs.oBtnTodayTitle='今天';");
			Script.Append("oCalendarChs.oBtnCancelTitle='取消';");
			Script.Append("oCalendarChs.Init();");
			Script.Append("</script>");
			string str=Script.ToString();
			// This is registered under the key Setfirstfocus, and ASP.NET ignores a later block
			// registered on the page with the same key.
			this.Page.RegisterClientScriptBlock("Setfirstfocus",str);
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Submit_Click(object sender, System.EventArgs e)
		{
			// gc is set by InitAttrible only on first load, so each submit builds a new object
			// from the typed number, and both add and edit start from that lookup.
			gc=new GiftCertificate(GCNumber.Text);
			gc.Name=GCName.Text;
			gc.Number=GCNumber.Text;
			gc.IdentifyingCode=IdentifyingCode.Text;
			// Convert.ToDecimal throws on an empty or non-numeric amount, so this relies on the
			// required-field validators and the InputNum key filter to supply digits.
			gc.Money=Convert.ToDecimal(GCMoney.Text);
			// Dates change only when both values parse; if either one fails, both keep the values
			// from the lookup above.
			if(Sit.IsDate(StartTime.Value) && Sit.IsDate(EndTime.Value))
			{
				gc.StartTime=Convert.ToDateTime(StartTime.Value);
				gc.EndTime =Convert.ToDateTime(EndTime.Value);
			}
			gc.MinConsumeMoney=Convert.ToDecimal(MinConsumeMoney.Text);
			gc.Explain=GCExplain.Text;
			// Add mode checks HaveError from the number lookup before inserting, while edit mode
			// updates without that check.
			if(id==0)
			{
				if(!gc.HaveError)
				{
					MessageBox.Show(this.Page, "此礼券编号已存在,请重新填写！");
					return;
				}
				gc.Insert();
			}
			else 
			{
				gc.Update();
			}
			Response.Redirect("AdminGiftCertificate.aspx");  
		}
	}
}
