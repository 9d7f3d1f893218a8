/*
 * Sets up the home page. Page_Load turns off SmartNavigation and checks that a footer is present,
 * either as the MainFooter field or anywhere in the control tree; when none is found it calls
 * Sit.ExecuteNoFooter. InitData then writes the page title, description and keywords from the
 * site's basic configuration, and PageType reports 1 to the base class.
 */
namespace FenbeNor.Web.Skin
{
    using System;
    using System.Web;
    using System.Web.UI;

    using FenbeNor.Components;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.WebBase;


    public class Index : CalveLiaControlFullPage
    {
        private void Page_Load(object sender, System.EventArgs e)
		{ 
            Page.SmartNavigation=false;
            // The recursive search runs only when the MainFooter field is null.
            if (this.MainFooter == null&&!CheckFooter(this.Controls))
            {
                Sit.ExecuteNoFooter();
            }

            InitData();
        }
        /// <summary>
        /// Depth-first search that stops at the first MainFooterBase; an empty collection gives
        /// false. E.g. with a footer inside a panel, the panel is not a footer, so its children are
        /// searched, the footer is found and true is passed back up every level.
        /// </summary>
        private bool CheckFooter(ControlCollection controls)
        {
            bool result = false;
            foreach (Control item in controls)
            {
                if (item is MainFooterBase)
                {
                    result = true;
                    break;
                }
                result = CheckFooter(item.Controls);
                if (result)
                {
                    break;
                }
            }
            return result;
        }

        private void InitData()
        {
            //读取标题、描述和关键词
            BinderTitle(Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexTitle].ToString());
            BinderDescription(Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexDescription].ToString());
            BinderKeywords(Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.IndexMetaKeywords].ToString());

        }
        protected MainFooter MainFooter;

        protected override int PageType
        {
            get
            {
                return 1;
            }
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
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
