namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Configs;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components.WebBase;

	/// <summary>
	/// 商品详细页：商品信息、图片、扩展属性、已审核的评论和发表评论、加入收藏、购买链接
	/// </summary>
	public class ShowGoods : CalveLiaControlFullPage
	{
		protected Panel CurrentGoods;
		protected Panel InexistenceGoods;
		protected Literal NoGoods;
		protected Literal ClassPath;
		protected Literal GoodsName;
		protected Literal GoodsNumber;
		protected Literal GoodsUnit;
		protected Literal MarketPrice;
		protected Literal MemberPrice;
		protected Literal GoodsCount;
		protected Literal GoodsIntro;
		protected HtmlImage BigImage;
		protected HyperLink GoodsImageLink;
		protected ShowGoodsImage ShowGoodsImage;
		protected ShowGoodsExtends ShowGoodsExtends;
		protected HtmlAnchor Buy;
		protected Literal PresentInfo;
		protected Button AddFavorite;
		protected Repeater CommentList;
		protected Literal NoComment;
		protected TextBox CommentName;
		protected TextBox CommentEmail;
		protected TextBox CommentContent;
		protected Button CommentSubmit;
		protected RequiredFieldValidator RCommentName;
		protected RequiredFieldValidator RCommentContent;

		private Goods goods;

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
			this.CommentList.ItemDataBound += new RepeaterItemEventHandler(this.CommentList_ItemDataBound);
			this.CommentSubmit.Click += new System.EventHandler(this.CommentSubmit_Click);
			this.AddFavorite.Click += new System.EventHandler(this.AddFavorite_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		protected override int PageType
		{
			get { return (int)PageTypes.Other; }
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			// ShowGoods.aspx keeps the goods it read under "ShowGoods"; without it the goods is read by gid.
			goods = FenbeNor.Components.Utility.Cache.GetCurrent("ShowGoods") as Goods;
			if (goods == null)
			{
				goods = new Goods(Sit.GetID(Request.QueryString["gid"]));
			}
			// An unknown goods, or one taken off the shelf, is not shown.
			if (goods.HaveError || goods.ID == 0 || !goods.GoodsState)
			{
				Response.StatusCode = 404;
				CurrentGoods.Visible = false;
				InexistenceGoods.Visible = true;
				BinderLiteral(NoGoods, Language.GoodsList_NoGoods);
				BinderTitle(Language.GoodsList_NoGoods);
				return;
			}
			InitData();
			if (!IsPostBack)
			{
				// 最近浏览的商品
				new User().SetRecentViewGoodsInfoCookie(goods.ID, goods.Name);
				//浏览次数
				goods.SetViewCount();
			}
			BindComment();
		}

		private void InitData()
		{
			BinderTitle(goods.Title != "" ? goods.Title : goods.Name);
			BinderKeywords(goods.Keywords);
			BinderDescription(goods.Description);
			BinderLiteral(ClassPath, GoodsSort.GetClassPath(goods.ClassID1, false));
			BinderLiteral(GoodsName, goods.Name);
			BinderLiteral(GoodsNumber, goods.GoodsNumber);
			BinderLiteral(GoodsUnit, goods.GoodsUnit);
			BinderLiteral(MarketPrice, Sit.GetMoneyString(goods.MarketPrice));
			BinderLiteral(MemberPrice, Sit.GetMoneyString(goods.MemberPrice));
			BinderLiteral(GoodsCount, goods.GoodsCount.ToString());
			BinderLiteral(GoodsIntro, goods.GoodsIntro.Trim() != "" ? goods.GoodsIntro : Language.ShowGoods_NotHaveIntroduction);

			//图片
			BinderHtmlImage(BigImage, goods.GetSmallImgUrlForControl(goods.BigImages[0]), goods.Name);
			BinderHyperLink(GoodsImageLink, "../../" + UrlLink.GetGoodsImage(goods.ID.ToString(), "0"), null, true, null);
			if (ShowGoodsImage != null)
			{
				ShowGoodsImage.PageName = GoodsImagePageName.ShowGoodsPage;
				ShowGoodsImage.Images = goods.SmallImages;
				ShowGoodsImage.BinderData();
				this.Page.RegisterClientScriptBlock("goodsImage", "<script>var goodsID = " + goods.ID + ";var goodsImageUrl = \"" + UrlLink.GetGoodsImage(goods.ID.ToString(), "$index$") + "\";</script>");
				if (!this.Page.IsClientScriptBlockRegistered("FunctionJS"))
				{
					this.Page.RegisterClientScriptBlock("FunctionJS", "<script src=\"Js/ShowGoods.js\"></script>");
				}
			}

			//扩展属性
			if (ShowGoodsExtends != null)
			{
				ShowGoodsExtends.InitGoodsExtends(goods);
			}

			//购买：礼品不单独销售
			if (goods.IsPresent)
			{
				Buy.Visible = false;
				BinderLiteral(PresentInfo, Language.ShowGoods_IsPresent);
			}
			else
			{
				BinderHtmlAnchor(Buy, "../../" + UrlLink.GetShopCartLink(goods.ID.ToString()));
				OtherConfig config = new OtherConfig();
				if (config.ProcessLackGoods == "1" && goods.GoodsCount <= 0)
				{
					BinderHtmlAnchorConfirmLackGoods(Buy);
				}
			}
		}

		/// <summary>
		/// 已审核的评论
		/// </summary>
		private void BindComment()
		{
			DataTable comments = new Comment().GetPassedComment(goods.ID);
			if (comments != null && comments.Rows.Count > 0)
			{
				BinderRepeater(CommentList, comments);
			}
			else
			{
				BinderLiteral(NoComment, Language.ShowGoods_NotHaveComment);
			}
		}

		private void CommentList_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				drv = (DataRowView)e.Item.DataItem;
				BinderLiteral((Literal)e.Item.FindControl("NickName"), System.Web.HttpUtility.HtmlEncode(drv["NickName"].ToString()));
				BinderLiteral((Literal)e.Item.FindControl("JoinDate"), Convert.ToDateTime(drv["JoinDate"]).ToShortDateString());
				BinderLiteral((Literal)e.Item.FindControl("Content"), System.Web.HttpUtility.HtmlEncode(drv["Content"].ToString()));
				if (Convert.ToBoolean(drv["IsReply"]))
				{
					BinderLiteral((Literal)e.Item.FindControl("ReplyContent"), Language.ShowGoods_Reply + drv["ReplyContent"].ToString());
				}
			}
		}

		/// <summary>
		/// 发表评论，店主审核后显示
		/// </summary>
		private void CommentSubmit_Click(object sender, System.EventArgs e)
		{
			if (!Page.IsValid)
			{
				return;
			}
			Comment comment = new Comment();
			comment.GoodsID = goods.ID;
			comment.NickName = CommentName.Text.Trim();
			comment.Email = CommentEmail.Text.Trim();
			comment.Content = CommentContent.Text.Trim();
			comment.JoinDate = DateTime.Now;
			comment.ShowType = false;
			comment.Insert();
			MessageBox.ShowAndRedirect(Page, Language.ShowGoods_CommentSuccess, UrlLink.GetGoodsLink(goods.ID.ToString()));
		}

		/// <summary>
		/// 加入收藏夹，须先登录
		/// </summary>
		private void AddFavorite_Click(object sender, System.EventArgs e)
		{
			User.CheckLogin();
			int userID = Sit.GetID(User.GetUserCookie(0));
			Favorite favorite = new Favorite();
			DataTable favorites = favorite.AdminFavoriteInfo(userID);
			if (favorites == null || favorites.Select("GoodsID = " + goods.ID).Length == 0)
			{
				favorite.UserID = userID;
				favorite.GoodsID = goods.ID;
				favorite.JoinDate = DateTime.Now;
				favorite.Insert();
			}
			MessageBox.Show(Page, "已加入收藏夹！");
		}
	}
}
