/*
 * Menu of help categories. On load it binds the rows from HelpClass.GetHelpClass to ClassList, and
 * each item's ClassLink anchor shows ClassName and links to its class by ClassID.
 * PartialCaching(300) lets ASP.NET cache the rendered output for 300 seconds, so the bind does not
 * rerun while a cached copy is served.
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
    /// 帮助左菜单，调用了HelpClass类
    /// </summary>
    [PartialCaching(300)]
    public class HelpLeftMenu : CalveLiaControl
    {
        /// <summary>
        /// 添加名为ClassList的Repeater控件
        /// </summary>
        protected Repeater ClassList = null;
        protected HtmlAnchor ClassLink = null;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            InitData();
        }

        private void InitData()
        {
            HelpClass mHelpClass = new HelpClass();
            BinderRepeater(ClassList, mHelpClass.GetHelpClass());
        }

        /// <summary>
        /// The item handler is attached before the Load handler, so it is ready when Page_Load
        /// binds ClassList.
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
            this.ClassList.ItemDataBound += new RepeaterItemEventHandler(this.ClassList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void ClassList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if ((ListItemType.Item == e.Item.ItemType) || (ListItemType.AlternatingItem == e.Item.ItemType))
            {
                drv = (DataRowView)e.Item.DataItem;
                HtmlAnchor HelpLink = (HtmlAnchor)e.Item.FindControl("ClassLink");
                BinderHtmlAnchor(HelpLink, drv["ClassName"].ToString(), "../../" + UrlLink.GetHelpClassLink(drv["ClassID"].ToString()), false);
            }
        }
    }
}
