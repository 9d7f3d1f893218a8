/*
 * Manages payment methods in an editable grid: it lists them, adds new ones from the form above
 * the grid, edits names and details inline, and deletes, toggles, or reorders rows. Each command
 * writes through a Payment object loaded by the row's PayMentID data key and then rebinds the grid
 * with LoadData. While a row is in edit mode, ControlState disables the add form and its
 * validators, so only the inline edit can be submitted.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Admin
{
    public class AdminPayMent : CalveLiaAdminPage
    {
        protected Button SavePayMent;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox PayMentDetail;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected TextBox PayMentName;
        protected DataGrid ListData;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // The grid is bound only on the first request; on postbacks it is rebuilt from view
            // state, and each handler rebinds after changing data.
            if (!IsPostBack)
            {
                this.LoadData();
            }
        }

        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
            // Permission is checked during Init, before any grid event handler runs.
            this.IsHaveAuth();
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.ListData.ItemCreated += new DataGridItemEventHandler(this.ListData_ItemCreated);
            this.ListData.ItemCommand += new DataGridCommandEventHandler(this.ListData_ItemCommand);
            this.ListData.CancelCommand += new DataGridCommandEventHandler(this.ListData_CancelCommand);
            this.ListData.EditCommand += new DataGridCommandEventHandler(this.ListData_EditCommand);
            this.ListData.UpdateCommand += new DataGridCommandEventHandler(this.ListData_UpdateCommand);
            this.ListData.ItemDataBound += new DataGridItemEventHandler(this.ListData_ItemDataBound);
            this.SavePayMent.Click += new System.EventHandler(this.SavePayMent_Click);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion
        #region IsHaveAuth
        private void IsHaveAuth()
        {
            this.CheckAuth(AuthorityName.PayMethod);
        }
        #endregion
        #region 加载数据
        private void LoadData()
        {
            Payment pm = new Payment();
            this.ListData.DataSource = pm.GetPayment();
            // PayMentID is stored as the data key so the command handlers can find a row's record
            // from its item index.
            this.ListData.DataKeyField = "PayMentID";
            this.ListData.DataBind();
        }
        #endregion
        #region 状态判断
        /// <summary>
        /// 状态判断
        /// </summary>
        private void ListData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Adds the delete confirmation to the first control in the seventh cell, so Del
            // commands must come from that button.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.EditItem || e.Item.ItemType == ListItemType.SelectedItem || e.Item.ItemType == ListItemType.Item)
            {
                Sit.SetRowColor(e);
                ((WebControl)e.Item.Cells[0]).Attributes.Add("style", "padding-left:10px");
                ((WebControl)e.Item.Cells[1]).Attributes.Add("style", "padding-left:10px");
                ((WebControl)e.Item.Cells[6].Controls[0]).Attributes.Add("onclick", "return confirm('您确定要删除该支付方式吗？');");
            }
            // The edit-mode textboxes get fixed IDs "l" and "ll" so the added
            // RequiredFieldValidators can point at them by ID.
            if (e.Item.ItemType == ListItemType.EditItem)
            {
                TextBox tb;
                tb = (TextBox)e.Item.Cells[0].Controls[0];
                tb.Width = Unit.Parse("130px");
                tb.ID = "l";
                RequiredFieldValidator Rt = new RequiredFieldValidator();
                Rt.ControlToValidate = tb.ID;
                Rt.ErrorMessage = " *";
                e.Item.Cells[0].Controls.Add(Rt);

                tb = (TextBox)e.Item.Cells[1].Controls[0];
                tb.Width = Unit.Parse("230px");
                tb.ID = "ll";
                Rt = new RequiredFieldValidator();
                Rt.ControlToValidate = tb.ID;
                Rt.ErrorMessage = " *";
                e.Item.Cells[1].Controls.Add(Rt);
                // Disabling the add form here stops its validators from blocking the inline Update
                // postback.
                this.ControlState(false);
            }
        }
        #endregion
        private void ListData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            ListData.EditItemIndex = e.Item.ItemIndex;
            LoadData();
        }
        private void ListData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.EditItem || e.Item.ItemType == ListItemType.SelectedItem || e.Item.ItemType == ListItemType.Item)
            {
                LinkButton linkBtn = (LinkButton)e.Item.Cells[3].Controls[0];
                // Cells 3 and 4 arrive bound to boolean text; Sit.ImgState replaces that text with
                // its display form, and Convert.ToBoolean expects "True" or "False".
                linkBtn.Text = Sit.ImgState(Convert.ToBoolean(linkBtn.Text));

                linkBtn = (LinkButton)e.Item.Cells[4].Controls[0];
                linkBtn.Text = Sit.ImgState(Convert.ToBoolean(linkBtn.Text));
            }
        }
        private void ListData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            this.ListData.EditItemIndex = -1;
            this.ControlState(true);
            this.LoadData();
        }
        private void ListData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // The textboxes sit at Controls[0] of the first two cells, the same positions that
            // ListData_ItemCreated resized.
            Payment pm = new Payment(Convert.ToInt32(this.ListData.DataKeys[e.Item.ItemIndex]));
            pm.Name = ((TextBox)e.Item.Cells[0].Controls[0]).Text;
            pm.Detail = ((TextBox)e.Item.Cells[1].Controls[0]).Text;
            pm.Update();
            ListData.EditItemIndex = -1;
            this.ControlState(true);
            this.LoadData();
        }
        /// <summary>
        /// Enables or disables the add form, its two validators and the save button together; it is
        /// disabled while any row is being edited.
        /// </summary>
        private void ControlState(bool state)
        {
            this.PayMentName.Enabled = state;
            this.PayMentDetail.Enabled = state;
            this.RequiredFieldValidator1.Visible = state;
            this.RequiredFieldValidator2.Visible = state;
            this.SavePayMent.Enabled = state;
        }
        #region 保存并添加支付方式
        private void SavePayMent_Click(object sender, System.EventArgs e)
        {
            Payment pm = new Payment();
            pm.Name = PayMentName.Text;
            pm.Detail = PayMentDetail.Text;
            pm.Insert();
            this.LoadData();
            this.PayMentName.Text = "";
            this.PayMentDetail.Text = "";
            // The fields are cleared after the insert and the rebind, so the new method is already
            // listed when the message appears.
            MessageBox.Show(this, "支付方式添加成功！");
        }
        #endregion

        #region 支付方式管理DataGrid事件
        private void ListData_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // Commands from the row being edited are skipped, so Update and Cancel go only to
            // their own handlers. Commands not named in the switch only trigger a rebind.
            if (e.Item.ItemType != ListItemType.EditItem)
            {
                Payment pm = new Payment(Convert.ToInt32(this.ListData.DataKeys[e.Item.ItemIndex]));
                switch (e.CommandName)
                {
                    case "Del":
                        pm.Delete();
                        break;
                    case "IsDefault": //是否默认
                        pm.IsDefault = !pm.IsDefault;
                        pm.Update();
                        break;
                    case "IsDisabled": //是否有效
                        pm.IsDisabled = !pm.IsDisabled;
                        pm.Update();
                        break;
                    case "Up":
                    case "Down":
                        // The command name "Up" or "Down" is passed to SwitchPayment unchanged.
                        pm.SwitchPayment(e.CommandName);
                        break;
                }
                LoadData();
            }
        }
        #endregion
    }
}
