/*
 * Runs the shopping cart page. A request carrying GoodsID adds that goods to the cart; Extend1 and
 * Extend2 are joined as "a,b" for option-bearing goods. It then redirects back to the cart. On
 * first load, InitPromotionGoods applies any present selection from the URL. LoadData then calls
 * LoadPromotionData, which fills the promotion tables `ht`, `discountHt` and `promotionPriceHt`,
 * before binding ShopList. Each bound row reads those tables and adds to the running totals.
 * Script must run after LoadData because `promotionInfo` is only filled while the gift list binds.
 * Quantities live in the "ShopCart" cookie keyed by goods ID. Clear, delete, adjust and next-step
 * commands change the cart and then redirect.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Data;
	using System.Web;
	using System.Text;
	using System.Collections;
	using System.Web.UI.WebControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components.WebBase;
	using FenbeNor.Components.Business;


	/// <summary>
	///		ShopCart 的摘要说明。
	/// </summary>
	public class ShopCart : CalveLiaControl
	{

		protected System.Web.UI.WebControls.Literal GoodsName;
		protected System.Web.UI.WebControls.Literal MarketPrice;
		protected System.Web.UI.WebControls.Literal MemberPrice;


		protected System.Web.UI.WebControls.Literal SubTotal;
		protected System.Web.UI.WebControls.Literal GoodsCheck;
		protected System.Web.UI.WebControls.ImageButton Del;
		protected System.Web.UI.WebControls.ImageButton ClearShopCart;
		protected System.Web.UI.WebControls.TextBox GoodsCount;
		protected System.Web.UI.WebControls.ImageButton AdjustShopCar;
		protected System.Web.UI.WebControls.LinkButton ShopCartStep;
		protected System.Web.UI.WebControls.Repeater ShopList;
		protected System.Web.UI.WebControls.Literal Sum;

		/// <summary>
		/// sumTotal, sumWeight and goodsCount start at zero on each request and are summed row by
		/// row in ShopList_ItemDataBound.
		/// </summary>
		private decimal sumTotal=0;
		private float sumWeight=0;
		private int goodsCount=0;
		private string cookieName="ShopCart";
		/// <summary>
		/// Maps a promotion ID to the spend that counts toward it, so it can be compared with each
		/// result's MinConsumeMoney.
		/// </summary>
		private Hashtable ht=new Hashtable();
		/// <summary>
		/// Maps a promotion ID to the discount percentage (the result's Re column) for promotions
		/// whose spend threshold was reached.
		/// </summary>
		private Hashtable discountHt=new Hashtable();
		/// <summary>
		/// Maps a goods ID string to the AppendGoodsMoney charged when that goods is taken as a
		/// present.
		/// </summary>
		private Hashtable promotionPriceHt=new Hashtable();
		private string spids="";
		private string consigneeName="Consignee";
		/// <summary>
		/// Holds the enabled promotion ID from GetEnabledSPId; when nonzero it replaces the
		/// per-class promotions for every row.
		/// </summary>
		private int salesPromotioniId=0;
		
		private string cookiePromotion="promotionGoods";
		private string cookieDiscount="goodsDiscount";
		private string cookieGC="giftCertificate";
		



		protected System.Web.UI.WebControls.Repeater spGoodsList;

		//取得当前的ShoppingCar
		private ShoppingCar shoppingCar;
		public ShoppingCar CurrentSC
		{
			get
			{
				// Caches ShoppingCar.Current so every call in one request works on the same cart
				// object.
				if(shoppingCar==null)
				{
					shoppingCar=ShoppingCar.Current;
				}
				return shoppingCar;
			}
		}

		private string url;
		/// <summary>
		/// Response.Redirect ends the request, so no statement after a redirect call runs.
		/// </summary>
		public void redirect()
		{
			if(url!=null)
			{
				Response.Redirect("ShopCart.aspx?url="+url);		
			}
			else
			{
				Response.Redirect("ShopCart.aspx");
			}

		}
		protected System.Web.UI.HtmlControls.HtmlImage Logo;

		

		
		private void Page_Load(object sender, System.EventArgs e)
		{
			url=Request.QueryString["url"];
			//判断引发本页面的是不是添加商品，如果是则执行通用添加商品的方法，再返回本页面。
			if(Request.QueryString["GoodsID"]!=null)
			{
				string extend1,extend2;
				// The goods ID passes through Sit.GetID before Convert.ToInt32 in AddGoods.
				string goodsID=Sit.GetID(Request.QueryString["GoodsID"]).ToString();
				string mix;
				if(Request.QueryString["Extend1"]!=null)
				{
					extend1=Request.QueryString["Extend1"].ToString();
					if(Request.QueryString["Extend2"]!=null)
					{
						extend2=Request.QueryString["Extend2"].ToString();
						// For example, Extend1 "Red" and Extend2 "XL" give mix "Red,XL".
						mix=extend1+","+extend2;
					}
					else
					{
						mix=extend1;

					}
			
					CurrentSC.AddGoods(Convert.ToInt32(goodsID),mix);

		
				}
				else
				{
					CurrentSC.AddGoods(Convert.ToInt32(goodsID));
					redirect();
				}
				// Redirecting to ShopCart.aspx drops GoodsID from the URL, so refreshing the page
				// does not add the goods again.
				redirect();

			}


			// 在此处放置用户代码以初始化页面
			if(!IsPostBack)
			{
				//增加促销商品，为了减少开销，使其不与其它商品一起输出而是单独显示
				InitPromotionGoods();


				LoadData();
				Script();
			}
	


			//责执行清除当前购物车的命令时提示提示用户确认
			ClearShopCart.Attributes.Add("onclick", "if(!confirm('"+Language.ShopCart_ClearShopCart+"')){return false;}");
			
			// The postback to the next step happens only when checkPromotion returns true.
			ShopCartStep.Attributes.Add("onclick","return checkPromotion()");

			if(!this.Page.IsClientScriptBlockRegistered("FunctionJS"))
			{
				this.Page.RegisterClientScriptBlock("FunctionJS","<script src=\"Js/ShopCart.js\"></script>");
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
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.ShopList.ItemCreated += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.ShopList_ItemCreated);
			this.ShopList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.ShopList_ItemDataBound);
			this.ShopList.ItemCommand += new System.Web.UI.WebControls.RepeaterCommandEventHandler(this.ShopList_ItemCommand);
			this.ClearShopCart.Command += new CommandEventHandler(ClearShopCart_Command);
			this.AdjustShopCar.Command += new CommandEventHandler(AdjustShopCar_Command);
			ShopCartStep.Click+=new EventHandler(ShopCartStep_Click);
			if(this.spGoodsList!=null)
			{
				this.spGoodsList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.spGoodsList_ItemDataBound);
			}
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion


		/// <summary>
		/// 从购物车中获取数据并输出
		/// </summary>
		public void LoadData()
		{
			dt=this.CurrentSC.GetGoods();

			
			// Must come before ShopList.DataBind, because each row reads salesPromotioniId,
			// discountHt and promotionPriceHt.
			LoadPromotionData();

			ShopList.DataSource=dt;
			ShopList.DataBind();
			// Sum is set after DataBind because sumTotal only gets its value while the rows bind.
			BinderLiteral(Sum,Sit.GetMoneyString(sumTotal));

			// Stores the bound totals under the Consignee cookie. ShopCartStep_Click calls
			// LoadData again after saving quantities, so these values reflect the saved counts.
			Cookie.SetCookie(consigneeName,"SumTotal",sumTotal.ToString());
			Cookie.SetCookie(consigneeName,"SumWeight",sumWeight.ToString());
			Cookie.SetCookie(consigneeName,"GoodsCount",goodsCount.ToString());

			// goodsCount sums unit quantities, so it is zero only when the cart has no units; the
			// action buttons are then hidden.
			if(goodsCount==0)
			{
				ShopCartStep.Visible=false;
				ClearShopCart.Visible=false;
				AdjustShopCar.Visible=false;
			}

			BinderHtmlImage(Logo,"../../"+Sit.SiteLogo);
		}


		/// <summary>
		/// 清除购物车
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ClearShopCart_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{

			CurrentSC.ClearShoppingCar();
			redirect();

		}


	
		/// <summary>
		/// 填充repeater 行。
		/// </summary>
		private void ShopList_ItemDataBound(object sender, RepeaterItemEventArgs e)
		{
			// Only data rows are handled; header, footer and separator items have no DataItem.
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{

				drv=(DataRowView)e.Item.DataItem;
				decimal memberPrice=Convert.ToDecimal(drv["MemberPrice"]);
				string goodsID=drv["GoodsID"].ToString();
				//repeater的控件
				System.Web.UI.WebControls.Literal goodsNameLiteral=(Literal)e.Item.FindControl("GoodsName");

				System.Web.UI.WebControls.Literal memberPriceLiteral=(Literal)e.Item.FindControl("MemberPrice");
				//Edit data is Show
				BinderLiteral(goodsNameLiteral,"<a href=\""+UrlLink.GetGoodsLink(goodsID)+"\" target = '_blank' title = '"+drv["GoodsName"].ToString()+"'>"+Sit.Left(drv["GoodsName"].ToString(),20)+"</a>");
				BinderLiteral((Literal)e.Item.FindControl("GoodsUnit"),drv["GoodsUnit"].ToString());
				BinderLiteral((Literal)e.Item.FindControl("MarketPrice"),Sit.GetMoneyString(Convert.ToDecimal(drv["MarketPrice"])));
				BinderLiteral(memberPriceLiteral,Sit.GetMoneyString(memberPrice));


				//向repeater内的text控件输出数据
				TextBox goodsCountTB=(TextBox)e.Item.FindControl("GoodsCount");
				// Together with the keypress filter, the box accepts at most three digits, i.e. 0
				// to 999.
				goodsCountTB.MaxLength=3;
				goodsCountTB.Attributes.Add("onkeypress","return regInput(this,	/^[0-9]+$/,String.fromCharCode(event.keyCode))");
				//对于增加赠品的商品需要特殊处理
				string promotionPrice=Cookie.GetCookie(cookiePromotion,goodsID);
				// A row found in the promotionGoods cookie is a chosen present. It is labelled and
				// its quantity is locked. Its price becomes the AppendGoodsMoney from
				// promotionPriceHt when one is known, otherwise it stays the member price.
				if(promotionPrice!=null)
				{
					goodsNameLiteral.Text+=" (<font color=red>"+Language.ShopCart_Present+"</font>)";
					goodsCountTB.Enabled=false;
					if(promotionPriceHt[goodsID]!=null)
					{
						memberPrice=Convert.ToDecimal(promotionPriceHt[goodsID]);
					}
					BinderLiteral(memberPriceLiteral,Sit.GetMoneyString(memberPrice));
				}

				//输出数量超上限时的提示
				Label checkLabel=(Label)e.Item.FindControl("GoodsCheck");
				// Controls[0] and Controls[1] rely on ShopList_ItemCreated adding the
				// RequiredFieldValidator first and the RangeValidator second.
				System.Web.UI.WebControls.RequiredFieldValidator requir = (RequiredFieldValidator)checkLabel.Controls[0];
				requir.ControlToValidate=goodsCountTB.ID;
				requir.ErrorMessage = Language.ShopCart_GoodsAmountErrorMessage;
				requir.Display=ValidatorDisplay.Dynamic;
			
				RangeValidator valid3=(RangeValidator)checkLabel.Controls[1];
				valid3.ControlToValidate=goodsCountTB.ID;
				valid3.ErrorMessage = Language.ShopCart_GoodsAmountOvertopErrorMessage+"（"+drv["GoodsCount"].ToString()+" "+drv["GoodsUnit"].ToString()+"）";
				// The quantity must be an integer from 1 to the GoodsCount column; with a
				// GoodsCount of 5, entering 6 fails.
				valid3.MaximumValue=Convert.ToInt32(drv["GoodsCount"]).ToString();
				valid3.MinimumValue="1";
				valid3.Type=ValidationDataType.Integer;
				valid3.Display=ValidatorDisplay.Dynamic;

				string goodsAttribute = "";
				if(Cookie.GetCookieKey(goodsID) != null)
				{
					goodsAttribute = drv["GoodsName"].ToString();
					// Takes the text between the last "(" and the last ")" of the name. For
					// example, "Shirt (Red,XL)" gives "Red,XL", which is the key for that
					// variant's quantity cookie.
					goodsAttribute = goodsAttribute.Substring(goodsAttribute.LastIndexOf("(")+1,goodsAttribute.LastIndexOf(")") - goodsAttribute.LastIndexOf("(") - 1);
					if(Cookie.GetCookie(goodsID,goodsAttribute) != null)
					{
						BinderTextBox(goodsCountTB,Cookie.GetCookie(goodsID,goodsAttribute));
					}
					else
					{
						BinderTextBox(goodsCountTB,Cookie.GetCookie(cookieName,goodsID));
					}

				}
				else
				{
					BinderTextBox(goodsCountTB,Cookie.GetCookie(cookieName,goodsID));

				}
				
				//计算小计及总计
				decimal subTotal=Convert.ToDecimal(memberPrice)*(decimal)Convert.ToInt32(goodsCountTB.Text.ToString());
				BinderLiteral((Literal)e.Item.FindControl("SubTotal"),Sit.GetMoneyString(subTotal));

				goodsCount+=Convert.ToInt32(goodsCountTB.Text.ToString());


				//执行删除时弹出提示
				ImageButton delButton = (ImageButton)e.Item.FindControl("Del");
				delButton.Attributes.Add("onclick","if(confirm('"+Language.ShopCart_DelGoods+"')){window.location = 'ShopCart.aspx'}else{return false;}");
				// CommandArgument is the bare goods ID, or "goodsID,attribute" for a variant;
				// ShopList_ItemCommand passes it to Sit.GetID.
				if(goodsAttribute == "")
				{
					delButton.CommandArgument = goodsID;
				}
				else
				{
					delButton.CommandArgument = goodsID + "," + goodsAttribute;
				}

				//打折
				int salesPromotiohId=0;
				// With a site-wide promotion every row uses it. Otherwise the row uses the first
				// nonzero SPID among ClassID1 to ClassID5, the same search LoadPromotionData used,
				// so it matches the key holding that spend in ht.
				if(this.salesPromotioniId==0)
				{
					string classidStr="ClassID";
					for(int j=1;j<=5;j++)
					{
						GoodsSort gortemp=new GoodsSort(Convert.ToInt32(drv[classidStr+j.ToString()]));
						if(gortemp.SPID!=0)
						{
							salesPromotiohId=gortemp.SPID;
							break;
						}
					}
				}
				else
				{
					salesPromotiohId=this.salesPromotioniId;
				}
				// discountHt holds only promotions whose threshold was met, so other rows stay at
				// full price. For example, a subtotal of 37.50 with a Re of 80 becomes 30.00. The
				// percentage is also saved in the goodsDiscount cookie under the goods ID.
				if (salesPromotiohId!=0 && discountHt[salesPromotiohId]!=null)
				{
                    subTotal=subTotal*Convert.ToDecimal(discountHt[salesPromotiohId])/100;
					Literal lb=(Literal)e.Item.FindControl("SubTotal");
                    BinderLiteral(lb,Sit.GetMoneyString(subTotal)+" (<font color=red>"+discountHt[salesPromotiohId].ToString()+"</font>"+Language.ShopCart_Discount+")");
					Cookie.SetCookie(cookieDiscount,goodsID,discountHt[salesPromotiohId].ToString());
				}

				// The total adds the subtotal after any discount.
				sumTotal+=subTotal;

				// Weight is the GoodsWeight column times the quantity in the box.
				sumWeight+=Convert.ToSingle(drv["GoodsWeight"])*Convert.ToInt32(goodsCountTB.Text.ToString());
			}


		}
		

		/// <summary>
		/// 每次请求都建立数量的验证控件，回发时才能验证；其设置在绑定时给出，回发时由视图状态恢复。
		/// </summary>
		private void ShopList_ItemCreated(object sender, RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
			{
				Label checkLabel=(Label)e.Item.FindControl("GoodsCheck");
				checkLabel.Controls.Add(new RequiredFieldValidator());
				checkLabel.Controls.Add(new RangeValidator());
			}
		}

		/// <summary>
		/// 删除某种商品
		/// </summary>
		private void ShopList_ItemCommand(object source, RepeaterCommandEventArgs e)
		{
			CurrentSC.DeleteGoods((int)Sit.GetID(e.CommandArgument));
			redirect();

		}

		/// <summary>
		/// 调整购物车内商品数据
		/// </summary>
		private void AdjustShopCar_Command(object sender, System.Web.UI.WebControls.CommandEventArgs e)
		{
			// When a quantity validator fails, the method returns without redirecting so the error
			// messages render.
			if(!Page.IsValid)
			{
				return;
			}

			// EditGoodsCount reads the new quantities from the repeater's GoodsCount boxes.
			CurrentSC.EditGoodsCount(ShopList);
			redirect();

		}

		/// <summary>
		/// 继续购物
		/// </summary>
		private void ShopCartStep_Click(object sender, EventArgs e)
		{
			if(!Page.IsValid)
			{
				return;
			}
			CurrentSC.EditGoodsCount(ShopList);
			//按刚保存的数量重算下一步读取的总金额和总重量
			LoadData();
			// A url query value sends the user to Step3, otherwise to Step2.
			if(url!=null)
			{
				Response.Redirect(UrlLink.GetShopCartLink(Components.ShopCarStep.Step3));
			}
			else
			{
				Response.Redirect(UrlLink.GetShopCartLink(Components.ShopCarStep.Step2));

			}
		}

		/// <summary>
		/// 取得促销信息并将其填充到列表中
		/// </summary>
		private void LoadPromotionData()
		{
			SalesPromotion salesPromotion=new SalesPromotion();
			salesPromotioniId=salesPromotion.GetEnabledSPId();				
			int spidTemp=0;
			decimal consumeTotalMoney=(decimal)0;
			string classidStr="ClassID";
			if(dt!=null)
			{
				foreach (DataRow dr in dt.Rows)
				{
					//如果商品不是增加赠品获取打折和赠送信息
					if(Cookie.GetCookie(cookiePromotion,dr["GoodsID"].ToString())==null)
					{
						spidTemp=0;
						for(int j=1;j<=5;j++)
						{
							GoodsSort gortemp=new GoodsSort(Convert.ToInt32(dr[classidStr+j.ToString()]));
							if(gortemp.SPID!=0)
							{
								spidTemp=gortemp.SPID;
								break;
							}
						}
						// The line total is the member price times the quantity in the ShopCart
						// cookie; every non-present row adds to consumeTotalMoney.
						decimal thisTotal=Convert.ToDecimal(dr["MemberPrice"])*(decimal)Convert.ToInt32(Cookie.GetCookie(cookieName,dr["GoodsID"].ToString()));
                        consumeTotalMoney+=thisTotal;
						//当前如果没有生效的优惠则统计有相关促销活动的商品共同属于的促销ID，否则直接将当前生效的优惠累进
						if(spidTemp!=0 && salesPromotioniId==0)
						{
							if(ht[spidTemp]!=null)
							{
								ht[spidTemp]=Convert.ToDecimal(ht[spidTemp])+thisTotal;
							}
							else
							{
								ht[spidTemp]=thisTotal;
								spids+=spidTemp.ToString()+",";
							}
						}
					}
				}
			}
			//将满足促销规则的商品进行分类
			SalesPromotionResult spResult=new SalesPromotionResult();
			string giftCertificateSpids="";
			string discountSpids="";
			string presentSpids="";
			DataTable giftBerthDt=null;
			DataTable discountDt=null;
			//如果有生效的促销则去净前面的统计结果
			if(salesPromotioniId!=0)
			{
				// A site-wide promotion counts the whole non-present spend and becomes the only ID
				// examined.
				ht[salesPromotioniId]=consumeTotalMoney;
				spids=salesPromotioniId.ToString();
			}
			else if(spids.Length>0)
			{
				// Removes the trailing comma. If spids is empty, Split yields one empty string,
				// which the check below skips.
				spids=spids.Substring(0,spids.Length-1);		
			}
			string[] tempSpids=spids.Split(',');
			if(tempSpids!=null)
			{
				for(int i=0;i<tempSpids.Length;i++)
				{
					if (tempSpids[i] != "")
					{
						SalesPromotion sPromotion=new SalesPromotion(Convert.ToInt32(tempSpids[i]));
						//增加状态判断，暂时不能用的促销规则不进行计算
						if(sPromotion.IsMayUse)
						{
							//采用赠送指定商品的方式
							if(sPromotion.SPType==1)
							{
								giftCertificateSpids=giftCertificateSpids+tempSpids[i]+",";
							}
								//采用赠送优惠券的方式
							else if(sPromotion.SPType==2)
							{
								discountSpids=discountSpids+tempSpids[i]+",";
							}
								//采用打折的方式
							else if(sPromotion.SPType==3)
							{
								presentSpids=presentSpids+tempSpids[i]+",";
							}
						}
					}
				}
				//将满足金额要求的赠品显示出来
				if(giftCertificateSpids.Length>0)
				{
					giftCertificateSpids=giftCertificateSpids.Substring(0,giftCertificateSpids.Length-1);
					// Type 1 results are not filtered by spend here; spGoodsList_ItemDataBound
					// compares each row with MinConsumeMoney.
					giftBerthDt=spResult.GetSalesPromotionResultsByResults(giftCertificateSpids,1);
				}
				//自动赠送满足金额要求的优惠券，只赠送一张
				if(discountSpids.Length>0)
				{
					discountSpids=discountSpids.Substring(0,discountSpids.Length-1);
					DataTable dtTemp=spResult.GetSalesPromotionResultsByResults(discountSpids,2);
					if(dtTemp!=null)
					{
						foreach(DataRow dr in dtTemp.Rows)
						{
							spidTemp=Convert.ToInt32(dr["SPID"]);
							// The first result, in the returned row order, whose promotion spend
							// reaches MinConsumeMoney has its Re stored in the giftCertificate
							// cookie.
							if(Convert.ToDecimal(ht[spidTemp])>=Convert.ToDecimal(dr["MinConsumeMoney"]))
							{
								Cookie.SetCookie(cookieGC,dr["Re"].ToString());
								MessageBox.Show(this.Page, Language.ShopCart_PresentGiftCertificateInfo_1.Replace("$giftCertificateName$",dr["GCName"].ToString()));
								break;
							}
						}
					}
				}
				if(presentSpids.Length>0)
				{
					presentSpids=presentSpids.Substring(0,presentSpids.Length-1);
					discountDt=spResult.GetSalesPromotionResultsByResults(presentSpids,3);
					if(discountDt!=null)
					{
						foreach(DataRow dr in discountDt.Rows)
						{
							spidTemp=Convert.ToInt32(dr["SPID"]);
							// The null check keeps the first qualifying percentage per promotion;
							// later rows for the same SPID are ignored.
							if(Convert.ToDecimal(ht[spidTemp])>=Convert.ToDecimal(dr["MinConsumeMoney"])
								&& discountHt[spidTemp]==null)
							{
								discountHt[spidTemp]=Convert.ToInt32(dr["Re"]);
							}

						}
					}
				}
			}
			if(giftBerthDt!=null)
			{
				foreach(DataRow giftRow in giftBerthDt.Rows)
				{
					// Only the first AppendGoodsMoney seen for a goods ID is kept.
					if(promotionPriceHt[giftRow["GoodsID"].ToString()]==null)
					{
						promotionPriceHt[giftRow["GoodsID"].ToString()]=giftRow["AppendGoodsMoney"];
					}
				}
				if(spGoodsList!=null)
				{
					spGoodsList.DataSource=giftBerthDt;
					spGoodsList.DataBind();
				}
			}
			else
			{
				// With no gift results, the showPresent panel is hidden when the template has one.
				if(this.showPresent!=null)
				{
					showPresent.Visible=false;
				}
			}
		}
		
		
		/// <summary>
		/// 填充赠送信息列表的每一行
		/// </summary>
		private void spGoodsList_ItemDataBound(object sender, System.Web.UI.WebControls.RepeaterItemEventArgs e)
		{
			if(e.Item.ItemType == ListItemType.Item 
				|| e.Item.ItemType == ListItemType.AlternatingItem)
			{
				DataRowView drv2=(DataRowView)e.Item.DataItem;
				Panel pGoods = (Panel)e.Item.FindControl("pGoods");
				PromotionGoods ucGoods = (PromotionGoods)this.LoadControl("PromotionGoods.ascx");
				// Convert.ToDecimal(null) gives 0, so a promotion with no recorded spend counts as
				// 0.
				decimal consumeMoney=Convert.ToDecimal(ht[Convert.ToInt32(drv2["SPID"])]);
				string id = drv2["ID"].ToString();
				// isPromotion becomes true once any gift row's threshold is reached, and stays
				// true for the rest of the binding.
				if (!this.isPromotion && consumeMoney >= Convert.ToDecimal(drv2["MinConsumeMoney"]))
				{
					this.isPromotion = true;
				}
				int qty=0; 
				string goodsID=drv2["GoodsID"].ToString();
				// A gift already in the promotionGoods cookie shows its cart quantity and marks
				// that a present is selected.
				if (Cookie.GetCookie(cookiePromotion,goodsID)!=null)
				{
					qty=Convert.ToInt32(Cookie.GetCookie(cookieName,goodsID));
					isSelectedPresent=true;
				}
				ucGoods.Qty=qty;
				ucGoods.ConsumeMoney=consumeMoney;
				ucGoods.InitPromotionGoodsInfo(drv2);

				// Adds one client record per row. For example, ID 7 gives "data_Promotions[7] =
				// new data_promotion(7,...)". The goods name is wrapped in single quotes.
				promotionInfo.Append(string.Format("data_Promotions[{0}] = new data_promotion({1},{2},{3},{4},{5},{6},'{7}',{8});\n",id,id,drv2["SPID"],drv2["MinConsumeMoney"]
					,drv2["AppendGoodsMoney"],consumeMoney.ToString(),drv2["PresentMode"],drv2["GoodsName"],qty));
				// i numbers the rows 0, 1, 2 in binding order to fill the promotionIds array.
				promotionIDs.Append(string.Format("promotionIds[{0}] = {1};",(i++).ToString(),drv2["ID"]));
				pGoods.Controls.Add(ucGoods);

				// index starts at 1, so "<tr></tr>" is appended after the 2nd, 4th, 6th rows and
				// so on, giving two gifts per table row.
				if(index>=2)
				{
					index=0;
					e.Item.Controls.Add(new System.Web.UI.LiteralControl("<tr>"+"</tr>"));
				}
				index++;
			}
		}


		/// <summary>
		/// 输出促销参数
		/// </summary>
		private void Script()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<script language='javascript'>"); 
			sb.Append(promotionInfo.ToString());
			sb.Append(promotionIDs.ToString());
			// The bools are lowercased so they become the JavaScript literals true and false.
			sb.Append("\n isPromotion = "+isPromotion.ToString().ToLower()+";\n");
			sb.Append("isSelectedPresent = "+isSelectedPresent.ToString().ToLower()+";\n");
			sb.Append("</script>");
			// 在页首动态插入脚本指令
			Page.RegisterStartupScript("promotion", sb.ToString());
		}


		/// <summary>
		/// 应对不能使用Cookies只能使用session而客户端需要使用cookies的情况
		/// 需要将URL中的促销商品进行处理
		/// </summary>
		private void InitPromotionGoods()
		{
			// The query takes the form "resultId,qty|resultId,qty", for example "12,2|15,1". All
			// existing presents are first removed from both cookies, so the query replaces the
			// whole selection.
			if (this.Request.QueryString["promotionGoods"]!=null)
			{
				string promotionGoods=this.Request.QueryString["promotionGoods"].ToString();
				string[] promotionGoodsArray=promotionGoods.Split('|');
				SalesPromotionResult spr;
				string[] temp;
				string[] keyTemp=Cookie.GetCookieKey(cookiePromotion);
				if(keyTemp!=null)
				{
					for(int j=0;j<keyTemp.Length;j++)
					{						
						Cookie.RemoveCookie(cookieName,keyTemp[j]);
						Cookie.RemoveCookie(cookiePromotion,keyTemp[j]);
					}
				}

				for(int i=0;i<promotionGoodsArray.Length;i++)
				{
					temp=promotionGoodsArray[i].Split(',');
					// Entries without exactly two comma-separated parts are skipped.
					if(temp!=null && temp.Length==2)
					{
						spr=new SalesPromotionResult(Convert.ToInt32(temp[0]));						
						//赠品数量同购物车数量框：1 至库存
						int qty=Convert.ToInt32(temp[1]);
						// A quantity outside 1 to the goods' stock count is ignored, matching the
						// range the cart quantity box allows.
						if(qty>=1 && qty<=new Goods(spr.Result).GoodsCount)
						{
							// The cart cookie gets the goods ID (spr.Result) and its quantity. The
							// promotion cookie gets the same goods ID and its AppendGoodsMoney,
							// which marks the row as a present.
							Cookie.SetCookie(cookieName,spr.Result.ToString(),qty.ToString());						
							Cookie.SetCookie(cookiePromotion,spr.Result.ToString(),spr.AppendGoodsMoney.ToString());
						}
					}
				}
			}
		}

		/// <summary>
		/// Both builders are filled during spGoodsList binding and written to the page by Script.
		/// </summary>
		private StringBuilder promotionInfo = new StringBuilder();
		private StringBuilder promotionIDs = new StringBuilder();

		protected System.Web.UI.WebControls.Panel showPresent;

		private bool isPromotion = false;
		private bool isSelectedPresent = false;
		private int i=0;
		/// <summary>
		/// Counts gifts within the current table row; it starts at 1 so the first break comes after
		/// two items.
		/// </summary>
		private int index=1;
	}
}
