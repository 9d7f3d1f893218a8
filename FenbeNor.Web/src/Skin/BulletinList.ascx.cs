/*
 * Lists all bulletins a page at a time. Load sets the page title and calls InitData, which fetches
 * the bulletin table. If the table has rows, its default view goes to a Pagination helper that
 * binds one page into the Bulletinli repeater and fills the Paging panel; otherwise the empty-list
 * panel is shown. Bulletinli_ItemDataBound then fills the link, title and date of each bound row.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// BulletinList 的摘要说明。
	/// </summary>
	public class BulletinList : CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.Literal BulletinDate;
		protected System.Web.UI.WebControls.Literal BulletinTitle;
		protected System.Web.UI.HtmlControls.HtmlAnchor BulletinLink;
		protected System.Web.UI.WebControls.Repeater Bulletinli;
		protected System.Web.UI.WebControls.Panel Paging;
		protected System.Web.UI.WebControls.Literal PageSize;
		protected System.Web.UI.WebControls.Literal PageNumber;
		protected System.Web.UI.WebControls.Literal NoBulletin;
		protected System.Web.UI.WebControls.Panel InexistenceBulletin;
	
		private void Page_Load(object sender, System.EventArgs e)
		{
			BinderTitle(Components.Utility.SkinLanguage.StageLanguage.Current.Bulletin_PageTitle);
			InitData();
		}
		private void InitData()
		{
			Components.Business.Bulletin current=new FenbeNor.Components.Business.Bulletin();
			DataTable _table=current.GetBulletinsForTable();
			// A null table is swapped for an empty one, so the count check below goes to the
			// empty-list branch instead of throwing.
			if(_table == null)
				{
				_table=new DataTable();
			}
			dataView=_table.DefaultView;
			if(dataView != null && dataView.Count > 0)
			{
				Paging.Controls.AddAt(0,Pagination.Paging());
				FenbeNor.Components.Utility.Pagination p=new Pagination();
				// Page size and page number come from literal text in the markup, and non-numeric
				// text there throws FormatException on every load.
				p.PageSize=Convert.ToInt32(PageSize.Text);
				p.PageNumber=Convert.ToInt32(PageNumber.Text);
				
				// The repeater, the view and the panel are handed to the one Pagination instance
				// configured above, with a link template that carries the literal "$Page$" token.
				p.RepeaterDataBind(Bulletinli,dataView,Paging,UrlLink.GetBulletinListLink("$Page$"));

			}
			else
			{
				InexistenceBulletin.Visible=true;
				BinderLiteral(NoBulletin,Language.Bulletin_List_Empty);
			}

		}
		#region Web ControlSkin 生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web ControlSkin 设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Bulletinli.ItemDataBound += new RepeaterItemEventHandler(Bulletinli_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Bulletinli_ItemDataBound(object sender,RepeaterItemEventArgs e)
		{
			// Header, footer and separator items have no data row, so only Item and
			// AlternatingItem rows are filled.
			if(e.Item.ItemType == ListItemType.Item||e.Item.ItemType == ListItemType.AlternatingItem)
			{
				drv=(DataRowView)e.Item.DataItem;
				HtmlAnchor LinkA=(HtmlAnchor)e.Item.FindControl("BulletinLink");
				BinderHtmlAnchor(LinkA,"../../"+UrlLink.GetBulletinLink(drv["BulletinID"].ToString()),true);
				Literal l=(Literal)e.Item.FindControl("BulletinTitle");
				BinderLiteral(l,drv["BulletinTitle"].ToString());
				l=(Literal)e.Item.FindControl("BulletinDate");
				// JoinDate must be convertible: a DBNull value makes Convert.ToDateTime throw
				// InvalidCastException.
				BinderLiteral(l,Convert.ToDateTime(drv["JoinDate"]).ToShortDateString());
			}

		}

		/// <summary>
		/// Overrides the base class PageType with the fixed value 2.
		/// </summary>
		protected override int PageType
		{
			get
			{
				return 2;
			}
		}

	}
}
