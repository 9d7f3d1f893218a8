/*
 * Manages the gift-certificate rewards of one sales promotion: each row pairs a minimum spend with
 * a certificate given once that spend is reached. The type query parameter picks the action. Type
 * 0 fills the certificate drop-down, the header and the grid on first load and emits script
 * variables. Types 1, 2 and 3 insert, delete or change a row from query-string values. Requests
 * name certificates by GCNumber, and each action looks the certificate up so that
 * SalesPromotionResult stores and matches its numeric ID.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
    public partial class EditSalesPromotionGC : CalveLiaControl
    {
        protected System.Web.UI.WebControls.Literal SPName;
        protected System.Web.UI.WebControls.Literal StartTime;
        protected System.Web.UI.WebControls.DropDownList gcList;
        protected System.Web.UI.WebControls.DataGrid SPList;
        protected System.Web.UI.WebControls.Literal EndTime;

        private SalesPromotion sp;
        private void Page_Load(object sender, System.EventArgs e)
        {
            sp = new SalesPromotion(Convert.ToInt32(Request.QueryString["spid"]));

            int actionType = Sit.GetID(Request.QueryString["type"]);
            switch (actionType)
            {
                case 0: // 正常显示
                    if (!IsPostBack)
                    {
                        this.InitGCDDL();
                        this.InitSalesPromotionAttrible();
                        this.InitSalesPromotionGC();
                        Script();
                    }
                    break;
                case 1: // 插入
                    this.InsertData();
                    break;
                case 2: // 删除
                    this.DeleteData();
                    break;
                case 3: // 修改
                    this.UpdateData();
                    break;
            }
        }

        private void Script()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<script language = 'javascript'>");
            // gcList, spid and tableId become JavaScript globals so client script can find the
            // drop-down and the grid by their rendered IDs.
            sb.Append("var gcList = '" + gcList.ClientID + "';\n");
            sb.Append("var spid = " + sp.ID.ToString() + ";\n");
            sb.Append("var tableId ='" + SPList.ClientID + "';\n");
            sb.Append("</script>");
            this.Page.RegisterStartupScript("script", sb.ToString());
        }

        /// <summary>
        /// Lists every certificate returned by GetGiftCertificates, showing GCName and posting
        /// GCNumber as the value.
        /// </summary>
        private void InitGCDDL()
        {
            GiftCertificate gc = new GiftCertificate();
            DataTable gdt = gc.GetGiftCertificates();
            this.gcList.DataSource = gdt;
            this.gcList.DataTextField = "GCName";
            this.gcList.DataValueField = "GCNumber";
            this.gcList.DataBind();
        }

        private void InitSalesPromotionAttrible()
        {
            this.SPName.Text = sp.Name;
            if (sp.Enabled)
            {
                this.SPName.Text += " (<font color='red'>开启</font>)";
            }
            else
            {
                this.SPName.Text += " (<font color='red'>关闭</font>)";
            }
            this.StartTime.Text = sp.StartTime.ToString();
            this.EndTime.Text = sp.EndTime.ToString();
        }
        /// <summary>
        /// 初始化促销的商品
        /// </summary>
        private void InitSalesPromotionGC()
        {
            SalesPromotionResult spr = new SalesPromotionResult();
            dt = spr.GetSalesPromotionResultsFromDataTable(this.sp);
            if (dt == null)
            {
                dt = new DataTable();
            }
            this.SPList.DataSource = dt;
            this.SPList.DataBind();
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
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
            this.SPList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.SPList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        private void SPList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                // Reads MinConsumeMoney and GCName from the bound DataRowView, so the result table
                // must contain both columns. The amount also fills the row's MinMoney box. Both
                // row buttons defer to client functions whose return value decides whether the
                // postback happens.
                DataRowView data = (DataRowView)e.Item.DataItem;
                string minMoney = data["MinConsumeMoney"].ToString();
                string gcName = data["GCName"].ToString();
                e.Item.ToolTip = "当消费满" + minMoney + "元时,即可赠送 " + gcName + " 礼券一张!";

                TextBox mM = (TextBox)e.Item.FindControl("MinMoney");
                mM.Text = minMoney;

                Button update = (Button)e.Item.FindControl("update");
                update.Attributes["onclick"] = "return updateRow(this)";

                update = (Button)e.Item.FindControl("del");
                update.Attributes["onclick"] = "return delRow(this)";
            }
        }

        /// <summary>
        /// 插入数据
        /// </summary>
        private void InsertData()
        {
            try
            {
                // ToString on a missing gcNumber throws, and the catch below logs it. The
                // certificate's ID, not its number, is stored as the row's Result.
                String gcNumber = Request.QueryString["gcNumber"].ToString();
                decimal minMoney = Convert.ToDecimal(Request.QueryString["minMoney"]);
                GiftCertificate gc = new GiftCertificate(gcNumber);
                SalesPromotionResult spr = new SalesPromotionResult();
                spr.SPID = this.sp.ID;
                spr.Result = gc.ID;
                spr.MinConsumeMoney = minMoney;
                spr.Insert();
            }
            catch (Exception exp)
            {
                SFile.AppendLog(exp.GetBaseException().ToString());
            }
        }

        /// <summary>
        /// Removes the row for this promotion and the certificate named by gcNumber. It has no
        /// try/catch, so any exception here propagates to the page instead of being logged.
        /// </summary>
        private void DeleteData()
        {
            String gcNumber = Request.QueryString["gcNumber"].ToString();
            GiftCertificate gc = new GiftCertificate(gcNumber);
            SalesPromotionResult spr = new SalesPromotionResult(this.sp.ID, gc.ID);
            spr.Delete();
        }

        /// <summary>
        /// Only the minimum spend changes; the row is located by the promotion ID and the
        /// certificate ID resolved from gcNumber.
        /// </summary>
        private void UpdateData()
        {
            try
            {
                decimal minMoney = Convert.ToDecimal(Request.QueryString["minMoney"]);
                String gcNumber = Request.QueryString["gcNumber"].ToString();
                GiftCertificate gc = new GiftCertificate(gcNumber);
                SalesPromotionResult spr = new SalesPromotionResult(this.sp.ID, gc.ID);
                spr.MinConsumeMoney = minMoney;
                spr.Update();
            }
            catch (Exception exp)
            {
                SFile.AppendLog(exp.GetBaseException().ToString());
            }
        }
    }
}
