using System;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
using FenbeNor.Components.WebBase;

namespace FenbeNor.Web
{
	/// <summary>
	/// MemberShip 的摘要说明。
	/// </summary>
	public class MemberShip : CalveLiaWebPage
	{
		/// <summary>
		/// 页面加载
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Page_Load(object sender, System.EventArgs e)
		{
			//检查用户是否已登录。如是，继续加载
			if(Components.Business.User.CheckLogin())
			{
				// Only a logged-in member gets any control; otherwise nothing is added here.
				LoadControl();
			}
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// 参数c与会员页面控件序号的对应表
		/// </summary>
		private static Hashtable allGoodsHashTable = null;
		/// <summary>
		/// The designer hook must run before base.OnInit so that Page_Load is wired before the base
		/// page raises Init.
		/// </summary>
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
		}
		#endregion

		/// <summary>
		/// 加载当前页面所须加载的控件
		/// </summary>
		private void LoadControl()
		{
			// Built once per application and shared by all requests, since the field is static.
			// Keys are the "c" values.
			if(allGoodsHashTable == null)     //生成HashTable
			{
				allGoodsHashTable =new Hashtable(28, 0.5f);
				allGoodsHashTable.Add("1",0);          //订单管理
				allGoodsHashTable.Add("2",1);          //订单地址
				allGoodsHashTable.Add("4",2);          //修改密码
				allGoodsHashTable.Add("5",3);          //Emai地址
				allGoodsHashTable.Add("6",4);          //退出登陆
				allGoodsHashTable.Add("7",5);          //修改配送地
				allGoodsHashTable.Add("8",6);          //订单详细
				allGoodsHashTable.Add("9",7);          //修改个人信息
				allGoodsHashTable.Add("10",8);          //订单查看
				allGoodsHashTable.Add("11",9);          //礼品券
				allGoodsHashTable.Add("12",10);          //收件箱
				allGoodsHashTable.Add("13",11);          //发件箱
                allGoodsHashTable.Add("14", 12);          //查看站内信
				allGoodsHashTable.Add("3",13);          //我的收藏
			}
			// Clears everything so the page shows only the one member control chosen below.
			Controls.Clear();

			string Height=Request.QueryString["c"]; 

			Control ctrl;

			string ctrlName=string.Empty;
			// An unknown "c" gives a null lookup, and Convert.ToInt32(null) is 0, so it shows the
			// order list. For example, c=15 shows OrderAdmin.ascx, and c=12 maps to 10 and shows
			// the inbox.
			switch((Height==null)?-1:Convert.ToInt32(allGoodsHashTable[Height]))
			{
				case 0:
					ctrlName="OrderAdmin.ascx";  //订单管理
					break;
				case 1:
					ctrlName="Consignee.ascx";   //订单地址
					break;
				case 2:
					ctrlName="EditPassword.ascx";         //密码修改
					break;
				case 3:
					ctrlName="EditEmail.ascx";            //Email地址
					break;
				case 4:
					// Logout clears the member cookie and redirects, so no control is loaded.
					Cookie.ClearCookie("UserInfo");       //退出登陆
					Response.Redirect("Login.aspx");
					return;
				case 5:
					ctrlName="EditConsignee.ascx";  //修改配送地
					break;
				case 6:
					ctrlName="MemberOrderInfo.ascx";        //订单详细
					break;
				case 7:
					ctrlName="EditUserDetailInfo.ascx";    //修改个人信息
					break;
				case 8:
					ctrlName="OrderView.ascx";       //订单查看
					break;
				case 9:
					ctrlName="MemberGiftCertificate.ascx";       //礼品券
					break;
				case 10:
					ctrlName="MemberSiteMessageList.ascx";       //收件箱
					break;
				case 11:
					ctrlName="MemberSendSiteMessage.ascx";       //发件箱
					break;
                case 12:
                    ctrlName = "MemberViewSiteMessage.ascx";       //查看站内信
                    break;
				case 13:
					ctrlName="MyFavorite.ascx";       //我的收藏
					break;
				default:
					ctrlName="OrderAdmin.ascx";			//不符合以上条件，则默认显示订单管理
					break;
			}

			// C传递为空时为订单管理
			if(Request.QueryString["c"]==null)
			{
				ctrlName="OrderAdmin.ascx";			
			}

			// The control comes from the current skin, so every name above must exist in each
			// skin.
			ctrl=Sit.GetSkinControl(this,ctrlName);
			Controls.Add(ctrl);

		}
	}
}
