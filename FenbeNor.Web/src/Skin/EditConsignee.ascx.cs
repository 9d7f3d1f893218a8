/*
 * Form that either adds a consignee or edits one, depending on whether the "cid" query value is
 * present. On the first request with a cid, InitControls loads that consignee and fills the
 * inputs, but only if its UserID equals cookie value 0. The Add button handler inserts a new
 * record for the current user when cid is absent, or updates the existing record after the same
 * owner check. It then shows a success message and redirects to the consignee list.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// EditConsignee 的摘要说明。
	/// </summary>
	public class EditConsignee : CalveLiaControlFullPage
	{
		protected System.Web.UI.HtmlControls.HtmlInputText Name;
		protected System.Web.UI.HtmlControls.HtmlInputText Address;
		protected System.Web.UI.HtmlControls.HtmlInputText ZipCode;
		protected System.Web.UI.HtmlControls.HtmlInputText Telephone;
		protected System.Web.UI.HtmlControls.HtmlInputButton Add;
		protected System.Web.UI.WebControls.RequiredFieldValidator RName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RAddress;
		protected System.Web.UI.HtmlControls.HtmlInputText Email;
		protected System.Web.UI.WebControls.RequiredFieldValidator REmail;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RZipCode;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReZipCode;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.HtmlControls.HtmlInputButton Submit1;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderTitle(Language.Member_EditConsignee_PageTitle);
			// Inputs are filled only on the first request, so on postback the typed values survive
			// for add_ServerClick to read.
			if(!IsPostBack)
			{
				InitData();
			}
		}
		private void InitData()
		{
			if(Request.QueryString["cid"]!= null)
			{			
				InitControls();
			}

		}
		private void InitControls()
		{
			BinderLiteral(CurrentUser,Components.Business.User.GetUserCookie(1));
			// The button is relabelled only in edit mode; without a cid it keeps its markup text.
			Add.Value=Language.Member_EditConsignee_EditButtonText;
			FenbeNor.Components.Business.Consignee _connee=new FenbeNor.Components.Business.Consignee(Convert.ToInt32(Request.QueryString["cid"]));
			// When the owner differs from cookie value 0, the method returns with the inputs left
			// empty. Convert.ToInt32 throws if the cookie value is not numeric.
			if(_connee.UserID!=Convert.ToInt32(Components.Business.User.GetUserCookie(0)))
				return;
			Name.Value=_connee.Name;
			Address.Value=_connee.Address;
			Email.Value=_connee.Email;
			ZipCode.Value=_connee.ZipCode;		
			Telephone.Value=_connee.Telephone;
		}

		#region Web ControlSkin 生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web ControlSkin 设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Add.ServerClick+=new EventHandler(add_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
 
		private void add_ServerClick(object sender, EventArgs e)
		{
			// No cid means create: a new record is filled from the inputs and owned by cookie
			// value 0.
			if(Request.QueryString["cid"]== null)
			{


				FenbeNor.Components.Business.Consignee _consignee=new FenbeNor.Components.Business.Consignee();
				_consignee.UserID=Convert.ToInt32(Components.Business.User.GetUserCookie(0));	
				_consignee.Name=Name.Value;
				_consignee.Address=Address.Value;
				_consignee.Email=Email.Value;
				_consignee.ZipCode=ZipCode.Value;
				_consignee.JoinDate=DateTime.Now;
				_consignee.Telephone=Telephone.Value;
				_consignee.Insert();
			}
			else
			{
				FenbeNor.Components.Business.Consignee _consignee=new FenbeNor.Components.Business.Consignee(Convert.ToInt32(Request.QueryString["cid"]));
				// On an owner mismatch this returns before Update, and therefore also before the
				// success message and redirect.
				if(_consignee.UserID!=Convert.ToInt32(Components.Business.User.GetUserCookie(0)))
					return;
				_consignee.Name=Name.Value;
				_consignee.Email=Email.Value;
				_consignee.Address=Address.Value;
				_consignee.Telephone=Telephone.Value;
				_consignee.ZipCode=ZipCode.Value;
				// JoinDate is reset to now on update as well as on insert, so editing also moves
				// the record's date.
				_consignee.JoinDate=DateTime.Now;
				_consignee.Update();

			}
			// Reached after either Insert or Update, and sends the browser to the list view at
			// c=2.
			MessageBox.ShowAndRedirect(this.Page,Language.Member_EditConsignee_EditSuccess,"MemberShip.aspx?c=2");

		}

	}
}
