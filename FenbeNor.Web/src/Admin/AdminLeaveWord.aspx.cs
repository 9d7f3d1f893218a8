/*
 * Shows guestbook messages to an admin in a paged grid that can be filtered by reply state and
 * keyword. Page load, row deletes and pager clicks all go through InitDataSource. It runs a search
 * when a filter is set and otherwise loads the full list. On the first request, LoadData reads the
 * Page, state and key query values, which are the same three values each row's reply link carries.
 * Row binding fills in the message text, its reply status and the links. Row creation adds the
 * delete confirmation and swaps the default pager for a Pagination control whose record count
 * comes from the table last stored in Dt.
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
using System.Data.SqlClient;
using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin
{
    /// <summary>
    /// AdminLeaveWord 的摘要说明。
    /// </summary>
    public class AdminLeaveWord : FenbeNor.Components.WebBase.CalveLiaAdminPage
    {
        /// <summary>
        /// Grid whose CommandArgument, pager row and page index are used by every handler below.
        /// </summary>
        protected DataGrid li;
        protected DropDownList State;
        protected HtmlInputText Keywords;
        protected HtmlInputButton Search;
		
		#region Page_Load
        private void Page_Load(object sender, EventArgs e)
        {
            InitDataSource();
        }
        #endregion
		
		#region InitDataSource
        private void InitDataSource()
        {
            // A typed keyword, or any state value other than "0", counts as a filter. For example,
            // an empty keyword with state "0" falls through to the unfiltered LoadData.
            if ((Keywords.Value != "") || (State.SelectedValue != "0"))
            {
                LoadSearch();
            }
            else
            {
                LoadData();
            }
        }

			#region LoadSearch
			private void LoadSearch()
			{
				FenbeNor.Components.Business.LeaveWord users=new  FenbeNor.Components.Business.LeaveWord();
				users.State = State.SelectedValue;
				users.Keywords = Keywords.Value;
				// The table is stored in Dt as well as bound, because li_ItemCreated reads Dt to
				// give the pager its record count.
				Dt=users.SearchLeaveWord();
				BindData(Dt);
			}
			#endregion
			#region LoadData
		private void LoadData()
		{
			FenbeNor.Components.Business.LeaveWord users=new  FenbeNor.Components.Business.LeaveWord();
			// The query string is read only on the first request. On a postback this method is
			// reached only when no filter is set, so it takes the unfiltered GetLeaveWords path.
			if (!IsPostBack)
			{
                // Page or state must be present for the search path. A URL with only ?key=abc
                // loads the full unfiltered list and leaves the keyword box empty.
                if ((Request.QueryString["Page"] != null) || (Request.QueryString["state"] != null))
                {
                    if (Request.QueryString["Page"] != null)
                    {
                        // The URL page number is 1-based and the grid index is 0-based, so Page=3
                        // gives index 2. A non-numeric value makes Convert.ToInt32 throw.
                        li.CurrentPageIndex = (Convert.ToInt32(Request.QueryString["Page"]) - 1);
                    }

                    if (Request.QueryString["state"] != null)
                    {
                        users.State = Request.QueryString["state"];
                        State.SelectedValue = Request.QueryString["state"];
                    }

					if (Request.QueryString["key"] != null)
					{
						users.Keywords = Request.QueryString["key"];
						Keywords.Value = Request.QueryString["key"];
					}
					Dt=users.SearchLeaveWord();
				}
				else
				{
					Dt=users.GetLeaveWords();
				}
			}
			else
			{
				Dt=users.GetLeaveWords();
			}
			BindData(Dt);
		}
		#endregion
			#region BindData
		private void BindData(DataTable dt)
		{
			li.DataSource = dt;
			// The index set earlier is replaced by whatever Sit.GetCurrentPage returns for this
			// grid and table before DataBind.
			li.CurrentPageIndex = Sit.GetCurrentPage(li, dt);
			li.DataBind();
		}
			#endregion
        #endregion

		#region OnInit
        /// <summary>
        /// Event handlers, including Load, are wired before base.OnInit runs. The authority check
        /// follows after both.
        /// </summary>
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
            this.li.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemCreated);
            this.li.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.li_ItemCommand);
            this.li.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.li_ItemDataBound);
            this.Search.ServerClick += new System.EventHandler(this.Search_ServerClick);
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion

		#region 检查链接用户是否有操作权限
		/// <summary>
		/// 检查链接用户是否有操作权限
		/// </summary>
		private void IsHaveAuth()
		{
            CheckAuth(AuthorityName.AdminLeaveWord);
		}
		#endregion
		
		#region li_ItemCommand
		private void li_ItemCommand(object source, System.Web.UI.WebControls.DataGridCommandEventArgs e)
		{
			// CommandArgument holds the LeaveID that li_ItemDataBound put on the Del button.
			// Commands with any other name only cause a refresh.
			if (e.CommandName=="Del")
			{
				FenbeNor.Components.Business.LeaveWord delm=new FenbeNor.Components.Business.LeaveWord(Convert.ToInt32(e.CommandArgument));
				delm.Delete();
			}
			// The grid is rebuilt through InitDataSource, so the current keyword and state filter
			// stays in force after a delete.
			this.InitDataSource();
		}
		#endregion
			
		#region li_ItemDataBound
        private void li_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            // Only data rows have a DataRowView, so header, footer and pager rows are skipped.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                Sit.SetRowColor(e);
                DataRowView Drv = (DataRowView)e.Item.DataItem;
                TextBox Message;
                HyperLink Reply;
                LinkButton Del;
                Message = (TextBox)e.Item.FindControl("Content");
                Message.Text = Drv["Content"].ToString();
				
                Reply = (HyperLink)e.Item.FindControl("Reply");
                // A boolean column gives the text "False". Any other text, including the empty
                // string from a DBNull, goes to the replied branch.
                if (Drv["IsReply"].ToString() == "False")
                {
                    Message.Attributes.Add("title","未回复");
                    Reply.Text = "<font color=red>未回复</font>";
                }
                else
                {
                    Message.Attributes.Add("title","店主回复：" + Drv["ReplyContent"].ToString());
                    Reply.Text = "修改回复";
                    Reply.Attributes["title"] = "点击查看";
                }
                // The link carries the 1-based page, the state and the keyword, the same
                // parameters LoadData restores on a first request. Grid index 1 becomes Page=2.
                Reply.NavigateUrl = "Reply.aspx?leaveid=" + Drv["leaveid"].ToString() +"&Page="+ (li.CurrentPageIndex + 1)+"&state="+ (State.SelectedValue) +"&key="+ (Keywords.Value);

                Del = (LinkButton)e.Item.FindControl("Del");
                Del.CommandName = "Del";
                Del.CommandArgument = Drv["LeaveID"].ToString();
            }
        }
        #endregion

		#region li_ItemCreated
        private void li_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Attributes set here are not kept in view state, so they are added again each time a
            // row is created, postbacks included.
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                LinkButton Del;
                Del = (LinkButton)e.Item.FindControl("Del");
                // The browser confirm returns false on cancel, which stops the postback and so
                // stops the delete.
                Del.Attributes.Add("onclick", "return confirm('您确定要删除这条留言吗？');");
                Del.CausesValidation = false;
            }
            // The pager's handlers are attached every time the row is created, so the Pagination
            // control's events can reach pg_ChangePageClick and pg_SelectedChangePage on postback.
            if (e.Item.ItemType == ListItemType.Pager)
            {
                WebControlLibrary.Pagination p = new WebControlLibrary.Pagination();

                int rCount = 0;
                // When no table has been stored yet, the total record count is zero.
                if (Dt != null)
                {
                    rCount = Dt.DefaultView.Count;
                }
                p.TotalRecord = rCount;
                // Pagination is given a 1-based page number while the grid keeps a 0-based one.
                p.CurrentPageIndex = li.CurrentPageIndex + 1;
                p.PageSize = li.PageSize;
                p.ChangePageClick += new CommandEventHandler(pg_ChangePageClick);
                p.SelectedChangePage += new EventHandler(pg_SelectedChangePage);
                p.EnableViewState = true;
                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(p);
            }
        }
        #endregion
		
		#region pg_ChangePageClick
        private void pg_ChangePageClick(object sender, CommandEventArgs e)
        {
            // The command argument becomes the grid index directly, and then the current filter or
            // full list is reloaded.
            li.CurrentPageIndex = Convert.ToInt32(e.CommandArgument);
            InitDataSource();
        }
        #endregion
		
		#region pg_SelectedChangePage
        private void pg_SelectedChangePage(object sender, EventArgs e)
        {
            // The sender is the pager's dropdown, and its selected value is used as the new grid
            // index.
            li.CurrentPageIndex = Convert.ToInt32(((DropDownList)sender).SelectedValue);
            InitDataSource();
        }
        #endregion

		#region 搜索
		/// <summary>
		/// The search always runs with the current box and dropdown values, even when the keyword
		/// is empty and the state is "0".
		/// </summary>
		private void Search_ServerClick(object sender, System.EventArgs e)
		{
			LoadSearch();
		}
		#endregion

	}
}
