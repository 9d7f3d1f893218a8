/*
 * Renders an ASP.NET pager inside a span: a label with the record and page counts,
 * first/previous/next/last buttons, a window of numbered page buttons and a jump-to-page
 * drop-down. The host calls InitPage with the data, page size, 1-based current page and record
 * count; in AllData mode this also copies the current page's rows into DataSource. The host then
 * calls Getstr, or lets ASP.NET call CreateChildControls, to build the controls from those fields.
 * Every button is made by LinkInfo: LinkButtons post back and raise ChangePageClick and
 * ChangePageClickA with a zero-based page argument, while HyperLink mode writes anchors from
 * PagingTemplate.
 */
using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace FenbeNor.WebControlLibrary
{
	/// <summary>
	/// 分页控件
	/// </summary>
	[DefaultProperty("Text"), ToolboxData("<{0}:Pagination runat=server></{0}:Pagination>"),]
	public class Pagination : WebControl, IPostBackEventHandler, INamingContainer 
	{
		#region 变量声明
		/// <summary>
		/// 当前页改变事件声明
		/// </summary>
		public event CommandEventHandler ChangePageClick;

		/// <summary>
		/// 选择页改变事件声明
		/// </summary>
		public event EventHandler SelectedChangePage;

		/// <summary>
		/// 超链接按钮页改变事件声明
		/// </summary>
		public event EventHandler ChangePageClickA;

		/// <summary>
		/// Scratch references reassigned for each child control built, so after building they only
		/// point at the last instance created.
		/// </summary>
		DropDownList dl;
		Literal lt;
		LinkButton lb;
		ListItem li;

		/// <summary>
		/// 客户端代码里，分页条的背景颜色字段
		/// </summary>
		private string barBackGroundColor = "#F1F1F1";
		/// <summary>
		/// 客户端代码里,分页条带链接的数字颜色字段
		/// </summary>
		private string barLinkColor = "Navy";
		/// <summary>
		/// 客户端代码里,分页条当前页数字颜色字段
		/// </summary>
		private string barCurrentColor = "#EEEEEE";

		/// <summary>
		/// 总记录数,默认为0
		/// </summary>
		private int totalRecord=0;
		/// <summary>
		/// 总页数，默认为0
		/// </summary>
		private int totalPage=0;
		/// <summary>
		/// 每页显示记录数,默认为10
		/// </summary>
		private int pageSize=10;
		/// <summary>
		/// 当前页，默认为1
		/// </summary>
		private int currentPageIndex=1;
		/// <summary>
		/// 显示按钮数，默认为5;
		/// </summary>
		private int pageNumber=5;
		/// <summary>
		/// 起始页字段
		/// </summary>
		private int start=0;
		/// <summary>
		/// 终止页字段
		/// </summary>
		private int end=0;
		/// <summary>
		/// 其它(总页数-当前页)
		/// </summary>
		private int pg=0;

		
		/// <summary>
		/// 数据源类型DataSourceType 构成是，
		/// OnlyCurrentPage 为控件使用者传递过来当前页面定义好的DataTable，
		/// AllData 为控件通过InitPage方法获得所有记录的DataTable
		/// </summary>
		private DataSourceType dataSourceType=DataSourceType.AllData;

		/// <summary>
		/// 分页按钮样式,可传递LinkButton或则HyperLink
		/// </summary>
		private ButtonType buttonType=ButtonType.LinkButton;
		/// <summary>
		/// 数据源
		/// </summary>
		private DataTable dataSource;
		
		/// <summary>
		/// 分页模板
		/// </summary>
		private string pagingTemplate;
		#endregion

		/// <summary>
		/// Passing Span makes the control's outer element a span tag.
		/// </summary>
		public Pagination():base(HtmlTextWriterTag.Span)
		{
		}

		/// <summary>
		/// 使用DataTable控件分页时传递分页参数
		/// </summary>
		/// <param name="_dataSource">数据源</param>
		/// <param name="dst">数据源类型</param>
		/// <param name="_pageSize">每页显示条目数量</param>
		/// <param name="currentPage">当前页数</param>
		/// <param name="recordCount">总记录数</param>
		public void InitPage(DataTable _dataSource,DataSourceType dst,int _pageSize,int currentPage,int recordCount)
		{
			this.dataSourceType = dst;
			totalRecord = recordCount;
			pageSize = _pageSize;
			currentPageIndex = currentPage;
			dataSource = _dataSource;
			// In OnlyCurrentPage mode the caller's table is kept as given, since it already holds
			// just this page.
			if(dst==DataSourceType.AllData)
			{
				// AllData mode replaces the table with a new one holding only the current page's
				// rows; with a null source it stays empty and has no columns.
				dataSource = new DataTable();
				if(_dataSource!=null)
				{
					for(int i=0;i<_dataSource.Columns.Count;i++)
						dataSource.Columns.Add(new DataColumn(_dataSource.Columns[i].Caption,_dataSource.Columns[i].DataType));
					// Example: pageSize 10, page 3, recordCount 25 gives start 20 and end 25, so
					// rows 20 to 24 are copied.
					long start = pageSize*(currentPage-1);
					if(start<0)
						start = 0;
					long end = start+pageSize;
					if(end>recordCount)
						end = recordCount;

					// The loop also stops at the source's row count, so a recordCount larger than
					// the table cannot index past its last row.
					for(long i=start;i<end && i<_dataSource.Rows.Count;i++)
					{
						DataRow dr = dataSource.NewRow();
						for(int j=0;j<_dataSource.Columns.Count;j++)
							dr[j] = _dataSource.Rows[(int)i].ItemArray[j];
						dataSource.Rows.Add(dr);
					}
				}
			}
		}


		#region 事件
		public void RaisePostBackEvent(string eventArgument)
		{
		}
		#endregion

		#region	属性
		/// <summary>
		/// 分页条背景色
		/// </summary>
		[Bindable(true),Category("Appearance"),DefaultValue("#F1F1F1"),Description("分页条背景色")]
		public string BarBackGroundColor
		{
			get{return barBackGroundColor;}
			set{barBackGroundColor = value;}
		}

		/// <summary>
		/// 分页条当前页数字颜色
		/// </summary>
		[Bindable(true),Category("Appearance"),DefaultValue("#EEEEEE"),Description("分页条当前页数字颜色")]
		public string BarCurrentColor
		{
			get{return barCurrentColor;}
			set{barCurrentColor = value;}
		}

		/// <summary>
		/// 分页条带链接数字颜色
		/// </summary>
		[Bindable(true),Category("Appearance"),DefaultValue("Navy"),Description("分页条带链接数字颜色")]
		public string BarLinkColor
		{
			get{return barLinkColor;}
			set{barLinkColor = value;}
		}

		/// <summary>
		/// 设置或返回总记录数
		/// </summary>
		[Bindable(false),Category("Behavior"),DefaultValue(0),Description("总记录数")]
		public int TotalRecord
		{
			get{return totalRecord;}
			set{totalRecord = value;}
		}
		
		/// <summary>
		/// 设置或返回每页条目数
		/// </summary>
		[Bindable(true),Category("Behavior"),DefaultValue(0),Description("每页显示记录数")]
		public int PageSize
		{
			get{return pageSize;}
			set{pageSize = value;}
		}

		/// <summary>
		/// 返回总页数
		/// </summary>
		[Bindable(true),Category("Behavior"),DefaultValue(0),Description("总页数")]
		public int TotalPage
		{
			// Read-only and only set when CreateChildControls runs, so it reads 0 before the
			// controls are built.
			get{return totalPage;}
		}
		
		/// <summary>
		/// 设置或返回当前页索引
		/// </summary>
		[Bindable(true),Category("Behavior"),DefaultValue(1),Description("当前页值")]
		public int CurrentPageIndex
		{
			// One-based, while the LinkButton command arguments and drop-down values are
			// zero-based.
			get{return currentPageIndex;}
			set{currentPageIndex = value;}
		}

		/// <summary>
		/// 设置或返回分页页码数量
		/// </summary>
		[Bindable(true),Category("Behavior"),DefaultValue(5),Description("显示的分页按钮数")]
		public int PageNumber
		{
			get{return pageNumber;}
			set{pageNumber = value;}
		}

		/// <summary>
		/// 设置或返回数据源类型
		/// </summary>
		public DataSourceType DataSourceType
		{
			set{dataSourceType = value;}
			get{return dataSourceType;}
		}

		/// <summary>
		/// 返回数据源
		/// </summary>
		public DataTable DataSource
		{
			// Null until InitPage is called.
			get{return dataSource;}
		}

		/// <summary>
		/// 设置或返回按钮类型
		/// </summary>
		public ButtonType ButtonType
		{
			get{return buttonType;}
			set{buttonType = value;}
		}

		/// <summary>
		/// 设置分页页面模板
		/// </summary>
		public string PagingTemplate
		{
			get{return pagingTemplate;}
			set{pagingTemplate = value;}
		}
		#endregion

		#region 函数
		protected override void CreateChildControls()
		{
			// Rounds up with integer division: 25 records at size 10 give 24/10+1 = 3 pages; 0
			// records give -1/10+1 = 1 page, because C# division truncates toward zero.
			totalPage = (totalRecord-1)/pageSize+1;
			lt = new Literal();
			lt.Text =String.Concat("共[",totalRecord,"]条记录"," 第[",currentPageIndex,"/",totalPage,"]页　");
			this.Controls.Add(lt);
			// On the first page the first and previous buttons are still rendered, but disabled,
			// so the bar keeps the same layout.
			if(currentPageIndex != 1)
			{
				LinkInfo(this.Controls,"首页",1,true);
				LinkInfo(this.Controls,"上一页",currentPageIndex-1,true);
			}
			else
			{
				LinkInfo(this.Controls,"首页",1,false);//灰色
				LinkInfo(this.Controls,"上一页",currentPageIndex,false);//灰色
			}

			//判断起始页码
			pg = totalPage - currentPageIndex;
			//如果总页数减去当前页小于页码数量的1/2，将总页数作为终止页码
			if(pg < pageNumber/2)
			{
				// Near the end the window is anchored to the last page: totalPage 10, current 10,
				// pageNumber 5 gives pg 0, so pages 6 to 10 are shown.
				start = currentPageIndex - pageNumber + 1;
				end =totalPage;
			}
			else
			{
				//否则以当前页左右各页码数量的1/2为起至页码
				start = currentPageIndex - pageNumber/2;
				// Otherwise the window is centred: current 5 with pageNumber 5 shows pages 3 to 7.
				end = currentPageIndex + pageNumber/2;
			}
			//如果起始页小于1，从第1页开始显示页码数量个页码
			if(start < 1)
			{
				start = 1;
				// Example: current 2 gives start 0, which moves the window to pages 1 to
				// pageNumber.
				end = pageNumber;
			}
			//如果总页数小于页码数量，循环的始终页则为1及总页
			if(totalPage < pageNumber)
			{
				start = 1;
				// This runs last, so it also trims an end set above totalPage by the step before
				// it.
				end = totalPage;
			}
			for(int i=start;i<=end;i++)
			{
				if(i == currentPageIndex)
				{
					// The current page is emitted disabled in both button modes, so it cannot be
					// clicked.
					LinkInfo(this.Controls,"["+ i+"]",i,false);
				}
				else
				{
					LinkInfo(this.Controls,"["+i+"]",i,true);
				}
			}
			if(currentPageIndex != totalPage)
			{
				LinkInfo(this.Controls,"下一页",currentPageIndex+1,true);
				LinkInfo(this.Controls,"尾页",totalPage,true);
			}
			else
			{
				LinkInfo(this.Controls,"下一页",currentPageIndex,false);
				LinkInfo(this.Controls,"尾页",totalPage,false);
			}
			lt = new Literal();
			lt.Text =  "跳转到 ";
			this.Controls.Add(lt);
			if(this.ButtonType == ButtonType.LinkButton)
			{
				dl = new DropDownList();
				for(int i=1;i<=totalPage;i++)
				{
					// The text is the 1-based page number and the value is zero-based, matching
					// the LinkButton CommandArgument.
					li = new ListItem(i.ToString(),(i - 1).ToString());
					if(currentPageIndex==i)
						li.Selected=true;
					dl.Items.Add(li);
				}
				dl.SelectedIndexChanged += new EventHandler(dl_SelectedIndexChanged);
				// AutoPostBack submits the page on selection, so SelectedChangePage fires without
				// a separate button.
				dl.AutoPostBack = true;
				this.Controls.Add(dl);
			}
			else
			{
				string initPageFun = @"
function initPage(pc,url,dl,currentPage,ddrTemplate)
{
	dl = document.getElementById(dl)
	if(dl == null)
	{
		var dls = document.getElementsByTagName(""SELECT"")
		for(var i = 0;i < dls.length;i++)
		{
			if(dls[i].getAttribute(""page"") == 1)
			{
				dl = dls[i];
				break;
			}
		}
		if(dl == null)
		{
			if(window.isDebug)alert(""分页下拉框加载错误！"");
			return;
		}
	}
	for(var i = 1;i <= pc;i++)
	{
		var op = document.createElement(""OPTION"");
		op.value = url.replace(""$Page$"",i);
		op.text = ""第"" + i + ""页"";
		op.text = ddrTemplate.replace(""$Index$"",i.toString());
		if(currentPage == i)
		{
			op.selected = true;
		}
		dl.options.add(op);
	}
	dl.selectedIndex = currentPage - 1;
	dl.onchange = function()
	{
		location = dl.options[dl.selectedIndex].value;
	}
}";

				// Registering under a fixed key keeps the function to one copy per page even when
				// several pagers are present.
				this.Page.RegisterClientScriptBlock("initPageFunction","<script>" + initPageFun + "</script>");
				StringBuilder dlscript = new StringBuilder();
				// The tm attribute carries PagingTemplate to goToNewPage; PagingTemplate cannot be
				// null here, because LinkInfo already threw for it earlier in this method.
				dlscript.Append("<select id='page_"+this.ClientID + @"' onchange=""if(window.goToNewPage){goToNewPage(this);}else{alert('goToNewPage no found');}"" tm='" + PagingTemplate + "'>");
				this.Page.RegisterClientScriptBlock("paginasdwx","<script>function goToNewPage(o){var tm = o.getAttribute(\"tm\");if(tm){tm = tm.replace(\"$Page$\",o.value);location = tm;}}</script>");
				// The inline script passes the total pages, the template with "../" removed, the
				// select id, the current page and "$Index$", so each option's text is just its
				// number. initPage then assigns dl.onchange, which replaces the inline onchange
				// handler, so a selection goes straight to the option's URL.
				dlscript.Append("</select><script>initPage("+TotalPage + ",\"" + PagingTemplate.Replace("../","") + @""",'page_" + this.ClientID + "'," + CurrentPageIndex + @",""$Index$"")</script>");
				Literal l = new Literal();
				l.Text = dlscript.ToString();
				this.Controls.Add(l);
			}
			base.CreateChildControls();
		}

		/// <summary>
		/// 获得分页按钮组
		/// </summary>
		public void Getstr()
		{
			this.Controls.Clear();
			// Clearing first stops a second call from appending a duplicate set of buttons; call
			// it after InitPage or the property setters, since the counts are read at build time.
			this.CreateChildControls();
			// Marking the children as created stops EnsureChildControls from rebuilding them later
			// in the request.
			this.ChildControlsCreated = true;
		}

		/// <summary>
		/// 分页按钮触发，更改当前页
		/// </summary>
		private void lb_Command(object sender, CommandEventArgs e)
		{
			if(this.ChangePageClick!=null)
			{
				this.ChangePageClick(sender,e);
			}
		}

		/// <summary>
		/// 对当前页进行下拉选择触发索引改变事件
		/// </summary>
		private void dl_SelectedIndexChanged(object sender, EventArgs e)
		{
			if(this.SelectedChangePage!=null)
			{
				this.SelectedChangePage(sender,e);
			}
		}

		/// <summary>
		/// 分页按钮
		/// </summary>
		/// <param name="linkText">按钮名称</param>
		/// <param name="page">按钮将要跳转的页数</param>
		/// <param name="state">状态(true启用，false为禁用)</param>
		public void LinkInfo(ControlCollection control, string linkText,int page,bool state)
		{	
			if(this.ButtonType == ButtonType.LinkButton)
			{
				lb = new LinkButton();
				lb.Text = linkText;
				lb.Command += new CommandEventHandler(lb_Command);
				lb.Click += new EventHandler(lb_Click);
				// Zero-based: the button for page 3 carries "2".
				lb.CommandArgument = (page-1).ToString();
				lb.EnableViewState = true;
				// Disabled buttons still raise no command, which is how the current and boundary
				// buttons stay inert.
				lb.Enabled = state;
				lb.CausesValidation = false;
				control.Add(lb);
				lt = new Literal();
				lt.Text = " ";
				control.Add(lt);
			}
			else if(buttonType == ButtonType.HyperLink)
			{
				Literal l = new Literal();
				StringBuilder ht = new StringBuilder();
				if(PagingTemplate==null)
					throw new Exception("PagingTemplate 属性没有设置");
				if(state)
					ht.Append(" <a href='" + PagingTemplate.Replace("$Page$",page.ToString())+ "'>" + linkText + "</a> ");
				else
					ht.Append(@" <span class='Page_Current'>" + linkText + "</span> ");
				l.Text = ht.ToString();
				control.Add(l);
			}
		}
		/// <summary>
		/// Bound alongside lb_Command, so a single LinkButton click raises both ChangePageClickA
		/// and ChangePageClick.
		/// </summary>
		private void lb_Click(object sender, EventArgs e)
		{
			if(this.ChangePageClickA!=null)
			{
				this.ChangePageClickA(sender,e);
			}
		}
		#endregion
	}
}
