/*
 * Lists every site map link that Business.SiteMap.GetAllLink returns, one page at a time, in the
 * LinkList DataList. Page_Load calls LoadData, which takes the table's default view. It adds the
 * pager controls at the front of the Paging panel when that panel exists, then hands the list, the
 * view, the panel and a URL pattern to Pagination.RepeaterDataBind, together with the page size
 * and the number of page numbers to show. The DataList's ItemDataBound handler then copies each
 * row's NavigateUrl, Text and ToolTip columns onto the row's "Link" hyperlink.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		SiteMap 的摘要说明。
	/// </summary>
	public class SiteMap : FenbeNor.Components.WebBase.CalveLiaControl, IPagerStyle
	{
		protected System.Web.UI.WebControls.DataList LinkList;
		protected System.Web.UI.WebControls.Panel Paging;
		/// <summary>
		/// Number of links on each page, passed to Pagination as PageSize.
		/// </summary>
		private int pageSize = 100;
		/// <summary>
		/// Number of page numbers the pager shows; ShowPageCount and ShowCount both read and write
		/// this same field.
		/// </summary>
		private int showCount = 9;
		private bool haveDropDownList = true;
		private bool haveGo = true;

		#region 属性
		/// <summary>
		/// 获取或者设置每页显示多少文章个数
		/// </summary>
		public int PageSize
		{
			get
			{
				return pageSize;
			}
			set
			{
				pageSize = value;
			}
		}
		/// <summary>
		/// 显示多少页码
		/// </summary>
		public int ShowPageCount
		{
			get { return this.ShowCount; }
			set { this.ShowCount = value; }
		}

		/// <summary>
		/// 显示多少页码
		/// </summary>
		public int ShowCount
		{
			get
			{
				return showCount;
			}
			set
			{
				showCount = value;
			}
		}

		/// <summary>
		/// 是否下拉框
		/// </summary>
		public bool HaveDropDownList
		{
			get { return haveDropDownList; }
			set { this.haveDropDownList = value; }
		}

		/// <summary>
		/// 是否显示转向按钮
		/// </summary>
		public bool HaveGo
		{
			get
			{
				return haveGo;
			}
			set
			{
				haveGo = value;
			}
		}
		#endregion



		#region 事件

		private void Page_Load(object sender, System.EventArgs e)
		{
            LoadData();
        }

        private void LoadData()
        {
            DataTable allLink =FenbeNor.Components.Business.SiteMap.GetAllLink();
            dataView = allLink.DefaultView;
            if (Paging != null)
            {
                // AddAt(0) puts the pager controls ahead of any controls the panel already holds.
                this.Paging.Controls.AddAt(0, Pagination.Paging(this.HaveDropDownList, this.HaveGo));
            }
            Components.Utility.Pagination Common = new Pagination();
            Common.PageSize = this.pageSize;
            Common.PageNumber = showCount;
            // The literal "$Page$" stands where the page number goes in the URL that is handed to
            // the pager.
            string Url = UrlLink.GetSiteMap("$Page$");
            Common.RepeaterDataBind(LinkList, dataView, Paging, Url);
        }
        #endregion


        #region Web 窗体设计器生成的代码
        protected override void OnInit(EventArgs e)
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
            this.Load += new System.EventHandler(this.Page_Load);
            if (LinkList != null)
            {
                this.LinkList.ItemDataBound += new DataListItemEventHandler(LinkList_ItemDataBound);
            }
        }
        #endregion

        private void LinkList_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            // Only data rows are bound; header, footer and separator items have no DataRowView.
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                DataRowView _drv = (DataRowView)e.Item.DataItem;
                BinderLink(_drv, (HyperLink)e.Item.FindControl("Link"));
            }
        }

        private void BinderLink(DataRowView _drv, HyperLink hl)
        {
            // A row template without a "Link" control is skipped.
            if (hl != null)
            {
               // An empty URL stays empty instead of becoming "../../"; otherwise it is made
               // relative two levels up, so "a.aspx" becomes "../../a.aspx".
               hl.NavigateUrl = _drv["NavigateUrl"].ToString() == "" ? "" : "../../" + _drv["NavigateUrl"].ToString();
                hl.Text = _drv["Text"].ToString();
                hl.ToolTip = _drv["ToolTip"].ToString();
            }


        }
	}
}
