/*
 * Lists the email types in a DataGrid, binding only on the first request, and rewrites each data
 * row as it binds: the boolean column becomes a yes/no label and the edit link points to
 * AdminEmail.aspx with the row's id.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		EmailTypeList 的摘要说明。
	/// </summary>
	public class EmailTypeList : CalveLiaControl
	{
		protected DataGrid emailList;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				LoadData();
			}
		}
		private void LoadData()
		{
			EmailFormat ef = new EmailFormat();
			DataTable dt =ef.GetAllEmailTypes();
			emailList.DataSource = dt;
		 
			emailList.DataBind();
			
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
			this.emailList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.emailList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void emailList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{
				// Compared lower-cased, so "True" and "true" both give 是; any other text,
				// including empty, gives 否.
				if(e.Item.Cells[2].Text.ToLower()=="true")
				{
					e.Item.Cells[2].Text="是";
				}
				else
				{
					e.Item.Cells[2].Text="否";
				}
                
				HyperLink  edit=(HyperLink)e.Item.Cells[3].FindControl("edit");
				// Cell 0 holds the type's id as plain text and is appended to the query string as
				// it stands.
				edit.NavigateUrl="../AdminEmail.aspx?op=1&id="+e.Item.Cells[0].Text;

			}
		}
	}
}
