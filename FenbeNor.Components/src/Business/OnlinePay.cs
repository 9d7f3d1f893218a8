/*
 * Loads payment-method records and sends a customer to a payment gateway for one order. A
 * constructor fills the fields from a row chosen by ID or by state string. GetOnlinePay(string)
 * then loads the order and calls KuaiQian, ZhiFuBao or WangYin according to the state value.
 * KuaiQian and WangYin write a self-submitting HTML form into the current response and end it,
 * while ZhiFuBao builds a query string and redirects. Each signs its parameters with an MD5 hash
 * over the values and the stored key, and BubbleSort supplies the ordinal parameter order that
 * ZhiFuBao signs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Text;
using System.Web.Mail;
using System.Data;
using System.Data.SqlClient;
using FenbeNor.Components;
using System.Security.Cryptography;

/// <summary>
/// 在线支付
/// </summary>
namespace FenbeNor.Components.Business
{

    /// <summary>
    /// 在线支付
    /// 
    /// 【重要说明】
    /// Provider类 Component != Business
    /// Provider是数据层类，Component是组件类的最高父类，Business是业务类的最高父类
    /// 不要搞混了这些类。
    /// </summary>
    public class OnlinePay : DbBaseClass
    {
        //申明变量
        private int onlinePayID = 0;					//在线支付ID
        private string onlinePayName = string.Empty;    //在线支付名称
        private string onlineIntro = string.Empty;		//在线支付描述
        private string onlineAccount = string.Empty;	//商家ID
        private string onlinekey = string.Empty; 		//MD5密钥安全检验码
        private string state = string.Empty;			//状态
        private bool isDefault = false;					//是否使用
        /// <summary>
        /// Shared builder for the generated HTML form; the form routines append to it and then
        /// write it to the response.
        /// </summary>
        private StringBuilder sb = new StringBuilder();	//公同字符变量

        /// <summary>
        /// 构造函数
        /// </summary>
        public OnlinePay()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="id">在线支付ID，id为0则选择默认支付</param>
        public OnlinePay(int id)
        { 
			//ID小于零时改为正数
            if(id<0)
                id *= -1;   
            // With the sign dropped above, -3 and 3 load the same record.
            base.dataRow = Provider.GetOnlinePay(id);
            this.InitData(base.dataRow);
        }
         
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="_onlineState">状态</param>
        public OnlinePay(string _onlineState)
        {
            // Looks up the record by its state string, the same value that GetOnlinePay(string)
            // switches on.
            base.dataRow = Provider.GetOnlinePay(_onlineState);
            this.InitData(base.dataRow);
        }

        /// <summary>
        /// 得到支付方式
        /// </summary>
        /// <returns></returns>
        public DataTable SelectOnlinePay()
        {
            return Provider.GetOnlinePay();
        }

        /// <summary>
        /// 对数组进行冒泡排序
        /// </summary>
        /// <param name="R">要排序的数组</param>
        /// <returns></returns>
        public static string[] BubbleSort(string[] R)
        {
            int i, j;
            string temp;
            bool exchange;
            // Each outer pass moves the smallest remaining string down to index i while the inner
            // loop runs from the end toward i. For {"b=1","a=2"}, pass i=0 compares "a=2" with
            // "b=1" and swaps them, and pass i=1 makes no exchange and stops.
            for (i = 0; i < R.Length; i++)
            {
                exchange = false;
                for (j = R.Length - 2; j >= i; j--)
                {
                    // Ordinal comparison orders by character code, whatever the culture. Because
                    // '=' sorts before letters and '_', a key that is a prefix of another, such as
                    // "price=" against "price_x=", sorts first.
                    if (String.CompareOrdinal(R[j + 1], R[j]) < 0)
                    {
                        temp = R[j + 1];
                        R[j + 1] = R[j];
                        R[j] = temp;

                        exchange = true;
                    }
                }
                // Stops early once a pass makes no swap, since the array is then sorted; an empty
                // or one-element array comes back unchanged.
                if (!exchange)
                    break;
            }
            // The array is sorted in place and the same reference is returned.
            return R;
        }

        /// <summary>
        /// 对字符串进行MD5哈希
        /// </summary>
        /// <param name="s">要进行哈希的字符串</param>
        /// <returns></returns>
        public static string GetMD5(string s)
        {
            MD5 md5 = new MD5CryptoServiceProvider();

            // Bytes come from Sit.CurrentEncoding, so the hash of non-ASCII text depends on that
            // encoding.
            byte[] result = md5.ComputeHash(Sit.CurrentEncoding.GetBytes(s));

            StringBuilder sb = new StringBuilder(32);
            for (int i = 0; i < result.Length; i++)
            {
                // Each byte becomes two lowercase hex digits padded with a zero, so 0x0A gives
                // "0a" and the 16-byte hash gives 32 characters.
                sb.Append(result[i].ToString("x").PadLeft(2, '0'));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 得到支付方式
        /// </summary>
        /// <returns></returns>
        public DataTable GetOnlinePay()
        {
            // Returns the same result as SelectOnlinePay, since both call Provider.GetOnlinePay().
            return Provider.GetOnlinePay();
        }

        /// <summary>
        /// 得到支付方式
        /// </summary>
        /// <param name="_state">默认操作方式</param>
        /// <returns></returns>
        public DataTable GetOnlinePay(bool _state)
        {
            // _state is passed on to the provider's bool overload.
            return Provider.GetOnlinePay(_state);
        }

        /// <summary>
        /// 根据DataRow对象初始化公共属性
        /// </summary>
        /// <param name="dr">DataRow对象</param>
        private void InitData(DataRow dr)
        {
            // The IsDefault flag is converted from the column's text, so it must read as "True" or
            // "False"; a null row only sets haveError.
            if (dr != null)
            {
                //初始化在线支付ID
                this.onlinePayID = Convert.ToInt32(dr["OnlinePayID"]);

                //初始化在线支付名称
                this.onlinePayName = dr["OnlinePayName"].ToString();

                //初始化在线支付描述
                this.onlineIntro = dr["OnlineIntro"].ToString();

                //初始化商家ID
                this.onlineAccount = dr["OnlineAccount"].ToString();

                //初始化MD5密钥安全检验码
                this.onlinekey = dr["Onlinekey"].ToString();

                //初始化状态
                this.state = dr["onlineState"].ToString();

                //初始化是否使用
                this.isDefault = Convert.ToBoolean(dr["IsDefault"].ToString());
            }
            else
            {
                //出现错误
                base.haveError = true;
            }
        }

        /// <summary>
        /// 调用相应的接口实现在线支付功能
        /// </summary>
        /// <param name="orderFormNum">订单编号</param>
        public void GetOnlinePay(string orderFormNum)
        {
            //数据转换
            OrderForm OF = new OrderForm(orderFormNum);

            // An unknown state matches no case, so nothing is written or redirected, although the
            // OrderForm has already been loaded.
            switch (this.state)
            {
                //快钱
                case "99bill":
                    this.KuaiQian(OF);
                    break;
                //支付宝
                case "alipay":
                    this.ZhiFuBao(OF);
                    break;
                //网银在线
                case "chinabank":
                    this.WangYin(OF);
                    break;
            }
        }
        #region == 私有方法：快钱 ==

        /// <summary>
        /// 快钱
        /// </summary>
        /// <param name="of">订单表</param>
        private void KuaiQian(OrderForm of)
        {
            //MD5密钥
            //MD5密钥要跟快钱中设置的一致
            string signMsgVal;

            //监视地址
            string CurUrlAndPath = Sit.SiteUrlAndPath;

            //MAC字符串
            signMsgVal = FormsAuthentication.HashPasswordForStoringInConfigFile("merchant_id=" + this.onlineAccount + "&orderid=" + of.Number + "&amount=" + (of.GoodsMoney + of.SendMethodMoney - of.UsedGCMoney).ToString("0.00") + "&merchant_url=" + CurUrlAndPath + "OnlineReceive.aspx&key=" + this.onlinekey, "md5").ToUpper();

            //提交表单
            this.sb.Append("<form name = 'frm'  method='post' action='https://www.99bill.com/webapp/receiveMerchantInfoAction.do'>");
            // The merchant ID, order number, amount and return address in these fields are the
            // same values hashed into the mac, while the key appears only inside that hash.
            this.sb.Append("<input name='merchant_id' value='" + this.onlineAccount + "' type='hidden'>");
            this.sb.Append("<input name='orderid' value='" + of.Number + "' type='hidden'>");
            // Amount equals goods plus shipping minus gift-card money; for example, 100 + 10 - 20
            // gives "90.00", the same text as signed above.
            this.sb.Append("<input name='amount' value='" + (of.GoodsMoney + of.SendMethodMoney - of.UsedGCMoney).ToString("0.00") + "' type='hidden'>");
            this.sb.Append("<input name='currency' value='1' type='hidden'>");
            this.sb.Append("<input name='merchant_url' value='" + CurUrlAndPath + "OnlineReceive.aspx" + "' type='hidden'>");
            // Customer name and e-mail are HTML-encoded because they are placed inside attribute
            // values.
            this.sb.Append("<input name='pname' value='" + HttpUtility.HtmlEncode(of.CName) + "' type='hidden'>");
            this.sb.Append("<input name='commodity_info' value='' type='hidden'>");
            this.sb.Append("<input name='pemail' value='" + HttpUtility.HtmlEncode(of.CEmail) + "' type='hidden'>");
            this.sb.Append("<input name='merchant_param' value='' type='hidden'>");
            this.sb.Append("<input name='issupportDES' value='2' type='hidden'>");
            // mac carries the uppercase MD5 hex computed from the joined parameters and key.
            this.sb.Append("<input name='mac' value='" + signMsgVal + "' type='hidden'>");
            this.sb.Append("</form>");
            // The inline script submits the form as soon as the browser renders it, and
            // Response.End then stops any further page output.
            this.sb.Append("<script>frm.submit();</script>");
            Sit.Current.Response.Write(this.sb);
            Sit.Current.Response.End();
        }
        #endregion

        #region == 私有方法：网银在线 ==

        /// <summary>
        /// 网银在线
        /// </summary>
        /// <param name="of">订单表</param>
        private void WangYin(OrderForm of)
        {
            string v_mid = this.onlineAccount;
            string v_url = Sit.SiteUrlAndPath + "OnlineReceive.aspx";
            string key = this.onlinekey;
            string v_oid = of.Number;
            string v_amount, v_moneytype, text1, v_md5info;

            // The amount adds shipping and subtracts gift-card money with two decimals; goods 58.5
            // with no shipping or gift card gives "58.50".
            v_amount = (of.GoodsMoney + of.SendMethodMoney - of.UsedGCMoney).ToString("0.00");
            v_moneytype = "CNY";
            // The parts are joined with no separator in the order amount, currency, order,
            // merchant, return URL and key, so for amount "58.50" the string begins "58.50CNY".
            text1 = v_amount + v_moneytype + v_oid + v_mid + v_url + key;
            // The uppercase MD5 hex is sent as v_md5info, and the key itself is not placed in the
            // form.
            v_md5info = FormsAuthentication.HashPasswordForStoringInConfigFile(text1, "md5").ToUpper();

            this.sb.Append("<form action='https://pay3.chinabank.com.cn/PayGate' method='POST' name='E_FORM'>");
            this.sb.Append("<input type='hidden' name='v_mid'        value='" + v_mid + "'>");
            this.sb.Append("<input type='hidden' name='v_oid'        value='" + v_oid + "'>");
            this.sb.Append("<input type='hidden' name='v_amount'     value='" + v_amount + "'>");
            this.sb.Append("<input type='hidden' name='v_moneytype'  value='" + v_moneytype + "'>");
            this.sb.Append("<input type='hidden' name='v_url'        value='" + v_url + "'>");
            this.sb.Append("<input type='hidden' name='v_md5info'    value='" + v_md5info + "'>");
            this.sb.Append("</form>");
            this.sb.Append("<script>E_FORM.submit();</script>");
            Sit.Current.Response.Write(this.sb);
            Sit.Current.Response.End();
        }
        #endregion

        #region == 公共方法：支付宝 ==

        /// <summary>
        /// 支付宝
        /// </summary>
        /// <param name="of">订单表</param>
        public void ZhiFuBao(OrderForm of)
        {
            //字符串变量
            string text1 = of.Number;			//订单号
            string text2 = Sit.SiteUrlAndPath;	//当前网址路径

            int sC;				//索引变量
            string partner = "YOUR_ALIPAY_AGENT_ID";
            string signMsgVal;				//MD5字符串
            string strRQ;					//签名字符串变量
            string strMingWen;				//签名字符串变量
            string subject = text1;			//商品名称

            string body = "订单中包括多件商品";
            // Price excludes shipping, which travels separately as logistics_fee. Goods 100, gift
            // card 20 and shipping 10 give "80.00" and "10.00".
            string price = (of.GoodsMoney - of.UsedGCMoney).ToString("0.00");	//商品金额
            string discount = "0";			//商品折扣
            string show_url = text2 + "MemberShip.aspx";	//商品显示地址
            string quantity = "1";			//商品数量
            string payment_type = "1";		//支付类型 1代表商品购买
            string logistics_type = "EXPRESS";//物流类型 code
            string logistics_fee = (of.SendMethodMoney).ToString("0.00");	//物流费用
            string logistics_payment = "BUYER_PAY";	//物流支付类型
            string seller_id = this.onlineAccount;						//商家id
            string return_url = text2 + "/OnlineReceive.aspx";			//操作完成后返回当前网页地址

            // Each entry is one "name=value" pair, and the pairs are sorted as whole strings
            // before signing.
            string[] originalStrings = {"service="+"trade_create_by_buyer",
									"partner="+this.onlineAccount,
								    "subject="+subject,
								    "body="+body,
								    "out_trade_no="+text1,
									"price="+price,
								    "discount="+discount,
									"show_url="+show_url,
								    "quantity="+quantity,
								    "payment_type="+payment_type,
								    "logistics_type="+logistics_type,
								    "logistics_fee="+logistics_fee,
								    "logistics_payment="+logistics_payment,
								    "seller_id="+seller_id,
								    "return_url="+return_url,
								    "agent="+partner};

            // The ordinal sort sets the parameter order used both in the signed string and in the
            // redirect URL.
            string[] strs = BubbleSort(originalStrings);

            strRQ = "";
            // Pairs are joined by "&" with no trailing separator, e.g. "a=1&b=2"; the key is then
            // appended straight after the last value, giving "a=1&b=2k" for key "k".
            for (sC = 0; sC < strs.Length; sC++)
            {
                if (sC == strs.Length - 1)
                {
                    strRQ += strs[sC];
                }
                else
                {
                    strRQ += strs[sC] + "&";
                }
            }
            //加上交易安全检验码,进行MD5哈希
            strRQ += this.onlinekey;
            // GetMD5 yields lowercase hex, unlike the uppercase hashes in KuaiQian and WangYin.
            signMsgVal = GetMD5(strRQ);

            strMingWen = "";
            strMingWen += "http://www.alipay.com/cooperate/gateway.do?";

            // Each pair is also written to the response followed by a line-break tag, and in the
            // URL every pair is followed by "&" so the signature can come next.
            for (sC = 0; sC < strs.Length; sC++)
            {
                Sit.Current.Response.Write(strs[sC] + "<BR>");
                strMingWen += strs[sC] + "&";
            }

            // The signature and its type go last, after all the sorted parameters.
            strMingWen += "sign=" + signMsgVal + "&" + "sign_type=" + "MD5";

            // Redirect sends the browser to the finished gateway URL.
            Sit.Current.Response.Redirect(strMingWen);
        }
        #endregion

        /// <summary>
        /// 更新支付方式
        /// </summary>
        public bool Update()
        {
            // Returns the provider's result; the fields are saved as this instance currently holds
            // them.
            return Provider.OnlinePayUpdate(this);
        }

        /// <summary>
        /// 在线支付ID
        /// </summary>
        public int ID
        {
            get 
            {
                return this.onlinePayID;
            }
            set
            {
                this.onlinePayID = value;
            }
        }

        /// <summary>
        /// 在线支付名称
        /// </summary>
        public string Name
        {
            get
            {
                return this.onlinePayName;
            }
            set
            {
                // The Name, OnlineIntro, Account, Key and State setters pass the value through
                // Sit.GetReplacedSqlString. The stored Account and Key are exactly what the
                // payment routines sign and send.
                this.onlinePayName = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// 在线支付描述
        /// </summary>
        public string OnlineIntro
        {
            get
            {
                return this.onlineIntro;
            }
            set
            {
                this.onlineIntro = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// 商家ID
        /// </summary>
        public string Account
        {
            get
            {
                return this.onlineAccount;
            }
            set
            {
                this.onlineAccount = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// MD5密钥安全检验码
        /// </summary>
        public string Key
        {
            get
            {
                return this.onlinekey;
            }
            set
            {
                this.onlinekey = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string State
        {
            get
            {
                return this.state;
            }
            set
            {
                this.state = Sit.GetReplacedSqlString(value);
            }
        }

        /// <summary>
        /// 是否使用
        /// </summary>
        public bool IsDefault
        {
            get 
            {
                return this.isDefault;
            }
            set
            {
                this.isDefault = value;
            }
        }
    }
}
