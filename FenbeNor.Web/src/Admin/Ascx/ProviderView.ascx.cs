/*
 * Lists goods providers in a DataGrid with edit and delete links, an encryption-status icon per
 * row and a custom pager. Page_Load binds the grid through the lazily cached DataSource.
 * ItemCreated colors rows and replaces the pager cell with a Pagination control; that control's
 * events, like the grid's own PageIndexChanged, set CurrentPageIndex and rebind. ItemDataBound
 * fills each row from a GoodsProvider built on its DataRow, and turns the footer into a no-data
 * notice when no rows were bound.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GoodsProviderView 的摘要说明。
	/// </summary>
	public class GoodsProviderView : CalveLiaControl
	{
		protected global::System.Web.UI.WebControls.DataGrid providerList;

		private Components.Business.GoodsProvider gp;

		/// <summary>
		/// Cached per control instance. InitData can run twice in one postback (on load, then from
		/// a paging event), and the second bind reuses the same table.
		/// </summary>
		private DataTable dataSource;

		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
		}

		private void InitData()
		{
				providerList.DataSource = DataSource;
				providerList.DataBind();
		}
		private DataTable DataSource
		{
			get
			{
				if (dataSource == null)
				{
					gp = new Components.Business.GoodsProvider();
					dataSource = gp.GetGoodsProviders();
					if (dataSource == null)
					{
						dataSource = new DataTable();
					}
				}
				return dataSource;
			}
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.providerList.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.providerList_ItemCreated);
			this.providerList.ItemDataBound += new DataGridItemEventHandler(providerList_ItemDataBound);
			this.providerList.PageIndexChanged += new DataGridPageChangedEventHandler(providerList_PageIndexChanged);


		}

		private void providerList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Edit and delete both point at GoodsProvider.aspx with op=1 and this row's ID.
				// Delete also adds ty=1 and asks for confirmation with the client-side msg[0]
				// text.
				Components.Business.GoodsProvider gp = new Components.Business.GoodsProvider(((DataRowView)e.Item.DataItem).Row);
				HyperLink ctl = (HyperLink)e.Item.FindControl("edit");
				if (ctl != null)
				{
					ctl.NavigateUrl = "../GoodsProvider.aspx?op=1&id=" + gp.ID.ToString();
				}
				e.Item.Cells[0].Text = gp.RealName;
				// Each of cells 1 to 5 shows a dash when its bound column rendered &nbsp; for an
				// empty value, and otherwise shows the GoodsProvider property for that column.
				if (e.Item.Cells[1].Text == "&nbsp;")
				{
					e.Item.Cells[1].Text = " - ";
				}
				else
				{
					e.Item.Cells[1].Text = gp.Tel;
				}

				if (e.Item.Cells[2].Text == "&nbsp;")
				{
					e.Item.Cells[2].Text = " - ";
				}
				else
				{
					e.Item.Cells[2].Text = gp.QQ;
				}

				if (e.Item.Cells[3].Text == "&nbsp;")
				{
					e.Item.Cells[3].Text = " - ";
				}
				else
				{
					e.Item.Cells[3].Text = gp.MSN;
				}

				if (e.Item.Cells[4].Text == "&nbsp;")
				{
					e.Item.Cells[4].Text = " - ";
				}
				else
				{
					e.Item.Cells[4].Text = gp.EMail;
				}

				if (e.Item.Cells[5].Text == "&nbsp;")
				{
					e.Item.Cells[5].Text = " - ";
				}
				else
				{
					e.Item.Cells[5].Text = gp.HomePage;
				}


				LinkButton isEncrypt = (LinkButton)e.Item.FindControl("isEncrypt");
				if (isEncrypt != null)
				{
					// Any nonzero IsEncrypt counts as encrypted. The tooltips read "this
					// information is encrypted" and "this information is not encrypted in the
					// database".
					if (gp.IsEncrypt != 0)
					{
						isEncrypt.Text = "<img src='images/encrypted.gif' />";
						isEncrypt.ToolTip = "此信息已经加密！";
					}
					else
					{
						isEncrypt.Text = "<img src='images/unencrypted.gif' />";
						isEncrypt.ToolTip = "此信息在数据库中没有加密！";
					}
				}
				// 删除
				ctl = (HyperLink)e.Item.FindControl("del");
				if (ctl != null)
				{
					ctl.Attributes["onclick"] = "return confirm(msg[0]);";
					ctl.NavigateUrl = "../GoodsProvider.aspx?op=1&ty=1&id=" + gp.ID.ToString();
				}
			}

			// Items.Count is still zero at the footer only when no data row was bound, so the
			// footer becomes a full-width message with a link to add a provider. Every other item
			// sets ShowFooter to false, which keeps the footer hidden when rows exist.
			if (e.Item.ItemType == ListItemType.Footer && providerList.Items.Count == 0)
			{
				e.Item.Cells[0].CssClass = "List_Footer_NoData";
				e.Item.Cells[0].ColumnSpan = providerList.Columns.Count;
				e.Item.Cells[0].Text = "没有供货商信息，请先（<a href=\"GoodsProvider.aspx?op=1\">添加</a>）！";
				// Cell 0 now spans every grid column, so the remaining cells are hidden to keep
				// the row one column wide.
				for (int i = 1; i < e.Item.Cells.Count; ++i)
				{
					e.Item.Cells[i].Visible = false;
				}
				providerList.ShowFooter = true;
			}
			else
			{
				providerList.ShowFooter = false;
			}
		}

		private void providerList_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item
				|| e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Sit.SetRowColor(e);
			}

			// The pager row's first cell is emptied and replaced by a Pagination control sized
			// from the full DefaultView count; reading that count also loads DataSource if needed.
			// The grid's zero-based CurrentPageIndex is passed on plus one, so page index 0 shows
			// as 1.
			if (e.Item.ItemType == ListItemType.Pager)
			{
				// A new Pagination control and its two handlers are created each time the pager
				// row is built, including on postbacks that rebuild the grid.
				WebControlLibrary.Pagination pg = new WebControlLibrary.Pagination();
				pg.TotalRecord = DataSource.DefaultView.Count;
				pg.CurrentPageIndex = providerList.CurrentPageIndex + 1;
				pg.PageSize = providerList.PageSize;
				//设置单击页码事件
				pg.ChangePageClick += new CommandEventHandler(pg_ChangePageClick);
				//设置下拉页码框事件
				pg.SelectedChangePage += new EventHandler(pg_SelectedChangePage);
				pg.EnableViewState = true;


				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg);


			}
		}
		//向前后转
		private void pg_ChangePageClick(object sender, CommandEventArgs e)
		{
			// The command argument is used as the grid's page index unchanged, and the grid is
			// rebound so the chosen page appears in this response.
			providerList.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
			InitData();
		}
		//下拉转
		private void pg_SelectedChangePage(object sender, EventArgs e)
		{
			// sender is the pager's DropDownList, and its selected value is taken as the new page
			// index.
			providerList.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
			InitData();
		}
		private void providerList_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
		{
			providerList.CurrentPageIndex = e.NewPageIndex;
			InitData();
		}
		#endregion
	}
}
