/*
 * Code-behind for an advertisement edit control that declares a type list, name, image and link
 * URL boxes, a title, two show radio buttons, a submit button and an HTML editor. Its Page_Load
 * does nothing and no handler is attached to submit, so the controls render with their markup
 * values.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    ///		AdminVertisementEdit 的摘要说明。
    /// </summary>
    public class AdminVertisementEdit : CalveLiaControl
    {
        #region 控件
        protected DropDownList adType;
        protected TextBox name;
        protected TextBox imgUrl;
        protected TextBox linkUrl;
        protected TextBox title;
        protected RadioButton show;
        protected RadioButton show1;
        protected Button submit;
        protected WebControlLibrary.HtmlEditor HtmlEditor1;
        #endregion

        private void Page_Load(object sender, System.EventArgs e)
        {

        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent attaches Page_Load before the base OnInit runs, so the handler is in
        /// place before the Load event fires.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion
    }
}
