/*
 * Lets a member write a site message, optionally as a reply to the message named by the messageID
 * query value. Page_Load resolves that id on every request and resets it to 0 unless the current
 * user sent or received that message. InitData sets up the editor, the new-message count and a
 * reply subject. Send_Click stores the new message with id as its parent, marks the original as
 * replied, then runs InitData again.
 */
using System;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using System.Web.UI.WebControls;


namespace FenbeNor.Web.Skin
{
    /// <summary>
    /// MemberSendSiteMessage 的摘要说明。
    /// </summary>
    public class MemberSendSiteMessage : CalveLiaControl
    {
        #region 页面控件
        protected System.Web.UI.WebControls.Literal CurrentUser;
        protected System.Web.UI.WebControls.Literal TotalCount;

        protected System.Web.UI.WebControls.TextBox Subject;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected FenbeNor.WebControlLibrary.HtmlEditor Content;
        protected System.Web.UI.WebControls.Button Send;
        private int id = 0;

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            //2005-6-23  解决邮件发送后出现的javascript错误    来源：http://support.microsoft.com/default.aspx?scid=kb;en-us;813234
            this.Page.SmartNavigation = false;
            
            // Read on postbacks as well, because Send_Click uses id as the parent of the new
            // message.
            id = (int)Sit.GetID(Request.QueryString["messageID"]);
            if (id != 0)
            {
                SiteMessage original = new SiteMessage(id);
                int currentUserID = Convert.ToInt32(User.GetUserCookie(0));
                // On this page, the cookie value at index 0 serves as the numeric user id.
                if (original.RecipientUserID != currentUserID && original.SenderUserID != currentUserID)
                {
                    id = 0;
                }
            }
            if (!IsPostBack)
            {
                InitData();
            }
        }
        private void InitData()
        {
            CurrentUser.Text = User.GetUserCookie(1);
            Content.Width = 600;
            Content.Height = 250;
            Content.FormBar = false;
            Content.TableBar = false;
            Content.StyleID = "styleID";

            SiteMessage sm = new SiteMessage(id);

            // The message for id, or for 0 when not replying, is loaded here only for its subject.
            // The count covers the current user's new messages.
            TotalCount.Text = sm.GetUserNewMessageCount(Convert.ToInt32(User.GetUserCookie(0))).ToString();;
            if (id != 0)
            {
                Subject.Text = "Re：" + sm.Subject;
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
            this.Send.Click += new System.EventHandler(this.Send_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void Send_Click(object sender, System.EventArgs e)
        {
            SiteMessage sm = new SiteMessage();
            sm.ParentID = id;
            // The recipient of -1 and the sender taken from the cookie are fixed here; only the
            // subject and content come from the form.
            sm.RecipientUserID = -1;
            sm.SenderUserID = Convert.ToInt32(User.GetUserCookie(0));
            sm.Subject = Subject.Text;
            sm.Content = Content.Text;
            sm.Insert();

            // After the insert, the original is reloaded so that setting IsReply and calling
            // Update changes only that record.
            if (id != 0)
            {
                sm = new SiteMessage(id);
                sm.IsReply = true;
                sm.Update();
            }


            MessageBox.Show(this.Page, Language.SiteMessage_SendSuccess);
            InitData();
        }
    }
}
