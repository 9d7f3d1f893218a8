/*
 * Lists goods classes in a grid for an administrator with the goods-class right and handles each
 * row's move-up, move-down and delete commands. LoadList binds the table from
 * GoodsSort.GetClassesByTable with ClassID as the data key. While the grid binds,
 * ListClass_ItemDataBound sets up each row's delete link and its indented name cell.
 * ListClass_ItemCommand uses the clicked row's key and cells to act on that class, refreshes the
 * parent Top frame and binds the list again.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;

	public class AdminClass : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.DataGrid ListClass;
		protected System.Web.UI.WebControls.HyperLink Edit;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// The list is bound on every request, postbacks included, and bound again after any
			// row command.
			LoadList();
		}

		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			// The right is checked only after the base page has run its own OnInit.
			IsHaveAuth();
		}
		
		private void InitializeComponent()
		{
			this.ListClass.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListClass_ItemCreated);
			this.ListClass.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ListClass_ItemCommand);
			this.ListClass.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ListClass_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}

		#region 检查权限
		private void IsHaveAuth()
		{
			base.CheckAuth( AuthorityName.AdminGoodClass);
		}
		#endregion

		#region 绑定数据
		/// <summary>
		/// 显示控制
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ListClass_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			DataRowView dataRowView = (DataRowView)(e.Item.DataItem);
			if(e.Item.ItemType == ListItemType.AlternatingItem  || 
				e.Item.ItemType == ListItemType.Item || 
				e.Item.ItemType == ListItemType.SelectedItem || 
				e.Item.ItemType == ListItemType.EditItem)
			{
				// The delete link must be the first control in the row's last cell, or this cast
				// throws.
				TableCell cell = ((TableRow)e.Item).Cells[((TableRow)e.Item).Cells.Count - 1];
				LinkButton lb = (LinkButton)cell.Controls[0];
				// A class whose "child" count is not zero gets an alert that returns false, so the
				// delete postback never happens; otherwise the user must confirm.
				if(Convert.ToInt32(dataRowView["child"])!=0) 
				{
					lb.Attributes.Add("onclick","alert('此类包含有子分类，请先删除子级分类！');return false;");
					lb.Text = "删除";
				} 
				else 
				{
					lb.Attributes.Add("onclick","return confirm('您确定要删除此类别？');");
					lb.Text = "删除";
				}
				// The class ID in the first cell becomes the delete link's command argument.
				lb.CommandArgument = ((TableRow)e.Item).Cells[0].Text.ToString();
			}
			
			if(e.Item.ItemType != ListItemType.Header && e.Item.ItemType != ListItemType.Footer)
			{
				Sit.SetRowColor(e);
				((TableRow)e.Item).Cells[5].Attributes.Add("style","padding-left:10px");
				// Cell 1 holds the child count and picks the icon: for "3" the row gets plus.gif
				// and "(3)" after the name, for "0" nofollow.gif and "(0)". Sit.Replicate with the
				// number in cell 2 builds the indent in front.
				if(Convert.ToInt32(((TableRow)e.Item).Cells[1].Text)>0) 
				{
					((TableRow)e.Item).Cells[5].Text = Sit.Replicate("　　",Convert.ToInt32(((TableRow)e.Item).Cells[2].Text)) + "<img src='images/plus.gif' border='0' />" + ((TableRow)e.Item).Cells[5].Text + "(" + ((TableRow)e.Item).Cells[1].Text + ")";
				} 
				else 
				{
					((TableRow)e.Item).Cells[5].Text = Sit.Replicate("　　",Convert.ToInt32(((TableRow)e.Item).Cells[2].Text)) + "<img src='images/nofollow.gif' border='0' />" + ((TableRow)e.Item).Cells[5].Text + "(" + ((TableRow)e.Item).Cells[1].Text + ")";
				}
			}
			if(e.Item.ItemType == ListItemType.Footer)
			{
				// The footer shows a no-data message with a link to AddClass.aspx.
				SetNoDataStyle(e,ListClass,"没有商品，请先（<a href=\"AddClass.aspx\">添加</a>）！");
			}
		}

		private void ListClass_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{

		}
		/// <summary>
		/// 上移下移操作
		/// </summary>
		/// <param name="source"></param>
		/// <param name="e"></param>
		private void ListClass_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// DataKeys hold ClassID because LoadList sets DataKeyField before binding.
			GoodsSort gc = new GoodsSort(Convert.ToInt32(ListClass.DataKeys[e.Item.ItemIndex]));
			switch (e.CommandName)
			{
				case "Up":
					// Up and Down pass the same three cell values (0, 4, 3), with a last argument
					// of 0 for Up and 1 for Down.
					gc.SwitchGoodsClass(Convert.ToInt32(e.Item.Cells[0].Text),Convert.ToInt32(e.Item.Cells[4].Text),Convert.ToInt32(e.Item.Cells[3].Text),0);
					break;
				case "Down":
					gc.SwitchGoodsClass(Convert.ToInt32(e.Item.Cells[0].Text),Convert.ToInt32(e.Item.Cells[4].Text),Convert.ToInt32(e.Item.Cells[3].Text),1);
					break;
				case "Del":
					// The class record is deleted first, then the goods of that class.
					gc.Delete();
					gc.DelClassGoods();
					break;
			}
			// The script reloads the parent's Top frame so it shows the changed classes.
			Page.RegisterStartupScript( "ReFreshClassList", "<script>parent.Top.location = parent.Top.location;</script>");
			LoadList();
		}
		#endregion

		#region 加载数据
		
		private void LoadList()
		{
			GoodsSort gc = new GoodsSort();
			// DataKeyField has to be set before DataBind, or DataKeys will not be filled for
			// ItemCommand.
			ListClass.DataKeyField = "ClassID";
			ListClass.DataSource = gc.GetClassesByTable();
			ListClass.DataBind();
		}
		#endregion
	}
}
