/*
 * Lets a signed-in member list their gift certificates and activate a new one by number and
 * identifying code. The user is loaded from the cookie on every request into the field u, because
 * Submit_Click needs u.ID. The list is bound on the first load and again after a successful
 * activation, and GCList_ItemDataBound fills each row's literals.
 */
using System;
using System.Data;
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using System.Web.UI.WebControls;


namespace FenbeNor.Web.Skin
{
    /// <summary>
    /// MemberGiftCertificate 的摘要说明。
    /// </summary>
    public class MemberGiftCertificate : CalveLiaControlFullPage
    {
        #region 页面控件
        protected TextBox IdentifyingCode;	
        protected Button Submit;
        protected Repeater GCList;
		protected TextBox GCNumber;
		protected Literal CurrentUser;
        #endregion

        private User u;

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN： 该调用是 ASP.NET Web 窗体设计器所必需的。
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
            this.GCList.ItemDataBound += new RepeaterItemEventHandler(GCList_ItemDataBound);
            this.Submit.Click += new System.EventHandler(this.Submit_Click);
            this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

        private void Page_Load(object sender, System.EventArgs e)
        {
            u = new User();
            u.InitFromCookie();
            if (!IsPostBack)
            {
                InitData();
            }
        }
        private void InitData()
        {
			BinderLiteral(CurrentUser, User.GetUserCookie(1));
			DataTable dt = u.GetUserGiftCertificate();
			// A null result becomes an empty table, so the repeater binds with no rows instead of
			// failing.
			if(dt == null)
				dt = new DataTable();

            GCList.DataSource = dt;
			GCList.DataBind();

        }



        private void Submit_Click(object sender, System.EventArgs e)
        {
            GiftCertificate gc = new GiftCertificate(GCNumber.Text);
            // Activation is refused when the certificate reports an error or its identifying code
            // is not exactly the typed text. The comparison is ordinal, so case and spaces matter.
            if (gc.HaveError || gc.IdentifyingCode != IdentifyingCode.Text)
            {
                MessageBox.Show(this.Page, Language.Member_GiftCertificate_NumberError);
            }
            else
            {
                // On success the list is rebound before the message is shown, so the new
                // certificate already appears.
                bool result = gc.AddUser(u.ID, true);
                if (result)
                {
                    InitData();
                    MessageBox.Show(this.Page, Language.Member_GiftCertificate_Activation);
                }
                else
                {
                    MessageBox.Show(this.Page, Language.Member_GiftCertificate_NoActivation);
                }


            }
        }
        private void GCList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {

            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                DataRowView drv = (DataRowView)e.Item.DataItem;

                BinderLiteral((Literal) e.Item.FindControl("gcNumber"), drv["GCNumber"].ToString());
                BinderLiteral((Literal) e.Item.FindControl("gcName"), drv["GCName"].ToString());
                // Only the amount goes through Sit.GetMoneyString; the other columns are shown in
                // their raw string form.
                BinderLiteral((Literal) e.Item.FindControl("gcMoney"), Sit.GetMoneyString(drv["GCMoney"].ToString()));
                BinderLiteral((Literal) e.Item.FindControl("endTime"), drv["EndTime"].ToString());
                BinderLiteral((Literal) e.Item.FindControl("gcCount"), drv["gcCount"].ToString());
            }
        }
    }
}
