/*
 * Lists user groups in a grid, rebinding on every Load. For each bound row it reads the group ID
 * from cell 0 and counts the group's users. It writes that count to cell 3 and builds the edit,
 * delete and members links in cell 4. Group 1 never gets a delete URL, and the members link is
 * disabled when the group has no users.
 */
using System;
using System.Data;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using FenbeNor.Components.Business;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    ///		会员组列表
    /// </summary>
    public class ViewUserGroup : CalveLiaControl
    {
        protected System.Web.UI.WebControls.DataGrid ListUserGroup;


        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on postbacks too, so counts are always fresh.
            LoadData();
        }

        private void LoadData()
        {
            Components.Business.UserGroup ug = new Components.Business.UserGroup();
            DataTable dt = ug.GetAllUserGroupsInfo();
            ListUserGroup.DataSource = dt;
            ListUserGroup.DataBind();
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
            this.ListUserGroup.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListUserGroup_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void ListUserGroup_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Sit.SetRowColor(e);

                // Cell 0 must hold the group ID as text; every row creates a new UserGroup and
                // runs its own count query.
                int groupID = Convert.ToInt32(e.Item.Cells[0].Text);
                Components.Business.UserGroup ug = new Components.Business.UserGroup();
                int userCount = ug.GetUsersCount(groupID);

                //会员数
                e.Item.Cells[3].Text = userCount.ToString();

                //编辑
                HyperLink edit = (HyperLink)e.Item.Cells[4].FindControl("edit");
                if (edit != null)
                {
                    edit.NavigateUrl = "../UserGroup.aspx?op=1&dt=0&id=" + groupID.ToString();
                }

                //删除
                edit = (HyperLink)e.Item.Cells[4].FindControl("delete");
                if (edit != null)
                {
                    // Group 1 cannot be deleted from this list: its link is disabled and gets no
                    // URL.
                    if (groupID == 1)
                    {
                        edit.Enabled = false;
                    }
                    else
                    {
                        // dt=1 marks delete and dt=0 marks edit, both on UserGroup.aspx with op=1.
                        edit.NavigateUrl = "../UserGroup.aspx?op=1&dt=1&id=" + groupID.ToString();
                        edit.Attributes["onclick"] = "return confirm('您确定要删除吗？')";
                    }
                }

                //会员
                edit = (HyperLink)e.Item.Cells[4].FindControl("membersList");
                // An empty group's members link is disabled; its URL is still set, but a disabled
                // HyperLink renders without an href.
                if (userCount == 0)
                {
                    edit.Enabled = false;
                }
                if (edit != null)
                {
                    edit.NavigateUrl = "../AdminUser.aspx?groupID=" + groupID.ToString();
                }
            }
        }


    }
}
