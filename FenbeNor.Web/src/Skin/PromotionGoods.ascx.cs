/*
 * Renders one promotional gift row: a checkbox, a quantity box, the promotion name and the goods
 * name. The parent sets values through the write-only properties and InitPromotionGoodsInfo before
 * Load. On Load, InitData wires client script handlers keyed on the promotion ID, restores a
 * chosen quantity, and disables the row when consumeMoney is below minConsumeMoney.
 */
namespace FenbeNor.Web.Skin {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;

	/// <summary>
	///PromotionGoods 的摘要说明。
	/// </summary>
	public class PromotionGoods : FenbeNor.Components.WebBase.CalveLiaControl {
		/// <summary>
		/// An empty promotionName tells InitData to build the name from the Language template.
		/// </summary>
		private string       promotionName   = "";
		private string       goodsName       = "";
		private int          goodsID         = 0;
		private int          promotionID     = 0;
		private decimal      minConsumeMoney = 0;
		private decimal      appendMoney     = 0;
		private decimal      consumeMoney    = 0;
		private int          qty          	 = 0;

		protected System.Web.UI.WebControls.CheckBox cb;
		protected System.Web.UI.WebControls.Literal pName;
		protected System.Web.UI.WebControls.Literal gName;
		protected System.Web.UI.WebControls.TextBox count;

		protected System.Web.UI.WebControls.Literal title;

		/// <summary>
		/// The properties are write-only; the values are read only by InitData during Load.
		/// </summary>
		public string PromotionName {
			set{
				this.promotionName = value;
			}
		}

		public string GoodsName {
			set{
				this.goodsName = value;
			}
		}

		public int GoodsID {
			set{
				this.goodsID = value;
			}
		}

		public int PromotionID {
			set{
				this.promotionID = value;
			}
		}

		public decimal MinConsumeMoney {
			set{
				this.minConsumeMoney = value;
			}
		}

		public decimal AppendMoney {
			set{
				this.appendMoney = value;
			}
		}

		public decimal ConsumeMoney {
			set{
				this.consumeMoney = value;
			}
		}

		public int Qty {
			set{
				this.qty = value;
			}
		}

		private void Page_Load(object sender, System.EventArgs e) {
			InitData();
		}

		private void InitData() {
			// The client functions receive this row's promotion ID, so several rows on one page
			// are handled separately.
			cb.Attributes["onclick"]		= "giftChecked(this,"+promotionID.ToString()+")";
			count.Attributes["onblur"]		= "return checkSum(this,"+promotionID.ToString()+")";
			count.Attributes["onkeydown"]		= "return InputNum()";

			// A qty above 0 marks the gift as already chosen with that quantity.
			if (this.qty>0) {
				cb.Checked	= true;
				count.Text	= qty.ToString();
			}

			// Example: a minimum of 100 and a consumeMoney of 60 show 40 in red in place of
			// $money$, and both inputs are disabled.
			if (minConsumeMoney > consumeMoney) {
				string titleStr = "<b>"+Language.PromotionGoods_Info.Replace("$money$","<font color=red>"+Sit.GetMoneyString(minConsumeMoney-consumeMoney)+"</font>")+"</b>";
				BinderLiteral(title,titleStr);
				cb.Enabled		= false;
				count.Enabled	= false;
			}

			if (promotionName == "") {
				// Fills the $minConsumeMoney$, $appendMoney$ and $goodsName$ placeholders from the
				// fields set earlier.
				this.promotionName	=	Language.PromotionGoods_PromotionName.Replace("$minConsumeMoney$",Sit.GetMoneyString(this.minConsumeMoney)).Replace("$appendMoney$",Sit.GetMoneyString(this.appendMoney)).Replace("$goodsName$",this.goodsName);
			}
			BinderLiteral(pName,promotionName);
			BinderLiteral(gName,goodsName);

		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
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
		}
		#endregion

		/// <summary>
		/// Sets the ID, goods and money fields from a data row and must be called before Load. It
		/// leaves qty, consumeMoney and promotionName unchanged, so those still come from the
		/// properties.
		/// </summary>
		public void InitPromotionGoodsInfo(DataRowView drv) {
			promotionID			=	Convert.ToInt32(drv["ID"]);
			goodsName			=	drv["GoodsName"].ToString();
			goodsID				=	Convert.ToInt32(drv["GoodsID"]);
			minConsumeMoney		=	Convert.ToDecimal(drv["MinConsumeMoney"]);
			appendMoney			=	Convert.ToDecimal(drv["AppendGoodsMoney"]);
		}
	}
}
