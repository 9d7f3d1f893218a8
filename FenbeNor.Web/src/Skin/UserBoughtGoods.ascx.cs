/*
 * Lists goods bought together with the goods named by the gid query value, showing at most
 * rowsCount rows with names truncated to subTextCount characters. InitData applies defaults of 10
 * to both settings when they are left at 0, binds the repeater from Goods.GetUserBoughtGoods, and
 * the item handler turns each row into a goods link.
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
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Skin
{
    public class UserBoughtGoods : FenbeNor.Components.WebBase.CalveLiaControl, ILinkStyle
    {
        protected Repeater saledGoodsList;
        /// <summary>
        /// Zero means not set; InitData replaces it with 10.
        /// </summary>
        private int rowsCount = 0;	    
		private int subTextCount = 0;

        #region ILinkStyle 成员

        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        #endregion


        /// <summary>
        /// Alias of SubTextCount: both use subTextCount.
        /// </summary>
        public int TitleLength
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        public int RowsCount
        {
            // Write-only, so markup can set the row limit but nothing can read it back.
            set 
            {
                rowsCount = value; 
            }
        }

		private void Page_Load(object sender, System.EventArgs e)
		{
				InitData();
		}

		private void InitData()
		{
			// Defaults apply only when markup left the values at 0, so an explicit setting is
			// kept.
			if (this.subTextCount == 0)
			{
				subTextCount = 10;  //系统默认子串个数
			}
			if (this.rowsCount == 0)
			{
				rowsCount = 10;
			}
			// The goods id comes from Sit.GetID applied to the raw gid query value and is cast to
			// int.
			int gid = (int)Sit.GetID(Request.QueryString["gid"]);
			Goods goods = new Goods();
        	dt = goods.GetUserBoughtGoods(gid, rowsCount);
            this.BinderRepeater(saledGoodsList, goods.GetUserBoughtGoods(gid, rowsCount));
		}


        protected override void OnInit(EventArgs e)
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
            this.saledGoodsList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.saledGoodsList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void saledGoodsList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows have a DataRowView, so header and footer items are skipped.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;				
                HtmlAnchor Link = (HtmlAnchor)e.Item.FindControl("Link");
                // The visible text is GoodsName truncated by subTextCount, linking to that goods
                // page by GoodsID, with the full name as the last argument.
                this.BinderHtmlAnchor(Link, drv["GoodsName"].ToString(), "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), subTextCount, false, drv["GoodsName"].ToString());
            }
        }
	}
}
