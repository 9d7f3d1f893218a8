/*
 * Lets an administrator add an article or edit an existing one. The ID query-string value picks
 * the mode: zero or missing means a new article. Page_Load checks authority and parses ID and
 * parentID on every request. It fills the class dropdown and the form fields only on the first
 * request, so values posted back are kept. Save_Click builds a fresh Article from the same ID,
 * copies every form field onto it, and then inserts or updates it before redirecting.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// 添加文章（adminPage）
    /// </summary>
    public class AddArticle : CalveLiaAdminPage
    {
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.TextBox ArticleTitle;
        protected FenbeNor.WebControlLibrary.HtmlEditor ArticleContent;
        protected System.Web.UI.WebControls.DropDownList ListArticleClass;
        protected System.Web.UI.WebControls.CheckBox IsTop;
        protected System.Web.UI.WebControls.TextBox KeyWord;
        protected System.Web.UI.WebControls.TextBox Description;
        protected System.Web.UI.WebControls.Button Save;
        private Article ar;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        private ArticleClass arc;

        /// <summary>
        /// Parsed again from the query string on every request, postbacks included, because page
        /// fields do not survive between requests; Save_Click relies on it to choose between insert
        /// and update.
        /// </summary>
        private int articleID = 0;
        private int parentID = 0;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // Set on every request, outside the postback check, so the editor keeps this style
            // after a postback too.
            ArticleContent.StyleID = "styleID";
            CheckAuth(AuthorityName.AdminArticle);
            // A missing ID gives 0, which later means "add"; non-numeric text makes
            // Convert.ToInt32 throw FormatException.
            articleID = (Request.QueryString["ID"] == null) ? 0 : Convert.ToInt32(Request.QueryString["ID"]); //获取文章ID
            parentID = (Request.QueryString["parentID"] == null) ? 0 : Convert.ToInt32(Request.QueryString["parentID"]);//获取父类ID


            if (!IsPostBack)
            {
                LoadArticleClass();
                LoadArticle();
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器
        /// 修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Save.Click += new System.EventHandler(this.Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 加载文章类别
        /// </summary>
        private void LoadArticleClass()
        {
            arc = new ArticleClass();           //创建用于文章分类操作的ArticleClass对象 
            // The parentID from the query string is handed to BinderDropDownList with the class
            // table; a missing parentID passes 0.
            arc.BinderDropDownList(ListArticleClass, arc.GetArticleClassForCompositor(), parentID, true);  //绑定文章类下拉框
        }

        /// <summary>
        /// 加载文章
        /// </summary>
        private void LoadArticle()
        {
            ar = new Article(articleID);
            ArticleTitle.Text = ar.Title;
            KeyWord.Text = ar.Keyword;
            Description.Text = ar.Description;
            ArticleContent.Text = ar.Content;
            IsTop.Checked = ar.IsTop;
            // A non-zero ID on the loaded article switches the button caption to the edit wording.
            if (ar.ID != 0)
            {
                Save.Text = "保存修改";
            }
        }

        /// <summary>
        /// 保存数据
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Save_Click(object sender, System.EventArgs e)
        {
            // Built again from articleID rather than reused, because LoadArticle runs only on the
            // first request and ar is unset on a postback.
            ar = new Article(articleID);                        //创建用于添加与编辑的Article对象
            ar.Title = ArticleTitle.Text;
            ar.ParentID = (ListArticleClass.SelectedValue == null) ? 0 : Convert.ToInt32(ListArticleClass.SelectedValue); //获取ID，写入数据库
            ar.Keyword = KeyWord.Text;
            ar.Description = Description.Text;
            ar.Content = ArticleContent.Text;
            ar.IsTop = Convert.ToBoolean(IsTop.Checked);
            if (articleID == 0)                             //添加文章
            {
                ar.Insert();
                MessageBox.ShowConfirmAndRedirect(this.Page, "文章添加成功，是否继续添加？", "AddArticle.aspx", "adminArticle.aspx");
            }
            else                                            //编辑文章
            {
                ar.Update();
                // The incoming query string is appended unchanged, so the ID and parentID the
                // editor arrived with are carried back to the article list.
                MessageBox.ShowAndRedirect(this.Page, "修改成功", "adminArticle.aspx?" + Request.QueryString);
            }
        }
    }
}
