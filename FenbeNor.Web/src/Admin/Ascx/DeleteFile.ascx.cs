/*
 * Handles a delete request from the image manager: the query string names either one directory or
 * a comma-separated list of file IDs, which are deleted during Load before the browser is sent
 * back to ImagesManage.aspx with the current page index and search key. InitData reads the
 * parameters and picks DeleteDir or DeleteFiles. DeleteDir answers with a small script, an alert
 * on failure, and ends the response itself. DeleteFiles returns and lets InitData issue a server
 * redirect. The fields IsDir and key carry the request parameters between these methods.
 */
using System;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.UserHabits;

namespace FenbeNor.Web.Admin.Ascx
{
    public partial class DeleteFile : CalveLiaControl
    {
        /// <summary>
        /// True when the request targets a directory; InitData sets it when an IsDir parameter is
        /// present, whatever its value.
        /// </summary>
        private bool IsDir = false;
        /// <summary>
        /// Search key echoed back to ImagesManage.aspx so the list comes back filtered as before;
        /// InitData replaces null with an empty string.
        /// </summary>
        private String key = String.Empty;

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            string ids = Request.QueryString["ids"];
            if (Request.QueryString["IsDir"] != null)
            {
                IsDir = true;
            }
            if (ids == null)
            {
                // Without ids there is nothing to delete, so Response.End stops the request here
                // and no redirect is sent.
                Response.End();
            }
            key = Request.QueryString["key"];
            if (key == null)
            {
                key = "";
            }

            if (IsDir)
            {
                // DeleteDir ends the response itself, so the redirect below runs only after
                // DeleteFiles.
                this.DeleteDir(ids);

            }
            else
            {
                this.DeleteFiles(ids);
            }


            Response.Redirect("ImagesManage.aspx?page=" + Sit.GetPageIndex() + "&key=" + key);
        }

        /// <summary>
        /// Deletes the directory via SFile.DeleteDir and maps its result code to a message: "0" is
        /// success, while "1" and "2" mean the directory still holds subdirectories or files. On
        /// failure the script alerts the message. On success the admin's remembered image-folder
        /// location is refreshed for this name. Either way the script then navigates back to the
        /// list.
        /// </summary>
        private void DeleteDir(string name)
        {
            string msg = SFile.DeleteDir(name);
            bool f = false;
            switch (msg)
            {

                case "0":
                    msg = "删除成功。";
                    break;
                case "1":
                    f = true;
                    msg = "不能删除非空目录(有子目录)。";
                    break;
                case "2":
                    f = true;
                    msg = "不能删除非空目录(有文件)。";
                    break;

            }

            Response.Write("<script>");
            if (f)
            {
                Response.Write("alert(\"" + msg + "\");");
            }
            else
            {
                UserHabit.RefreshLastImageFolderLocation(name, base.CurrentAdmin.ID);
            }


            Response.Write("location=\"ImagesManage.aspx?page=" + Sit.GetPageIndex() + "&key=" + HttpUtility.UrlEncode(key) + "\";");
            Response.Write("</script>");

            Response.End();


        }
        /// <summary>
        /// Handles the IDs in the comma-separated string. Empty entries, as in "3,,5,", are
        /// dropped, and entries that are not integers are skipped. A file counted as the last one
        /// in its folder is not deleted: its record is kept, with its file fields cleared, and
        /// updated.
        /// </summary>
        private void DeleteFiles(string files)
        {
            #region 先计算要删除的ID个数，为数组分配空间，然后过滤数组中的空字符串

            string[] strFileIDs = files.Split(',');
            int num = 0;
            for (int i = 0; i < strFileIDs.Length; i++)
            {
                if (strFileIDs[i] != "")
                {
                    num += 1;
                }
            }

            string[] fileIDs = new string[num];

            num = 0;
            for (int i = 0; i < strFileIDs.Length; i++)
            {
                if (strFileIDs[i] != "")
                {
                    fileIDs[num] = strFileIDs[i];
                    num += 1;
                }
            }

            #endregion

            // A value of -1 means the folder has not been counted yet. The count is read once,
            // from the folder of the first integer ID, and then lowered after each file. For
            // example, with three IDs in a folder of 3 rows, the first two are deleted (3→2, 2→1)
            // and the third is blanked because the count is then 1.
            int CountInFolder = -1;
            for (int i = 0; i < fileIDs.Length; i++)
            {
                if (Sit.IsInt(fileIDs[i]))
                {
                    SFile sFile = new SFile(Convert.ToInt32(fileIDs[i]));

                    // 计算文件所在文件夹的文件数目
                    if (CountInFolder == -1)
                    {
                        PageDataSource pds = sFile.GetFileListForDB(string.Empty, sFile.FilePath, 2, 1);
                        DataTable dt = pds.DataSource;
                        if (dt == null)
                        {
                            dt = new DataTable();
                        }
                        CountInFolder = dt.Rows.Count;
                    }

                    if (CountInFolder == 1)
                    {
                        // 如果是唯一剩下的文件则替换为空文件
                        sFile.FileName = string.Empty;
                        sFile.FileSize = 0;
                        sFile.Backup = string.Empty;
                        sFile.FileType = string.Empty;
                        sFile.SmallFileName = string.Empty;
                        sFile.SmallFileSize = 0;
                        sFile.Width = 0;
                        sFile.Height = 0;
                        sFile.BaseFileName = string.Empty;
                        sFile.Update();
                    }
                    else
                    {
                        sFile.Delete();
                    }

                    CountInFolder -= 1;
                }
            }
        }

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
            this.Load += new System.EventHandler(this.Page_Load);
        }
    }
}
