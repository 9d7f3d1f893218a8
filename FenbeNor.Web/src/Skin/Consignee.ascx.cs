/*
 * Shows the consignees of the cookie user a page at a time, each with name, address, an edit link
 * and a delete button. InitData loads the consignees for the id read from the user cookie. It then
 * pages them into ConsignesList, or hides the list and shows the empty panel. li_ItemDataBound
 * wires each row's edit link and delete command. li_ItemCommand deletes the chosen consignee and
 * calls InitData again to rebind in the same request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// Consignee 的摘要说明。
	/// </summary>
	public class Consignee : CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.WebControls.Literal NoConsignee;
		protected System.Web.UI.WebControls.Panel InexistenceConsignee;
		protected System.Web.UI.WebControls.Panel CurrentConsignee;
		protected System.Web.UI.WebControls.Repeater ConsignesList;
		protected System.Web.UI.WebControls.Literal PageSize;
		protected System.Web.UI.WebControls.Literal PageNumber;
		protected System.Web.UI.WebControls.Panel Paging;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderTitle(Language.Member_ConsigneeDetail_PageTitle);
			InitData();
		}
		private void InitData()
		{

			// Cookie value 1 is displayed here. Cookie value 0 is passed through
			// Sit.IsNumericForTry with "0" as the fallback text and then becomes the id given to
			// GetConsigneeForDataView.
			CurrentUser.Text= Components.Business.User.GetUserCookie(1);
			FenbeNor.Components.Business.Consignee _consignee=new FenbeNor.Components.Business.Consignee();
			dataView=_consignee.GetConsigneeForDataView(Convert.ToInt32(Sit.IsNumericForTry(Components.Business.User.GetUserCookie(0),"0")));
			if(this.dataView != null && this.dataView.Count > 0)
			{
				// The panel is cleared first because InitData runs a second time after a delete in
				// the same request, and a second AddAt would otherwise insert another pager.
				Paging.Controls.Clear();
				Paging.Controls.AddAt(0,Pagination.Paging());
				FenbeNor.Components.Utility.Pagination p=new Pagination();
				p.PageSize=Convert.ToInt32(PageSize.Text);
				p.PageNumber=Convert.ToInt32(PageNumber.Text);
				
				// Pager links point back to MemberShip.aspx with c=2, with "$Page$" standing for
				// the page number in the template.
				p.RepeaterDataBind(ConsignesList,dataView,Paging,"MemberShip.aspx?c=2&page=$Page$");

			}
			else
			{
				InexistenceConsignee.Visible=true;
				CurrentConsignee.Visible=false;
				// NoConsignee is null-checked so the empty branch still works when the markup does
				// not declare that literal.
				if(this.NoConsignee != null)
				{
					this.NoConsignee.Visible=true;
				}

			}
			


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
			this.ConsignesList.ItemDataBound+=new RepeaterItemEventHandler(li_ItemDataBound);
			this.ConsignesList.ItemCommand+=new RepeaterCommandEventHandler(li_ItemCommand);
			this.ID = "CurrentConsignee";
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void li_ItemDataBound(object sender,RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item||e.Item.ItemType == ListItemType.AlternatingItem)
			{
				
				drv=(DataRowView)e.Item.DataItem;
				Literal li=(Literal)e.Item.FindControl("name");
				li.Text=drv["CName"].ToString();
				li=(Literal)e.Item.FindControl("Address");
				li.Text=drv["CAddress"].ToString();
				HtmlAnchor a=(HtmlAnchor)e.Item.FindControl("Edit");
				a.Attributes.Add("title",this.Language.Member_ConsigneeList_EditButton_Alt);
                // The edit link carries the consignee id as "cid", which EditConsignee reads to
                // enter edit mode.
                a.HRef = "../../MemberShip.aspx?c=7&cid=" + drv["ConsigneeID"].ToString();
				LinkButton l= (LinkButton)e.Item.FindControl("Del");
				// Returning the confirm result from onclick cancels the postback when the user
				// declines.
				l.Attributes.Add("onclick","return confirm('"+Language.Member_ConsigneeList_Delete+"')");
				l.CommandName="Del";
				// The id travels as CommandArgument and comes back to li_ItemCommand on postback.
				l.CommandArgument=drv["ConsigneeID"].ToString();
			}
		}

		private void li_ItemCommand(object source,RepeaterCommandEventArgs e)
		{
			// The Consignee is built from CommandArgument before the name is checked. Only "Del"
			// deletes, but every command rebinds the list.
			Components.Business.Consignee _con=new FenbeNor.Components.Business.Consignee(Convert.ToInt32(e.CommandArgument));
			if(e.CommandName== "Del")
			{
				_con.Delete();
			}
			InitData();
		}

	}
}
