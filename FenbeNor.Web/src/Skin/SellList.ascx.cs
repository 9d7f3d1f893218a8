/*
 * Renders the list returned by Goods.GetGoodsSaleTop, fetching ListCount entries (default 10) on
 * each uncached load. A row is drawn by an AGood control when its template has an AGoods panel;
 * otherwise it becomes a single shortened name link.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using Components;
    using Components.Business;
    using Components.WebBase;

    /// <summary>
    /// Output is cached for 300 seconds. With the last argument true, one cached copy serves every
    /// page that hosts this control.
    /// </summary>
    [System.Web.UI.PartialCaching(300, null, null, null, true)]
    public class SellList : CalveLiaControl, ILinkStyle, FenbeNor.Components.IListData
    {
        
        protected System.Web.UI.WebControls.Repeater SellLi;
        private int listCount = 0;
        private int subTextCount = 0;
        private string showMode = "AGood.ascx";
        private int introTextCount = 20;
        #region 加载页面
        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();

        }
        /// <summary>
        /// 初始化数据
        /// </summary>
        private void InitData()
        {
            // Zero means unset: 10 goods, and names cut to 12 characters.
            if (listCount == 0) listCount = 10;
            if (subTextCount == 0) subTextCount = 12;
            Goods goods = new Goods();
            // Binding SellLi fires SellLi_ItemDataBound for each returned goods row.
            BinderRepeater(SellLi, goods.GetGoodsSaleTop(listCount));
        }
        #endregion

        #region Web 窗体设计器生成的代码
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

            SellLi.ItemDataBound += new RepeaterItemEventHandler(SellLi_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
        private void SellLi_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;
                Panel agood = (Panel)e.Item.FindControl("AGoods");
                // With an AGoods panel the row is rendered by the ShowMode control; otherwise only
                // the GoodName link is filled.
                if (agood != null)
                {
                    AGood ag = (AGood)LoadControl(ShowMode);
                    ag.LoadGoodsInfo(drv);
                    ag.SubTextCount = subTextCount;
                    ag.IntroTextCount = this.IntroTextCount;
                    agood.Controls.Add(ag);
                }
                else
                {
                    HtmlAnchor goodsName = (HtmlAnchor)e.Item.FindControl("GoodName");
                    // The link text is cut to subTextCount characters, and the full name is passed
                    // as the last argument.
                    BinderHtmlAnchor(goodsName, drv["GoodsName"].ToString(), "../../" + UrlLink.GetGoodsLink(drv["GoodsID"].ToString()), subTextCount, true, drv["GoodsName"].ToString());
                }




            }


        }
        #region 属性
        public int ListCount
        {
            get { return listCount; }
            set { listCount = value; }
        }

        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        /// <summary>
        /// TitleLength and SubTextCount share the same field.
        /// </summary>
        public int TitleLength
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        public string ShowMode
        {
            get { return this.showMode; }
            set { this.showMode = value; }
        }

        public int IntroTextCount
        {
            get { return introTextCount; }
            set { introTextCount = value; }
        }
        #endregion
    }
}
