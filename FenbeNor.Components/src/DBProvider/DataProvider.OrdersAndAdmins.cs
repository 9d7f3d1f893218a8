/*
 * Reads and writes advertisements, orders with their detail lines, order statistics, admin
 * accounts and file records in an OLE DB database, using Access/Jet SQL syntax such as #...# date
 * literals, "Delete * from" and TOP n. Most methods build a statement into the shared sql field
 * and keep their results in the shared dataTable, dataRow and dataRows fields, so each call
 * overwrites what the previous call left there. An order is stored as one Cyvoria_OrderForm header
 * row plus Cyvoria_OrderFormDetail rows that carry the same OrderFormNum. Detail reads and order
 * deletion find those rows through that key. Admin lookups load the whole admin table and filter
 * it in memory. Statistics queries catch their own exceptions and return null.
 */
using System;
using System.Data;
using System.Data.OleDb;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.DBProvider
{
    /// <summary>
    /// 数据实现类
    /// </summary>
    public partial class DataProvider: IDataProvider
    {	
        /// <summary>
        /// 更新广告
        /// </summary>
        public bool AdvertisementUpdate(Advertisement ad)
        {
            // Every column except ADID is overwritten, so the Advertisement passed in must carry
            // complete values, not only the fields being changed.
            sql = "update CYVORIA_Advertisement set ADName = @ADName " +
            ",ImgUrl = @ImgUrl " +
            ",LinkUrl = @LinkUrl " +
            ",ADTitle = @ADTitle " +
            ",ShowType = @ShowType " +
            ",ADType = @ADType " +
            ",ADMode = @ADMode " +
            ",aDContent = @aDContent " +
            ",Config = @Config " +
            ",StartTime = @StartTime " +
            ",EndTime  = @EndTime " +
            ", keyFlag = @KeyFlag Where ADID = @ADID";
            // OLE DB binds parameters by position, not by name, so this array must list them in
            // the same order as the placeholders in the statement, with @ADID last to match the
            // WHERE clause. StartTime and EndTime are sent as strings formatted by
            // DateTime.ToString.
            OleDbParameter[] parameters = {
                 new OleDbParameter("@ADName", ad.Name)
                ,new OleDbParameter("@ImgUrl", ad.ImgUrl)
                ,new OleDbParameter("@LinkUrl", ad.LinkUrl)
                ,new OleDbParameter("@ADTitle", ad.Title)
                ,new OleDbParameter("@ShowType", ad.IsShow)
                ,new OleDbParameter("@ADType", ad.ADType)
                ,new OleDbParameter("@ADMode", ad.ADMode)
                ,new OleDbParameter("@aDContent", ad.Content)
                ,new OleDbParameter("@Config", ad.Config)
                ,new OleDbParameter("@StartTime", ad.StartTime.ToString())
                ,new OleDbParameter("@EndTime", ad.EndTime.ToString())
                ,new OleDbParameter("@KeyFlag", ad.KeyFlag)
                ,new OleDbParameter("@ADID", ad.ID)
            };
            Db.ExecuteNonQuery(sql, CommandType.Text,parameters);
            // The method returns true no matter what; a failed update shows up only as an
            // exception from the ExecuteNonQuery call.
            return true;
        }
        /// <summary>
        /// 删除广告
        /// </summary>
        /// <param name="id">广告ID</param>
        public bool AdvertisementDelete(int id)
        {
            // The id is an int, so the concatenated text can contain only digits and an optional
            // minus sign.
            sql = " Delete * from CYVORIA_Advertisement where ADID = " + id.ToString();
            Db.ExecuteNonQuery(sql);
            return true;
        }
        /// <summary>
        /// 获取订单列表
        /// </summary>
        /// <returns>dataTable</returns>
        public DataTable GetOrderForm()
        {
            // Rows come back newest first, ordered by descending OrderFormID.
            sql = "Select * From Cyvoria_OrderForm Order BY OrderFormID DESC";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }
        /// <summary>
        /// 订单搜索
        /// </summary>
        public DataTable OrderFormSearch(OrderForm of)
        {
            // The "1=1" seed lets every optional filter below begin with " and" whether or not an
            // earlier filter was added.
            string where = "1=1 ";
            // A State of 0 means no state filter.
            if (of.State != 0) where += " and State = " + of.State.ToString();
            // The test only skips the empty string, so a null Number still adds a filter that
            // compares OrderFormNum with ''. Doubling single quotes keeps the value inside the
            // string literal.
            if (of.Number != "") where += " and OrderFormNum = '" + (of.Number ?? "").Replace("'", "''") + "'";
            // Only the start date is tested against null before both bounds are trimmed and
            // parsed. The parsed DateTime values are written back as text in the current culture's
            // format, between Jet # delimiters, and both bounds are inclusive.
            if (of.SearchStartDate != null) where += " and (JoinDate >= #" + Convert.ToDateTime(of.SearchStartDate.Trim()) + "# and JoinDate<=#" + Convert.ToDateTime(of.SearchEndDate.Trim()) + "#)";
            sql = "Select * From Cyvoria_OrderForm Where " + where + " Order BY OrderFormID DESC";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }
        /// <summary>
        /// 插入订单内容
        /// </summary>
        /// <param name="of">订单类</param>
        public bool OrderFormInsert(OrderForm of, string[] goodsids)
        {
            // The local sql hides the shared field of the same name, so this statement and the
            // detail statement assigned inside the loop below stay local to this method.
            string sql = "Insert Into Cyvoria_OrderForm([OrderFormNum], [UserID], [UserName], [GoodsMoney], [SendMethodMoney], [GoodsCount], [State], [SendMethodName], [PayMentName], [NeedInvoice], [InvoiceTitle], [Remark], [CName], [CAddress], [CEmail], [CZipCode], [CTelephone], [IsSuccess], [JoinDate], [PayMentType], [GCID], [UsedGCMoney], [OrderKey]) values(@OrderFormNum, @UserID, @UserName, @GoodsMoney, @SendMethodMoney, @GoodsCount, @State, @SendMethodName, @PayMentName, @NeedInvoice, @InvoiceTitle, @Remark, @CName, @CAddress, @CEmail, @CZipCode, @CTelephone, @IsSuccess, @JoinDate, @PayMentType, @GCID, @UsedGCMoney, @OrderKey)";
            OleDbParameter[] parameters = {
	          		new OleDbParameter("@OrderFormNum", of.Number)
					,new OleDbParameter("@UserID", of.UserID)
					,new OleDbParameter("@UserName", of.UserName)
					,new OleDbParameter("@GoodsMoney", of.GoodsMoney)
					,new OleDbParameter("@SendMethodMoney", of.SendMethodMoney)
					,new OleDbParameter("@GoodsCount", of.GoodsCount)
					,new OleDbParameter("@State", of.State)
					,new OleDbParameter("@SendMethodName", of.SendMethodName)
					,new OleDbParameter("@PayMentName", of.PaymentName)
					,new OleDbParameter("@NeedInvoice", of.NeedInvoice)
					,new OleDbParameter("@InvoiceTitle", of.InvoiceTitle)
					,new OleDbParameter("@Remark", of.Remark)
					,new OleDbParameter("@CName", of.CName)
					,new OleDbParameter("@CAddress", of.CAddress)
					,new OleDbParameter("@CEmail", of.CEmail)
					,new OleDbParameter("@CZipCode", of.CZipCode)
					,new OleDbParameter("@CTelephone", of.CTelephone)
					,new OleDbParameter("@IsSuccess", of.IsSuccess)
					,new OleDbParameter("@JoinDate", of.JoinDate.ToString())
		            , new OleDbParameter("@PayMentType", of.PayMentType)
		            , new OleDbParameter("@GCID", of.GCID)
		            , new OleDbParameter("@UsedGCMoney", of.UsedGCMoney)
		            , new OleDbParameter("@OrderKey", of.OrderKey)
		};
            // The header row is written first. Each detail row inserted below repeats of.Number,
            // and that shared key is how the detail and delete methods find them later.
            Db.ExecuteNonQuery(sql, CommandType.Text,parameters);
            // The shared dataTable field is replaced with the rows for the goods IDs passed in.
            // Quantity, discount and promotion price for each row are then looked up through
            // Cookie, keyed by the goods ID.
            dataTable = Goods.GetShopCartGoods(goodsids);
            int goodsCount;
            string goodsName;
            string goodsId;
            string cookeieKey = "ShopCart";
            string cookeieKey_Promotion = "promotionGoods";
            string cookeieKeyDiscount = "goodsDiscount";
            int goodsDiscount;
            string _memberPrice = null;
            // Produces one detail insert per goods row. An empty goods table leaves the header
            // without any detail rows.
            foreach (DataRow dr in dataTable.Rows)
            {
                goodsId = dr["GoodsID"].ToString();
                goodsName = dr["GoodsName"].ToString();
                // When a cookie keyed by the goods ID exists, the quantity is first looked up
                // under the variant parsed from the name, and the ShopCart entry is used only if
                // that lookup returns null.
                if (Cookie.GetCookieKey(goodsId) != null)
                {
                    // Takes the text between the last "(" and the last ")" of the name. For "Shirt
                    // (Red)", "(" is at index 6 and ")" at 10, so Substring(7, 10 - 6 - 1 = 3)
                    // gives "Red". A name with neither bracket yields Substring(0, -1), which
                    // throws.
                    string goodsVariant = goodsName.Substring(goodsName.LastIndexOf("(")+1 , goodsName.LastIndexOf(")") - goodsName.LastIndexOf("(") - 1);                    
                    if (Cookie.GetCookie(goodsId, goodsVariant) != null) goodsCount = Convert.ToInt32(Cookie.GetCookie(goodsId, goodsVariant));
                    else goodsCount = Convert.ToInt32(Cookie.GetCookie(cookeieKey, goodsId));
                }
                else
                {
                    goodsCount = Convert.ToInt32(Cookie.GetCookie(cookeieKey, goodsId));
                }
                // With no discount entry for the goods, the discount defaults to 100.
                if (Cookie.GetCookie(cookeieKeyDiscount, goodsId) != null)
                {
                    goodsDiscount = Convert.ToInt32(Cookie.GetCookie(cookeieKeyDiscount, goodsId));
                }
                else
                {
                     goodsDiscount=100;
                }
                // The member price comes from the goods row unless a promotion entry exists. In
                // that case the entry's value replaces it and a bracketed suffix is appended to
                // the name. This runs after the variant has been parsed, so the suffix's own
                // brackets do not affect that parse.
                _memberPrice = dr["MemberPrice"].ToString();
                if (Cookie.GetCookie(cookeieKey_Promotion, goodsId) != null)
                {
                    _memberPrice = Cookie.GetCookie(cookeieKey_Promotion, goodsId).ToString();
                    goodsName +=" (赠品)";
                }
                    // Each detail row stores the current time both as JoinDate and as RequestTime,
                    // with IsRequest set to false. Price and goods fields are copied from the row
                    // as strings.
                    sql = "Insert Into Cyvoria_orderFormDetail([OrderFormNum], [GoodsID], [GoodsName], [GoodsNumber], [GoodsUnit], [MarketPrice], [MemberPrice], [GoodsCount], [JoinDate], [BasePrice], [FeederID], [IsRequest], [RequestTime], [Discount]) values(@OrderFormNum, @GoodsID, @GoodsName, @GoodsNumber, @GoodsUnit, @MarketPrice, @MemberPrice, @GoodsCount, @JoinDate, @BasePrice, @FeederID, @IsRequest, @RequestTime, @Discount)";
                    parameters = new OleDbParameter[]{
					new OleDbParameter("@OrderFormNum", of.Number)
					,new OleDbParameter("@GoodsID", goodsId)
					,new OleDbParameter("@GoodsName", goodsName)
					,new OleDbParameter("@GoodsNumber", dr["GoodsNumber"].ToString())
					,new OleDbParameter("@GoodsUnit", dr["GoodsUnit"].ToString())
					,new OleDbParameter("@MarketPrice", dr["MarketPrice"].ToString())
					,new OleDbParameter("@MemberPrice", _memberPrice)
					,new OleDbParameter("@GoodsCount", goodsCount)
					,new OleDbParameter("@JoinDate", DateTime.Now.ToString())
					,new OleDbParameter("@BasePrice", dr["BasePrice"].ToString())
					,new OleDbParameter("@FeederID", dr["FeederID"].ToString())
					,new OleDbParameter("@IsRequest", (object)false)
					,new OleDbParameter("@RequestTime", DateTime.Now.ToString())				
                    ,new OleDbParameter("@Discount", goodsDiscount)
		};
                    // The parameters variable is reassigned for every row. Here too the array
                    // order has to follow the column order of the insert, because OLE DB binds by
                    // position.
                    Db.ExecuteNonQuery(sql, CommandType.Text,parameters);
            }
            // Returns true after all inserts have run. An exception from any insert propagates out
            // of the method instead.
            return true;
        }
        /// <summary>
        /// 按订单状态获取按年按月查询的订单统计
        /// </summary>
        public DataTable GetOrderStat(int _state, int year, int month)
        {
            // A _state of 0 means orders of every state are counted. Any other value adds a State
            // filter. Inside each branch, year and month choose the grouping level.
            if (_state == 0)
            {
                // With both year and month at 0, one row is produced per calendar year. A non-zero
                // year with month 0 gives one row per month of that year, and Year is echoed back
                // as a constant column.
                if (month == 0)
                {
                    if (year == 0)
                        sql = "SELECT (Year(JoinDate)) as [Year],Count(*) as [Count] ,Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm GROUP BY (Year(JoinDate)) Order By (Year(JoinDate)) ";
                    else
                        sql = "SELECT " + year.ToString() + " as [Year],(Month(JoinDate)) as [Month],Count(*) as [Count] ,Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm Where year(JoinDate) = " + year.ToString() + " GROUP BY (Month(JoinDate)) Order By (Month(JoinDate))";
                }
                else
                {
                    // A non-zero month always groups by day within year(JoinDate) = year, whatever
                    // year is. For example, state 3, year Y, month 5 yields one row per day of
                    // month 5 of Y, holding the order count and the two money sums.
                    sql = "SELECT " + year.ToString() + " as [Year]," + month.ToString() + " as [Month],(Day(JoinDate)) as [Day],Count(*) as [Count] ,Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm WHERE year(JoinDate) = " + year.ToString() + " and Month(JoinDate) = " + month.ToString() + " GROUP BY (Day(JoinDate)) Order By (Day(JoinDate))";
                }
            }
            else
            {
                if (month == 0)
                {
                    if (year == 0)
                        sql = "SELECT (Year(JoinDate)) as [Year],Count(*) as [Count],Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm WHERE (((Cyvoria_OrderForm.State)=" + _state.ToString() + ")) GROUP BY (Year(JoinDate)) Order By (Year(JoinDate)) ";
                    else
                        sql = "SELECT " + year.ToString() + " as [Year],(Month(JoinDate)) as [Month],Count(*) as [Count] ,Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm WHERE (((Cyvoria_OrderForm.State)=" + _state.ToString() + " and year(JoinDate) = " + year.ToString() + ")) GROUP BY (Month(JoinDate)) Order By (Month(JoinDate))";
                }
                else
                {
                    sql = "SELECT " + year.ToString() + " as [Year]," + month.ToString() + " as [Month],(Day(JoinDate)) as [Day],Count(*) as [Count], Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm WHERE State = " + _state.ToString() + " and year(JoinDate) = " + year.ToString() + " and Month(JoinDate) = " + month.ToString() + " GROUP BY (Day(JoinDate)) Order By (Day(JoinDate))";
                }
            }
            // The query is wrapped so that any failure runs Sit.Write(1) and the method returns
            // null. Callers must therefore check for null as well as for an empty table.
            DataTable table = null;
            try
            {
                table = Db.ExecuteDataTable(sql);
            }
            catch { Sit.Write(1); }
            return table;
        }
        /// <summary>
        /// 统计商品销售量
        /// </summary>
        /// <param name="_countList">统计数目列表</param>
        /// <param name="_year">统计年份</param>
        /// <param name="_month">统计月份</param>
        /// <param name="_day">统计日</param>
        public DataTable GetOrderGoodsStat(int _countList, int _year, int _month, int _day)
        {
            // Only orders with state 3 are joined to their detail lines. A year of 0 means all
            // time, and month and day are then ignored. Likewise, a month of 0 ignores day.
            if (_year != 0)
            {
                if (_month == 0)
                {
                    // Grouping also includes b.MarketPrice, so the same goods at two market prices
                    // produce two rows. orderGoodsCount counts detail rows, not their GoodsCount
                    // quantities, and orderGoodsMoney adds one MarketPrice per detail row.
                    sql = "SELECT TOP " + _countList.ToString() + " GoodsID, GoodsName, count(*) as [orderGoodsCount], sum(MarketPrice) as [orderGoodsMoney] FROM Cyvoria_OrderForm AS a INNER JOIN CYVORIA_OrderFormDetail AS b ON a.OrderFormNum=b.OrderFormNum WHERE a.state=3  and year(a.JoinDate)=" + _year.ToString() + " GROUP BY b.GoodsID, b.GoodsName, b.MarketPrice Order by count(*) Desc";
                }
                else if (_day == 0)
                {
                    sql = "SELECT TOP " + _countList.ToString() + " GoodsID, GoodsName, count(*) as [orderGoodsCount], sum(MarketPrice) as [orderGoodsMoney] FROM Cyvoria_OrderForm AS a INNER JOIN CYVORIA_OrderFormDetail AS b ON a.OrderFormNum=b.OrderFormNum WHERE a.state=3  and year(a.JoinDate)=" + _year.ToString() + " and month(a.JoinDate)=" + _month.ToString() + " GROUP BY b.GoodsID, b.GoodsName, b.MarketPrice Order by count(*) Desc";
                }
                else
                {
                    sql = "SELECT TOP " + _countList.ToString() + " GoodsID, GoodsName, count(*) as [orderGoodsCount], sum(MarketPrice) as [orderGoodsMoney] FROM Cyvoria_OrderForm AS a INNER JOIN CYVORIA_OrderFormDetail AS b ON a.OrderFormNum=b.OrderFormNum WHERE a.state=3  and year(a.JoinDate)=" + _year.ToString() + " and month(a.JoinDate)=" + _month.ToString() + " and day(a.JoinDate)=" + _day.ToString() + " GROUP BY b.GoodsID, b.GoodsName, b.MarketPrice Order by count(*) Desc";
                }
            }
            else
            {
                // TOP takes _countList straight from the caller, and the rows are ordered by that
                // detail-row count, highest first.
                sql = "SELECT TOP " + _countList.ToString() + " GoodsID, GoodsName, count(*) as [orderGoodsCount], sum(MarketPrice) as [orderGoodsMoney]  FROM Cyvoria_OrderForm AS a INNER JOIN CYVORIA_OrderFormDetail AS b ON a.OrderFormNum=b.OrderFormNum WHERE a.state=3  GROUP BY b.GoodsID, b.GoodsName, b.MarketPrice Order by count(*) Desc";
            }
            // As in GetOrderStat, any exception runs Sit.Write(1) and leaves null as the result.
            DataTable table = null;
            try
            {
                table = Db.ExecuteDataTable(sql);
            }
            catch { Sit.Write(1); }
            return table;
        }
        /// <summary>
        /// 获取交易成功订单的商品金额与配送费总和
        /// </summary>
        public DataRow GetOrderSum(int year, int month)
        {
            // Only state-3 orders are summed. With year and month both 0 the sum covers all time,
            // a non-zero year alone covers that year, and a non-zero month adds a month filter to
            // the year filter.
            if (month == 0)
            {
                if (year == 0)
                {
                    // When no order matches, SQL SUM yields NULL, so the returned row holds DBNull
                    // in both columns instead of zero.
                    sql = "SELECT Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm WHERE (((Cyvoria_OrderForm.State)=3))";
                }
                else
                {
                    sql = "SELECT Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm WHERE (((Cyvoria_OrderForm.State)=3 and year(JoinDate) = " + year.ToString() + "))";
                }
            }
            else
            {
                // Because the month filter is combined with year(JoinDate) = year, a caller that
                // passes a month has to pass a year too.
                sql = "SELECT Sum(SendMethodMoney) as [SendMethodMoney],Sum(GoodsMoney) as[GoodsMoney] FROM Cyvoria_OrderForm WHERE State = 3 and year(JoinDate) = " + year.ToString() + " and Month(JoinDate) = " + month.ToString();
            }
            DataRow row = null;
            try
            {
                row = Db.ExecuteDataRow(sql);
            }
            catch { Sit.Write(1); }
            return row;
        }
        /// <summary>
        /// 修改订单
        /// </summary>
        /// <param name="of">订单类</param>
        public bool OrderFormUpdate(OrderForm of)
        {
            // Only State, IsSuccess and orderkey are changed, and the row is found by OrderFormID.
            // The order's other columns and its detail rows stay untouched.
            sql="Update Cyvoria_OrderForm Set State = "+of.State+",IsSuccess = "+ of.IsSuccess+ ",orderkey='"+(of.OrderKey ?? "").Replace("'", "''")+"' Where OrderFormID="+of.ID;
            Db.ExecuteNonQuery(sql);
            return true;
        }
        /// <summary>
        /// 删除订单
        /// </summary>
        /// <param name="of">订单类</param>
        public bool OrderFormDelete(OrderForm of)
        {
            // The header is deleted by ID and the details by Number. Both must be set on the
            // OrderForm passed in, and nothing here checks that they belong to the same order.
            sql = "Delete * From Cyvoria_OrderForm where OrderFormID = " + of.ID;
            Db.ExecuteNonQuery(sql);
            // Detail rows are linked to the header only through OrderFormNum, so this second
            // delete is what removes them.
            sql = "Delete * From CYVORIA_OrderFormDetail Where OrderFormNum = '" + (of.Number ?? "").Replace("'", "''") + "'";
            Db.ExecuteNonQuery(sql);
            return true;
        }
        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="orderID">订单ID</param>
        /// <returns>订单dataRow</returns>
        public DataRow GetOrderForm(int orderID)
        {
            // Both overloads keep their result in the shared dataRow field as well as returning
            // it.
            sql = "Select * From Cyvoria_OrderForm Where OrderFormID = " + orderID.ToString();
            dataRow = Db.ExecuteDataRow(sql);
            return dataRow;
        }
        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="orderNumber">订单号</param>
        public DataRow GetOrderForm(string orderNumber)
        {
            // A null order number is treated as an empty string, and single quotes are doubled so
            // the value stays inside the literal.
            sql = "Select * From Cyvoria_OrderForm Where OrderFormNum = '" + (orderNumber ?? "").Replace("'", "''") + "'";
            dataRow = Db.ExecuteDataRow(sql);
            return dataRow;
        }
        /// <summary>
        /// 获取订单总额 state=3为交易成功
        /// </summary>
        public decimal GetOrderFormMoney(int state, DateTime d1, DateTime d2)
        {
			decimal ret= new decimal(0);
			// BETWEEN includes both ends. d1 and d2 are written as text in the current culture's
			// DateTime format inside Jet # delimiters. A row whose GoodsMoney or SendMethodMoney
			// is NULL adds NULL and so drops out of the SUM.
			sql = "Select Sum(GoodsMoney+SendMethodMoney) FROM CYVORIA_OrderForm Where state="+state+" and joindate between #"+ d1 +"# and #"+ d2 +"#";
            dataRow = Db.ExecuteDataRow(sql);
            // When nothing matches, SUM returns DBNull, whose ToString() is "", so ret stays 0
            // rather than Convert.ToDecimal being called on DBNull.
            if (dataRow[0].ToString() != "") ret=Convert.ToDecimal(dataRow[0]);			
			return ret;
        }
        /// <summary>
        /// 获取订单详细信息
        /// </summary>
        public DataTable GetOrderFormDetail(string OrderFormNum)
        {
            sql = "Select * FROM Cyvoria_OrderFormDetail Where OrderFormNum = '" + (OrderFormNum ?? "").Replace("'", "''") + "'";
            return Db.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 获取订单详细信息和供应商相关信息
        /// </summary>
        public DataTable GetOrderFormDetailAndGoodsProvider(string OrderFormNum)
        {
            // The left join keeps detail rows whose FeederID has no matching
            // CYVORIA_GoodsProvider.ID; their provider columns come back null.
            sql = "Select * FROM Cyvoria_OrderFormDetail as OD Left Join CYVORIA_GoodsProvider as GP On GP.ID = OD.FeederID Where OrderFormNum = '" + (OrderFormNum ?? "").Replace("'", "''") + "'";
            return Db.ExecuteDataTable(sql);
        }
        /// <summary>
        /// 会员中心订单搜索
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="orderForm">订单信息</param>
        /// <returns>订单集合</returns>
        public DataTable OrderFormSearch(int userID, OrderForm orderForm)
        {
            // Every result is limited to the given user. This search has no ORDER BY, so the row
            // order is not fixed.
            string where = " UserID = " + userID;
            if (orderForm.State != 0) where += " and State = " + orderForm.State;
            if (orderForm.Number != "") where += " and OrderFormNum = '" + (orderForm.Number ?? "").Replace("'", "''") + "'";
            // The date range is added only when both bounds are non-null and both pass Sit.IsDate.
            // Otherwise the search runs with no date filter at all.
            if (orderForm.SearchStartDate != null && orderForm.SearchEndDate != null && Sit.IsDate(orderForm.SearchStartDate) && Sit.IsDate(orderForm.SearchEndDate))
            {
                where += " and (JoinDate >= #" + Convert.ToDateTime(orderForm.SearchStartDate.Trim()) + "# and JoinDate <= #" + Convert.ToDateTime(orderForm.SearchEndDate.Trim()) + "#)";
            }
            // The State and Number filters behave as in the other OrderFormSearch: a State of 0
            // and an empty Number add nothing.
            sql = "Select * FROM Cyvoria_OrderForm Where " + where;
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }
        /// <summary>
        /// 获取订单总数，交易总金额信息
        /// </summary>
        public DataRow GetOrderCount()
        {
            // Returns one aggregate row over state-3 orders. Over no rows the count is 0, and the
            // two sums are DBNull.
            sql = "select count(*) as CountSucc,sum(GoodsCount) as CountGoods,sum(GoodsMoney) as CountPrice from Cyvoria_orderForm where state = 3";
            return Db.ExecuteDataRow(sql);
        }
        /// <summary>
        /// 获取后台管理员列表
        /// </summary>
        public DataTable GetAllAdmins()
        {
            sql = "select * from CYVORIA_Admin";
            dataTable = Db.ExecuteDataTable(sql);
            return dataTable;
        }
        /// <summary>
        /// 根据ID获取管理员
        /// </summary>
        /// <param name="id">管理员ID</param>
        public DataRow GetAdmin(int id)
        {
            // Every admin lookup below loads the whole CYVORIA_Admin table and filters it in
            // memory with DataTable.Select.
            dataTable = GetAllAdmins();
            if (dataTable != null)
            {
                // Only the first matching row is returned. With no match, or with a null table,
                // the result is null, and it is also stored in the shared dataRow field.
                dataRows = dataTable.Select("ID=" + id);
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
                else
                {
                    dataRow = null;
                }
            }
            else
            {
                dataRow = null;
            }
            return dataRow;
        }
        /// <summary>
        /// 根据名字获取管理员
        /// </summary>
        /// <param name="name">管理员名字</param>
        public DataRow GetAdmin(string name)
        {
            dataTable = GetAllAdmins();
            if (dataTable != null)
            {
                // DataTable.Select compares strings case-insensitively by default, so names that
                // differ only in letter case match the same row. Doubling single quotes is how a
                // DataTable filter expression escapes them.
                dataRows = dataTable.Select("UserName='" + (name ?? "").Replace("'", "''") + "'");
                if (dataRows.Length > 0)
                {
                    dataRow = dataRows[0];
                }
                else
                {
                    dataRow = null;
                }
            }
            else
            {
                dataRow = null;
            }
            return dataRow;
        }
        /// <summary>
        /// 插入新管理员
        /// </summary>
        /// <param name="ad">管理员类</param>
        public bool AdminInsert(Admin ad)
        {
            string sql = "Insert Into CYVORIA_Admin([UserName], [UserPassword], [LastLoginIP], [LastLoginTime], [LastLogoutTime], [LoginTimes], [Authority], [State], [IsSystemAdmin]) values(@UserName, @UserPassword, @LastLoginIP, @LastLoginTime, @LastLogoutTime, @LoginTimes, @Authority, @State, @IsSystemAdmin)";
            // LastLogoutTime is always set to the current time instead of being taken from ad. The
            // State column receives ad.Enabled. The array follows the column order of the insert.
            OleDbParameter[] parameters = {
		new OleDbParameter("@UserName", ad.Name)
		,new OleDbParameter("@UserPassword", ad.Password)
		,new OleDbParameter("@LastLoginIP", ad.LastLoginIP)
		,new OleDbParameter("@LastLoginTime", ad.LastLoginTime.ToString())
		,new OleDbParameter("@LastLogoutTime", DateTime.Now.ToString())
		,new OleDbParameter("@LoginTimes", ad.LoginTimes)
		,new OleDbParameter("@Authority", ad.AuthorityStr)
		,new OleDbParameter("@State", ad.Enabled)
                ,new OleDbParameter("@IsSystemAdmin", ad.IsSystemAdmin)
		};
            Db.ExecuteNonQuery(sql, CommandType.Text,parameters);
            return true;
        }
        /// <summary>
        /// 更新管理员
        /// </summary>
        /// <param name="ad">管理员类</param>
        public bool AdminUpdate(Admin ad)
        {
            string sql = "Update CYVORIA_Admin Set [UserName] = @UserName, [UserPassword] = @UserPassword, [LastLoginIP] = @LastLoginIP, [LastLoginTime] = @LastLoginTime, [LastLogoutTime] = @LastLogoutTime, [LoginTimes] = @LoginTimes, [Authority] = @Authority, [State] = @State, [IsSystemAdmin] = @IsSystemAdmin  Where [ID] = @ID ";
            // Every column is overwritten from ad, so a partially filled Admin would blank out the
            // columns it lacks. @ID comes last because it is the last placeholder, in the WHERE
            // clause.
            OleDbParameter[] parameters = {
		new OleDbParameter("@UserName", ad.Name)
		,new OleDbParameter("@UserPassword", ad.Password)
		,new OleDbParameter("@LastLoginIP", ad.LastLoginIP)
		,new OleDbParameter("@LastLoginTime", ad.LastLoginTime.ToString())
		,new OleDbParameter("@LastLogoutTime", DateTime.Now.ToString())
		,new OleDbParameter("@LoginTimes", ad.LoginTimes)
		,new OleDbParameter("@Authority", ad.AuthorityStr)
		,new OleDbParameter("@State", ad.Enabled)
		,new OleDbParameter("@IsSystemAdmin", ad.IsSystemAdmin)
		,new OleDbParameter("@ID", ad.ID)
		};
            Db.ExecuteNonQuery(sql, CommandType.Text,parameters);
            return true;
        }
        /// <summary>
        /// 删除管理员
        /// </summary>
        /// <param name="id">管理员ID</param>
        public bool AdminDelete(int id)
        {
            sql = "delete from CYVORIA_Admin where ID=" + id;
            Db.ExecuteNonQuery(sql);
            return true;
        }
        /// <summary>
        /// 判断管理员名存否
        /// </summary>
        /// <param name="name">管理员名称</param>
        /// <returns>若存在返回true</returns>
        public bool CheckAdminName(string name)
        {
            // Returns true when at least one row has the name. The match is case-insensitive in
            // the same way as GetAdmin(string).
            bool flag = false;
            dataTable = GetAllAdmins();
            if (dataTable != null)
            {
                dataRows = dataTable.Select("UserName='" + (name ?? "").Replace("'", "''") + "'");
                int i = dataRows.Length;
                if (i > 0) flag = true;
            }
            return flag;
        }
        /// <summary>
        /// 获取文件信息
        /// </summary>
        /// <param name="fileID">文件ID</param>
        public DataRow GetFileForRow(int fileID)
        {
            sql = "Select * From CYVORIA_Files Where FID = " + fileID;
            return Db.ExecuteDataRow(sql);
        }
        /// <summary>
        /// 获取文件信息
        /// </summary>
        /// <param name="filePath">文件路径</param>
        public DataRow GetFileForRow(string filePath)
        {
            // Passing null as the name means only FPath is filtered.
            return GetFileForRow(filePath, null);
        }
        /// <summary>
        /// 获取文件信息
        /// </summary>
        /// <param name="filePath">文件路径，</param>
        /// <param name="fileName">文件名称</param>
        public DataRow GetFileForRow(string filePath, string fileName)
        {
            // Each non-null argument adds one filter after the "1 = 1" seed. With both arguments
            // null, every file row matches.
            sql = "Select * From CYVORIA_Files Where 1 = 1 ";
            if (filePath != null) sql += " and FPath = '" + Sit.GetFilterSql(filePath) + "'";
            // Both values go through Sit.GetFilterSql before they are placed between quotes.
            if (fileName != null) sql += " and FName = '" + Sit.GetFilterSql(fileName) + "'";
            return Db.ExecuteDataRow(sql);
        }
        /// <summary>
        /// 添加一张文件纪录
        /// </summary>
        /// <param name="sf">新增文件的信息</param>
        /// <param name="isCheck">是否验证文文件的唯一性，true为验证</param>
        /// <returns>若操作成功便返回true</returns>
        public bool AddFile(SFile sf, bool isCheck)
        {
            bool ret = false;
            // When isCheck is true, a record that ExistFile reports as already present blocks the
            // insert and the method returns false. When isCheck is false, the insert always runs.
            bool flag = isCheck ? !ExistFile(sf) : true;
            if (flag)
            {
                string sql = "Insert Into CYVORIA_Files([FSize], [FPath], [FName], [SMName], [SMSize], [FType], [FJoinDate], [BaseFileName], [Backup], [Width], [Height]) values(@FSize, @FPath, @FName, @SMName, @SMSize, @FType, @FJoinDate, @BaseFileName, @Backup, @Width, @Height)";
                OleDbParameter[] parameters = {
		new OleDbParameter("@FSize", sf.FileSize)
		,new OleDbParameter("@FPath", sf.FilePath)
		,new OleDbParameter("@FName", sf.FileName)
		,new OleDbParameter("@SMName", sf.SmallFileName)
		,new OleDbParameter("@SMSize", sf.SmallFileSize)
		,new OleDbParameter("@FType", sf.FileType)
		,new OleDbParameter("@FJoinDate", sf.JoinDate.ToString())
		,new OleDbParameter("@BaseFileName", sf.BaseFileName)
		,new OleDbParameter("@Backup", sf.Backup)
		,new OleDbParameter("@Width", sf.Width)
		,new OleDbParameter("@Height", sf.Height)
		};
                int i = Db.ExecuteNonQuery(sql, CommandType.Text,parameters);
                // The method reports success only when the ExecuteNonQuery call returns exactly 1.
                ret = i == 1 ? true : false;
            }
            return ret;
        }
    }
}
