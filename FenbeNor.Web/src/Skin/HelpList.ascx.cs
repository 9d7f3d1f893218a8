/*
 * Lists the help entries of one help class, chosen by the id query value, a page at a time.
 * Page_Load fetches the class's rows through Help.GetClassHelp and hands them, with a pager, to
 * Pagination, which binds TitleList. TitleList_ItemDataBound then fills each row's link, title and
 * text preview. With no rows, the current-help panel is hidden and a "no help" message is shown
 * instead.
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
    using FenbeNor.Components.Utility;

    using FenbeNor.Components.WebBase;
    using FenbeNor.Components.Business;

    public class HelpList : CalveLiaControlFullPage
    {
        protected Panel Paging;
        protected Literal PageNumber;
        protected Literal PageSize;//每页显示行数
        protected System.Web.UI.WebControls.Repeater TitleList;
        protected Panel CurrentHelp;
        protected System.Web.UI.WebControls.Literal NoHelp;
        protected Panel InexistenceHelp;

        private void Page_Load(object sender, System.EventArgs e)
        {
            
            //获取分类编号
            string requestClassId = Request.QueryString["id"];
            // Sit.GetID turns the raw query value into the class number used for both the lookup
            // and the paging links.
            int classId = Sit.GetID(requestClassId);
            
            
            Help onLineHelp = new Help();
            dt = onLineHelp.GetClassHelp(classId);

            if (dt != null && dt.Rows.Count > 0)
            {
                //生成分页导航
                Paging.Controls.AddAt(0, Pagination.Paging());

                // Page size and page number come from the text of two Literals in the markup, so
                // both must hold integer text or Convert.ToInt32 throws.
                Pagination p = new Pagination();
                p.PageSize = Convert.ToInt32(PageSize.Text);
                p.PageNumber = Convert.ToInt32(PageNumber.Text);
                // The help-class link is built with "$Page$" in place of the page number and given
                // to RepeaterDataBind together with the Paging panel.
                p.RepeaterDataBind(this.TitleList, dt.DefaultView, Paging, UrlLink.GetHelpClassLink(classId.ToString(), "$Page$"));
            }
            else
            {
                CurrentHelp.Visible = false;
                InexistenceHelp.Visible = true;
                NoHelp.Text = Language.HelpCenter_NotHaveHelp;
            }
        }
        private void TitleList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                drv = (DataRowView)e.Item.DataItem;

                HtmlAnchor HelpLink = (HtmlAnchor)e.Item.FindControl("HelpLink");
                this.BinderHtmlAnchor(HelpLink, "../../" + UrlLink.GetHelpLink(drv["HelpID"].ToString()), true);
                
                Literal Title = (Literal)e.Item.FindControl("HelpTitle");
                this.BinderLiteral(Title, drv["HelpTitle"].ToString());

                Literal Content = (Literal)e.Item.FindControl("HelpContent");
                // HTML is stripped before the 200-character cut, so the limit counts visible text
                // and no tag is cut in half.
                this.BinderLiteral(Content, Sit.Left(Sit.DeHtml(drv["HelpContent"].ToString()), 200));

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
            this.TitleList.ItemDataBound += new RepeaterItemEventHandler(this.TitleList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
    }
}
