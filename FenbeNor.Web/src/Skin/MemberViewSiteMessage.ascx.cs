/*
 * Shows one site message to the logged-in member and lets them reply to it or delete it. Page_Load
 * reads the message id and the os view flag from the query string on every request. It resets the
 * id to 0 unless the current member is the message's sender or recipient, and InitData,
 * Reply_Click and Del_Click all work from these two fields. On first load InitData fills the
 * labels and, in the inbox view, marks the message read; Del_Click deletes the message from the
 * side os names and redirects back to the list.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Configs;

	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

    public class MemberViewSiteMessage : CalveLiaControl
	{
		protected System.Web.UI.WebControls.Literal CurrentUser;
		protected System.Web.UI.WebControls.Literal TotalCount;
		protected System.Web.UI.WebControls.Literal SendDate;
		protected System.Web.UI.WebControls.Literal SendUser;
		protected System.Web.UI.WebControls.Literal RecipientUser;
		protected System.Web.UI.WebControls.Literal Subject;
		protected System.Web.UI.WebControls.Literal Content;
		protected System.Web.UI.WebControls.Button Reply;
		protected System.Web.UI.WebControls.Button Del;
		private long osInt;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Convert.ToInt32 turns a missing messageID into 0 and throws on a non-numeric one.
			id = Convert.ToInt32(Request.QueryString["messageID"]);
			SiteMessage original = new SiteMessage(id);
			int currentUserID = Convert.ToInt32(User.GetUserCookie(UserCookie.ID));
			// A member who is neither party gets id 0, which InitData, the reply link and the
			// delete then use instead of the requested id.
			if (original.RecipientUserID != currentUserID && original.SenderUserID != currentUserID)
				id = 0;
			osInt = Sit.GetID(Request.QueryString["os"]);
			this.Page.RegisterStartupScript("SetCurrentNavi","<script>SetCurrentNavi(" + osInt + ")</script>");
				
			if (!IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
            CurrentUser.Text = User.GetUserCookie(UserCookie.Name);
			
			SiteMessage siteMessageRule = new SiteMessage(id);
            TotalCount.Text = siteMessageRule.GetUserNewMessageCount(Convert.ToInt32(User.GetUserCookie(UserCookie.ID))).ToString();
			
			SendDate.Text = siteMessageRule.JoinTime.ToString();

			BasicConfig siteMessageConfig = new FenbeNor.Components.Configs.BasicConfig();

			// os 1 is the sent view, with the member shown as sender and Reply hidden; any other
			// value is the inbox view, which also saves IsRead.
			if(osInt == 1)
			{
				SendUser.Text = User.GetUserCookie(UserCookie.Name);
				RecipientUser.Text = siteMessageConfig.ShopName;
				Reply.Visible = false;
			}
			else
			{
				SendUser.Text = siteMessageConfig.ShopName;
				RecipientUser.Text = User.GetUserCookie(UserCookie.Name);
				
				siteMessageRule.IsRead = true;
				siteMessageRule.Update();
			}
			
			Subject.Text = siteMessageRule.Subject;
			Content.Text = siteMessageRule.Content;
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Reply.Click += new System.EventHandler(this.Reply_Click);
			this.Del.Click += new System.EventHandler(this.Del_Click);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Reply_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("MemberShip.aspx?c=13&messageID=" + id,true);
		}

		private void Del_Click(object sender, System.EventArgs e)
		{
			SiteMessage siteMessageRule = new SiteMessage(id);
			// os 1 calls SenderDelete and every other value calls RecipientDelete, matching the
			// view the member came from.
			if(osInt == 1)
			{
				siteMessageRule.SenderDelete();
			}
			else
			{
				siteMessageRule.RecipientDelete();
			}

			MessageBox.ShowAndRedirect(this.Page,Language.SiteMessage_DelSuccess,"MemberShip.aspx?c=12&os=" + osInt);
		}

		/// <summary>
		/// Set in Page_Load on every request, postbacks included, so it is ready before the button
		/// click handlers run.
		/// </summary>
		private int id = 0;
	}
}
