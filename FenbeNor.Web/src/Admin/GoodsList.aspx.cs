/*
 * Admin grid listing one page of a goods class, with a checkbox on each row. Page_Load reads
 * classID, and InitData loads the page through GoodsSort, hides goods already in the promotion
 * given by spid, and binds the grid. During binding, ItemCreated swaps the pager for a Pagination
 * control built from pds. InitCheckBox appends each checkbox's client id to sb, which InitData
 * emits as the cbs script array only after DataBind has filled it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.WebControlLibrary;
using System.Text;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// 获取商品列表
	/// </summary>
	public class GoodsList : CalveLiaAdminPage
	{
		#region 属性
		protected System.Web.UI.WebControls.DataGrid ListGoods;
		private int classID=0;
		/// <summary>
		/// Script text built up during binding, one cbs entry per checkbox; index numbers the
		/// entries.
		/// </summary>
		private StringBuilder sb = new StringBuilder();
		private int index = 0;
        private Components.Utility.PageDataSource pds;
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
			this.classID = (int)Sit.GetID(Request.QueryString["classID"]);
			InitData();
		}

		private int CurrentPage
		{
			get
			{
				return Sit.GetPageIndex();
			}
		}
		private int PageSize
		{
			get
			{
				return ListGoods.PageSize;
			}
		}

		private void InitData()
		{
			GoodsSort gs = new GoodsSort();
			pds = gs.GetChildGoods(this.classID, this.PageSize, this.CurrentPage );
			// An empty table stands in for a null result so that DefaultView and Rows below can be
			// used.
			if(pds.DataSource == null)
			{
				pds.DataSource = new System.Data.DataTable();
			}
			int spid = (int)Sit.GetID(Request.QueryString["spid"]);
			if( spid != 0 )
			{
				Components.Business.SalesPromotionResult spr = new Components.Business.SalesPromotionResult();
				string commaSeGoodsIDs = spr.GetSPGoodsIds(spid);
				// With ids "3,8" the filter becomes "GoodsID not in (3,8)" and hides those rows.
				// It acts on the view only, not on pds.RecordCount.
				if(commaSeGoodsIDs!="" && pds.DataSource.Rows.Count>0)
				{
					pds.DataSource.DefaultView.RowFilter = "GoodsID not in (" + commaSeGoodsIDs + ")";
				}
			}

			ListGoods.DataSource = pds.DataSource.DefaultView;
			ListGoods.DataBind();
			this.Page.RegisterStartupScript("cbs","<script> var cbs = new Array();"+this.sb.ToString()+"</script>");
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
			this.ListGoods.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListGoods_ItemCreated);
			this.ListGoods.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListGoods_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void ListGoods_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if( e.Item.ItemType == ListItemType.Header || e.Item.ItemType == ListItemType.Item  || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				e.Item.Cells[2].Attributes.Add("Style","padding-left:15px");
			}
			if(e.Item.ItemType == ListItemType.Pager)
			{
				Pagination pa = new Pagination();
				// Page links carry classID, spid and the page size, with $Page$ in place of the
				// page number.
				pa.PagingTemplate="GoodsList.aspx?classID=" + classID + "&spid=" + Sit.GetID(Request.QueryString["spid"]) + "&Page=$Page$&ps=" + PageSize.ToString();
				pa.ButtonType = WebControlLibrary.ButtonType.HyperLink;
                // pds is still null when the grid rebuilds its items from view state on postback,
                // before Page_Load has run InitData.
                if (this.pds != null)
				{
					pa.TotalRecord = this.pds.RecordCount;
				}
				pa.CurrentPageIndex = this.CurrentPage;
				pa.PageSize = this.PageSize;
				pa.EnableViewState = false;
				
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pa);
			}
			// Registered under one key, so once the first item has registered it, the calls for
			// later items add nothing.
			this.RegisterStartupScript("Checkall",Sit.CheckAll());
		}

		private void ListGoods_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Header)
			{
				e.Item.Cells[0].Text = "<input id='headerCB' type=checkbox onclick='headerCheckBoxCommand(this)'/>" + e.Item.Cells[0].Text;
			}
			if( e.Item.ItemType == ListItemType.Item  || e.Item.ItemType == ListItemType.AlternatingItem )
			{
				DataRowView drv = (DataRowView)e.Item.DataItem;
				InitCheckBox(e);
				Sit.SetRowColor(e);
			
				HyperLink hp = (HyperLink)e.Item.Cells[1].Controls[0];
				hp.NavigateUrl = "../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString());
			    hp.ToolTip = hp.Text;
			    hp.Text = Sit.Left(hp.Text,24);
				
				// The grid renders an empty cell as "&nbsp;". Otherwise only the text before the
				// first '|' is passed to showLayers as the picture, and the layer id is "c" plus
				// cell 7's text.
				if(e.Item.Cells[3].Text.ToString()!="&nbsp;")
				{
					string layer_product_id = "c" + e.Item.Cells[7].Text.ToString();
					e.Item.Cells[3].Text = "<img src='images/pic.gif' border='0' onMouseOver=\"showLayers('" + layer_product_id + "','','show','" + e.Item.Cells[3].Text.ToString().Split('|')[0] + "')\" onMouseOut=\"showLayers('" + layer_product_id + "','','hide')\"/>" + "<div id='"+layer_product_id+"' style='position:absolute;visibility: hidden'></div>";
				}
				else
				{
					e.Item.Cells[3].Text = "<img src='images/nopic.gif' border='0' />";
				}
			}
		}
		/// <summary>
		/// The third checkbox bound adds cbs['cbs2'] = its client id, and its value is cell 7's
		/// text.
		/// </summary>
		private void InitCheckBox(System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			System.Web.UI.HtmlControls.HtmlInputCheckBox cb = (System.Web.UI.HtmlControls.HtmlInputCheckBox)e.Item.FindControl("cb");
			cb.Attributes["onclick"] = "clickCB(this)";
			cb.Attributes["value"] = e.Item.Cells[7].Text;
			sb.Append("cbs['cbs" + index + "'] = '" + cb.ClientID + "';");
			index++;
		}
	}
}
