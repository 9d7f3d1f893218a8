/*
 * Admin user control for creating or editing an administrator chosen by the id query value. On
 * every request InitAdmin loads the Admin record, or a new one for id 0, and locks the permission
 * and state inputs for id 1 and for the signed-in admin. On first load InitAttribute copies the
 * name, permission flags and enabled state into the form. submit_Click writes the form back into
 * the same Admin object, checks that the name is unused, then inserts or updates and redirects to
 * the list page, while Script emits the client variables the checkbox script uses.
 */
namespace FenbeNor.Web.Admin.Ascx
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;


	public class AddAdministrator : CalveLiaControl
	{
		protected System.Web.UI.WebControls.TextBox name ;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox password ;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2 ;
		protected System.Web.UI.WebControls.CheckBoxList authority ;
		protected System.Web.UI.WebControls.Button submit ;
		protected System.Web.UI.WebControls.RadioButton state1;
		protected System.Web.UI.WebControls.RadioButton state2;
		protected System.Web.UI.WebControls.CheckBox allCheck;
		/// <summary>
		/// This is loaded by InitAdmin on every request, so submit_Click edits the record named by
		/// the id query value.
		/// </summary>
		private Admin ad ;
		private int id;
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitAdmin();
			if (!IsPostBack)
			{
				InitAttribute();
            }
            Script();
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
			this.submit.Click += new System.EventHandler(this.submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void InitAdmin()
		{
			id=Sit.GetID(Request.QueryString["id"]);
			// The code treats an id of 0 as the add case, and any other value edits the existing
			// record.
			if(id==0)
			{
				ad=new Admin();
				return;
			}
			else
            {
				// Id 1 and the signed-in admin's own record cannot change permissions or enabled
				// state from this form.
				if(id==1 || id==CurrentAdmin.ID)
				{
					authority.Enabled=false;
					allCheck.Enabled=false;
					state1.Enabled=false;
					state2.Enabled=false;
				}
				ad=new Admin(id);
				// Editing makes the password optional, because submit_Click sets a new password
				// only when the trimmed text is non-empty.
				Requiredfieldvalidator2.Enabled=false;
				submit.Text="更新";
			}

		}

		private void InitAttribute()
		{
			name.Text=ad.Name;
			if(Sit.IsDemo)
				password.ReadOnly = true;

			// There is one checkbox per Admin.AuthName entry, in AuthorityArray order, where "1"
			// means granted. Id 1 gets every box checked whatever its stored flags are, and
			// submit_Click rebuilds the array from these items in the same order, so the two must
			// stay aligned.
			for(int i=0;i<Admin.AuthName.Length;i++)
			{
				ListItem li = new ListItem(Admin.AuthName[i]);    
                
				if(id==1 || ad.AuthorityArray[i]=="1")
				    li.Selected = true;
				else
					li.Selected = false;

				authority.Items.Add(li);
			}
			if(ad.Enabled)
				state1.Checked=true;
			else
				state2.Checked=true;
		}


		private void Back()
		{
			Response.Redirect("Administrator.aspx");
		}

		private void submit_Click(object sender, System.EventArgs e)
		{
			string oldname=ad.Name;
			ad.Name=name.Text;
			if(password.Text.Trim()!="" && password.Text.Trim()!=string.Empty)
				ad.SetNewPassword(password.Text );
			
			// For example, with three permissions and only the second one checked, the array
			// becomes "0","1","0".
			string[] authority_Tmp=new string[authority.Items.Count];
			int i=0;
			foreach(ListItem s in authority.Items)
			{
				authority_Tmp[i++]=(s.Selected)?"1":"0";
			}
			ad.AuthorityArray=authority_Tmp;

			ad.Enabled=state1.Checked;

			// A new record checks the name already set on ad. An edit checks only when the name
			// has changed, so keeping its own name never counts as a duplicate.
			if(ad.ID==0)
			{
				if(ad.CheckHaveAdminName())
				{
					MessageBox.Show(this.Page, "此会员名已存在,请重新填写！");
					return;
				}

				ad.Insert();
				Back();
			}
			else
			{
				if(oldname!=name.Text && ad.CheckHaveAdminName(name.Text))
				{
					MessageBox.Show(this.Page, "此会员名已存在,请重新填写！");
					return;
				}
				ad.Update();
				Back();			
			}
		}

		private void Script()
		{
			allCheck.Attributes["onclick"]="CheckBox_Click()";

			System.Text.StringBuilder Script=new System.Text.StringBuilder();
			Script.Append("<script language='javascript'>");
			// This relies on CheckBoxList items rendering with the ids ClientID_0, ClientID_1 and
			// so on, so con[i] holds item i for the page function CheckBox_Click.
			Script.Append( string.Format("var e = document.getElementById('{0}');",allCheck.ClientID));
			Script.Append("var con = new Array();\n");
			for(int i=0;i<authority.Items.Count;i++)
			{
				string cid = authority.ClientID +"_"+i.ToString();
				Script.Append( string.Format("con[{0}]=document.getElementById('{1}');\n",i,cid));
			}
			Script.Append("</script>");
			Page.RegisterStartupScript("checkbox", Script.ToString());
            
			// Exposes to page script whether the current admin is id 1, along with their authority
			// string. RegisterClientScriptBlock renders this near the top of the form, ahead of
			// the startup script above.
			Page.RegisterClientScriptBlock("anch",
				"<script>var isAdmin = \""+((CurrentAdmin.ID == 1)?"1":"0")+"\";var authStr = \""+CurrentAdmin.AuthorityStr+"\";</script>");
		}
	}
}
