/*
 * Routes help requests to one of three skin controls based on the type query value: "2" loads the
 * help list, "3" loads a single help item, and any other value, or no value at all, loads the help
 * center. The page's declared controls are cleared first, so only the chosen control renders.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;


namespace FenbeNor.Web
{
    /// <summary>
    /// 帮助中心
    /// </summary>
    public class HelpCenter : CalveLiaWebPage
    {

        private void Page_Load(object sender, System.EventArgs e)
        {
            LoadControl();
        }

        private void LoadControl()
        {
            this.Controls.Clear();
            Control c;
            string controlName;
            // A missing type takes the same path as an unrecognised one, so the help center is the
            // fallback in both cases.
            if (Request.QueryString["type"] != null)
            {
                // Values are compared as exact strings, so "02" or " 3" fall through to the
                // default.
                switch (Request.QueryString["type"])
                {
                    case "2":
                        controlName = "HelpList.ascx";
                        break;
                    case "3":
                        controlName = "HelpItem.ascx";
                        break;
                    default:
                        controlName = "HelpCenter.ascx";
                        break;
                }
            }
            else
                controlName = "HelpCenter.ascx";
            // controlName is set on every path before this lookup, for example type=3 resolves
            // HelpItem.ascx.
            c = Sit.GetSkinControl(this, controlName);
            this.Controls.Add(c);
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
