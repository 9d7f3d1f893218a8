/*
 * Shows one site message on the admin side. With state 1 it is a message received from a user;
 * otherwise it was sent by the shop. On the first request it loads the message by messageID and
 * fills sender and recipient from the user's email and the shop name. Received messages are marked
 * read at that point. Reply opens the compose page for this message. Delete removes the message on
 * the side that matches the state, then returns to the list with the same state.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Admin.Ascx
{
    public class ViewSiteMessage : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Literal RecipientUser;
        protected System.Web.UI.WebControls.Literal Subject;
        protected System.Web.UI.WebControls.Button Reply;
        protected System.Web.UI.WebControls.Button Del;
        protected System.Web.UI.WebControls.Literal Content;
        protected System.Web.UI.WebControls.Literal SendDate;
        protected System.Web.UI.WebControls.Literal SendUser;

        int id = 0;
        int state = 0;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // A missing messageID gives 0 through Convert.ToInt32; non-numeric text throws
            // FormatException.
            id = Convert.ToInt32(Request.QueryString["messageID"]);
            state = (int)Sit.GetID(Request.QueryString["state"]);
            if (!IsPostBack)
            {
                InitData();
            }
            // Registered on every request so client script can read the state; state is an int, so
            // only digits reach the script.
            Page.RegisterStartupScript("aa", "<script language='javascript'> var state = " + state.ToString() + ";</script>");
        }

        private void InitData()
        {
            SiteMessage sm = new SiteMessage(id);
            SendDate.Text = sm.JoinTime.ToString();

            BasicConfig bs = new BasicConfig();

            // With state 1 the user is the sender; with any other state the shop is the sender and
            // the Reply button is hidden.
            if (state == 1)
            {
                User u = new User(sm.SenderUserID);
                SendUser.Text = HttpUtility.HtmlEncode(u.Email);
                RecipientUser.Text = bs.ShopName;
                sm.IsRead = true;
                // Viewing a received message is what marks it read; this happens only on the first
                // request, not on postbacks.
                sm.Update();

            }
            else
            {
                User us = new User(sm.RecipientUserID);
                SendUser.Text = bs.ShopName;
                RecipientUser.Text = HttpUtility.HtmlEncode(us.Email);
                Reply.Visible = false;
            }

            Subject.Text = HttpUtility.HtmlEncode(sm.Subject);
            Content.Text = HttpUtility.HtmlEncode(sm.Content);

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
            this.Reply.Click += new System.EventHandler(this.Reply_Click);
            this.Del.Click += new System.EventHandler(this.Del_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Reply_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("AdminSiteMessage.aspx?op=1&messageID=" + id.ToString());
        }

        private void Del_Click(object sender, System.EventArgs e)
        {
            SiteMessage sm = new SiteMessage(id);
            if (state == 1)
            {
                // State 1 deletes on the recipient side, and any other state deletes on the sender
                // side.
                sm.RecipientDelete();
            }
            else
            {
                sm.SenderDelete();
            }

            Response.Redirect("AdminSiteMessage.aspx?state=" + state.ToString());
        }

    }
}
