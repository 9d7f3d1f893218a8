/*
 * Lists article categories in a DataGrid for admins, after a permission check that runs on every
 * request. On the first request the grid is bound from ArticleClass.GetArticleClassForCompositor,
 * with ClassID as the row key. Item events then shade each data row, add a tree icon to the name,
 * set the edit link and attach a delete confirmation. A row command loads the category by its key,
 * then toggles its visibility, deletes it or moves it up or down, and rebinds the grid so the
 * change shows.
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
using FenbeNor.Components.WebBase;
using FenbeNor.Components;
namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// 类型描述: 文章类型列表管理页面
    /// </summary>
    public class AdminArticleClass : CalveLiaAdminPage
    {
        protected DataGrid ListArticleClass;
        #region private member
        ArticleClass arc;
        LinkButton lb;
        HyperLink hl;
        #endregion

        /// <summary>
        /// 类型描述: 页面加载方法
        /// </summary>
        private void Page_Load(object sender, EventArgs e)
        {
            // The check comes before any loading, so postback commands are guarded too.
            CheckAuth(AuthorityName.AdminArticleClass);

            // On a postback the grid is not rebound here, so ItemCommand can still read the
            // DataKeys from the previous binding.
            if (!IsPostBack)
                LoadData();
        }

        /// <summary>
        /// 类型描述: 加载数据
        /// </summary>
        private void LoadData()
        {
            arc = new ArticleClass();
            this.ListArticleClass.DataSource = arc.GetArticleClassForCompositor();
            // This is set before DataBind so that DataKeys holds each row's ClassID for
            // ItemCommand.
            this.ListArticleClass.DataKeyField = "ClassID";
            this.ListArticleClass.DataBind();
        }

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            // InitializeComponent runs before base.OnInit, so the grid and Load handlers are
            // attached before those events can fire.
            base.OnInit(e);
        }
        
        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ListArticleClass.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListArticleClass_ItemCreated);
            this.ListArticleClass.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListArticleClass_ItemCommand);
            this.ListArticleClass.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListArticleClass_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 类型描述: ListArticleClass项生成事件方法
        /// </summary>
        private void ListArticleClass_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Header, footer and pager rows are skipped, and only data rows get shading and
            // padding.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                FenbeNor.Components.Sit.SetRowColor(e);
                e.Item.Cells[0].Attributes.Add("style", "padding-left:10px");           
            }
        }

        /// <summary>
        /// 类型描述: ListArticleClass项绑定事件方法
        /// </summary>
        private void ListArticleClass_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;

                // This assumes the first control in the third column is a LinkButton; its text
                // becomes the ImgState output for the row's isShow flag.
                lb = (LinkButton)e.Item.Cells[2].Controls[0];
                lb.Text = FenbeNor.Components.Sit.ImgState(Convert.ToBoolean(drv["isShow"]));

                // A row with children gets the plus icon. A row without children gets the nofollow
                // icon, indented by two full-width spaces if it has a parent. For example, child 0
                // and ParentID 3 gives an indented child row.
                if (Convert.ToInt32(drv["child"]) != 0)
                {
                    e.Item.Cells[0].Text = "<img src='images/plus.gif' border='0' />" + e.Item.Cells[0].Text;
                }
                else
                {
                    if (Convert.ToInt32(drv["ParentID"]) != 0)
                    {
                        e.Item.Cells[0].Text = "　　" + "<img src='images/nofollow.gif' border='0' />" + e.Item.Cells[0].Text;
                    }
                    else
                    {
                        e.Item.Cells[0].Text = "<img src='images/nofollow.gif' border='0' />" + e.Item.Cells[0].Text;
                    }
                }

                // The Edit and Del controls are looked up in the last cell.
                hl = (HyperLink)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Edit");
                hl.NavigateUrl = "AddArticleClass.aspx?id=" + drv["ClassID"];

                lb = (LinkButton)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Del");
                // If the user cancels the confirm, it returns false and the postback does not
                // happen.
                lb.Attributes.Add("onclick", "return confirm('您确定要删除此类别？');");
            }
        }

        /// <summary>
        /// 类型描述: ListArticleClass项命令事件方法
        /// </summary>
        private void ListArticleClass_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Only data rows reach this point, so ItemIndex is a valid index into DataKeys.
            if (e.Item.ItemType != ListItemType.Pager && e.Item.ItemType != ListItemType.Header && e.Item.ItemType != ListItemType.Footer)
            {
                arc = new ArticleClass(Convert.ToInt32(this.ListArticleClass.DataKeys[e.Item.ItemIndex]));
                #region 自定义代码
                switch (e.CommandName)
                {
                    case "IsShow"://显示/隐藏
                        arc.IsShow = !arc.IsShow;
                        arc.Update();
                        break;
                    case "Del":
                        arc.Delete();
                        break;
                    case "Up"://上移/下移
                    case "Down":
                        // The command name itself, "Up" or "Down", is passed to Compositor as the
                        // direction.
                        arc.OrderState = e.CommandName;
                        arc.Compositor();
                        break;
                }
                #endregion
                //加载数据
                LoadData();
            }
        }
    }
}
