/*
 * Reads and writes goods, goods extension rows and login log rows in SQL Server for the provider
 * class. Most operations call stored procedures by name, and several of them pick a branch with an
 * @Action parameter. The rest build SQL text by concatenation and run it directly. The listing
 * queries SearchGoods and GetGoodsByPaged build a select over CYVORIA_Goods left-joined to
 * CYVORIA_GoodsExtend, send the whole text to the Cyvoria_Page procedure with page size and page
 * number, and wrap the returned DataSet in a PageDataSource. Comma-separated ID lists are rebuilt
 * through ToIDList before they reach SQL, and ExtendUpdate falls back to ExtendInsert when
 * CheckHaveGoodsExtend finds no extension row.
 */
using System;
using System.Data;
using System.Text;
using System.Data.SqlClient;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.DBProvider
{
	public partial class MSSqlProvider:IDataProvider
	{        
        #region 获取一个商品列表
        /// <summary>
        /// Builds one where clause from every filter that is set, joined with "and". It starts from
        /// " 1 = 1 " so that each later clause can begin with " and " whichever filters are
        /// present. Results are always limited to GoodsState = 1 and ordered by GoodsTop, then
        /// GoodsID, both descending.
        /// </summary>
        public PageDataSource SearchGoods(int topNum,int classID, string key, string recommend, string sale, double minPrice, double maxPrice, string joinDateStart, string joinDateEnd, System.Collections.Hashtable ext, bool isSearchSubClass, int showPresent, int pageSize, int currentPage)
        {
            // recommend and sale go through Sit.GetFilterSql before their empty checks. Below,
            // only the exact value "1" selects the true branch, and any other non-empty value
            // filters on 0.
            recommend = Sit.GetFilterSql(recommend);
            sale = Sit.GetFilterSql(sale);
            string whereStr = " 1 = 1 ";
            if (key != null && key != "")
            {
                key = Sit.GetFilterSql(key);
                // Matches the key anywhere in the name; for example, key "tea" gives GoodsName
                // like '%tea%'.
                whereStr += " and GoodsName like '%" + key + "%'";
            }

            // A classID of -1 means no class filter. A goods row has five class slots, ClassID1 to
            // ClassID5, and it matches when any slot holds the class.
            if (classID != -1)
            {
                // str is a class member, not a local, so it is reset here before the or-chain is
                // built.
                str = "";
                if (isSearchSubClass)
                {
                    GoodsSort gs = new GoodsSort(classID);
                    // With isSearchSubClass, the class and its descendants are joined into a comma
                    // list such as "7,12,13". Each slot then gets a clause like " ClassID1 in (
                    // 7,12,13) or".
                    int[] gsIDs = gs.GetAllChildIDs(true);
                    StringBuilder gsStr = new StringBuilder();
                    for (int i = 0; i < gsIDs.Length; i++)
                    {
                        gsStr.Append(gsIDs[i].ToString());
                        if (i < (gsIDs.Length - 1)) gsStr.Append(",");
                    }
                    string gsIDsStr = gsStr.ToString();
                    if (gsIDsStr != string.Empty)
                    {
                        for (int i = 1; i <= 5; i++)
                        {
                            str += " ClassID" + i + " in ( "+ gsIDsStr + ") or";
                        }
                    }
                    
                }
                else
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        str += " ClassID" + i + " = " + classID + " or";
                    }
                }
                
                // Each slot clause ends in " or", and dropping the last two characters removes the
                // final "or". For classID 7 without subclasses this yields " ClassID1 = 7 or
                // ClassID2 = 7 or ... or ClassID5 = 7 ".
                str = str.Substring(0, str.Length - 2);

                whereStr += " and (" + str + ")";
            }
            if (recommend != null && recommend != string.Empty)
            {
                if (recommend == "1")
                {
                    whereStr += " and GoodsBest = 1";
                }
                else
                {
                    whereStr += " and GoodsBest = 0";
                }
            }
            if (sale != null && sale != string.Empty)
            {
                if (sale == "1")
                {
                    whereStr += " and GoodsAtSale = 1";
                }
                else
                {
                    whereStr += " and GoodsAtSale = 0";
                }
            }
            // The price range applies only when both bounds are zero or more, so a negative value
            // for either bound turns the price filter off. Both bounds are inclusive.
            if (minPrice >= 0 && maxPrice >= 0)
            {
                whereStr += " and (MemberPrice >= " + minPrice + " and MemberPrice <=  " + maxPrice + ")";
            }
            // Both dates must be present and pass Sit.IsDate, otherwise no date filter is added.
            // They are re-rendered through Convert.ToDateTime and string concatenation, so the
            // literal in the SQL uses the current culture's DateTime format.
            if (joinDateStart != null && joinDateEnd != null && Sit.IsDate(joinDateStart) && Sit.IsDate(joinDateEnd))
            {
                whereStr += " and (JoinDate >= '" + Convert.ToDateTime(joinDateStart) + "' and JoinDate <=  '" + Convert.ToDateTime(joinDateEnd) + "')";
            }
            if (ext != null)
            {
                // Each key names an extension column: it gets an "a" prefix and brackets, with any
                // "]" doubled, so key "Color" becomes [aColor]. The value is compared as a quoted
                // string after Sit.GetFilterSql.
                foreach (string i in ext.Keys)
                {
                    string temp = "[a" + i.Replace("]", "]]") + "]";
                    whereStr += " and " + temp + " = '" + Sit.GetFilterSql(ext[i].ToString()) + "'";
                }
            }
            whereStr += " and GoodsState = 1 ";
            // showPresent 1 keeps only IsPresent = 1 rows and 2 keeps only IsPresent = 0 rows. Any
            // other value leaves IsPresent unfiltered.
            switch (showPresent)
			{
				case 1:
					whereStr += " and IsPresent = 1";
					break;
				case 2:
					whereStr += " and IsPresent = 0";
					break;
			}
			//缺货购买
			if (Config.Current.BasicInfo[BasicConfigNames.ProcessLackGoods].ToString() == "2")
			{
				// When the ProcessLackGoods setting is "2", goods whose stock is zero or less are
				// excluded. GetGoodsSaleTop reads the same setting.
				whereStr += " and GoodsCount > 0 ";
			}

            // A topNum above zero caps the rows with select top before paging; zero or less
            // returns every matching row. The extra GID column carries the extension row's
            // GoodsID, which is null when the left join finds no extension row.
            if (topNum > 0)
                sql = "select top " + topNum + " *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where " + whereStr + " order by GoodsTop Desc,g.GoodsID Desc";
            else
            {
                sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where " + whereStr + " order by GoodsTop desc,g.GoodsID Desc";
            }
            // The whole select text goes to the Cyvoria_Page procedure as @Sql, together with
            // @PageSize and @Page. The rows for the requested page come from that procedure, and
            // PageDataSource is built from the DataSet it returns.
            DataSet ds = this.Db.ExecuteDataSet("Cyvoria_Page", new SqlParameter("@Sql", sql), new SqlParameter("@PageSize", pageSize), new SqlParameter("@Page", currentPage));

            var pds = new PageDataSource(ds);
            return pds;		
		}
        #endregion

        public DataTable GetGoods(string[] goodsIDs)
        {
            // Delegates to the SearchGoods overload that takes the ID array.
            return SearchGoods(goodsIDs);
        }

        public DataRow GetGoods(int goodsID)
        {
            string sqlCommand = "CYVORIA_Goods_Select";

            // Returns one row from CYVORIA_Goods_Select keyed by @GoodsID, with no @Action
            // parameter.
            return this.Db.ExecuteDataRow(sqlCommand, new SqlParameter("@GoodsID", goodsID));
        }

        public bool GoodsInsert(Goods goods)
        {
            string sqlCommand = "CYVORIA_Goods_Insert";
            
            // Parameter names must match the CYVORIA_Goods_Insert procedure. @IsSell is always
            // true, and @LastEdit is stamped with the current time here rather than taken from
            // goods.
            SqlParameter[] parms = {
                                   new SqlParameter("@GoodsID", goods.ID)
                                   , new SqlParameter("@ClassID1", goods.ClassID1)
                                   , new SqlParameter("@ClassID2", goods.ClassID2)
                                   , new SqlParameter("@ClassID3", goods.ClassID3) 
                                   , new SqlParameter("@ClassID4", goods.ClassID4) 
                                   , new SqlParameter("@ClassID5", goods.ClassID5) 
                                   , new SqlParameter("@Tag", goods.Tag) 
                                   , new SqlParameter("@GoodsName", goods.Name) 
                                   , new SqlParameter("@GoodsNumber", goods.GoodsNumber) 
                                   , new SqlParameter("@GoodsUnit", goods.GoodsUnit) 
                                   , new SqlParameter("@MarketPrice", goods.MarketPrice) 
                                   , new SqlParameter("@MemberPrice", goods.MemberPrice) 
                                   , new SqlParameter("@ViewCount", goods.ViewCount) 
                                   , new SqlParameter("@BargainCount", goods.BargainCount) 
                                   , new SqlParameter("@GoodsCount", goods.GoodsCount) 
                                   , new SqlParameter("@GoodsWeight", goods.GoodsWeight) 
                                   , new SqlParameter("@GoodsTop", goods.GoodsTop) 
                                   , new SqlParameter("@GoodsTopTime", goods.GoodsTopTime) 
                                   , new SqlParameter("@GoodsAlert", goods.GoodsAlert) 
                                   , new SqlParameter("@AlertCount", goods.AlertCount) 
                                   , new SqlParameter("@GoodsState", goods.GoodsState) 
                                   , new SqlParameter("@GoodsAtSale", goods.GoodsAtSale) 
                                   , new SqlParameter("@GoodsBest", goods.GoodsBest) 
                                   , new SqlParameter("@BigImgUrl", goods.BigImgUrl) 
                                   , new SqlParameter("@SmallImgUrl", goods.SmallImgUrl) 
                                   , new SqlParameter("@GoodsIntro", goods.GoodsIntro) 
                                   , new SqlParameter("@IsSell", true) 
                                   , new SqlParameter("@JoinDate", goods.JoinDate) 
                                   , new SqlParameter("@Updated", goods.Updated) 
                                   , new SqlParameter("@LastEdit", DateTime.Now) 
                                   , new SqlParameter("@LastEditDate", goods.LastUpdateDate) 
                                   , new SqlParameter("@LastUpdateDate", goods.LastUpdateDate)
                                   , new SqlParameter("@Keywords", goods.Keywords)
                                   , new SqlParameter("@Description", goods.Description)
                                   , new SqlParameter("@Title", goods.Title)
                                   , new SqlParameter("@BasePrice", goods.BasePrice)
                                   , new SqlParameter("@FeederID", goods.FeederID)
                                   , new SqlParameter("@IsPresent", goods.IsPresent)
                                   };
            // @GoodsID is the first entry, so parms[0] is switched to output to receive the ID
            // from the procedure. Its value stays in the parameter and is not copied back to goods
            // here.
            parms[0].Direction = ParameterDirection.Output;
            // Returns true only when the call reports exactly one affected row; any other count
            // yields false.
            return this.Db.ExecuteNonQuery(sqlCommand, CommandType.StoredProcedure, parms) == 1;
        }

        public PageDataSource GetGoodsByPaged(string whereStr, string sortString, int pageSize, int currentPage)
        {
            // whereStr is placed straight before "order by" with no space between, so it must end
            // in whitespace or a closing parenthesis. sortString is inserted as given, for example
            // "GoodsTop desc".
            sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where " + whereStr + "order by " + sortString;
            DataSet ds = this.Db.ExecuteDataSet("Cyvoria_Page", new SqlParameter("@Sql", sql), new SqlParameter("@PageSize", pageSize), new SqlParameter("@Page", currentPage));

            var pds = new PageDataSource(ds);

            return pds;
        }

        public DataTable GetGoodsSaleTop(int top)
        {
            // A ProcessLackGoods setting of "2" sends @GoodsCount 0 to the GetGoodsSaleTop branch
            // of the procedure, and any other setting sends -1.
            int goodsCount = Config.Current.BasicInfo[BasicConfigNames.ProcessLackGoods].ToString() == "2" ? 0 : -1;

            string sqlCommand = "CYVORIA_Goods_Select";
            return this.Db.ExecuteDataTable(sqlCommand, new SqlParameter("@Action", "GetGoodsSaleTop"), new SqlParameter("@TopNumber", top), new SqlParameter("@GoodsCount", goodsCount));
        }

        public DataTable GetNoUpdatedGoods(int top)
        {
            string sqlCommand = "CYVORIA_Goods_Select";
            return this.Db.ExecuteDataTable(sqlCommand, new SqlParameter("@Action", "GetNoUpdatedGoods"), new SqlParameter("@TopNumber", top));
        }

        /// <summary>
        /// Uses a default cap of 100 rows.
        /// </summary>
        public DataTable GetNoUpdatedGoods()
        {
            return GetNoUpdatedGoods(100);
        }

        public void UpdateGoodsUpdated(string[] goodsIDs)
        {
            // Above 1000 IDs, the update runs as inline SQL with an IN list instead of going
            // through the procedure. This path sets Updated = 1 and LastUpdateDate to the server's
            // time. Both paths clean the list with ToIDList first.
            if (goodsIDs.Length > 1000)
            {
                sql = "Update CYVORIA_Goods set Updated = 1,LastUpdateDate = getdate() where GoodsID in(" + ToIDList(string.Join(",", goodsIDs)) + ")";

                this.Db.ExecuteNonQuery(sql);
                return;
            }

            string sqlCommand = "CYVORIA_Goods_Update";
            this.Db.ExecuteNonQuery(sqlCommand, new SqlParameter("@Action", "UpdateGoodsUpdated"), new SqlParameter("@GoodsIDs", ToIDList(string.Join(",", goodsIDs))));
        }

        public bool UpdateGoodsCount()
        {
            // Clamps every negative GoodsCount to zero. The method returns true whatever the row
            // count.
            sql = "Update Cyvoria_Goods Set GoodsCount = 0 Where GoodsCount < 0";

            this.Db.ExecuteNonQuery(sql);
            return true;
        }

        /// <summary>
        /// 更新类别ID
        /// </summary>
        public bool UpdateGoodsClassID(string classIDFields, int classID)
        {
            return true;
        }

        /// <summary>
        /// 商品更新
        /// </summary>
        public bool GoodsUpdate(Goods goods)
        {
            // The object's LastEditDate is stamped before the call, so the caller's Goods carries
            // the edit time even when the update changes no rows.
            goods.LastEditDate = DateTime.Now;

            string sqlCommand = "CYVORIA_Goods_Update";
            // Uses the same parameter set and order as GoodsInsert, but every parameter is input
            // here, so @GoodsID selects the row to update.
            SqlParameter[] parms = {
                                   new SqlParameter("@GoodsID", goods.ID)
                                   , new SqlParameter("@ClassID1", goods.ClassID1)
                                   , new SqlParameter("@ClassID2", goods.ClassID2)
                                   , new SqlParameter("@ClassID3", goods.ClassID3)
                                   , new SqlParameter("@ClassID4", goods.ClassID4)
                                   , new SqlParameter("@ClassID5", goods.ClassID5)
                                   , new SqlParameter("@Tag", goods.Tag)
                                   , new SqlParameter("@GoodsName", goods.Name)
                                   , new SqlParameter("@GoodsNumber", goods.GoodsNumber)
                                   , new SqlParameter("@GoodsUnit", goods.GoodsUnit)
                                   , new SqlParameter("@MarketPrice", goods.MarketPrice)
                                   , new SqlParameter("@MemberPrice", goods.MemberPrice)
                                   , new SqlParameter("@ViewCount", goods.ViewCount) 
                                   , new SqlParameter("@BargainCount", goods.BargainCount)
                                   , new SqlParameter("@GoodsCount", goods.GoodsCount)
                                   , new SqlParameter("@GoodsWeight", goods.GoodsWeight)
                                   , new SqlParameter("@GoodsTop", goods.GoodsTop)
                                   , new SqlParameter("@GoodsTopTime", goods.GoodsTopTime)
                                   , new SqlParameter("@GoodsAlert", goods.GoodsAlert)
                                   , new SqlParameter("@AlertCount", goods.AlertCount)
                                   , new SqlParameter("@GoodsState", goods.GoodsState)
                                   , new SqlParameter("@GoodsAtSale", goods.GoodsAtSale)
                                   , new SqlParameter("@GoodsBest", goods.GoodsBest)
                                   , new SqlParameter("@BigImgUrl", goods.BigImgUrl)
                                   , new SqlParameter("@SmallImgUrl", goods.SmallImgUrl)
                                   , new SqlParameter("@GoodsIntro", goods.GoodsIntro)
                                   , new SqlParameter("@IsSell", true)
                                   , new SqlParameter("@JoinDate", goods.JoinDate)
                                   , new SqlParameter("@Updated", goods.Updated)
                                   , new SqlParameter("@LastEdit", DateTime.Now)
                                   , new SqlParameter("@LastEditDate", goods.LastUpdateDate)
                                   , new SqlParameter("@LastUpdateDate", goods.LastUpdateDate)
                                   , new SqlParameter("@Keywords", goods.Keywords)
                                   , new SqlParameter("@Description", goods.Description)
                                   , new SqlParameter("@Title", goods.Title)
                                   , new SqlParameter("@BasePrice", goods.BasePrice)
                                   , new SqlParameter("@FeederID", goods.FeederID)
                                   , new SqlParameter("@IsPresent", goods.IsPresent)
                                   };
            // Returns true only when exactly one row is reported as changed.
            return this.Db.ExecuteNonQuery(sqlCommand, CommandType.StoredProcedure, parms) == 1;
        }

        /// <summary>
        /// 商品更新
        /// </summary>
        /// <param name="ids">商品编号</param>
        /// <param name="isTop">是否为热卖</param>
        /// <param name="isRecommend">是否为推荐商品</param>
        /// <param name="isSale">是否促销</param>
        /// <param name="goodsEnable">是否上下架</param>
        public bool GoodsUpdate(string ids, string isTop, string isRecommend, string isSale, string goodsEnable)
        {
            // A null ids skips all work. Each flag argument is optional: null leaves that column
            // untouched, "true" sets it to 1, and any other string sets it to 0.
            if (ids != null)
            {
                // hasSetW records whether a SET assignment has been written, so a comma goes
                // before every later one. For isTop "true" and isSale "no", the text becomes
                // "Update CYVORIA_Goods Set  GoodsTopTime = getdate(),GoodsTop = 1, GoodsAtSale =
                // 0".
                bool hasSetW = false;
                sql = "Update CYVORIA_Goods Set ";
                if (isTop != null)
                {
                    hasSetW = true;
                    // Changing the top flag, in either direction, also resets GoodsTopTime to the
                    // server's current time.
                    sql += " GoodsTopTime = getdate(),GoodsTop = ";
                    sql += isTop == "true" ? "1" : "0";
                }
                if (isRecommend != null)
                {
                    if (hasSetW) sql += ",";
                    hasSetW = true;
                    sql += " GoodsBest = ";
                    sql += isRecommend == "true" ? " 1 " : "0";
                }
                if (isSale != null)
                {
                    if (hasSetW) sql += ",";
                    hasSetW = true;
                    sql += " GoodsAtSale = ";
                    sql += isSale == "true" ? " 1 " : "0";
                }
                if (goodsEnable != null)
                {
                    if (hasSetW) sql += ",";
                    hasSetW = true;
                    sql += " GoodsState = ";
                    sql += goodsEnable == "true" ? " 1 " : "0";
                }
                // With all four flags null no statement runs, yet the method still returns true.
                if (hasSetW == true)
                {
                    sql = sql + " Where GoodsID In(" + ToIDList(ids) + ")";
                    this.Db.ExecuteNonQuery(sql);
                }
            }
            return true;
        }

        public bool UpdateGoodsCountForOrderForm(int goodsID, int saledCount)
        {
            // Passes the sold quantity and goods ID to the UpdateGoodsCountForOrderForm branch.
            // The result is always true, since the affected row count is not checked.
            this.Db.ExecuteNonQuery("CYVORIA_Goods_Update", new SqlParameter("@Action", "UpdateGoodsCountForOrderForm"), new SqlParameter("@saledCount", saledCount), new SqlParameter("@goodsID", goodsID));
            return true;
        }

        public bool GoodsDelete()
        {
            this.Db.ExecuteNonQuery("CYVORIA_Goods_Delete", new SqlParameter("@Action", "ByGoodsID0"));
            return true;
        }

        /// <summary>
        /// 商品删除
        /// </summary>
        /// <param name="goodsID">商品编号</param>
        public bool GoodsDelete(int goodsID)
        {
            // Calls the delete procedure with only @GoodsID and no @Action, unlike the other two
            // overloads.
            this.Db.ExecuteNonQuery("CYVORIA_Goods_Delete", new SqlParameter("@GoodsID", goodsID));
            return true;
        }

        /// <summary>
        ///  商品删除
        /// </summary>
        /// <param name="goodsIDs">商品编号集合</param>
        public bool GoodsDelete(string goodsIDs)
        {
            // The 6000 limit measures the length of the ID string in characters, not the number of
            // IDs. Shorter strings run an inline delete and longer ones go to the ByGoodsIDs
            // branch of the procedure, both after ToIDList.
            if (goodsIDs.Length < 6000)
            {
                sql = "Delete  From CYVORIA_Goods Where GoodsID in(" + ToIDList(goodsIDs) + ")";
                this.Db.ExecuteNonQuery(sql);
            }
            else
            {
                this.Db.ExecuteNonQuery("CYVORIA_Goods_Delete", new SqlParameter("@Action", "ByGoodsIDs"), new SqlParameter("@GoodsIDs", ToIDList(goodsIDs)));
            }
            return true;
        }

        /// <summary>
        /// Rebuilds a comma list, keeping only the entries that parse as int after trimming, so "
        /// 3, x,,12 " becomes "3,12". Input with no valid entry gives an empty string.
        /// </summary>
        private static string ToIDList(string ids)
        {
            StringBuilder list = new StringBuilder();
            foreach (string id in ids.Split(','))
            {
                int value;
                if (!int.TryParse(id.Trim(), out value)) continue;
                if (list.Length > 0) list.Append(",");
                list.Append(value);
            }
            return list.ToString();
        }

        /// <summary>
        /// 获取商品总数
        /// </summary>
        public int GetGoodsCount()
        {
            // Convert.ToInt32 turns a null scalar into 0.
            return Convert.ToInt32(this.Db.ExecuteScalar("CYVORIA_Goods_Select", new SqlParameter("@Action", "GetGoodsCount")));
        }

        /// <summary>
        /// 获取库存报警的商品数量
        /// </summary>
		public int GetGoodsAlertCount()
		{
            return Convert.ToInt32(this.Db.ExecuteScalar("CYVORIA_Goods_Select", new SqlParameter("@Action", "GetGoodsAlertCount")));
		}

        /// <summary>
        /// 新建商品扩展属性
        /// </summary>
        public bool ExtendInsert(Goods g)
		{
			// Each goods has at most one extension row. If CheckHaveGoodsExtend finds one, false
			// is returned and nothing is inserted.
			GoodsExtend[] extendedFields = g.Extends;
			bool flag = true;
			if (this.CheckHaveGoodsExtend(g))
			{
				return false;
			}
            StringBuilder names = new StringBuilder();
            StringBuilder values = new StringBuilder();
            // Despite their names, values collects the column names and names collects the SQL
            // literals from GetSqlValue. Each gets a leading comma so it can follow GoodsID. Two
            // fields F1 and F2 on goods 12 give "Insert Into CYVORIA_GoodsExtend (GoodsID,F1,F2)
            // Values (12,v1,v2)", where v1 and v2 are their GetSqlValue results.
            if (extendedFields.Length >= 1)
            {
               names.Append(",");
                values.Append(",");
            }
            for (int i = 0; i < extendedFields.Length; i++)
			{
                values.Append(extendedFields[i].FieldName);
                names.Append(extendedFields[i].GetSqlValue());
				if (i < (extendedFields.Length - 1))
				{
                    values.Append(",");
                    names.Append(",");
				}
			}
			// With no extension fields, no row is inserted, but true is still returned.
			if (extendedFields.Length > 0)
			{
                string sqlCommand = "Insert Into CYVORIA_GoodsExtend (GoodsID" + values.ToString() + ") Values (" + g.ID + "" + names.ToString() + ")";
                this.Db.ExecuteNonQuery(sqlCommand);
			}
			return flag;
		}

        /// <summary>
        /// 商品扩展属性更新
        /// </summary>
        public bool ExtendUpdate(Goods g)
		{
			bool flag = true;
			// An existing row is updated column by column. Otherwise the work passes to
			// ExtendInsert, whose result becomes the return value.
			if (this.CheckHaveGoodsExtend(g))
			{
				GoodsExtend[] extendedFields = g.Extends;
                StringBuilder sets = new StringBuilder();
				for (int i = 0; i < extendedFields.Length; i++)
				{
                    // Builds "F1 = v1,F2 = v2", with a comma only between pairs. An empty Extends
                    // array skips the update.
                    sets.Append(extendedFields[i].FieldName + " = " + extendedFields[i].GetSqlValue());
                    if (i < (extendedFields.Length - 1)) sets.Append(",");
				}
				if (extendedFields.Length > 0)
				{
                    sql = "Update CYVORIA_GoodsExtend Set " + sets.ToString() + " Where GoodsID = " + g.ID;
                    this.Db.ExecuteNonQuery(sql);
				}
			}
			else
			{
				flag = this.ExtendInsert(g);
			}
			return flag;
		}

        /// <summary>
        /// 检测商品扩展表里是否存在此商品
        /// </summary>
        public bool CheckHaveGoodsExtend(Goods g)
		{
            object num = this.Db.ExecuteScalar("CYVORIA_GoodsExtend_Select", new SqlParameter("@Action", "CheckHaveGoodsExtend"), new SqlParameter("@GoodsID", g.ID));
			bool flag = false;
            // A null scalar converts to 0, so a missing result counts as no row.
            if (Convert.ToInt32(num) > 0)
			{
				flag = true;
			}
			return flag;
		}

        /// <summary>
        /// 获取商品指定的扩展属性
        /// </summary>
        public DataRow GetExtendValue(Goods g)
        {
            // A goods ID of 0 returns null without querying.
            return g.ID != 0 ? Db.ExecuteDataRow("CYVORIA_GoodsExtend_Select", new SqlParameter("@Action", "ByGoodsID"), new SqlParameter("@GoodsID", g.ID)) : null;
        }

        /// <summary>
        /// 获取最大的GoodsID
        /// </summary>
        public int GetMaxGoodsID()
		{
            object num = this.Db.ExecuteScalar("CYVORIA_Goods_Select", new SqlParameter("@Action", "GetMaxGoodsID"));
			int I_Num = 0;
			// A null scalar leaves the result at 0. Otherwise the value goes through Sit.GetID and
			// is cast to int.
			if (num != null)
				I_Num = (int) Sit.GetID(num);
			return I_Num;
		}

        /// <summary>
        /// 验证商品货号是否存在
        /// </summary>
        public bool CheckHaveGoodsNumber(Goods g, bool isAddGoods)
		{
            // @GoodsID is sent along with the goods number. Any non-zero result from the procedure
            // counts as the number already existing.
            int num = Convert.ToInt32(this.Db.ExecuteScalar("CYVORIA_Goods_Select", new SqlParameter("@Action", "CheckHaveGoodsNumber"), new SqlParameter("@GoodsNumber", g.GoodsNumber), new SqlParameter("@GoodsID", g.ID)));
			bool flag = false;
            if (num != 0)
			{
				flag = true;
			}
			return flag;
		}

        /// <summary>
        /// 商品浏览量计数
        /// </summary>
		public bool GoodsViewCountUpdate(int goodsID)
		{
            this.Db.ExecuteNonQuery("CYVORIA_Goods_Update", new SqlParameter("@Action", "GoodsViewCountUpdate"), new SqlParameter("@GoodsID", goodsID));
			return true;
		}

		/// <summary>
		/// 更新商品是否赠品
		/// </summary>
		public bool SetGoodsIsPresent(string goodsIDs, bool ispresent)
		{
            // goodsIDs is handed to the procedure as given, without passing through ToIDList.
            this.Db.ExecuteNonQuery("CYVORIA_Goods_Update", new SqlParameter("@Action", "SetGoodsIsPresent"), new SqlParameter("@IsPresent", ispresent), new SqlParameter("@GoodsIDs", goodsIDs));
			return true;
		}

		/// <summary>
		/// 获取用户曾经购买过该商品的其他商品
		/// </summary>
		/// <param name="goodsID">商品编号</param>
		public DataTable GetUserBoungthGoods(int goodsID, int count)
		{
            // count caps the number of rows through @TopNumber.
            return this.Db.ExecuteDataTable("CYVORIA_Goods_Select", new SqlParameter("@Action", "GetUserBoungthGoods"), new SqlParameter("@TopNumber", count), new SqlParameter("@GoodsID", goodsID));
		}

        /// <summary>
        /// 获取子商品
        /// </summary>
		public PageDataSource GetChildGoods(string classWhere, int pageSize, int currentPage)
		{
			// A null classWhere is turned into an empty string so @Where always carries a value.
			if (classWhere == null) classWhere = "";

            var ds = this.Db.ExecuteDataSet("CYVORIA_Goods_Select", new SqlParameter("@Action", "GetChildGoods"), new SqlParameter("@Where", classWhere), new SqlParameter("@PageSize", pageSize), new SqlParameter("@CurrentPage", currentPage));

            return new PageDataSource(ds);
		}

        /// <summary>
        /// 获取日志
        /// </summary>
		public DataTable GetLog()
		{
            return this.Db.ExecuteDataTable("CYVORIA_Log_Select", new SqlParameter("@Action", "GetAllLog"));
		}

        /// <summary>
        /// 获取指定日志
        /// </summary>
		public DataRow GetLog(int logID)
		{
            // Selects one log row by @logID, with no @Action.
            return this.Db.ExecuteDataRow("CYVORIA_Log_Select", new SqlParameter("@logID", logID));
		}

        /// <summary>
        /// 获取用户日志
        /// </summary>
		public DataView GetUserLog(int userID)
		{
            DataTable dt = this.Db.ExecuteDataTable("CYVORIA_Log_Select", new SqlParameter("@Action", "GetUserLog"), new SqlParameter("@UserID", userID));
            // A null table is replaced by an empty one, so callers always get a DataView.
            if (dt == null) dt = new DataTable();

            return dt.DefaultView;
		}

        /// <summary>
        /// 增加日志
        /// </summary>
		public bool LogInsert(Log log)
		{
			string sqlCommand = "CYVORIA_Log_Insert";
            SqlParameter[] parms = {
                                   new SqlParameter("@LogID", log.ID)
								   , new SqlParameter("@UserID", log.UserID)
								   , new SqlParameter("@LoginIp", log.LoginIP)
								   , new SqlParameter("@LoginDate", log.LoginDate)};
            // @LogID comes back as an output parameter, and its value stays in parms[0] without
            // being copied to log. Returns true only when one row is reported inserted.
            parms[0].Direction = ParameterDirection.Output;
            return this.Db.ExecuteNonQuery(sqlCommand, CommandType.StoredProcedure, parms) == 1;
		}

	}
}
