/*
 * Admin list of articles, filtered by a class and a title key from the query string and shown
 * twenty per page in a DataGrid. Page_Load rebuilds the class drop-down and rebinds the grid on
 * every request, while script on the search button and drop-down navigates with new classID and
 * key values instead of posting back. Row commands toggle the top flag, delete, or move an article
 * up or down, then rebind. The pds field links the bound page to the pager built in ItemCreated
 * and to the edit links.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;


/// <summary>
///		AdminArticle 的摘要说明
/// </summary>
namespace FenbeNor.Web.Admin
{
	public class AdminArticle : CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.Button Search;
		protected System.Web.UI.WebControls.DropDownList ArticleClass;
		protected System.Web.UI.WebControls.TextBox Title;
		protected System.Web.UI.WebControls.DataGrid ArticleList;

		/// <summary>
		/// classID and key are read from the query string on each request and feed both the data
		/// query and every generated link.
		/// </summary>
		int classID = 0;
		string key = "";
		ArticleClass arc;
        PageDataSource pds;
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			this.CheckAuth(AuthorityName.AdminArticle);
			classID = (int)Sit.GetID(Request.QueryString["ClassID"]);
			key = Request.QueryString["key"];
			if(key == null)
			{
				key = "";
			}

			LoadArticleClass();
            LoadData();
            // The script returns false so no postback happens; the typed title goes into key,
            // while the class stays the current classID.
            Search.Attributes["onclick"] = "location = 'AdminArticle.aspx?classID=" + classID + "&key=' + document.getElementById('" + Title.ClientID + "').value;return false;";
            ArticleClass.Attributes["onchange"] = "location = 'AdminArticle.aspx?classID=' + this.value + '&key=' + document.getElementById('" + Title.ClientID + "').value";

        }

        private void LoadArticleClass()
		{
			arc = new ArticleClass();
			arc.BinderDropDownList(ArticleClass,arc.GetArticleClassForCompositor(),classID,true);
		}

		private int PageSize
		{
			get
			{
				return 20;
			}
		}

		private int CurrentPage
		{
			get
			{
				return Sit.GetPageIndex();
			}
		}

		private void LoadData()
		{
			// The search box is refilled from key, so the filter applied is the query-string
			// value, not text posted in the box.
			Title.Text = key;

			Article ac = new Article();
			string title = Title.Text.Trim();
            // pds holds the bound rows and the record count that the pager reads.
            pds = ac.GetArticle(title,classID,this.PageSize,this.CurrentPage);
            ArticleList.PageSize = pds.PageSize;
			ArticleList.DataSource = pds.DataSource;
			ArticleList.DataKeyField = "ArticleID";
			ArticleList.DataBind();
		}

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
			this.ArticleList.ItemCreated += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ArticleList_ItemCreated);
			this.ArticleList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ArticleList_ItemCommand);
			this.ArticleList.ItemDataBound += new System.Web.UI.WebControls.DataGridItemEventHandler(this.ArticleList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
		}

		private void ArticleList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Sit.SetRowColor(e);
                ((e.Item.Cells[e.Item.Cells.Count - 1]).FindControl("Del") as LinkButton).Attributes.Add("onclick", "return confirm('确定要删除吗？')");
				e.Item.Cells[0].Attributes.Add("style","padding-left:10px");

				Drv = (DataRowView)e.Item.DataItem;

				// The title cell becomes a link to the public article page one folder up, opened
				// in a new window.
				e.Item.Cells[0].Text = "<a href='../"
                                      + UrlLink.GetArticleLink(Drv["ArticleID"].ToString())
                                      + "' target='_blank'>" + Drv["title"].ToString() + "</a>";
				
				// The first control of the second cell is the top-flag toggle; its text becomes
				// the image for the IsTop state.
				LinkButton lb_IsTop = (LinkButton)e.Item.Cells[1].Controls[0];
				lb_IsTop.Text = FenbeNor.Components.Sit.ImgState(Convert.ToBoolean(Drv["IsTop"]));

				HyperLink editPath = e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Edit") as HyperLink;
				// The edit link carries article, parent, selected class, current page and search
				// title, e.g. id=5&ParentID=2&ClassID=3&page=1&title=news.
				editPath.NavigateUrl = "AddArticle.aspx?id="+ Drv["ArticleID"].ToString() +"&ParentID="+ Drv["ParentID"].ToString() +"&ClassID="+ ArticleClass.SelectedValue +
                    "&page=" + pds.CurrentPage + "&title=" + Title.Text;
			}
		}

		private void ArticleList_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item) 
			{
				// The article is loaded by the clicked row's data key, so the command acts on that
				// row's ArticleID; LoadData then rebinds to show the change.
				Article ac = new Article(Convert.ToInt32(ArticleList.DataKeys[e.Item.ItemIndex]));

				switch(e.CommandName)
				{
					case "IsTop":
						ac.IsTop = !ac.IsTop;
						ac.Update();
						break;
					case "Del":
						ac.Delete();
						break;
					case "Up":
					case "Down":
						// Up and Down share one path: the command name is passed to Compositor as
						// the direction.
						ac.CompositorType = e.CommandName;
						ac.Compositor();
						break;
				}
				LoadData();
			}		
		}

		private void ArticleList_ItemCreated(object sender, DataGridItemEventArgs e)
		{
			if (e.Item.ItemType == ListItemType.Pager) 
			{
                // Replaces the grid's pager cell with a Pagination control whose links keep
                // classID and key.
                FenbeNor.WebControlLibrary.Pagination page = new FenbeNor.WebControlLibrary.Pagination();
                page.PagingTemplate = "AdminArticle.aspx?Page=$Page$&classID=" + classID + "&key=" + key;
                page.ButtonType = FenbeNor.WebControlLibrary.ButtonType.LinkButton;
                // pds is null if the pager is created before LoadData has run in this request, and
                // TotalRecord is then left unset.
                if (pds != null)
                {
                    page.TotalRecord = pds.RecordCount;
                }

                page.CurrentPageIndex = CurrentPage;
                page.PageSize = PageSize;
                page.PageNumber = 7;
                // View state is off because the pager is rebuilt whenever its item is created.
                page.EnableViewState = false;
                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(page);

				}
		}
	}
}
