/*
 * Admin list control that binds the attributes table of one user control into a DataGrid on every
 * request.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business.Control;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    public class ControlAttributesList : CalveLiaControl
    {
        protected DataGrid attList;
        private FenbeNor.Components.Business.Control.UserControl UC;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The user control is chosen by Sit.GetID() with no argument. It is rebuilt and
            // rebound on each load, including postbacks.
            UC = new FenbeNor.Components.Business.Control.UserControl(Sit.GetID());
            InitDataSource();
        }

        private void InitDataSource()
        {
            attList.DataSource = UC.GetAttributesTable();
            attList.DataBind();
        }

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
    }
}
