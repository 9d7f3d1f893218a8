/*
 * Admin list control that shows every administrator sorted by ID and lets one be deleted. LoadData
 * binds the sorted view on each request and again after a delete. AdminList_ItemDataBound formats
 * each row by cell position. It highlights the logged-in admin, turns the system-admin and status
 * flags into text, and limits the delete and edit links. adminList_ItemCommand deletes the admin
 * whose id the delete button carries.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    ///		AdministratorList 的摘要说明。
    /// </summary>
    public class AdministratorList : CalveLiaControl
    {
        #region web 控件
		protected DataGrid adminList;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            FenbeNor.Components.Business.Admin admin = new FenbeNor.Components.Business.Admin();
            DataTable dt= admin.GetAllAdminsForTable();
            DataView dv = dt.DefaultView;
            // Sorting the view orders the grid ascending by the ID column while the DataTable
            // itself keeps its order.
            dv.Sort="ID asc";
            adminList.DataSource = dv;
            adminList.DataBind();
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 表单设计器所必需的。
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
            adminList.ItemCommand += new DataGridCommandEventHandler(adminList_ItemCommand);
            adminList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(AdminList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void AdminList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Sit.SetRowColor(e);
                DataRowView dr = (DataRowView)e.Item.DataItem;
                string id = dr["ID"].ToString();
                // The logged-in administrator's own row gets a red name and a grey background.
                if (id == CurrentAdmin.ID.ToString())
                {
                    e.Item.Cells[1].Text = "<font color=red>" + e.Item.Cells[1].Text + "</font>";
                    e.Item.Attributes["bgColor"] = "#EFEFEF";
                }
                // Cell 2 is compared case-insensitively and becomes system or ordinary
                // administrator. Cell 6 must equal "True" exactly to read as normal; anything else
                // reads as locked.
                if (e.Item.Cells[2].Text.ToLower() == "true")
                {
                    e.Item.Cells[2].Text = "系统管理员";
                }
                else
                {
                    e.Item.Cells[2].Text = "普通管理员";
                }
                if (e.Item.Cells[6].Text == "True")
                {
                    e.Item.Cells[6].Text = "正常";
                }
                else
                {
                    e.Item.Cells[6].Text = "已锁定";
                }
                LinkButton del = (LinkButton)e.Item.Cells[7].FindControl("del");
                // Administrator 1 and the logged-in administrator get a disabled delete button.
                // For everyone else the button carries the id from cell 0 and asks for
                // confirmation.
                if (id =="1" || id == CurrentAdmin.ID.ToString())
                {
                    del.Enabled = false;
                }
                else
                {
                    del.CommandArgument = e.Item.Cells[0].Text;

                    del.Attributes.Add("onclick", "return confirm('您确定要删除这个管理员吗？')");
                
                }
                HyperLink edit = (HyperLink)e.Item.Cells[7].FindControl("edit");
                edit.NavigateUrl = "../Administrator.aspx?op=1&id=" + e.Item.Cells[0].Text;
                // Only administrator 1 may edit administrator 1; other rows link to the edit page
                // with op=1 and the row's id.
                if (id == "1" && CurrentAdmin.ID != 1)
                {
                    edit.Enabled = false;
                }
            }
        }

        private void adminList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Other command names are ignored. After a delete the grid is rebound so the removed
            // row disappears.
            if (e.CommandName == "del")
            {
                FenbeNor.Components.Business.Admin admin = new FenbeNor.Components.Business.Admin(Convert.ToInt32(e.CommandArgument));
                admin.Delete();
                LoadData();
            }
        }
    }
}
