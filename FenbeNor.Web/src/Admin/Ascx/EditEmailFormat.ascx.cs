/*
 * Edit form for one stored email format, chosen by the ID query parameter. On first load the
 * fields are filled from EmailFormat; the submit button writes the title, template and send flag
 * back and returns to AdminEmail.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;
using FenbeNor.Components;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin.Ascx
{
    public partial class EditEmailFormat : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Literal explainInfo;
        protected System.Web.UI.WebControls.Literal emailType;
        protected System.Web.UI.WebControls.TextBox emailTitle;
        protected System.Web.UI.WebControls.RadioButton yesSend;
        protected HtmlEditor emailTelpate;
        protected System.Web.UI.WebControls.Button submit;
        protected System.Web.UI.WebControls.RadioButton noSend;
        /// <summary>
        /// Convert.ToInt32 yields 0 when the ID parameter is missing. The ID is read on every
        /// request, postbacks included, because submit_Click reloads the record by it.
        /// </summary>
        private int id;

        private void Page_Load(object sender, System.EventArgs e)
        {
            id = Convert.ToInt32(Request.QueryString["ID"]);
            // 在此处放置用户代码以初始化页面
            if (!this.IsPostBack)
            {
                InitAttrible();
            }
        }

        /// <summary>
        /// Sets up the HTML editor and copies the record into the controls; the explanation and
        /// type are shown only as literals. yesSend is checked when IsSend is true, otherwise
        /// noSend.
        /// </summary>
        private void InitAttrible()
        {
            this.emailTelpate.Width = 600;
            this.emailTelpate.Height = 250;
            this.emailTelpate.FormBar = false;
            this.emailTelpate.TableBar = false;
            this.emailTelpate.SpecialCharBar = false;
            this.emailTelpate.StyleID = "styleID";
            EmailFormat ef = new EmailFormat(this.id);
            this.explainInfo.Text = ef.Explain;
            this.emailType.Text = ef.EmailType;
            this.emailTitle.Text = ef.EmailTitle;
            this.emailTelpate.Text = ef.EmailTemplate;

            if (ef.IsSend)
            {
                yesSend.Checked = true;
            }
            else
            {
                noSend.Checked = true;
            }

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
            this.submit.Click += new System.EventHandler(this.submit_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// The record is reloaded before being overwritten, so values not on the form keep what is
        /// stored. If Update returns false, the user stays on the form with no message.
        /// </summary>
        private void submit_Click(object sender, System.EventArgs e)
        {
            EmailFormat ef = new EmailFormat(this.id);
            ef.EmailTitle = this.emailTitle.Text;
            ef.EmailTemplate = this.emailTelpate.Text;

            if (this.yesSend.Checked)
            {
                ef.IsSend = true;
            }
            else
            {
                ef.IsSend = false;
            }

            if (ef.Update())
                Response.Redirect("AdminEmail.aspx");


        }
    }
}
