/*
 * Shows one of three host-assigned titles in the ListTitle literal, picked by the type query
 * value. The output is cached for 300 seconds per distinct type value. Each title variant is
 * therefore cached separately, and the switch runs only when a variant is first built or its cache
 * entry expires.
 */
namespace FenbeNor.Web.Skin{
	using System;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Configs;
	using FenbeNor.Components.WebBase;

    /// <summary>
    ///	GoodsCenterListTitle 的摘要说明。
    ///	小蓝色的标签，表示当前处于什么页面下。
    /// </summary>

	[PartialCaching(300, "type", null, null)]
	public class GoodsCenterListTitle : CalveLiaControl{
		private string allGoodsTitle;
		private string goodsAtSaleTitle;
		private string recommendGoodsTitle;
		protected System.Web.UI.WebControls.Literal ListTitle;


	

		public string AllGoodsTitle
		{
			set{
				allGoodsTitle=value;
			}
			get{
				return allGoodsTitle;
			}
		}
		public string GoodsAtSaleTitle
		{
			set{
				goodsAtSaleTitle=value;
			}
			get{
				return goodsAtSaleTitle;
			}
		}
		public string RecommendGoodsTitle
		{
			set{
				recommendGoodsTitle=value;
			}
			get{
				return recommendGoodsTitle;
			}
		}
		private void Page_Load(object sender, System.EventArgs e){
			// InitData runs only when the ListTitle literal exists in the skin.
			if(ListTitle!=null)
				InitData();
		}
		#region InitData
		/// <summary>
		/// InitData
		/// </summary>
		void InitData(){
			// A type of 0 picks the on-sale title and 1 the recommended title; anything else,
			// including a missing value, gets the all-goods title.
			switch(Request.QueryString["type"])
			{
				case "0":
					ListTitle.Text=GoodsAtSaleTitle;
					break;
				case "1":
					ListTitle.Text=RecommendGoodsTitle;
					break;
				default:
					ListTitle.Text=AllGoodsTitle;
					break;
			}
		}
		#endregion
		#region 重载方法
		override protected void OnInit(EventArgs e){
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
		private void InitializeComponent(){
			this.Load += new System.EventHandler(this.Page_Load);
	
		}
		#endregion		
	}
}
