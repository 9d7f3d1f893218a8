using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// 公告列表：修改、上移、下移、删除
    /// </summary>
    public class AdminBulletin : FenbeNor.Components.WebBase.CalveLiaAdminPage
    {
        protected System.Web.UI.WebControls.DataGrid dgBulletin;

        #region Page_Load事件
        private void Page_Load(object sender, System.EventArgs e)
        {
            // On a postback the grid is rebuilt from view state, so its commands reach ItemCommand;
            // the handlers bind it again.
            if (!IsPostBack)
            {
                BindData();
            }
        }
        #endregion

        #region BindData()
        private void BindData()
        {
            Bulletin bulletin = new Bulletin();
            Dt = bulletin.GetBulletinsForTable();
            if (Request.QueryString["Page"] != null && !IsPostBack)
            {
                dgBulletin.CurrentPageIndex = Sit.GetID(Request.QueryString["Page"], 1) - 1;
            }
            dgBulletin.DataKeyField = "BulletinID";
            dgBulletin.DataSource = Dt;
            dgBulletin.CurrentPageIndex = Sit.GetCurrentPage(dgBulletin, Dt);
            dgBulletin.DataBind();
        }
        #endregion

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            IsHaveAuth();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgBulletin.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.dgBulletin_ItemCreated);
            this.dgBulletin.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.dgBulletin_ItemCommand);
            this.dgBulletin.ItemDataBound += new DataGridItemEventHandler(this.dgBulletin_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        #region 权限验证
        private void IsHaveAuth()
        {
            CheckAuth(AuthorityName.AdminBulletin);
        }
        #endregion

        #region 运行命令
        private void dgBulletin_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.Item.Cells[0].Text != null && e.Item.Cells[0].Text != "")
            {
                Bulletin bulletin = new Bulletin(Convert.ToInt32(e.Item.Cells[0].Text));
                switch (e.CommandName)
                {
                    case "Del":
                        bulletin.Delete();
                        break;
                    case "Up":
                    case "Down":
                        bulletin.SwitchBulletin(e.CommandName);
                        break;
                }
                this.BindData();
            }
        }
        #endregion

        #region 列表绑定前处理
        private void dgBulletin_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                LinkButton Del = (LinkButton)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Del");
                Del.Attributes.Add("onclick", "return confirm('您确定要删除这条公告吗？');");
            }
            if (e.Item.ItemType == ListItemType.Pager)
            {
                WebControlLibrary.Pagination p = new WebControlLibrary.Pagination();
                p.TotalRecord = (Dt != null) ? Dt.Rows.Count : 0;
                p.CurrentPageIndex = dgBulletin.CurrentPageIndex + 1;
                p.PageSize = dgBulletin.PageSize;
                p.ChangePageClick += new CommandEventHandler(pg_ChangePageClick);
                p.SelectedChangePage += new EventHandler(pg_SelectedChangePage);
                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(p);
            }
        }
        #endregion

        #region 列表数据绑定
        private void dgBulletin_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                Sit.SetRowColor(e);
                DataRowView drv = (DataRowView)e.Item.DataItem;
                HyperLink title = (HyperLink)e.Item.Cells[1].Controls[0];
                title.NavigateUrl = "../" + UrlLink.GetBulletinLink(drv["BulletinID"].ToString());
                title.Target = "_blank";
                HyperLink edit = (HyperLink)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Edit");
                edit.NavigateUrl = "AddBulletin.aspx?id=" + drv["BulletinID"].ToString();
            }
        }
        #endregion

        #region 翻页
        private void pg_ChangePageClick(object sender, CommandEventArgs e)
        {
            dgBulletin.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
            BindData();
        }

        private void pg_SelectedChangePage(object sender, EventArgs e)
        {
            dgBulletin.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
            BindData();
        }
        #endregion
    }
}
