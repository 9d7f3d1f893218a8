/*
 * Maps order, administrator, uploaded-file and article-category operations onto SQL Server calls
 * made through the Db helper. Each method builds SqlParameter values from its arguments or a
 * business object and hands them to a named procedure. Several procedures serve many queries, with
 * an @Action parameter choosing the branch. Order insertion is the longest path: it writes the
 * order header, loads the cart goods for the given IDs, and for each one reads quantity, discount
 * and gift price from cookies before inserting a detail row with inline SQL. Boolean results come
 * from one of three rules: an affected-row count of exactly 1, a positive returned ID, or plain
 * true once the call returns.
 */
using System;
using System.Data;
using FenbeNor.Components.Utility;
using System.Web;
using System.Data.SqlClient;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.DBProvider
{
    public partial class MSSqlProvider : IDataProvider
    {
        #region  订单
        /// <summary>
        /// 添加订单与订单详单
        /// </summary>
        /// <param name="goodsids">购物车里的产品ID数组</param>
        /// <returns></returns>
        public bool OrderFormInsert(OrderForm of, string[] goodsids)
        {
            // The header is written first, and each detail row below links to it only through
            // of.Number, not through the generated order ID.
            string sp_Name = "Cyvoria_OrderForm_Insert";
            SqlParameter[] prams = {
                                      new SqlParameter("@OrderFormID",of.ID),
                                      new SqlParameter("@OrderFormNum",of.Number),
                                      new SqlParameter("@UserID",of.UserID),
                                      new SqlParameter("@UserName",of.UserName),
                                      new SqlParameter("@GoodsMoney",of.GoodsMoney),
                                      new SqlParameter("@SendMethodMoney",of.SendMethodMoney),

                                      new SqlParameter("@GoodsCount",of.GoodsCount),
                                      new SqlParameter("@State",of.State),
                                      new SqlParameter("@SendMethodName",of.SendMethodName),
                                      new SqlParameter("@PayMentName",of.PaymentName),
                                      new SqlParameter("@NeedInvoice",of.NeedInvoice),

                                      new SqlParameter("@InvoiceTitle",of.InvoiceTitle),
                                      new SqlParameter("@Remark",of.Remark),
                                      new SqlParameter("@CName",of.CName),
                                      new SqlParameter("@CAddress",of.CAddress),
                                      new SqlParameter("@CEmail",of.CEmail),

                                      new SqlParameter("@CZipCode",of.CZipCode),
                                      new SqlParameter("@CTelephone",of.CTelephone),
                                      new SqlParameter("@IsSuccess",of.IsSuccess),
                                      new SqlParameter("@JoinDate",of.JoinDate),
                                      new SqlParameter("@PayMentType",of.PayMentType),

                                      new SqlParameter("@GCID",of.GCID),
                                      new SqlParameter("@UsedGCMoney",of.UsedGCMoney),
                                      new SqlParameter("@OrderKey",of.OrderKey)
                                  };

            // @OrderFormID is marked as output, but prams[0].Value is never read back here, so
            // of.ID keeps its incoming value after the call.
            prams[0].Direction = ParameterDirection.Output;
            Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, prams);

            //插入订单后添加详单，这里没有判断是否有插入成功

            dataTable = Business.Goods.GetShopCartGoods(goodsids);
            // These are cookie names: ShopCart maps GoodsID to a quantity, goodsDiscount maps
            // GoodsID to a discount, and promotionGoods maps GoodsID to a replacement price for
            // gift items.
            string ShopCart = "ShopCart";
            string promotionGoods = "promotionGoods";
            string goodsDiscount = "goodsDiscount";

            // dataTable is a member assigned just above, not a local. Each row is one cart product
            // and produces exactly one detail insert.
            foreach (DataRow dr in dataTable.Rows)
            {
                int shopCount;  //  购买数量

                // How the quantity is found depends on whether a cookie named after this GoodsID
                // exists. If it does, the variant cookie is tried first; otherwise the ShopCart
                // entry is used.
                string GoodsID = dr["GoodsID"].ToString();
                string GoodsName = dr["GoodsName"].ToString();

                // 如果是套装商品
                if (FenbeNor.Components.Utility.Cookie.GetCookieKey(GoodsID) != null)
                {
                    // The variant key is the text between the first '(' and the first ')' of the
                    // name. For example, "Shirt(Red)" gives IndexOf("(")=5 and IndexOf(")")=9, so
                    // Substring(6, 3) returns "Red". A name with no ')' gives a negative length
                    // and Substring throws. A ')' with no '(' returns everything before the ')'.
                    string goodsVariant = GoodsName.Substring(GoodsName.IndexOf("(") + 1, GoodsName.IndexOf(")") - GoodsName.IndexOf("(") - 1);
                    // The GoodsID cookie's variant key wins when it is present; otherwise the
                    // ShopCart entry is used. A missing entry reaches Convert.ToInt32 as null,
                    // which yields a quantity of 0 rather than an error.
                    if (Utility.Cookie.GetCookie(GoodsID, goodsVariant) != null)
                        shopCount = Convert.ToInt32(Utility.Cookie.GetCookie(GoodsID, goodsVariant));
                    else
                        shopCount = Convert.ToInt32(Utility.Cookie.GetCookie(ShopCart, GoodsID));
                }
                else
                    shopCount = Convert.ToInt32(Utility.Cookie.GetCookie(ShopCart, GoodsID));

                int discount;   // 折扣

                // When goodsDiscount has no entry for this product, the discount defaults to 100.
                // The value is stored as-is in the detail row's discount column, and nothing here
                // applies it to a price.
                if (FenbeNor.Components.Utility.Cookie.GetCookie(goodsDiscount, GoodsID) != null)
                    discount = Convert.ToInt32(FenbeNor.Components.Utility.Cookie.GetCookie(goodsDiscount, GoodsID));
                else
                    discount = 100;

                // Prices stay as the strings read from the row, so the parameters are sent as text
                // and the server converts them to the column types on insert.
                string MemberPrice = dr["MemberPrice"].ToString();

                // 赠品的处理
                if (FenbeNor.Components.Utility.Cookie.GetCookie(promotionGoods, GoodsID) != null)
                {
                    // For a gift, the promotionGoods cookie price replaces the member price, and
                    // the name gets a gift suffix. This keeps the detail row distinguishable from
                    // a normal purchase of the same goods.
                    MemberPrice = Utility.Cookie.GetCookie(promotionGoods, GoodsID).ToString();

                    GoodsName += " (赠品)";
                }

                // sql is a member reused for the statement text. IsRequest is fixed to 0, and
                // RequestTime takes the server clock through getdate(), not a client value.
                sql = "Insert Into Cyvoria_orderFormDetail(OrderFormNum,GoodsID,GoodsName,GoodsNumber,GoodsUnit,MarketPrice,MemberPrice,GoodsCount,BasePrice,FeederID,discount,IsRequest,RequestTime) values(" +
                      "@OrderFormNum,@GoodsID,@GoodsName,@GoodsNumber,@GoodsUnit,@MarketPrice,@MemberPrice,@GoodsCount,@BasePrice,@FeederID,@discount,0,getdate())";

                // A null order number is sent as an empty string, because a SqlParameter whose
                // Value is null counts as not supplied and the insert would fail.
                SqlParameter[] detailPrams = {
                                      new SqlParameter("@OrderFormNum",(object)of.Number ?? ""),
                                      new SqlParameter("@GoodsID",GoodsID),
                                      new SqlParameter("@GoodsName",GoodsName),
                                      new SqlParameter("@GoodsNumber",dr["GoodsNumber"].ToString()),
                                      new SqlParameter("@GoodsUnit",dr["GoodsUnit"].ToString()),
                                      new SqlParameter("@MarketPrice",dr["MarketPrice"].ToString()),
                                      new SqlParameter("@MemberPrice",MemberPrice),
                                      new SqlParameter("@GoodsCount",shopCount),
                                      new SqlParameter("@BasePrice",dr["BasePrice"].ToString()),
                                      new SqlParameter("@FeederID",dr["FeederID"].ToString()),
                                      new SqlParameter("@discount",discount)
                                  };

                // Each detail row goes out as a separate call, in the same order as the rows
                // returned by GetShopCartGoods.
                Db.ExecuteNonQuery(sql, CommandType.Text, detailPrams);

            }

            // The method reaches true whenever no exception is thrown. Neither the header's nor
            // any detail's affected-row count is examined.
            return true;

        }

        /// <summary>
        /// 所有订单金额总值
        /// </summary>
        /// <param name="state">订单状态</param>
        /// <param name="d1">起始时间</param>
        /// <param name="d2">结束时间</param>
        /// <returns></returns>
        public decimal GetOrderFormMoney(int state, DateTime d1, DateTime d2)
        {
            // The dates are sent as strings from DateTime.ToString(), so their text follows the
            // current culture's default format.
            string sp_Name = "Cyvoria_OrderForm_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@StartDate",d1.ToString()),	
									   new SqlParameter("@EndDate",d2.ToString()),	
                                       new SqlParameter("@State",state),
                                       new SqlParameter("@Action","GetOrderFormMoney")
                                   };

            // A null scalar converts to 0. A DBNull scalar makes Convert.ToDecimal throw
            // InvalidCastException, unlike GetFilesSize, which guards against it.
            return Convert.ToDecimal(Db.ExecuteScalar(sp_Name, prams));
        }

        /// <summary>
        /// 订单销售统计
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderStat(int _state, int year, int month)
        {
            // The ByAnalysis branch of the shared order procedure is filtered by state, year and
            // month. Its result set is returned unchanged.
            string sp_Name = "Cyvoria_OrderForm_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@Action","ByAnalysis"), 
                                       new SqlParameter("@State",_state), 
                                       new SqlParameter("@Year",year),
                                       new SqlParameter("@Month",month),
                                   };
            return Db.ExecuteDataTable(sp_Name, prams);

        }

        public DataTable GetOrderGoodsStat(int _countList, int _year, int _month, int _day) {
            string sp_Name = "Cyvoria_OrderForm_Select";
            // _countList travels as @TopNumber. The array order differs from the declaration
            // order, which does not matter because parameters bind by name.
            SqlParameter[] prams = {
									   new SqlParameter("@Action","BySaledAnalysis"), 
                                       new SqlParameter("@Day",_day), 
                                       new SqlParameter("@Year",_year), 
                                       new SqlParameter("@TopNumber",_countList), 
                                       new SqlParameter("@Month",_month), 
                                   };

            return Db.ExecuteDataTable(sp_Name, prams);
        }

        /// <summary>
        /// 订单销售总数
        /// </summary>
        /// <param name="month"></param>
        /// <param name="year"></param>
        /// <returns></returns>
        public DataRow GetOrderSum(int year, int month)
        {
            string sp_Name = "Cyvoria_OrderForm_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@Action","BySaledCountAnalysis"),
                                       new SqlParameter("@Year",year), 
                                       new SqlParameter("@Month",month),
                                   };
            // Only a single row comes back, chosen by the BySaledCountAnalysis branch, for the
            // given year and month.
            return Db.ExecuteDataRow(sp_Name, prams);
        }

        /// <summary>
        /// 修改订单状态
        /// </summary>
        /// <param name="of"></param>
        /// <returns></returns>
        public bool OrderFormUpdate(OrderForm of)
        {
            string sp_Name = "Cyvoria_OrderForm_Update";
            // OrderKey and IsSuccess are sent along with the new State under the UpdateState
            // action, so one call can change all three.
            SqlParameter[] prams = {
                                       new SqlParameter("@Action","UpdateState"),
                                       new SqlParameter("@State",of.State),
                                       new SqlParameter("@OrderFormID",of.ID),
									   new SqlParameter("@OrderKey",of.OrderKey),
									   new SqlParameter("@IsSuccess",of.IsSuccess)
                                   };
            // The result is true only when exactly one row is reported as affected. Zero rows, or
            // any larger count, gives false.
            return Db.ExecuteNonQuery(sp_Name, prams) == 1 ? true : false;
        }
        /// <summary>
        /// 删除订单，并删除订单详细
        /// </summary>
        /// <returns></returns>
        public bool OrderFormDelete(OrderForm of)
        {
            string sp_Name = "Cyvoria_OrderForm_Delete";
            SqlParameter[] prams = {
                                       new SqlParameter("@OrderFormID",of.ID),
                                       new SqlParameter("@OrderFormNum",of.Number),
                                  };
            // Both the ID and the number are sent. Success still requires a reported affected-row
            // count of exactly 1, whatever the procedure removes.
            return Db.ExecuteNonQuery(sp_Name, prams) == 1 ? true : false;
        }

        /// <summary>
        /// 根据订单id，获取部分订单数据
        /// </summary>
        /// <returns></returns>
        public DataRow GetOrderForm(int orderID)
        {
            string sp_Name = "Cyvoria_OrderForm_Select";
            // No @Action is sent here, unlike the by-number overload, which selects ByOrderFormNum
            // explicitly.
            SqlParameter[] prams = {
                                       new SqlParameter("@OrderFormID",orderID)
                                   };

            return Db.ExecuteDataRow(sp_Name, prams);
        }

        /// <summary>
        /// 根据订单编号，获取部分订单数据
        /// </summary>
        /// <returns></returns>
        public DataRow GetOrderForm(string orderNumber)
        {
            string sp_Name = "Cyvoria_OrderForm_Select";
            SqlParameter[] prams = {
                                       new SqlParameter("@OrderFormNum",orderNumber),
									   new SqlParameter("@Action","ByOrderFormNum")
                                   };

            return Db.ExecuteDataRow(sp_Name, prams);
        }

        /// <summary>
        /// 订单详细
        /// </summary>
        /// <returns></returns>
        public DataTable GetOrderFormDetail(string OrderFormNum)
        {
            // The order number is the link between the header and its detail rows, matching the
            // @OrderFormNum written by OrderFormInsert.
            string sp_Name = "Cyvoria_OrderFormDetail_Select";
            SqlParameter[] prams = {
									    new SqlParameter("@OrderFormNum",OrderFormNum),
							            new SqlParameter("@Action","ByOrderFormNum")
                                   };
            return Db.ExecuteDataTable(sp_Name, prams);
        }

        /// <summary>
        /// 获取订单
        /// </summary>
        /// <param name="OrderFormNum"></param>
        /// <returns></returns>
        public DataTable GetOrderFormDetailAndGoodsProvider(string OrderFormNum)
        {
            // This reads the same detail procedure (the name differs only in letter case) under
            // the GetOrderFormDetailAndGoodsProvider action.
            string sp_Name = "CYVORIA_OrderFormDetail_Select";
            SqlParameter[] prams = {
									    new SqlParameter("@OrderFormNum",OrderFormNum),
                                        new SqlParameter("@Action","GetOrderFormDetailAndGoodsProvider")
                                   };
            return Db.ExecuteDataTable(sp_Name, prams);
        }

        /// <summary>
        /// 订单搜索
        /// </summary>
        /// <param name="userID"></param>
        /// <param name="orderForm"></param>
        /// <returns></returns>
        public DataTable OrderFormSearch(int userID, OrderForm orderForm)
        {
            // Every filter starts as "" or "0", which mark it as unused. Each one is overwritten
            // only when orderForm supplies a usable value, and all five are sent on every call.
            string OrderNumber = "";
            string startDate = "";
            string endDate = "";
            string state = "0";

            // Number is compared only with "". A null Number passes the test and sets OrderNumber
            // to null, so @OrderNumber would carry a null value.
            if (orderForm.Number != "")
                OrderNumber = orderForm.Number;

            // A start date is kept only when Sit.IsDate accepts it. It is then parsed and rendered
            // again with DateTime.ToString(), which puts it in the current culture's default
            // format.
            if (orderForm.SearchStartDate != null && Sit.IsDate(orderForm.SearchStartDate))
            {
                DateTime t1 = Convert.ToDateTime(orderForm.SearchStartDate);
                startDate = t1.ToString();
            }
            // The end date follows the same rule as the start date. Each is checked on its own, so
            // either one can be set without the other.
            if (orderForm.SearchEndDate != null && Sit.IsDate(orderForm.SearchEndDate))
            {
                DateTime t2 = Convert.ToDateTime(orderForm.SearchEndDate);
                endDate = t2.ToString();
            }
            // A State of 0 means no state filter and leaves the default "0". Any other value is
            // sent as its decimal text, for example 3 becomes "3".
            if (orderForm.State != 0)
            {
                int _state = orderForm.State;
                state = _state.ToString();
            }

            string sp_Name = "Cyvoria_OrderForm_Select";
            SqlParameter[] prams = {
                                       new SqlParameter("@Action","Search"),
                                       new SqlParameter("@State",state),
									   new SqlParameter("@OrderNumber",OrderNumber),
                                       new SqlParameter("@UserID",userID),
									   new SqlParameter("@StartDate",startDate),												  
									   new SqlParameter("@EndDate",endDate)	
                                   };

            return Db.ExecuteDataTable(sp_Name, prams);
        }

        /// <summary>
        /// 获取订单统计
        /// </summary>
        /// <returns></returns>
        public DataRow GetOrderCount()
        {
            // The only input is the GetOrderCount action, and the procedure returns a single row.
            string sp_Name = "Cyvoria_OrderForm_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@Action","GetOrderCount")
                                   };

            return Db.ExecuteDataRow(sp_Name, prams);

        }
        #endregion

        #region 管理员

        /// <summary>
        /// 得到管理员列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetAllAdmins()
        {
            // The list uses the GetAllAdmin action, while GetAdmin(int) sends only @id with no
            // action.
            string sp_Name = "Cyvoria_Admin_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@Action","GetAllAdmin")
                                   };

            return Db.ExecuteDataTable(sp_Name, prams);
        }

        /// <summary>
        /// 填充对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DataRow GetAdmin(int id)
        {
            string sp_Name = "Cyvoria_Admin_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@id",id)
                                   };

            return Db.ExecuteDataRow(sp_Name, prams);
        }

        /// <summary>
        /// 管理员登陆时的栏位绑定
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public DataRow GetAdmin(string name)
        {
            // The lookup is by user name under the ByAdminName action. Only one row is returned,
            // even if several match.
            string sp_Name = "Cyvoria_Admin_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@Action","ByAdminName"),
									   new SqlParameter("@UserName",name)	
                                   };

            return Db.ExecuteDataRow(sp_Name, prams);
        }

        /// <summary>
        /// 添加管理员
        /// </summary>
        /// <returns></returns>
        public bool AdminInsert(Admin ad)
        {
            string sp_Name = "Cyvoria_Admin_Insert";
            // @LastLogoutTime always takes the current local time rather than a value from ad,
            // here and in AdminUpdate alike.
            SqlParameter[] prams = {
									   new SqlParameter("@ID",ad.ID),
									   new SqlParameter("@UserName",ad.Name),
									   new SqlParameter("@UserPassword",ad.Password),
									   new SqlParameter("@LastLoginIP",ad.LastLoginIP),
									   new SqlParameter("@LastLoginTime",ad.LastLoginTime),
									   new SqlParameter("@LastLogoutTime",DateTime.Now),

									   new SqlParameter("@LoginTimes",ad.LoginTimes),
									   new SqlParameter("@Authority",ad.AuthorityStr),
									   new SqlParameter("@State",ad.Enabled),
									   new SqlParameter("@IsSystemAdmin",ad.IsSystemAdmin)
								   };
            // @ID is marked as output, but its returned value is not copied into ad.ID, unlike
            // AddFile, which reads prams[0].Value back.
            prams[0].Direction = ParameterDirection.Output;
            // The result is true only when the procedure reports exactly one affected row.
            return Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, prams) == 1 ? true : false;
        }

        /// <summary>
        /// 修改管理员
        /// </summary>
        /// <returns></returns>
        public bool AdminUpdate(Admin ad)
        {
            string sp_Name = "Cyvoria_Admin_Update";
            // The parameters are the same as in AdminInsert, except that @ID is an input here and
            // selects the row to change.
            SqlParameter[] prams = {
									   new SqlParameter("@ID",ad.ID),
									   new SqlParameter("@UserName",ad.Name),
									   new SqlParameter("@UserPassword",ad.Password),
									   new SqlParameter("@LastLoginIP",ad.LastLoginIP),
									   new SqlParameter("@LastLoginTime",ad.LastLoginTime),
									   new SqlParameter("@LastLogoutTime",DateTime.Now),

									   new SqlParameter("@LoginTimes",ad.LoginTimes),
									   new SqlParameter("@Authority",ad.AuthorityStr),
									   new SqlParameter("@State",ad.Enabled),
									   new SqlParameter("@IsSystemAdmin",ad.IsSystemAdmin)
								   };
            return Db.ExecuteNonQuery(sp_Name, CommandType.StoredProcedure, prams) == 1 ? true : false;
        }

        /// <summary>
        /// 删除管理员
        /// </summary>
        /// <returns></returns>
        public bool AdminDelete(int id)
        {
            string sp_Name = "Cyvoria_Admin_Delete";
            SqlParameter[] prams = {
									   new SqlParameter("@ID",id)
								   };
            // The result is true only for exactly one deleted row, so an unknown id returns false.
            return Db.ExecuteNonQuery(sp_Name, prams) == 1 ? true : false;
        }

        /// <summary>
        /// 检测管理员用户名是否存在
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public bool CheckAdminName(string name)
        {
            string sp_Name = "Cyvoria_Admin_Select";
            SqlParameter[] prams = {
									   new SqlParameter("@Action","CheckHaveUserName"),
									   new SqlParameter("@UserName",name)
								   };
            // Any nonzero count means the name is taken. A null scalar converts to 0, meaning the
            // name is free, while DBNull would throw.
            return Convert.ToInt32(Db.ExecuteScalar(sp_Name, prams)) == 0 ? false : true;
        }
        #endregion

        #region 处理fileManagement.asp
        /// <summary>
        /// 根据文件ID返回文件数据记录
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public DataRow GetFileForRow(int fileID)
        {
            // The record is looked up by @FID alone, with no @Action.
            return Db.ExecuteDataRow("CYVORIA_Files_Select", new SqlParameter("@FID", fileID));
        }

        /// <summary>
        /// 根据文件路径或文件名返回文件数据记录
        /// </summary>
        /// <param name="filePath">文件路径。若为null，则返回整个文件路径下的记录</param>
        /// <returns></returns>
        public DataRow GetFileForRow(string filePath)
        {
            // This delegates with fileName null. A null-valued SqlParameter counts as not
            // supplied, so only the path filter effectively reaches the procedure.
            return GetFileForRow(filePath, null);
        }

        /// <summary>
        /// 根据文件路径及文件名返回文件数据记录
        /// </summary>
        /// <param name="filePath">文件路径。若为null，则返回整个文件路径下的记录</param>
        /// <returns></returns>
        public DataRow GetFileForRow(string filePath, string fileName)
        {
            SqlParameter[] prams = {
									   new SqlParameter("@Action","ByPathAndName"),	
									   new SqlParameter("@filePath",filePath),	
									   new SqlParameter("@fileName",fileName)
								   };
            return Db.ExecuteDataRow("CYVORIA_Files_Select", prams);
        }

        /// <summary>
        /// 增加用户上传文件记录
        /// </summary>
        /// <param name="sf"></param>
        /// <param name="isCheck">是否检测</param>
        /// <returns></returns>
        public bool AddFile(SFile sf, bool isCheck)
        {
            bool flag = false;
            // When isCheck is true, the insert happens only if no record has the same path and
            // name. A duplicate returns false and leaves sf untouched. When isCheck is false, the
            // check is skipped entirely.
            bool isInsert = isCheck ? (!ExistFile(sf)) : true;
            if (isInsert)
            {
                SqlParameter[] prams = {
										   new SqlParameter("@FID",sf.FileID),
										   new SqlParameter("@FSize",sf.FileSize),
									       new SqlParameter("@FPath",sf.FilePath),
									       new SqlParameter("@FName",sf.FileName),
									       new SqlParameter("@SMName",sf.SmallFileName),
									       new SqlParameter("@SMSize",sf.SmallFileSize),
										   new SqlParameter("@FType",sf.FileType),
								           new SqlParameter("@FJoinDate",sf.JoinDate),
									       new SqlParameter("@BaseFileName",sf.BaseFileName),
									       new SqlParameter("@Backup",sf.Backup),
									       new SqlParameter("@Width",sf.Width),
									       new SqlParameter("@Height",sf.Height)
									   };

                // @FID is an output parameter whose value is read back after the call.
                prams[0].Direction = ParameterDirection.Output;
                Db.ExecuteNonQuery("CYVORIA_Files_Insert", CommandType.StoredProcedure, prams);

                // The new ID is written into the caller's sf, and success is judged by that ID
                // rather than by a row count. For example, a returned 57 sets sf.FileID to 57 and
                // yields true, while 0 yields false.
                sf.FileID = Convert.ToInt32(prams[0].Value);
                flag = sf.FileID > 0 ? true : false;
            }

            return flag;
        }

        /// <summary>
        /// 更新文件数据记录
        /// </summary>
        /// <returns></returns>
        public bool FileUpdate(SFile sf)
        {
            bool flag;
            SqlParameter[] prams = {
									   new SqlParameter("@FID",sf.FileID),
									   new SqlParameter("@FSize",sf.FileSize),
									   new SqlParameter("@FPath",sf.FilePath),
									   new SqlParameter("@FName",sf.FileName),
									   new SqlParameter("@SMName",sf.SmallFileName),
									   new SqlParameter("@SMSize",sf.SmallFileSize),
									   new SqlParameter("@FType",sf.FileType),
									   new SqlParameter("@FJoinDate",sf.JoinDate),
									   new SqlParameter("@BaseFileName",sf.BaseFileName),
									   new SqlParameter("@Backup",sf.Backup),
									   new SqlParameter("@Width",sf.Width),
									   new SqlParameter("@Height",sf.Height)
								   };

            // The parameter list mirrors AddFile, but @FID is an input here and selects the record
            // to overwrite.
            Db.ExecuteNonQuery("CYVORIA_Files_Update", CommandType.StoredProcedure, prams);
            // The result is true once the call returns, whatever number of rows was affected.
            flag = true;
            return flag;
        }

        /// <summary>
        /// 删除文件数据记录
        /// </summary>
        /// <returns></returns>
        public bool FileDelete(SFile sf)
        {
            // Only sf.FileID is used. The path and name in sf play no part in the delete.
            return FileDelete(sf.FileID);
        }

        /// <summary>
        /// 删除文件数据记录
        /// </summary>
        /// <param name="fileID"></param>
        /// <returns></returns>
        public bool FileDelete(int fileID)
        {
            // The result is true only for exactly one deleted row, so a FileID matching nothing
            // returns false.
            return Db.ExecuteNonQuery("CYVORIA_Files_Delete", new SqlParameter("@FID", fileID)) == 1 ? true : false;
        }

        /// <summary>
        /// 根据文件路径及文件名，判断文件是否已经存在
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="fileName">文件名</param>
        /// <returns></returns>
        public bool ExistFile(string filePath, string fileName)
        {
            SqlParameter[] prams = {
									   new SqlParameter("@Action","ExistFile"),
									   new SqlParameter("@filePath",filePath),
									   new SqlParameter("@fileName",fileName)
								   };
            // Any nonzero count means the file exists. AddFile relies on this through the SFile
            // overload when isCheck is set.
            return Convert.ToInt32(Db.ExecuteScalar("CYVORIA_Files_Select", prams)) == 0 ? false : true;
        }

        /// <summary>
        /// 根据文件路径及文件名，判断文件是否已经存在
        /// </summary>
        /// <param name="sf"></param>
        /// <returns></returns>
        public bool ExistFile(SFile sf)
        {
            return ExistFile(sf.FilePath, sf.FileName);
        }

        /// <summary>
        /// 获取文件列表数据
        /// </summary>
        /// <param name="orderBy"></param>
        /// <param name="folder"></param>
        /// <param name="isSplitNull"></param>
        /// <param name="pageSize"></param>
        /// <param name="currentPage"></param>
        /// <returns></returns>
        public PageDataSource GetFileList(string orderBy, string folder, bool isSplitNull, int pageSize, int currentPage)
        {
            // A null folder is replaced with "|" before sending, so @folder never carries a null
            // value.
            if (folder == null) folder = "|";
            SqlParameter[] prams = {
									   new SqlParameter("@Action","Search"),	
									   new SqlParameter("@folder",folder),
									   new SqlParameter("@pageSize",pageSize),
									   new SqlParameter("@currentPage",currentPage),
									   new SqlParameter("@isSplitNull",isSplitNull),
									   new SqlParameter("@OrderBy",orderBy)
								   };
            // The whole DataSet, not a single table, is handed to PageDataSource to build the
            // paged result.
            DataSet ds = Db.ExecuteDataSet("CYVORIA_Files_Select", prams);
            PageDataSource pds = new PageDataSource(ds);
            return pds;
        }

        /// <summary>
        /// 返回文件占用的总空间
        /// </summary>
        /// <returns>Double</returns>
        public double GetFilesSize()
        {
            SqlParameter[] prams = {
									                  new SqlParameter("@Action", "GetFilesSize")
								                  };
            object result = Db.ExecuteScalar("CYVORIA_Files_Select", prams);
            double size = 0;
            if (!(result is DBNull))
                size = Convert.ToDouble(result);
            return size;
        }

        /// <summary>
        /// 取得文件夹列表
        /// </summary>
        /// <returns></returns>
        public DataTable GetImgDirectorys()
        {
            SqlParameter[] prams = { 
									   new SqlParameter("@Action","GetImgDirectorys")
								   };
            // The folder list comes from the file-records procedure, not from the file system.
            return Db.ExecuteDataTable("CYVORIA_Files_Select", prams);
        }
        #endregion

        #region 处理文章类别操作
        /// <summary>
        /// 取得所有文章类别
        /// </summary>
        /// <returns></returns>
        public DataTable GetArticleClass()
        {
            // This uses the Db overload that takes a single SqlParameter in place of an array.
            return Db.ExecuteDataTable("CYVORIA_ArticleClass_Select", new SqlParameter("@Action", "GetAllArticleClass"));

        }

        /// <summary>
        /// 返回指定ID的文章类别
        /// </summary>
        /// <returns>DataRow</returns>
        public DataRow GetArticleClass(int classID)
        {
            // The class is selected by @ClassID alone, with no @Action.
            return Db.ExecuteDataRow("CYVORIA_ArticleClass_Select", new SqlParameter("@ClassID", classID));
        }

        /// <summary>
        /// 获得指定父编号下的所有子类别。
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable GetArticleChildClasses(int parentID)
        {
            // The parent ID travels as @ClassID, and the action switches from a single-class
            // lookup to a child lookup.
            SqlParameter[] prams = {
									   new SqlParameter("@Action","GetChildClass"),	
									   new SqlParameter("@ClassID",parentID)
								   };
            return Db.ExecuteDataTable("CYVORIA_ArticleClass_Select", prams);
        }

        /// <summary>
        /// 取得classID及下的子类别
        /// </summary>
        /// <returns></returns>
        public DataTable GetArticleClassList(int classID)
        {
            // The same @ClassID is sent as in GetArticleChildClasses, but the
            // GetChildClassAndCurrentLayer action selects a different branch.
            SqlParameter[] prams = {
									   new SqlParameter("@Action","GetChildClassAndCurrentLayer"),	
									   new SqlParameter("@ClassID",classID)

								   };

            return Db.ExecuteDataTable("CYVORIA_ArticleClass_Select", prams);
        }


        /// <summary>
        /// 增加文章类别
        /// </summary>
        /// <returns></returns>
        public bool ArticleClassInsert(ArticleClass arc)
        {
            SqlParameter[] prams = {
									   new SqlParameter("@ClassID",arc.ID),	
									   new SqlParameter("@ClassName",arc.Name),	
									   new SqlParameter("@ParentID",arc.ParentID),
									   new SqlParameter("@Amount",arc.Amount),
									   new SqlParameter("@Orders",arc.Orders),
									   new SqlParameter("@IsShow",arc.IsShow),
									   new SqlParameter("@Child",arc.Child)
								   };

            // @ClassID is marked as output, but its value is not copied back into arc.ID.
            prams[0].Direction = ParameterDirection.Output;
            // The method returns true once this call returns, whatever rows the insert affected.
            Db.ExecuteNonQuery("CYVORIA_ArticleClass_Insert", CommandType.StoredProcedure, prams);
            return true;
        }

        /// <summary>
        /// 更新文章类别
        /// </summary>
        /// <returns></returns>
        public bool ArticleClassUpdate(ArticleClass arc)
        {
            SqlParameter[] prams = {
									   new SqlParameter("@ClassID",arc.ID),	
									   new SqlParameter("@ClassName",arc.Name),	
									   new SqlParameter("@ParentID",arc.ParentID),
									   new SqlParameter("@Amount",arc.Amount),
									   new SqlParameter("@Orders",arc.Orders),
									   new SqlParameter("@IsShow",arc.IsShow),
									   new SqlParameter("@Child",arc.Child)

								   };

            // No @Action is sent, so this is the plain update. ArticleClassCompositor uses the
            // same procedure with the Switch action.
            Db.ExecuteNonQuery("CYVORIA_ArticleClass_Update", CommandType.StoredProcedure, prams);

            return true;
        }

        /// <summary>
        /// 删除文章类别
        /// </summary>
        /// <returns></returns>
        public bool ArticleClassDelete(ArticleClass arc)
        {
            // Only arc.ID is used. The method returns true whatever the procedure deletes.
            Db.ExecuteNonQuery("CYVORIA_ArticleClass_Delete", new SqlParameter("@ClassID", arc.ID));
            return true;
        }

        /// <summary>
        /// 类别排序
        /// </summary>
        /// <param name="arc"></param>
        /// <returns></returns>
        public bool ArticleClassCompositor(ArticleClass arc)
        {
            #region prams
            // Reordering sends arc.OrderState as @State together with Orders and the Switch action
            // to the same update procedure that ArticleClassUpdate uses.
            SqlParameter[] prams = {
									   new SqlParameter("@ClassID",arc.ID),	
									   new SqlParameter("@State",arc.OrderState),
									   new SqlParameter("@Orders",arc.Orders),
									   new SqlParameter("@Action","Switch")

								   };
            #endregion

            // The result is not checked, so the method returns true whenever no exception is
            // thrown.
            Db.ExecuteNonQuery("CYVORIA_ArticleClass_Update", CommandType.StoredProcedure, prams);

            return true;

        }

        #endregion

    }

}
