/*
 * Shows the child categories of the goods category named by the "gcid" query value. The parent
 * shows as an anchor, and each repeater row shows a category link and an RSS link. Page_Load calls
 * InitData, which replaces zero settings with defaults and, only when gcid is present and not
 * empty, binds the parent anchor and the child rows. When ShowChild is true, each row is bound
 * again through DataBound. DataBound sets the row's anchor with the TargetBlank setting and alt
 * text, and adds a ChildClass01.ascx control configured from the child count, child text length,
 * target setting and OnlyShowTwoLayer.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		GoodsClassLeft 的摘要说明。
	/// </summary>
	public class SortListLeft : FenbeNor.Components.WebBase.CalveLiaControl , ILinkStyle , IListData
	{

		protected System.Web.UI.WebControls.Repeater GoodsClassList;
        private bool showChild=false;
        /// <summary>
        /// Maximum number of child rows; InitData replaces 0 with 10.
        /// </summary>
        private int listCount =0;
        private int parentID=0;
        /// <summary>
        /// Maximum title length, shared by SubTextCount and TitleLength; InitData replaces 0 with
        /// 12.
        /// </summary>
        private int subTextCount=10;
        /// <summary>
        /// Number of entries each nested ChildClass control shows.
        /// </summary>
        private int childListCount = 2;
        /// <summary>
        /// Title length used by each nested ChildClass control.
        /// </summary>
        private int childSubTextCount = 10;
        /// <summary>
        /// Set through TargetBlank; it reaches only the anchors bound in DataBound and the nested
        /// controls, not the parent anchor or the first binding of each row.
        /// </summary>
        private bool flag;
        private bool onlyShowTwoLayer=false;

        #region 属性
        /// <summary>
        /// 是否显示下级分类
        /// </summary>
        public bool ShowChild
        {
            get
            {
                return showChild;
            }
            set
            {
                showChild = value;
            }
        }

        /// <summary>
        /// 父ID
        /// </summary>
        public int ParentID
        {
            set
            {
                parentID = value;
            }
        }

        /// <summary>
        /// 显示个数
        /// </summary>
        public int ListCount
        {
            get
            {
                return listCount;
            }
            set
            {
                listCount = value;
            }
        }

        /// <summary>
        /// 显示个数
        /// </summary>
        public int SubTextCount
        {
            get
            {
                return subTextCount;
            }
            set
            {
                subTextCount = value;
            }
        }

        /// <summary>
        /// 最长标题长度
        /// </summary>
        public int TitleLength
        {
            // Reads and writes the same field as SubTextCount.
            get { return subTextCount; }
            set { this.subTextCount = value; }
        }

        /// <summary>
        /// 是否以新窗口打开
        /// </summary>
        public bool TargetBlank
        {
            set
            {
                flag = value;
            }
        }

        /// <summary>
        /// 显示下一级分类的个数
        /// </summary>
        public int ChildListCount
        {
            set
            {
                childListCount = value;
            }
        }

        /// <summary>
        /// 显示下一级分类的长度
        /// </summary>
        public int ChildSubTextCount
        {
            set
            {
                childSubTextCount = value;
            }
        }

        /// <summary>
        /// 只显示两级
        /// </summary>
        public bool OnlyShowTwoLayer
        {
            get
            {
                return onlyShowTwoLayer;
            }
            set
            {
                onlyShowTwoLayer = value;
            }
        }

        protected System.Web.UI.HtmlControls.HtmlAnchor ParentName;
        protected System.Web.UI.HtmlControls.HtmlAnchor ClassRss;
        protected System.Web.UI.HtmlControls.HtmlAnchor ClassName;
        protected System.Web.UI.WebControls.Panel ChildClass;
        #endregion


        #region 事件
        private void Page_Load(object sender, System.EventArgs e)
		{            
            InitData();
        }

        /// <summary>
        /// 数据绑定
        /// </summary>
        private void InitData()
        {
            // The defaults are applied on every load, so setting a count of 0 always means the
            // default value.
            if(listCount==0)
            {
                listCount = 10; 
            }

            if(subTextCount == 0)
            {
                subTextCount = 12;
            }

            // When gcid is null or empty, neither the parent anchor nor the repeater is bound.
            if (this.Request.QueryString["gcid"] !=null && Request.QueryString["gcid"] !="")
            {
                GoodsSort _sort = new GoodsSort(Convert.ToInt32(Request.QueryString["gcid"]));
                // The parent anchor never opens in a new window, whatever TargetBlank is set to.
                BinderHtmlAnchor(ParentName, _sort.Name, "../../" + UrlLink.GetGoodClassLink(_sort.ID.ToString()), subTextCount, false);
                // Child categories of the gcid category are fetched with listCount passed as the
                // limit and bound to the repeater.
                BinderRepeater(GoodsClassList, _sort.GetChildClass(Convert.ToInt32(Request.QueryString["gcid"]), listCount));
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
            this.GoodsClassList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GoodsClassList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
		#endregion

        private void GoodsClassList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;
                HtmlAnchor ClassName = (HtmlAnchor)e.Item.FindControl("ClassName");
                // Each row's link is first bound without the new-window setting; DataBound binds
                // it again when ShowChild is true.
                BinderHtmlAnchor(ClassName, drv["ClassName"].ToString(), "../../" + UrlLink.GetGoodClassLink(drv["ClassID"].ToString()), subTextCount, false);
                // The RSS link is given no text, only a URL for the row's ClassID.
                BinderHyperLink((HyperLink)e.Item.FindControl("ArticleClassRss"), null, "../../" + UrlLink.GetGoodsClassRssLink(drv["ClassID"].ToString()),true);
                //如果显示下级分类
                if (showChild)
                {
                    // The same ClassName anchor is found again and passed on with the row's
                    // ChildClass panel.
                    DataBound((DataRowView)e.Item.DataItem, (HtmlAnchor)e.Item.FindControl("ClassName"), (Panel)e.Item.FindControl("ChildClass"));
                }
            }
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        /// <param name="_drv"></param>
        /// <param name="className"></param>
        /// <param name="childClass"></param>
        private void DataBound(DataRowView _drv, HtmlAnchor className, Panel childClass)
        {

            string Alt = _drv["ClassName"].ToString();
            // This second binding replaces the one made in ItemDataBound, adding the TargetBlank
            // setting and the class name as alt text.
            BinderHtmlAnchor(className, Alt, "../../" + UrlLink.GetGoodClassLink(_drv["ClassID"].ToString()), subTextCount, flag, Alt);
            // A fresh control is loaded for each row, so the rows never share nested list state.
            ChildClass cClass = (ChildClass)LoadControl("ChildClass01.ascx");
            cClass.ParentID = Convert.ToInt32(_drv["ClassID"]);
            cClass.Flag = flag;
            cClass.ListCount = childListCount;
            cClass.SubTextCount = childSubTextCount;
            // OnlyShowTwoLayer reaches the nested control as its HaveMenu setting.
            cClass.HaveMenu = this.OnlyShowTwoLayer;
            // The row template must contain a "ChildClass" panel, otherwise childClass is null
            // here and this call throws.
            childClass.Controls.Add(cClass);
        }
    }
}
