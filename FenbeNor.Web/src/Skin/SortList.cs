/*
 * Sets the control's title, when the page loads, from the name of the goods category whose number
 * is in the "gcid" query value. When "gcid" is missing it uses GoodsCenter_Title from the current
 * language settings instead.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		GoodsSortList 的摘要说明。
	/// </summary>
	public class SortList : FenbeNor.Components.WebBase.CalveLiaControlFullPage
	{
		protected System.Web.UI.WebControls.Repeater GoodsList;


		#region 事件

        private void Page_Load(object sender, System.EventArgs e)
		{
					 
            // A "gcid" that is present but not numeric makes Convert.ToInt32 throw a
            // FormatException.
            if(this.Request.QueryString["gcid"]!=null)
            {
                GoodsSort Sort = new GoodsSort(Convert.ToInt32(Request.QueryString["gcid"]));
                BinderTitle(Sort.Name);
            }else
            {
                BinderTitle(this.Language.GoodsCenter_Title);
            }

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

        }
		#endregion

	}
}
