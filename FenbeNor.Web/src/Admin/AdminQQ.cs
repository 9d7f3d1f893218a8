/*
 * Admin page with a Load handler wired to an empty Page_Load, so it runs only the base admin
 * page's behaviour.
 */
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using System;

namespace FenbeNor.Web.Admin
{

    public class AdminQQ : CalveLiaAdminPage
    {
        private void Page_Load(object sender, EventArgs e)
        {
        }

        #region Web Form Designer generated code
        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            this.Load += new EventHandler(this.Page_Load);
        }
        #endregion
    }
}
