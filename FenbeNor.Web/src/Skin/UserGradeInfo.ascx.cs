/*
 * Shows the current user's email, group name and Jifen value in three literals. LoadData builds a
 * User, fills it with InitFromCookie, and binds the three values; it runs from Page_Load, which
 * InitializeComponent attaches during OnInit.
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
namespace FenbeNor.Web.Skin
{
    public class UserGradeInfo : FenbeNor.Components.WebBase.CalveLiaControl
    {
        protected Literal userName;
        protected Literal groupName;
        protected Literal userJifen;

        private void Page_Load(object sender, System.EventArgs e)
        {
            LoadData();
        }

        private void LoadData()
        {
            User user = new User();
            // The fields are read only after InitFromCookie has run on the new User.
            user.InitFromCookie();
            this.BinderLiteral(userName,user.Email);
            this.BinderLiteral(groupName, user.Group.Name);
            // Jifen is converted to text with ToString before binding.
            this.BinderLiteral(userJifen, user.Jifen.ToString());
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }
    }
}
