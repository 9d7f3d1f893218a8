/*
 * Lists the online payment methods and lets an admin toggle which ones are the default. It also
 * edits the account, key and intro of the method chosen by the id query value. Page_Load parses
 * that id on every request into onlinePayID, which the binding and Save_Click both read. With a
 * positive id, the edit panel is shown and filled from the same OnlinePay object that supplied the
 * list. Saving updates that method and redirects to the page without an id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;


namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// AdminOnlinePay 的摘要说明。
    /// </summary>
    public class AdminOnlinePay : FenbeNor.Components.WebBase.CalveLiaAdminPage
    {
        protected TextBox OnlineAccount;
        protected TextBox OnlinePayKey;
        protected TextBox OnlineIntro;
        protected Button Save;
        /// <summary>
        /// Zero means no method is selected for editing. The value is parsed fresh on each request,
        /// not kept in view state.
        /// </summary>
        int onlinePayID = 0;
        protected Label OnlinePayName;
        protected Panel OnlinePayEdit;
        protected DataGrid OnlinePayInfo;

        #region Page_Load
        private void Page_Load(object sender, EventArgs e)
        {
            // A missing id gives 0. A non-numeric id makes Convert.ToInt32 throw.
            onlinePayID = Request.QueryString["id"] == null ? 0 : Convert.ToInt32(Request.QueryString["id"]);

            if (!IsPostBack)
            {
                OnlinPayDataBind();
            }
        }
        #endregion
		
		#region OnInit
        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
            //检查是否有操作权限
            IsHaveAuth();
        }
        #endregion
		
		#region Web Form Designer generated code
        private void InitializeComponent()
        {
            this.OnlinePayInfo.ItemCommand += new DataGridCommandEventHandler(OnlinePayInfo_ItemCommand);
            this.OnlinePayInfo.ItemDataBound += new DataGridItemEventHandler(OnlinePayInfo_ItemDataBound);
            this.Save.Click += new EventHandler(Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

		#region 检查链接用户是否有操作权限
		/// <summary>
		/// 检查链接用户是否有操作权限
		/// </summary>
		private void IsHaveAuth()
		{
            CheckAuth(AuthorityName.PayMethod);
		}
		#endregion
		
		#region OnlinPayDataBind 绑定在线支付方式
        /// <summary>
        /// 绑定在线支付方式
        /// </summary>
        private void OnlinPayDataBind()
        {
            // One object built from onlinePayID supplies both the grid's table and the edit
            // fields, so with id 0 only the list is used.
            OnlinePay ci = new OnlinePay(onlinePayID);
            Dt = ci.GetOnlinePay();
            
            OnlinePayInfo.DataSource = Dt;
            OnlinePayInfo.DataBind();

            if (onlinePayID > 0)
            {
                OnlinePayEdit.Visible = true;
                OnlinePayName.Text = ci.Name;
                OnlineAccount.Text = ci.Account;
                OnlinePayKey.Text = ci.Key;
                OnlineIntro.Text = ci.OnlineIntro;
            }
        }
		#endregion

		#region OnlinePayInfo_ItemDataBound
        private void OnlinePayInfo_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                DataRowView Drv = (DataRowView)e.Item.DataItem;
                // The first control in cell 3 is the default-toggle button. Its CommandArgument
                // gets OnlinePayID so OnlinePayInfo_ItemCommand can load that method.
                LinkButton IsDefaultLinkBtn = (LinkButton)e.Item.Cells[3].Controls[0];
                IsDefaultLinkBtn.CommandArgument = Drv["OnlinePayID"].ToString();
                IsDefaultLinkBtn.Text = Sit.ImgState(Convert.ToBoolean(Drv["IsDefault"]));

                if (Drv["OnlineAccount"].ToString() == "")
                {
                    e.Item.Cells[1].Text = "暂无帐户信息";
                }
                if (Drv["Onlinekey"].ToString() == "")
                {
                    e.Item.Cells[2].Text = "暂无帐户密钥";
                }
                // When both account and key are empty, the onclick shows an alert and returns
                // false, which cancels the postback, so the toggle does not run for that row.
                if (Drv["OnlineAccount"].ToString() == "" && Drv["Onlinekey"].ToString() == "")
                {
                    IsDefaultLinkBtn.Attributes.Add("onclick", "alert('请单击修改按钮,加入支付信息');return false;window.location='AdminOnlinePay.aspx?id=" + IsDefaultLinkBtn.CommandArgument + "';");

                }

            }
        }
		#endregion
		
		#region OnlinePayInfo_ItemCommand
		private void OnlinePayInfo_ItemCommand(object source, DataGridCommandEventArgs e)
		{
            // Every grid command is treated as a toggle of IsDefault for the method whose id is in
            // CommandArgument.
            OnlinePay ci = new OnlinePay(Convert.ToInt32(e.CommandArgument));
            ci.IsDefault = !ci.IsDefault;
            ci.Update();
            OnlinPayDataBind();
		}
        #endregion
		
		#region Save_Click 保存信息
        private void Save_Click(object sender, EventArgs e)
        {
            // Without an id in the URL, the save does nothing.
            if (onlinePayID != 0)
            {
                OnlinePay ci = new OnlinePay(onlinePayID);
                ci.Account = OnlineAccount.Text;
                ci.Key = OnlinePayKey.Text;
                ci.OnlineIntro = OnlineIntro.Text;
                ci.Update();
                // The redirect target has no id, so the next request parses onlinePayID as 0 and
                // does not refill the edit fields.
                MessageBox.ShowAndRedirect(Page, "修改成功", "AdminOnlinePay.aspx");
            }
        }
        #endregion
    }
}
