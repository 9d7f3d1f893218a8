/*
 * Lists the help entries of one help class in whichever of a Repeater or a DataList the skin
 * template declares. On Load, InitData fetches the rows for ClassID, optionally trims them by
 * MaxShowHelpCount, and binds the table to each list that exists. Binding raises ItemDataBound for
 * each row, and both handlers run the same logic. A row either fills its HelpName anchor and its
 * JoinDate and HelpContent literals, or, when the template holds an AHelp panel, gets a control
 * loaded from showMode added to that panel. Handlers are wired in OnInit, and only for lists that
 * are present.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// CYVORIA_Help 的摘要说明。
	/// </summary>

	public class CYVORIA_Help : CYVORIAExtendControl, ILinkStyle
	{
		/// <summary>
		/// Either list may be absent from the template, so every use of them checks for null first.
		/// </summary>
		protected System.Web.UI.WebControls.Repeater HelpListRepeater;
        protected System.Web.UI.WebControls.DataList HelpListDataList;
		private Help help;
        #region ILinkStyle 成员
        /// <summary>
        /// Help class whose entries InitData loads; it is 1 unless the skin sets another value.
        /// </summary>
        private int classID = 1;
		public int ClassID
		{
			get
			{
				return classID;
			}
			set
			{
				classID = value;
			}
		}

		#endregion

		#region ILinkStyle 成员
		/// <summary>
		/// The setter ignores zero and negative values, so the limit keeps its last positive value,
		/// which is 200 by default.
		/// </summary>
		private int showContentTextCount = 200;
		public int ShowContentTextCount
		{
			get
			{
				return showContentTextCount;
			}
			set
			{
				if(value>0)
				{
					showContentTextCount = value;
				}
			}
		}

		/// <summary>
		/// TitleLength and SubTextCount both read and write ShowTitleTextCount, so the three names
		/// control one setting.
		/// </summary>
		public int TitleLength 
		{
			get
			{
				return ShowTitleTextCount;
			}
			set
			{
				ShowTitleTextCount = value;
			}
		}

		public int SubTextCount
		{
			get
			{
				return ShowTitleTextCount;
			}
			set
			{
				ShowTitleTextCount = value;
			}
		}

		private int showTitleTextCount = 200;
		public int ShowTitleTextCount
		{
			get
			{
				return showTitleTextCount;
			}
			set
			{
				if(value>0)
				{
					showTitleTextCount = value;
				}
			}
		}
		#endregion
		/// <summary>
		/// Path of the user control that is loaded into a row's AHelp panel.
		/// </summary>
		private string showMode = "AHelp.ascx";
		/// <summary>
		/// A value of 0 or less binds every row of the class; a positive count sends the table
		/// through Sit.GetDataTableRecord first.
		/// </summary>
		private int maxShowHelpCount = 0;
		public int MaxShowHelpCount 
		{
			get
			{
				return maxShowHelpCount;
			}
			set
			{
				maxShowHelpCount = value;
			}
		}

		#region 页面加载处理
		
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
		}
		private void InitData()
		{
			help = new Help();
			// dt is inherited from the base control, and the trimmed table replaces it before any
			// binding happens.
			this.dt = help.GetClassHelp(ClassID);
			if(MaxShowHelpCount>0)
			{
				dt = Sit.GetDataTableRecord(dt, MaxShowHelpCount);
			}

			// DataBind raises ItemDataBound once per row, which is handled by the methods wired in
			// InitializeComponent.
			if(HelpListDataList != null)
			{
				HelpListDataList.DataSource = this.dt;
				HelpListDataList.DataBind();
			}
			if(HelpListRepeater != null)
			{
				HelpListRepeater.DataSource = this.dt;
				HelpListRepeater.DataBind();
			}
		}
		#endregion
		#region 注册组件事件
		
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			// InitializeComponent runs before base.OnInit, so the Load handler is already attached
			// when Load fires.
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			if(HelpListRepeater != null)
			{
				HelpListRepeater.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.HelpListRepeater_ItemDataBound);
			}
            if (HelpListDataList != null)
            {
                HelpListDataList.ItemDataBound += new System.Web.UI.WebControls.DataListItemEventHandler(this.HelpListDataList_ItemDataBound);
            }
		}
		#endregion

		#region 创建ItemDataBound事件
		
		private void HelpListRepeater_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			//绑定每行商品数据项 
			if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
			{
				System.Web.UI.WebControls.Panel ahelp = (Panel)e.Item.FindControl("AHelp");
				// When there is no AHelp panel, the row fills the fixed controls; when the panel
				// exists, it holds a control loaded from showMode instead.
				if(ahelp==null)
				{
					DataBound((DataRowView)e.Item.DataItem,
						(HtmlAnchor)e.Item.FindControl("HelpName"),
						(Literal)e.Item.FindControl("JoinDate"),
						(Literal)e.Item.FindControl("HelpContent")
						);
				}
				else
				{
					DataBound((DataRowView)e.Item.DataItem,ahelp);
				}

			}
		}

		private void DataBound(DataRowView _drv,HtmlAnchor helpName,Literal joinDate,Literal content)
		{
			// The help link is prefixed with ../../ so it resolves two directory levels above the
			// rendering page; ShowTitleTextCount is passed as the title length.
			BinderHtmlAnchor(helpName,_drv["HelpTitle"].ToString(),"../../"+UrlLink.GetHelpLink(_drv["HelpID"].ToString()),ShowTitleTextCount,false);
			// The content and ShowContentTextCount (200 by default) are passed to Sit.Left before
			// binding.
			BinderLiteral(content,Sit.Left(_drv["HelpContent"].ToString(),ShowContentTextCount));
			BinderLiteral(joinDate,_drv["Joindate"].ToString());
		}
		private void DataBound(DataRowView _drv,System.Web.UI.WebControls.Panel ahelp)
		{
			AHelp help = (AHelp)LoadControl(showMode);
			ahelp.Controls.Add(help);
		}
		#endregion
        /// <summary>
        /// Runs the same steps as the Repeater handler, but for DataList items.
        /// </summary>
        private void HelpListDataList_ItemDataBound(object sender, System.Web.UI.WebControls.DataListItemEventArgs e)
        {
            //绑定每行商品数据项 
            if ((e.Item.ItemType==ListItemType.Item) || (e.Item.ItemType==ListItemType.AlternatingItem))
            {
                System.Web.UI.WebControls.Panel ahelp =(Panel)e.Item.FindControl("AHelp");
                if(ahelp==null)
                {
                    DataBound((DataRowView)e.Item.DataItem,
                        (HtmlAnchor)e.Item.FindControl("HelpName"),
                        (Literal)e.Item.FindControl("JoinDate"),
                        (Literal)e.Item.FindControl("HelpContent")
                        );
                }
                else
                {
                    DataBound((DataRowView)e.Item.DataItem,ahelp);
                }

            }
        }

	}
}
