/*
 * Adds or edits a bulletin, depending on whether an id is in the query string. The authority check
 * runs from OnInit, so it happens before Page_Load. On the first request Page_Load fills the title
 * and content when an id is given, and trims the editor's toolbars. On every request it registers
 * a script that focuses the title box. Save_Click creates or loads the bulletin, copies the form
 * into it, and then inserts or updates it.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;

using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
using FenbeNor.WebControlLibrary;


namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// 添加公告页面
    /// </summary>
    public class AddBulletin : CalveLiaAdminPage
    {
        protected System.Web.UI.WebControls.TextBox BulletinTitle;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Button Save;
        protected FenbeNor.WebControlLibrary.HtmlEditor BulletinContent;

        private void Page_Load(object sender, System.EventArgs e)
        {
            BulletinContent.StyleID = "styleID";
            if (!IsPostBack)
            {
                LoadData();
                InitAttribute();    //初始化文本编辑器
            }

            // Registered on each request, postbacks included; within one request the "focus" key
            // stops ASP.NET from emitting the script twice.
            this.RegisterStartupScript("focus", "<script>document.forms(0)." + BulletinTitle.ClientID + ".focus();</script>");

        }

        /// <summary>
        /// 初始化文本编辑器属性
        /// </summary>
        private void InitAttribute()
        {
            // Hides five toolbars and fixes the editor at 600 by 250; this runs only on the first
            // request.
            BulletinContent.OptionBar = false;      //选项
            BulletinContent.TableBar = false;       //表格
            BulletinContent.OtherOptionBar = false; //其它选项
            BulletinContent.FormBar = false;        //表单
            BulletinContent.SpecialCharBar = false; //字符
            BulletinContent.Height = 250;
            BulletinContent.Width = 600;
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Runs after InitializeComponent and base.OnInit, so the check happens during Init,
            // before the Load handler wired below can run.
            IsHaveAuth();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Save.Click += new System.EventHandler(this.Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void IsHaveAuth()
        {
            CheckAuth(AuthorityName.AdminBulletin);
        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void LoadData()
        {
            // A missing id and an empty id both leave the form blank for a new bulletin.
            if (Request.QueryString["id"] != null && Request.QueryString["id"] != "")
            {
                Bulletin b = new Bulletin(Convert.ToInt32(Request.QueryString["id"]));
                BulletinTitle.Text = b.Title;
                BulletinContent.Text = b.Content;
                Save.Text = "保存修改";
            }
        }
        /// <summary>
        /// 保存按钮的处理函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, System.EventArgs e)
        {
            Bulletin b;
            // Here only a missing id means new; any id text that is present is parsed as the
            // bulletin to load.
            if (Request.QueryString["id"] == null)
            {
                b = new Bulletin();
            }
            else
            {
                b = new Bulletin(Convert.ToInt32(Request.QueryString["id"]));
            }
            b.Title = BulletinTitle.Text;
            b.Content = BulletinContent.Text;
            // Set on both paths, so editing a bulletin also resets its date to the current server
            // time.
            b.JoinDate = DateTime.Now;
            if (Request.QueryString["id"] == null)
            {
                b.Insert();
                MessageBox.ShowAndRedirect(this, "公告添加成功", "AdminBulletin.aspx");
            }
            else
            {
                b.Update();
                MessageBox.ShowAndRedirect(this, "公告修改成功", "AdminBulletin.aspx?id=" + Request.QueryString["id"]);
            }

        }
    }
}
