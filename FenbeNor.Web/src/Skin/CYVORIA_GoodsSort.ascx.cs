/*
 * Shows goods classes, each with a few goods beneath it. InitData takes ClassID, or the gcid query
 * value when ClassID is empty, and cleans it into a list of numeric IDs. It then loads either the
 * children of the first ID or the listed classes themselves into GoodsSortRepeater and/or
 * GoodsSortDataList. Each class row goes through GoodsSortDataBound, which sets the class link and
 * binds a nested GoodsList with up to GoodsTopNumber goods from GoodsSort.GetChildGoods. Each
 * nested goods row is drawn by loading the ShowMode user control into its AGoods panel.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using FenbeNor.Components;
    using FenbeNor.Components.Business;

    using FenbeNor.Components.WebBase;

    // <summary>
    //    显示指定编号的商品类别信息.
    // </summary>
    public class CYVORIA_GoodsSort : CYVORIAExtendControl, ILinkStyle
    {
        #region 控件内部变量
        // 商品类别类
        private FenbeNor.Components.Business.GoodsSort gc = null;
        // 商品显示模式（一个商品的显示模式用户控件名）
        private string showMode = "AGood.ascx";
        //指定简略显示模式下字符截取的长度
        private int subTextCount = 20;
        /// <summary>
        /// Text length handed to each nested goods control, separate from SubTextCount, which
        /// limits the class name; unlike SubTextCount it has no range check.
        /// </summary>
        private int goodsSubTextCount = 20;  
        // 商品类别的编号
        private string classID = "";
        // 是否关联显示该分类的子类
        private bool showSubClass = true;
        // 关联显示商品条数
        private int goodsTopNumber = 5;
        // 关联商品简介显示中截取字数
        private int introTextCount = 20;                
        #endregion

        #region 客户控件可暴露属性。
        /// <summary>
        /// 设置显示一个商品的模式（用户控件名）。
        /// </summary>
        public string ShowMode
        {
            get { return showMode; }
            set { showMode = value; }
        }
        /// <summary>
        /// 指定简略模式下截取文字的个数。
        /// </summary>
        public int SubTextCount
        {
            get { return subTextCount; }
            // Values outside 1–499 are ignored; this length truncates the class name in each class
            // link.
            set { if (value > 0 && value < 500) subTextCount = value; }
        }
        /// <summary>
        /// 指定简略模式下截取文字的个数。
        /// </summary>
        public int TitleLength
        {

            // Alias of SubTextCount, with the same field and check.
            get { return SubTextCount; }
            set { SubTextCount = value; }
        }
        /// <summary>
        /// 类别中显示的产品简介中显示的文字个数。
        /// </summary>
        public int GoodsSubTextCount
        {
            get
            {
                return goodsSubTextCount;
            }
            set
            {
                goodsSubTextCount = value;
            }
        }


        /// <summary>
        /// 指定显示类别的编号。
        /// 可以设置多个编号，用“，”隔开。
        /// 设置后显示为父级类别。
        /// 如果设置是多个编号则显示多个父类别。
        /// </summary>
        public string ClassID
        {
            get { return classID; }
            // InitData overwrites this with only the first valid ID, so reading it after Load
            // gives one ID even when several were set.
            set { classID = value; }
        }

        /// <summary>
        /// 指定是否显示该分类的子类。
        /// 注：只有设置了单个编号的情况下这个属性设置才有效。
        /// </summary>
        public bool ShowSubClass
        {
            get { return showSubClass; }
            // With several IDs, true still shows only the children of the first one.
            set { showSubClass = value; }
        }
        /// <summary>
        /// 指定关联显示的商品条数。
        /// </summary>
        public int GoodsTopNumber
        {
            get { return goodsTopNumber; }
            // Passed to GetChildGoods as the count for each class's nested list.
            set { goodsTopNumber = value; }
        }
        /// <summary>
        /// 指定简略显示方式中关联的商品显示的文字个数。
        /// </summary>
        public int IntroTextCount
        {
            get { return introTextCount; }
            set { introTextCount = value; }
        }
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();
        }

        #region InitData 读取类别信息
        private void InitData()
        {
            // The gcid query value is used only when no ClassID was set in markup or code; a set
            // ClassID wins.
            if (this.ClassID == "" && Request.QueryString["gcid"] != null)
                this.ClassID = Request.QueryString["gcid"].ToString();

            gc = new Components.Business.GoodsSort();
            string[] cids = ClassID.Split(',');
            //去除非法的cid(编号)
            for (int i = 0; i < cids.Length; i++)
            {
                // Any entry that Sit.IsInt rejects becomes an empty string, so the loop below can
                // drop it, e.g. "3,abc,5" becomes "3", "", "5".
                if (!Sit.IsInt(cids[i]))
                {
                    cids[i] = "";
                }
            }
            //移除数组中顺序相同的多余项，只保留一项，解决在ClassID="1,2"，数据库中存在cid为1的多余项时将显示2次类别的情况
            int tempCount = 0;
            // Repeats until the length stops changing, collapsing ",," and dropping empty entries
            // each pass. E.g. "1,x,,2" gives "1,2" with length 2.
            while (tempCount != cids.Length)
            {
                tempCount = cids.Length;
                string tempids = string.Join(",", cids).Replace(",,", ",");
                cids = tempids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

            }


            if (cids.Length > 0)
            {
                // Only the first cleaned ID is kept in ClassID. With none left it becomes "0", so
                // the conversion below gets either a value that passed Sit.IsInt or "0".
                ClassID = cids[0];
            }
            else
            {
                ClassID = "0";
            }

            DataTable Goods;
            //是否显示下级类别
            if (ShowSubClass)
            {
                if (Explain != null)
                {
                    Explain.Text = "显示ＩＤ为" + ClassID + "的商品类别的子类别";
                }
                // Passes that single ID and 200 to GetChilds; the Explain label, when the skin has
                // one, names that ID.
                Goods = gc.GetChilds(Convert.ToInt32(ClassID), 200);
            }
            else
            {
                int[] cidint;
                string cidstrs;
                if (cids.Length > 0)
                {
                    // Each remaining entry is converted for GetGoodsClassByIDs, e.g. "3,abc,5"
                    // yields {3, 5} and Explain reads "3,5".
                    cidint = new int[cids.Length];
                    int i;
                    for (i = 0; i < cids.Length; i++)
                    {
                        cidint[i] = Convert.ToInt32(cids[i]);
                    }
                    cidstrs = string.Join(",", cids);
                }
                else
                {
                    // With no valid ID, the class list is requested for {0}.
                    cidint = new int[1] { 0 };
                    cidstrs = "0";
                }

                if (Explain != null)
                {
                    Explain.Text = "显示ＩＤ为" + cidstrs + "的商品类别";
                }

                Goods = gc.GetGoodsClassByIDs(cidint);
            }

            if (GoodsSortRepeater != null)
            {
                // Binding raises ItemDataBound for each class row, and GoodsSortDataBound uses gc,
                // so gc must already be set, as it is above.
                this.GoodsSortRepeater.DataSource = Goods;
                GoodsSortRepeater.DataBind();
            }
            if (GoodsSortDataList != null)
            {
                GoodsSortDataList.DataSource = Goods;
                GoodsSortDataList.DataBind();
            }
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
            if (GoodsSortRepeater != null)
            {
                GoodsSortRepeater.ItemDataBound += new RepeaterItemEventHandler(this.GoodsSortRepeater_ItemDataBound);
            }
            if (GoodsSortDataList != null)
            {
                GoodsSortDataList.ItemDataBound += new DataListItemEventHandler(this.GoodsSortDataList_ItemDataBound);
            }
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 数据列表控件
        /// </summary>
        protected System.Web.UI.WebControls.Repeater GoodsSortRepeater;
        /// <summary>
        /// 数据列表控件
        /// </summary>
        protected System.Web.UI.WebControls.DataList GoodsSortDataList;
        /// <summary>
        /// 一个商品类别的超级连接控件
        /// </summary>
        protected System.Web.UI.WebControls.HyperLink GoodsSortLink;

        #region ItemDataBound 指定方法
        // 刀片绑定方法 GoodsSortRepeater GoodsListRepeater
        private void GoodsSortRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // DataItem is null for header and footer rows; it is only used inside the check below.
            DataRowView _drv = (DataRowView)e.Item.DataItem;
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                HyperLink hl = null;
                hl = (HyperLink)e.Item.FindControl("GoodsSortLink");

                this.GoodsSortDataBound(_drv, hl, e.Item.FindControl("GoodsList"));
            }
        }

        /// <summary>
        /// Truncates the class name to SubTextCount and links it to the class page with a "../../"
        /// prefix, then fills the row's nested goods list when the template has one.
        /// </summary>
        private void GoodsSortDataBound(DataRowView _drv, HyperLink hl, Control GoodsList)
        {
            // 显示类别名称
            if (hl != null)
            {
                hl.Text = Sit.Left(_drv["classname"].ToString(), SubTextCount);
                hl.NavigateUrl = "../../" + UrlLink.GetGoodClassLink(_drv["ClassID"].ToString());
            }

            // 关联显示商品
            if (GoodsList != null)
            {
                // 读取关联商品
                DataTable Goods = gc.GetChildGoods(Convert.ToInt32(_drv["ClassID"]), GoodsTopNumber);

                // The nested control must be a DataList or a Repeater; anything else fails the
                // Repeater cast.
                if (GoodsList is DataList)
                {
                    DataList tmpDL = (DataList)GoodsList;
                    // The handler is attached before DataBind so each nested goods row is filled
                    // as it binds; each class row's template holds its own nested control, so the
                    // handler is added once per nested list.
                    tmpDL.ItemDataBound += new DataListItemEventHandler(dl_ItemDataBound);
                    tmpDL.DataSource = Goods;
                    tmpDL.DataBind();
                }
                else
                {
                    Repeater tmpDL = (Repeater)GoodsList;
                    tmpDL.ItemDataBound += new RepeaterItemEventHandler(r_ItemDataBound);
                    tmpDL.DataSource = Goods;
                    tmpDL.DataBind();
                }
            }
        }

        // 刀片绑定方法 GoodsSortDataList
        private void GoodsSortDataList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            DataRowView _drv = (DataRowView)e.Item.DataItem;
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                HyperLink hl = null;
                hl = (HyperLink)e.Item.FindControl("GoodsSortLink");

                this.GoodsSortDataBound(_drv, hl, e.Item.FindControl("GoodsList"));
            }
        }


        // 刀片绑定方法 GoodsListRepeater GoodsListRepeater GoodsListDataList
        private void r_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Panel agoods = (Panel)e.Item.FindControl("AGoods");
                this.GoodsDataBound((DataRowView)e.Item.DataItem, agoods);
            }
        }
        /// <summary>
        /// Loads ShowMode and fills it from the goods row, then sets the intro length from
        /// IntroTextCount and the text length from GoodsSubTextCount before adding it to the row's
        /// AGoods panel. The loaded control must derive from AGood.
        /// </summary>
        private void GoodsDataBound(DataRowView _drv, Panel agoods)
        {
            AGood ag = (AGood)this.LoadControl(ShowMode);   //加载一个商品的显示模式用户控件
            ag.LoadGoodsInfo(_drv);
            ag.IntroTextCount = IntroTextCount;
            ag.SubTextCount = GoodsSubTextCount;
            agoods.Controls.Add(ag);
        }
        private void dl_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Panel agoods = (Panel)e.Item.FindControl("AGoods");
                this.GoodsDataBound((DataRowView)e.Item.DataItem, agoods);
            }
        }
        #endregion
    }
}
