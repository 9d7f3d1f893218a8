/*
 * Handles the browser return from an online payment and shows the paid order. On first load
 * Page_Load takes the order number from whichever of orderid, out_trade_no or v_oid is present,
 * loads the order, and uses the State of the OnlinePay record for its payment type to pick one of
 * three verifiers. Each verifier rebuilds a hash from returned fields plus the stored key. Only on
 * a match with a success status does it call ShowBankInfo, which shows the order, checks the
 * amount and marks it paid. Every other path goes through ShowError, which writes a message and
 * ends the response.
 */
namespace FenbeNor.Web.Skin
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	using FenbeNor.Components.WebBase;
	using FenbeNor.Components;
	using FenbeNor.Components.Configs;
	using FenbeNor.Components.Business;

    public class OnlineReceive : CalveLiaControl
	{
		protected System.Web.UI.WebControls.Literal OrderFormNum;
		protected System.Web.UI.WebControls.Literal OrderFormMoney;
		protected System.Web.UI.WebControls.Literal PayDate;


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
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void Page_Load(object sender, System.EventArgs e)
		{
            if (IsPostBack == false)
            {
                // Stays empty if none of the three parameters arrive; the later checks overwrite
                // earlier ones, so v_oid wins over out_trade_no, and out_trade_no wins over
                // orderid.
                string orderid = String.Empty;

                // 快钱
                if (this.Request["orderid"] != null)
                {
                    orderid = this.Request["orderid"];
                }

                // alipay
                if (this.Request["out_trade_no"] != null)
                {
                    orderid = this.Request["out_trade_no"];
                }

                // 网银在线
                if (this.Request["v_oid"] != null)
                {
                    orderid = this.Request["v_oid"];
                }

                
                // 订单信息
                OrderForm orderform = new OrderForm(orderid);              

                // The verifier is chosen by the payment type stored on the order, not by which
                // parameters came back, so a return that does not fit that method fails its hash
                // check.
                OnlinePay op = new OnlinePay(orderform.PayMentType);
                switch (op.State)
                {
                        // 接受快钱即时到帐平台的返回信息
                    case "BAFBB67BD44051894E0079E39BFBFCFD9D1DA9F4":
                        {
                            KuaiQian(op);
                            break;
                        }

                        // 接受支付宝担保交易平台的返回信息
                    case "FB89C81A12FA4E351B09559B3EE3D414F15808D1":
                        {
                            ZhiFuBao(op);
                            break;
                        }

                        // 接受网银在线交易平台的返回信息                        
                    case "87F7261A86DE75F6EE3184154D581EF2932D7094":
                        {
                            WangYin(op);
                            break;
                        }

                    // Any State not matched ends the response with the error message.
                    default:
                        {
                            ShowError();
                            break;
                        }
                }
            }
		}

        /// <summary>
        /// 快钱
        /// </summary>
        private void KuaiQian(OnlinePay op)
        {
            #region KuaiQian

            string key = op.Key;

            // Request[...] looks in the query string, form, cookies and server variables, so these
            // fields may arrive by GET or POST, unlike ZhiFuBao, which reads only the query
            // string.
            string merchant_id = this.Request["merchant_id"];

            string orderid = this.Request["orderid"];

            string amount = this.Request["amount"];

            string date = this.Request["date"];

            string succeed = this.Request["succeed"];

            string mac = this.Request["mac"];

            string mymac;

            // The expected mac joins the fields as name=value pairs in this fixed order, ends with
            // merchant_key, and is upper-cased after hashing, so mac must match in both order and
            // case.
            mymac = Sit.GetMD5("merchant_id="
                + merchant_id +
                "&orderid=" +
                orderid +
                "&amount=" +
                amount +
                "&date=" +
                date +
                "&succeed=" +
                succeed +
                "&merchant_key=" +
                key).ToUpper();


            if (mac == mymac)
            {
                // Only succeed equal to "Y" counts as paid.
                if (succeed == "Y")
                {
                    ShowBankInfo(orderid, amount);
                }
                else
                {
                    ShowError();
                }
            }
            else
            {
                ShowError();
            }
            #endregion
        }

        /// <summary>
        /// 支付宝
        /// </summary>
        private void ZhiFuBao(OnlinePay op)
        {
            string key = op.Key;
            #region ZhiFuBao
            int i;

            System.Collections.Specialized.NameValueCollection coll;
            coll = Request.QueryString;

            // Every query key except sign and sign_type is joined as key=value in the order
            // OnlinePay.BubbleSort returns, separated by &, and the stored key is appended with no
            // separator; the hash of that string must equal sign.
            String[] requestarr = coll.AllKeys;
            String[] arrySort = OnlinePay.BubbleSort(requestarr);
            string em = "";

            for (i = 0; i < arrySort.Length; i++)
            {
                if (arrySort[i] != "sign" && arrySort[i] != "sign_type")
                {
                    if (i == arrySort.Length - 1)
                    {
                        em = em + arrySort[i] + "=" + Request.QueryString[arrySort[i]];
                    }
                    else
                    {
                        em = em + arrySort[i] + "=" + Request.QueryString[arrySort[i]] + "&";
                    }
                }
            }
            em = em + key;
            string sign = FenbeNor.Components.Business.OnlinePay.GetMD5(em);

            string sign2 = Request.QueryString["sign"];

            string orderid = Request.QueryString["out_trade_no"];

            string totalmoney = Request.QueryString["total_fee"];

            if (sign == sign2)
            {
                // Only a trade_status of WAIT_SELLER_SEND_GOODS, in any case, leads to
                // ShowBankInfo; a missing trade_status throws on ToLower.
                if (Request.QueryString["trade_status"].ToLower() == "WAIT_SELLER_SEND_GOODS".ToLower())
                {
                    ShowBankInfo(orderid, totalmoney);
                }
                else
                {
                    ShowError();
                }
            }
            else
            {
                ShowError();
            }
            #endregion
        }

        /// <summary>
        /// 网银在线
        /// </summary>
        private void WangYin(OnlinePay op)
        {
            string key = op.Key;
            #region Wangyin
            //返回参数
            string v_oid = Request["v_oid"];

            string v_pstatus = Request["v_pstatus"];

            string v_pstring = Request["v_pstring"];

            string v_pmode = Request["v_pmode"];

            string v_md5str = Request["v_md5str"];

            string v_amount = Request["v_amount"];

            string v_moneytype = Request["v_moneytype"];

            string remark1 = Request["remark1"];

            string remark2 = Request["remark2"];


            //组织加密检验字符串

            string vStr = v_oid + v_pstatus + v_amount + v_moneytype + key;
            // The check string is v_oid, v_pstatus, v_amount and v_moneytype joined with the key
            // and no separators.
            vStr = Sit.GetMD5(vStr);
            bool chkok = (v_md5str == vStr);

            if (chkok)
            {
                // Only status "20" counts as paid.
                if (v_pstatus.Equals("20"))
                {
                    ShowBankInfo(v_oid, v_amount);
                }
                else
                {
                    ShowError();
                }
            }
            else
            {
                ShowError();
            }
            #endregion
        }

        /// <summary>
        /// 付款信息显示
        /// </summary>
        /// <param name="orderid"></param>
        /// <param name="totalmoney"></param>
        private void ShowBankInfo(string orderid, string totalmoney)
        {
            #region ShowBankinfo

            // The literals are filled before the amount check, but ShowError ends the response, so
            // a short payment is never rendered or saved.
            BinderLiteral(OrderFormNum, orderid);
            BinderLiteral(OrderFormMoney, Sit.GetMoneyString(Convert.ToDecimal(totalmoney)));
            BinderLiteral(PayDate, System.DateTime.Now.ToString("yyyy年MM月dd日"));

            OrderForm orderformruleInfo = new OrderForm(orderid);
            // The returned total must cover GoodsMoney plus SendMethodMoney minus UsedGCMoney;
            // example: 100 + 10 - 20 needs at least 90. Convert.ToDecimal throws on a missing or
            // non-numeric amount.
            if (Convert.ToDecimal(totalmoney) < orderformruleInfo.GoodsMoney + orderformruleInfo.SendMethodMoney - orderformruleInfo.UsedGCMoney)
            {
                ShowError();
            }
            // The state is read before the update, so a repeated return for an order already in
            // state 3 skips the upgrade and certificate steps below.
            bool paidBefore = orderformruleInfo.State == 3;

            orderformruleInfo.IsSuccess = 2;
            orderformruleInfo.State = 3;
            orderformruleInfo.Update();
            // An order that becomes paid here upgrades the buyer and assigns the gift certificate,
            // as the admin's move into state 3 does.
            if (!paidBefore)
            {
                orderformruleInfo.GetOrderFormGoods(orderformruleInfo);
                new User(orderformruleInfo.UserID).Upgrade(orderformruleInfo.GoodsMoney);
                // A GCID of 0 skips the certificate step.
                if (orderformruleInfo.GCID != 0)
                    new GiftCertificate(orderformruleInfo.GCID).AddUser(orderformruleInfo.UserID);
            }
            #endregion
        }

        /// <summary>
        /// 收到错误信息
        /// </summary>
        private void ShowError()
        {
            #region ShowError

            // Response.End stops the request by aborting the thread, so code after a ShowError
            // call in the callers does not run.
            Response.Write(Language.OnlinePayError);
            Response.End();
            #endregion
        }

    }
}
