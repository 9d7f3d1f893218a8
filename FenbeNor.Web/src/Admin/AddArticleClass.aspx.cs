/*
 * Adds an article class, or edits one when the id query-string value is non-zero. Page_Load checks
 * authority, parses id and sets the button caption on every request. It fills the name, the
 * visibility flag and the parent dropdown only on the first request. AddClass_Click loads the
 * class again by id, overwrites its name, parent and visibility from the form, and then updates or
 * inserts it before redirecting.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// 添加文章类
    /// </summary>
    public class AddArticleClass : CalveLiaAdminPage
    {
        protected System.Web.UI.WebControls.TextBox ClassName;
        protected System.Web.UI.WebControls.DropDownList ParentID;
        protected System.Web.UI.WebControls.Button AddClass;
        protected System.Web.UI.WebControls.CheckBox IsShow;
        private ArticleClass arc;

        private int classID = 0;

        private void Page_Load(object sender, System.EventArgs e)
        {
            CheckAuth(AuthorityName.AdminArticleClass);
            // The key here is the lower-case "id". A missing value gives 0, meaning a new class,
            // and non-numeric text throws FormatException.
            classID = (Request.QueryString["id"] == null) ? 0 : Convert.ToInt32(Request.QueryString["id"]);
            if (classID != 0)
            {
                // Set outside the postback check so the edit caption still shows after a postback.
                this.AddClass.Text = "修改";
            }
            if (!IsPostBack)
            {
                LoadData();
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
            this.AddClass.Click += new System.EventHandler(this.AddClass_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

        /// <summary>
        /// 加载数据
        /// </summary>
        private void LoadData()
        {
            arc = new ArticleClass(classID);
            ClassName.Text = arc.Name;  //初始化类名
            IsShow.Checked = arc.IsShow;  //初始化是否显示
            Dt = arc.GetArticleClassForCompositor();    //获取类bing数据表
            // Passes the class's stored ParentID together with the table from
            // GetArticleClassForCompositor; unlike AddArticle, no fourth argument is given.
            arc.BinderDropDownList(ParentID, Dt, arc.ParentID);   //绑定下拉菜单列表，绑定时要求将ParentID置为Select值
        }

        /// <summary>
        /// 添加按钮的处理函数，保存修改与添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddClass_Click(object sender, System.EventArgs e)
        {
            arc = new ArticleClass(classID);        //创建ArticleClass用于添加与编辑
            arc.Name = ClassName.Text;
            arc.ParentID = Convert.ToInt32(ParentID.SelectedValue);
            arc.IsShow = IsShow.Checked;
            // Same rule as Page_Load: non-zero edits and zero inserts. The insert path offers a
            // confirm that either reopens this page without an id, giving a blank form, or returns
            // to the class list.
            if (classID != 0)                       //对原有的类进行修改
            {
                arc.Update();                       //调用实体类的修改方法
                MessageBox.ShowAndRedirect(this, "修改成功", "AdminarticleClass.aspx");
            }
            else                                    //对新的文章类进行添加
            {
                arc.Insert();                       //调用实体类的添加方法
                MessageBox.ShowConfirmAndRedirect(this, "添加成功，是否继续添加？", "addarticleClass.aspx", "AdminarticleClass.aspx");
            }
        }
    }
}
