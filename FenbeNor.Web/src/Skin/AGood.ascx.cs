/*
 * Renders one goods item from a skin template. LoadGoodsInfo builds a Goods from a DataRowView and
 * copies its fields into private strings and flags. Page_Load then binds them to whichever child
 * controls the template declares, with null checks on the optional ones. LoadGoodsInfo must
 * therefore run before Load. Otherwise the defaults are bound: an empty image becomes the default
 * picture and the link becomes just "../../". IsBigImage must also be set before LoadGoodsInfo,
 * because the image list is picked there. Paths are rewritten to be relative two folders up.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Utility;
	
	/// <summary>
	/// AGood 的摘要说明。
	/// </summary>
	public class AGood : CalveLiaControl
	{
		//显示副标题的单数
		private int subTextCount = -1;
		/// <summary>
		/// -1 marks "not set". On first read the value comes from the current skin's AGoods
		/// settings, so assigning -1 makes the next read fetch it again.
		/// </summary>
		public int SubTextCount
		{
			get
			{
				if(subTextCount == -1)
				{
					subTextCount = CYVORIASkin.Current.AGoods.SubTextCount;
				}
				return subTextCount;
			}
			set{subTextCount = value;}
		}
		//介绍截取数目
		private int introTextCount = 20;
		
		//图片宽度
		public int BigImageMaxWidth = 0;
		
		//是否显示大图		
		private bool isBigImage = false;
		public bool IsBigImage
		{
			get{return isBigImage;}
			set{isBigImage = value;}
		}
		
		public int IntroTextCount
		{
			get{return introTextCount;}
			set{introTextCount = value;}
		}
	
		protected HtmlAnchor Name;			//商品名称
		protected Literal Market;			//市场价格
		protected Literal Member;			//会员价格
		protected Literal GoodsNumber;		//商品编号
		protected HtmlAnchor Detail;		//详细点击
		protected HtmlImage GoodImg;		//商品图片
		protected HtmlAnchor GoodLink;		//商品超连接
		protected HtmlAnchor Favorite;
		protected HtmlAnchor GoodsBuy;		//购买商品链接
		protected Literal GoodsIntro;		//商品介绍文字
		protected HtmlAnchor Buy;		//购买商品链接
		protected HyperLink ShopCart;		//购物车
		public FenbeNor.Components.Business.Goods Goods;		//商品类
		protected Panel showMemberGroupPrice;// 是否显示会员组价格的panel
		protected Literal memberGroupPrice; // 会员组价格
	
		//图片路径
		private string imgUrl="";
		/// <summary>
		/// Prices are kept as the plain ToString of the numbers and are only formatted through
		/// Sit.GetMoneyString when bound.
		/// </summary>
		private string marketPrice = "";
		private string memberPrice = "";
	
		private string goodName = "";
		private string title = "";
		private string linkUrl = "";
	
		private int goodsId = 0;
		private string goodsNumberText = "";
	
		private string goodsIntroText = "";
		
		private bool isPresent = false;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
		}
	
		private void InitData()
		{
			//页面显示
			BinderLiteral(Market,Sit.GetMoneyString(marketPrice));
			BinderLiteral(Member,Sit.GetMoneyString(memberPrice));
			
			imgUrl = imgUrl.Replace('\\','/');
			// The default picture path gets no "../../" prefix, unlike a real image path.
			if(imgUrl == "")
			{
				imgUrl = "images/Default_Pic_Small.gif";
			}
			else
			{
				// Dropping the leading slash keeps the prefix from producing "../..//". imgUrl is
				// known to be non-empty here, so index 0 exists.
				if(imgUrl[0]=='/')
				{
					imgUrl=imgUrl.Substring(1);
				}
				imgUrl = "../../" + imgUrl;
			}
				
			// The prefix is added unconditionally, so an empty linkUrl yields "../../".
			linkUrl = "../../" + linkUrl;
			
			BinderHtmlAnchor(Name,goodName,linkUrl,SubTextCount,true,title);
			BinderLiteral(GoodsIntro,goodsIntroText,IntroTextCount);
			BinderLiteral(GoodsNumber,goodsNumberText);
			BinderHtmlAnchor(GoodLink,true,linkUrl,title);
			BinderHtmlImage(GoodImg,imgUrl);
			// Gifts (IsPresent) get no purchase links. Both links are hidden, and the null checks
			// allow templates that omit either control.
			if(isPresent)
			{
				if(GoodsBuy != null)
					GoodsBuy.Visible = false;
				if(ShopCart != null)
					ShopCart.Visible = false;
			}
			else
			{
				// The anchor and the hyperlink both point to the same cart link for this goods id.
				BinderHtmlAnchor(GoodsBuy,"../../" + FenbeNor.Components.UrlLink.GetShopCartLink( goodsId.ToString()),true);
				BinderHyperLink(ShopCart, "../../" + FenbeNor.Components.UrlLink.GetShopCartLink( goodsId.ToString()));
			}
			
			//设置默认图片最大宽度属性
			if(GoodImg != null && BigImageMaxWidth != 0)
				GoodImg.Attributes["MaxWidth"] = BigImageMaxWidth.ToString();
			
			//为GoodImg添加额外属性来调整默认大图的尺寸
			if(GoodImg != null)
			{
				GoodImg.Attributes["onload"] = "if(window.setBigImageNewSize != null){setBigImageNewSize(this)}";
				GoodImg.Attributes["onerror"] = "if(window.goodsImageError != null){goodsImageError(this)}";
				// The image starts hidden. The onload and onerror handlers call page script only
				// if those functions exist, so a page without them raises no script error.
				GoodImg.Attributes["style"] = "visibility:hidden;"; 
				GoodImg.Attributes["isGoodsImg"] = "true";
			}
			
			BinderHtmlAnchor(Detail,linkUrl,true);
			if(Detail !=null)
				Detail.Attributes.Add("title",goodName);
			
			BinderHtmlAnchorFavorite(Favorite,FenbeNor.Components.UrlLink.GetGoodsFavoriteLink(goodsId),goodName);
			//新的商品扩展绑定
			ShowGoodsExtends sge = (ShowGoodsExtends)this.FindControl("ShowGoodsExtends1");
			// The extension control is looked up under two ids, "ShowGoodsExtends1" first and then
			// "ShowGoodsExtends".
			if(sge == null) sge = (ShowGoodsExtends)this.FindControl("ShowGoodsExtends");
			// Goods is null when LoadGoodsInfo was never called, and then the extensions are
			// skipped.
			if(sge != null && Goods != null)
				sge.InitGoodsExtends(Goods);
		}
	
		public void LoadGoodsInfo(DataRowView _drv)
		{
			Goods = new Goods(_drv);
			
			goodsId = Goods.ID;
			goodName = Goods.Name;
			title = Goods.Title;
			// Only the first entry of the chosen image list is used.
			imgUrl = this.IsBigImage?Goods.BigImages[0]:Goods.SmallImages[0];
			
			marketPrice = Goods.MarketPrice.ToString();
			memberPrice = Goods.MemberPrice.ToString();
			
			linkUrl = FenbeNor.Components.UrlLink.GetGoodsLink(Goods.ID.ToString());
			goodsNumberText = Goods.GoodsNumber;
	
			goodsIntroText = Goods.GoodsIntroNoHtml;
			isPresent = Goods.IsPresent;
		}
	
		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
		}
		#endregion
	}
}
