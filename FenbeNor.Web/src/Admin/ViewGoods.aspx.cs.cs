/*
 * Lists goods in an admin grid, lets an administrator toggle, edit, delete and batch-change them,
 * and keeps category, search key, page and page size in the query string (Page, ClassID, Key, ps).
 * Every request runs Page_Load, which reads the page size and calls LoadType. LoadType picks
 * LoadData or Loadsearch; both ask Goods for one page of rows, which DataBound hands to ListGoods.
 * The grid's ItemCreated and ItemDataBound handlers rebuild cells into checkboxes, links, images
 * and toggle buttons. Command handlers change goods and then call LoadType again, while the fields
 * index, sb and goodsSelectedState carry checkbox numbering, client IDs and selections across that
 * rebind.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Utility;
using FenbeNor.WebControlLibrary;
using System.Text;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// ViewGoods 的摘要说明。
	/// </summary>
	public class ViewGoods : CalveLiaAdminPage
	{
        protected TextBox SearchName;
        protected DropDownList List;
        protected Button Search;
        protected DataGrid ListGoods;
        protected DropDownList countList;
        protected DropDownList alTop;
        protected DropDownList alRecoment;
        protected DropDownList alSale;
        protected DropDownList alEnable;
        protected Button batchUpdate;
        protected Button batchDel;

        /// <summary>
        /// Set from the ClassID query value in LoadData or Loadsearch, then written into the pager,
        /// page-size and category URLs so navigation keeps the filter.
        /// </summary>
        private int classId = 0;
        /// <summary>
        /// Replaced in Page_Load by the ps query value, which is clamped to 10..500.
        /// </summary>
        private int pageSize = 10;
        /// <summary>
        /// Running row number used by InitCheckBox as the key of each checkbox script entry and as
        /// the position in goodsSelectedState; DataBound resets it to 0 before each bind.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// 选择的商品的checkbox的js的脚本。
        /// </summary>
        private StringBuilder sb = new StringBuilder();
        /// <summary>
        /// Query object whose Name is the search key; ItemCreated URL-encodes that name into the
        /// pager links, and Loadsearch reuses the instance while LoadData replaces it.
        /// </summary>
        private Goods gc = new Goods();
        /// <summary>
        /// Result of the last paged query. It is null until a loader runs in this request, which is
        /// why the pager only reads RecordCount when it is set.
        /// </summary>
        PageDataSource pds;

        /// <summary>
        /// Filled by getIDS from the current checkboxes before a batch action rebinds the grid, so
        /// InitCheckBox can tick the same row positions again.
        /// </summary>
        private bool[] goodsSelectedState;//是否选中状态。

		private void Page_Load(object sender, System.EventArgs e)
		{
			// There is no IsPostBack check, so the grid is rebound on every request, and a control
			// event that follows Page_Load binds it a second time.
			gc = new Goods();
			// InitSort belongs to the base page. It runs before LoadType because both loaders pass
			// SortString into the query.
			InitSort(false);
			// The ps value is only matched against these strings. For ps=100, which passes the
			// 10..500 clamp and is used as the page size, no list item gets selected.
			string[] pagesize ={"10","15","20","25","30","35","40","45","50"};
			countList.DataSource = pagesize;
			countList.DataBind();
			// Examples: ps=5 or ps=600 becomes 10; ps=25 stays 25, and the "25" item is selected
			// below.
			pageSize = (int)FenbeNor.Components.Sit.GetID(Request.QueryString["ps"] , 10);
			if (pageSize < 10 || pageSize > 500) 
			{
				pageSize = 10;
			}
			string currentPageSize = pageSize.ToString();
			foreach (ListItem item in countList.Items) 
			{
				if (item.Value == currentPageSize) 
				{
					item.Selected = true;
					break;
				}
			}
            // LoadType binds the grid and wires the client navigation; LoadAttrib registers the
            // script arrays that the row and batch scripts refer to.
            LoadType();
            LoadAttrib();
        }

        /// <summary>
        /// 当前页索引
        /// </summary>
        private int PageIndex
        {
            get
            {
                // The same index drives the paged query, the pager's current page and the page
                // number in every navigation URL.
                return FenbeNor.Components.Sit.GetPageIndex();
            }
        }

        /// <summary>
        /// Maps the numeric sort argument that reaches ItemCommand's "sort" case to a column name,
        /// e.g. "2" gives MarketPrice.
        /// </summary>
        protected override System.Collections.Hashtable GetSortHashtable()
        {
            //初始化字段和排序的映射
            Hashtable sortFileMapping = new Hashtable();
            sortFileMapping["0"] = "GoodsName";
            sortFileMapping["1"] = "GoodsNumber";
            sortFileMapping["2"] = "MarketPrice";
            sortFileMapping["3"] = "MemberPrice";
            sortFileMapping["4"] = "GoodsCount";
            sortFileMapping["5"] = "GoodsTop";
            sortFileMapping["6"] = "GoodsState";
            sortFileMapping["7"] = "GoodsBest";
            sortFileMapping["8"] = "GoodsAtSale";
            return sortFileMapping;
        }

        /// <summary>
        /// 初始化checkbox。
        /// </summary>
        /// <param name="e"></param>
        void InitCheckBox(DataGridItemEventArgs e) 
        {
            // Cell 0 arrives holding the goods ID as text. The ID is moved into the checkbox's
            // value attribute before the cell is cleared, so client script can still read it.
            CheckBox cb = new CheckBox();
            cb.Text = "";
            cb.Attributes["onclick"] = "clickCB(this)";
            cb.Attributes["value"] = e.Item.Cells[0].Text;
            e.Item.Cells[0].Controls.Clear();
            e.Item.Cells[0].Controls.Add(cb);
            // ClientID is read only after the checkbox joins the cell, so it includes the grid's
            // naming prefix. DataBound later emits these entries as the cbs script array.
            sb.Append("cbs['cbs" + index + "'] = '" + cb.ClientID + "';");
            // Saved states are applied by row position; rows beyond the saved array stay
            // unchecked.
            if (goodsSelectedState != null && index < goodsSelectedState.Length) 
            {
                cb.Checked = goodsSelectedState[index];
            }
            index++;
        }

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
            IsHaveAuth();
        }
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
            this.batchUpdate.Click += new EventHandler(batchUpdate_Click);
            this.batchDel.Click += new EventHandler(batchDel_Click);
            this.Search.Click += new System.EventHandler(this.Search_Click);
	        this.ListGoods.ItemCreated += new DataGridItemEventHandler(this.ListGoods_ItemCreated);
            this.ListGoods.ItemCommand += new DataGridCommandEventHandler(ListGoods_ItemCommand);
            this.ListGoods.CancelCommand += new DataGridCommandEventHandler(ListGoods_CancelCommand);
            this.ListGoods.EditCommand += new DataGridCommandEventHandler(ListGoods_EditCommand);
            this.ListGoods.UpdateCommand += new DataGridCommandEventHandler(ListGoods_UpdateCommand);
            this.ListGoods.ItemDataBound += new DataGridItemEventHandler(ListGoods_ItemDataBound);
            this.ListGoods.PageIndexChanged += new DataGridPageChangedEventHandler(ListGoods_PageIndexChanged);
            this.Load += new System.EventHandler(this.Page_Load);
			
		}
		#endregion
        #region 检验权限
        private void IsHaveAuth()
        {
            CheckAuth(AuthorityName.AdminGood); 
        }
        #endregion

        /// <summary>
        /// 设置分页控件和全选。
        /// </summary>
        /// <param name="sender">事件发送者。</param>
        /// <param name="e">事件参数。</param>
        private void ListGoods_ItemCreated(object sender, DataGridItemEventArgs e)
        {
            // Indents the goods-name column (cell 2) on the header and data rows only.
            if (e.Item.ItemType == ListItemType.Header || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                e.Item.Cells[2].Attributes.Add("Style", "padding-left:15px");
            }
            // Replaces the built-in pager with a Pagination control that renders hyperlinks.
            // $Page$ in the template is the page-number slot, and ClassID, Key and ps are carried
            // along so the filter survives paging.
            if (e.Item.ItemType == ListItemType.Pager)
            {
                FenbeNor.WebControlLibrary.Pagination ctrlPage = new FenbeNor.WebControlLibrary.Pagination();//分页控件
                ctrlPage.PagingTemplate = "ViewGoods.aspx?Page=$Page$&ClassID=" + classId + "&Key=" + (gc.Name == null ? "" : HttpUtility.UrlEncode(gc.Name)) + "&ps=" + pageSize.ToString();//设置分页控件模版路径
                ctrlPage.ButtonType = FenbeNor.WebControlLibrary.ButtonType.HyperLink;
                if (pds != null)
                {
                    ctrlPage.TotalRecord = pds.RecordCount;
                }
                ctrlPage.CurrentPageIndex = PageIndex;//设置当前页码
                ctrlPage.PageSize = pageSize;//设置每页显示记录
                ctrlPage.PageNumber = 7;//设置分页控件分布数字
                ctrlPage.EnableViewState = true;
                e.Item.Cells[0].Controls.Clear();
                e.Item.Cells[0].Controls.Add(ctrlPage);
            }
            // Hooks the template's header checkbox to the client CheckAll function for the whole
            // grid.
            if (e.Item.ItemType == ListItemType.Header) 
            {
                ((CheckBox)e.Item.FindControl("GoosdID")).Attributes.Add("onclick", "CheckAll(this," + ListGoods.ClientID + ")");
            }
            
            // This runs for every created item, but a startup script registered under a key that
            // is already registered is not added again, so it is emitted once.
            this.RegisterStartupScript("Checkall", Sit.CheckAll());
        }

        /// <summary>
        /// 此函数解析前台模板 求出前台模板中的按钮命令
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        private void ListGoods_ItemCommand(object source, DataGridCommandEventArgs e) 
        {
            // Commands act only on rows whose cell 0 holds text. Text that is not numeric leaves
            // the ID at 0 for the toggle cases.
            if (e.Item.Cells[0].Text != null && e.Item.Cells[0].Text != "")
            {
                int goodsID = 0;
                if (Sit.IsNumeric(e.Item.Cells[0].Text))
                {
                    goodsID = Convert.ToInt32(e.Item.Cells[0].Text);
                }
                Goods gs = new Goods(goodsID);
                // The first switch flips a flag using the exact command name; the second,
                // case-insensitive switch saves it. A toggle is persisted only when both switches
                // list the command.
                switch (e.CommandName)
                {
                    case "GoodsTop":
                        gs.GoodsTop = !gs.GoodsTop;
                        break;
                    case "GoodsState":
                        gs.GoodsState = !gs.GoodsState;
                        break;
                    case "GoodsBest":
                        gs.GoodsBest = !gs.GoodsBest;
                        break;
                    case "GoodsAtSale":
                        gs.GoodsAtSale = !gs.GoodsAtSale;
                        break;
                }
                switch (e.CommandName.ToLower())
                {
                    case "goodstop":
                    case "goodsstate":
                    case "goodsbest":
                    case "goodsatsale":
                        gs.Update();
                        break;
                    case "del"://删除方法
                        // Delete parses cell 0 again rather than using goodsID, so it needs cell 0
                        // to be numeric.
                        gs.Delete(Convert.ToInt32(e.Item.Cells[0].Text));
                        break;

                    case "sort":
                        // The argument is looked up through GetSortHashtable; the LoadType call
                        // below then reruns the query with the new sort order.
                        string sort = GetStringFromHashTable(e.CommandArgument.ToString());
                        sortString = sort;
                        InitSort(true);
                        break;
                }
                // Every command, including one that matches no case, ends in a rebind so the grid
                // shows current data.
                LoadType();
            }
        }

        private void ListGoods_ItemDataBound(object sender, DataGridItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Header)
            {
                // Puts a raw header checkbox ahead of the header text; it calls the client
                // function headerCheckBoxCommand.
                e.Item.Cells[0].Text = "<input id='headerCB' type=checkbox onclick='headerCheckBoxCommand(this)'/>" + e.Item.Cells[0].Text;
            }
            // The footer loads a user control into its first cell and hides the other cells.
            if (e.Item.ItemType == ListItemType.Footer)
            {
                //父级模板名称,必须为ascx
                System.Web.UI.Control ctrlItemTemplate = Page.LoadControl("ascx/ViewGoodsFooter.ascx");
                for (int i = 1; i < e.Item.Cells.Count; i++)
                {
                    e.Item.Cells[i].Visible = false;
                    index++;
                }
                e.Item.Cells[0].ColumnSpan = index + 1;
                e.Item.Cells[0].Controls.Add(ctrlItemTemplate);
            }
            // Normal, alternating and edit rows share this setup. The delete confirmation reads
            // jsc[0], which LoadAttrib registers.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.EditItem)
            {
                DataRowView v = (DataRowView)e.Item.DataItem;
                LinkButton cmdDelete;
                cmdDelete = (LinkButton)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Del");
                cmdDelete.Attributes.Add("onclick", "return confirm(jsc[0]);");
                InitCheckBox(e);

                FenbeNor.Components.Sit.SetRowColor(e);

                //判断名称
                HyperLink name = (HyperLink)e.Item.Cells[2].Controls[0];
                // The link target comes from the row's GoodsID, and the tooltip keeps the full
                // name. Only rows outside edit mode are shortened to 24 characters by Sit.Left, so
                // the edit branch below still sees the full name.
                name.NavigateUrl = "../" + FenbeNor.Components.UrlLink.GetGoodsLink(v["GoodsID"].ToString());
                name.ToolTip = name.Text;
                if (e.Item.ItemType != ListItemType.EditItem)
                {
                    name.Text = FenbeNor.Components.Sit.Left(name.Text, 24);
                }
                // Clearing and re-adding leaves the link as the cell's only control; the edit
                // branch reads it back as Controls[0].
                e.Item.Cells[2].Controls.Clear();
                e.Item.Cells[2].Controls.Add(name);
                //判断销售价和市场价

                if (e.Item.ItemType != ListItemType.EditItem)
                {
                    // Prices in cells 4 and 5 are reformatted only outside edit mode, because in
                    // edit mode those cells hold text boxes.
                    e.Item.Cells[4].Text = Sit.GetMoneyString(Convert.ToDecimal(e.Item.Cells[4].Text));
                    e.Item.Cells[5].Text = Sit.GetMoneyString(Convert.ToDecimal(e.Item.Cells[5].Text));
                }

                //判断图片
                if (e.Item.Cells[7].Text.ToString() != "&nbsp;")
                {
                    string ID = "c" + e.Item.Cells[0].Text.ToString();
                    e.Item.Cells[7].Text = "<img src='images/pic.gif' border='0' onMouseOver=\"showLayers('" + ID + "','','show','" + e.Item.Cells[7].Text.ToString().Split('|')[0] + "')\" onMouseOut=\"showLayers('" + ID + "','','hide')\"/><div id='" + ID + "' style='position:absolute;visibility: hidden'></div>";
                }
                else
                {
                    e.Item.Cells[7].Text = "<img src='images/nopic.gif' border='0' />";
                }

                // Cells 8 to 11 hold LinkButtons whose text is a bound boolean; Convert.ToBoolean
                // needs "True" or "False". Cells 8 and 9 also get a state tooltip before the text
                // is swapped for Sit.ImgState output.
                LinkButton cmbLockType;
                cmbLockType = (LinkButton)e.Item.Cells[8].Controls[0];
                cmbLockType.ToolTip = Title(Convert.ToBoolean(cmbLockType.Text), "已固顶", "未固顶");
                cmbLockType.Text = Sit.ImgState(Convert.ToBoolean(cmbLockType.Text));

                cmbLockType = (LinkButton)e.Item.Cells[9].Controls[0];
                cmbLockType.ToolTip = Title(Convert.ToBoolean(cmbLockType.Text), "上架", "下架");
                cmbLockType.Text = Sit.ImgState(Convert.ToBoolean(cmbLockType.Text));

                cmbLockType = (LinkButton)e.Item.Cells[10].Controls[0];
                cmbLockType.Text = Sit.ImgState(Convert.ToBoolean(cmbLockType.Text));

                cmbLockType = (LinkButton)e.Item.Cells[11].Controls[0];
                cmbLockType.Text = Sit.ImgState(Convert.ToBoolean(cmbLockType.Text));


                //判断修改
                HyperLink cmbModify;
                cmbModify = (HyperLink)e.Item.Cells[e.Item.Cells.Count - 1].FindControl("Edit");
                // The edit link sends the goods ID from cell 0 to the full edit page.
                cmbModify.NavigateUrl = "AddGoods.aspx?id=" + e.Item.Cells[0].Text;


            }
            // In edit mode the action links become disabled plain text. The name link turns into a
            // required text box, and the textboxes in cells 3 to 6 get fixed IDs, widths and
            // validators that UpdateCommand and the client checks depend on.
            if (e.Item.ItemType == ListItemType.EditItem)
            {
                Literal lc = new Literal();
                lc.Text = "修改  删除";
                e.Item.Cells[e.Item.Cells.Count - 1].Controls.Clear();
                e.Item.Cells[e.Item.Cells.Count - 1].Controls.Add(lc);
                e.Item.Cells[e.Item.Cells.Count - 1].Enabled = false;

                TextBox tb = new TextBox();
                tb.ID = "GoodsName";
                tb.Text = ((HyperLink)e.Item.Cells[2].Controls[0]).Text;
                e.Item.Cells[2].Controls.Clear();
                e.Item.Cells[2].Controls.Add(tb);
                RequiredFieldValidator rfv = new RequiredFieldValidator();
                rfv.ControlToValidate = tb.ID;
                rfv.ErrorMessage = "*(必填)";
                rfv.Display = ValidatorDisplay.Dynamic;
                e.Item.Cells[2].Controls.Add(rfv);

                tb = (TextBox)e.Item.Cells[3].Controls[0];
                tb.ID = "GoodsNumber";
                tb.Width = Unit.Parse("100px");

                tb = (TextBox)e.Item.Cells[4].Controls[0];
                tb.Width = Unit.Parse("40px");
                tb.ID = "m1";
                tb.MaxLength = 5;
                // Keystrokes are tested against a pattern that allows digits with at most two
                // decimals. Together with MaxLength 5, "99.99" fits but "100.00" does not.
                tb.Attributes.Add("onkeypress", "return regInput(this,\t/^\\d*\\.?\\d{0,2}$/,String.fromCharCode(event.keyCode))");
                rfv = new RequiredFieldValidator();
                rfv.ControlToValidate = tb.ID;
                rfv.ErrorMessage = "*(必填)";
                rfv.Display = ValidatorDisplay.Dynamic;
                e.Item.Cells[4].Controls.Add(rfv);

                tb = (TextBox)e.Item.Cells[5].Controls[0];
                tb.MaxLength = 5;
                tb.Width = new Unit("40px");
                tb.ID = "m2";
                tb.Attributes.Add("onkeypress", "return regInput(this,\t/^\\d*\\.?\\d{0,2}$/,String.fromCharCode(event.keyCode))");
                rfv = new RequiredFieldValidator();
                rfv.ControlToValidate = tb.ID;
                rfv.ErrorMessage = "*(必填)";
                rfv.Display = ValidatorDisplay.Dynamic;
                e.Item.Cells[5].Controls.Add(rfv);

                tb = (TextBox)e.Item.Cells[6].Controls[0];
                tb.Width = new Unit("30px");
                tb.ID = "c";
                tb.MaxLength = 5;
                // The stock box accepts digits only.
                tb.Attributes.Add("onkeypress", "return regInput(this,/^[0-9]*[0-9][0-9]*$/,String.fromCharCode(event.keyCode))");
                rfv = new RequiredFieldValidator();
                rfv.ControlToValidate = tb.ID;
                rfv.ErrorMessage = "*(必填)";
                rfv.Display = ValidatorDisplay.Dynamic;
                e.Item.Cells[6].Controls.Add(rfv);
            }
        }

        private void Search_Click(object sender, System.EventArgs e) 
        {
            // The search button's client onclick, set in LoadType, navigates and returns false.
            // This server handler only rebinds when a postback still happens.
            LoadType();
        }                    
                          
        private void ListGoods_EditCommand(object source, DataGridCommandEventArgs e) 
        {
            // Setting the edit row before rebinding is what makes ItemDataBound see
            // ListItemType.EditItem for that row.
            ListGoods.EditItemIndex = e.Item.ItemIndex;
            LoadType();
        }

        private void ListGoods_CancelCommand(object source, DataGridCommandEventArgs e) 
        {
            ListGoods.EditItemIndex = -1;
            LoadType();
        }

        private void ListGoods_UpdateCommand(object source, DataGridCommandEventArgs e) 
        {
            // The key comes from DataKeys, which DataBound sets to GoodsID. Convert throws on
            // empty or non-numeric text, so the required validators and key filters are the only
            // guard; after saving, the grid leaves edit mode.
            Goods g = new Goods(Convert.ToInt32(ListGoods.DataKeys[e.Item.ItemIndex]));
            g.Name = ((TextBox)e.Item.Cells[2].Controls[0]).Text;
            g.GoodsNumber = ((TextBox)e.Item.Cells[3].Controls[0]).Text;
            g.MarketPrice = Convert.ToDecimal(((TextBox)e.Item.Cells[4].Controls[0]).Text);
            g.MemberPrice = Convert.ToDecimal(((TextBox)e.Item.Cells[5].Controls[0]).Text);
            g.GoodsCount = Convert.ToInt32(((TextBox)e.Item.Cells[6].Controls[0]).Text);
            g.Update();
            ListGoods.EditItemIndex = -1;
            LoadType();
        }

		#region 加载数据
        /// <summary>
        /// Returns title1 when state is true, otherwise title2.
        /// </summary>
        private string Title(bool state, string title1, string title2) 
        {
            if (state) 
            {
                return title1;
            }
            return title2;
        }

        public void LoadAttrib() 
        {
            // The batch buttons run client checks first; returning false from them cancels the
            // postback.
            batchDel.Attributes["onclick"] = "return checkBatchDel(this);";
            batchUpdate.Attributes["onclick"] = "return checkBatchUpdate(this);";
            // jsc holds the delete confirmation text used by every row's delete link. con maps the
            // four batch dropdowns to their client IDs for the client scripts.
            StringBuilder temp = new StringBuilder("<script>var jsc= new Array('您确认要删除该商品吗？');var con = new Array();");

            temp.Append("con['alEnable'] = '" + alEnable.ClientID + "';");
            temp.Append("con['alRecoment'] = '" + alRecoment.ClientID + "';");
            temp.Append("con['alSale'] = '" + alSale.ClientID + "';");
            temp.Append("con['alTop'] = '" + alTop.ClientID + "';");
            temp.Append("</script>");

            this.RegisterClientScriptBlock("jsc", temp.ToString());
        }

        /// <summary>
        /// 加载数据。
        /// </summary>
        /// <param name="isBinder">是不是绑定数据。</param>
        private void LoadData(bool isBinder) 
        {
            // Starts from a fresh query object using the ClassID and key query values. The search
            // box shows the key when one is given.
            gc = new Goods();
            gc.ClassID1 = (int)Sit.GetID(Request.QueryString["ClassID"]);
            classId = gc.ClassID1;
            gc.Name = Request.QueryString["key"];
            if (gc.Name != "") 
            {
                SearchName.Text = gc.Name;
            }
            // The query returns only the requested page, which is why DataBound sets the grid's
            // own page index to 0.
            pds = gc.GetGoodsByPaged(SortString, true, pageSize, PageIndex);
            if (isBinder) 
            {
                DataBound(pds);
            }
        }
        private void LoadData() 
        {
            LoadData(false);
        }
        /// <summary>
        /// Same query as LoadData, but it keeps the existing gc instance and does not refill the
        /// search box.
        /// </summary>
        private void Loadsearch(bool isBinder) 
        {
            gc.ClassID1 = (int)Sit.GetID(Request.QueryString["ClassID"]);
            classId = gc.ClassID1;
            gc.Name = Request.QueryString["key"];
            pds = gc.GetGoodsByPaged(SortString, true, pageSize, PageIndex);
            if (isBinder) 
            {
                DataBound(pds); 
            }
        }

        private void Loadsearch() 
        {
            Loadsearch(true);
        }
        /// <summary>
        /// 数据绑定。
        /// </summary>
        /// <param name="_pds"></param>
        private void DataBound(PageDataSource _pds) 
        {
            // Resetting index makes checkbox numbering and goodsSelectedState positions start at
            // row 0 for this bind.
            index = 0;
            ListGoods.PageSize = _pds.PageSize;
            ListGoods.DataSource = _pds.DataSource;
            ListGoods.DataKeyField = "GoodsID";
            ListGoods.CurrentPageIndex = 0;            
            ListGoods.DataBind();
            // Registered after DataBind, so sb already holds an entry for each bound checkbox.
            Page.RegisterStartupScript("cbs", "<script> var cbs = new Array();" + sb.ToString() + "</script>");
        }

        private void LoadClass() 
        {
            GoodsSort gcs = new GoodsSort();
            // Fills the category list, passing classId.
            gcs.GetListClass(List,gcs.GetClassesByTable(), classId);
        }

        private void LoadType() 
        {
            LoadType(true);
        }
        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="isBinder">是不是绑定数据</param>
        private void LoadType(bool isBinder)
        {
            // The choice is made before LoadClass fills List below. If the list has no items yet,
            // SelectedValue is "", which differs from "0", so Loadsearch runs.
            if (List.SelectedValue != "0" || SearchName.Text.Trim() != "") 
            {
                Loadsearch(isBinder);
            }
            else 
            {
                LoadData(isBinder);
            }
            // The key is URL-encoded and then JavaScript-string-encoded because it is placed
            // inside a quoted script literal that becomes a URL.
            string key = gc.Name == null ? "" : HttpUtility.JavaScriptStringEncode(HttpUtility.UrlEncode(gc.Name));
            // The search button navigates only when the box is not empty, and always returns false
            // to cancel the postback.
            Search.Attributes["onclick"] = "var key = document.getElementById('" + SearchName.ClientID + "');if(key && key.value !=  ''){location = 'ViewGoods.aspx?Page=" + PageIndex.ToString() + "&ClassID=" + classId + "&Key=' + key.value + '&ps=" + pageSize + "';};" + "return false;";
            countList.Attributes["onchange"] = "location = 'ViewGoods.aspx?Page=" + PageIndex.ToString() + "&ClassID=" + classId + "&Key=" + key + "&ps=' + this.value;";
            LoadClass();
            List.Attributes["onchange"] = "location = 'ViewGoods.aspx?Page=" + PageIndex.ToString() + "&ps=" + pageSize + "&Key=" + key + "&ClassID=' + this.value;";
            // Clears any selection before re-selecting the category named by the ClassID query
            // value.
            List.SelectedIndex = -1;
            string idValue = Sit.GetID(Request.QueryString["ClassID"]).ToString();
            foreach (ListItem item in List.Items) 
            {
                if (item.Value == idValue) 
                {
                    item.Selected = true;
                    break;
                }
            }
        }
        #endregion

        #region 批量删除和修改开始
        /// <summary>
        /// 批量删除商品。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void batchDel_Click(object sender, EventArgs e) 
        {
            // getIDS returns null when nothing is checked, so no delete or rebind happens then.
            string ids = getIDS();
            if (ids != null) 
            {
                Goods g = new Goods();
                g.Delete(ids);
                LoadType();
            }
        }

        /// <summary>
        /// 得到id串。
        /// </summary>
        /// <returns>id串/空。</returns>
        private string getIDS() 
        {
            // A local builder for the ID list, separate from the checkbox-script field sb.
            StringBuilder sb = new StringBuilder();
            goodsSelectedState = new bool[ListGoods.Items.Count];
            for (int i = 0; i < ListGoods.Items.Count; i++)
            {
                if (((CheckBox)ListGoods.Items[i].Cells[0].Controls[0]).Checked)
                {
                    // The ID is read from DataKeys, as in UpdateCommand. Each selected ID is
                    // followed by a comma.
                    sb.Append(ListGoods.DataKeys[i] + ",");
                    goodsSelectedState[i] = true;
                }
                else 
                {
                    goodsSelectedState[i] = false;
                }
            }
            string ids = sb.ToString();
            if (ids.Length > 1)
            {
                ids = ids.Substring(0, ids.Length - 1);
            }
            else
            {
                ids = null;
            }
            return ids;
        
        }

        /// <summary>
        /// 批量修改商品的属性。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void batchUpdate_Click(object sender, EventArgs e) 
        {
            string ids = getIDS();
            // Each dropdown's index maps to null, "true" or "false" (index 0, 1, 2), so each list
            // must have exactly these three items in that order.
            string[] arrayString = {null,"true","false"};
            string top = arrayString[alTop.SelectedIndex];
            string recom = arrayString[alRecoment.SelectedIndex];
            string sale = arrayString[alSale.SelectedIndex];
            string enable = arrayString[alEnable.SelectedIndex];
            if (ids != null) 
            {
                Goods g = new Goods();
                g.Update(ids, top, recom, sale, enable);
                LoadType();
            }
        }

        private void ListGoods_PageIndexChanged(object source, DataGridPageChangedEventArgs e)
        {
            // Leaves edit mode before rebinding so the new page does not open a row in edit mode.
            ListGoods.CurrentPageIndex = e.NewPageIndex; //改变当页的索引
            ListGoods.EditItemIndex = -1;
            LoadType();
        }
        #endregion
	}

}
