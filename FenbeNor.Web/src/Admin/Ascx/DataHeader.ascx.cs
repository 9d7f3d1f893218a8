/*
 * Attaches an empty Page_Load to the Load event during OnInit, so this control adds no server-side
 * behavior beyond its base UserControl.
 */
namespace FenbeNor.Web.Admin.Ascx
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    /// <summary>
    ///		DataHeader 的摘要说明。
    /// </summary>
    public class DataHeader : UserControl
    {
        private void InitializeComponent()
        {
            base.Load += new EventHandler(this.Page_Load);
        }

        private void Page_Load(object sender, EventArgs e)
        {
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }
    }
}
