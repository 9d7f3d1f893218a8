/*
 * Admin grid of sales promotions with per-row delete and enable commands. Page_Load binds the grid
 * from SalesPromotion.GetSalesPromotions on every request. SPList_ItemDataBound rewrites each row
 * using fixed cell positions: cell 0 holds the id, cell 1 the name, cell 2 the type code and cell
 * 5 the enabled flag. It also sets the promotion id as the command argument. SPList_ItemCommand
 * rebuilds the promotion from that id, applies the command, and binds the grid again so it shows
 * the new state.
 */
namespace FenbeNor.Web.Admin.Ascx
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.WebControls.WebParts;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;

	/// <summary>
	///	SalesPromotionList 的摘要说明。
	/// </summary>
	public class SalesPromotionList : CalveLiaControl
	{
		protected System.Web.UI.WebControls.DataGrid SPList;

		private void Page_Load(object sender, System.EventArgs e)
		{
			LoadData();
		}

		/// <summary>
		/// 加载数据
		/// </summary>
		private void LoadData()
		{
			SalesPromotion sp=new SalesPromotion();
			DataTable dt=sp.GetSalesPromotions();
			// A null result becomes an empty table, so the grid binds with no rows.
			if(dt==null) dt=new DataTable();
			SPList.DataSource=dt;
			SPList.DataBind();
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
			this.SPList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.SPList_ItemCommand);
			this.SPList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SPList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void SPList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// Header, footer and other item types are skipped, because only data rows carry a
			// DataRowView.
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				DataRowView drv=(DataRowView )e.Item.DataItem;
				
				if(Convert.ToBoolean(drv["IsAllGoods"]))
				{
					e.Item.Cells[1].Text+=" (<font color = red>应用于整站</font>)";
				}
				// The link text is read as the bound boolean here and at the ToolTip step. It is
				// replaced with the Sit.ImgState output only after both reads.
				LinkButton en=(LinkButton )e.Item.Cells[5].Controls[0];
				if(Convert.ToBoolean(en.Text)==true)
				{
					en.ToolTip="已开启";
				}else
				{
					en.ToolTip="已关闭";
				}
				en.Text=Sit.ImgState(Convert.ToBoolean(en.Text));
				// The row id from cell 0 becomes the command argument that SPList_ItemCommand
				// parses with Convert.ToInt32.
				en.CommandArgument=e.Item.Cells[0].Text;

				TableCell tc=e.Item.Cells[2];
				// Type codes 1, 2 and 3 are gift goods, gift vouchers and discounts. Any other
				// code keeps its raw text and leaves the "add" link untouched.
				switch(tc.Text)
				{
					case "1":
						tc.Text="赠送商品";
						HyperLink ad=(HyperLink )e.Item.FindControl("add");
						ad.Text="添加赠送礼品";
						ad.NavigateUrl="../AdminSalesPromotionResult.aspx?op=1&spid="+e.Item.Cells[0].Text;
						break;
					case "2":
						tc.Text="赠送礼券";
						ad=(HyperLink )e.Item.FindControl("add");
						ad.Text="添加赠送礼券";
						ad.NavigateUrl="../AdminSalesPromotionResult.aspx?op=2&spid="+e.Item.Cells[0].Text;
						break;
					case "3":
						tc.Text="打折优惠";
						ad=(HyperLink )e.Item.FindControl("add");
						ad.Text="设置打折规则";
						ad.NavigateUrl="../AdminSalesPromotionResult.aspx?op=3&spid="+e.Item.Cells[0].Text;
						break;
				}
				HyperLink ed=(HyperLink )e.Item.FindControl("edit");
				ed.NavigateUrl="../AdminSalesPromotion.aspx?op=1&spid="+e.Item.Cells[0].Text;
				LinkButton del=(LinkButton )e.Item.FindControl("del");
				del.CommandArgument=e.Item.Cells[0].Text;
				del.Attributes.Add("onclick","return confirm('您确定要删除此优惠策略吗？')");
			}

		}

		private void SPList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			SalesPromotion sp=new SalesPromotion(Convert.ToInt32(e.CommandArgument));
			switch(e.CommandName)
			{
				// For a type 1 promotion, the goods it gives away lose their present flag before
				// the promotion is deleted; other types skip the lookup.
				case "del":
					//同时取消其赠品的赠品属性
					string presents = sp.SPType==1 ? new SalesPromotionResult().GetSPGoodsIds(sp.ID) : "";
					if(presents!="")
						new Goods().SetGoodsIsPresent(presents,false);
					sp.Delete();
					break;
				// The case label must match the command name the markup gives the enable link,
				// character for character.
				case "Enanled":
					sp.Enabled=!sp.Enabled;
					int s=0;
					// Only turning on a whole-site promotion triggers the check. A nonzero id from
					// GetEnabledSPId means another one is active, so Update is skipped and the
					// toggle is not saved.
					if(sp.Enabled && sp.IsAllGoods)
					{
						s=sp.GetEnabledSPId();
					}
					if(s==0)
					{
                        sp.Update();
					}
					else
						MessageBox.Show(this.Page,"同时只能有一个用于整站的优惠策略启用，如果要设置此优惠策略为启用，请关闭其他用于整站的优惠策略！");
					break;
			}
			// Rebinding after the command makes the grid show the deletion or the new enabled
			// state.
			LoadData();
		}

	}
}
