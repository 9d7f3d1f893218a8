/*
 * Shows gift certificates in a DataGrid that is rebound on every load, marks each row usable or
 * expired by its date column, and wires a confirmed delete button whose command argument is the
 * certificate id. ItemCommand deletes that certificate and rebinds, so the row disappears in the
 * same response.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GiftCertificateList 的摘要说明。
	/// </summary>
	public class GiftCertificateList : CalveLiaControl
	{
		protected DataGrid GCList;
		

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			LoadData();
		}

		private void LoadData()
		{
			GiftCertificate gf=new GiftCertificate();
			DataTable dt=gf.GetGiftCertificates();
			// A null result is swapped for an empty table so DataBind renders a grid with no rows
			// instead of failing.
			if(dt==null)
			{
				dt=new DataTable();
			}
			GCList.DataSource=dt;
			GCList.DataBind();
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
			this.GCList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.GCList_ItemCommand);
			this.GCList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.GCList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void GCList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.AlternatingItem || e.Item.ItemType==ListItemType.Item)
			{

				// Cell 6 must hold text Convert.ToDateTime can parse, or binding throws; a date
				// equal to now already counts as expired.
				if(Convert.ToDateTime(e.Item.Cells[6].Text)>DateTime.Now)
				{
					e.Item.Cells[7].Text="可用";
				}
				else
				{
					e.Item.Cells[7].Text="过期";
				}
				LinkButton delbutton=(LinkButton)e.Item.Cells[8].FindControl("del");

				HyperLink edit=(HyperLink)e.Item.Cells[8].FindControl("edit");

				delbutton.CommandArgument=e.Item.Cells[0].Text;

				// If the user cancels the confirm dialog the handler returns false and no postback
				// happens.
				delbutton.Attributes.Add("onclick","return confirm('您确定要删除此礼券吗？')");

				edit.NavigateUrl="../AdminGiftCertificate.aspx?op=1&gcid="+e.Item.Cells[0].Text;
			}
		}

		private void GCList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			if(e.CommandName=="del")
			{
				GiftCertificate gc=new GiftCertificate(Convert.ToInt32(e.CommandArgument));
				gc.Delete();
				LoadData();
				
			}
		}
	}
}
