/*
 * Admin page that creates or edits a help entry, choosing between the two by whether the query
 * string carries helpid. On first load it fills the class drop-down from HelpClass and, when
 * editing, loads the Help record into the title, class and editor fields. On postback the Add
 * button either inserts a new Help or updates the existing one and then redirects. The back link
 * and the post-save redirect share the url field, which Page_Load rebuilds on every request so it
 * is set before any click handler runs.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

    using FenbeNor.Components;
    using FenbeNor.Components.WebBase;
    using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;

    /// <summary>
    /// AddHelp 的摘要说明。
    /// </summary>
    public class AddHelp : CalveLiaAdminPage
    {
        protected System.Web.UI.WebControls.RequiredFieldValidator RTitle;
        protected System.Web.UI.WebControls.DropDownList Type;
        protected System.Web.UI.HtmlControls.HtmlInputText Title;
        protected FenbeNor.WebControlLibrary.HtmlEditor Content;
        protected System.Web.UI.HtmlControls.HtmlInputButton Add;
        protected System.Web.UI.WebControls.LinkButton AddClass;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlAnchor GoBack;
		protected System.Web.UI.HtmlControls.HtmlInputHidden funcParam;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;

        /// <summary>
        /// Return address to the help list; when editing it keeps the Page and key query values so
        /// the admin comes back to the same list page and search.
        /// </summary>
        private string url;

        private void Page_Load(object sender, System.EventArgs e)
		{
            this.SmartNavigation = false;
			if(Request.QueryString["helpid"] != null)
			{
				url = "HelpList.aspx?Page="+ Request.QueryString["Page"] + "&key=" + Request.QueryString["key"];
			}
			else
			{
				url = "HelpList.aspx";
			}
			GoBack.HRef = url;
            Content.StyleID = "styleID";
            Content.Width = 600;
            Content.Height = 100;
            Content.FormBar = false;
            Content.CommStyleBar = false;

            // InitType must run before InitData, because InitUpdateData selects the class by
            // searching the drop-down items that InitType binds.
            if (!IsPostBack)
            {
                InitType();
                InitData();
            }
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        private void InitData()
        {
            if (Request.QueryString["helpid"] != null)
            {
                // Without helpid nothing is loaded and the form stays blank for a new entry.
                this.InitUpdateData(Convert.ToInt32(Sit.IsNumericForTry(Request.QueryString["helpid"], "10")));
            }
        }

        /// <summary>
        /// 初始化修改信息
        /// </summary>
        /// <param name="id"></param>
        private void InitUpdateData(int id)
        {
            Help helpInfo = new Help(id);

            this.Title.Value = helpInfo.Title;
            // The class is selected only when a matching item exists; assigning a SelectedValue
            // that is not in the bound list would throw, so a help whose ClassID has no listed
            // class keeps the default selection.
            for (int i = 0; i < this.Type.Items.Count; i++)
            {
                if (this.Type.Items[i].Value == helpInfo.ClassID.ToString())
                {
                    this.Type.SelectedValue = helpInfo.ClassID.ToString();
                    break;
                }
            }
            Content.Text = helpInfo.Content;
            // Only the caption changes here; Add_ServerClick decides between insert and update
            // from helpid, not from this text.
            Add.Value = "修改";
        }

        /// <summary>
        /// 初始化类型
        /// </summary>
        private void InitType()
        {
            Components.Business.HelpClass hc = new Components.Business.HelpClass();
            // Dt keeps the class table; ClassName is shown and ClassID becomes each item's value.
            Dt = hc.GetHelpClass();
            Type.DataSource = Dt;
            Type.DataTextField = "ClassName";
            Type.DataValueField = "ClassID";
            Type.DataBind();
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // The AdminHelp authority check runs during OnInit, ahead of Page_Load and the click
            // handlers.
            IsHaveAuth();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Add.ServerClick += new System.EventHandler(this.Add_ServerClick);
            this.AddClass.Click += new System.EventHandler(this.AddClass_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }


        private void IsHaveAuth()
        {
            this.CheckAuth(AuthorityName.AdminHelp);
        }

        private void Add_ServerClick(object sender, EventArgs e)
        {
            if (Request.QueryString["helpid"] == null)
            {
                Help helpInfo = new Help();
                helpInfo.ClassID = Convert.ToInt32(Sit.IsNumericForTry(this.Type.SelectedValue, "0"));
                helpInfo.Title = Title.Value;
                helpInfo.Content = Content.Text;
                helpInfo.JoinDate = DateTime.Now;
                helpInfo.Insert();

                // The confirm dialog offers AddHelp.aspx for another entry, with url as the other
                // destination.
                MessageBox.ShowConfirmAndRedirect(this, "帮助添加成功,是否继续添加？", "AddHelp.aspx", this.url);
            }
            else
            {
                // Editing loads the existing record first and overwrites class, title, content and
                // JoinDate, so the join date is reset to the time of the edit.
                Help helpInfo = new Help(Convert.ToInt32(Sit.IsNumericForTry(Request.QueryString["helpid"], "0")));
                helpInfo.ClassID = Convert.ToInt32(Sit.IsNumericForTry(this.Type.SelectedValue, "10"));
                helpInfo.Title = Title.Value;
                helpInfo.Content = Content.Text;
                helpInfo.JoinDate = DateTime.Now;
                helpInfo.Update();
                MessageBox.ShowAndRedirect(this, "操作成功！", this.url);
            }
        }
		
		protected void AddClass_Click(object sender, EventArgs e) 
		{
            Components.Business.HelpClass hc = new Components.Business.HelpClass();
			// The hidden funcParam input supplies the new class name; after the insert, InitType
			// rebinds the drop-down so the new class appears at once.
			hc.Name = funcParam.Value;
			hc.JoinDate = DateTime.Now;
			hc.Insert();

            InitType();
		}
    }
}
