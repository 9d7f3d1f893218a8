/*
 * Admin form control that adds, edits or deletes a member group, selected by the id query value.
 * Page_Load first builds ug through InitUG. For a nonzero id this loads the group and, when dt is
 * 1, deletes it and redirects back to the group list. On the first request InitAttribute copies
 * the group's name, discount, money and points settings into the controls. On every request Script
 * wires client handlers and emits variables naming the radio button, checkbox and discount box by
 * client id. buttonOK_Click reads the controls back into ug, rejects a duplicate name for new
 * groups, then inserts or updates and returns to the list.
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
    public class AddUserGroup : CalveLiaControl
    {
        protected TextBox txtGroupName;
        protected TextBox txtGroupDescrip;
        protected CheckBoxList cblAuth;
        protected Button buttonOK;
        protected TextBox JifenLimit;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox txtDiscount;
        protected RegularExpressionValidator rev1;
        protected RadioButton jifenSet1;
        protected RadioButton jifenSet2;
        protected TextBox goodsMoney;
        protected TextBox money;
        protected TextBox jifen;
        protected CheckBox isDiscount;
        protected RegularExpressionValidator rev2;
        protected RegularExpressionValidator rev3;
        protected RegularExpressionValidator rev4;
        protected RegularExpressionValidator rev5;
        protected RequiredFieldValidator Requiredfieldvalidator2;
        protected RequiredFieldValidator Requiredfieldvalidator3;
        protected RequiredFieldValidator Requiredfieldvalidator4;
        protected RequiredFieldValidator Requiredfieldvalidator5;
        protected RequiredFieldValidator Requiredfieldvalidator6;
        /// <summary>
        /// Group being edited; InitUG rebuilds it on every request before any click handler reads
        /// it.
        /// </summary>
        private Components.Business.UserGroup ug;

        private void Page_Load(object sender, System.EventArgs e)
        {
            InitUG();
            if (!IsPostBack)
            {
                InitAttribute();
            }
            Script();
        }

        private void InitUG()
        {
            int ugid = Sit.GetID(Request.QueryString["id"]);
            if (ugid == 0)
            {
                ug = new Components.Business.UserGroup();
            }
            else
            {
                ug = new Components.Business.UserGroup(ugid);
                // Deletion through the query string happens before the form is filled. Back calls
                // Response.Redirect, which ends the response, so nothing else runs for the deleted
                // group.
                if (Request.QueryString["dt"] == "1")
                {
                    ug.Delete(false);
                    Back();
                }
                // Only loaded groups get the Update caption; a new group keeps the button's markup
                // text.
                buttonOK.Text = "更新";
            }
        }

        private void Back()
        {
            Response.Redirect("UserGroup.aspx");
        }

        private void InitAttribute()
        {
            // For group 1 both points-mode radio buttons are disabled, so that group's mode is
            // shown but cannot be switched from the form.
            if (ug.ID == 1)
            {
                jifenSet1.Enabled = false;
                jifenSet2.Enabled = false;
            }


            txtGroupName.Text = ug.Name;
            txtGroupDescrip.Text = ug.Description;
            // A discount of 100 means no discount: the checkbox is cleared and the discount box
            // disabled. Any other value, for example 95, checks the box and shows 95.
            if (ug.Setting.GoodsDiscount == 100)
            {
                isDiscount.Checked = false;
                txtDiscount.Enabled = false;
            }
            else
            {
                isDiscount.Checked = true;
                txtDiscount.Text = ug.Setting.GoodsDiscount.ToString();
            }    
            money.Text = ug.Setting.MoneySetting.ToString();
            jifen.Text = ug.Setting.JifenSetting.ToString();

            // A JifenLimit of -1 selects the second radio button. Any other value selects the
            // first and shows both the limit and the shopping money.
            if (ug.JifenLimit == -1)
            {
                jifenSet2.Checked = true;
            }
            else
            {
                jifenSet1.Checked = true;
                JifenLimit.Text = ug.JifenLimit.ToString();
                goodsMoney.Text = ug.ShoppingMoney.ToString();
            }


        }

        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
            buttonOK.Click += new System.EventHandler(buttonOK_Click);
            Load += new System.EventHandler(Page_Load);
        }

        private void buttonOK_Click(object sender, System.EventArgs e)
        {
            ug.Name = txtGroupName.Text;
            ug.Description = txtGroupDescrip.Text;

            // An unchecked box stores 100, the same value InitAttribute reads as no discount. A
            // checked box parses the text as a float, so "88.5" becomes 88.5.
            if (isDiscount.Checked == true)
            {
                float tempDiscount = Convert.ToSingle(txtDiscount.Text);
                ug.Setting.GoodsDiscount = tempDiscount;
            }
            else
            {
                ug.Setting.GoodsDiscount =100;
            }

            ug.Setting.MoneySetting = Convert.ToInt32(money.Text);
            ug.Setting.JifenSetting = Convert.ToInt32(jifen.Text);

            // Under the second mode only JifenLimit is written, as -1, and ShoppingMoney keeps its
            // previous value.
            if (jifenSet1.Checked)
            {
                ug.JifenLimit = Convert.ToInt32(JifenLimit.Text);
                ug.ShoppingMoney=Convert.ToInt32(goodsMoney.Text);
            }
            else
            {
                ug.JifenLimit = -1;
            }


            // The duplicate-name check runs only for new groups; updates skip it.
            if (ug.ID == 0)
            {
                if (ug.CheckUserGroup(ug.Name))
                {
                    MessageBox.Show(Page, "此会员组名已存在,请重新填写！");
                    return;
                }
                ug.Insert();
                Back();
            }
            else
            {
                ug.Update();
                Back();
            }
		}

        /// <summary>
        /// Emits global variables radio, checkbox and c holding the rendered elements of jifenSet1,
        /// isDiscount and txtDiscount. They are looked up by ClientID because nested controls
        /// render with prefixed ids. The block is a startup script, so it runs after those form
        /// elements exist.
        /// </summary>
        private void Script()
        {
            jifenSet1.Attributes["onclick"] = "Radio_Click()";
            jifenSet2.Attributes["onclick"] = "Radio_Click()";
            isDiscount.Attributes["onclick"] = "CheckBox_Click()";
            txtDiscount.Attributes["onblur"] = "discountCheck()";
            StringBuilder sb = new StringBuilder();
                sb.Append("<script>");
                sb.Append(string.Format("var radio = document.getElementById('{0}');", jifenSet1.ClientID));
                sb.Append(string.Format("var checkbox = document.getElementById('{0}');", isDiscount.ClientID));
                sb.Append(string.Format("var c = document.getElementById('{0}');", this.txtDiscount.ClientID));
                sb.Append("</script>");
            this.Page.RegisterStartupScript("radioCheck", sb.ToString());
        }
    }
}
