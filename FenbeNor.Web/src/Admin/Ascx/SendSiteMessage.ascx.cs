/*
 * Sends an internal site message with sender ID -1 to each comma-separated recipient name, or to
 * every user or one user group when isSendAll is checked. On the first request InitData sets up
 * the editor and prefills the form from the query string. A uid value gives a list of user IDs
 * turned into their Email values, and messageID sets up a reply to that message's sender.
 * Send_Click inserts one record per recipient, marks the original message as replied when id is
 * set, then reruns InitData.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI.WebControls;
using System.Text;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    ///		SendSiteMessage 的摘要说明。
    /// </summary>
    public class SendSiteMessage : CalveLiaControl
    {
        protected System.Web.UI.WebControls.TextBox RecipientName;
        protected System.Web.UI.WebControls.TextBox Subject;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator2;
        protected System.Web.UI.WebControls.Button Preview;
        protected FenbeNor.WebControlLibrary.HtmlEditor Content;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
        protected System.Web.UI.WebControls.CheckBox isSendAll;
        protected System.Web.UI.WebControls.DropDownList userGroupList;
        protected System.Web.UI.WebControls.Button Send;

        /// <summary>
        /// Message being replied to; it stays 0 when there is none and is stored as the ParentID of
        /// every sent message.
        /// </summary>
        int id = 0;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.Page.SmartNavigation = false;
            id = Sit.GetID(Request.QueryString["messageID"]);
            if (!IsPostBack)
            {
                InitData();
            }
            Script();
        }

        private void InitData()
        {
            Content.Width = 600;
            Content.Height = 250;
            Content.FormBar = false;
            Content.TableBar = false;
            Content.StyleID = "styleID";
            //当点击回复留言时
            if (Request.QueryString["uid"] != null)
            {
                // Each uid piece is converted to an int, so a non-numeric piece throws. Users with
                // an empty Email are skipped and the trailing comma is cut, e.g. IDs 3,7 where
                // user 7 has no Email leave only user 3's Email.
                string[] str = Request.QueryString["uid"].ToString().Split(',');
                string uname = "";
                for (int i = 0; i < str.Length; i++)
                {
                    User u = new User(Convert.ToInt32(str[i]));
                    if (u.Email != "")
                    {
                        uname += u.Email + ",";
                    }
                }
                if (uname != "")
                    uname = uname.Substring(0, uname.Length - 1);
                RecipientName.Text = uname;
            }
            //当选择站内短信查看页面回复时
            if (Request.QueryString["messageID"] != null)
            {
                // Reply mode overwrites any uid recipients, hides the broadcast controls and
                // returns before the group list is filled.
                SiteMessage sm = new SiteMessage(id);
                User u = new User(sm.SenderUserID);
                RecipientName.Text = u.Email;
                Subject.Text = "Re：" + sm.Subject;
                isSendAll.Visible = false;
                userGroupList.Visible = false;
                return;
            }

            Components.Business.UserGroup ug = new Components.Business.UserGroup();
            ug.InitUserGroupDDL(userGroupList);
        }

        /// <summary>
        /// Exposes the client IDs of the broadcast checkbox, group list and recipient box as global
        /// script variables for the client handlers wired here.
        /// </summary>
        private void Script()
        {
            isSendAll.Attributes["onclick"] = "checkBox_click()";
            userGroupList.Attributes["onchange"] = "userGroupList_change()";


            StringBuilder sub = new StringBuilder();
            sub.Append("<script language = 'javascript'>");
            sub.Append("var isSendAll = '" + this.isSendAll.ClientID + "';\n");
            sub.Append("var userGroupList = '" + this.userGroupList.ClientID + "';\n");
            sub.Append("var recipientName = '" + this.RecipientName.ClientID + "';\n");
            sub.Append("</script>");
            Page.RegisterStartupScript("aa", sub.ToString());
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
            this.Send.Click += new System.EventHandler(this.Send_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void Send_Click(object sender, System.EventArgs e)
        {
            bool sendSuc = false;
            // One SiteMessage object is reused, with every field reassigned before each Insert.
            SiteMessage sm = new SiteMessage();
            if (isSendAll.Checked)
            {
                // A selected value of -1 sends to all users; any other value is read as a group
                // ID.
                if (userGroupList.SelectedValue == "-1")
                {
                    User u = new User();
                    dt = u.GetUsers();
                }
                else
                {
                    Components.Business.UserGroup ug = new Components.Business.UserGroup(Convert.ToInt32(userGroupList.SelectedValue));
                    dt = ug.Users;
                }
                if (dt != null)
                {
                    foreach (DataRow dr in dt.Rows)
                    {
                        sm.ParentID = id;
                        sm.RecipientUserID = Convert.ToInt32(dr["UserID"]);
                        sm.SenderUserID = -1;
                        sm.Subject = this.Subject.Text;
                        sm.Content = this.Content.Text;
                        sm.Insert();
                        sendSuc = true;
                    }
                }
            }
            else
            {
                // Only the whole string is trimmed, so each piece is looked up exactly as split; a
                // piece whose lookup gives ID 0 is skipped.
                string names = RecipientName.Text.Trim();
                foreach (string name in names.Split(','))
                {
                    User u = new User(name);
                    if (u.ID != 0)
                    {
                        sm.ParentID = id;
                        sm.RecipientUserID = Convert.ToInt32(u.ID);
                        sm.SenderUserID = -1;
                        sm.Subject = this.Subject.Text;
                        sm.Content = this.Content.Text;
                        sm.Insert();
                        sendSuc = true;
                    }
                }
            }
            // The not-found message appears whenever nothing was inserted, including a broadcast
            // to an empty group.
            if (sendSuc)
            {
                MessageBox.Show(this.Page, "发送成功！");
            }
            else
            {
                MessageBox.Show(this.Page, "此会员不存在！");
            }
            // The original message is flagged as replied whenever id is set, whether or not any
            // message was sent.
            if (id != 0)
            {
                sm = new SiteMessage(id);
                sm.IsReply = true;
                sm.Update();
            }
            InitData();
        }
        #endregion

    }
}
