/*
 * Lists product comments for an administrator with the goods right, filtered by keyword and pass
 * state, in a paged grid. On the first request InitData copies the key, state and Page query
 * values into the controls. On every request InitDataSource then chooses a filtered search or the
 * full list and stores the result in Dt. Row commands, the search button and the pager all run
 * InitDataSource again, so the grid always shows fresh data. Each reply link carries the current
 * page, state and keyword, so the reply page can come back to the same view.
 */
namespace FenbeNor.Web.Admin
{
	using System;
	using System.Web;
	using System.Data;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;
	using FenbeNor.WebControlLibrary;
	public class AdminComment : CalveLiaAdminPage
	{
		#region 属性声明
		protected System.Web.UI.WebControls.DropDownList IsPass;
		protected System.Web.UI.HtmlControls.HtmlInputText KeyWords;
		protected System.Web.UI.HtmlControls.HtmlInputButton Search;
		protected System.Web.UI.WebControls.DataGrid li;
		#endregion

		#region 页面事件 Page_Load　OnInit
		private void Page_Load(object sender, System.EventArgs e)
		{
			if(!IsPostBack)
			{
				InitData();
			}
			InitDataSource();
		}

		private void InitDataSource()
		{
			// A search runs when a keyword is entered or a state other than "0" is chosen;
			// otherwise the full comment list is loaded.
			if(KeyWords.Value != ""|| IsPass.SelectedValue != "0")
			{
				LoadSearch();
			}
			else
			{
				LoadData();
			}
		}

		private void LoadSearch()
		{
			Comment comm = new Comment();
			comm.Keywords = KeyWords.Value;
			comm.IsPass   = IsPass.SelectedValue;
			Dt = comm.SearchComment();
			BindData(Dt);
		}

		private void InitData()
		{
			KeyWords.Value = Request.QueryString["key"]==null?"": Request.QueryString["key"];
			// Here the state value from the query string sets the list index, while LoadData sets
			// the selected value from the same parameter.
			IsPass.SelectedIndex = Request.QueryString["state"]==null?0:Convert.ToInt32(Request.QueryString["state"]);
			if(Request.QueryString["Page"]!=null)
			{
				// The Page value counts from 1 and the grid index from 0, so Page=3 selects index
				// 2.
				li.CurrentPageIndex = Convert.ToInt32(Request.QueryString["Page"]) -1;
			}
		}

		private void LoadData()
		{
			Comment comm = new Comment();
			if(!IsPostBack)
			{
				if(Request.QueryString["Page"]!=null || Request.QueryString["state"] != null)
				{
					if(Request.QueryString["Page"]!=null)
					{
						li.CurrentPageIndex = Convert.ToInt32(Request.QueryString["Page"]) -1;
					}
					if(Request.QueryString["state"] != null)
					{
						comm.IsPass = Request.QueryString["state"];
						IsPass.SelectedValue  = Request.QueryString["state"];
					}
					Dt = comm.SearchComment();
				}
				else
				{
					Dt = comm.GetCommentAndGoods();
				}
			}
			else
			{
				Dt = comm.GetCommentAndGoods();
			}
			BindData(Dt);
		}

		private void  BindData(DataTable dt)
		{
			li.DataSource = dt;
			// Sit.GetCurrentPage recomputes the page index for this table before binding.
			li.CurrentPageIndex = Sit.GetCurrentPage(li,dt);
			li.DataBind();
		}
		protected override void OnInit(EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
			IsHaveAuth();
		}
		
		private void InitializeComponent()
		{
			this.li.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemCreated);
			this.li.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_ItemCommand);
			this.li.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemDataBound);
			this.Search.ServerClick += new System.EventHandler(this.Search_ServerClick);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		#region 检查权限
		private void IsHaveAuth()
		{
			base.CheckAuth( AuthorityName.AdminGood);
		}
		#endregion

		private void Search_ServerClick(object sender, System.EventArgs e)
		{
			LoadSearch();
		}

		#region 绑定数据--表格的控制操作
		private void li_ItemDataBound(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
			{
				Sit.SetRowColor(e);
				DataRowView dataRowView = (DataRowView)(e.Item.DataItem);
				// Column 3 holds the goods title. Its full text becomes the encoded link title,
				// and its first 20 characters via Sit.Left become the visible link text.
				int ncol = 3;
				string goodsTitle = ((TableRow)e.Item).Cells[ncol].Text;
				((TableRow)e.Item).Cells[ncol].Text = "<a target='_Blank' href='../" + UrlLink.GetGoodsLink(dataRowView["GoodsID"].ToString()) + "' title=\"" + HttpUtility.HtmlAttributeEncode(goodsTitle) + "\">" + HttpUtility.HtmlEncode(Sit.Left(goodsTitle,20)) + "</a>";
				TextBox txtContent = (TextBox)e.Item.FindControl("content");
				if(txtContent!=null)
				{
					txtContent.Text = dataRowView["Content"].ToString();
				}
				HyperLink hl = (HyperLink)e.Item.FindControl("Reply");
				// isReply is compared as text, ignoring case, with "false".
				if( dataRowView["isReply"].ToString().ToLower() == "false")
				{
					txtContent.Attributes.Add("title","未回复");
                    hl.Text = "<font color=red>未回复</font>";
				}
				else
				{
					txtContent.Attributes.Add("title","店主回复："+dataRowView["ReplyContent"].ToString() );
					hl.Text = "修改回复";
					hl.Attributes["title"] = "点击查看";
				}
				// Every value is URL-encoded, and the page number is the grid index plus 1,
				// matching how InitData reads it back.
				hl.NavigateUrl = "ReplyComment.aspx?id="+HttpUtility.UrlEncode(dataRowView["CommentID"].ToString())+"&Page="+(this.li.CurrentPageIndex+1)+"&state="+HttpUtility.UrlEncode(this.IsPass.SelectedValue)+"&key="+HttpUtility.UrlEncode(this.KeyWords.Value);
				((LinkButton)((TableRow)e.Item).Cells[((TableRow)e.Item).Cells.Count-2].Controls[0]).Text = Sit.ImgState(Convert.ToBoolean(((LinkButton)((TableRow)e.Item).Cells[((TableRow)e.Item).Cells.Count-2].Controls[0]).Text)); 
				// Column 5 holds a date: the full value stays as the tooltip and the cell shows
				// only the short date.
				ncol = 5;
				((TableRow)e.Item).Cells[ncol].ToolTip = ((TableRow)e.Item).Cells[ncol].Text;
				((TableRow)e.Item).Cells[ncol].Text = Convert.ToDateTime(((TableRow)e.Item).Cells[ncol].Text).ToShortDateString();
				LinkButton lb = (LinkButton)e.Item.FindControl("del");
				if(lb != null)
				{
					lb.Attributes.Add("onclick","return confirm('您确定要删除这条评论吗？')");
				}
			}
		}

		private void li_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// The comment ID comes from the row's first cell.
			Comment comment = new Comment(Convert.ToInt32(e.Item.Cells[0].Text));

			switch(e.CommandName)
			{
				case "del":
					comment.Delete();
					break;
				case "check":
					// "check" flips ShowType and saves the comment.
					comment.ShowType =!comment.ShowType;
					comment.Update();
					break;
			}
			// The data is queried again so the grid shows the delete or toggle.
			InitDataSource();
		}
		#endregion

		#region 翻页
		/// <summary>
		/// 页码控制
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void li_ItemCreated(object sender, System.Web.UI.WebControls.DataGridItemEventArgs e)
		{
			// The built-in pager is replaced with a Pagination control. Its record count comes
			// from Dt, so Dt must be filled before the grid is bound.
			if(e.Item.ItemType == ListItemType.Pager)
			{
				Pagination pg = new Pagination();
				pg.TotalRecord = Dt.DefaultView.Count;
				// Pagination gets a page number that counts from 1.
				pg.CurrentPageIndex = li.CurrentPageIndex +1;
				pg.PageSize = li.PageSize;
				pg.ChangePageClick += new System.Web.UI.WebControls.CommandEventHandler(this.pg_ChangePageClick);
				pg.SelectedChangePage +=new System.EventHandler(this.pg_SelectedChangePage);
				pg.EnableViewState = true;
				e.Item.Cells[0].Controls.Clear();
				e.Item.Cells[0].Controls.Add(pg);
			}
		}

		private void pg_ChangePageClick(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{
			// The command argument is used as the grid page index, and the data is then reloaded.
			li.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
			InitDataSource();
		}

		private void pg_SelectedChangePage(object sender, EventArgs e)
		{
			// The selected value of the pager drop-down list becomes the grid page index.
			li.CurrentPageIndex = Convert.ToInt32(((System.Web.UI.WebControls.DropDownList)sender).SelectedValue);
			InitDataSource();
		}
		#endregion
	}
}
