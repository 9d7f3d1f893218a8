/*
 * Admin user control for adding or editing one customer-service messaging contact of type 1, 2 or
 * 3, where each type has its own number, name and image-tip boxes. Page_Load loads the record
 * named by the id query value, fills the boxes for its type on first load, and emits script
 * variables holding the current type, the show mode and the ids of the relevant inputs.
 * submit_Click reads the chosen type and show mode from two hidden fields, copies that type's
 * boxes into the record, then inserts or updates and redirects to the contact list with a message.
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

	public class AddCustomerServiceIM : CalveLiaControl
	{   
		protected System.Web.UI.WebControls.TextBox QQNumber ;
		protected System.Web.UI.WebControls.TextBox QQName ;
		protected System.Web.UI.WebControls.TextBox WangwangNumber ;
		protected System.Web.UI.WebControls.TextBox WangwangName ;
		protected System.Web.UI.WebControls.TextBox WangwangIamgeTip ;
		protected System.Web.UI.WebControls.TextBox YahooNumber ;
		protected System.Web.UI.WebControls.TextBox YahooName ;
		protected System.Web.UI.WebControls.TextBox YahooImageTip ;
		protected System.Web.UI.WebControls.TextBox QQImageTip ;
		protected System.Web.UI.WebControls.Button submit ;
		protected System.Web.UI.HtmlControls.HtmlInputHidden IMType ;
		protected System.Web.UI.HtmlControls.HtmlInputHidden ShowMode ;

		/// <summary>
		/// This is reloaded in Page_Load on every request, and an ID of 0 means a new contact.
		/// </summary>
		private CustomerServiceIM csIM;
		private void Page_Load(object sender, System.EventArgs e)
		{
			int id=Sit.GetID(Request.QueryString["id"]);
			if(id!=0)
				csIM=new CustomerServiceIM(id);
			else
				csIM=new CustomerServiceIM();

			if(!IsPostBack)
			{
               
				InitData();
			}

            
			Script();
		}
		//初始化数据
		private void InitData()
		{
			// Only the boxes matching the stored IMType are filled: 1 uses the QQ set, 2 the
			// Wangwang set and 3 the Yahoo set, while any other type fills nothing.
			if(csIM.ID!=0)
			{
				submit.Text="更新";
				switch(csIM.IMType)
				{
					case 1:
						QQNumber.Text=csIM.IMNumber;
						QQName.Text=csIM.IMName;
						QQImageTip.Text=csIM.ImageTip;
						break;
					case 2:
						WangwangNumber.Text=csIM.IMNumber;
						WangwangName.Text=csIM.IMName;
						WangwangIamgeTip.Text=csIM.ImageTip;
						break;
						
					case 3:
						YahooNumber.Text=csIM.IMNumber;
						YahooName.Text=csIM.IMName;
						YahooImageTip.Text=csIM.ImageTip;
						break;
				}
			}
		}
		//初始化页面脚本
		private void Script()
		{
			// Returning the value of the page function submit_Click lets a false result stop the
			// postback. That function is client script and is separate from the server handler
			// with the same name.
			submit.Attributes["onclick"]="return submit_Click()";
			QQImageTip.Attributes["onfocus"]="text_onfocus(this)";
			QQImageTip.Attributes["onblur"]="text_onblur(this)";
			WangwangIamgeTip.Attributes["onfocus"]="text_onfocus(this)";
			WangwangIamgeTip.Attributes["onblur"]="text_onblur(this)";
			YahooImageTip.Attributes["onfocus"]="text_onfocus(this)";
			YahooImageTip.Attributes["onblur"]="text_onblur(this)";
			System.Text.StringBuilder Script=new System.Text.StringBuilder();
			Script.Append("<script language='javascript'>\n");
			// These variables pass the record's current type and show mode to page script.
			Script.Append("var type = "+csIM.IMType.ToString()+";\n");
			Script.Append("var showMode = '"+csIM.ShowMode.ToString()+"';\n");
			// submit_Click reads the IMType and ShowMode hidden fields, so page script is what has
			// to put the user's choice into them before posting.
			Script.Append("var showModeC = document.getElementById('"+ShowMode.ClientID+"');\n");
			Script.Append("var imTypeC = document.getElementById('"+IMType.ClientID+"');\n");
			Script.Append("var qqNumber = document.getElementById('"+QQNumber.ClientID+"');\n");
			Script.Append("var wangwangNumber = document.getElementById('"+WangwangNumber.ClientID+"');\n");
			Script.Append("var yahooNumber = document.getElementById('"+YahooNumber.ClientID+"');\n");
			Script.Append("var qqImageTip = document.getElementById('"+QQImageTip.ClientID+"');\n");
			Script.Append("var wangwangImageTip = document.getElementById('"+WangwangIamgeTip.ClientID+"');\n");
			Script.Append("var yahooImageTip = document.getElementById('"+YahooImageTip.ClientID+"');\n");
			
			Script.Append("</script>");
			Page.RegisterStartupScript("aa",Script.ToString());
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
			this.submit.Click += new System.EventHandler(this.submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void submit_Click(object sender, System.EventArgs e)
		{
			// int.Parse throws if either hidden field is empty or not a number, so both must hold
			// an integer when the form posts.
			csIM.IMType=int.Parse(IMType.Value);
			csIM.ShowMode=int.Parse(ShowMode.Value);
			// Only the boxes of the chosen type are read, and a type other than 1, 2 or 3 leaves
			// the number, name and tip as they were loaded.
			switch(csIM.IMType)
			{
				case 1:
					csIM.IMNumber=QQNumber.Text;
					csIM.IMName=QQName.Text;
					csIM.ImageTip=QQImageTip.Text;
					break;

				case 2:
					csIM.IMNumber=WangwangNumber.Text;
					csIM.IMName=WangwangName.Text;
					csIM.ImageTip=WangwangIamgeTip.Text;
					break;

				case 3:
					csIM.IMNumber=YahooNumber.Text;
					csIM.IMName=YahooName.Text;
					csIM.ImageTip=YahooImageTip.Text;
					break;
			}
			
			// An ID of 0 is inserted and anything else is updated; both paths show a message and
			// return to AdminCustomerServiceIM.aspx.
			if(csIM.ID==0)
			{
				csIM.Insert();
				MessageBox.ShowAndRedirect(this.Page,"添加成功！","AdminCustomerServiceIM.aspx");
			}
			else
			{
				csIM.Update();
				MessageBox.ShowAndRedirect(this.Page,"更新成功！","AdminCustomerServiceIM.aspx");
			}
		}
	}
}
