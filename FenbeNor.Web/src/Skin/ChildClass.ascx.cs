/*
 * Renders the child categories of a parent category as links laid out in a table with listCount
 * columns. Set the properties before Load, because InitData reads them then: it applies defaults,
 * loads the child rows for parentID and binds them to ClassList. ClassList_ItemDataBound fills
 * each link. It also uses the row total and a running index to emit row breaks and to pad the last
 * row with empty cells.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin
{
	public class ChildClass :CalveLiaControl,ILinkStyle
	{
		//是否打开连接菜单
		private bool fhaveMenu = false;
		/// <summary>
		/// 设置是否连接菜单
		/// </summary>
		public bool HaveMenu
		{
			get{ return this.fhaveMenu;}
			set{ this.fhaveMenu = value;}
		}

		protected System.Web.UI.WebControls.Repeater ClassList;
		private int listCount=0;
		private int count=0;
		private int index=0;
		private int subTextCount=0;
		public int ParentID{set{parentID=value;}}
		public int ListCount{set{listCount=value;}}
		/// <summary>
		/// Flag and TargetBlank both write this single field, which goes to BinderHtmlAnchor for
		/// every link.
		/// </summary>
		private bool flag = false;
		public bool Flag{set{flag=value;}}
		public bool TargetBlank{set{flag=value;}}
		public int SubTextCount
		{
			set{subTextCount=value;}
			get{return subTextCount;}
		}
		/// <summary>
		/// TitleLength is a second name for SubTextCount, and both read and write subTextCount.
		/// </summary>
		public int TitleLength
		{
			set{subTextCount=value;}
			get{return subTextCount;}
		}
		private int parentID=0;
		private void Page_Load(object sender, System.EventArgs e)
		{
			InitData();
		}
		private void InitData()
		{
			// Zero counts as unset: listCount becomes 2 columns and subTextCount becomes 12, so
			// the modulo in ClassList_ItemDataBound never divides by zero.
			if(listCount==0)
			{
				listCount=2;
			}
			if(subTextCount==0)
			{
				subTextCount=12;
			}

			GoodsSort gs=new GoodsSort();
			DataTable _table=gs.GetChildClass(parentID,0);
			if(_table != null && _table.Rows.Count > 0)
			{
				// count stays at 0 when there are no rows; otherwise ItemDataBound compares it
				// with index to find the last item.
				count=_table.Rows.Count;
				BinderRepeater(ClassList,_table);

			}
		}

		#region Web ControlSkin 生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web ControlSkin 设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器 
		/// 修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ClassList.ItemDataBound+=new RepeaterItemEventHandler(this.ClassList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void ClassList_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item||e.Item.ItemType == ListItemType.AlternatingItem)
			{

				drv=(DataRowView)e.Item.DataItem;
				HtmlAnchor li=(HtmlAnchor)e.Item.FindControl("ClassName");
				if(this.HaveMenu)
				{
					// With HaveMenu set, hovering calls the client-side showJCMenu with the class
					// id and the anchor itself.
					li.Attributes["onmouseover"] = "showJCMenu("+drv["ClassID"]+",this)";
				}
				BinderHtmlAnchor(li,drv["ClassName"].ToString(),"../../"+UrlLink.GetGoodClassLink(drv["ClassID"].ToString()),subTextCount,flag,drv["ClassName"].ToString());
				// Fewer rows than columns: with count 1 and listCount 3, the single item appends 3
				// - 1 = 2 empty cells after itself.
				if(count<listCount)
				{
					index++;
					if(index>=count)
					{
						for(int i=0;i<listCount-count;i++)
						{
							e.Item.Controls.Add(new LiteralControl("<td></td>"));
						}
					}

				}
				else
				{
					index++;
					// Example with listCount 3 and count 7: "<tr></tr>" follows items 3 and 6, and
					// item 7 adds 3 - 7 % 3 = 2 empty cells. With count 6, item 6 gets the
					// "<tr></tr>" and also adds 3 - 0 = 3 cells.
					if(index%listCount==0)
					{
						e.Item.Controls.Add(new LiteralControl("<tr></tr>"));
					}
					if(index>=count)
					{
						for(int i=0;i<listCount-count%listCount;i++)
						{
							e.Item.Controls.Add(new LiteralControl("<td ></td>"));
						}					

					}

				}
			}
		}

	}
}
