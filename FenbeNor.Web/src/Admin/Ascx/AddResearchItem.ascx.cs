/*
 * Admin user control that adds, edits or deletes one ResearchItem under a Research record.
 * Page_Load fills the parent drop-down from all Research records and preselects the one named by
 * cid, then loads the item named by ResearchItemID, deleting it and redirecting when dt is 1. On
 * first load the form shows the item's parent, text and flags. buttonOK_Click copies these back,
 * inserts or updates, and returns to the item list of the relevant parent.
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

	public class AddResearchItem : CalveLiaControl
	{   
		protected System.Web.UI.WebControls.Button buttonOK;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
		protected System.Web.UI.WebControls.CheckBox isShow;
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator3;
		protected System.Web.UI.WebControls.DropDownList ddlResearch;
		protected System.Web.UI.WebControls.TextBox txtResearchItemDescrip;
		protected System.Web.UI.WebControls.Label LblMessage;
		protected System.Web.UI.WebControls.CheckBox isSelected;

		/// <summary>
		/// This instance is replaced in InitRS on every request.
		/// </summary>
		ResearchItem researchItem = new ResearchItem();
		/// <summary>
		/// This is the parent id from the query. Back uses it to build the return address, and
		/// buttonOK_Click fills it from the chosen parent when it is 0.
		/// </summary>
		private int cid=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			cid=Sit.GetID(Request.QueryString["cid"]);
			Initddl();
			InitRS();
			
			if (!IsPostBack)
			{
				InitAttribute();
			}
		}
		private void Initddl()
		{
			Research rs = new Research();
			// The drop-down is rebound on every request, postbacks included, using Name as the
			// item text and ID as the value.
			ddlResearch.DataSource = rs.GetAllResearch();
			ddlResearch.DataTextField="Name";
			ddlResearch.DataValueField ="ID";
			ddlResearch.DataBind();
			
			string id=cid.ToString();
			// A non-zero cid preselects the matching parent, while an id that is not in the list
			// leaves the default selection.
			if (id!="0")
			{
				for (int i = 0; i < ddlResearch.Items.Count; i++)
				{
					if (ddlResearch.Items[i].Value==id)
					{
						ddlResearch.Items[i].Selected=true ;
					}
				}
			}
			if (ddlResearch.Items.Count==0)
			{
				// When no Research record exists, the response gets a script that alerts and sends
				// the browser to Research.aspx?op=1.
				Sit.Write("<script>alert('您还没有添加调查，请先添加！');location='Research.aspx?op=1'</script>");
			}
		}

		private void InitRS()
		{
			int id=Sit.GetID(Request.QueryString["ResearchItemID"]);
			if(id==0)
			{
				researchItem=new ResearchItem();
			}
			else
			{
				researchItem=new ResearchItem(id);
				// Deletion needs only a non-zero ResearchItemID plus dt=1, and Back then uses
				// whatever cid the query gave.
				if(Request.QueryString["dt"]=="1") 
				{
					researchItem.Delete();
					Back();
				}
				buttonOK.Text="更新";
			}
		}

		private void Back()
		{
			// The return address comes from cid, so a cid of 0 here leads to researchID=0.
			Response.Redirect("ResearchItem.aspx?researchID="+cid);
		}

		private void InitAttribute()
		{
			// A loaded item's parent overrides the cid preselection, while a Parent.ID of 0 or
			// less keeps it.
			if(researchItem.Parent.ID>0)
			{
				ddlResearch.SelectedValue=researchItem.Parent.ID.ToString();
			}
			txtResearchItemDescrip.Text=researchItem.Content;
			if (researchItem.IsShow)
			{
				isShow.Checked=true;
			}
			else
			{
				isShow.Checked=false;
			}

			if (researchItem.IsSelect)
			{
				isSelected.Checked=true;
			}
			else
			{
				isSelected.Checked=false;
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
			// SelectedValue is an ID string from the bound list, and Convert.ToInt32 throws if the
			// list is empty and the value is therefore "".
			researchItem.ResearchID=Convert.ToInt32(ddlResearch.SelectedValue);
			researchItem.Content=txtResearchItemDescrip.Text;
			// With no cid in the query, Back returns to the item list of the parent chosen in the
			// drop-down.
			if (cid==0)
			{
				cid=researchItem.ResearchID;
			}
			if (isShow.Checked)
			{
				researchItem.IsShow=true;
			}
			else
			{
				researchItem.IsShow=false;
			}
			
			if (isSelected.Checked)
			{
				researchItem.IsSelect=true;
			}
			else
			{
				researchItem.IsSelect=false;
			}
			if(researchItem.ID==0)
			{
				researchItem.Insert();
				Back();
			}
			else
			{
				researchItem.Update();
				Back();
			}
		}
	}
}
