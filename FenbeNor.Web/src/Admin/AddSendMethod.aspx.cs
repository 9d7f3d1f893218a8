/*
 * Admin page that creates or edits a shipping method, treating a nonzero Sit.GetID() as edit mode.
 * The SendType index picks the pricing model: index 0 stores one fixed amount, any other index
 * also fills a SendMethodCustom with base money, weight, unit, per-unit and maximum charges,
 * handed to Insert or Update together with the method. A second radio pair decides whether five
 * release-threshold amounts are saved. LoadData reverses Save_Click to fill the form when editing.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;

    using FenbeNor.Components;
    using FenbeNor.Components.WebBase;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.Utility;
	
	/// <summary>
	///		AddSendMethod 的摘要说明。
	/// </summary>    
    public class AddSendMethod : CalveLiaAdminPage
	{
        protected System.Web.UI.WebControls.RadioButton ReleaseType1;
        protected System.Web.UI.WebControls.RadioButton ReleaseType2;
        protected System.Web.UI.WebControls.TextBox MinOrderMoney1;
        protected System.Web.UI.WebControls.TextBox ReleaseCharge;
        protected System.Web.UI.WebControls.TextBox MinOrderMoney2;
        protected System.Web.UI.WebControls.TextBox MaxCharge;
        protected System.Web.UI.WebControls.TextBox MinOrderMoney3;
        protected System.Web.UI.WebControls.TextBox SendMethodWeight;
        protected System.Web.UI.WebControls.TextBox SendMethodUnit;
        protected System.Web.UI.WebControls.TextBox SendMethodPerUnit;
        protected System.Web.UI.WebControls.TextBox SendMethodMaxMoney;
        protected System.Web.UI.WebControls.TextBox SendMethodMoney1;
        protected System.Web.UI.WebControls.TextBox SendMethodMoney2;
        protected System.Web.UI.WebControls.Panel SendMoney1;
        protected System.Web.UI.WebControls.Panel SendMoney2;
        protected System.Web.UI.WebControls.TextBox SendMethodName;
        protected System.Web.UI.WebControls.TextBox SendMethodArea;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Button Save;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.RadioButtonList SendType;

        private void Page_Load(object sender, System.EventArgs e)
		{
            LoadAttring();
            // Data is loaded only on the first request and only when an ID is present, so
            // postbacks keep the values the user typed.
            if (!IsPostBack && Sit.GetID() != 0)
            {
                LoadData();
            }
        }

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
            // The SendMethod authority check runs during OnInit, before Page_Load and the Save
            // handler.
            IsHaveAuth();
        }
        private void InitializeComponent()
        {
            this.SendType.SelectedIndexChanged += new System.EventHandler(this.SendType_SelectedIndexChanged);
            this.Save.Click += new System.EventHandler(this.Save_Click);
            this.Load += new System.EventHandler(this.Page_Load);
        }

        private void IsHaveAuth()
        {
            this.CheckAuth(AuthorityName.SendMethod);
        }

        /// <summary>
        /// Index 0 shows the fixed-price panel and any other index the custom-pricing panel;
        /// LoadData repeats this toggle itself, because setting SelectedIndex in code does not
        /// raise this event.
        /// </summary>
        private void SendType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (SendType.SelectedIndex == 0)
            {
                SendMoney2.Visible = false;
                SendMoney1.Visible = true;
            }
            else
            {
                SendMoney2.Visible = true;
                SendMoney1.Visible = false;
            }
        }

        private void Save_Click(object sender, System.EventArgs e)
        {
            SendMethod sm;
            // An ID of 0 means a new method; the same value chooses Insert or Update at the end.
            int id = (int)Sit.GetID();
            if (id != 0)
            {
                sm = new SendMethod(id);
            }
            else
            {
                sm = new SendMethod();
            }
            // smm is passed to Insert or Update in every case; for type 0 none of its fields are
            // set here.
            SendMethodCustom smm = new SendMethodCustom();
            sm.Name = Sit.GetDefaultValue(SendMethodName.Text, "string");
            sm.Area = Sit.GetDefaultValue(SendMethodArea.Text, "string");
            sm.Type = SendType.SelectedIndex;
            if (sm.Type == 0)
            {
                sm.Money = Convert.ToDecimal(Sit.GetDefaultValue(SendMethodMoney1.Text, "float"));
            }
            else
            {
                sm.Money = Convert.ToDecimal(Sit.GetDefaultValue(SendMethodMoney2.Text, "float"));
                // In the custom model the base money is stored both on the method and on smm.
                smm.Money = sm.Money;
                smm.Weight = Convert.ToSingle(Sit.GetDefaultValue(SendMethodWeight.Text, "float"));
                smm.Unit = Convert.ToSingle(Sit.GetDefaultValue(SendMethodUnit.Text, "float"));
                smm.PerUnit = Convert.ToDecimal(Sit.GetDefaultValue(SendMethodPerUnit.Text, "float"));
                smm.MaxMoney = Convert.ToDecimal(Sit.GetDefaultValue(SendMethodMaxMoney.Text, "float"));
            }
            // Thresholds are read only when ReleaseType2 is checked; otherwise ReleaseType is
            // false and the five threshold properties are left as the SendMethod object holds
            // them.
            if (ReleaseType2.Checked)
            {
                sm.ReleaseType = true;
                sm.MinOrderMoney1 = Convert.ToDecimal(Sit.GetDefaultValue(MinOrderMoney1.Text, "float"));
                sm.ReleaseCharge = Convert.ToDecimal(Sit.GetDefaultValue(ReleaseCharge.Text, "float"));
                sm.MinOrderMoney2 = Convert.ToDecimal(Sit.GetDefaultValue(MinOrderMoney2.Text, "float"));
                sm.MaxCharge = Convert.ToDecimal(Sit.GetDefaultValue(MaxCharge.Text, "float"));
                sm.MinOrderMoney3 = Convert.ToDecimal(Sit.GetDefaultValue(MinOrderMoney3.Text, "float"));
            }
            else
            {
                sm.ReleaseType = false;
            }
            if (id == 0)
            {
                sm.Insert(smm);
                // A new method gets a confirm dialog and an edit gets a plain message; both lead
                // to AdminSendMethod.aspx.
                MessageBox.ShowConfirmRedirect(this, "配送方式添加成功，是否继续添加？", "AdminSendMethod.aspx");
            }
            else
            {
                sm.Update(smm);
                MessageBox.ShowAndRedirect(this, "修改成功", "AdminSendMethod.aspx");
            }
        }

        private void LoadData()
        {
            SendMethod sm = new SendMethod((int)Sit.GetID());
            SendMethodName.Text = sm.Name;
            SendMethodArea.Text = sm.Area;
            // Type is used directly as the list index, so a stored type outside the SendType items
            // would throw here.
            SendType.SelectedIndex = sm.Type;
            if (sm.Type == 0)
            {
                // Fixed money is shown with two decimals, e.g. 8.5 becomes 8.50; the custom fields
                // other than money use plain ToString.
                SendMethodMoney1.Text = sm.Money.ToString("0.00");
            }
            else
            {
                SendMoney1.Visible = false;
                SendMoney2.Visible = true;
                // Custom pricing is read from its own record keyed by the method's ID.
                SendMethodCustom smm = new SendMethodCustom(sm.ID);
                SendMethodMoney2.Text = smm.Money.ToString("0.00");
                SendMethodWeight.Text = smm.Weight.ToString();
                SendMethodUnit.Text = smm.Unit.ToString();
                SendMethodPerUnit.Text = smm.PerUnit.ToString();
                SendMethodMaxMoney.Text = smm.MaxMoney.ToString();
            }
            if (!sm.ReleaseType)
            {
                ReleaseType1.Checked = true;
            }
            else
            {
                ReleaseType2.Checked = true;
                MinOrderMoney1.Text = sm.MinOrderMoney1.ToString();
                ReleaseCharge.Text = sm.ReleaseCharge.ToString();
                MinOrderMoney2.Text = sm.MinOrderMoney2.ToString();
                MaxCharge.Text = sm.MaxCharge.ToString();
                MinOrderMoney3.Text = sm.MinOrderMoney3.ToString();
            }
            // Only the caption changes; Save_Click decides insert or update from the ID.
            Save.Text = "保存修改";
        }

        /// <summary>
        /// Applies Sit.RegInputFloat to the money, weight and threshold text boxes on every
        /// request, postbacks included.
        /// </summary>
        private void LoadAttring()
        {
            Sit.RegInputFloat(SendMethodMoney1);
            Sit.RegInputFloat(SendMethodMoney2);
            Sit.RegInputFloat(SendMethodWeight);
            Sit.RegInputFloat(SendMethodUnit);
            Sit.RegInputFloat(SendMethodPerUnit);
            Sit.RegInputFloat(SendMethodMaxMoney);
            Sit.RegInputFloat(MinOrderMoney1);
            Sit.RegInputFloat(ReleaseCharge);
            Sit.RegInputFloat(MinOrderMoney2);
            Sit.RegInputFloat(MaxCharge);
            Sit.RegInputFloat(SendMethodMoney2);
            Sit.RegInputFloat(MinOrderMoney3);
        }
    }
}
