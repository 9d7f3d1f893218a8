/*
 * Shows the recently viewed goods as links whose text is cut to a set length. SubTextCount and
 * TitleLength read and write the same field.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;
using FenbeNor.Components;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin {
	/// <summary>
	///	'RecentView 的摘要说明。
	/// </summary>
	public class RecentView : FenbeNor.Components.WebBase.CalveLiaControl, ILinkStyle {
		#region 属性
		private int rowsCount=0;
		private int subTextCount = 0;

		protected System.Web.UI.WebControls.Repeater RecentViewGoods;

		/// <summary>
		/// SubTextCount and TitleLength share subTextCount, so setting either one changes both.
		/// </summary>
		public int SubTextCount {
			get {
				return subTextCount;
			}
			set {
				subTextCount	= value;
			}
		}

		public int TitleLength {
			get {
				return subTextCount;
			}
			set {
				subTextCount	= value;
			}
		}

		public int RowsCount {
			set {
				this.rowsCount = value;
			}
		}
		
		#endregion
		private void Page_Load(object sender, System.EventArgs e) {
			InitData();

		}

		private void InitData() {
			// Zero means unset, so both the text length and the row count default to 10.
			if (subTextCount == 0) {
				subTextCount	= 10;
			}
			if (rowsCount == 0) {
				rowsCount		= 10;
			}
			// The list returned by User.GetRecentViewGoodsCookie for rowsCount becomes the
			// repeater's data source.
			BinderRepeater(RecentViewGoods,(object)User.GetRecentViewGoodsCookie(rowsCount));
		}


		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
			this.RecentViewGoods.ItemDataBound += new RepeaterItemEventHandler(RecentViewGoods_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void RecentViewGoods_ItemDataBound(object sender, RepeaterItemEventArgs e) {
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
				drv = (DataRowView)e.Item.DataItem;
				HtmlAnchor Link = (HtmlAnchor)e.Item.FindControl("Link");
				// The link text is GoodsName cut to subTextCount. The URL is prefixed with
				// "../../" to make it relative to the page.
				BinderHtmlAnchor(Link,drv["GoodsName"].ToString(),"../../"+UrlLink.GetGoodsLink(drv["GoodsID"].ToString()),subTextCount,false,drv["GoodsName"].ToString());
			}
		}
	}
}
