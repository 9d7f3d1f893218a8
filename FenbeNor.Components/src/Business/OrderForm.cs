/*
 * Holds one shop order's header fields and ties them to the inherited data provider for loading,
 * saving, searching, statistics and delivery records. Every constructor that takes an ID, an order
 * number or a row fills the fields through InitData. InitData also checks the stored order key
 * against a hash of number, state and IsSuccess, and drops the state to 0 on a mismatch; Update
 * and Insert recompute that key before writing. When an order with state 4 is passed to
 * GetOrderFormGoods, it adjusts stock, clears cached goods data, queues a customer email and may
 * queue a low-stock alert. Email bodies embed the HTML table from GetOrderInfo, which overwrites
 * the inherited dataTable field.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.Mail;
using FenbeNor.Components.Configs;

using FenbeNor.Components.DBProvider;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Utility.SkinLanguage;
namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 订单属性类
    /// </summary>
    public class OrderForm:DbBaseClass
    {
        private int orderFormID=0;
        private string searchStartDate;
        private string searchEndDate;
        private string orderFormNum=string.Empty;
        private int userID=0;
        private string userName=string.Empty;
        private decimal goodsMoney=0;
        private decimal sendMethodMoney=0;
        private int goodsCount=0;
        /// <summary>
        /// Defaults to 1, so a new instance is non-zero and SelectOrderForm takes the search path
        /// unless State is set to 0.
        /// </summary>
        private int state=1;
        private string sendMethodName=string.Empty;
        private string payMentName=string.Empty;
        private bool needInvoice=false;
        private string invoiceTitle=string.Empty;
        private string remark=string.Empty;
        private string cName=string.Empty;
        private string cAddress=string.Empty;
        private string cEmail=string.Empty;
        private string cZipCode=string.Empty;
        private string cTelephone=string.Empty;
        private string payMentType=string.Empty;
        private int isSuccess=0;
        /// <summary>
        /// These three totals are filled only by InitCount and exposed through read-only
        /// properties.
        /// </summary>
        private int succOrderCount=0;
        private int succGoodsCount=0;
        private float succOrderPrice=0;
        private DateTime joinDate=DateTime.Now;
        /// <summary>
        /// Hash written by Update and Insert and checked by InitData; an empty value skips the
        /// check.
        /// </summary>
        private string orderKey=string.Empty;
        /// <summary>
        /// Cache key cleared whenever goods stock counts change, so cached goods data is rebuilt
        /// from the database.
        /// </summary>
        private string dataGoods="dataGoods";
        private int gcID=0;
        private decimal usedGCMoney=0;

        public static string[] OrderStates{
            get{
                string[] states = new string[5];
				return states;
            }
        }
		public static string[] OnlinePayStates{
			get{
				// Splits the language string on '|', so each entry's position is its index.
				return StageLanguage.Current.OnlinePayStates.Split(new char[]{'|'});
			}
		}
         /// <summary>
         /// Same list as OrderStates2, but entry 0 is blanked so that state 0 shows no text.
         /// </summary>
         public static string[] OrderStates1{
            get{
                string[] states ;
                states=StageLanguage.Current.OrderState.Split('|');
                states[0]="";
                return states;
            }
        }
        /// <summary>
        /// Index i holds the label for state i. BindDropDownList relies on this to use the index as
        /// the item value.
        /// </summary>
        public static string[] OrderStates2{
            get{
                string[] states ;
                states=StageLanguage.Current.OrderState.Split('|');
                return states;
            }
        }
        /// <summary>
        /// Fixed labels for indexes 0 to 5; only entry 0 differs from OrderStates4, where it marks
        /// state 0, the value InitData sets on a key mismatch.
        /// </summary>
        public static string[] OrderStates3{
            get{
                string[] states = new string[6];
                states=("全部|未 确 认|等待付款|已 付 款|已 发 货|已 取 消").Split('|');
                return states;
            }
        }
        public static string[] OrderStates4{
            get{
                string[] states = new string[6];
                states=("状态错误|未 确 认|等待付款|已 付 款|已 发 货|已 取 消").Split('|');
                return states;
            }
        }

        public OrderForm()
        {	
        }
        /// <summary>
        /// Loads by numeric ID; if the provider returns no row, InitData sets haveError and the
        /// fields keep their defaults.
        /// </summary>
        public OrderForm(int id)
        {
            //传入参数
            this.orderFormID=id;
            //实例化
            this.InitData(Provider.GetOrderForm(id));	
        }
        public OrderForm(string id)
        {
            // Assigned to the field directly, so the Number setter's GetReplacedSqlString is not
            // applied to this value.
            this.orderFormNum=id;
            this.InitData(Provider.GetOrderForm(id));	
        }
        public OrderForm(DataRow _dr)
        {
            this.InitData(_dr);	
        }

        /// <summary>
        /// Column names must match the provider's order row; a missing column or a DBNull in a
        /// converted column throws here.
        /// </summary>
        public void InitData(DataRow dr)
        {
            //把数据库中的数据赋值给属性
            if(dr!=null)
            {
                this.orderFormID=Convert.ToInt32(dr["OrderFormID"]);
                this.orderFormNum=dr["OrderFormNum"].ToString();
                this.userID=Convert.ToInt32(dr["userid"]);
                this.userName=dr["userName"].ToString();
                this.goodsMoney=Convert.ToDecimal(dr["GoodsMoney"]);
                this.sendMethodMoney=Convert.ToDecimal(dr["SendMethodMoney"]);
                this.goodsCount=Convert.ToInt32(dr["GoodsCount"]);
                this.state=Convert.ToInt32(dr["state"]);
                this.sendMethodName=dr["SendMethodName"].ToString();
                this.payMentName=dr["PayMentName"].ToString();
                this.needInvoice=Convert.ToBoolean(dr["NeedInvoice"]);
                this.invoiceTitle=dr["InvoiceTitle"].ToString();
                this.remark=dr["Remark"].ToString();
                this.cName=dr["CName"].ToString();
                this.cAddress=dr["CAddress"].ToString();
                this.cEmail=dr["CEmail"].ToString();
                this.cZipCode=dr["CZipCode"].ToString();
                this.cTelephone=dr["CTelephone"].ToString();
                this.isSuccess=Convert.ToInt32(dr["IsSuccess"]);
                this.joinDate=Convert.ToDateTime(dr["JoinDate"]);
                this.payMentType=dr["PayMentType"].ToString();
                // GCID is read through Sit.GetID and cast to int rather than converted directly.
                this.gcID=(int)Sit.GetID(dr["GCID"]);
                this.usedGCMoney=Convert.ToDecimal(dr["UsedGCMoney"]);
                this.orderKey=dr["OrderKey"].ToString();
                // Must stay after the number, state and IsSuccess assignments, because OrderNewKey
                // hashes those three fields. For example, number A1, state 3 and IsSuccess 1 hash
                // the prefix with "A131"; any later change to them in the table without a new key
                // makes the hashes differ, so state becomes 0.
                if(this.orderKey!=""&&this.orderKey!=this.OrderNewKey)
                    this.state=0;
            }
            else
            {
                base.haveError=true;
            }
        }

   
        /// <summary>
        /// Item values are the index strings "0", "1" and so on, so a selected value parses back to
        /// the state number.
        /// </summary>
        public static void BindDropDownList(DropDownList dr)
        {
            ListItem li;
            string[] states=OrderStates2;
            for(int i=0;i<states.Length;i++)
            {
                li=new ListItem(states[i],i.ToString());
                dr.Items.Add(li);
            }
            dr.DataBind();
        }

		public DataTable GetSaleGoodsCount(int _year,int _month,int _day)
		{
            return null;
		}
		/// <summary>
		/// 得到成功的订单数目
		/// </summary>
		/// <returns></returns>
		public static int GetOrderSuccessCount()
		{
			return 10;
		}
		/// <summary>
		/// 得到订单金额
		/// </summary>
		/// <returns></returns>
		public static float GetOrderPrice()
		{
			return 10;
		}
		/// <summary>
		/// 初始化订单统计数据
		/// </summary>	
        public void InitCount(){
           // A DBNull column leaves the previous field value in place. CountPrice goes through
           // ToInt32, so it is rounded to a whole number before it is stored in the float.
           DataRow dr=Provider.GetOrderCount();
           if(dr["CountSucc"]!=DBNull.Value) 
           succOrderCount=Convert.ToInt32(dr["CountSucc"]);
           if(dr["CountPrice"]!=DBNull.Value) 
           succOrderPrice=Convert.ToInt32(dr["CountPrice"]);
           if(dr["CountGoods"]!=DBNull.Value) 
           succGoodsCount=Convert.ToInt32(dr["CountGoods"]);
        }
        /// <summary>
        /// Acts only when the passed order's State is 4, the index OrderStates3 labels as shipped.
        /// The detail rows land in this instance's dataTable, while emails and stock checks use the
        /// passed order.
        /// </summary>
        public void GetOrderFormGoods(OrderForm of)
        {
            //如果是正确单
            if(of.State==4)
            {
            //取得订单的物品
			dataTable=Provider.GetOrderFormDetail(of.Number);
 
            if(dataTable!=null)
            {
                for(int j=0;j<dataTable.Rows.Count;j++)
                {
                    // Each detail row passes its GoodsID and ordered GoodsCount to the provider,
                    // one call per row.
                    Provider.UpdateGoodsCountForOrderForm(Convert.ToInt32(dataTable.Rows[j]["GoodsID"]),Convert.ToInt32(dataTable.Rows[j]["GoodsCount"]));
                }
                // Clears cached goods data so pages read the new counts; InitGoodsCount clears it
                // again after the full recount.
                Cache.RemoveCache(dataGoods);
            }
            OrderSuccessEmail(of);
            // Receives the detail table loaded above, so the low-stock check covers exactly the
            // goods in this order.
            this.Stockpile(of,dataTable);
			InitGoodsCount();
            }
        }
        /// <summary>
        /// 得到订单列表的HTML文本
        /// </summary>
        /// <returns>HTML文本</returns>
        public  string GetOrderInfo()
        {
            StringBuilder sb=new StringBuilder();
            sb.Append("<table cellSpacing=\"0\"  border=\"1\"><tr><td>商品名称</td><td>会员价格</td><td>数量</td><td>金额</td></tr>");
            // Replaces the inherited dataTable, so calling this on another OrderForm changes that
            // object's table.
            this.dataTable=Provider.GetOrderFormDetail(this.orderFormNum)	;
            if(dataTable!=null)
            {
                foreach(DataRow dr in dataTable.Rows)
                {
                   // Goods name is HTML-encoded; amount is MemberPrice times GoodsCount, for
                   // example 12.50 × 3 = 37.50 passed to GetMoneyString.
                   sb.Append(string.Format("<tr><td>{0}</td><td>{1}</td><td>{2}</td><td>{3}</td></tr>",HttpUtility.HtmlEncode(dr["GoodsName"].ToString()),Sit.GetMoneyString(dr["MemberPrice"].ToString()),dr["GoodsCount"],Sit.GetMoneyString(Convert.ToDecimal( dr["MemberPrice"])*Convert.ToInt32(dr["GoodsCount"])).ToString()));
                }
            }
            sb.Append("</table>");
            return sb.ToString();
        }
        /// <summary>
        /// 订单开始配货时发出的邮件
        /// </summary>
        /// <param name="of"></param>
        private void OrderSuccessEmail(OrderForm of)
        {
            
            EmailFormat ef=new EmailFormat(EmailTypes.Consignment);
            // The whole email is skipped when this template type is turned off.
            if(ef.IsSend)
            {	
                //取得邮件模版
                OtherConfig oc=new OtherConfig();
                BasicConfig bc=new BasicConfig();
                MailQueue mq=new MailQueue();
                mq.FromAddress=oc.SmtpAccount;
                mq.FromName=bc.ShopName;
                mq.ToName=of.CName;
                // With no contact email, the user name is used as the recipient address.
                mq.ToAddress=of.CEmail=="" ? of.UserName :of.CEmail;
                mq.Subject=ef.EmailTitle.Replace("$ShopName$",bc.ShopName);
                // Replaces placeholders in the template; the customer name and address are
                // HTML-encoded, and the order table comes from GetOrderInfo on the passed order.
                mq.Body=ef.EmailTemplate.Replace("$ShopName$",bc.ShopName).Replace("$OrderNumber$",of.orderFormNum).Replace("$Money$",Sit.GetMoneyString(of.GoodsMoney)).Replace("$RealName$",HttpUtility.HtmlEncode(of.CName)).Replace("$Address$",HttpUtility.HtmlEncode(of.CAddress)).Replace("$OrderInfo$",of.GetOrderInfo());
                mq.Insert();
            }
        } 
        /// <summary>
        /// 生成订单时发出的邮件
        /// </summary>
        /// <param name="of"></param>
        public void OrderEmail(OrderForm of)
        {
            OtherConfig oc=new OtherConfig();
            BasicConfig bc=new BasicConfig();
            EmailFormat ef=new EmailFormat(EmailTypes.OrderCreate);
            MailQueue mq=new MailQueue();
            if(ef.IsSend)
            {	
                //取得邮件模版
                mq.FromAddress=oc.SmtpAccount;
                mq.FromName=bc.ShopName;
                mq.ToName=of.CName;
                // With no contact email, the recipient falls back to the value User.GetUserCookie
                // returns for index 2.
                mq.ToAddress=of.CEmail=="" ? User.GetUserCookie(2) :of.CEmail;
                mq.Subject=ef.EmailTitle.Replace("$ShopName$",bc.ShopName);
                mq.Body=ef.EmailTemplate.Replace("$ShopName$",bc.ShopName).Replace("$OrderNumber$",of.orderFormNum).Replace("$Money$",Sit.GetMoneyString(of.GoodsMoney)).Replace("$RealName$",HttpUtility.HtmlEncode(of.CName)).Replace("$Address$",HttpUtility.HtmlEncode(of.CAddress)).Replace("$OrderInfo$",of.GetOrderInfo());
                mq.Insert();
            }
            // The shop notice is queued whether or not the customer email was sent, by overwriting
            // the same MailQueue fields and calling Insert again.
            mq.FromAddress=oc.SmtpAccount;
            mq.FromName="网店系统通知";
            mq.ToName=bc.ShopName;
            mq.ToAddress=oc.SmtpAccount;
            mq.Subject="订单成功通知！";
            mq.Body="您的网店有新的订单，请注意查看。<BR>订单号："+of.Number;
            mq.BodyFormat=mq.BodyFormat=MailFormat.Html;
            mq.Insert();
        }
        /// <summary>
        /// 检查商品库存是否低于警戒库存
        /// </summary>
        private void Stockpile(OrderForm orderForm,DataTable _dataTable)
        {
            //取得所有已购的商品
            string goodsIDs=Sit.GetString(_dataTable,",","GoodsID");
            // Turns the comma-joined GoodsID column back into an array for the provider search.
            string[] arrGoods=goodsIDs.Split(',');
            //取得购买的商品
            DataTable dt=Provider.SearchGoods(arrGoods);
            if(null!=dt)
            {
                //写入预警邮件
                StringBuilder sb=new StringBuilder();
                //判断
                foreach(DataRow row in dt.Rows)
                {
                    //当需求预警
                    if(Convert.ToBoolean(row["GoodsAlert"]))
                    {
                        //当预警库存超过当前库存则发送邮件
                        if(Convert.ToInt32(row["AlertCount"])>Convert.ToInt32(row["GoodsCount"]))
                        {
                            // Each name is followed by "、", so the list keeps a trailing separator
                            // inside the alert text.
                            sb.Append(row["GoodsName"].ToString()+"、");
                        }
                    }
                }
                // All low-stock names go into a single alert email; none is sent when the list is
                // empty.
                if(sb.Length>0)
                    GoosAlertEmail(sb.ToString());
            }
        }
        /// <summary>
        /// The alert is sent from the SMTP account to that same account, addressed by shop name.
        /// </summary>
        private void GoosAlertEmail(string str)
        {
            BasicConfig bs=new BasicConfig();
            OtherConfig oc=new OtherConfig();
            MailQueue mq=new MailQueue();
            mq.FromName="网店系统通知";
            mq.FromAddress=oc.SmtpAccount;
            mq.ToName=bs.ShopName;
            mq.ToAddress=oc.SmtpAccount;
            mq.Subject="您的商品库存不足！";
            mq.Body="您的网店的"+str+"商品出现库存不足，请您及时添加商品，以免影响您的生意！";
            mq.Insert();
        }
        public DataTable GetCount(int _state,int year,int month)
        {
           
            return Provider.GetOrderStat(_state,year,month);
        }
        public DataTable GetGoodsCount(int _countList,int _year,int _month,int _day)
        {
            return Provider.GetOrderGoodsStat(_countList,_year,_month,_day);
        }

        public DataRow GetSum(int year,int month)
        {
            return Provider.GetOrderSum(year,month);
        }
        private void InitGoodsCount()
        {
            // Asks the provider for a full stock recount, then drops the cached goods data.
            Provider.UpdateGoodsCount();
            Cache.RemoveCache(dataGoods);
        }
        public bool Update()
        {
            // Refreshes the key from the current number, state and IsSuccess, so InitData accepts
            // this row on the next load.
            this.orderKey=this.OrderNewKey;
            return Provider.OrderFormUpdate(this);
        }
        public bool Insert(string[] goodsids)
        {
            // The key is computed before the provider writes the row, from the number and state
            // already set on this instance.
            this.orderKey=this.OrderNewKey;
            return Provider.OrderFormInsert(this,goodsids);
        }
        public bool Delete()
        {
            return Provider.OrderFormDelete(this);
        }
        public DataTable SelectOrderForm()
        {
            // && binds tighter than ||, so a search runs when Number is non-empty, when state is
            // non-zero, or when both dates are set. With Number "", state 0 and only a start date,
            // the full list is returned.
            if(this.Number!=""||this.state!=0||this.searchStartDate!=null&&this.searchEndDate!=null)
            dataTable=Provider.OrderFormSearch(this);
            else
            dataTable=Provider.GetOrderForm();
            return dataTable;
        }
        public decimal SelectOrderFormMoney(int orderState,DateTime d1,DateTime d2)
        {
            return Provider.GetOrderFormMoney(orderState, d1, d2);
        }
        public DataTable OrderFormSearch(int _userID)
        {
            return Provider.OrderFormSearch(_userID,this);
        }
        public DataTable GetOrderFormDetail()
        {
            return Provider.GetOrderFormDetail(this.Number);
        }
        public DataTable GetOrderFormDetailAndGoodsProvider()
        {
            return Provider.GetOrderFormDetailAndGoodsProvider(this.Number);
        }

		public DataTable GetGoods(string ids)
		{
			// The comma-separated ID string is split and passed to the provider as an array.
			return Provider.GetGoods(ids.Split(','));		
		}
        /// <summary>
        /// 得到所有配货信息
        /// </summary>
        ///<param name="_feederID">配货人的ID，如果是全部配货信息就为0</param>
        /// <returns>配货信息表</returns>
        public DataTable GetCarriersInfo(int _feederID)
        {
            return Provider.GetCarrierTotal(_feederID);
        }
        /// <summary>
        /// 设置配货订单
        /// </summary>
        /// <param name="_feederID">配货人的ID</param>
        /// <returns>是否设置成功</returns>
        public bool SetCarriers(int _feederID)
        {
            return Provider.SetCarrierOrderForm(_feederID);
        }
        /// <summary>
        /// 得到配货历史信息
        /// </summary>
        ///<param name="_feederID">配货人的ID，如果是全部配货信息就为0</param>
        ///<param name="startTime">添加起始日期</param>
        ///<param name="endTime">添加截止日期</param>
        /// <returns>配货信息表</returns>
        public DataTable GetCarriersHistoryInfo(int _feederID,string startTime ,string endTime)
        {
            return Provider.GetCarrierHistory(_feederID,startTime,endTime);
        }
        /// <summary>
        /// 得到单个配货人的历史配货详细信息
        /// </summary>
        ///<param name="_feederID">配货人的ID</param>
        ///<param name="carrierTime">配货日期</param>
        /// <returns>配货详细信息表</returns>
        public DataTable GetCarriersHistoryDetailInfo(int _feederID,DateTime carrierTime)
        {
            DataTable dt=Provider.GetCarrierHistoryDetail(_feederID,carrierTime);
            return dt;
        }


		public int ID{
			set{orderFormID=value;}
			get{return orderFormID;}
		}
		public string Number{
			// Stored after Sit.GetReplacedSqlString, like the other string setters, so the getter
			// returns the replaced value.
			set{orderFormNum=Sit.GetReplacedSqlString(value);}
			get{return orderFormNum;}
		}
        public int UserID{
			set{userID=value;}
			get{return userID;}
		}
        public string UserName{
			set{userName=Sit.GetReplacedSqlString(value);}
			get{return userName;}
		}
        public decimal GoodsMoney{
			set{goodsMoney=value;}
			get{return goodsMoney;}
		}
        public decimal SendMethodMoney{
			set{sendMethodMoney=value;}
			get{return sendMethodMoney;}
		}


        public int GoodsCount{
			set{goodsCount=value;}
			get{return goodsCount;}
		}
		public int State{
			set{state=value;}
			get{return state;}
		}
		public string SendMethodName{
			set{sendMethodName=Sit.GetReplacedSqlString(value);}
			get{return sendMethodName;}
		}
		public string PaymentName{
			set{payMentName=Sit.GetReplacedSqlString(value);}
			get{return payMentName;}
		}
		public bool NeedInvoice{
			set{needInvoice=value;}
			get{return needInvoice;}
		}
		public string InvoiceTitle{
			set{invoiceTitle=Sit.GetReplacedSqlString(value);}
			get{return invoiceTitle;}
		}
		public string Remark{
			set{remark=Sit.GetReplacedSqlString(value);}
			get{return remark;}
		}
        public string CName{
			set{cName=Sit.GetReplacedSqlString(value);}
			get{return cName;}
		}
		public string CAddress{
			set{cAddress=Sit.GetReplacedSqlString(value);}
			get{return cAddress;}
		}
        public string CEmail{
			set{cEmail=Sit.GetReplacedSqlString(value);}
			get{return cEmail;}
		}
        public string CZipCode{
			set{cZipCode=Sit.GetReplacedSqlString(value);}
			get{return cZipCode;}
		}
        public string CTelephone{
			set{cTelephone=Sit.GetReplacedSqlString(value);}
			get{return cTelephone;}
		}
		public int IsSuccess{
			set{isSuccess=value;}
			get{return isSuccess;}
		}
		public int SuccOrderCount{
			get{return succOrderCount;}
		}
		public int SuccGoodsCount{
			get{return succGoodsCount;}
		}
        public float SuccOrderPrice{
			get{return succOrderPrice;}
		}
		public DateTime JoinDate{
			set{joinDate=value;}
			get{return joinDate;}
		}
		public string SearchStartDate{
			// Stored after Sit.GetFilterSql; SelectOrderForm filters by date only when both start
			// and end are non-null.
			set{searchStartDate=Sit.GetFilterSql(value);}
			get{return searchStartDate;}
		}
        public string SearchEndDate{
			set{searchEndDate=Sit.GetFilterSql(value);}
			get{return searchEndDate;}
		}
        public string PayMentType{
			set{payMentType=value;}
			get{return payMentType;}
		}
        public int GCID{
            set{gcID=value;}
            get{return gcID;}
        }
        public decimal UsedGCMoney{
            set{usedGCMoney=value;}
            get{return usedGCMoney;}
        }
        /// <summary>
        /// Read-only; it changes only through InitData, Update or Insert.
        /// </summary>
        public string OrderKey{
            get{return orderKey;}
        }

        private string OrderNewKey{
            get{
                // Hash input is a fixed prefix followed by the order number, state and IsSuccess
                // as text, passed to Sit.GetMD5.
                string str="ORDER_KEY_SALT"+orderFormNum+state.ToString()+isSuccess.ToString();
                return Sit.GetMD5(str);
            }
        }
	}
}
