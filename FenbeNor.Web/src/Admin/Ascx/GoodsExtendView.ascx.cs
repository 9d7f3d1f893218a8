/*
 * Lists all goods extension attributes with their value mode, possible values and goods classes,
 * and handles Up and Down commands that reorder an attribute and then rebind the grid. Binding
 * happens on the first request and after every command. Each data row is turned into a GoodsExtend
 * to fill its cells, and when there are no attributes the footer is shown as a single no-data row
 * linking to the add page.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin.Ascx
{
	/// <summary>
	///		GoodsExtendView 的摘要说明。
	/// </summary>
	public class GoodsExtendView : CalveLiaControl
	{
        protected HyperLink edit;
		protected DataGrid ExtendList;
		private Components.Business.GoodsExtend ge=null;
		int itemList=0;

		private void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				InitData();
			}
		}
		/// <summary>
		/// Toggles between 0 and 1 for each data row so the rows alternate between the
		/// GoodsExtendLine0 and GoodsExtendLine1 classes.
		/// </summary>
		int ali=0;
		private void InitData()
		{
			ge=new Components.Business.GoodsExtend();
			DataTable dt=ge.GetAllExtend();
			if(dt.Rows.Count==0)
			{
				// The footer is only switched on for an empty table, and ItemDataBound turns it
				// into the no-data message.
				ExtendList.ShowFooter=true;
			}
			
			// EID becomes the key ExtendList_ItemCommand reads through DataKeys to find the
			// attribute of the clicked row.
			ExtendList.DataKeyField="EID";
			ExtendList.DataSource=dt;
			ExtendList.DataBind();
		}

		#region Web 窗体设计器生成的代码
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
			this.Load += new System.EventHandler(this.Page_Load);
			this.ExtendList.ItemDataBound += new DataGridItemEventHandler(ExtendList_ItemDataBound);
			this.ExtendList.ItemCommand += new System.Web.UI.WebControls.DataGridCommandEventHandler(this.ExtendList_ItemCommand);

		}
		#endregion

		private void ExtendList_ItemDataBound(object sender, DataGridItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item || e.Item.ItemType==ListItemType.AlternatingItem)
			{
				DataRowView drv=(DataRowView)e.Item.DataItem;
				Components.Business.GoodsExtend ge=new Components.Business.GoodsExtend(drv.Row);
				e.Item.Cells[0].Text="<a title=\"点击修改此属性\" href=\"GoodsExtend.aspx?op=1&id="+ge.ID+"\">"+ge.Name+"</a>";
				e.Item.Attributes["onmouseover"]=Sit.GetListSplitScriptForOnMouseOver();
				e.Item.Attributes["onmouseout"]=Sit.GetListSplitScriptForOnMouseOut();
				if(ali==0)
				{
					e.Item.Attributes["class"]="GoodsExtendLine0";
					ali=1;
				}
				else
				{
					e.Item.Attributes["class"]="GoodsExtendLine1";
					ali=0;
				}
				e.Item.Cells[1].Text=ge.ValueModeForString;
				string[] collValues=ge.CollValues;
				int maxWidth=0;
				StringBuilder sb=new StringBuilder();
				// For the Input mode no list items are written; for other modes each possible
				// value becomes a floated, underlined list item styled by the inline style block
				// placed before it.
				if(ge.ValueMode != ExtendValueMode.Input)
				{
					sb.Append("<ul class='valuesEs"+itemList+"'>");
					for(int i=0;i<collValues.Length;i++)
					{
						sb.Append("<li>");
						sb.Append(collValues[i]);
						int iVlength=Sit.GetRealLength(collValues[i]);
						if(iVlength>maxWidth)
						{
							maxWidth=iVlength;
						}
					}
				}
				sb.Append("</ul>");
                e.Item.Cells[2].Text = "<style>.valuesEs" + itemList + "{margin:0px;padding:0px;width:100%;}.valuesEs" + itemList + " li{float:left;padding:0px 5px 0px 5px;text-decoration:underline}</style>" + sb.ToString();
				DataTable gc=ge.GetGoodsClass();
				string allClassName="";
				if(gc!=null)
				{
					foreach(DataRow r in gc.Rows)
					{
						allClassName+=r["ClassName"].ToString()+",";
					}
					// Removes the trailing comma, so class names A and B give "A,B"; a table with
					// no rows leaves the text empty.
					if(allClassName.Length>1)
					{
						allClassName=allClassName.Substring(0,allClassName.Length-1);
					}
				}
				e.Item.Cells[3].Text=allClassName;
				{
					HyperLink edit=(HyperLink)e.Item.Cells[5].FindControl("edit");
					if(edit!=null)
					{
						edit.NavigateUrl="../GoodsExtend.aspx?op=1&ty=0&id="+ge.ID;
					}
					HyperLink delete=(HyperLink)e.Item.Cells[5].FindControl("delete");
					if(delete!=null)
					{
						// ty=1 marks a delete request, so the link asks for confirmation first.
						delete.NavigateUrl="../GoodsExtend.aspx?op=1&ty=1&id="+ge.ID;
						delete.Attributes["onclick"]="return confirm('您确定要删除此属性吗(不能恢复)?')";
					}
				}
				
			}
			if(e.Item.ItemType==ListItemType.Footer)
			{
				e.Item.Cells[0].CssClass="List_Footer_NoData";
				// The first cell spans four columns and the rest are hidden, so the message fills
				// the row.
				e.Item.Cells[0].ColumnSpan=4;
				e.Item.Cells[0].Text="没有扩展属性，请先（<a href=\"GoodsExtend.aspx?op=1\">添加</a>）！";
				for(int i=1;i<e.Item.Cells.Count;i++)
				{
					e.Item.Cells[i].Visible=false;
				}
			}
		}

		private void ExtendList_ItemCommand(object source, DataGridCommandEventArgs e)
		{
			switch(((CommandEventArgs)e).CommandName)
			{
				case "Up":
				{
					Components.Business.GoodsExtend ge=new Components.Business.GoodsExtend(Convert.ToInt32(ExtendList.DataKeys[e.Item.ItemIndex]));
					ge.SwitchGoodsExtend(((CommandEventArgs)e).CommandName);
					break;
				}
				case "Down":
				{
					Components.Business.GoodsExtend ge=new Components.Business.GoodsExtend(Convert.ToInt32(ExtendList.DataKeys[e.Item.ItemIndex]));
					ge.SwitchGoodsExtend(((CommandEventArgs)e).CommandName);
					break;
				}
				default:
				{
					break;
				}


			}
			// Rebinds for any command, including unknown ones, so the new order is shown in the
			// same response.
			InitData();
		}
	}
}
