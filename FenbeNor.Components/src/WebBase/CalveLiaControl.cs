/*
 * Base class for front-end user controls. On Load it fills a fixed set of optional Literal fields
 * with list links and the shop name. It also offers Binder helpers that derived controls call to
 * push values into controls a given template may or may not contain; each helper does nothing when
 * its control is null. The admin object and the skin language are fetched lazily on first access
 * and cached for the control instance. OnInit attaches Page_Load to Load through
 * InitializeComponent before calling the base, so every derived control gets this binding.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Configs;

namespace FenbeNor.Components.WebBase{
    
	/// <summary>
	/// 前台用户控件基类
	/// </summary>
	public class CalveLiaControl : System.Web.UI.UserControl
	{
		protected DataRowView drv;
		protected DataView dataView;
		/// <summary>
		/// Each instance starts with its own empty table; drv and dataView start null.
		/// </summary>
		protected DataTable dt=new DataTable();

        private Business.Admin currentAdmin;
        /// <summary>
        /// The first read builds the admin and loads it from the cookie. Later reads on the same
        /// instance reuse it, so the cookie is read at most once per control.
        /// </summary>
        protected Business.Admin CurrentAdmin { get { if (currentAdmin == null) InitCurrentAdmin(); return currentAdmin; } }

        private void InitCurrentAdmin()
        {
            // The object must exist before InitFromCookie fills it, so these two steps cannot be
            // reordered.
            currentAdmin = new FenbeNor.Components.Business.Admin();
            currentAdmin.InitFromCookie();
        }

        #region 开始声明的常用控件
        /// <summary>
        /// Each field is assigned only when the template declares a control with the same ID;
        /// otherwise it stays null, which is why BinderControl tests each one.
        /// </summary>
        protected Literal RecommendGoodsMoreLink;
        protected Literal NewGoodsMoreLink;
        protected Literal SaleGoodsMoreLink;
        protected Literal BulletinMoreLink;

        protected Literal ShopName;
        
        #endregion

        /// <summary>
        /// Cache for the Language property; it stays null until that property is first read.
        /// </summary>
        private Utility.SkinLanguage.StageLanguage language;	

		private void Page_Load(object sender, System.EventArgs e)
		{
            // Runs on every Load, postbacks included, so these links are rebuilt on each request.
            BinderControl();
		}

        /// <summary>
        /// 绑定控件
        /// </summary>
        private void BinderControl()
        {
            // The three goods links differ only in the argument passed to
            // UrlLink.GetGoodsCenterLink: "1", "0" and null.
            if (RecommendGoodsMoreLink != null)
                RecommendGoodsMoreLink.Text = UrlLink.GetGoodsCenterLink("1");

            if (SaleGoodsMoreLink != null)
                SaleGoodsMoreLink.Text = UrlLink.GetGoodsCenterLink("0");

            if (NewGoodsMoreLink != null)
                NewGoodsMoreLink.Text = UrlLink.GetGoodsCenterLink(null);

            if (BulletinMoreLink != null)
                BulletinMoreLink.Text = UrlLink.GetBulletinListLink("1");

            // The shop name comes from the current basic configuration, not from this control's
            // own data.
            if (ShopName != null)
                ShopName.Text = FenbeNor.Components.Configs.BasicConfig.Current.ShopName;
        }

		protected override void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs first so the Load handler is attached before the base class
			// continues the control's life cycle.
			base.OnInit(e);
            
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.Load += new System.EventHandler(this.Page_Load);
		}

		#region Skin Language
		/// <summary>
		/// 调用当前皮肤语言变量
		/// </summary>
		protected Utility.SkinLanguage.StageLanguage Language
		{
			get
			{
				// Reads StageLanguage.Current once and keeps that instance for later reads on this
				// control.
				if(language==null)
					language=Utility.SkinLanguage.StageLanguage.Current;
				return language;
			}
		}

        /// <summary>
        /// 将已转换过的内容直接放入控件中
        /// </summary>
        /// <param name="lt"></param>
        /// <param name="content"></param>
        protected void BinderLiteral(Literal lt, string content)
        {
            if (lt != null)
                lt.Text = content;
        }

        /// <summary>
        /// 将content顶部count的数据取出添加到lt中
        /// </summary>
        /// <param name="lt"></param>
        /// <param name="content"></param>
        /// <param name="count"></param>
        protected void BinderLiteral(Literal lt, string content, int count)
        {
            if (lt != null)
            {
                 // content is cut to count characters through Sit.Left before it is shown; a null
                 // Literal skips the cut entirely.
                 content= Sit.Left(content, count);
                 lt.Text = content;
            }
                
        }

        /// <summary>
        /// 用来绑定输入框中的值
        /// </summary>
        /// <param name="tb"></param>
        /// <param name="content"></param>
        protected void BinderTextBox(TextBox tb,string content)
        {
            if(tb!=null)
                tb.Text=content;
        }

        /// <summary>
        /// 绑定商品详细-缺货商品超级链接
        /// </summary>
        /// <param name="ha"></param>
        protected void BinderHtmlAnchorConfirmLackGoods(System.Web.UI.HtmlControls.HtmlAnchor ha)
        {
            if (ha != null)
            {
                // The link gets an empty HRef, and its onclick returns the result of the confirm
                // dialog. Returning false from onclick cancels the navigation, so the click goes
                // nowhere once the dialog is dismissed.
                ha.HRef = "";
                ha.Attributes.Add("onclick", "return confirm('" + FenbeNor.Components.Utility.SkinLanguage.StageLanguage.Current.ShowGoods_LackGoods + "')");
            }
        }

        /// <summary>
        /// 绑定商品详细-加入收藏超级链接
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="href"></param>
        protected void BinderHtmlAnchorFavorite(System.Web.UI.HtmlControls.HtmlAnchor ha, string href, string title)
        {
            if (ha != null)
            {
                // Fills the $GoodsURL$ and $GoodsName$ placeholders in the onclick script the
                // template already carries. The attribute must exist, since Replace is called on
                // its value.
                ha.Attributes["onclick"] = ha.Attributes["onclick"].Replace("$GoodsURL$", href).Replace("$GoodsName$", title);
                ha.HRef = href;
            }
        }

        /// <summary>
        /// 用来绑定页面中的HtmlAnchor超级链接
        /// href为空则为 #1,否则绑定真实超级链接,isblank == true为浏览器最上层,否则为 _self
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="href"></param>
        /// <param name="isblank"></param>
        protected void BinderHtmlAnchor(System.Web.UI.HtmlControls.HtmlAnchor ha, bool isblank, string href, string title)
        {
            // Every short overload funnels into the six-argument version with count -1, meaning
            // the text is not trimmed.
            BinderHtmlAnchor(ha, null,  href,-1,  isblank, title);
        }

        /// <summary>
        /// 去HTML超级链接，用于图片链接
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="hRef"></param>
        protected void BinderHtmlAnchor(System.Web.UI.HtmlControls.HtmlAnchor ha, string hRef)
        {
            if (ha != null)
            {
                ha.HRef = hRef;
            }
        }

        /// <summary>
        /// 用来绑定页面中的HtmlAnchor超级链接
        /// href为空则为 #1,否则绑定真实超级链接,isblank == true为浏览器最上层,否则为 _self
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="href"></param>
        /// <param name="isblank"></param>
        protected void BinderHtmlAnchor(System.Web.UI.HtmlControls.HtmlAnchor ha, string href, bool isblank)
        {
            BinderHtmlAnchor(ha, null, href, -1, isblank, null);
        }

        /// <summary>
        /// 绑定html的a标记
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="innerText"></param>
        /// <param name="href"></param>
        /// <param name="isblank"></param>
        protected void BinderHtmlAnchor(System.Web.UI.HtmlControls.HtmlAnchor ha, string innerText, string href, bool isblank)
        {
            BinderHtmlAnchor(ha, innerText, href, -1, isblank, null);
        }

        /// <summary>
        /// 绑定html类型的a标记
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="innerText"></param>
        /// <param name="href"></param>
        /// <param name="isblank"></param>
        /// <param name="title"></param>
        protected void BinderHtmlAnchor(System.Web.UI.HtmlControls.HtmlAnchor ha, string innerText, string href, bool isblank, string title)
        {
            BinderHtmlAnchor(ha, innerText, href, -1, isblank, title);
        }

        /// <summary>
        /// 用来绑定页面中的HtmlAnchor超级链接
        /// href为空则为 #1,否则绑定真实超级链接,isblank == true为浏览器最上层,否则为 _self
        /// innerTextTopCount为innerText的最多取计数,-1为不设置,不填写此项则不设置
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="href"></param>
        /// <param name="isblank"></param>
        /// <param name="innerText"></param>
        protected void BinderHtmlAnchor(System.Web.UI.HtmlControls.HtmlAnchor ha, string innerText, string href, int innerTextTopCount, bool isblank)
        {
            BinderHtmlAnchor(ha, innerText, href, innerTextTopCount, isblank, null);
        }

        /// <summary>
        /// 用来绑定页面中的HtmlAnchor超级链接
        /// href为空则为 #1,否则绑定真实超级链接,isblank == true为浏览器最上层,否则为 _self
        /// innerTextTopCount为innerText的最多取计数,-1为不设置,不填写此项则不设置
        /// </summary>
        /// <param name="ha"></param>
        /// <param name="href"></param>
        /// <param name="isblank"></param>
        /// <param name="innerText"></param>
        protected void BinderHtmlAnchor(System.Web.UI.HtmlControls.HtmlAnchor ha, string innerText, string href, int innerTextTopCount, bool isblank, string title)
        {
            if (ha != null)
            {
                // Only an empty string becomes "#1". A null href is not equal to "", so it is
                // assigned as null.
                if (href != "")
                    ha.HRef = href;
                else
                    ha.HRef = "#1";

                // Both -1 and 0 mean no trimming; any other count passes the text through
                // Sit.Left. A null innerText leaves the template's text untouched.
                if (innerText != null && innerTextTopCount != -1 && innerTextTopCount != 0)
                    ha.InnerText = Sit.Left(innerText, innerTextTopCount);
                else if (innerText != null)
                    ha.InnerText = innerText;

                // A null title leaves any title already in the template in place.
                if (title != null)
                    ha.Attributes.Add("title",title);

                // When isblank is false, the target is left as the template set it, not reset to
                // _self.
                if (isblank)
                    ha.Target = "_blank";
            }
        }

        /// <summary>
        /// 用来绑定LinkButton中的命令参数为commandArgument
        /// </summary>
        /// <param name="lb"></param>
        /// <param name="commandArgument"></param>
        protected void BinderLinkButton(LinkButton lb, string commandArgument)
        {
            if (lb != null)
            {
                lb.CommandArgument = commandArgument;
            }
        }

        /// <summary>
        /// 用来绑定RadioButton中的text属性
        /// </summary>
        /// <param name="radioButton"></param>
        /// <param name="text"></param>
        protected void BinderRadioButton(RadioButton radioButton, string text, bool _checked)
        {
            if (radioButton != null)
            {
                radioButton.Checked = _checked;
                radioButton.Text = text;
            }
        }

        /// <summary>
        /// 用来绑定Repeater
        /// </summary>
        /// <param name="repeater"></param>
        /// <param name="dataView"></param>
        protected void BinderRepeater(Repeater repeater, object dataView)
        {
            if (repeater != null)
            {
                // DataBind is called right after the source is set, so the repeater renders the
                // data during this call.
                repeater.DataSource = dataView;
                repeater.DataBind();
            }
        }

        /// <summary>
        /// 用来绑定DataList
        /// </summary>
        /// <param name="repeater"></param>
        /// <param name="dataView"></param>
        protected void BinderRepeater(DataList repeater, object dataView)
        {
            if (repeater != null)
            {
                repeater.DataSource = dataView;
                repeater.DataBind();
            }
        }

        /// <summary>
        /// 用DataTable绑定Repeater
        /// </summary>
        /// <param name="repeater"></param>
        /// <param name="dataTable"></param>
        protected void BinderRepeater(Repeater repeater, DataTable dataTable)
        {
            if (repeater != null)
            {
                repeater.DataSource = dataTable;
                repeater.DataBind();
            }
        }

        /// <summary>
        /// 绑定一个HtmlImage，src是html中的src属性
        /// </summary>
        /// <param name="img"></param>
        /// <param name="src"></param>
        protected void BinderHtmlImage(System.Web.UI.HtmlControls.HtmlImage img, string src)
        {
            // Empty strings mean not set, so only Src changes here.
            BinderHtmlImage(img, src, "", "","");
        }

        /// <summary>
        /// 绑定一个HtmlImage，src是html中的src属性
        /// title为当鼠标移动到图片上时显示的提示
        /// </summary>
        /// <param name="img"></param>
        /// <param name="src"></param>
        /// <param name="title"></param>
        protected void BinderHtmlImage(System.Web.UI.HtmlControls.HtmlImage img, string src, string title)
        {
            BinderHtmlImage(img, src, "", "", title);
        }

        /// <summary>
        /// 绑定一个HtmlImage，src是html中的src属性
        /// 如果height、width和title为""则不设置，否则设置
        /// </summary>
        /// <param name="img"></param>
        /// <param name="src"></param>
        /// <param name="height"></param>
        /// <param name="width"></param>
        /// <param name="title"></param>
        protected void BinderHtmlImage(System.Web.UI.HtmlControls.HtmlImage img, string src, string height, string width, string title)
        {
            if (img != null)
            {
                img.Src = src;
                // Only "" skips a value. A non-numeric string makes Convert.ToInt32 throw
                // FormatException, which propagates to the caller.
                if (height != "")
                    img.Height = Convert.ToInt32(height);
                if (width != "")
                    img.Width = Convert.ToInt32(width);
                if (title != "")
                    img.Alt = title;
            }
        }

        /// <summary>
        /// 对页面中的超级链接控件进行绑定，ImageSrc是可选项，如果为空则使用模板中自带的
        /// text表示 超级链接的文字
        /// href表示 页面中的超级链接
        /// isBlank表示 是否需要重现打开一个窗口
        /// </summary>
        /// <param name="text"></param>
        /// <param name="href"></param>
        /// <param name="isBlank"></param>
        protected void BinderHyperLink(HyperLink hyperLink, string href, string imageSrc, bool isBlank, string text)
        {
            if (hyperLink != null)
            {
                // null keeps what the template set, but an empty string overwrites it; the same
                // holds for NavigateUrl and Text below.
                hyperLink.ImageUrl = imageSrc == null ? hyperLink.ImageUrl : imageSrc;
                hyperLink.NavigateUrl = href == null ? hyperLink.NavigateUrl : href;
                // The title attribute is added from text before the null check that guards Text.
                hyperLink.Attributes.Add("title", text);
                hyperLink.Text = text == null ? hyperLink.Text : text;
                if (isBlank)
                    hyperLink.Target = "_blank";
            }
        }

        protected void BinderHyperLink(HyperLink hyperLink, string href)
        {
            // Changes only the URL and keeps the template's image, text and target.
            BinderHyperLink(hyperLink, href, null, false, null);
        }

        protected void BinderHyperLink(HyperLink hyperLink, string text, string href, bool isBlank)
        {
            BinderHyperLink(hyperLink, href, null, isBlank, text);
        }
        #endregion

        /// <summary>
        /// 设置DataGrid无数据样式
        /// </summary>
        /// <param name="e"></param>
        /// <param name="dataGrid"></param>
        /// <param name="noDataText"></param>
        protected void SetNoDataStyle(DataGridItemEventArgs e, DataGrid dataGrid, string noDataText)
        {
            // When the grid has no items, the item passed in becomes a single message cell. Cell 0
            // spans Count - 1 columns and the other cells are hidden; for example, a row of 4
            // cells gives ColumnSpan 3.
            if (dataGrid.Items.Count == 0)
            {
                e.Item.Cells[0].CssClass = "List_Footer_NoData";
                e.Item.Cells[0].ColumnSpan = e.Item.Cells.Count - 1;
                e.Item.Cells[0].Text = noDataText;
                // The first column is made visible so the message cell shows even if that column
                // is normally hidden.
                dataGrid.Columns[0].Visible = true;
                for (int i = 1; i < e.Item.Cells.Count; i++)
                {
                    e.Item.Cells[i].Visible = false; 
                }
            }
            else
            {
                // When the grid has rows, the item passed in is hidden instead, so the message row
                // never appears alongside data.
                e.Item.Visible = false;
            }
        }
	}
}
