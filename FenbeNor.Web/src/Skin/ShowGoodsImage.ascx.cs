/*
 * Lists a goods item's small images in a repeater and/or a data list, giving each image
 * client-side handlers keyed by a running position number. The host sets Images and PageName and
 * then calls BinderData. BinderData attaches the ItemDataBound handlers, binds the images, and
 * only then registers the imgs script whose entries the handlers appended to sb during binding.
 */
using System;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;
using System.Web.UI.WebControls;
using System.Text;

namespace FenbeNor.Web.Skin
{
    /// <summary>
    ///		ShowGoodsImage 的摘要说明。
    /// </summary>
    public class ShowGoodsImage : CalveLiaControl
    {
        private bool isBigImage;
        public bool IsBigImage
        {
            get { return isBigImage; }
            set
            {
                isBigImage = value;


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

        }
        #endregion
        private string[] images = null;
        protected Repeater GoodsImagesRepeater;
        private Goods g;
        protected Literal GoodsImages;

        /// <summary>
        /// Selects which client handlers each image gets; when left unset, images call showBigImage
        /// on the same page.
        /// </summary>
        private GoodsImagePageName pageName = GoodsImagePageName.ShowGoodsPage;
        /// <summary>
        /// Running image position shared by both handlers. If both controls are bound, the data
        /// list continues the numbering: with 3 images, the repeater gets 0–2 and the data list
        /// gets 3–5.
        /// </summary>
        private int Index = 0;
        /// <summary>
        /// Collects one imgs entry per bound image; BinderData emits it after binding.
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        protected System.Web.UI.WebControls.DataList GoodsImagesDataList;
        public string[] Images
        {
            get { return this.images; }
            set { this.images = value; }
        }

        public GoodsImagePageName PageName
        {
            get { return pageName; }
            set { pageName = value; }
        }



        /// <summary>
        /// Must run after Images and PageName are set; the handlers are attached before binding so
        /// that every item passes through them.
        /// </summary>
        public void BinderData()
        {

            // A blank Goods instance, used only to turn each image name into a small-image URL.
            this.g = new Goods();

            if (GoodsImagesRepeater != null)
            {
                this.GoodsImagesRepeater.ItemDataBound += new RepeaterItemEventHandler(GoodsImagesRepeater_ItemDataBound);
            }
            BinderRepeater(GoodsImagesRepeater, images);
            if (GoodsImagesDataList != null)
            {
                this.GoodsImagesDataList.ItemDataBound += new DataListItemEventHandler(GoodsImagesDataList_ItemDataBound);
            }
            BinderRepeater(this.GoodsImagesDataList, images);
            // Registered after both bindings, so sb holds all entries; a later registration under
            // the key "imgs" on the same page is ignored.
            this.Page.RegisterClientScriptBlock("imgs",
                "<script>var imgs = new Array();" 
                + this.sb.ToString() + "</script>");
        }

        private void GoodsImagesRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Only data rows are handled. A row without a GoodsImage image still advances Index.
            if (e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem)
            {

                #region 更改需求取消了SmallImages方法，将之处理为数组
                string gif = e.Item.DataItem.ToString();
                Image img = e.Item.FindControl("GoodsImage") as Image;
                if (img != null)
                {
                    // Example: the first image adds imgs['img0'] = '<its client id>'.
                    this.sb.Append("imgs['img" + this.Index + "'] = '" + img.ClientID + "';");
                    img.ImageUrl = g.GetSmallImgUrlForControl(gif);
                    // ShowGoodsPage calls a local function. GoodsImagePage calls functions on the
                    // parent window, passes this window, and marks the image with inImgList. Any
                    // other value adds no handlers.
                    switch (pageName)
                    {
                        case GoodsImagePageName.ShowGoodsPage:
                            img.Attributes["onclick"] = "showBigImage(" + this.Index + ")";
                            break;
                        case GoodsImagePageName.GoodsImagePage:
                            img.Attributes["onclick"] = "parent.showBigImageForGoodsImagePage(" + this.Index + ",window)";
                            img.Attributes["onmouseover"] = "parent.imageOver(" + this.Index + ",window)";
                            img.Attributes["onmouseout"] = "parent.imageOut(" + this.Index + ",window)";
                            img.Attributes["inImgList"] = "true";
                            break;
                    }
                }
                #endregion

                // Index is advanced after use, so the first image is numbered 0.
                this.Index = this.Index + 1;//控制将首位设为0开始
            }
        }

        private void GoodsImagesDataList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Same handling as the repeater handler, continuing the same Index sequence.
            if (e.Item.ItemType == ListItemType.Item | e.Item.ItemType == ListItemType.AlternatingItem)
            {

                #region 更改需求取消了SmallImages方法，将之处理为数组
                string gif = e.Item.DataItem.ToString();
                Image img = e.Item.FindControl("GoodsImage") as Image;
                if (img != null)
                {
                    this.sb.Append("imgs['img" + this.Index + "'] = '" + img.ClientID + "';");
                    img.ImageUrl = g.GetSmallImgUrlForControl(gif);
                    switch (pageName)
                    {
                        case GoodsImagePageName.ShowGoodsPage:
                            img.Attributes["onclick"] = "showBigImage(" + this.Index + ")";
                            break;
                        case GoodsImagePageName.GoodsImagePage:
                            img.Attributes["onclick"] = "parent.showBigImageForGoodsImagePage(" + this.Index + ",window)";
                            img.Attributes["onmouseover"] = "parent.imageOver(" + this.Index + ",window)";
                            img.Attributes["onmouseout"] = "parent.imageOut(" + this.Index + ",window)";
                            img.Attributes["inImgList"] = "true";
                            break;
                    }
                }
                #endregion

                this.Index = this.Index + 1;//控制将首位设为0开始
            }
        }

    }
}
