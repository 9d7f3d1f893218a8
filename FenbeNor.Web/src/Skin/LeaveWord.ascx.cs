/*
 * Shows the shop's guestbook: a paged list of messages and a form for posting a new one. Page_Load
 * sets the title and, on the first request only, registers a script that disables the submit
 * button when the form submits; it then runs InitData on every request. InitData chooses its rows
 * by the e query value, or takes the index list otherwise, pages them into LeaveWordList, and
 * prefills the name and email fields. Submit_Click stores the message and redirects with e set to
 * the entered email, so the next load takes the e branch.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Security.Cryptography;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		LeaveWord 的摘要说明。
	/// </summary>
	public class LeaveWord : CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.TextBox Name;
		protected System.Web.UI.WebControls.TextBox Email;
		protected System.Web.UI.WebControls.TextBox Content;
		protected System.Web.UI.WebControls.Button Submit;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.RequiredFieldValidator RName;
		protected System.Web.UI.WebControls.RequiredFieldValidator REmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RContent;
		protected System.Web.UI.WebControls.RegularExpressionValidator ReEmail;
		protected System.Web.UI.WebControls.Panel LeaveWordContent;
		protected System.Web.UI.WebControls.Literal NoLeaveWord;
		protected System.Web.UI.WebControls.Panel InexistenceLeaveWord;
		protected System.Web.UI.WebControls.Repeater LeaveWordList;
		protected System.Web.UI.WebControls.Literal PageSize;
		protected System.Web.UI.WebControls.Literal PageNumber;
		protected System.Web.UI.WebControls.Panel Paging;

		#region 页面加载处理
		private void Page_Load(object sender, EventArgs e)
		{
            this.Page.SmartNavigation = false;

			// The title is the configured shop name followed by the localized page title.
			BinderTitle(Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.ShopName].ToString()+base.Language.LeaveWord_PageTitle);
            if (!IsPostBack)
            {
                FormSubmit();
            }
           
			InitData();
		}
        private void FormSubmit()
        {
            // The script is built as text from the ClientID of the form and the button, so it
            // targets the ids that are actually rendered, not the server ids.
            StringBuilder cs = new StringBuilder();
            cs.Append("<script language=javascript>");
            cs.Append(form1.ClientID+@".onSubmit = function(){");
            cs.Append(@"document.getElementById(""" + Submit.ClientID + @""").disabled = true;}");
            cs.Append("</script>");
            string scriptstr = cs.ToString();
            Page.RegisterStartupScript("Setfirstfocus", scriptstr);
        }

		#endregion

		#region 初始化数据
		private void InitData()
		{
			Components.Business.LeaveWord leaveword = new Components.Business.LeaveWord();
			// A non-empty e value selects messages by that value, which is the email passed by
			// Submit_Click's redirect. The empty notice is shown only on the index branch.
			if(Request.QueryString["e"]!=null && Request.QueryString["e"]!="")
			{
				dt = leaveword.GetTempLeaveWord(Request.QueryString["e"]);
			}
			else
			{
				dt = leaveword.GetIndexLeaveWord();
				if(dt == null || dt.Rows.Count==0)
				{
					InexistenceLeaveWord.Visible = true;
					NoLeaveWord.Text = Language.LeaveWord_List_Empty;
				}
			}
			// Paging is skipped only when no table came back; an empty table still goes through
			// it.
			if(dt!=null)
			{
				//构造分页的表现形式
				Paging.Controls.AddAt(0,Pagination.Paging());

				Pagination pagination = new Pagination();
				// Page size and page number come from the text of Literal controls in the
				// template, and non-numeric text makes Convert.ToInt32 throw.
				pagination.PageSize = Convert.ToInt32(PageSize.Text);
				pagination.PageNumber = Convert.ToInt32(PageNumber.Text);
				// UrlLink.GetLeaveWord receives $Page$ as its page argument, and the resulting
				// link template is handed to RepeaterDataBind.
				pagination.RepeaterDataBind(LeaveWordList,dt.DefaultView,Paging,UrlLink.GetLeaveWord("$Page$"));
			}

			// Because InitData also runs on postbacks, this prefill sets Name and Email on every
			// request. Entry 1 of the cookie keys the UserDetail lookup, and entry 2 supplies the
			// email.
			if(Cookie.GetCookie("UserInfo") != null)
			{
				FenbeNor.Components.Business.User user = new Components.Business.User();
				FenbeNor.Components.Business.UserDetail userDetail = new Components.Business.UserDetail(user.Cookie[1]);
				Name.Text = userDetail.UserName;
                Email.Text = user.Cookie[2];

			}
            else
            {
                Name.Text=Language.LeaveWord_DefaultAuthor;
            }
		}
		#endregion

		#region 注册组件事件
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
            this.LeaveWordList.ItemDataBound+=new RepeaterItemEventHandler(LeaveWordList_ItemDataBound);
			this.Submit.Click += new System.EventHandler(this.Submit_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 创建ItemDataBound事件
		#region 创建LeaveWordList控件的ItemDataBound事件
		private void LeaveWordList_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			//绑定每行数据项 
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				// drv is inherited from the base control and is reused for each row.
				drv = (DataRowView)e.Item.DataItem;
				
				Literal literaltemp = (System.Web.UI.WebControls.Literal)e.Item.FindControl("LeaveName");
				
				// The nickname and the content are HTML-encoded before they are written into the
				// Literals.
				BinderLiteral(literaltemp,HttpUtility.HtmlEncode(drv["NickName"].ToString()));
				literaltemp = (System.Web.UI.WebControls.Literal)e.Item.FindControl("LeaveDate");
				BinderLiteral(literaltemp,Convert.ToDateTime(drv["LeaveDate"]).ToShortDateString());
				literaltemp = (System.Web.UI.WebControls.Literal)e.Item.FindControl("LeaveContent");
				BinderLiteral(literaltemp,HttpUtility.HtmlEncode(drv["Content"].ToString()));

				// The reply label is set only for rows whose IsReply is true. Reply content is
				// bound for every row, and a DBNull value becomes an empty string.
				if(Convert.ToBoolean(drv["IsReply"]))
				{
					literaltemp = (System.Web.UI.WebControls.Literal)e.Item.FindControl("ReplyName");
					BinderLiteral(literaltemp,Language.LeaveWord_ReplyName);
				}
				literaltemp = (System.Web.UI.WebControls.Literal)e.Item.FindControl("ReplyContent");
				BinderLiteral(literaltemp,drv["ReplyContent"].ToString());
			}
		}
		#endregion
		#endregion

		private void Submit_Click(object sender, System.EventArgs e)
		{
			// Stops when any validator has failed, for example on an empty name or an email in the
			// wrong format.
			if(!Page.IsValid)
				return;
			Components.Business.LeaveWord leave = new Components.Business.LeaveWord();
			leave.LeaveDate = DateTime.Now;
			leave.IP = Request.UserHostAddress;
			leave.NickName = Name.Text;
			leave.Email = Email.Text;
			leave.Content = Content.Text;
			leave.Insert();
			
			// The email is URL-encoded so it survives as a query value; after the redirect,
			// InitData reads it back from Request.QueryString.
			MessageBox.ShowAndRedirect(Page,Language.LeaveWord_Success,"LeaveWord.aspx?e="+Server.UrlEncode(Email.Text));
		}
	}
}
