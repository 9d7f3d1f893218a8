/*
 * Shows a goods item's images on their own page. It loads the goods by the gid query value and,
 * when the template has a ShowGoodsImage control, sets the title, hands that control the small
 * images, and writes a script with the goods ID, starting index and big-image URLs before binding.
 * The ShowGoods.js include is registered only once per page.
 */
using System;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using System.Web.UI.WebControls;

namespace FenbeNor.Web.Skin
{
    /// <summary>
    ///		GoodsImage 的摘要说明。
    /// </summary>
    public class GoodsImage : CalveLiaControl
    {
        protected ShowGoodsImage ShowGoodsImage;
        protected Literal HeaderTitle;

        private int id = 0;
        private int index = 0;
        private Goods g;

        #region 加载数据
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
            this.Load += new System.EventHandler(this.GoodsImage_Load);
        }

        #endregion

        private void GoodsImage_Load(object sender, System.EventArgs e)
        {
            this.InitData();
            if (!this.Page.IsClientScriptBlockRegistered("FunctionJS"))
            {
                this.Page.RegisterClientScriptBlock("FunctionJS", "<script src=\"Js/ShowGoods.js\"></script>");
            }
        }

        private void InitData()
        {
            this.id = (int)Sit.GetID((object)Request.QueryString["gid"]);
            // Starting image position, taken from the index query value and written into the page
            // script.
            this.index = (int)Sit.GetID((object)Request.QueryString["index"]);

            this.g = new Goods(id);
            if (this.ShowGoodsImage != null)
            {
                BinderLiteral(HeaderTitle, g.Name + "-" + Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.ShopName].ToString());
                this.ShowGoodsImage.PageName = GoodsImagePageName.GoodsImagePage;
                this.ShowGoodsImage.Images = g.SmallImages;

                // Example: with run folder "shop" and BigImgUrl "/a.jpg|/b.jpg", the script gets
                // "/shop/a.jpg|/shop/b.jpg"; with an empty folder the prefix is dropped.
                string imgSavePath="/"+ FenbeNor.Components.Sit.RunFolderName;
                if (imgSavePath == "/")
                {
                    imgSavePath = "";
                }

                this.Page.RegisterClientScriptBlock("bigImages",
                    "<script>var goodsID = " 
                    + this.g.ID 
                    + ";var index = " 
                    + this.index 
                    + ";var bigImages = \""
                    + imgSavePath
                    + this.g.BigImgUrl.Replace("|", "|" + imgSavePath) 
                    + "\".split(\"|\");downLoadImage()</script>");
                this.ShowGoodsImage.BinderData();
            }
        }
        #endregion
    }
}
