/*
 * Admin user control that adds, edits or deletes a Research record chosen by the id query value.
 * InitRS runs on every request, and for an existing record it deletes the record and redirects
 * when dt is 1. Otherwise the form is filled on first load, and buttonOK_Click writes the name,
 * description, visibility and type back before inserting or updating and returning to
 * Research.aspx.
 */
namespace FenbeNor.Web.Admin.Ascx
{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

	public class AddResearch : CalveLiaControl
	{   
		protected System.Web.UI.WebControls.Button buttonOK;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.TextBox txtResearchName;
		protected System.Web.UI.WebControls.TextBox txtResearchDescrip;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.CheckBox isShow;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.RadioButton danxuan;
		protected System.Web.UI.WebControls.RadioButton fuxuan;
		
		private Research rs;

		private void Page_Load(object sender, System.EventArgs e)
		{
			InitRS();
			if (!IsPostBack)
			{
				InitAttribute();
			}
		}

		private void InitRS()
		{
			// An id of 0 gives a new record, and deletion needs only a non-zero id plus dt=1 in
			// the query.
			int id=Sit.GetID(Request.QueryString["id"]);
			if(id==0)
			{
				rs=new Research();
			}
			else
			{
				rs=new Research(id);
				if(Request.QueryString["dt"]=="1") 
				{
					rs.Delete();
					// Response.Redirect ends the request by default, so nothing after it runs for
					// a delete.
					Back();
				}
				buttonOK.Text="更新";
			}
		}

		private void Back()
		{
			Response.Redirect("Research.aspx");
		}

		private void InitAttribute()
		{
			txtResearchName.Text=rs.Name;
			txtResearchDescrip.Text=rs.Content;
			if (rs.IsShow)
			{
				isShow.Checked=true;
			}
			else
			{
				isShow.Checked=false;
			}
			
			// A type of 0 checks danxuan, and any other type checks fuxuan.
			if(rs.Type==0)
			{
				danxuan.Checked=true;
				fuxuan.Checked=false;
			}
			else
			{
				fuxuan.Checked=true;
				danxuan.Checked=false;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			rs.Name=txtResearchName.Text;
			rs.Content=txtResearchDescrip.Text;
			if (isShow.Checked)
			{
				rs.IsShow=true;
			}
			else
			{
				rs.IsShow=false;
			}

			// The type is stored as 0 only when danxuan alone is checked; every other combination
			// stores 1.
			if(danxuan.Checked && !fuxuan.Checked)
			{
				rs.Type=0;
			}
			else
			{
				rs.Type=1;
			}
			
			// JoinDate is reset to the current time on every save, edits included.
			rs.JoinDate=System.DateTime.Now;
			
			if(rs.ID==0)
			{
				rs.Insert();
				Back();
			}
			else
			{
				rs.Update();
				Back();
			}
		}
	}
}
