/*
 * Renders the order-confirmation step of the shopping cart and, on a save click, turns the cart
 * into a stored order. On first load, LoadData binds the cart goods, whose per-row handler fills
 * the sumTotal and goodsCount fields. It then binds gift certificates against that running total,
 * applies the user group discount, and writes the computed totals and the chosen shipping and
 * payment names back into the Consignee cookie. Save_ServerClick later reads those cookie values
 * rather than recomputing them, inserts the order, records its number for the success page and
 * clears the cart cookies. Page_Load first sends away any visitor whose cookie lacks a payment or
 * shipping choice.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.WebBase;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;
namespace FenbeNor.Web.Skin
{
	/// <summary>
	///		OrderInfo 的摘要说明。
	/// </summary>
	public class OrderInfo : CalveLiaControl
	{
		protected System.Web.UI.WebControls.Literal GoodsName;
		protected System.Web.UI.WebControls.Literal GoodsUnit;
		protected System.Web.UI.WebControls.Literal MarketPrice;
		protected System.Web.UI.WebControls.Literal MemberPrice;
		protected System.Web.UI.WebControls.Literal SubTotal;
		protected System.Web.UI.WebControls.Literal CName;
		protected System.Web.UI.WebControls.Literal CTelephone;
		protected System.Web.UI.WebControls.Literal CEmail;
		protected System.Web.UI.WebControls.Literal CZipCode;
		protected System.Web.UI.WebControls.Literal CAddress;
		protected System.Web.UI.WebControls.Literal SendMethodName;
		protected System.Web.UI.WebControls.Literal SendMethodDetail;
		protected System.Web.UI.WebControls.Literal PayMentName;
		protected System.Web.UI.WebControls.Literal PayMentDetail;
		protected System.Web.UI.WebControls.Literal NeedInvoice;
		protected System.Web.UI.WebControls.Literal InvoiceTitle;
		protected System.Web.UI.WebControls.Literal SumTotal;		protected System.Web.UI.WebControls.Repeater L;
		protected System.Web.UI.HtmlControls.HtmlImage Logo;
		protected System.Web.UI.WebControls.Literal PayMentMoney;
		protected System.Web.UI.WebControls.Literal SumMoney;
		protected System.Web.UI.HtmlControls.HtmlInputButton Save;
		protected System.Web.UI.HtmlControls.HtmlInputButton Save1;
		protected System.Web.UI.WebControls.HyperLink EditGoods;
		protected System.Web.UI.WebControls.HyperLink EditAddress;
		protected System.Web.UI.WebControls.HyperLink EditSendMethod;
		protected System.Web.UI.WebControls.HyperLink EditPayMent;
		protected System.Web.UI.WebControls.HyperLink EditInvoice;
		protected System.Web.UI.WebControls.Repeater GoodsList;
		protected System.Web.UI.WebControls.Literal GoodsTotalMoney;		protected System.Web.UI.WebControls.Literal DiscountGoodsTotalMoney;
		protected System.Web.UI.HtmlControls.HtmlTableRow showDiscount;
		protected System.Web.UI.WebControls.Literal groupInfo;		protected System.Web.UI.WebControls.Literal GoodsTotalJifen;
		protected System.Web.UI.WebControls.Repeater GCList;
		protected System.Web.UI.WebControls.Panel ShowGC;

		/// <summary>
		/// Running goods total: each bound cart row adds its line amount in
		/// GoodsList_ItemDataBound, then LoadData may scale it by the group discount before saving
		/// it to the SumTotal cookie.
		/// </summary>
		decimal sumTotal = 0;
		/// <summary>
		/// Cookie holding the consignee details plus the checkout choices and totals that LoadData
		/// writes and Save_ServerClick reads back.
		/// </summary>
		string consigneeName="Consignee";
		/// <summary>
		/// Cookie that hands the new order number and payment ID to the success page.
		/// </summary>
		string orderSuccess="OrderSuccess";
		string cookieGC="giftCertificate";
		/// <summary>
		/// Cookie keyed by goods ID whose value replaces the member price of that row.
		/// </summary>
		string cookiePromotion="promotionGoods";
		/// <summary>
		/// Cookie keyed by goods ID holding a percentage applied to that row's subtotal.
		/// </summary>
		string cookieDiscount="goodsDiscount";
		/// <summary>
		/// Sum of quantities over the bound rows, stored as GoodsCount after binding.
		/// </summary>
		int goodsCount=0;

		/// <summary>
		/// Current user, loaded from the cookie in Page_Load; GetUseedGCMoney uses its ID.
		/// </summary>
		User u;


		private void Page_Load(object sender, System.EventArgs e)
		{
			// Runs before anything else, so a visitor without shipping and payment choices is
			// redirected before any binding or cookie writes.
			CheckShopCart();
			u=new User();
			u.InitFromCookie();
			LoadLink();
			// Totals and cookies are computed only on the first request; a postback keeps the
			// cookie values from that render.
			if(!IsPostBack)
			{
				LoadData();
				BinderHtmlImage(Logo,"../../"+Sit.SiteLogo);
			}
			if(Save!=null)
			{
				// Clicking either save button shows the waiting message and disables both buttons
				// on the client before the form posts.
				Save.Attributes.Add("onclick","ShowDiv('ShowMessage',false,1);this.disabled = true;"+(Save1!=null?"document.getElementById('"+Save1.ClientID + "').disabled = true;":""));
			}
			if(Save1!=null)
			{
				Save1.Attributes.Add("onclick","ShowDiv('ShowMessage',false,1);this.disabled = true;"+(Save!=null?"document.getElementById('"+Save.ClientID+ "').disabled = true;":""));
			}
			if(!Page.IsClientScriptBlockRegistered("FunctionJS"))
			{
				Page.RegisterClientScriptBlock ("FunctionJS","<script src=\"Js/ShopCart.js\"></script>");
			}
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
			this.GoodsList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GoodsList_ItemDataBound);
			
			if(GCList!=null)
			{
				this.GCList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.GCList_ItemDataBound);
			}
			if(Save!=null)
			{
				this.Save.ServerClick += new System.EventHandler(this.Save_ServerClick);
			}
			if(Save1!=null)
			{
				this.Save1.ServerClick += new System.EventHandler(this.Save_ServerClick);
			}
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

	
		private void LoadData()
		{	
			#region 配送明细

			string key=String.Join(",",Cookie.GetCookieKey("ShopCart"));

			try	
			{
				// A failing lookup writes the exception message into the page, and binding still
				// runs below.
				GoodsList.DataSource=Goods.GetShopCartGoods(key.Split(','));
			}
			catch(Exception exp)
			{
				Response.Write(exp.Message);
			}

			// Binding fires GoodsList_ItemDataBound for each row, which fills sumTotal and
			// goodsCount; every step below that reads them must come after this call.
			GoodsList.DataBind();

			Cookie.SetCookie(consigneeName,"GoodsCount",goodsCount.ToString());
			#endregion

		
			// Gift certificates are bound while sumTotal still holds the total before the group
			// discount, so GCList_ItemDataBound compares minimum spend against that amount.
			DataTable GiftCertificate = u.GetUserGiftCertificate();
			if(GiftCertificate!=null)
			{
				
				GCList.DataSource = GiftCertificate;
				GCList.DataBind();
			}
			else if(ShowGC!=null)
			{
				ShowGC.Visible = false;
			}

			//设置配送信息
			BinderLiteral(CName,Cookie.GetCookie(consigneeName,"CName"));
			BinderLiteral(CTelephone,Cookie.GetCookie(consigneeName,"CTelephone"));
			BinderLiteral(CEmail,Cookie.GetCookie(consigneeName,"CEmail"));
			BinderLiteral(CZipCode,Cookie.GetCookie(consigneeName,"CZipCode"));
			BinderLiteral(CAddress,Cookie.GetCookie(consigneeName,"CAddress"));
			//配送方式 
			int sendMethodID=Convert.ToInt32(Cookie.GetCookie(consigneeName,"SendMethodID"));
			SendMethod send=new SendMethod(sendMethodID);
			BinderLiteral(SendMethodName,send.Name);
			decimal sendMoney=send.SendMethodSum(sendMethodID);

			// Shipping name and cost are stored so Save_ServerClick can copy them into the order
			// without loading the shipping method again.
			Cookie.SetCookie(consigneeName,"SendMethodName",send.Name);
			Cookie.SetCookie(consigneeName,"SendMethodMoney",sendMoney.ToString());

			BinderLiteral(SendMethodDetail,Sit.GetMoneyString(sendMoney));
			
			//付款方式
			BinderLiteral(PayMentMoney,Sit.GetMoneyString(sendMoney));

			//订单总价格
			BinderLiteral(GoodsTotalMoney,Sit.GetMoneyString(sumTotal));
			// Points come from the total before the group discount: Convert.ToInt32 rounds it
			// first (99.5 becomes 100), then the result is multiplied by the group's JifenNumber
			// and cast to int.
			int fromjifen=(int)(Convert.ToInt32(sumTotal)*u.Group.Setting.JifenNumber);
			//往客户端传输goodstotaljifen
			BinderLiteral(GoodsTotalJifen,fromjifen.ToString());
			//订单总价格

			if(u.AuthSetting.GoodsDiscount<100)
			{
				// A GoodsDiscount below 100 is a percentage of the price: with 85 and a total of
				// 200, the float division gives 0.85 and sumTotal becomes 170. At 100 or above,
				// the discount row is hidden and the total is unchanged.
				float discount=u.AuthSetting.GoodsDiscount;
				sumTotal*=Convert.ToDecimal(discount/100);
				BinderLiteral(groupInfo,Language.OrderInfo_GoodsDiscountInfo_1
					.Replace("$userGroupName$","<b>"+u.Group.Name+"</b>").Replace("$discount$","<b>"+discount.ToString()+"</b>"));
				BinderLiteral(DiscountGoodsTotalMoney,Sit.GetMoneyString(sumTotal));
			}
			else if(showDiscount!=null)
			{
				showDiscount.Visible=false;
			}

			// The stored SumTotal is the discounted goods amount without shipping;
			// Save_ServerClick uses it as the order's GoodsMoney.
			Cookie.SetCookie(consigneeName,"SumTotal",sumTotal.ToString());

			// The grand total shown adds shipping to the discounted goods total; gift certificates
			// are not subtracted here.
			BinderLiteral(SumMoney,Sit.GetMoneyString(sumTotal+sendMoney));

			//付款方式
			int payMentID=Convert.ToInt32(Cookie.GetCookie(consigneeName,"PayMentID"));
			string payMentName="";
			string payMentDetail="";
			// Positive IDs are looked up as a Payment record; zero and negative IDs go to
			// OnlinePay, and Save_ServerClick marks negative IDs as online orders.
			if(payMentID>0)
			{
				FenbeNor.Components.Business.Payment payMent=new FenbeNor.Components.Business.Payment(payMentID);
				payMentName=payMent.Name;
				payMentDetail=payMent.Detail;
			}
			else
			{
				OnlinePay online=new OnlinePay(payMentID);
				payMentName=online.Name;
				payMentDetail=online.OnlineIntro;
			}
			BinderLiteral(PayMentName,payMentName);
			BinderLiteral(PayMentDetail,payMentDetail);


			Cookie.SetCookie(consigneeName,"PayMentName",payMentName);

			//发票信息
			if(Convert.ToBoolean(Cookie.GetCookie(consigneeName,"NeedInvoice")))
			{
				// Convert.ToBoolean on a missing cookie gives false, so the title is shown only
				// when the cookie holds a true value.
				BinderLiteral(InvoiceTitle,Cookie.GetCookie(consigneeName,"InvoiceTitle"));
			}
			else
			{
				BinderLiteral(NeedInvoice,"");		//发票抬头
			}
		}

		/// <summary>
		/// Binds one cart row and adds its quantity to goodsCount and its final line amount to
		/// sumTotal. The price is the member price unless a promotion cookie entry for the goods ID
		/// overrides it. The quantity comes from a specification cookie when one exists, otherwise
		/// from the ShopCart cookie. An exception writes its message to the response, and the row
		/// contributes nothing after the point where it was thrown.
		/// </summary>
		private void GoodsList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			// Header, footer and separator rows carry no data.
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				try
				{
					DataRowView drv=(DataRowView)e.Item.DataItem;

					decimal memberPrice=Convert.ToDecimal(drv["MemberPrice"]);

					string goodsID=drv["GoodsID"].ToString();

					#region 输出商品信息
					Literal GoodsName=(Literal)e.Item.FindControl("GoodsName");
					Literal MemberPrice=(Literal)e.Item.FindControl("MemberPrice");

					//是否赠品
					GoodsName.Text="<a href=\"../"+UrlLink.GetGoodsLink(goodsID)+"\" target = '_blank' title = '"+drv["GoodsName"].ToString()+"'>"+Sit.Left(drv["GoodsName"].ToString(),20)+"</a>";
					BinderLiteral((Literal)e.Item.FindControl("GoodsUnit"),drv["GoodsUnit"].ToString());
					BinderLiteral((Literal)e.Item.FindControl("MarketPrice"),Sit.GetMoneyString(Convert.ToDecimal(drv["MarketPrice"])));
					BinderLiteral(MemberPrice,Sit.GetMoneyString(memberPrice));
					
					string promotePrice=Cookie.GetCookie(cookiePromotion,goodsID);
					// A promotion entry marks the row as a present, replaces the shown price and
					// is used for the subtotal.
					if(promotePrice!=null)
					{
						GoodsName.Text+=" (<font color=red>"+Language.ShopCart_Present+"</font>)";
						BinderLiteral(MemberPrice,Sit.GetMoneyString(promotePrice));
						memberPrice=Convert.ToDecimal(promotePrice);
					}
					#region 输出数量,从cookie里面读取
					Literal lblGoodsCount=(Literal)e.Item.FindControl("GoodsCount");
					string speci="";
					// A cookie named after the goods ID signals per-specification quantities. The
					// specification is the text inside the last parentheses of the goods name: for
					// 'Shirt (XL)', '(' is at 6 and ')' at 9, so Substring(7, 2) yields 'XL'.
					if(Cookie.GetCookieKey(goodsID)!=null)
					{
						//有规格
						speci=drv["GoodsName"].ToString();
						speci=speci.Substring(speci.LastIndexOf("(")+1,speci.LastIndexOf(")")-speci.LastIndexOf("(")-1);
						// Falls back to the plain cart quantity when this specification has no
						// entry.
						if(Cookie.GetCookie(goodsID,speci)!=null)
						{
							BinderLiteral(lblGoodsCount,Cookie.GetCookie(goodsID,speci));
						}
						else
						{
							BinderLiteral(lblGoodsCount,Cookie.GetCookie("ShopCart",goodsID));
						}
					}
					else
					{
						BinderLiteral(lblGoodsCount,Cookie.GetCookie("ShopCart",goodsID));							
					}

					// The displayed quantity text is parsed back, so the cookie value it came from
					// must be an integer.
					goodsCount+=Convert.ToInt32(lblGoodsCount.Text);
					#endregion

					decimal ss=Convert.ToDecimal(memberPrice)*Convert.ToInt32(lblGoodsCount.Text);
					
					BinderLiteral((Literal)e.Item.FindControl("SubTotal"),Sit.GetMoneyString(ss));
					BinderLinkButton((LinkButton)e.Item.FindControl("Del"),goodsID);  //取消按钮

					// The percentage scales the subtotal after any promotion price: price 50 times
					// quantity 2 gives 100, and a discount of 90 gives 100*90/100 = 90.
					string discount=Cookie.GetCookie(cookieDiscount,goodsID);

					if(discount!=null)
					{
						ss=ss*Convert.ToInt32(discount)/100;
						BinderLiteral((Literal)e.Item.FindControl("SubTotal"),Sit.GetMoneyString(ss)+" (<font color=red>"+discount+"</font>"+Language.ShopCart_Discount+")");
					}
					// Only the final line amount, after promotion and per-item discount, reaches
					// the running total.
					sumTotal+=ss;
					#endregion
				}
				catch(Exception exp)
				{
					Response.Write(exp.Message);
				}
			}
		}

		/// <summary>
		/// 检查购物车是否支付过,未通过即重定向到首页
		/// </summary>
		private void CheckShopCart()
		{
			FenbeNor.Components.Business.User.CheckLogin();
			// Both the payment and shipping choices from the previous step must be in the cookie,
			// because LoadData converts them without further checks.
			if(Cookie.GetCookie(consigneeName,"PayMentID")==null||Cookie.GetCookie(consigneeName,"SendMethodID")==null)
			{
				Response.Redirect("");
			}
		}

		/// <summary>
		/// Builds the edit links back to cart step 1 (goods) and step 2, where the anchor selects
		/// address, shipping, payment or invoice. Each link carries a url parameter pointing back
		/// to step 3. When the needLogin setting is '1', the step-2 links use the '?url=' form
		/// instead of '&amp;url='.
		/// </summary>
		private void LoadLink()
		{
			string returnUrl="?url="+UrlLink.GetShopCartLink(ShopCarStep.Step3);
			string editLink="&url="+UrlLink.GetShopCartLink(ShopCarStep.Step3);
			if(Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.needLogin].ToString()=="1")
			{
				editLink=returnUrl;
			}
			BinderHyperLink(EditGoods,UrlLink.GetShopCartLink(ShopCarStep.Step1,true)+returnUrl);
			BinderHyperLink(EditAddress,UrlLink.GetShopCartLink(ShopCarStep.Step2,true)+editLink+"#infon01");
			BinderHyperLink(EditSendMethod,UrlLink.GetShopCartLink(ShopCarStep.Step2,true)+editLink+"#infon02");
			BinderHyperLink(EditPayMent,UrlLink.GetShopCartLink(ShopCarStep.Step2,true)+editLink+"#infon03");
			BinderHyperLink(EditInvoice,UrlLink.GetShopCartLink(ShopCarStep.Step2,true)+editLink+"#infon04");
		}


        /// <summary>
        /// Builds the order from the Consignee cookie values written by LoadData on the first
        /// render, not from page controls, except for the gift certificate check boxes. After
        /// inserting the order, it stores the order number and payment ID for the success page,
        /// sends the order email, clears the checkout cookies and redirects to step 4.
        /// </summary>
        private void Save_ServerClick(object sender, System.EventArgs e)
        {
			// This local User shadows the field; GetUseedGCMoney uses the field set in Page_Load.
			User u=new User();
			OrderForm o=new OrderForm();
			o.Number=Sit.GetOrderForm(0);		//订单编号
			o.UserID=Convert.ToInt32(u.Cookie[0]);	//顾客ID
			o.UserName=u.Cookie[1];					//登录名
			o.GoodsMoney=Convert.ToDecimal(Cookie.GetCookie(consigneeName,"SumTotal"));			//商品总金额
			o.SendMethodMoney=Convert.ToDecimal(Cookie.GetCookie(consigneeName,"SendMethodMoney"));	//配送方式
			o.GoodsCount=Convert.ToInt32(Cookie.GetCookie(consigneeName,"GoodsCount"));		//商品总数量
			o.SendMethodName=Cookie.GetCookie(consigneeName,"SendMethodName");
            o.PaymentName = Cookie.GetCookie(consigneeName, "PayMentName");
			//付款方式
			o.NeedInvoice=Convert.ToBoolean(Cookie.GetCookie(consigneeName,"NeedInvoice"));
			o.InvoiceTitle=Cookie.GetCookie(consigneeName,"InvoiceTitle");
			o.Remark=Cookie.GetCookie(consigneeName,"Remark");
			//配送信息
			o.CName=Cookie.GetCookie(consigneeName,"CName");
			o.CAddress=Cookie.GetCookie(consigneeName,"CAddress");
			o.CEmail=Cookie.GetCookie(consigneeName,"CEmail");
			o.CZipCode=Cookie.GetCookie(consigneeName,"CZipCode");
			o.CTelephone=Cookie.GetCookie(consigneeName,"CTelephone");
			o.GCID=Convert.ToInt32(Cookie.GetCookie(cookieGC));
			// Certificates count only when the certificate panel was shown. The used amount is
			// capped at goods plus shipping: 150 of certificates against 100 + 10 records 110.
			if(ShowGC!=null&&ShowGC.Visible)
			{
				o.UsedGCMoney=GetUseedGCMoney();
				if(o.UsedGCMoney>o.GoodsMoney+o.SendMethodMoney)
				{
					o.UsedGCMoney=o.GoodsMoney+o.SendMethodMoney;
				}
			}
			OnlinePay online=new OnlinePay(Convert.ToInt32(Cookie.GetCookie(consigneeName,"PayMentID")));
					// Negative payment IDs are online payments. These orders get the online state
					// as payment type and IsSuccess 1, which OrderSuccess checks to keep its
					// online pay button visible.
					if(Convert.ToInt32(Cookie.GetCookie(consigneeName,"PayMentID"))<0)
					{
						o.PayMentType=online.State;
						o.IsSuccess=1;
					}

			o.Insert(Cookie.GetCookieKey("ShopCart"));
			Cookie.SetCookie(orderSuccess,"OrderFormNum",o.Number);
			// Must run before the Consignee cookie is cleared below, since the payment ID is read
			// from it.
			Cookie.SetCookie(orderSuccess,"PayMentID",Cookie.GetCookie(consigneeName,"PayMentID").ToString());


			o.OrderEmail(o);
			//清空cookie
			Cookie.ClearCookie(consigneeName);
			string[] keys=Cookie.GetCookieKey("ShopCart");
			if(keys!=null&&keys.Length>0)
			{
				// Each goods ID may have its own specification cookie, and these are removed one
				// by one before the cart itself is cleared.
				for(int i=0;i<keys.Length;i++)
				{
					Cookie.RemoveCookie(keys[i]);
				}
			}
			Cookie.ClearCookie("ShopCart");
			Cookie.ClearCookie(cookiePromotion);
			Cookie.ClearCookie(cookieDiscount);
			Cookie.ClearCookie(cookieGC);
			Response.Redirect(UrlLink.GetShopCartLink(ShopCarStep.Step4));
		}


		/// <summary>
		/// Shows each gift certificate, keeping its number in the hidden GCID literal that
		/// GetUseedGCMoney reads back. When the running goods total is below the certificate's
		/// minimum spend, the shortfall is appended and the check box is disabled: a total of 80
		/// against a minimum of 100 shows 20.
		/// </summary>
		private void GCList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType==ListItemType.Item||e.Item.ItemType==ListItemType.AlternatingItem)
			{
				DataRowView drv=(DataRowView)e.Item.DataItem;
				Literal GC=(Literal)e.Item.FindControl("GCID");
				GC.Text=drv["GCNumber"].ToString();
				GC.Visible=false;
				BinderLiteral((Literal)e.Item.FindControl("GCName"),drv["GCName"].ToString());
				GC=(Literal)e.Item.FindControl("GCMoney");
				BinderLiteral(GC,Sit.GetMoneyString(drv["GCMoney"].ToString()));
				decimal total=Convert.ToDecimal(drv["MinConsumeMoney"]);
				if(sumTotal<total)
				{
					GC.Text+=" (<font color=red>"+Language.OrderInfo_GCInfo_1.Replace("$money$",Sit.GetMoneyString(total-sumTotal))+")</font>";
					CheckBox check=(CheckBox)e.Item.FindControl("CheckGC");
					check.Enabled=false;
				}
			}
		}

		/// <summary>
		/// Sums the money of every checked certificate and detaches each one from the current user
		/// as it goes, so the call changes stored data; Save_ServerClick calls it once, before
		/// inserting the order.
		/// </summary>
		private decimal GetUseedGCMoney()
		{
			decimal sum=0;
			GiftCertificate gc;
			for(int i=0;i<GCList.Items.Count;i++)
			{
				Literal lcgID=(Literal)GCList.Items[i].FindControl("GCID");
				gc=new GiftCertificate(lcgID.Text);
				CheckBox checkgc=(CheckBox)GCList.Items[i].FindControl("CheckGC");
				if(checkgc.Checked)
				{
					sum+=gc.Money;
					gc.RemoveUser(u.ID);
				}
			}
			return sum;
		}

	}
}
