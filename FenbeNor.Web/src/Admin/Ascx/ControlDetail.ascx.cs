/*
 * Admin detail view for one user-control record. It shows the record's text fields as HTML-encoded
 * literals and edits the record's child controls and attributes in two DataGrids with inline add,
 * edit, update, cancel and delete. Page_Load loads the record for the ID from Sit.GetID() and
 * binds everything through InitData. Each grid's ItemCommand handler runs after Load: it writes to
 * the database, adjusts the grid's EditItemIndex and add flag, then calls InitData again so the
 * grid shows the change. Both grids follow the same pattern, differing only in the business class,
 * the table and the confirm text.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business.Control;
using Attribute = FenbeNor.Components.Business.Control.Attribute;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		ControlDetail 的摘要说明。
	/// </summary>
	public class ControlDetail : CalveLiaControl
	{

		/// <summary>
		/// Record being shown; Page_Load rebuilds it from the database on every request.
		/// </summary>
		private UserControl UC;
		/// <summary>
		/// When true, InitData appends a blank row with ID 0 to the attribute grid as an inline add
		/// row. It is true again on each request and after every ItemCommand, and only the edit
		/// command sets it false, so an existing row can be edited without the extra row.
		/// </summary>
		private bool isAddAttributeList = true;
		/// <summary>
		/// Same role as isAddAttributeList, for the control grid.
		/// </summary>
		private bool isAddControlList = true;

		private void Page_Load(object sender, System.EventArgs e)
		{
			UC = new UserControl( (int)Sit.GetID() );
			InitData();
		}

		# region 初始化页面数据

		private void InitData()
		{
			// Encoded because a Literal in its default mode writes its Text into the page without
			// escaping.
			pageCommand.Text = Server.HtmlEncode(UC.PageCommand);
			explan.Text = Server.HtmlEncode(UC.Explan);
			reference.Text = Server.HtmlEncode(UC.Reference);
			instance.Text = Server.HtmlEncode(UC.Instance);
			backup.Text = Server.HtmlEncode(UC.Backup);

			// A null table is replaced below only when the blank row is wanted; with the flag off,
			// it is bound as returned.
			controlListTable = UC.GetControlsTable();
			if ( isAddControlList )
			{
				if ( controlListTable == null )
				{
					// The schema is built by hand so the blank row can still be added when no
					// table came back; ID is the column the grid key and ItemDataBound read.
					controlListTable = new DataTable();
					controlListTable.Columns.Add("ID",typeof(int));
					controlListTable.Columns.Add("Name",typeof(string));
					controlListTable.Columns.Add("Type",typeof(string));
					controlListTable.Columns.Add("Backup",typeof(string));
					controlListTable.Columns.Add("Explan",typeof(string));
				}
				// The blank row with ID 0 is the add row; the update handler treats ID 0 as a new
				// record to insert.
				DataRow dr=controlListTable.NewRow();
				dr["id"]="0";
				controlListTable.Rows.Add(dr);
				// The blank row takes edit mode only when no other row is being edited. For
				// example, 3 stored controls plus the blank row give 4 rows, so EditItemIndex
				// becomes 3.
				if(controlList.EditItemIndex == -1)
				{
					controlList.EditItemIndex=controlListTable.Rows.Count-1;
				}
			}
			controlList.DataSource = controlListTable;
			// The handlers read each row's ID back through DataKeys, which data binding resolves
			// against the ID column without regard to case.
			controlList.DataKeyField ="id";
			controlList.DataBind();

			// Same steps as for the control grid above, applied to the attribute grid.
			attributeListTable = UC.GetAttributesTable();
			if ( isAddAttributeList )
			{
				if ( attributeListTable == null )
				{
					attributeListTable = new DataTable();
					attributeListTable.Columns.Add("ID",typeof(int));
					attributeListTable.Columns.Add("Name",typeof(string));
					attributeListTable.Columns.Add("Type",typeof(string));
					attributeListTable.Columns.Add("Backup",typeof(string));
					attributeListTable.Columns.Add("Explan",typeof(string));
				}
				DataRow dr=attributeListTable.NewRow();
				dr["id"]="0";
				attributeListTable.Rows.Add(dr);
				if(attributeList.EditItemIndex == -1)
				{
					attributeList.EditItemIndex=attributeListTable.Rows.Count-1;
				}
			}
			attributeList.DataSource = attributeListTable;
			attributeList.DataKeyField ="id";
			attributeList.DataBind();

		}

		#endregion


		# region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
			this.attributeList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.attributeList_ItemCommand);
			this.attributeList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.attributeList_ItemDataBound);
			this.controlList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.controlList_ItemCommand);
			this.controlList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.controlList_ItemDataBound);
		}
		#endregion

		/// <summary>
		/// Handles the attribute grid's row commands, compared without case. del deletes by the
		/// row's data key, edit puts that row in edit mode with no add row, update saves the edited
		/// text boxes, and cancel leaves edit mode. Every branch ends by rebinding through
		/// InitData.
		/// </summary>
		private void attributeList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// Reset here so the add row comes back after any command except edit.
			isAddAttributeList = true;
			switch ( e.CommandName.ToLower() )
			{
				case "del":
					Attribute A_od = new Attribute();
					// The ID comes from DataKeys at the clicked row's index.
					A_od.Delete( Convert.ToInt32(attributeList.DataKeys[e.Item.ItemIndex]) );
					attributeList.EditItemIndex = -1;
					break;
				case "edit":
					attributeList.EditItemIndex = e.Item.ItemIndex;
					isAddAttributeList = false;
					break;
				case "update":
					Attribute A = new Attribute( Convert.ToInt32(attributeList.DataKeys[e.Item.ItemIndex]) );
					// Cells 0, 1 and 2 of the edit row hold the TextBoxes for Type, Name and
					// Explan in that order, each as the cell's first child.
					A.Type = ((TextBox)e.Item.Cells[0].Controls[0]).Text;
					A.Name = ((TextBox)e.Item.Cells[1].Controls[0]).Text;
					A.Explan = ((TextBox)e.Item.Cells[2].Controls[0]).Text;
					// ID 0 marks the blank add row, so the attribute is inserted under the record
					// from Sit.GetID(); any other ID updates the existing attribute.
					if ( A.ID == 0 ) 
					{
						A.UserControlID = (int)Sit.GetID();
						A.Insert();
					} 
					else 
					{
						A.Update();
					}
					// Leaving edit mode lets InitData put the fresh blank row back into edit mode.
					attributeList.EditItemIndex = -1;
					break;
				case "cancel":
					attributeList.EditItemIndex = -1;
					break;
			}
			// Rebinds because Page_Load's binding ran before this command was handled.
			InitData();
		}

		/// <summary>
		/// Adds a delete confirmation to the del link in cell 3 of each plain, alternating or
		/// selected row.
		/// </summary>
		private void attributeList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem || 
				e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.SelectedItem)
			{
				DataRowView view1 = (DataRowView) e.Item.DataItem;

				LinkButton lb = (LinkButton)e.Item.Cells[3].FindControl("del");
				if(lb!=null)
				{
					lb.Attributes["onclick"] = "return confirm('确定要删除此属性')";
				}

				if(e.Item.ItemIndex == attributeListTable.Rows.Count-1 && view1["ID"].ToString() == "0" && attributeListTable.Rows.Count-1==attributeList.EditItemIndex)
				{
					string[] vals = new string[2];
					lb = (LinkButton)e.Item.Cells[3].FindControl("del");
					if(lb != null)
						lb.Visible = false;

					lb = (LinkButton)e.Item.Cells[3].FindControl("cancel");
					if(lb != null)
						lb.Visible = false;

					TextBox tb = (TextBox)e.Item.Cells[0].Controls[0];
					tb.ID = "z";
					vals[0] = tb.ClientID;

					tb = (TextBox)e.Item.Cells[1].Controls[0];
					tb.ID = "zx";
					vals[1] = tb.ClientID;

					lb = (LinkButton)e.Item.Cells[3].FindControl("update");
					if(lb != null)
					{
						lb.Text="添加";
						lb.Attributes["onclick"]="return checkAttribute('" +vals[0] + "','"
							+ vals[1] + "')";
					}
				}
			}
		}

		/// <summary>
		/// Mirrors attributeList_ItemCommand for the control grid, using BasicControl in place of
		/// Attribute, with the same command names and cell positions.
		/// </summary>
		private void controlList_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			isAddControlList = true;
			switch ( e.CommandName.ToLower() )
			{
				case "del":
					BasicControl C_od = new BasicControl();
					C_od.Delete( Convert.ToInt32(controlList.DataKeys[e.Item.ItemIndex]) );
					isAddControlList = true;
					controlList.EditItemIndex = -1;
					break;
				case "edit":
					controlList.EditItemIndex = e.Item.ItemIndex;
					isAddControlList = false;
					break;
				case "update":
					BasicControl C = new BasicControl ( Convert.ToInt32(controlList.DataKeys[e.Item.ItemIndex]) );
					C.Type = ((TextBox)e.Item.Cells[0].Controls[0]).Text;
					C.Name = ((TextBox)e.Item.Cells[1].Controls[0]).Text;
					C.Explan = ((TextBox)e.Item.Cells[2].Controls[0]).Text;
					if ( C.ID == 0 ) 
					{
						// New controls are attached to the record from Sit.GetID() before Insert.
						C.UserControlID = (int)Sit.GetID();
						C.Insert();
					} 
					else 
					{
						C.Update();
					}
					controlList.EditItemIndex = -1;
					break;
				case "cancel":
					controlList.EditItemIndex = -1;
					break;
			}
			InitData();

		}

		/// <summary>
		/// Same delete confirmation as for attributes, with wording for controls.
		/// </summary>
		private void controlList_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem || 
				e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.SelectedItem)
			{
				DataRowView view1 = (DataRowView) e.Item.DataItem;

				LinkButton lb = (LinkButton)e.Item.Cells[3].FindControl("del");
				if(lb!=null)
				{
					lb.Attributes["onclick"] = "return confirm('确定要删除此控件')";
				}

				if(e.Item.ItemIndex == controlListTable.Rows.Count-1 && view1["ID"].ToString() == "0" && controlListTable.Rows.Count-1==controlList.EditItemIndex)
				{
					string[] vals = new string[2];
					lb = (LinkButton)e.Item.Cells[3].FindControl("del");
					if(lb != null)
						lb.Visible = false;

					lb = (LinkButton)e.Item.Cells[3].FindControl("cancel");
					if(lb != null)
						lb.Visible = false;

					TextBox tb = (TextBox)e.Item.Cells[0].Controls[0];
					tb.ID = "zxs";
					vals[0] = tb.ClientID;

					tb = (TextBox)e.Item.Cells[1].Controls[0];
					tb.ID = "1z";
					vals[1] = tb.ClientID;

					lb = (LinkButton)e.Item.Cells[3].FindControl("update");
					if(lb != null)
					{
						lb.Text="添加";
						lb.Attributes["onclick"]="return checkControl('" +vals[0] + "','"
							+ vals[1] + "')";

					}
				}
			}
		}

      
		protected System.Web.UI.WebControls.Literal pageCommand;
		protected System.Web.UI.WebControls.Literal explan;
		protected System.Web.UI.WebControls.DataGrid controlList;
		protected System.Web.UI.WebControls.DataGrid attributeList;
		protected System.Web.UI.WebControls.Literal reference;
		protected System.Web.UI.WebControls.Literal instance;
		protected System.Web.UI.WebControls.Literal backup;
    
		/// <summary>
		/// Tables last bound by InitData, kept so the ItemDataBound handlers can read their row
		/// counts.
		/// </summary>
		private DataTable attributeListTable;
		private DataTable controlListTable;

    }
}
