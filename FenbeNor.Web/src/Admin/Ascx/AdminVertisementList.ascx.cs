/*
 * Admin list control that shows all advertisements in a DataGrid and toggles whether each one is
 * shown. InitData loads and binds the table on every request, and again after a command so the
 * grid reflects the change. AList_ItemDataBound turns each data row into an Advertisement and
 * rewrites the cells: type and position names, colored start and end dates, an icon toggle link,
 * and edit and delete links. The toggle posts back to AList_ItemCommand, which calls SwitchIsShow
 * through the ad field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    public class AdminVertisementList : CalveLiaControl
    {
        protected DataGrid AList;
        /// <summary>
        /// Reassigned for each bound row, so after binding it holds the last row's advertisement.
        /// The command handler only calls SwitchIsShow on it, passing an explicit id.
        /// </summary>
        private Advertisement ad;

        private void Page_Load(object sender, EventArgs e)
        {
            InitData();
        }

        private void InitData()
        {
            ad = new Advertisement();
            AList.DataSource = ad.GetAdvertisementsForTable();
            AList.DataBind();
        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            this.InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
            AList.ItemCommand += new DataGridCommandEventHandler(AList_ItemCommand);
            AList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(AList_ItemDataBound);

        }

        private void AList_ItemCommand(object source, DataGridCommandEventArgs e)
        {

            // Command names are compared in lower case, so "IsShow" and "isshow" both reach the
            // toggle. The argument is the ad id set in AList_ItemDataBound.
            switch (e.CommandName.ToLower())
            {
                case "isshow":
                    ad.SwitchIsShow(Convert.ToInt32(e.CommandArgument));
                    break;
            }
            InitData();
        }

        private void AList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            // Header, footer and pager items carry no data row, so only item and alternating-item
            // rows are formatted.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView dr = (DataRowView)e.Item.DataItem;

                ad = new Advertisement(dr.Row);
                // Rows with ADMode 4 show the ad's own name and a dash for position. Other modes
                // look up display text in ShowType and Positioin by index, so their mode and
                // position must be valid indexes into those collections.
                if (ad.ADMode == 4)
                {
                    e.Item.Cells[0].Text = ad.Name;
                    e.Item.Cells[1].Text = " - ";
                }
                else
                {
                    e.Item.Cells[0].Text = Advertisement.ShowType[ad.ADMode];
                    e.Item.Cells[1].Text = Advertisement.Positioin[ad.ShowPositioin];
                }
                e.Item.Cells[2].Text = ad.StartTime.ToShortDateString();
                e.Item.Cells[2].ToolTip = ad.StartTime.ToString();
                // A start date still in the future, or an end date already past, is drawn in red.
                // The cell shows the short date and the tooltip the full time.
                if (ad.StartTime > DateTime.Now)
                {
                    e.Item.Cells[2].ForeColor = Color.Red;
                }
                e.Item.Cells[3].Text = ad.EndTime.ToShortDateString();
                e.Item.Cells[3].ToolTip = ad.EndTime.ToString();
                if (ad.EndTime < DateTime.Now)
                {
                    e.Item.Cells[3].ForeColor = Color.Red;
                }
                // The toggle button is taken as the first control of the fifth cell. Its argument
                // is the ad id, and its text is a yes or no icon depending on IsShow.
                LinkButton lb = (LinkButton)e.Item.Cells[4].Controls[0];
                if (lb != null)
                {
                    lb.CommandArgument = ad.ID.ToString();
                    lb.Text = (ad.IsShow) ? "<img title='显示' src='Images/icon_yes.gif' />" : "<img title='不显示' src='Images/icon_no.gif' />";
                }
                HyperLink hl = (HyperLink)e.Item.FindControl("edit");
                if (hl != null)
                {
                    // Both links go to the edit page one folder up. Deletion is marked by ty=del
                    // and guarded by a browser confirm.
                    hl.NavigateUrl = "../AdminVertisementEdit.aspx?id=" + ad.ID.ToString();
                }
                hl = (HyperLink)e.Item.FindControl("del");
                if (hl != null)
                {
                    hl.NavigateUrl = "../AdminVertisementEdit.aspx?ty=del&id=" + ad.ID.ToString();
                    hl.Attributes["onclick"] = "return confirm('您确定要删除此广告吗？');";
                }
            }

        }
    }
}
