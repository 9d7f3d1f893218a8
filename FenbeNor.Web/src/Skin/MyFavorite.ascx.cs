/*
 * Lists the logged-in member's saved favorite goods and lets them delete entries. Page_Load fills
 * the header, title, keywords and description from site config. On first load, InitData queries
 * the favorites of the member found from the cookie and binds them to the repeater, or shows the
 * empty panel when the query returns null. li_ItemDataBound fills each row's links, prices and
 * date and stores the favorite id on its delete button; li_ItemCommand deletes by that id and
 * calls InitData again to rebind.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Configs;

	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

    public class MyFavorite : CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.Panel CurrentFavorite;
		protected System.Web.UI.WebControls.Literal NoFavorite;
		protected System.Web.UI.WebControls.Panel InexistenceFavorite;
		protected System.Web.UI.WebControls.Repeater li;

		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderLiteral(HeaderTitle,Language.Member_Favorite_PageTitle);
			BinderLiteral(HeaderDescription,Config.Current.BasicInfo[FenbeNor.Components.Business.Configs.BasicConfigNames.IndexDescription].ToString());
			BinderLiteral(HeaderKeyWords,Config.Current.BasicInfo[FenbeNor.Components.Business.Configs.BasicConfigNames.IndexMetaKeywords].ToString());

			BinderTitle(Language.Member_Favorite_PageTitle);

			BinderKeywords(Config.Current.BasicInfo[FenbeNor.Components.Business.Configs.BasicConfigNames.IndexDescription].ToString());

			BinderDescription(Config.Current.BasicInfo[FenbeNor.Components.Business.Configs.BasicConfigNames.IndexMetaKeywords].ToString());

			if(!IsPostBack)
			{
				InitData();
			}
		}

		private void InitData()
		{
			User userRule = new User(User.GetUserCookie(1));
			
			Favorite favoriteRule = new Favorite();
			dt = favoriteRule.AdminFavoriteInfo(userRule.ID);
			// Only null shows the empty panel; a table with no rows is still bound, which leaves
			// the list empty.
			if(dt != null)
			{
				BinderRepeater(li,dt.DefaultView);
			}
			else
			{
				InexistenceFavorite.Visible = true;
				CurrentFavorite.Visible = false;
				BinderLiteral(NoFavorite, Language.Member_FavoriteList_Empty);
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
			this.li.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.li_ItemDataBound);
			this.li.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.li_ItemCommand);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void li_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			// Header, footer and separator items carry no data row, so only item and alternating
			// rows are filled.
			if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				// Each row needs GoodsName, GoodsID, MarketPrice, MemberPrice, JoinDate and
				// FavoriteID; the Convert calls throw on values they cannot convert, such as
				// DBNull.
				drv = (DataRowView)e.Item.DataItem;

				Literal goodsName = (Literal)e.Item.FindControl("goodsName");
				goodsName.Text = drv["GoodsName"].ToString();

				HtmlAnchor goodsLink = (HtmlAnchor)e.Item.FindControl("goodsLink");
                goodsLink.HRef = "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString());

				// goodsName is reused for the next three literals, each found by its own ID.
				goodsName = (Literal)e.Item.FindControl("marketPrice");
				goodsName.Text = Sit.GetMoneyString(Convert.ToDecimal(drv["MarketPrice"]));
				
				goodsName = (Literal)e.Item.FindControl("memberPrice");
				goodsName.Text = Sit.GetMoneyString(Convert.ToDecimal(drv["MemberPrice"]));

				goodsName = (Literal)e.Item.FindControl("favoriteDate");
				goodsName.Text = Convert.ToDateTime(drv["JoinDate"]).ToShortDateString();

				HtmlAnchor buy = (HtmlAnchor)e.Item.FindControl("buy");
                buy.HRef = "../../" + UrlLink.GetShopCartLink(drv["GoodsID"].ToString());

				LinkButton Del = (LinkButton)e.Item.FindControl("Del");
				// The language string is placed inside single quotes of the confirm call, so it
				// must not contain a single quote.
				Del.Attributes.Add("onclick","return confirm('" + Language.Member_FavoriteList_ConfirmDelete + "')");
				Del.CommandArgument = drv["FavoriteID"].ToString();
			}
		}

		private void li_ItemCommand(object source, System.Web.UI.WebControls.RepeaterCommandEventArgs e)
		{
			// CommandArgument is parsed as an integer before the command name is checked, and
			// every command rebinds the list, though only Del deletes.
			Favorite f = new Favorite(Convert.ToInt32(e.CommandArgument));
			if(e.CommandName == "Del")
			{
				f.Delete();
			}

			// The list is bound only on first load, so after a delete it must be rebound here to
			// drop the row.
			InitData();
		}
	}
}
