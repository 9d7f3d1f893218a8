/*
 * Lists the customer-service instant-messaging contacts. Each row becomes a link with an
 * online-status image for the service chosen by IMType. When at least one row is rendered, a
 * script sets window.haveQQ on the client.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Skin {
	public class QQList : FenbeNor.Components.WebBase.CalveLiaControl {

		protected System.Web.UI.WebControls.Repeater QQRepeater;

		private void Page_Load(object sender, System.EventArgs e) {
			LoadData();

		}


		private void LoadData() {
			CustomerServiceIM im = new CustomerServiceIM();
			dt = im.GetAllIM(true);
			if (dt != null) {
				QQRepeater.DataSource	= dt;
				QQRepeater.DataBind();
				if (QQRepeater.Items.Count != 0) {
					// The flag is set only when the repeater has items; the "QQCount" key keeps
					// the block registered once per page.
					Page.RegisterClientScriptBlock("QQCount","<script>window.haveQQ = true;</script>");
				}
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e) {
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent() {    
			this.Load += new System.EventHandler(this.Page_Load);
			if (QQRepeater != null) {
				this.QQRepeater.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.QQRepeater_ItemDataBound); 
			}
			
		}
		#endregion

		private void QQRepeater_ItemDataBound(object sender, RepeaterItemEventArgs e) {
			if(e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType == System.Web.UI.WebControls.ListItemType.AlternatingItem) {
				CustomerServiceIM im	= new CustomerServiceIM((DataRowView)e.Item.DataItem);
				Literal QQNumber		= (Literal)e.Item.FindControl("QQNumber");
				switch (im.IMType) {
					case 1:
						QQNumber.Text	= "<a target=blank href=tencent://message/?uin=" + im.IMNumber + "&Site=" + im.IMName + "&Menu=yes><img border=\"0\" SRC=http://wpa.qq.com/pa?p=1:"+im.IMNumber+":"+im.ShowMode+" alt=\""+im.ImageTip+"\">"+im.IMName+"</a>";
						break;
					case 2:
						QQNumber.Text	= "<a target=\"_blank\" href=\"http://amos1.taobao.com/msg.ww?v=2&uid="+im.IMNumber+"&s="+im.ShowMode.ToString()+"\"><img border=\"0\" src=\"http://amos1.taobao.com/online.ww?v=2&uid="+im.IMNumber+"&s="+im.ShowMode.ToString()+"\" alt=\""+im.ImageTip+"\" />"+im.IMName+"</a>";
						break;
					case 3:
						QQNumber.Text	= "<a href=\"http://edit.yahoo.com/config/send_webmesg?.target=" + im.IMNumber + "&.src=pg\"><img border=0 src=\"http://opi.yahoo.com/online?u=" + im.IMNumber + "&m=g&t=2&l=cn\">" + im.IMName + "</a>";
						break;
				}
			}
		}
	}
}
