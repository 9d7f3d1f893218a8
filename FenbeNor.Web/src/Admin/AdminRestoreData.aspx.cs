/*
 * Lists database backup files from Sit.DataBaseBackUpPath, newest first, and lets an admin delete
 * a backup or restore it. LoadData builds a three-column table of name, size and last-write time.
 * The binding handler adds confirm prompts and formats the name and size. ListData_ItemCommand
 * combines the row's file-name data key with the backup path, then either deletes that file or
 * copies it over Sit.DataBasePath. It calls Sit.CloseShopDataBase before either action.
 */
using System;
using System.IO;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
    public class AdminRestoreData : CalveLiaAdminPage
    {
        protected DataGrid ListData;

        private void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                this.LoadData();
            }
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
            // Permission is checked during Init, before the list is built.
            this.IsHaveAuth();
        }

        private void InitializeComponent()
        {
            this.ListData.ItemCreated += new DataGridItemEventHandler(this.ListData_ItemCreated);
            this.ListData.ItemCommand += new DataGridCommandEventHandler(this.ListData_ItemCommand);
            this.ListData.ItemDataBound += new DataGridItemEventHandler(this.ListData_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        #region IsHaveAuth
        private void IsHaveAuth()
        {
            CheckAuth(AuthorityName.AdminDataBase);
        }
        #endregion

        #region 加载数据
        private void LoadData()
        {
            try
            {
                string path = Sit.DataBaseBackUpPath;
                DataRow myRow;
                DataTable dt = new DataTable();
                dt.Columns.Add("DataBaseName");
                dt.Columns.Add("DataBaseSize");
                dt.Columns.Add("DataBaseJoinDate");
                DirectoryInfo theFolder = new DirectoryInfo(path);
                if (!theFolder.Exists)
                {
                    // Creates the backup folder if it is missing, so GetFiles below returns an
                    // empty list instead of failing.
                    SFile.CreateDirectory(theFolder.FullName);
                }
                FileInfo[] arrfi = theFolder.GetFiles();
                foreach (FileInfo fi in arrfi)
                {
                    myRow = dt.NewRow();
                    // FileInfo.Name has no directory part, so this Replace is normally a no-op;
                    // the bare name becomes the data key used to rebuild the full path.
                    myRow["DataBaseName"] = fi.Name.Replace(path, "");
                    myRow["DataBaseSize"] = fi.Length;
                    myRow["DataBaseJoinDate"] = fi.LastWriteTime;
                    dt.Rows.Add(myRow);
                }

                // The sort is set on DefaultView, which the grid reads when bound to a DataTable,
                // so the newest backup is listed first.
                dt.DefaultView.Sort = "DataBaseJoinDate DESC";
                this.ListData.DataSource = dt;
                this.ListData.DataKeyField = "DataBaseName";
                this.ListData.DataBind();
            }
            catch (Exception ex)
            {
                // Any failure while listing is written straight into the response instead of the
                // grid.
                Response.Write(ex.Message);
            }
        }
        #endregion

        private void ListData_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.EditItem || e.Item.ItemType == ListItemType.SelectedItem || e.Item.ItemType == ListItemType.Item)
            {
                Sit.SetRowColor(e);
                ((WebControl)e.Item.Cells[0]).Attributes.Add("style", "padding-left:10px");
                ((WebControl)e.Item.Cells[1]).Attributes.Add("style", "padding-left:10px");
            }
        }
        private void ListData_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.EditItem || e.Item.ItemType == ListItemType.SelectedItem || e.Item.ItemType == ListItemType.Item)
            {
                #region 代码部分
                LinkButton btn = (LinkButton)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Restore");
                // The restore prompt quotes the third cell, the backup's last-write time, as the
                // point after which data will be lost.
                btn.Attributes.Add("onclick", "return confirm('" + e.Item.Cells[2].Text + " 以后添加的数据将丢失,您真的要恢复数据库吗?');");
                string text = e.Item.Cells[0].Text;
                // Display only: the name is lowercased and its ".config" part removed; the data
                // key keeps the real file name.
                text = text.ToLower().Replace(".config", "");
                e.Item.Cells[0].Text = text;
                btn = (LinkButton)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Del");
                btn.Attributes.Add("onclick", "return confirm('您真的要此备份吗？');");
                // Bytes are shown as kilobytes with the "n" format, e.g. 2048 becomes "2.00K"
                // under an English culture.
                e.Item.Cells[1].Text = (Convert.ToSingle(e.Item.Cells[1].Text) / 1024).ToString("n") + "K";
                #endregion
            }
        }


        private void ListData_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Key plus backup path gives the full file path; any command other than Del is treated
            // as a restore.
            string str = Sit.DataBaseBackUpPath + ListData.DataKeys[e.Item.ItemIndex];
            Sit.CloseShopDataBase();
            try
            {
                if (e.CommandName == "Del")
                {
                    File.Delete(str);
                }
                else
                {
                    // The third argument overwrites the live database file at Sit.DataBasePath.
                    File.Copy(str, Sit.DataBasePath, true);
                    MessageBox.Show(this, "数据库恢复成功");
                }
            }
            catch
            {
                // Any exception from the delete or the copy shows this same message; the list is
                // rebound afterwards either way.
                MessageBox.Show(this, "数据库恢复失败，请稍候重试！");
            }
            this.LoadData();
        }
    }
}
