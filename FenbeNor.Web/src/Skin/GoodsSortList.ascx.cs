/*
 * Renders a list of product classes either as the top-level classes, as the single class named by
 * the gcid query value, or as a full two-layer menu built in the browser. OnInit attaches the row
 * handlers and the Load handler. Page_Load then calls InitData, which fetches a DataTable and
 * binds it to whichever of the repeater or data list the skin supplies. Each bound row goes
 * through DataBound, which fills the class and RSS links and loads a ChildClass control into the
 * row's ChildClass panel. Output is cached for 300 seconds per distinct gcid value.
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
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
    /// <summary>
    /// 商品类别父列表
    /// </summary>
    [PartialCaching(300, "gcid", null, null)]
    public class GoodsSortList : CalveLiaControl, ILinkStyle
    {
        protected DataList GoodsSortDataList = null;
        protected Repeater GoodsSortRepeater = null;
        private bool onlyShowTwoLayer = false;
        private int listCount = 0; //显示父级列表的数量
        private int parentID = 0;

        private int subTextCount = 0;
        /// <summary>
        /// These two values are only handed on to each row's ChildClass control; they have no
        /// getters and stay 0 unless a setter is called.
        /// </summary>
        private int childListCount = 0;
        private int childSubTextCount = 0;

        /// <summary>
        /// Write-only, and outside two-layer mode InitData overwrites parentID with gcid before
        /// reading it, so a value set here does not change which classes are listed.
        /// </summary>
        public int ParentID
        {
            set
            {
                this.parentID = value;
            }
        }

        //显示分类的多少
        public int ListCount
        {
            get { return listCount; }
            set { listCount = value; }
        }

        //显示子分类截取文字的长度
        public int SubTextCount
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }
        //即将废弃，推荐使用SubTextCount
        public int TitleLength
        {
            get { return subTextCount; }
            set { subTextCount = value; }
        }

        //链接的父级是否打开一个新窗口
        private bool flag;
        /// <summary>
        /// The same flag is also passed to every ChildClass control as Flag, so parent and child
        /// links open the same way.
        /// </summary>
        public bool TargetBlank
        {
            set
            {
                this.flag = value;
            }
        }

        public int ChildListCount
        {
            set
            {
                this.childListCount = value;
            }
        }

        //显示子级分类截取文字的长度
        public int ChildSubTextCount
        {
            set
            {
                this.childSubTextCount = value;
            }
        }

        // 是否只显示两层动态菜单
        public bool OnlyShowTwoLayer
        {
            set
            {
                this.onlyShowTwoLayer = value;
            }
            get
            {
                return this.onlyShowTwoLayer;
            }
        }

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();
        }

        private void InitData()
        {
            // 0 means unset and becomes a 12-character limit for the class names.
            if (subTextCount == 0)
            {
                subTextCount = 12;
            }
            GoodsSort goodsSort = new GoodsSort();
            DataTable dt;
            if (OnlyShowTwoLayer)
            {
                // Two-layer mode reads up to 1000 classes under root 0 and ignores gcid, building
                // the menu client-side from the script registered below.
                dt = goodsSort.GetChildClass(0, 1000, false);
                // The "GoodsSort" key registers the block once per page even if several instances
                // are placed on it.
                this.Page.RegisterClientScriptBlock("GoodsSort", goodsSort.GetListForScript() + "<script>var onlyShowTowLayer = true;var goodsSortFileName=\"" + UrlLink.GetGoodsSortLink("$classid$") + "\";</script><script src='js/foreShowJC.js'></script><script src='js/CyvoriaClass.js'></script>");
            }
            else
            {
                // gcid 0 lists the top classes up to ListCount; any other value lists only that
                // class itself, whose children come from the ChildClass control.
                int gcid = Convert.ToInt32(Request.QueryString["gcid"]);

                // For example, ?gcid=7 gives parentID 7 and a table holding only class 7, while a
                // missing gcid gives 0 and the top level; a non-numeric gcid throws
                // FormatException.
                parentID = gcid;

                if (parentID == 0)
                {
                    dt = goodsSort.GetChildClass(parentID, ListCount, false);
                }
                else
                {
                    dt = goodsSort.GetGoodsClassByIDs(new int[] { parentID });
                }

            }

            // Both binders are called; the skin can supply either control.
            BinderRepeater(GoodsSortRepeater, dt);
            BinderRepeater(GoodsSortDataList, dt);
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit and attaches row handlers only to whichever
        /// of the two list controls is non-null at that moment. It also sets the control's ID to
        /// "GoodsLi".
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 激发 Load 事件，完成控件创建后即会执行此方法
        /// </summary>
        private void InitializeComponent()
        {

            if (GoodsSortRepeater != null)
            {
                GoodsSortRepeater.ItemDataBound += new RepeaterItemEventHandler(GoodsLi_ItemDataBound);
            }
            if (GoodsSortDataList != null)
            {
                GoodsSortDataList.ItemDataBound += new DataListItemEventHandler(GoodsDataList_ItemDataBound);
            }

            this.ID = "GoodsLi";
            this.Load += new System.EventHandler(this.Page_Load);
        }
        // 在主repeat控件内有重子菜单的repeat控件
        private void GoodsLi_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator rows carry no DataRowView, so only data rows reach
            // DataBound.
            if ((ListItemType.Item == e.Item.ItemType) || (ListItemType.AlternatingItem == e.Item.ItemType))
            {
                DataBound((DataRowView)e.Item.DataItem,
                    (HtmlAnchor)e.Item.FindControl("ClassName"),
                    (Panel)e.Item.FindControl("ChildClass"),
                    (HyperLink)e.Item.FindControl("Rss"));
            }
        }

        /// <summary>
        /// Shared by both row handlers, so the repeater and the data list render each class row the
        /// same way; the three controls are whatever FindControl returned for the row.
        /// </summary>
        private void DataBound(DataRowView _drv, HtmlAnchor className, Panel childClass, HyperLink h)
        {
            string _name = _drv["ClassName"].ToString();
            // flag decides whether the class link opens a new window.
            BinderHtmlAnchor(className, _name, "../../" + UrlLink.GetGoodClassLink(_drv["ClassID"].ToString()), this.subTextCount, this.flag, _name);
            // The RSS link is built from the same ClassID as the class link, with no text given.
            BinderHyperLink(h, null, "../../" + UrlLink.GetGoodsClassRssLink(_drv["ClassID"].ToString()), true);
            if (childClass != null)
            {
                // Each parent row gets its own ChildClass control, which receives the child count,
                // text length and the two-layer flag.
                ChildClass childClassShowMode = (ChildClass)LoadControl("ChildClass.ascx");
                // ClassID must hold an integer or Convert.ToInt32 throws while the row binds.
                childClassShowMode.ParentID = Convert.ToInt32(_drv["ClassID"]);
                childClassShowMode.Flag = this.flag;
                childClassShowMode.ListCount = this.childListCount;
                childClassShowMode.SubTextCount = this.childSubTextCount;
                // HaveMenu mirrors OnlyShowTwoLayer, so each child list knows which of the two
                // modes the parent list is in.
                childClassShowMode.HaveMenu = this.OnlyShowTwoLayer;
                childClass.Controls.Add(childClassShowMode);
            }
        } 
        /// <summary>
        /// Same row handling as GoodsLi_ItemDataBound, routed through DataBound.
        /// </summary>
        private void GoodsDataList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if ((ListItemType.Item == e.Item.ItemType) || (ListItemType.AlternatingItem == e.Item.ItemType))
            {
                DataBound((DataRowView)e.Item.DataItem,
                    (HtmlAnchor)e.Item.FindControl("ClassName"),
                    (Panel)e.Item.FindControl("ChildClass"),
                    (HyperLink)e.Item.FindControl("Rss"));
            }
        }
    }
}
