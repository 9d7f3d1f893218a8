/*
 * Renders a list of hot-selling goods whose output is cached for 300 seconds. On Load, InitData
 * fetches GetSaleGoods for ShowCount items and binds them to the repeater through BinderRepeater.
 * Each data row then gets an AGood control, loaded from ShowMode, placed in its AGoods panel.
 * Field initialisers set four goods per row and a title length of 20, and a zero ShowCount is
 * replaced by IndexConfig.HotGoodsCount. A counter carried across items adds a row break after
 * every ListCount goods.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		SaleGoods 的摘要说明。
	/// </summary>
	[PartialCaching(300)]
	public class SaleGoods : FenbeNor.Components.WebBase.CalveLiaControl,ILinkStyle,IListData
	{
		protected System.Web.UI.WebControls.Panel AGoods;
		protected System.Web.UI.WebControls.Repeater ListSaleGoods;
		protected System.Web.UI.WebControls.Literal MoreLinkUrl;

		#region 公共属性
		/// <summary>
		/// Goods per row. A 0 here is not replaced, and because index &gt;= 0 always holds, every
		/// item would end a row.
		/// </summary>
		public int ListCount
		{
			get
			{
				return listCount;
			}
			set
			{
				listCount = value;
			}
		}

		/// <summary>
		/// 标题的字数
		/// </summary>
		public int SubTextCount
		{
			get
			{
				return subTextCount;
			}
			set
			{
				subTextCount = value;
			}
		}

		/// <summary>
		/// Alias of SubTextCount: both read and write subTextCount.
		/// </summary>
		public int TitleLength
		{get{return subTextCount;}set{subTextCount = value;}}

		/// <summary>
		/// 样式
		/// </summary>
		public string ShowMode
		{
			set
			{
				showMode = value;
				// An empty string falls back to AGood.ascx, the path LoadControl uses for each
				// row.
				if(showMode == ""){
					showMode = "AGood.ascx";
				}
			}
		}

		/// <summary>
		/// 显示的总数量
		/// </summary>
		public int ShowCount
		{
			set
			{
				// Write-only total to fetch; 0 means IndexConfig.HotGoodsCount is used.
				showCount = value;
			}
		}

		/// <summary>
		/// 简介的字数
		/// </summary>
		int introTextCount =20;
		public int IntroTextCount
		{
			get
			{
				return introTextCount;
			}
			set
			{
				introTextCount = value;
			}
		}
		#endregion

		int showCount = 0;
		int listCount = 4;
		int subTextCount = 20;
		/// <summary>
		/// Position within the current output row, starting at 1 and carried from one ItemDataBound
		/// call to the next.
		/// </summary>
		int index = 1;
		string showMode = "AGood.ascx";
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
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
			this.ListSaleGoods.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.ListSaleGoods_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void InitData()
		{
			Components.Business.Goods goods = new Components.Business.Goods();
			if(showCount == 0){
				Components.Configs.IndexConfig Config = new Components.Configs.IndexConfig();
				showCount = Config.HotGoodsCount;
			}
			dataView = goods.GetSaleGoods(showCount);
			BinderRepeater(ListSaleGoods,dataView);
			// MoreLinkUrl may be absent from the skin markup, hence the null check.
			if(MoreLinkUrl!=null)
				MoreLinkUrl.Text = Components.UrlLink.GetGoodsCenterLink("0");/*热销商品*/
		}

		private void ListSaleGoods_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				DataRowView ddv = (DataRowView)e.Item.DataItem;

				//定义占位面板
				Panel AGoods = (Panel)e.Item.FindControl("AGoods");

				//装载用户控件
				AGood goodB = (AGood)LoadControl(showMode);
				// LoadControl creates a fresh control for each row, and the cast requires the
				// ShowMode control to be an AGood.
				goodB.LoadGoodsInfo(ddv);
				//文章标题字数
				goodB.SubTextCount = this.subTextCount;
				//对简介设置截取值
				goodB.IntroTextCount = this.IntroTextCount;

				AGoods.Controls.Add(goodB);

				// With listCount 3, items 3, 6, 9 and so on reach index 3, so each gets a
				// <tr></tr> literal and index restarts at 1 for the next item.
				if (index >= listCount)
				{
					index=0;
					e.Item.Controls.Add(new LiteralControl("<tr></tr>"));
				}
				index++;
			}
		}
	}
}
