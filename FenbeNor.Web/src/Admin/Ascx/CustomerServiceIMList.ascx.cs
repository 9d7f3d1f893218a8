/*
 * Admin grid of the entries returned by CustomerServiceIM.GetAllIM(), rebound on every Load and
 * after each row command. ItemDataBound rewrites raw cell values for display: the show flag
 * becomes a state image with a tooltip, and the type and style codes become a name and an icon
 * image. It also stores each row's ID from cell 0 as the command argument ItemCommand uses to
 * load, delete or toggle the entry.
 */
namespace FenbeNor.Web.Admin.Ascx
{
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.WebBase;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class CustomerServiceIMList : CalveLiaControl
    {
        protected DataGrid IMList;

        /// <summary>
        /// Command names are compared with case, so only "del" and "Show" act; any other command
        /// just rebinds.
        /// </summary>
        private void IMList_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // The entry is loaded using the ID that ItemDataBound put into CommandArgument.
            FenbeNor.Components.Business.CustomerServiceIM cm = new FenbeNor.Components.Business.CustomerServiceIM(Convert.ToInt32(e.CommandArgument));
            switch (e.CommandName)
            {
                case "del":
                    cm.Delete();
                    break;

                case "Show":
                    // Flips the visibility flag and saves it, so each click alternates between
                    // shown and hidden.
                    cm.IsShow = !cm.IsShow;
                    cm.Update();
                    break;
            }
            this.InitData();
        }

        private void IMList_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // The first child of cell 6 is the show-state button; its bound text must parse as
                // a boolean, or Convert.ToBoolean throws.
                LinkButton button = (LinkButton) e.Item.Cells[6].Controls[0];
                // Read as a boolean before the text is replaced below, since that replacement
                // removes the value the tooltip depends on.
                if (Convert.ToBoolean(button.Text))
                {
                    button.ToolTip = "已开启";
                }
                else
                {
                    button.ToolTip = "已关闭";
                }
                button.Text = Sit.ImgState(Convert.ToBoolean(button.Text));
                // Cell 0 holds the row ID, which is reused as the argument for this button, the
                // edit link and the delete button.
                button.CommandArgument = e.Item.Cells[0].Text;
                HyperLink link = (HyperLink) e.Item.FindControl("edit");
                link.NavigateUrl = "../AdminCustomerServiceIM.aspx?op=1&id=" + e.Item.Cells[0].Text;
                LinkButton button2 = (LinkButton) e.Item.FindControl("del");
                button2.CommandArgument = e.Item.Cells[0].Text;
                button2.Attributes.Add("onclick", "return confirm('您确定要删除吗？')");
                TableCell cell = e.Item.Cells[1];
                TableCell cell2 = e.Item.Cells[5];
                // Cell 1 holds the type code and cell 5 the style code. Type codes 1, 2 and 3 each
                // get a display name and their own icon set; any unmatched code is left as raw
                // text.
                switch (cell.Text)
                {
                    case "1":
                        cell.Text = "QQ";
                        // Style codes 1 through 13 select the file {code}_online.gif; code 7 gives
                        // 7_online.gif.
                        switch (cell2.Text)
                        {
                            case "1":
                                cell2.Text = "<IMG src='./Images/qqimages/1_online.gif' border='0'>";
                                break;

                            case "2":
                                cell2.Text = "<IMG src='./Images/qqimages/2_online.gif' border='0'>";
                                break;

                            case "3":
                                cell2.Text = "<IMG src='./Images/qqimages/3_online.gif' border='0'>";
                                break;

                            case "4":
                                cell2.Text = "<IMG src='./Images/qqimages/4_online.gif' border='0'>";
                                break;

                            case "5":
                                cell2.Text = "<IMG src='./Images/qqimages/5_online.gif' border='0'>";
                                break;

                            case "6":
                                cell2.Text = "<IMG src='./Images/qqimages/6_online.gif' border='0'>";
                                break;

                            case "7":
                                cell2.Text = "<IMG src='./Images/qqimages/7_online.gif' border='0'>";
                                break;

                            case "8":
                                cell2.Text = "<IMG src='./Images/qqimages/8_online.gif' border='0'>";
                                break;

                            case "9":
                                cell2.Text = "<IMG src='./Images/qqimages/9_online.gif' border='0'>";
                                break;

                            case "10":
                                cell2.Text = "<IMG src='./Images/qqimages/10_online.gif' border='0'>";
                                break;

                            case "11":
                                cell2.Text = "<IMG src='./Images/qqimages/11_online.gif' border='0'>";
                                break;

                            case "12":
                                cell2.Text = "<IMG src='./Images/qqimages/12_online.gif' border='0'>";
                                break;

                            case "13":
                                cell2.Text = "<IMG src='./Images/qqimages/13_online.gif' border='0'>";
                                break;
                        }
                        break;

                    case "2":
                        cell.Text = "淘宝旺旺";
                        // Only style codes 1 and 2 are mapped, to online1.gif and online2.gif.
                        switch (cell2.Text)
                        {
                            case "1":
                                cell2.Text = "<IMG src='./Images/qqimages/online1.gif' border='0'>";
                                break;

                            case "2":
                                cell2.Text = "<IMG src='./Images/qqimages/online2.gif' border='0'>";
                                break;
                        }
                        break;

                    case "3":
                        cell.Text = "雅虎通";
                        // Type 3 always uses one fixed image, whatever its style code.
                        cell2.Text = "<IMG src='./Images/qqimages/yahooonline.gif' border='0'>";
                        break;
                }
            }
        }

        private void InitData()
        {
            this.dt = new FenbeNor.Components.Business.CustomerServiceIM().GetAllIM();
            // A null result is replaced by an empty table so DataBind renders an empty grid.
            if (this.dt == null)
            {
                this.dt = new DataTable();
            }
            this.IMList.DataSource = this.dt;
            this.IMList.DataBind();
        }

        /// <summary>
        /// Called from OnInit before base.OnInit, so the grid handlers and Page_Load are attached
        /// before Load fires.
        /// </summary>
        private void InitializeComponent()
        {
            this.IMList.ItemCommand += new DataGridCommandEventHandler(this.IMList_ItemCommand);
            this.IMList.ItemDataBound += new DataGridItemEventHandler(this.IMList_ItemDataBound);
            base.Load += new EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            this.InitData();
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
