/*
 * Admin form control that creates or edits a sales promotion, chosen by the spid query value. On
 * every request Page_Load first builds sp: a blank promotion when the id is 0, otherwise one
 * loaded by id. It then registers the popup calendar script, and only on the first request copies
 * sp's values into the form. On submit, Submit_Click writes the form back into that same sp,
 * refuses to enable a second whole-site promotion, then inserts or updates and redirects to the
 * promotion list. Because Load runs before the click event, sp already exists when Submit_Click
 * uses it.
 */
using System;
using System.Web;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin.Ascx
{
    public class AddSalesPromotion : CalveLiaControl
    {
        protected TextBox SPName;
        protected DropDownList SPType;
        protected HtmlInputText StartTime;
        protected HtmlInputText EndTime;
        protected RadioButton YesEnabled;
        protected TextBox Explain;
        protected Button Submit;
        protected RadioButton NoEnabled;
        protected CheckBox isAllGoods;
        protected RequiredFieldValidator rfvIden;
        /// <summary>
        /// Promotion being edited. InitSalesPromotion sets it on each request, and both
        /// InitAttrible and Submit_Click read it.
        /// </summary>
        private SalesPromotion sp;

        private void Page_Load(object sender, System.EventArgs e)
        {
            Page.SmartNavigation = false;
            InitSalesPromotion();
            InitCalendar();
            // Filling the fields only on the first request means a postback keeps the user's
            // edits, so Submit_Click reads what was typed rather than the stored values.
            if (!IsPostBack)
            {
                InitAttrible();
            }
        }

        private void InitDDL()
        {
        }

        private void InitSalesPromotion()
        {
            int spId = Sit.GetID(Request.QueryString["spid"]);
            // An id of 0 means a new promotion. The button caption switches between Add and Update
            // so the same form serves both.
            if (spId == 0)
            {
                sp = new SalesPromotion();
                Submit.Text = "添加";
            }
            else
            {
                sp = new SalesPromotion(spId);
                Submit.Text = "更新";
            }
        }

        private void InitAttrible()
        {
            SPName.Text = sp.Name;
            // The numeric type, as text, must match the value of one of SPType's items.
            SPType.SelectedValue = sp.SPType.ToString();
            StartTime.Value = sp.StartTime.ToString();
            EndTime.Value = sp.EndTime.ToString();
            // Exactly one of the two radio buttons is checked, mirroring the stored flag;
            // Submit_Click reads only YesEnabled back.
            if (sp.Enabled)
            {
                YesEnabled.Checked = true;
            }
            else
            {
                NoEnabled.Checked = true;
            }
            isAllGoods.Checked = sp.IsAllGoods;
            Explain.Text = sp.Explain;
        }

        private void InitCalendar()
        {
            // Both date boxes open the shared oCalendarChs object on click. The script block below
            // creates it with Chinese weekday, month, today and cancel labels, and it has to be
            // registered for these handlers to find it.
            StartTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
            EndTime.Attributes["onclick"] = "getDateString(this,oCalendarChs)";
            StringBuilder sb = new StringBuilder();
                sb.Append("<script >");
                sb.Append("var oCalendarChs= new PopupCalendar('oCalendarChs');");
                sb.Append("oCalendarChs.weekDaySting=new Array('日','一','二','三','四','五','六');");
                sb.Append("oCalendarChs.monthSting=new Array('一月','二月','三月','四月','五月','六月','七月','八月','九月','十月','十一月','十二月');");
                sb.Append("oCalendarChs.oBtnTodayTitle='今天';");
                sb.Append("oCalendarChs.oBtnCancelTitle='取消';");
                sb.Append("oCalendarChs.Init();");
                sb.Append("</script>");
            string str = sb.ToString();
            // Registered under a fixed key, so repeated registrations on the same page emit the
            // block only once.
            this.Page.RegisterClientScriptBlock("Setfirstfocus", str);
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
        private  void InitializeComponent()
        {
            Submit.Click += new System.EventHandler(Submit_Click);
            Load += new System.EventHandler(Page_Load);
        }

        private void Submit_Click(object sender, System.EventArgs e)
        {
            // Stays 0 unless the whole-site check runs, so the conflict test below passes for
            // promotions that are disabled or not site-wide.
            int TestId=0;
            sp.Name = SPName.Text;
            sp.SPType = Convert.ToInt32(SPType.SelectedValue);
            // The dates are replaced only when both strings parse as dates; otherwise sp keeps
            // whatever times it already held.
            if (Sit.IsDate(StartTime.Value) && Sit.IsDate(EndTime.Value))
            {
                sp.StartTime = Convert.ToDateTime(StartTime.Value);
                sp.EndTime = Convert.ToDateTime(EndTime.Value);
            }
            sp.Enabled = YesEnabled.Checked;
            sp.IsAllGoods = isAllGoods.Checked;
            // Only a promotion that is both enabled and covers all goods is checked for a clash
            // with another enabled site-wide promotion.
            if (sp.Enabled && sp.IsAllGoods)
            {
                TestId = sp.GetEnabledSPId();
            }
            // Example: if GetEnabledSPId returns 7 while promotion 7 is being edited, the ids
            // match and saving proceeds. If it returns 7 while sp.ID is 3 or 0, the message is
            // shown and nothing is saved.
            if (TestId != 0 && TestId!=sp.ID)
            {
                MessageBox.Show(Page, "同时只能有一个用于整站的优惠策略启用，如果要设置此优惠策略为起用，请关闭其他用于整站的优惠策略！");
                return;
            }
            sp.Explain = Explain.Text;
            // ID 0 marks an object built by the parameterless constructor, so it is inserted; a
            // loaded promotion is updated instead.
            if (sp.ID == 0)
            {
                sp.Insert();
            }
            else
            {
                sp.Update();
            }
            Response.Redirect("AdminSalesPromotion.aspx");
		}
	}
}
