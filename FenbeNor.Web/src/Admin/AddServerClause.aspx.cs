/*
 * Admin page that edits the site's service clause, a single HTML text held on Config.Current. On
 * first load it sets the editor's toolbars and size and fills it from the config. Save copies the
 * editor text back to the current config, calls Update and shows a message while staying on the
 * page.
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
	///		AddServerClause 的摘要说明。
	/// </summary>
	public class AddServerClause : CalveLiaAdminPage
	{
        protected FenbeNor.WebControlLibrary.HtmlEditor ServerClause;
        protected System.Web.UI.WebControls.Button Save;

        private void Page_Load(object sender, System.EventArgs e)
        {
            this.SmartNavigation = false;
            if (!IsPostBack)
            {
                InitAttributes();
                InitData();
            }
        }
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Access requires the BaseInfoSetting authority, checked during OnInit before Load and
            // Save run.
            CheckAuth(AuthorityName.BaseInfoSetting);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Save.Click += new System.EventHandler(this.Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        /// <summary>
        /// Called only outside postbacks; the editor shows the snap, common style and font bars,
        /// hides the form, insert, table, option and special-character bars, and is sized 600 by
        /// 200.
        /// </summary>
        private void InitAttributes()
        {
            ServerClause.FormBar = false;
            ServerClause.OtherOptionBar = false;
            ServerClause.SpecialCharBar = false;
            ServerClause.Width = 600;
            ServerClause.Height = 200;
            ServerClause.FormBar = false;
            ServerClause.InsertBar = false;
            ServerClause.TableBar = false;
            ServerClause.SnapBar = true;
            ServerClause.SpecialCharBar = false;
            ServerClause.OptionBar = false;
            ServerClause.OtherOptionBar = false;
            ServerClause.CommStyleBar = true;
            ServerClause.FontBar = true;
        }

        private void InitData()
        {
            ServerClause.Text = Config.Current.ServerClause;
        }

        private void Save_Click(object sender, System.EventArgs e)
        {
            // The shared Config.Current object is changed in place and then persisted by Update.
            FenbeNor.Components.Business.Config config = FenbeNor.Components.Business.Config.Current;
            config.ServerClause = ServerClause.Text;
            config.Update();
            MessageBox.Show(this, "保存成功！");
        }


	}
}
