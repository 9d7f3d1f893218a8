/*
 * Admin grid of help categories with in-place rename, delete and reordering. The grid is bound
 * only on the first GET. After that, each command handler changes the edit state or the stored
 * category and calls BindData to reload. ItemCreated adds the delete confirmation and the edit
 * validator, and ItemDataBound fills the name label or edit box from the row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components;

namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// 帮助类别
    /// </summary>
    public class HelpClass : CalveLiaAdminPage
    {
        protected System.Web.UI.WebControls.DataGrid li;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        private void Page_Load(object sender, System.EventArgs e)
        {
            // Postbacks rely on view state to rebuild the rows, which the command events need.
            if (!IsPostBack)
            {
                InitData();
            }
        }
        private void InitData()
        {
            this.BindData();
        }
        private void BindData()
        {

            FenbeNor.Components.Business.HelpClass hs = new FenbeNor.Components.Business.HelpClass();
            li.DataSource = hs.GetHelpClass();
            li.DataBind();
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
            this.li.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemCreated);
            this.li.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_ItemCommand);
            this.li.CancelCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_CancelCommand);
            this.li.EditCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_EditCommand);
            this.li.UpdateCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_UpdateCommand);
            this.li.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        private void li_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Called for every item type, header and footer included.
            Sit.SetRowColor(e);
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                Label classname = ((Label)e.Item.FindControl("classname"));
                classname.Text = drv["ClassName"].ToString();
            }
            if (e.Item.ItemType == ListItemType.EditItem)
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;
                TextBox tx = ((TextBox)e.Item.FindControl("classnametext"));
                tx.Text = drv["ClassName"].ToString();

            }
        }
        private void li_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                // The last cell's first control is the delete button, and the confirm returning
                // false cancels its postback.
                TableCell tblc = e.Item.Cells[e.Item.Cells.Count - 1];
                LinkButton lb = (LinkButton)tblc.Controls[0];
                lb.Attributes.Add("onclick", "return confirm('删除这个类别，类别下的所有帮助主题都将被删除，您确定要删除这个类别吗？')");
            }
            if (e.Item.ItemType == ListItemType.EditItem)
            {
                // Added in ItemCreated, so the validator also exists when the edit row is rebuilt
                // on postback; its control id resolves within the row.
                RequiredFieldValidator rv = new RequiredFieldValidator();
                rv.ControlToValidate = "classnametext";
                rv.ErrorMessage = "*";
                rv.Display = ValidatorDisplay.Static;
                e.Item.Cells[1].Controls.Add(rv);
            }
        }

        private void li_CancelCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            li.EditItemIndex = -1;
            this.BindData();
        }

        private void li_EditCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Setting EditItemIndex and rebinding renders that row with the edit template.
            li.EditItemIndex = e.Item.ItemIndex;
            this.BindData();
        }

        private void li_UpdateCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Edit mode ends before the rebind, so the saved name shows as a label again.
            li.EditItemIndex = -1;
            int hcid = (int)li.DataKeys[e.Item.ItemIndex];
            FenbeNor.Components.Business.HelpClass m = new FenbeNor.Components.Business.HelpClass(hcid);
            m.Name = ((TextBox)e.Item.FindControl("classnametext")).Text;
            m.Update();
            this.BindData();
        }

        private void li_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            // Cell 0 must hold the integer id, and rows where it is empty are skipped. ItemCommand
            // also runs for Edit, Update and Cancel; those names match no case but still rebind.
            if (e.Item.Cells[0].Text != null && e.Item.Cells[0].Text.ToString() != "")
            {
                int id = Convert.ToInt32(e.Item.Cells[0].Text);
                FenbeNor.Components.Business.HelpClass m = new FenbeNor.Components.Business.HelpClass(id);
                switch (e.CommandName)
                {
                    case "Del":
                        m.Delete();
                        break;
                    // Up and Down share SwitchHelpClass, passing the command name through.
                    case "Up":
                        m.SwitchHelpClass(e.CommandName);
                        break;
                    case "Down":
                        m.SwitchHelpClass(e.CommandName);
                        break;
                }
                this.BindData();
            }
        }


    }
}
