/*
 * Admin page that adds or edits a friend link, editing when the query string has id. For link type
 * 1 the Log text is stored in Name; otherwise Name repeats the display text that also fills Title.
 * The submit handler writes the fields, then redirects to the list or back to a blank form.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	
	using FenbeNor.Components;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

	/// <summary>
	///		AddLink 的摘要说明。
	/// </summary>
	public class AddLink : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.TextBox Name;
		protected System.Web.UI.WebControls.RequiredFieldValidator RName;
		protected System.Web.UI.WebControls.TextBox Url;
		protected System.Web.UI.WebControls.RequiredFieldValidator RUrl;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReUrl;
		protected System.Web.UI.WebControls.RadioButtonList Type;
		protected System.Web.UI.WebControls.TextBox Log;
		protected System.Web.UI.WebControls.Button Submit1;
		protected System.Web.UI.HtmlControls.HtmlTable Table;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
            this.Page.SmartNavigation = false;
			InitUploadScript();
            if (!IsPostBack)
			{
				InitData();
			}
		}
		/// <summary>
		/// Runs on every request and maps the server IDs of Log and Type to their client IDs in a
		/// script array named con; the key parameters means the script is registered once per
		/// request.
		/// </summary>
		private void InitUploadScript()
		{
			string JS = "<script>var con = new Array();" +
				"con['" + Log.ID + "'] = '" + Log.ClientID + "';" +
				"con['" + Type.ID + "'] = '" + Type.ClientID + "';" +
				"</script>";
			this.Page.RegisterStartupScript("parameters",JS);
			
		}

		private void InitData()
		{
			if(Request.QueryString["id"] != null)
			{
				Submit1.Text = "修改";

				Link link = new Link(Convert.ToInt32(Request.QueryString["id"]));
				Name.Text = link.Title;
				Url.Text = link.URL;
				// Only type 1 changes the radio selection and fills Log; any other type leaves the
				// list's default selection.
				if(link.Type == 1)
				{
					Type.SelectedValue ="1";
					Log.Text = link.Name;
				}
			}
		}

		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			IsHaveAuth();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Submit1.Click += new System.EventHandler(this.Submit1_Click);
			this.Load += new System.EventHandler(this.Page_Load);
        }

		private void IsHaveAuth()
		{
			this.CheckAuth(AuthorityName.FriendLink);
		}

		private void Submit1_Click(object sender, System.EventArgs e)
		{
			if(Request.QueryString["id"] != null)
			{
				Link link = new Link(Convert.ToInt32(Request.QueryString["id"]));
				link.Name = Name.Text;
				// Title always takes the Name box; Name is replaced by the Log text only for type
				// 1.
				link.Title = Name.Text;
				link.URL = Url.Text;
				if(Type.SelectedValue == "1")
				{
					link.Type = 1;
					link.Name = Log.Text;
				}
				else
				{
					link.Type = 0;
				}
					
				link.Update();
				// The Page query value is passed on so the list reopens on the page the edit
				// started from.
				MessageBox.ShowAndRedirect(this.Page,"修改成功！","AdminLink.aspx?Page="+Request.QueryString["Page"]);
			}
			else
			{
				Link link = new Link();
				link.Name = Name.Text;
				link.Title = Name.Text;
				link.URL = Url.Text;
				link.Type = Convert.ToInt32(Type.SelectedValue);
				if(Type.SelectedValue == "1")
				{
					link.Name = Log.Text;
				}
				link.Insert();
				// After adding, the page redirects to itself for another entry.
				MessageBox.ShowAndRedirect(this.Page,"添加成功！","AddLink.aspx");
			}
		}
	}
}
