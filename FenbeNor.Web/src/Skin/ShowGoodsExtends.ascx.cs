namespace FenbeNor.Web.Skin
{
	using System;
	using System.Collections;
	using System.Web.UI.WebControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.WebBase;

	/// <summary>
	/// Shows the extend attributes of a goods (name and value); used inside AGood.
	/// Markup: Repeater ExtendList, with Literals ExtendName and ExtendValue in its item template.
	/// </summary>
	public class ShowGoodsExtends : CalveLiaControl
	{
		protected Repeater ExtendList;		//扩展属性列表

		/// <summary>
		/// Binds the extends of the goods that have a value; the list is hidden when none has.
		/// </summary>
		public void InitGoodsExtends(Goods goods)
		{
			ArrayList list = new ArrayList();
			foreach(GoodsExtend ge in goods.Extends)
			{
				if(ge.Value != null && ge.Value.Trim() != "")
				{
					list.Add(ge);
				}
			}
			if(ExtendList != null)
			{
				ExtendList.DataSource = list;
				ExtendList.DataBind();
				ExtendList.Visible = list.Count > 0;
			}
		}

		private void ExtendList_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				GoodsExtend ge = (GoodsExtend)e.Item.DataItem;
				BinderLiteral((Literal)e.Item.FindControl("ExtendName"),ge.Name);
				BinderLiteral((Literal)e.Item.FindControl("ExtendValue"),ge.Value.Replace(GoodsExtend.SplitForValue,' '));
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ExtendList.ItemDataBound += new RepeaterItemEventHandler(this.ExtendList_ItemDataBound);
		}
		#endregion
	}
}
