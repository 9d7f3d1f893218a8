/*
 * Checkout step that collects the consignee's contact details, a send method and a payment method,
 * stores them, and then moves the shopper to cart step 3. Every request first checks login and the
 * cart cookie, then rebinds the two repeaters that write the radio buttons. On the first request
 * only, the text boxes are filled either from the "Consignee" cookie or from ud. The fields pID
 * and sID carry the stored choices into the ItemDataBound handlers. The consignee drop-down
 * refills the form and rebinds both lists. Saving writes a user or consignee record, copies every
 * value into cookies and redirects.
 */
namespace FenbeNor.Web.Skin {
	using System;
	using System.Data;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using FenbeNor.Components;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Utility;
	
		
	///<summary>
	///	'Payment 的摘要说明。
	///</summary>
	public class Payment : FenbeNor.Components.WebBase.CalveLiaControl {
		SendMethod	sm = new SendMethod();
		User		u = new User();

		/// <summary>
		/// Cookie group that every value on this form is read from and written back to.
		/// </summary>
		string consigneeName	= "Consignee";

		/// <summary>
		/// IDs to preselect when the cookie holds no SendMethodID or PayMentID; set by
		/// LoadConsignee on first load or by CNameList_SelectedIndexChanged.
		/// </summary>
		int		pID = 0;
		int		sID = 0;
		/// <summary>
		/// Count of data rows already rendered in each repeater; while it is 0 the row being bound
		/// is the first and is forced checked. The counters are never reset, so a second bind in
		/// the same request does not force its first row.
		/// </summary>
		int		p=0;
		int		s=0;

		/// <summary>
		/// Stays true unless LoadConsignee reads the cookie's IsDefine value or a stored consignee
		/// is picked. SavePayMent_Click uses it to choose between saving ud and saving a consignee
		/// record; on a postback without a drop-down change it is back to true.
		/// </summary>
		bool	isDefaultSend = true;

		protected System.Web.UI.WebControls.Literal PayMentID ;
		protected System.Web.UI.WebControls.Literal PayMentDetail ;

		protected System.Web.UI.WebControls.Literal SendMethodID ;
		protected System.Web.UI.WebControls.Literal SendMethodMoney ;
		protected System.Web.UI.WebControls.Literal SendMethodArea ;

		protected System.Web.UI.WebControls.Repeater SendMethod;

		protected System.Web.UI.WebControls.Repeater PayMentInfo;

		protected System.Web.UI.WebControls.TextBox CName ;
		protected System.Web.UI.WebControls.TextBox CEmail ;
		protected System.Web.UI.WebControls.TextBox CTelephone ;
		protected System.Web.UI.WebControls.TextBox CZipCode ;
		protected System.Web.UI.WebControls.TextBox CAddress ;
		protected System.Web.UI.WebControls.TextBox InvoiceTitle ;
		protected System.Web.UI.WebControls.TextBox Remark ;

		protected System.Web.UI.WebControls.RequiredFieldValidator RCName ;
		protected System.Web.UI.WebControls.RegularExpressionValidator RCEmail ;
		protected System.Web.UI.WebControls.RegularExpressionValidator RECTelephone ;
		protected System.Web.UI.WebControls.RegularExpressionValidator RECZipCode ;
		protected System.Web.UI.WebControls.RequiredFieldValidator RCAddress ;
		protected System.Web.UI.WebControls.RequiredFieldValidator RCZipCode ;

		protected System.Web.UI.WebControls.Literal PayMentErr;
		protected System.Web.UI.WebControls.Literal SendMethodErr;

		protected System.Web.UI.WebControls.CheckBox NeedInvoice ;
		protected System.Web.UI.WebControls.ImageButton SavePayMent ;
		protected System.Web.UI.WebControls.ValidationSummary ValidationSummary1 ;
		protected System.Web.UI.WebControls.DropDownList CNameList ;
		protected System.Web.UI.WebControls.Literal CNameListTitle ;
		protected System.Web.UI.HtmlControls.HtmlImage Logo;

		FenbeNor.Components.Business.UserDetail ud;

		/// <summary>
		/// ud is created first because LoadConsignee, CNameList_SelectedIndexChanged and
		/// SavePayMent_Click all read it. CheckShopCart runs next, so a missing login or an empty
		/// cart stops the page before anything is bound.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e) {
			ud = new UserDetail(Convert.ToInt32(u.Cookie[0]));
			CheckShopCart();
			// Client-side onclick calls ShowDiv for 'ShowMessage' before the image button posts
			// back.
			SavePayMent.Attributes.Add("onclick","ShowDiv('ShowMessage',true,1);");
			// Text boxes and the drop-down keep their values through view state, so they are
			// filled only once. LoadConsignee must run before the repeaters bind because it sets
			// pID and sID.
			if (!IsPostBack) {
				LoadConsignee();
				LoadConsigneeList();
				LoadInvoiceTitle();
				BinderHtmlImage(Logo,"../../" + Sit.SiteLogo);
			}

			// Both repeaters are rebound on every request, postbacks included. The radios are raw
			// HTML rather than server controls, so they must be written again each time.
			LoadSendMethod();
			LoadPayMent();

			// The key makes ShopCart.js register once per page, even if other controls request the
			// same block.
			if (!Page.IsClientScriptBlockRegistered("FunctionJS") ) {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append("<script src=\"Js/ShopCart.js\"></script>");
				Page.RegisterClientScriptBlock("FunctionJS", sb.ToString());
			}							
		}

		private void LoadSendMethod() {
			SendMethod.DataSource = sm.GetSendMethod(true);
			SendMethod.DataBind();
		}

		/// <summary>
		/// Merges the online payment entries into the regular payment table, so a single radio
		/// group offers both kinds.
		/// </summary>
		private void LoadPayMent() {
			FenbeNor.Components.Business.Payment pm = new FenbeNor.Components.Business.Payment();
			dt = pm.GetPayment(true);
			OnlinePay op = new OnlinePay();
			DataTable opDt = op.GetOnlinePay(true);
			if (opDt != null && opDt.Rows.Count > 0) {
				// When there are no regular payment rows, an empty table is built with just the
				// columns that PayMentInfo_ItemDataBound reads.
				if (dt == null) {
					dt = new DataTable();
					dt.Columns.Add("PayMentID");
					dt.Columns.Add("payMentName");
					dt.Columns.Add("payMentDetail");
					dt.Columns.Add("isDefault");
					dt.Columns.Add("isDisabled");
				}
				DataRow dr;
				foreach (DataRow row in opDt.Rows) {
					dr = dt.NewRow();
					// The online ID is negated, so online entry 3 posts as PayMentID -3. This
					// keeps it apart from regular payment IDs as long as those are positive.
					dr["PayMentID"] = Convert.ToInt32(row["OnlinePayID"]) * -1;
					dr["payMentName"] = row["OnlinePayName"];
					dr["payMentDetail"] = row["OnlineIntro"];
					dr["isDefault"] = true;
					dr["isDisabled"] = true;
					// Each row is inserted at index 0, so the online entries go ahead of the
					// regular ones in reverse order. Online entries A then B end up listed as B,
					// A, followed by the regular rows.
					dt.Rows.InsertAt(dr,0);
				}
			}
			PayMentInfo.DataSource		=	dt;
			PayMentInfo.DataBind();
		}

		/// <summary>
		/// Restores the invoice checkbox, the invoice title and the remark saved by
		/// SavePayMent_Click.
		/// </summary>
		private void LoadInvoiceTitle() {
			string isInvoice = Cookie.GetCookie(consigneeName,"NeedInvoice");
			string title = Cookie.GetCookie(consigneeName,"InvoiceTitle");
			string remarkStr = Cookie.GetCookie(consigneeName,"Remark");
			// The title is restored only when the flag parses as true; Convert.ToBoolean throws on
			// anything other than "True" or "False".
			if (isInvoice != null && Convert.ToBoolean(isInvoice)) {
				NeedInvoice.Checked = true;
				InvoiceTitle.Text = title;
			}

			if (remarkStr != null) {
				// Turns each URL-encoded CR LF sequence back into a newline for the multi-line
				// box.
				Remark.Text = remarkStr.Replace("%0d%0a","\n");
			}
		}

		/// <summary>
		/// Decides which send-method radio is checked. When the cookie has a SendMethodID, the
		/// cookie comparison at the end overrides the form and isdefault result. Without the
		/// cookie, a row is checked when its ID equals sID. The first row is always checked as
		/// well. Example: cookie 2 and rows 1, 2, 3 give row 1 checked (first), row 2 checked
		/// (match) and row 3 unchecked.
		/// </summary>
		private void SendMethod_ItemDataBound(object sender, RepeaterItemEventArgs e) {
			drv = (DataRowView)e.Item.DataItem;
			if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
				string resultStr;
				bool haveCookie;
				if (Cookie.GetCookie(consigneeName,"SendMethodID") != null) {
					if (Request.Form["SendMethodID"] == null) {
						haveCookie = Convert.ToBoolean(drv["isdefault"]);
					} else {
						haveCookie = Convert.ToInt32(Request.Form["SendMethodID"]) == Convert.ToInt32(drv["SendMethodID"]);
					}
					if (Cookie.GetCookie(consigneeName,"SendMethodID") != null) {
						haveCookie = Convert.ToInt32(Cookie.GetCookie(consigneeName,"SendMethodID")) == Convert.ToInt32(drv["SendMethodID"]);
					}
				} else {
					haveCookie = (sID == Convert.ToInt32(drv["SendMethodID"]));
				}
				if (s == 0) {
					haveCookie = true;
				}
				if (haveCookie) {
					// The radio is named SendMethodID, so SavePayMent_Click reads the choice from
					// Request.Form["SendMethodID"].
					resultStr = "<INPUT type='radio' name='SendMethodID' value='" + drv["SendMethodID"].ToString() + "' checked> " + drv["SendMethodName"].ToString();
				} else {
					resultStr = "<INPUT type='radio' name='SendMethodID' value='" + drv["SendMethodID"].ToString() + "'> " + drv["SendMethodName"].ToString();
				}
				BinderLiteral((Literal)e.Item.FindControl("SendMethodID"),resultStr);
				// Shows this row's amount from sm.SendMethodSum, formatted by Sit.GetMoneyString.
				BinderLiteral((Literal)e.Item.FindControl("SendMethodMoney"),Sit.GetMoneyString(sm.SendMethodSum(Convert.ToInt32(drv["SendMethodID"]))));
				BinderLiteral((Literal)e.Item.FindControl("SendMethodArea"),drv["SendMethodArea"].ToString());
				// Only Item and AlternatingItem rows are counted, so the header never consumes the
				// "first row" slot.
				s ++;
			}
		}

		/// <summary>
		/// Same selection rules as SendMethod_ItemDataBound, applied to PayMentID, pID and p. The
		/// negative online IDs match only a stored negative value.
		/// </summary>
		private void PayMentInfo_ItemDataBound(object sender, RepeaterItemEventArgs e) {
			drv = (DataRowView)e.Item.DataItem;
			if (e.Item.ItemType == System.Web.UI.WebControls.ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem) {
				string resultStr;
				bool haveCookie;
				if (Cookie.GetCookie(consigneeName,"PayMentID") != null) {
					if (Request.Form["PayMentID"] == null) {
						haveCookie = Convert.ToBoolean(drv["isdefault"]);
					} else {
						haveCookie = Convert.ToInt32(Request.Form["PayMentID"]) == Convert.ToInt32(drv["PayMentID"]);
					}
					if (Cookie.GetCookie(consigneeName,"PayMentID") != null) {
						haveCookie = Convert.ToInt32(Cookie.GetCookie(consigneeName,"PayMentID")) == Convert.ToInt32(drv["PayMentID"]);
					}
				} else {
					haveCookie = (pID == Convert.ToInt32(drv["PayMentID"]));
				}
				if (p == 0) {
					haveCookie = true;
				}
				if (haveCookie) {
					resultStr = "<INPUT type='radio' name='PayMentID' value='" + drv["PayMentID"].ToString() + "' checked> " + drv["PayMentName"].ToString();
				} else {
					resultStr = "<INPUT type='radio' name='PayMentID' value='" + drv["PayMentID"].ToString() + "'> " + drv["PayMentName"].ToString();
				}
				BinderLiteral((Literal)e.Item.FindControl("PayMentID"),resultStr);
				BinderLiteral((Literal)e.Item.FindControl("PayMentDetail"),drv["PayMentDetail"].ToString());
				p ++;
			}
		}

		/// <summary>
		/// The presence of a CName cookie decides whether the form comes from the cookie or from
		/// ud.
		/// </summary>
		private void LoadConsignee() {
			if (Cookie.GetCookie(consigneeName,"CName") != null) {
				// Convert.ToInt32 of a null string returns 0, so a missing ID cookie leaves that
				// choice at 0.
				pID = Convert.ToInt32(Cookie.GetCookie(consigneeName,"PayMentID"));
				sID = Convert.ToInt32(Cookie.GetCookie(consigneeName,"SendMethodID"));
				BinderTextBox(CName			,Cookie.GetCookie(consigneeName,"CName"));
				BinderTextBox(CEmail		,Cookie.GetCookie(consigneeName,"CEmail"));
				BinderTextBox(CTelephone	,Cookie.GetCookie(consigneeName,"CTelephone"));
				BinderTextBox(CZipCode		,Cookie.GetCookie(consigneeName,"CZipCode"));
				BinderTextBox(CAddress		,Cookie.GetCookie(consigneeName,"CAddress"));
				// Convert.ToBoolean of null returns false, so a missing IsDefine cookie sends the
				// next save down the consignee branch.
				isDefaultSend				= Convert.ToBoolean(Cookie.GetCookie(consigneeName,"IsDefine"));
			} else {
				BinderTextBox(CName			,ud.UserName);
				BinderTextBox(CEmail		,u.Cookie[2]);
				// The mobile number is preferred; the home phone is used when the mobile is null
				// or empty.
				if (ud.Mobile != null && ud.Mobile != "") {
					BinderTextBox(CTelephone	,ud.Mobile);
				} else {
					BinderTextBox(CTelephone	,ud.HomeTelphone);
				}
				BinderTextBox(CZipCode		,ud.ZipCode);
				BinderTextBox(CAddress		,ud.Address);
				pID = ud.PaymentID;
				sID = ud.SendMethodID;
			}
		}

		/// <summary>
		/// Fills the drop-down with the rows from GetConsigneeForDataTable. The list and its title
		/// are hidden when there are none.
		/// </summary>
		private void LoadConsigneeList() {
			FenbeNor.Components.Business.Consignee mn = new FenbeNor.Components.Business.Consignee();
			dt = mn.GetConsigneeForDataTable(Convert.ToInt32(u.Cookie[0]),5);
            if (dt != null && dt.Rows.Count >= 1) {
					// Value "0" stands for the user's own details, which
					// CNameList_SelectedIndexChanged reloads from ud.
					ListItem itm = new ListItem(Language.Payment_Default,"0");
					CNameList.Items.Add(itm);
					bool cookieIsExist = false;
					for (int i=0; i<dt.Rows.Count; i++) {
						itm = new ListItem(dt.Rows[i]["Cname"].ToString(),dt.Rows[i]["ConsigneeID"].ToString());
						// Only the first row whose name equals the cookie's CName is selected;
						// cookieIsExist keeps duplicate names from being selected too.
						if ((dt.Rows[i]["Cname"].ToString() == Cookie.GetCookie(consigneeName,"CName")) && (!cookieIsExist)) {
							itm.Selected = true;
							cookieIsExist = true;
						}
						CNameList.Items.Add(itm);
					}
			} else {
				CNameList.Visible = false;
				CNameListTitle.Visible = false;
			}
		}

		/// <summary>
		/// Both choices come from the raw form radios, not from server controls. A missing value
		/// means that group had nothing checked.
		/// </summary>
		private void SavePayMent_Click(object sender, System.Web.UI.ImageClickEventArgs e) {
			string SendMethodID		= Request.Form["SendMethodID"];
			string PayMentID	= Request.Form["PayMentID"];
			if (SendMethodID != null && PayMentID != null) {
				// ud is written when isDefaultSend is true and either the typed name equals
				// ud.UserName or ud.HaveError is set. Every other case is saved as a consignee
				// record.
				if ((isDefaultSend && ud.UserName == CName.Text.Trim()) || (isDefaultSend && ud.HaveError)) {
					ud.UserID		= Convert.ToInt32(u.Cookie[0]);
					ud.UserName		= CName.Text.Trim();
					ud.Address		= CAddress.Text.Trim();
					ud.Email		= CEmail.Text.Trim();
					ud.Mobile		= CTelephone.Text.Trim();
					ud.ZipCode		= CZipCode.Text.Trim();
					ud.PaymentID	= Convert.ToInt32(PayMentID);
					ud.SendMethodID	= Convert.ToInt32(SendMethodID);
					
					// HaveError decides between Insert and Update for ud.
					if (ud.HaveError) {
						ud.Insert();
					} else {
						ud.Update();
					}
				} else {
					// A Consignee built from the typed name is inserted when its ID is 0 and
					// updated otherwise.
					FenbeNor.Components.Business.Consignee cn = new Components.Business.Consignee(CName.Text.Trim());
					cn.Name			=	CName.Text.Trim();
					cn.Address		=	CAddress.Text.Trim();
					cn.Email		=	CEmail.Text.Trim();
					cn.ZipCode		=	CZipCode.Text.Trim();
					cn.Telephone	=	CTelephone.Text.Trim();
					cn.UserID		=	Convert.ToInt32(u.Cookie[0]);
					cn.PaymentID	=	Convert.ToInt32(PayMentID);
					cn.SendMethodID	=	Convert.ToInt32(SendMethodID);
					if (cn.ID == 0) {
						cn.Insert();
					} else {
						cn.Update();
					}
				}

				// The cookies are written after the database save, so LoadConsignee and
				// LoadInvoiceTitle restore these values on the next visit.
				Cookie.SetCookie(consigneeName,"CName"			,CName.Text.Trim());
				Cookie.SetCookie(consigneeName,"CAddress"		,CAddress.Text.Trim());
				Cookie.SetCookie(consigneeName,"CEmail"			,CEmail.Text.Trim());
				Cookie.SetCookie(consigneeName,"CZipCode"		,CZipCode.Text.Trim());
				Cookie.SetCookie(consigneeName,"CTelephone"		,CTelephone.Text.Trim());
				if (SendMethodID != null) {
					Cookie.SetCookie(consigneeName,"SendMethodID"	,SendMethodID.ToString());
				}
				if (PayMentID != null) {
					Cookie.SetCookie(consigneeName,"PayMentID",PayMentID.ToString());
				}
				bool needIn = NeedInvoice.Checked ? true : false;
				// Stored as "True" or "False", which LoadInvoiceTitle parses back with
				// Convert.ToBoolean.
				Cookie.SetCookie(consigneeName,"NeedInvoice"			,needIn.ToString());
				Cookie.SetCookie(consigneeName,"InvoiceTitle"			,InvoiceTitle.Text);
				Cookie.SetCookie(consigneeName,"Remark"					,Remark.Text);
                Response.Redirect(UrlLink.GetShopCartLink(Components.ShopCarStep.Step3));
			} else {
				// Only one error is shown. If the send method is present, the payment error
				// appears; otherwise the send-method error appears, even when payment is missing
				// too.
				if (SendMethodID != null) {
					PayMentErr.Visible = true;
				} else {
					SendMethodErr.Visible = true;
				}
			}
		}

		#region 检查 Cookie 是否存在
		/// <summary>
		/// The login check comes first. Then the page redirects when the GoodsCount cookie is
		/// missing or equals "0".
		/// </summary>
		private void CheckShopCart() {
			User.CheckLogin();
			if (Cookie.GetCookie(consigneeName,"GoodsCount") == null) {
				Response.Redirect("");
			} else if (Cookie.GetCookie(consigneeName,"GoodsCount") == "0") {
				Response.Redirect("");
			}			
		}
		#endregion

		/// <summary>
		/// Value "0" restores the user's own details. Any other value is loaded only if
		/// IsUserConsignee finds it in the current user's list. isDefaultSend is then set to false,
		/// so a save made in this same request goes to the consignee branch.
		/// </summary>
		private void CNameList_SelectedIndexChanged(object sender, System.EventArgs e) {
			if (CNameList.SelectedValue == "0") {
				BinderTextBox(CName			,ud.UserName);
				BinderTextBox(CEmail		,ud.Email);
				if (ud.Mobile != null && ud.Mobile != "") {
					BinderTextBox(CTelephone	,ud.Mobile);
				} else {
					BinderTextBox(CTelephone	,ud.HomeTelphone);
				}
				BinderTextBox(CZipCode		,ud.ZipCode);
				BinderTextBox(CAddress		,ud.Address);
				sID							= ud.SendMethodID;
				pID							= ud.PaymentID;
			} else {
				int consigneeID = Convert.ToInt32(CNameList.SelectedValue);
				if (IsUserConsignee(consigneeID)) {
					FenbeNor.Components.Business.Consignee cn = new Components.Business.Consignee(consigneeID);
					BinderTextBox(CName,	cn.Name);
					BinderTextBox(CEmail,	cn.Email);
					BinderTextBox(CTelephone,	cn.Telephone);
					BinderTextBox(CZipCode,	cn.ZipCode);
					BinderTextBox(CAddress,	cn.Address);

					sID						= cn.SendMethodID;
					pID						= cn.PaymentID;
					isDefaultSend			= false;
				}
			}
			// Rebinding after Page_Load's bind lets the new sID and pID take effect. They decide
			// only when the cookie holds no ID, and since p and s are now nonzero, no first row is
			// forced checked.
			LoadSendMethod();
			LoadPayMent();
		}

		/// <summary>
		/// Reloads the same list as LoadConsigneeList, with the same arguments, and reports whether
		/// consigneeID is in it. A null list gives false.
		/// </summary>
		private bool IsUserConsignee(int consigneeID) {
			FenbeNor.Components.Business.Consignee mn = new FenbeNor.Components.Business.Consignee();
			DataTable list = mn.GetConsigneeForDataTable(Convert.ToInt32(u.Cookie[0]),5);
			if (list == null) {
				return false;
			}
			foreach (DataRow row in list.Rows) {
				if (Convert.ToInt32(row["ConsigneeID"]) == consigneeID) {
					return true;
				}
			}
			return false;
		}

		#region Web 窗体设计器生成的代码
		/// <summary>
		/// InitializeComponent attaches the Load, Click and repeater handlers before base.OnInit
		/// runs, so they are in place before Load fires.
		/// </summary>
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
		private void InitializeComponent() {    
			this.CNameList.SelectedIndexChanged += new System.EventHandler(this.CNameList_SelectedIndexChanged);
			this.SendMethod.ItemDataBound += new RepeaterItemEventHandler(SendMethod_ItemDataBound);
			this.PayMentInfo.ItemDataBound += new RepeaterItemEventHandler(PayMentInfo_ItemDataBound);
			this.SavePayMent.Click += new System.Web.UI.ImageClickEventHandler(this.SavePayMent_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
