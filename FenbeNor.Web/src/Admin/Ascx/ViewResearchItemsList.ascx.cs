/*
 * Shows the items of one Research in a grid, with a dropdown to switch to another research.
 * Page_Load resolves the ResearchID query value, fills the dropdown and selects the matching
 * entry, then binds the items. When no ID is given, the first dropdown entry is used.
 * ItemDataBound adds edit and delete links and sizes a vote bar for each item. ItemCommand deletes
 * or reorders an item by its data key and then rebinds.
 */
using System;
using System.Data;
using System.Drawing;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    ///		调查项列表
    /// </summary>
    public class ViewResearchItemsList : CalveLiaControl
    {
        protected System.Web.UI.WebControls.DataGrid li;
        protected System.Web.UI.WebControls.DropDownList ddl;
        protected System.Web.UI.HtmlControls.HtmlTable tbl;

        /// <summary>
        /// Pixels of bar per vote; at 1.0 a bar is one pixel per vote on top of a 3-pixel base.
        /// </summary>
        private float percent = 1.0F; //调查项投票总数的百分比值
        int researchID = 0;
        /// <summary>
        /// Used only to fill the dropdown; GetResearchItemList replaces it with a new Research.
        /// </summary>
        Research rs = Research.Current;
        private DataTable source;


        private void Page_Load(object sender, System.EventArgs e)
        {
            researchID = (int)Sit.GetID(Request.QueryString["ResearchID"]);

            InitResearchList();
            // SelectedItem is null only when the dropdown has no entries, that is, when no
            // research exists, so the client is sent to the add-research page after an alert.
            if (ddl.SelectedItem == null)
            {
                Page.RegisterStartupScript("df", "<script>alert(msg[0]);location='Research.aspx?op=1'</script>");
            }
            InitResearchItemList();
        }

        private void InitResearchItemList()
        {
            dt = GetResearchItemList();
            if (dt == null)
            {
                dt = new DataTable();
            }
            li.DataSource = dt;
            // The "ID" key field is what li_ItemCommand reads through DataKeys to find the clicked
            // item.
            li.DataKeyField = "ID";
            li.DataBind();
        }

        private void InitResearchList()
        {
            ddl.DataSource = rs.GetAllResearch();
            ddl.DataTextField = "Name";
            ddl.DataValueField = "ID";
            ddl.DataBind();
            // The dropdown navigates on the client: changing it reloads the page with the chosen
            // ID instead of posting back.
            ddl.Attributes["onchange"] = "location = 'ResearchItem.aspx?researchID=' + this.value;";

            // With an ID of 0 nothing is selected explicitly, so the list keeps its default first
            // entry, which GetResearchItemList also falls back to.
            if (researchID != 0)
            {
                string rid = researchID.ToString();
                for (int i = 0; i < ddl.Items.Count; i++)
                {
                    if (ddl.Items[i].Value == rid)
                    {
                        ddl.Items[i].Selected = true;
                        break;
                    }
                }
            }
        }

        private DataTable GetResearchItemList()
        {
            // Matches the dropdown's default selection: with no ID in the URL, the first
            // research's items are shown and its ID goes into the add and edit links.
            if(researchID == 0 && ddl.Items.Count > 0)
            {
                researchID = Convert.ToInt32(ddl.Items[0].Value);
            }
            rs = new Research();
            source = rs.GetItemsDataTable(researchID);

            return source;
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
            this.li.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_ItemCommand);
            this.li.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void li_ItemCommand(object _source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                // The item is found by the DataKeys entry for the clicked row, not by cell text.
                ResearchItem ri = new ResearchItem(Convert.ToInt32(li.DataKeys[e.Item.ItemIndex]));
                switch (e.CommandName)
                {
                    case "Del":
                        ri.Delete();
                        break;
                    case "Up":
                        // Up and Down pass the command name itself as the direction.
                        ri.SwitchResearchItem(ri, e.CommandName);
                        break;
                    case "Down":
                        ri.SwitchResearchItem(ri, e.CommandName);
                        break;
                }
                InitResearchItemList();
            }
            // The footer message spans four columns, and every cell after the first is hidden so
            // the message fills the row.
            if (e.Item.ItemType == ListItemType.Footer) //没有任何值时
            {
                e.Item.Cells[0].CssClass = "List_Footer_NoData";
                e.Item.Cells[0].ColumnSpan = 4;
                e.Item.Cells[0].Text = "该调查没有调查项，请先（<a href=\"ResearchItem.aspx?op=1&cid=" + researchID + "\">添加</a>）！";
                for (int j = 1; j < e.Item.Cells.Count; j++)
                {
                    e.Item.Cells[j].Visible = false;
                }
            }
        }

        private void li_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Sit.SetRowColor(e); //设置颜色
                DataRowView drv = (DataRowView)e.Item.DataItem;
                int rsid = Convert.ToInt32(drv["ID"]);


                HyperLink edit = (HyperLink)e.Item.FindControl("edit");
                if (edit != null)
                {
                    // Links carry both the research (cid) and the item (ResearchItemID); dt=0 is
                    // used for edit and dt=1 for delete.
                    edit.NavigateUrl = "../ResearchItem.aspx?op=1&dt=0&cid=" + researchID.ToString() + "&ResearchItemID=" + rsid.ToString();
                }

                edit = (HyperLink)e.Item.FindControl("delete");
                if (edit != null)
                {
                    edit.NavigateUrl = "../ResearchItem.aspx?op=1&dt=1&cid=" + researchID.ToString() + "&ResearchItemID=" + rsid.ToString();
                    edit.Attributes["onclick"] = "return confirm('您确定要删除吗？')";
                }



                //计算应该显示的宽度
                float rsval = Convert.ToInt32(drv["ChooseCount"].ToString());
                //投票数
                float maxval = rsval;

                //bar
                System.Web.UI.WebControls.Image img = (System.Web.UI.WebControls.Image)e.Item.FindControl("img");
                if (img != null)
                {
                    // Width is votes times percent plus 3 pixels: 40 votes at 1.0 gives 43, and 0
                    // votes still gives a 3-pixel stub.
                    img.Width = Convert.ToInt32(maxval * percent) + 3;
                }

                LiteralControl li = new LiteralControl();
                // Appends the raw vote count after the bar, for example "(40)".
                li.Text = "(" + rsval.ToString() + ")";
                e.Item.Cells[2].Controls.Add(li);


            }
            if (e.Item.ItemType == ListItemType.Footer) //没有任务值时
            {
                SetNoDataStyle(e, li, "没有调查项，请先（<a href=\"ResearchItem.aspx?op=1&cid=" + researchID + "\">添加</a>）！");
            }
        }

    }
}
