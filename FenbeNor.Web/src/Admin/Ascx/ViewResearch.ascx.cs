/*
 * Lists every Research record in a grid and lets the administrator toggle its visibility in place.
 * The grid is rebound on every Load. Each bound row does its own lookup by the ID in cell 0 to
 * count the research's items and to build its edit, delete and item links. ItemCreated colours
 * body rows and ItemDataBound rewrites cell contents. ItemCommand flips the IsShow flag and
 * rebinds so the new state appears.
 */
using System;
using System.Data;
using System.Drawing.Text;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;


namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    ///		调查列表
    /// </summary>
    public class ViewResearch : CalveLiaControl
    {
        protected System.Web.UI.WebControls.DataGrid ListResearch;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;


        private void Page_Load(object sender, System.EventArgs e)
        {
            // Runs on postbacks as well, so the grid is always bound from current data.
            LoadData();
        }

        private void LoadData()
        {
            Research rh = new Research();
            DataTable dt = rh.GetAllResearch();
            // A null result is replaced by an empty table so DataBind still renders the grid and
            // its footer.
            if (dt == null)
            {
                dt = new DataTable();
            }
            ListResearch.DataSource = dt;
            ListResearch.DataBind();
        }
        private void ListResearch_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {

                // Cell 0 must hold the research ID as plain text; it drives one Research lookup
                // and one item count per row.
                int researchID = Convert.ToInt32(e.Item.Cells[0].Text);
                Research r = new Research(researchID);
                int itemCount = r.GetResearchItemCount();

                //替换IsShow值
                LinkButton lb_isShow = (LinkButton)e.Item.Cells[3].Controls[0];
                // The cell text is the bound boolean as a string: "True" and "False" parse, and
                // any other text makes Convert.ToBoolean throw. Only the shown state also gets a
                // tooltip.
                if (Convert.ToBoolean(lb_isShow.Text))
                {
                    lb_isShow.Text = Sit.ImgState(true);
                    lb_isShow.ToolTip="状态：默认显示";
                }
                else
                {
                    lb_isShow.Text = Sit.ImgState(false);
                }

                //调查项数
                e.Item.Cells[4].Text = itemCount.ToString();

                //编辑
                HyperLink edit = (HyperLink)e.Item.Cells[5].FindControl("edit");
                if (edit != null)
                {
                    // dt=0 marks the edit link and dt=1 the delete link; both point at
                    // Research.aspx with op=1 and this row's ID.
                    edit.NavigateUrl = "../Research.aspx?op=1&dt=0&id=" + researchID.ToString();
                }

                //删除
                edit = (HyperLink)e.Item.Cells[5].FindControl("delete");
                if (edit != null)
                {
                    edit.NavigateUrl = "../Research.aspx?op=1&dt=1&id=" + researchID.ToString();
                    // The confirm returns false on cancel, which stops the browser from following
                    // the link.
                    edit.Attributes["onclick"] = "return confirm('您确定要删除吗？')";
                }

                //调查
                edit = (HyperLink)e.Item.Cells[5].FindControl("ResearchItems");
                if (itemCount == 0)
                {
                    edit.Enabled = false;
                }
                if (edit != null)
                {
                    edit.NavigateUrl = "../ResearchItem.aspx?ResearchID=" + researchID.ToString();
                }
            }
            // The footer is passed to SetNoDataStyle with a message that links to the add page.
            if (e.Item.ItemType == ListItemType.Footer)
            {
                SetNoDataStyle(e, ListResearch, "没有调查项，请先（<a href=\"Research.aspx?op=1\">添加</a>）！");
            }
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
            this.ListResearch.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListResearch_ItemCreated);
            this.ListResearch.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListResearch_ItemCommand);
            this.ListResearch.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListResearch_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void ListResearch_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Every item type except header and footer is coloured, including pager and separator
            // rows.
            if (!(e.Item.ItemType == ListItemType.Header || e.Item.ItemType == ListItemType.Footer))
            {
                Sit.SetRowColor(e);
            }
        }

        private void ListResearch_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
        {
            int rh_id = Convert.ToInt32(e.Item.Cells[0].Text);
            Research rh = new Research(rh_id);
            // Only the IsShow command changes data; any other command name falls through to the
            // rebind.
            switch (e.CommandName)
            {
                case "IsShow":
                    // Reads the stored flag, inverts it, and writes only that field back through
                    // UpdateForIsShow.
                    rh.IsShow = !rh.IsShow;
                    rh.UpdateForIsShow();
                    break;
            }
            LoadData();
        }


    }
}
