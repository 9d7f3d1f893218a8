/*
 * Renders the text links in a repeater as a table grid with at most listCount links per row, and
 * the output is cached for 300 seconds. InitData loads the links and records their total in count
 * before binding. The ItemDataBound handler then uses that total with a running index to close
 * rows and pad the last one.
 */
namespace FenbeNor.Web.Skin{
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Configs;
	using FenbeNor.Components.WebBase;


    /// <summary>
    /// FriendLink 的摘要说明。
    /// </summary>
	[PartialCaching(300)]
	public class FriendLink : CalveLiaControl{
		protected System.Web.UI.WebControls.Repeater TextLinkList;
		int index=0;
		int count=0;
		/// <summary>
		/// Links per row, six unless a host sets ListCount.
		/// </summary>
		int listCount=6;
		public int ListCount
		{
			set
			{
				listCount=value;
			}
		}
		private void Page_Load(object sender, System.EventArgs e){
			InitData();
		}
		#region 数据初始化
		/// <summary>
		/// InitData
		/// </summary>
		void InitData(){
			Link link=new Link();
			dt=link.GetLetterLink();
			if(dt!=null&&dt.Rows.Count>0)
			{
				count=dt.Rows.Count;
				BinderRepeater(TextLinkList,dt);			
			}		
		}
		#endregion
		#region 重载方法
		override protected void OnInit(EventArgs e){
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
		private void InitializeComponent(){
			this.TextLinkList.ItemDataBound+=new System.Web.UI.WebControls.RepeaterItemEventHandler(this.TextLinkList_ItemDataBound);
			this.Load += new System.EventHandler(this.Page_Load);
	
		}
		#endregion
		/// <summary>
		/// 绑定超链接，每行满后添加<tr></tr>，最后补齐空单元格<td ></td>
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextLinkList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e){
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{			
				drv=(DataRowView)e.Item.DataItem;
				HtmlAnchor email=(HtmlAnchor)e.Item.FindControl("TextLinkUrl");
				BinderHtmlAnchor(email,drv["LinkTitle"].ToString(),drv["LinkUrl"].ToString(),true);
				// When there are fewer links than a row holds, the row width shrinks to the link
				// count.
				listCount=count<listCount?count:listCount;
				index++;
				if(index%listCount==0){
					e.Item.Controls.Add(new LiteralControl("<tr></tr>"));
				}
				// After the last link the row is padded: with 8 links and 6 per row, a row break
				// follows link 6, and 6 - 8 % 6 = 4 empty cells follow link 8.
				if(index>=count){
					for(int i=0;i<listCount-count%listCount;i++){
						e.Item.Controls.Add(new LiteralControl("<td ></td>"));
					}		
				}
				
			}		
		}
}
}
