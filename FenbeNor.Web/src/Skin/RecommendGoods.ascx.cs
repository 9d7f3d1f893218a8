/*
 * Renders a list of recommended goods whose output is cached for 300 seconds. On Load, InitData
 * fetches the recommended-goods table from Goods and binds it to the repeater. For each data row
 * the item handler loads an AGood user control from the ShowMode path into that row's placeholder
 * panel. The public properties are read in InitData, so they must be set before Load; a zero
 * ListCount or ShowCount falls back to 4 or to IndexConfig.RecommendGoodsCount. A counter carried
 * across rows inserts a row break after every ListCount goods, and the footer is emptied when
 * items were bound.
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
	///		RecommendGoods 的摘要说明。
	/// </summary>
	[PartialCaching(300)]
	public class RecommendGoods : FenbeNor.Components.WebBase.CalveLiaControl,ILinkStyle,IListData
	{
		protected System.Web.UI.WebControls.Repeater RecommendGoodsList;
		protected System.Web.UI.WebControls.Literal MoreLinkUrl;

		#region //公共属性
		/// <summary>
		/// 简介的字数
		/// </summary>
		int introTextCount =20;

		/// <summary>
		/// Goods per rendered row; 0 is replaced by 4 in InitData.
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

		/// <summary>
		/// Write-only; an empty string falls back to AGood.ascx, the path LoadControl uses for
		/// every row.
		/// </summary>
		public string ShowMode
		{
			set
			{
				showMode = value;
				if(showMode == ""){
					showMode = "AGood.ascx";
				}
			}
		}

		/// <summary>
		/// Write-only total of goods to fetch; 0 means IndexConfig.RecommendGoodsCount is used.
		/// </summary>
		public int ShowCount
		{
			set
			{
				showCount = value;
			}
		}
		#endregion
		int showCount = 0;
		int listCount = 0;
		int subTextCount = 0;
		/// <summary>
		/// 样式
		/// </summary>
		string showMode = "AGood.ascx";
		/// <summary>
		/// Position within the current output row, starting at 1 and carried from one ItemDataBound
		/// call to the next.
		/// </summary>
		int index = 1;
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
		}

		private void InitData()
		{
			if(listCount == 0){
				listCount = 4;
			}
			Components.Business.Goods goods = new Components.Business.Goods();
			if(showCount == 0){
				Components.Configs.IndexConfig Config = new Components.Configs.IndexConfig();
				showCount = Config.RecommendGoodsCount;
			}
			DataTable goodsList = goods.GetCommendGoods(showCount);
			// The repeater is bound only when rows came back, so with a null or empty table no
			// item or footer events fire.
			if(goodsList!=null&&goodsList.Rows.Count>0)
			{
				RecommendGoodsList.DataSource = goodsList;
				RecommendGoodsList.DataBind();
			}
			// MoreLinkUrl may be absent from the skin markup, hence the null check.
			if(MoreLinkUrl!=null)
				MoreLinkUrl.Text = Components.UrlLink.GetGoodsCenterLink("1");/*强烈推荐商品*/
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
			this.Load += new System.EventHandler(this.Page_Load);
			RecommendGoodsList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(li_ItemDataBound);
		}
		#endregion
		
		private void li_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				DataRowView ddv = (DataRowView)e.Item.DataItem;

				//定义占位面板
				Panel AGoods = (Panel)e.Item.FindControl("AGood");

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

				// With listCount 4, index is 1, 2 and 3 on the first three items. On the fourth it
				// is 4, so a <tr></tr> literal is appended, index resets to 0 and then becomes 1
				// for the next row.
				if (index >= listCount)
				{
					index=0;
					e.Item.Controls.Add(new LiteralControl("<tr></tr>"));
				}
				index++;
			}
			// The footer is left as is when no item was bound; otherwise its controls are removed.
			if(e.Item.ItemType == ListItemType.Footer){
				if(RecommendGoodsList.Items.Count == 0){
					return;
				}
				e.Item.Controls.Clear();
			}
		}
	}
}
