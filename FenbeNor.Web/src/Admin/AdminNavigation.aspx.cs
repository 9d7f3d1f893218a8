/*
 * Manages navigation entries in a grid keyed by NID. It supports editing name and URL in place,
 * toggling the hidden flag, reordering, deleting, and adding entries from a separate form. The
 * grid is bound only on the first request and after each command, and it is rebuilt from view
 * state otherwise. While a row is in edit mode, row creation disables the add form and its
 * validators so they do not block the grid's own update postback. UpdateCommand turns them back
 * on.
 */
namespace FenbeNor.Web.Admin
{
    using FenbeNor.Components;
    using FenbeNor.Components.Business;
    using FenbeNor.Components.WebBase;
    using System;
    using System.Web.UI.WebControls;

    public class AdminNavigation : CalveLiaAdminPage
    {
        protected Button Save;
        protected TextBox NName;
        protected TextBox Nurl;
        protected RadioButtonList Hidden;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected DataGrid ListData;

        private void LoadData()
        {
            Navigation navigation = new Navigation();
            this.ListData.DataSource = navigation.GetNavigations();
            this.ListData.DataKeyField = "NID";
            this.ListData.DataBind();
        }

        private void ListData_CancelCommand(object source, DataGridCommandEventArgs e)
        {
            // An index of -1 leaves edit mode, so the rebind shows every row read-only again.
            this.ListData.EditItemIndex = -1;
            this.LoadData();
        }

        private void ListData_EditCommand(object source, DataGridCommandEventArgs e)
        {
            // ItemIndex is the row's position on the current page, which is how EditItemIndex
            // counts as well.
            this.ListData.EditItemIndex = e.Item.ItemIndex;
            this.LoadData();
        }

        private void ListData_ItemCommand(object source, DataGridCommandEventArgs e)
        {
            // The first cell's text is taken as the entry id. An empty cell skips both the command
            // and the rebind.
            if ((e.Item.Cells[0].Text != null) && (e.Item.Cells[0].Text.ToString() != ""))
            {
                Navigation navigation = new Navigation(Convert.ToInt32(e.Item.Cells[0].Text));
                switch (e.CommandName)
                {
                    case "Show":
                        // Show flips the stored Hidden flag and saves it, so each click switches
                        // visibility.
                        navigation.Hidden = !navigation.Hidden;
                        navigation.Update();
                        break;

                    case "Up":
                    case "Down":
                        navigation.SwitchNavigation(e.CommandName);
                        break;

                    case "Del":
                        navigation.Delete();
                        break;
                }
                this.LoadData();
            }
        }

        private void ListData_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // The first control in the last cell is the delete LinkButton for data, selected and
            // edit rows alike.
            if (((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem)) || ((e.Item.ItemType == ListItemType.SelectedItem) || (e.Item.ItemType == ListItemType.EditItem)))
            {
                TableCell cell = e.Item.Cells[e.Item.Cells.Count - 1];
                LinkButton button = (LinkButton)cell.Controls[0];
                button.Attributes.Add("onclick", "return confirm('您真的要删除此栏目吗？');");
                button.Text = "删除";
            }
            // The edit textboxes in cells 1 and 2 are given the IDs "l" and "ll" before the
            // validators point at them. Without those IDs, ControlToValidate would have nothing to
            // name.
            if (e.Item.ItemType == ListItemType.EditItem)
            {
                RequiredFieldValidator child = new RequiredFieldValidator();
                TextBox box = (TextBox)e.Item.Cells[1].Controls[0];
                box.Width = Unit.Parse("100px");
                box.ID = "l";
                child.ControlToValidate = box.ID;
                child.ErrorMessage = " *";
                e.Item.Cells[1].Controls.Add(child);
                box = (TextBox)e.Item.Cells[2].Controls[0];
                box.Width = Unit.Parse("100px");
                box.ID = "ll";
                child = new RequiredFieldValidator();
                child.ControlToValidate = box.ID;
                child.ErrorMessage = " *";
                e.Item.Cells[2].Controls.Add(child);
                // The add form is disabled while a row is being edited.
                this.NName.Enabled = false;
                this.Nurl.Enabled = false;
                this.RequiredFieldValidator1.Visible = false;
                this.RequiredFieldValidator2.Visible = false;
            }
        }

        private void ListData_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType != ListItemType.Header) && (e.Item.ItemType != ListItemType.Footer))
            {
                Sit.SetRowColor(e);
                // Cell 4's button text first holds the bound boolean as text, which is turned into
                // Sit.ImgState output. Text other than True or False makes Convert.ToBoolean
                // throw.
                LinkButton lbState = (LinkButton)e.Item.Cells[4].Controls[0];
                lbState.Text = Sit.ImgState(Convert.ToBoolean(lbState.Text));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            this.InitializeComponent();
            base.OnInit(e);
        }

        private void Page_Load(object sender, EventArgs e)
        {
            // Only the first request binds here. Later binds happen in the command handlers.
            if (!this.Page.IsPostBack)
            {
                this.LoadData();
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            Navigation navigation = new Navigation();
            navigation.Name = this.NName.Text;
            navigation.Url = this.Nurl.Text;
            // A selected value of "0" gives false and "1" gives true, going through int. A
            // non-numeric value throws.
            navigation.Hidden = Convert.ToBoolean(Convert.ToInt32(this.Hidden.SelectedValue));
            navigation.Insert();
            this.LoadData();
        }

        private void ListData_UpdateCommand(object source, DataGridCommandEventArgs e)
        {
            // Edit mode is cleared before the rebind. DataKeys is read before LoadData replaces
            // the bound rows.
            this.ListData.EditItemIndex = -1;
            Navigation navigation = new Navigation(Convert.ToInt32(this.ListData.DataKeys[e.Item.ItemIndex]));
            navigation.Name = ((TextBox)e.Item.Cells[1].Controls[0]).Text;
            navigation.Url = ((TextBox)e.Item.Cells[2].Controls[0]).Text;
            navigation.Update();
            this.LoadData();
            // This undoes what ListData_ItemCreated did for the edit row, so the add form can be
            // used again.
            this.NName.Enabled = true;
            this.Nurl.Enabled = true;
            this.RequiredFieldValidator1.Visible = true;
            this.RequiredFieldValidator2.Visible = true;
        }

        private void InitializeComponent()
        {
            this.ListData.ItemCreated += new DataGridItemEventHandler(this.ListData_ItemCreated);
            this.ListData.ItemCommand += new DataGridCommandEventHandler(this.ListData_ItemCommand);
            this.ListData.CancelCommand += new DataGridCommandEventHandler(this.ListData_CancelCommand);
            this.ListData.EditCommand += new DataGridCommandEventHandler(this.ListData_EditCommand);
            this.ListData.UpdateCommand += new DataGridCommandEventHandler(this.ListData_UpdateCommand);
            this.ListData.ItemDataBound += new DataGridItemEventHandler(this.ListData_ItemDataBound);
            this.Save.Click += new EventHandler(this.Save_Click);
            this.Load += new EventHandler(this.Page_Load);
        }
    }
}
