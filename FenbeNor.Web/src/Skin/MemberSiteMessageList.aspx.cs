/*
 * Lists a member's site messages with paging, a state icon, a subject link and a delete button per
 * row. Sent messages are shown when the os query value is 1 and received ones otherwise. osInt is
 * read on every request because the row binding, the paging address and the delete handler all
 * depend on it. InitData loads the right table and hands it to BindData. MessageList_ItemCommand
 * deletes the copy on the side that matches osInt and then calls InitData to rebind.
 */
using System;
using System.Data;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// MemberSiteMessageList 的摘要说明。
	/// </summary>
	public class MemberSiteMessageList : CalveLiaControl
	{
		#region 页面控件

		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.WebControls.Literal TotalCount;

		protected System.Web.UI.WebControls.Literal headerName;

		protected System.Web.UI.WebControls.Literal PageSize;
		protected System.Web.UI.WebControls.Literal PageNumber;
		protected System.Web.UI.WebControls.Repeater MessageList;
		protected System.Web.UI.WebControls.Panel Paging;
		long osInt;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			//2005-6-23  解决邮件发送后出现的javascript错误    来源：http://support.microsoft.com/default.aspx?scid=kb;en-us;813234
			this.Page.SmartNavigation = false;
			
			// Any os value other than 1 leads to the received view. The value is also passed to
			// the client SetCurrentNavi script on every load.
			osInt = Sit.GetID(Request.QueryString["os"]);
			
			this.Page.RegisterStartupScript("SetCurrentNavi", "<script>SetCurrentNavi(" + osInt + ")</script>");

			if (!IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
			CurrentUser.Text = User.GetUserCookie(1);

			if(osInt == 1)
				headerName.Text = Language.SiteMessage_SendTo;
			else
				headerName.Text = Language.SiteMessage_ComeFrom;

			SiteMessage sm = new SiteMessage();
			TotalCount.Text = sm.GetUserNewMessageCount(Convert.ToInt32(User.GetUserCookie(0))).ToString();


			int UserID = Convert.ToInt32(User.GetUserCookie(0));
			if(osInt == 1)
				dt = sm.GetUserSendedSiteMessage(UserID);
			else
				dt = sm.GetUserRecivedSiteMessage(UserID);

			// A null table becomes an empty one, so the pager and the repeater still render.
			if(dt == null)
				dt = new DataTable();

			BindData(dt);
		}

		private void BindData(DataTable _dt)
		{
			if(_dt != null)
			{
				// $Page$ is the placeholder for the page number. os is kept in the address so
				// paging stays on the same view.
				string listPageUrl = "MemberShip.aspx?c=12&page=$Page$&os=" + osInt.ToString();
				// The pager is cleared before a new one is inserted at position 0, so a rebind
				// after a delete does not leave two pagers.
				Paging.Controls.Clear();
				Paging.Controls.AddAt(0, Pagination.Paging());
				Pagination p = new Pagination();
				// The page size and current page are taken from the text of two literals and must
				// be numeric, or Convert.ToInt32 throws.
				p.PageSize = Convert.ToInt32(PageSize.Text);
				p.PageNumber = Convert.ToInt32(PageNumber.Text);
				p.RepeaterDataBind(MessageList, dt.DefaultView, Paging, listPageUrl);
			}
		}



		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN： 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.MessageList.ItemDataBound += new RepeaterItemEventHandler(MessageList_ItemDataBound);
            this.MessageList.ItemCommand += new RepeaterCommandEventHandler(MessageList_ItemCommand);

            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void MessageList_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if ((e.Item.ItemType == ListItemType.Item)||(e.Item.ItemType == ListItemType.AlternatingItem))
			{
				drv = (DataRowView)e.Item.DataItem;
				SiteMessage sm = new SiteMessage(drv);

				Literal MessageState = (Literal)e.Item.FindControl("MessageState");
				// An unread message gets the new icon, a read one without a reply gets the default
				// icon, and a replied one gets the reply icon.
				if (sm.IsRead == false)
				{
					MessageState.Text = "<img src='admin/images/message_new.gif' border='0' />";
				}
				else if (sm.IsReply == false)
				{
					MessageState.Text = "<img src='admin/images/message_default.gif' border='0' />";
				}
				else
				{
					MessageState.Text = "<img src='admin/images/message_reply.gif' border='0' />";
				}


				HtmlAnchor MessageSubject = (HtmlAnchor)e.Item.FindControl("MessageSubject");
				// The subject links to MemberShip.aspx with c=14, the message id and the current
				// os value.
				BinderHtmlAnchor(MessageSubject, sm.Subject, "../../MemberShip.aspx?c=14&messageID=" + sm.ID.ToString() + "&os=" + osInt.ToString(), false);

				MessageState = (Literal)e.Item.FindControl("JoinTime");
				MessageState.Text = sm.JoinTime.ToString();

				MessageState = (Literal)e.Item.FindControl("Sender");
				// The sender column shows the shop-host text for every row, whatever the row
				// holds.
				MessageState.Text = Language.SiteMessage_Shophost;
				
				LinkButton Del = (LinkButton)e.Item.FindControl("Del");
				Del.CommandName = "Del";
				Del.CommandArgument = sm.ID.ToString();
				// The delete button carries the message id as its argument and asks the browser
				// for confirmation first.
				Del.Attributes["onclick"] = "return confirm('" + Language.SiteMessage_Del + "')";
			}
		}

		private void MessageList_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{
			if(e.CommandName == "Del")
			{
				// 删除信件
				SiteMessage sm = new SiteMessage(Convert.ToInt32(e.CommandArgument));
				// The sent view removes the sender's copy and the received view removes the
				// recipient's copy.
				if (osInt == 1)
				{
					sm.SenderDelete();
				}
				else
				{
					sm.RecipientDelete();
				}
				//重新绑定删除后数据,刷新数据源
				InitData();

			}
		}
	}
}
