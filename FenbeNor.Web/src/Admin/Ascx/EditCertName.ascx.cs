/*
 * Shows the configured certificate area name in a text box and, when an upload is posted, accepts
 * only a file whose extension is "cert" in any case, saves it under the control's "Up" folder,
 * then writes the text box value back into the site configuration. On every request, Page_Load
 * refills the text box from Config.Current before the click handler runs. The configuration is
 * changed only after an upload is accepted.
 */
namespace FenbeNor.Web.Admin.Ascx
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using FenbeNor.Components;
    using FenbeNor.Components.Business;

    /// <summary>
    ///		EditCertName 的摘要说明。
    /// </summary>
    public class EditCertName : System.Web.UI.UserControl
    {
        protected TextBox TextBox1;
        protected Button UpButton;
        protected HtmlTable Table;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected HtmlInputFile File1;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            InitData();
        }

        private void InitData()
        {
            Config conf = Config.Current;
            // The BasicInfo entry for this key must exist, since ToString is called on it
            // directly.
            this.TextBox1.Text = conf.BasicInfo[Components.Business.Configs.BasicConfigNames.CertAreaName].ToString();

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
            this.UpButton.Click += new System.EventHandler(this.UpButton_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void UpButton_Click(object sender, System.EventArgs e)
        {

            // An empty file input still adds an entry to Request.Files, so a blank selection gets
            // past this check and is caught by the empty-name test below.
            if (Request.Files.Count != 0)
            {
                string fileName = File1.PostedFile.FileName;
                if (fileName.Length > 0)
                {
                    // Keeps only the text after the last dot, so "a.b.CERT" becomes "CERT"; with
                    // no dot LastIndexOf returns -1 and the whole name is kept.
                    int pos1 = fileName.LastIndexOf(".");
                    fileName = fileName.Substring(pos1 + 1);
                    if (string.Compare(fileName, "cert", true) == 0)
                    {
                        File1.PostedFile.SaveAs(Server.MapPath("Up") + "\\" + fileName.Substring(fileName.LastIndexOf(@"\") + 1));

                        Response.Write("<script>window.alert('文件上传成功');</script>");
                    }
                    else
                    {
                        Response.Write("<script>window.alert('你选择的文件类型有错，请重新选择');</script>");
                        // Returning here leaves the configuration untouched when the file type is
                        // rejected.
                        return;
                    }
                    string comName = this.TextBox1.Text;

                    Config conf = Config.Current;
                    // The name goes through Sit.GetFilterSql before it is stored, and Update is
                    // then called on the same Config object.
                    conf.BasicInfo[Components.Business.Configs.BasicConfigNames.CertAreaName] = Sit.GetFilterSql(comName);
                    conf.Update();
                }
                else
                {
                    Response.Write("<script>window.alert('你没有选择的文件');</script>");
                    return;
                }
            }
            else
            {
                Response.Write("你没有选择文件");
            }

        }
    }
}
