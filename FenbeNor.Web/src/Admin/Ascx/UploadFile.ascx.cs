/*
 * Fills a folder drop-down on the first load and, on button click, passes each non-empty posted
 * file to SFile.AddFile for the chosen folder, then alerts how many were added. The folder path
 * handed to AddFile is made relative by stripping the absolute upload root from the selected
 * value.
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
    using FenbeNor.Components.WebBase;

    /// <summary>
    ///		UploadFile 的摘要说明。
    /// </summary>
    public class UploadFile : CalveLiaControl
    {
        protected HtmlInputFile files;
        protected Button Button1;
        protected DropDownList dirs;


        private void Page_Load(object sender, System.EventArgs e)
        {
            //调用该页的upload.ascx控件时候，提交修改显示的图片位置
            this.Page.SmartNavigation = false;
            // The folder list is filled only on the first request; after that, view state keeps
            // the items and the selection.
            if (!IsPostBack)
            {
                InitData();
            }

        }

        private void InitData()
        {
            this.dirs = SFile.GetDirDropDownList(this.dirs);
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
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion


        //上传文件
        private void Button1_Click(object sender, System.EventArgs e)
        {
            // Lower-cases the selection, appends "/", collapses "//" and strips the root plus "/";
            // e.g. with root "/upload", "/Upload/Img/" becomes "/upload/img//", then
            // "/upload/img/", then "img/".
            string PhysicalPath = (dirs.SelectedValue.ToLower() + "/").Replace("//", "/").Replace(SFile.UploadFilePathForAbsolute.ToLower() + "/", "");

            int fileaddcount = 0;
            bool isup = false;
            int userid = 0;
            for (int i = 0; i < Request.Files.Count; i++)
            {
                if (Request.Files[i].ContentLength != 0)
                {
                    // Only successful adds are counted, but isup is set for every non-empty file,
                    // so the alert appears whenever a file was sent; userid keeps the value from
                    // the last call, or 0 if there was none.
                    if (SFile.AddFile(Request.Files[i], PhysicalPath, true, out userid))
                    {
                        fileaddcount++;
                    }
                    isup = true;
                }
            }
            string onefloderinfo = "";
            if (SFile.CheckOneFolderImages(userid))
            {
                // The doubled backslashes put literal \n sequences into the script, and JavaScript
                // turns them into line breaks in the alert.
                onefloderinfo = "\\n\\n\\n温馨提示：\\n\\n\u3000\u3000建议一个文件夹下上传的文件不要太多,您可以建多个文件夹存放图片.";
            }
            if (isup)
            {
                Response.Write("<script>alert(\"上传了" + fileaddcount + "个文件！" + onefloderinfo + "\")</script>");
            }

        }


    }
}
