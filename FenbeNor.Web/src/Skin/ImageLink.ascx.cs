/*
 * Shows a list of picture links. Page_Load asks Link.GetPicLink for ListCount entries and binds
 * them to ImgLinkList, and each row's anchor and image are filled from LinkUrl, LinkName and
 * LinkTitle. PartialCaching keeps the rendered output for 300 seconds, so new links appear only
 * after the cache expires.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.Security;

    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using FenbeNor.Components;
    using System.Data;

    using FenbeNor.Components.WebBase;
    using FenbeNor.Components.Business;

    /// <summary>
    ///    图片链接控件。
    /// </summary>
    [PartialCaching(300)]
    public class ImageLink : CalveLiaControl, IListData
    {
        private int listCount = 0;
        private void Page_Load(object sender, System.EventArgs e)
        {
            InitData();
        }
        private void InitData()
        {
            // A ListCount of 0, the default, means 10 entries.
            if (listCount == 0)
            {
                listCount = 10;
            }

            Link ssl = new Link();
            this.BinderRepeater(ImgLinkList, ssl.GetPicLink(listCount));
        }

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
            this.ImgLinkList.ItemDataBound += new RepeaterItemEventHandler(this.ImgLinkList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        protected Repeater ImgLinkList;
        

        private void ImgLinkList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;
                HtmlAnchor ImageLinkUrl = (HtmlAnchor)e.Item.FindControl("ImageLinkUrl");
                this.BinderHtmlAnchor(ImageLinkUrl, drv["LinkUrl"].ToString(), true);

                HtmlImage ImageLink = (HtmlImage)e.Item.FindControl("ImageLink");
                string imageUrl = drv["LinkName"].ToString().Replace("\\", "/");
                if (imageUrl.Length > 1 && imageUrl[0] == '/')
                {
                    imageUrl = "../../" + imageUrl.Substring(1);
                }
                this.BinderHtmlImage(ImageLink, imageUrl, "31", "88", drv["LinkTitle"].ToString());
                
            }
        }

        public int ListCount
        {
            get { return listCount; }
            set { listCount = value; }
        }

    }
}
