/*
 * Renders the newest goods as a table grid whose cells are goods controls loaded at run time.
 * Page_Load fills defaults for unset properties, asks Goods for the newest showCount rows and
 * binds them. li_ItemDataBound then loads a display control per row and pads the table with row
 * breaks and empty cells. The counters count, index and frontCountIndex are set in Page_Load or
 * carried from row to row, so each row's layout depends on the rows bound before it.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using FenbeNor.Components.WebBase;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Configs;

    /// <summary>
    /// Output is cached for 300 seconds with no variation by parameters, controls or custom string,
    /// and the final true shares it across pages, so the first rendering's property values serve
    /// every host for that time.
    /// </summary>
    [PartialCaching(300, null, null, null, true)]
    public class NewGoods : CalveLiaControl, ILinkStyle, IGoodsList, IListData
    {
        protected System.Web.UI.WebControls.Literal MoreLinkUrl;
        protected System.Web.UI.WebControls.Repeater NewGoodsList;

        #region 属性

        /// <summary>
        /// File used for the first FrontCount items; unlike ShowMode, an empty value is kept as
        /// given.
        /// </summary>
        private string frontShowMode = "AGood.ascx";
        public string FrontShowMode
        {
            get { return frontShowMode; }
            set
            {
                frontShowMode = value;
            }
        }
        private bool isBigImage = false;
        public bool IsBigImage
        {
            get { return isBigImage; }
            set { isBigImage = value; }
        }
        private int bigImageMaxWidth = 0;
        public int BigImageMaxWidth
        {
            get { return bigImageMaxWidth; }
            set { bigImageMaxWidth = value; }
        }
        private int frontCount = 1;
        public int FrontCount
        {
            get { return frontCount; }
            set { frontCount = value; }
        }
        private int introTextCount = 20;
        /// <summary>
        /// SubTextCount and TitleLength both read and write subTextCount, the value passed to each
        /// loaded control; introTextCount is reached only through IntroTextCount.
        /// </summary>
        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        public int TitleLength
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        public int IntroTextCount
        {
            get { return introTextCount; }
            set { introTextCount = value; }
        }
        private int showCount = 0;
        /// <summary>
        /// ListCount sets listCount, the number of cells per table row, and ShowCount sets
        /// showCount, the number of goods fetched; 0 in either makes Page_Load choose a default.
        /// </summary>
        public int ListCount
        {
            get { return listCount; }
            set { listCount = value; }
        }
        private int listCount = 0;
        public int ShowCount
        {
            get { return showCount; }
            set { showCount = value; }
        }
        private string showMode = "AGood.ascx";
        public string ShowMode
        {
            get { return showMode; }
            set
            {
                showMode = value;
                if (showMode == "")
                    showMode = "AGood.ascx";
            }
        }

        private int subTextCount = 0;

        private int index = 0;

        private int count = 0;

        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {

            // Defaults are 4 cells per row and 12 for subTextCount; a showCount of 0 is replaced
            // by RecentGoodsCount from IndexConfig.
            if (listCount == 0)
                listCount = 4;

            if (subTextCount == 0)
                subTextCount = 12;

            Goods goods = new Goods();
            if (showCount == 0)
            {
                IndexConfig config = new IndexConfig();
                showCount = config.RecentGoodsCount;
            }

            DataTable dt = goods.GetNewGoods(showCount);
            // On null, count stays 0 and the repeater is not bound.
            if (dt != null)
            {
                count = dt.Rows.Count;
                BinderRepeater(NewGoodsList, dt);
            }
            // The field is null when the markup declares no MoreLinkUrl, so the link is set only
            // when present.
            if (MoreLinkUrl != null)
                MoreLinkUrl.Text = UrlLink.GetGoodsCenterLink(null);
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

        private int frontCountIndex = 0;

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.NewGoodsList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.li_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        private void li_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;


                Panel panel = (Panel)e.Item.FindControl("AGood");

                AGood controlFile;
                string show = ShowMode;
                // With FrontCount 1, the first data row uses FrontShowMode and every later row
                // uses ShowMode; a FrontCount of 0 or less always uses ShowMode.
                if (FrontCount > 0)
                {
                    if (frontCountIndex < FrontCount)
                    {
                        show = FrontShowMode;
                        frontCountIndex++;
                    }
                }

                // Whichever file is loaded must derive from AGood, or the cast throws.
                controlFile = (AGood)LoadControl(show);
                controlFile.LoadGoodsInfo(drv);
                controlFile.BigImageMaxWidth = this.BigImageMaxWidth;
                controlFile.SubTextCount = this.subTextCount;
                controlFile.IntroTextCount = this.IntroTextCount;
                panel.Controls.Add(controlFile);

                // When fewer goods than a row's width come back, all items sit in one row, and
                // after the last item listCount - count empty cells fill it. Example: listCount 4,
                // count 3 adds 1 empty cell after the third item.
                if (count < listCount)
                {
                    index++;
                    if (index >= count)
                    {
                        for (int i = 0; i < listCount - count; i++)
                        {
                            e.Item.Controls.Add(new LiteralControl("<td></td>"));
                        }
                    }
                }
                else
                {
                    // Otherwise a row break follows every listCount items, and empty cells are
                    // added after the last item. Example: listCount 4, count 10 puts breaks after
                    // items 4 and 8, then adds 4 - 10 % 4 = 2 empty cells after item 10.
                    index++;
                    if (index % listCount == 0)
                    {
                        e.Item.Controls.Add(new LiteralControl("<tr></tr>"));
                    }

                    if (index >= count)
                    {
                        for (int i = 0; i < (listCount - (count % listCount)); i++)
                        {
                            e.Item.Controls.Add(new LiteralControl("<td ></td>"));
                        }
                    }
                }
            }
        }
    }
}
