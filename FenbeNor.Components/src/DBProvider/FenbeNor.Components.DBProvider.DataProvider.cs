/*
 * Builds Access (Jet) SQL text for the goods, goods-extend, login-log and link tables, runs it
 * through the shared Db helper, and returns DataTable, DataRow, DataView or PageDataSource
 * results. Most methods write their statement into the class-level sql field before executing it.
 * GoodsInsert, ExtendInsert, GetChildGoods, LogInsert and LogUpdate use a local sql variable
 * instead. Integer ID lists pass through ToSafeIDList, some text passes through EscapeSql or
 * Sit.GetFilterSql, and the insert and log-update paths use positional OleDb parameters. Several
 * methods work as pairs. UpdateGoodsClassID zeroes a class column and GoodsDelete() removes goods
 * left with no class. UpdateGoodsCountForOrderForm can push stock below zero, which
 * UpdateGoodsCount clears. GetNoUpdatedGoods lists pending goods and UpdateGoodsUpdated marks them
 * done.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.DBProvider
{
	/// <summary>
	/// 商品的 SQL 数据提供类。
	/// </summary>
	public partial class DataProvider : IDataProvider
	{
        #region 搜索商品

        /// <summary>
        /// 对商品进行搜索。
        /// </summary>
        /// <param name="topNum"></param>
        /// <param name="classID">分类编号。</param>
        /// <param name="key">关键字。</param>
        /// <param name="recommend"></param>
        /// <param name="sale"></param>
        /// <param name="minPrice"></param>
        /// <param name="maxPrice"></param>
        /// <param name="joinDateStart">（起始日期。）</param>
        /// <param name="joinDateEnd">（截止日期。）</param>
        /// <param name="ext"></param>
        /// <param name="isSearchSubClass"></param>
        /// <param name="showPresent"></param>
        /// <param name="pageSize"></param>
        /// <param name="currentPage"></param>
        /// <returns></returns>
        public PageDataSource SearchGoods(int topNum, int classID, string key, string recommend, string sale, double minPrice, double maxPrice, string joinDateStart, string joinDateEnd, Hashtable ext, bool isSearchSubClass, int showPresent, int pageSize, int currentPage)
        {
            // The two flag strings are passed through Sit.GetFilterSql before use. The branches
            // below only compare them with "1", so any other non-empty value selects the false
            // filter.
            recommend = Sit.GetFilterSql(recommend);
            sale = Sit.GetFilterSql(sale);

            // The always-true seed lets every later condition be appended as " and ..." without
            // tracking whether it is the first one.
            string strWhere = " 1 = 1 ";

            //如果关键字不为空。
            if (key != null && key != "")
            {
                // Only the filtered key is embedded in the LIKE pattern. The surrounding %
                // wildcards match the key anywhere in GoodsName, so "tea" matches "green tea
                // pack".
                key = Sit.GetFilterSql(key);
                strWhere += " and GoodsName like '%" + key + "%'";
            }

            #region ClassID。

            // A classID of -1 means no category filter, and the whole ClassID block is skipped.
            if (classID != -1) //如果选择了分类。
            {
                // str is a class-level field and is reset here, so text from a previous call
                // cannot leak into this OR chain.
                str = "";
                if (isSearchSubClass) //搜索包括子类。
                {
                    //获取所有子分类的编号。
                    var gs = new GoodsSort(classID);
                    // The child IDs are joined with commas in the loop below. For example, ids {4,
                    // 9, 12} becomes "4,9,12" for use inside an IN list.
                    int[] ids = gs.GetAllChildIDs(true);

                    var sb = new StringBuilder();
                    for (int i = 0; i < ids.Length; i++)
                    {
                        sb.Append(ids[i].ToString());
                        if (i < ids.Length - 1)
                        {
                            sb.Append(",");
                        }
                    }
                    string strIDs = sb.ToString();

                    //构造查询语句。
                    if (strIDs != string.Empty)
                    {
                        // A goods row can sit in up to five category slots, ClassID1 to ClassID5,
                        // and a match in any slot counts. Each pass appends a trailing " or" that
                        // is trimmed afterwards.
                        for (int i = 1; i <= 5; i++)
                        {
                            str += " ClassID" + i + " in ( " + strIDs + ") or";
                        }
                    }
                }
                else
                {
                    // Without subclasses, each of the five slots is compared with the single
                    // classID. For example, 7 gives " ClassID1 = 7 or ... ClassID5 = 7 or".
                    for (int i = 1; i <= 5; i++)
                    {
                        str += " ClassID" + i + " = " + classID + " or";
                    }
                }
                // This removes the final "or" left by the loops, leaving a trailing space. str
                // must be non-empty here, because Substring(0, -2) on an empty string throws
                // ArgumentOutOfRangeException.
                str = str.Substring(0, str.Length - 2);

                //赋值。
                strWhere += " and (" + str + ")";
            }

            #endregion

            #region 推荐。

            // A null or empty recommend leaves GoodsBest unfiltered. "1" requires recommended
            // goods, and any other value requires non-recommended goods.
            if (recommend != null && recommend != string.Empty)
            {
                if (recommend == "1")
                {
                    strWhere += " and GoodsBest = true";
                }
                else
                {
                    strWhere += " and GoodsBest = false";
                }
            }

            #endregion

            #region 特价。

            // sale follows the same three-way rule for GoodsAtSale: empty means no filter, "1"
            // means on sale, anything else means not on sale.
            if (sale != null && sale != string.Empty)
            {
                if (sale == "1")
                {
                    strWhere += " and GoodsAtSale = true";
                }
                else
                {
                    strWhere += " and GoodsAtSale = false";
                }
            }

            #endregion

            #region 价格范围设置。

            // The price range applies only when both bounds are non-negative. Passing -1 for
            // either bound disables it. For example, 10 and 50 gives MemberPrice >= 10 and
            // MemberPrice <= 50, both ends inclusive.
            if (minPrice >= 0 && maxPrice >= 0)
            {
                strWhere = strWhere + " and (MemberPrice >= " + minPrice + " and MemberPrice <=  " + maxPrice + ")";
            }

            #endregion

            #region 添加时间范围设置。

            // Both dates must be present and pass Sit.IsDate, otherwise the range is ignored. The
            // parsed dates are written between # signs, which is the Jet date-literal form.
            if ((joinDateStart != null) && (joinDateEnd != null) && Sit.IsDate(joinDateStart) && Sit.IsDate(joinDateEnd))
            {
                strWhere = strWhere + " and (JoinDate >= #" + Convert.ToDateTime(joinDateStart) + "# and JoinDate <=  #" + Convert.ToDateTime(joinDateEnd) + "#)";
            }

            #endregion

            #region 扩展商品属性。

            // Each extend attribute becomes an equality test on a column named "a" plus the key in
            // brackets. For example, key "Color" with value "red" adds [aColor] = 'red'.
            if (ext != null)
            {
                foreach (string extKey in ext.Keys)
                {
                    // Keys containing a bracket are skipped, so the generated name stays a single
                    // bracketed identifier.
                    if (extKey == null || extKey.IndexOf('[') >= 0 || extKey.IndexOf(']') >= 0)
                    {
                        continue;
                    }

                    string fldName = "[a" + extKey + "]";
                    // The value goes through ToString and Sit.GetFilterSql, so every attribute is
                    // compared as quoted text.
                    strWhere += " and " + fldName + " = '" + Sit.GetFilterSql(ext[extKey].ToString()) + "'";
                }
            }

            #endregion

            //是否根据商品状态进行搜索。
            strWhere += " and GoodsState = true ";

            #region 赠品状态。

            // showPresent 1 keeps only gift goods, 2 keeps only non-gift goods, and any other
            // value leaves IsPresent unfiltered.
            switch (showPresent)
            {
                case 1:
                    strWhere += " and IsPresent = true";
                    break;
                case 2:
                    strWhere += " and IsPresent = false";
                    break;
            }

            #endregion

            #region 过滤掉缺货商品。

            // When the ProcessLackGoods setting is "2", goods with zero or negative stock are left
            // out. GetGoodsSaleTop applies the same rule.
            if (Config.Current.BasicInfo[BasicConfigNames.ProcessLackGoods].ToString() == "2")
            {
                strWhere += " and GoodsCount > 0 ";
            }

            #endregion

            #region sql 查询语句生成。

            // A positive topNum caps the row count with TOP. Zero or negative returns every match.
            // Both forms sort pinned goods first, then newest ID first.
            if (topNum > 0)  //要返回几条数据。
            {
                // The left join keeps goods without an extend row. ge.GoodsID is also exposed as
                // GID, which is null for such goods.
                sql = "select top " + topNum + " *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where " + strWhere + " order by GoodsTop Desc,g.GoodsID Desc";
            }
            else
            {
                sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where " + strWhere + " order by GoodsTop desc,g.GoodsID Desc";
            }

            // The full filtered result is loaded here. Paging happens afterwards over this table,
            // using pageSize and currentPage.
            dataTable = Db.ExecuteDataTable(sql);
            #endregion

            //构造分页数据集。
            var psData = new PageDataSource(dataTable, pageSize, currentPage);
            psData.InitData(); //初始化分页数据集。

            return psData;
        }

        /// <summary>
        /// 根据一组商品编号返回对应的商品列表。
        /// </summary>
        /// <param name="goodsIDs"></param>
        /// <returns></returns>
        public DataTable SearchGoods(string[] goodsIDs)
        {
            // The WHERE clause is built as an OR chain. For example, {"5","8"} becomes "g.GoodsID
            // = 5 or g.GoodsID = 8".
            var strwhere = new StringBuilder();

            #region 构造 where 字符串。

            if (goodsIDs != null && goodsIDs.Length > 0)
            {
                for (int i = 0; i < goodsIDs.Length; i++)
                {
                    // Convert.ToInt32 throws FormatException for an entry that is not an integer,
                    // so every ID must be numeric.
                    strwhere.Append("g.GoodsID = " + Convert.ToInt32(goodsIDs[i]));

                    if (i < goodsIDs.Length - 1)
                    {
                        strwhere.Append(" or ");
                    }
                }
            }
            else
            {
                // A null or empty array gives the always-false "1 = 0", so the query returns an
                // empty table that still has the joined columns.
                strwhere.Append("1 = 0");
            }

            #endregion

            sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where " + strwhere.ToString() + " order by GoodsTop desc,g.GoodsID Desc";

            dataTable = Db.ExecuteDataTable(sql);

            return dataTable;
        }

        #endregion

        #region 获得商品。

        /// <summary>
        /// 获得一组商品实体。
        /// </summary>
        /// <param name="goodsIDs"></param>
        /// <returns></returns>
        public DataTable GetGoods(string[] goodsIDs)
        {
            // Unlike the SearchGoods overloads, this reads only the goods table, without extend
            // columns. Entries that are not integers are dropped by ToSafeIDList.
            sql = "select * From CYVORIA_Goods where GoodsID in (" + ToSafeIDList(goodsIDs) + ")";

            return Db.ExecuteDataTable(sql);
        }

        /// <summary>
        /// 获得指定的商品。
        /// </summary>
        /// <param name="goodsID"></param>
        /// <returns></returns>
        public DataRow GetGoods(int goodsID)
        {
            // This returns the same joined column set as SearchGoods, including GID, for one goods
            // ID.
            sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where g.GoodsID = " + goodsID;

            return Db.ExecuteDataRow(sql);
        }

        #endregion

        #region 插入（添加）商品。

        /// <summary>
        /// 添加商品。
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public bool GoodsInsert(Goods goods)
        {
            // This local sql shadows the class field, so the shared field is not changed by an
            // insert.
            string sql = "Insert Into CYVORIA_Goods([ClassID1], [ClassID2], [ClassID3], [ClassID4], [ClassID5], [Tag], [GoodsName], "
                    + "[GoodsNumber], [GoodsUnit], [MarketPrice], [MemberPrice], [ViewCount], [BargainCount], [GoodsCount], [GoodsWeight], "
                    + "[GoodsTop], [GoodsTopTime], [GoodsAlert], [AlertCount], [GoodsState], [GoodsAtSale], [GoodsBest], [BigImgUrl], "
                    + "[SmallImgUrl], [GoodsIntro], [IsSell], [JoinDate], [Updated], [LastEditDate], [LastUpdateDate], [Keywords], [Description], [Title], [BasePrice], [FeederID], [IsPresent]) "
                    + "values(@ClassID1, @ClassID2, @ClassID3, @ClassID4, @ClassID5, @Tag, @GoodsName, @GoodsNumber, @GoodsUnit, "
                    + "@MarketPrice, @MemberPrice, @ViewCount, @BargainCount, @GoodsCount, @GoodsWeight, "
                    + "@GoodsTop, @GoodsTopTime, @GoodsAlert, @AlertCount, @GoodsState, @GoodsAtSale, @GoodsBest, @BigImgUrl, "
                    + "@SmallImgUrl, @GoodsIntro, @IsSell, @JoinDate, @Updated, @LastEditDate, @LastUpdateDate, @Keywords, @Description, @Title, @BasePrice, @FeederID, @IsPresent)";

            // OleDb binds parameters by position, so this array must list the 36 values in the
            // same order as the placeholders above. Reordering either list shifts values into the
            // wrong columns.
            var paramters = new OleDbParameter[36];
            paramters[0] = new OleDbParameter("@ClassID1", goods.ClassID1);
            paramters[1] = new OleDbParameter("@ClassID2", goods.ClassID2);
            paramters[2] = new OleDbParameter("@ClassID3", goods.ClassID3);
            paramters[3] = new OleDbParameter("@ClassID4", goods.ClassID4);
            paramters[4] = new OleDbParameter("@ClassID5", goods.ClassID5);
            paramters[5] = new OleDbParameter("@Tag", goods.Tag);
            paramters[6] = new OleDbParameter("@GoodsName", goods.Name);
            paramters[7] = new OleDbParameter("@GoodsNumber", goods.GoodsNumber);
            paramters[8] = new OleDbParameter("@GoodsUnit", goods.GoodsUnit);
            paramters[9] = new OleDbParameter("@MarketPrice", goods.MarketPrice);
            paramters[10] = new OleDbParameter("@MemberPrice", goods.MemberPrice);
            paramters[11] = new OleDbParameter("@ViewCount", goods.ViewCount);
            paramters[12] = new OleDbParameter("@BargainCount", goods.BargainCount);
            paramters[13] = new OleDbParameter("@GoodsCount", goods.GoodsCount);
            paramters[14] = new OleDbParameter("@GoodsWeight", goods.GoodsWeight);
            paramters[15] = new OleDbParameter("@GoodsTop", goods.GoodsTop);
            // GoodsTopTime and the other DateTime values are sent as their ToString text, not as
            // DateTime parameters.
            paramters[16] = new OleDbParameter("@GoodsTopTime", goods.GoodsTopTime.ToString());
            paramters[17] = new OleDbParameter("@GoodsAlert", goods.GoodsAlert);
            paramters[18] = new OleDbParameter("@AlertCount", goods.AlertCount);
            paramters[19] = new OleDbParameter("@GoodsState", goods.GoodsState);
            paramters[20] = new OleDbParameter("@GoodsAtSale", goods.GoodsAtSale);
            paramters[21] = new OleDbParameter("@GoodsBest", goods.GoodsBest);
            paramters[22] = new OleDbParameter("@BigImgUrl", goods.BigImgUrl);
            paramters[23] = new OleDbParameter("@SmallImgUrl", goods.SmallImgUrl);
            paramters[24] = new OleDbParameter("@GoodsIntro", goods.GoodsIntro);
            // IsSell is always stored as true, whatever the Goods object holds.
            paramters[25] = new OleDbParameter("@IsSell", true);
            paramters[26] = new OleDbParameter("@JoinDate", goods.JoinDate.ToString());
            paramters[27] = new OleDbParameter("@Updated", goods.Updated);
            paramters[28] = new OleDbParameter("@LastEditDate", goods.LastEditDate.ToString());
            paramters[29] = new OleDbParameter("@LastUpdateDate", goods.LastUpdateDate.ToString());
            paramters[30] = new OleDbParameter("@Keywords", goods.Keywords);
            paramters[31] = new OleDbParameter("@Description", goods.Description);
            paramters[32] = new OleDbParameter("@Title", goods.Title);
            paramters[33] = new OleDbParameter("@BasePrice", goods.BasePrice);
            paramters[34] = new OleDbParameter("@FeederID", goods.FeederID);
            paramters[35] = new OleDbParameter("@IsPresent", goods.IsPresent);

            Db.ExecuteNonQuery(sql, CommandType.Text, paramters);

            // The method returns true once ExecuteNonQuery returns. It carries no row count.
            return true;
        }

        #endregion

        #region 分页显示商品。

        /// <summary>
        /// 分页显示商品
        /// </summary>
        /// <param name="whereStr">选取字符串</param>
        /// <param name="sortString">排序表达式</param>
        /// <param name="pageSize">每页大小</param>
        /// <param name="currentPage">当前页</param>
        /// <returns>返回分页处理后的数据集</returns>
        public PageDataSource GetGoodsByPaged(string whereStr, string sortString, int pageSize, int currentPage)
        {
            // whereStr and sortString are inserted verbatim. whereStr must end with whitespace,
            // because "order by" follows it directly.
            sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where " + whereStr + "order by " + sortString;
            dataTable = Db.ExecuteDataTable(sql);

            var psData = new PageDataSource(dataTable, pageSize, currentPage);  //构造分页数据集。
            psData.InitData();

            return psData;
        }

        #endregion

        #region 指定数量的热销排行榜（卖出数量最多的商品）
        /// <summary>
        /// 指定数量的热销排行榜。
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        public DataTable GetGoodsSaleTop(int top)
        {
            // A positive top limits the list with TOP. Zero or negative returns every on-shelf
            // goods item.
            if (top > 0)
            {
                sql = "select top " + top.ToString() + " * From Cyvoria_Goods where GoodsState = true ";
            }
            else
            {
                sql = "Select * From Cyvoria_Goods where GoodsState = true ";
            }

            //过滤缺货商品。
            if (Config.Current.BasicInfo[BasicConfigNames.ProcessLackGoods].ToString() == "2")
            {
                sql += " and GoodsCount > 0 ";
            }

            // BargainCount is the sold counter that UpdateGoodsCountForOrderForm raises, so the
            // highest sellers come first. Ties fall back to the newest ID.
            sql += " Order By BargainCount DESC,GoodsID DESC";

            return Db.ExecuteDataTable(sql);
        }
        #endregion

        #region 依照修改标示显示商品。
        /// <summary>
        /// 指定数量的未更新商品。不按照修改标志进行判断。默认按照GoodsID排序。
        /// </summary>
        /// <param name="top"></param>
        /// <returns></returns>
        public DataTable GetNoUpdatedGoods(int top)
        {
            // This picks goods whose Updated flag is still false, lowest ID first. top is written
            // into the SQL unchecked.
            sql = "Select top " + top + " * From Cyvoria_Goods Where Updated = false Order By GoodsID";
            var table = Db.ExecuteDataTable(sql);

            return table;
        }

        /// <summary>
        /// 未更新的商品。不按照修改标志进行判断。默认按照GoodsID排序。 前100条
        /// </summary>
        /// <returns></returns>
        public DataTable GetNoUpdatedGoods()
        {
            // The parameterless overload is the same query with a limit of 100.
            return GetNoUpdatedGoods(100);
        }
        /// <summary>
        /// 将商品的修改状态全部设置为已经更新。
        /// </summary>
        public void UpdateGoodsUpdated(string[] goodsIDs)
        {
            // This sets Updated to true and stamps LastUpdateDate with Jet's now for every listed
            // ID, which removes those goods from GetNoUpdatedGoods. IDs that are not integers are
            // dropped.
            sql = "Update CYVORIA_Goods set Updated = true,LastUpdateDate = now where GoodsID in(" + ToSafeIDList(goodsIDs) + ")";
            Db.ExecuteNonQuery(sql);
        }
        #endregion

        #region 更新商品库存。

        /// <summary>
        /// 删除负库存。
        /// </summary>
        /// <returns></returns>
        public bool UpdateGoodsCount()
        {
            // This clears negative stock back to zero. Stock can go negative because
            // UpdateGoodsCountForOrderForm subtracts without a floor.
            sql = "Update Cyvoria_Goods Set GoodsCount = 0 Where GoodsCount < 0";

            Db.ExecuteNonQuery(sql);

            return true;
        }

        /// <summary>
        /// 批量更新指定分类下商品的分类信息。目前支持 1-5 级的分类更新。
        /// </summary>
        /// <param name="classIDFields">分类字段名称。</param>
        /// <param name="classID">要更新的分类编号。</param>
        /// <returns></returns>
        public bool UpdateGoodsClassID(string classIDFields, int classID)
        {
            // classIDFields is a column name such as "ClassID3". Every goods row holding classID
            // in that column has it reset to 0. Goods left with 0 in all five slots are the ones
            // GoodsDelete() removes.
            sql = "Update Cyvoria_Goods Set " + classIDFields + " = 0 Where " + classIDFields + " = " + classID;

            Db.ExecuteNonQuery(sql);

            return true;
        }


        #endregion

        #region 更新商品信息。

        /// <summary>
        /// 更新商品信息。
        /// </summary>
        /// <param name="goods"></param>
        /// <returns></returns>
        public bool GoodsUpdate(Goods goods)
        {
            // LastEditDate is set on the caller's object, so the caller sees the new time after
            // the call.
            goods.LastEditDate = DateTime.Now;

            // Text fields go through EscapeSql, and numbers and booleans are written as their
            // ToString text. Tag, JoinDate, IsSell and IsPresent are not part of this update, so
            // they keep their stored values.
            sql = "Update CYVORIA_Goods Set ClassID1=" + goods.ClassID1 + ",ClassID2=" + goods.ClassID2 + ",ClassID3=" + goods.ClassID3 + ",ClassID4=" + goods.ClassID4 + ",ClassID5=" + goods.ClassID5
                + ",GoodsName='" + EscapeSql(goods.Name) + "',GoodsNumber='" + EscapeSql(goods.GoodsNumber) + "',GoodsUnit='" + EscapeSql(goods.GoodsUnit) + "',MarketPrice=" + goods.MarketPrice + ",MemberPrice=" + goods.MemberPrice
                + ",ViewCount=" + goods.ViewCount + ",BargainCount=" + goods.BargainCount + ",GoodsCount=" + goods.GoodsCount + ",GoodsWeight=" + goods.GoodsWeight + ",GoodsTop=" + goods.GoodsTop
                + ",GoodsTopTime=#" + goods.GoodsTopTime + "#,GoodsAlert=" + goods.GoodsAlert + ",AlertCount=" + goods.AlertCount + ",GoodsState=" + goods.GoodsState + ",GoodsAtSale=" + goods.GoodsAtSale
                + ",GoodsBest=" + goods.GoodsBest + ",BigImgUrl='" + EscapeSql(goods.BigImgUrl) + "',SmallImgUrl='" + EscapeSql(goods.SmallImgUrl)
                + "',GoodsIntro='" + EscapeSql(goods.GoodsIntro) + "',Updated=" + goods.Updated.ToString()
                + ",LastEditDate=#" + goods.LastEditDate + "#,LastUpdateDate=#" + goods.LastUpdateDate + "# ,Keywords = '"
                + EscapeSql(goods.Keywords) + "',Description = '" + EscapeSql(goods.Description) + "',title='" + EscapeSql(goods.Title)
                + "',BasePrice = " + goods.BasePrice.ToString() + " ,FeederID = " + goods.FeederID.ToString() + " WHERE GoodsID=" + goods.ID;

            Db.ExecuteNonQuery(sql);

            return true;
        }

        /// <summary>
        /// 批量更新商品信息。
        /// </summary>
        /// <param name="ids"></param>
        /// <param name="isTop"></param>
        /// <param name="isRecommend"></param>
        /// <param name="isSale"></param>
        /// <param name="goodsEnable"></param>
        /// <returns></returns>
        public bool GoodsUpdate(string ids, string isTop, string isRecommend, string isSale, string goodsEnable)
        {
            // A null ids string skips all work, but the method still returns true.
            if (ids != null)
            {
                // flag records whether any SET clause has been written. It decides whether a comma
                // is needed before the next clause and whether the statement is run at all.
                bool flag = false; //控制程序，判断信息是否填写完全。
                sql = "Update CYVORIA_Goods Set ";

                //为置顶时间赋值。
                if (isTop != null)
                {
                    flag = true;
                    sql += " GoodsTopTime = now(),GoodsTop = ";
                    sql += isTop == "true" ? " true " : "false";
                }

                //是否推荐。
                if (isRecommend != null)
                {
                    if (flag)
                    {
                        sql += ",";
                    }
                    flag = true;
                    sql += " GoodsBest = ";
                    sql += isRecommend == "true" ? " true " : "false";
                }

                //是否特价。
                if (isSale != null)
                {
                    if (flag)
                    {
                        sql += ",";
                    }
                    flag = true;
                    sql += " GoodsAtSale = ";
                    sql += isSale == "true" ? " true " : "false";
                }

                //是否上架。
                if (goodsEnable != null)
                {
                    if (flag)
                    {
                        sql += ",";
                    }
                    flag = true;
                    sql += " GoodsState = ";
                    sql += goodsEnable == "true" ? " true " : "false";
                }

                //判断语句是否完整。
                if (flag)
                {
                    sql = sql + " Where GoodsID In(" + ToSafeIDList(ids) + ")";
                    Db.ExecuteNonQuery(sql);
                }
            }
            return true;
        }

        /// <summary>
        /// 依据订单被调用（或订单生成时）自动更新商品库存。
        /// </summary>
        /// <param name="goodsID"></param>
        /// <param name="saledCount"></param>
        /// <returns></returns>
        public bool UpdateGoodsCountForOrderForm(int goodsID, int saledCount)
        {
            // Stock and sold count change in one statement. Selling 3 of goods 12 lowers
            // GoodsCount by 3 and raises BargainCount by 3.
            sql = "Update Cyvoria_Goods Set GoodsCount = GoodsCount - " + saledCount.ToString() + ",BargainCount = BargainCount + " + saledCount.ToString() + " Where GoodsID = " + goodsID.ToString();

            Db.ExecuteNonQuery(sql);

            return true;
        }
        #endregion

        #region 删除商品。

        /// <summary>
        /// 删除商品。
        /// </summary>
        /// <returns></returns>
        public bool GoodsDelete()
        {
            // This removes only goods with no category in any of the five class slots, for example
            // after UpdateGoodsClassID has cleared them.
            sql = "Delete * From Cyvoria_Goods Where Classid1=0 and Classid2 = 0 and Classid3 = 0 and Classid4 = 0 and Classid5 = 0";

            Db.ExecuteNonQuery(sql);

            return true;
        }

        /// <summary>
        /// 依据商品编号删除商品。
        /// </summary>
        /// <param name="goodsID"></param>
        /// <returns></returns>
        public bool GoodsDelete(int goodsID)
        {
            sql = "Delete From CYVORIA_Goods Where GoodsID=" + goodsID;

            Db.ExecuteNonQuery(sql);

            return true;
        }

        /// <summary>
        /// 批量删除商品。
        /// </summary>
        /// <param name="goodsIDs"></param>
        /// <returns></returns>
        public bool GoodsDelete(string goodsIDs)
        {
            // The comma-separated IDs pass through ToSafeIDList, so entries that are not integers
            // are dropped before the IN list is built.
            sql = "Delete From CYVORIA_Goods Where GoodsID in(" + ToSafeIDList(goodsIDs) + ")";

            Db.ExecuteNonQuery(sql);

            return true;
        }

        #endregion

        #region 统计。

        #region 关于商品的统计。

        /// <summary>
        /// 获得所有商品数量。
        /// </summary>
        /// <returns></returns>
        public int GetGoodsCount()
        {
            sql = "Select Count(*) From CYVORIA_Goods";

            return Convert.ToInt32(Db.ExecuteScalar(sql));
        }

        /// <summary>
        /// 获得所有缺货商品数量。
        /// </summary>
        /// <returns></returns>
        public int GetGoodsAlertCount()
        {
            // A goods item counts when its alert flag is set and its stock is below its own
            // AlertCount. For example, stock 2 with AlertCount 5 counts, and stock 5 does not.
            sql = "Select Count(*) From CYVORIA_Goods Where GoodsAlert = true and (GoodsCount < AlertCount)";

            return Convert.ToInt32(Db.ExecuteScalar(sql));
        }

        #endregion

        #endregion

        #region 商品扩展属性。

        /// <summary>
        /// 插入扩展属性。
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public bool ExtendInsert(Goods g)
        {
            var ge = g.Extends;
            var flag = true;

            //判断是否有冲突。
            if (CheckHaveGoodsExtend(g))
            {
                return false;
            }

            var sb = new StringBuilder();
            var sb1 = new StringBuilder();

            // A leading comma is added so the extend columns follow GoodsID. For example, fields
            // F1 and F2 produce "(GoodsID,F1,F2) Values (ID,v1,v2)", with each value taken from
            // GetSqlValue.
            if (ge.Length >= 1)
            {
                sb.Append(",");
                sb1.Append(",");
            }
            for (int i = 0; i < ge.Length; i++)
            {
                sb.Append(ge[i].FieldName); //构造字段名称。
                sb1.Append(ge[i].GetSqlValue()); //构造值。
                if (i < ge.Length - 1)
                {
                    sb.Append(",");
                    sb1.Append(",");
                }
            }
            // With no extend fields, no row is inserted, yet the method still returns true.
            if (ge.Length > 0)
            {
                string sql = "Insert Into CYVORIA_GoodsExtend (GoodsID" + sb + ") Values (" + g.ID + "" + sb1 + ")";
                this.Db.ExecuteNonQuery(sql);
            }

            return flag;
        }

        /// <summary>
        /// 更新扩展属性。
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public bool ExtendUpdate(Goods g)
        {
            bool flag = true;

            //如果有则更新。
            if (CheckHaveGoodsExtend(g))
            {
                var ge = g.Extends;
                var sb = new StringBuilder();

                for (int i = 0; i < ge.Length; i++)
                {
                    sb.Append(ge[i].FieldName + " = " + ge[i].GetSqlValue());
                    if (i < ge.Length - 1)
                    {
                        sb.Append(",");
                    }
                }
                if (ge.Length > 0)
                {
                    sql = "Update CYVORIA_GoodsExtend Set " + sb.ToString() + " Where GoodsID = " + g.ID;
                    Db.ExecuteNonQuery(sql);
                }
            }
            else //没有则插入。
            {
                flag = ExtendInsert(g);
            }

            return flag;
        }

        //检查是否有商品的扩展属性。
        public bool CheckHaveGoodsExtend(Goods g)
        {
            sql = "Select Count(*) From CYVORIA_GoodsExtend Where GoodsID = " + g.ID;
            Object obj = Db.ExecuteScalar(sql);
            bool flag = false;

            // Any count above zero means an extend row exists for the goods ID.
            if (Convert.ToInt32(obj) > 0)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// 获得扩展属性。
        /// </summary>
        /// <param name="g"></param>
        /// <returns></returns>
        public DataRow GetExtendValue(Goods g)
        {
            var row = default(DataRow);

            //ID不为0的情况下。
            if (g.ID != 0)
            {
                sql = "Select * From CYVORIA_GoodsExtend Where GoodsID = " + g.ID;
                row = Db.ExecuteDataRow(sql);
            }

            return row;
        }
        #endregion

        /// <summary>
        /// 获得最大的商品编号。
        /// </summary>
        /// <returns></returns>
        public int GetMaxGoodsID()
        {
            sql = "Select Max(GoodsID) From CYVORIA_Goods";
            var ret = Db.ExecuteScalar(sql);
            int GoodsID = 0;

            // A null scalar leaves the result at 0. Any other value is converted through
            // Sit.GetID.
            if (ret != null)
            {
                GoodsID = (int)Sit.GetID(ret);
            }

            return GoodsID;
        }

        #region 商品货号。

        /// <summary>
        /// 检查商品编号是否有重复的。
        /// </summary>
        /// <param name="g"></param>
        /// <param name="isAddGoods"></param>
        /// <returns></returns>
        public bool CheckHaveGoodsNumber(Goods g, bool isAddGoods)
        {
            int count = 0;
            bool flag = false; //返回的变量。

            // When adding, any stored row with the same goods number is a clash. When editing, the
            // goods' own row is excluded, so saving it with an unchanged number is not a clash.
            if (isAddGoods) //处于添加状态中。
            {
                count = Convert.ToInt32(Db.ExecuteScalar("Select Count(*) From CYVORIA_Goods Where GoodsNumber = '" + EscapeSql(g.GoodsNumber) + "'"));
                if (count != 0)
                {
                    flag = true;
                }
            }
            else  //处于修改状态中。
            {
                count = Convert.ToInt32(Db.ExecuteScalar("Select Count(*) From CYVORIA_Goods Where GoodsNumber = '" + EscapeSql(g.GoodsNumber) + "' and GoodsID <> " + g.ID));
                if (count != 0)
                {
                    flag = true;
                }
            }

            return flag;
        }

        #endregion

        /// <summary>
        /// 更新商品点击数。
        /// </summary>
        /// <param name="goodsID"></param>
        /// <returns></returns>
        public bool GoodsViewCountUpdate(int goodsID)
        {
            // The increment happens inside the database, so concurrent views each add one instead
            // of overwriting each other.
            sql = "Update CYVORIA_Goods Set ViewCount = ViewCount + 1 Where GoodsID=" + goodsID;

            Db.ExecuteNonQuery(sql);

            return true;
        }

        #region 关于赠品的操作。

        /// <summary>
        /// 将商品设置为（或取消）赠品状态。
        /// </summary>
        /// <param name="goodsIDs"></param>
        /// <param name="ispresent"></param>
        /// <returns></returns>
        public bool SetGoodsIsPresent(string goodsIDs, bool ispresent)
        {
            // bool.ToString writes True or False, which Jet reads as boolean literals. IDs that
            // are not integers are dropped.
            sql = "update CYVORIA_Goods set IsPresent = " + ispresent.ToString() + " where GoodsID in (" + ToSafeIDList(goodsIDs) + ")";

            Db.ExecuteNonQuery(sql);

            return true;
        }

        #endregion

        #region 购买过该商品的用户还购买过。

        /// <summary>
        /// 购买过指定的商品的用户还购买过的商品。
        /// </summary>
        /// <param name="goodsID"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public DataTable GetUserBoungthGoods(int goodsID, int count)
        {
            if (count > 0)
            {
                // The innermost query finds users who ordered goodsID. The middle query collects
                // every goods ID those users ordered. The outer query returns those goods by
                // ascending ID. goodsID itself is always among them when any order holds it.
                sql = "select top " + count.ToString()
                    + " GoodsID,GoodsNumber,GoodsName"
                    + " from CYVORIA_Goods "
                    + " where GoodsID in ("
                    + " select GoodsID "
                    + " from CYVORIA_OrderForm as of1 inner join CYVORIA_OrderFormDetail as ofd"
                    + " on of1.OrderFormNum = ofd.OrderFormNum"
                    + " where UserID in("
                    + " select UserID"
                    + " from CYVORIA_OrderForm as of1 inner join CYVORIA_OrderFormDetail as ofd"
                    + " on of1.OrderFormNum = ofd.OrderFormNum"
                    + " where GoodsID = " + goodsID.ToString() + "))"
                    + " Order By GoodsID";
            }
            else
            {
                sql = "select GoodsID,GoodsNumber,GoodsName"
                    + " from CYVORIA_Goods "
                    + " where GoodsID in ("
                    + " select GoodsID "
                    + " from CYVORIA_OrderForm as of1 inner join CYVORIA_OrderFormDetail as ofd"
                    + " on of1.OrderFormNum = ofd.OrderFormNum"
                    + " where UserID in("
                    + " select UserID"
                    + " from CYVORIA_OrderForm as of1 inner join CYVORIA_OrderFormDetail as ofd"
                    + " on of1.OrderFormNum = ofd.OrderFormNum"
                    + " where GoodsID = " + goodsID.ToString() + "))"
                    + " Order By GoodsID";
            }

            dataTable = Db.ExecuteDataTable(sql);

            return dataTable;
        }

        #endregion

        #region 获取某分类下的子商品。

        //获取某分类下的子商品。
        public PageDataSource GetChildGoods(string classWhere, int pageSize, int currentPage)
        {
            string sql;

            // A null classWhere lists every on-shelf goods item. Otherwise the condition is
            // wrapped in parentheses, so ORs inside it stay grouped apart from GoodsState.
            if (classWhere == null)
            {
                sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID Where GoodsState = true order by GoodsTop Desc,GoodsTopTime Asc,g.GoodsID Desc";
            }
            else
            {
                // Within the pinned group, GoodsTopTime ascending puts goods pinned earlier first.
                // The rest are ordered by newest ID.
                sql = "select *,ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID Where GoodsState = true and (" + classWhere + ") order by GoodsTop Desc,GoodsTopTime Asc,g.GoodsID Desc";
            }

            dataTable = Db.ExecuteDataTable(sql);

            var psData = new PageDataSource(dataTable, pageSize, currentPage);  //构造分页数据集。
            psData.InitData();

            return psData;
        }
        #endregion

        #region 修改信息。（Cyvoria_Log表）
        /// <summary>
        /// 这个是返回 DataTable 对象的。
        /// </summary>
        /// <returns></returns>
        public DataTable GetLog()
        {
            sql = "Select * from CYVORIA_Log ";
            dataTable = Db.ExecuteDataTable(sql);

            return dataTable;
        }

        /// <summary>
        /// 查找某一条信息。
        /// </summary>
        /// <param name="logID"></param>
        /// <returns></returns>
        public DataRow GetLog(int logID)
        {
            // The whole log table is loaded and filtered in memory with DataTable.Select. The
            // first matching row is returned, or null when none matches.
            dataTable = GetLog();

            if (dataTable != null)
            {
                dataRows = dataTable.Select("LogID=" + logID);

                if ((dataRows != null) && (dataRows.Length > 0))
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

        //按用户查找。
        public DataView GetUserLog(int userID)
        {
            dataTable = GetLog();

            if (dataTable != null)
            {
                //克隆表结构。
                DataTable tempTable = dataTable.Clone();

                //如果用户存在，则按登陆时间倒序排列他的信息。
                dataRows = dataTable.Select(" UserID = " + userID, " LoginDate desc ");

                //如果有的话。
                if (dataRows.Length > 20)
                {
                    listCount = 20;
                }
                else
                {
                    listCount = dataRows.Length;
                }

                //导入行对象。
                for (int i = 0; i < listCount; i++)
                {
                    tempTable.ImportRow(dataRows[i]);
                }

                //导出dataView。
                dataView = tempTable.DefaultView;
            }
            else
            {
                dataView = null;
            }

            return dataView;
        }

        //下面插入记录。
        public bool LogInsert(Log log)
        {
            string sql = "Insert Into CYVORIA_Log([UserID], [LoginIp], [LoginDate]) values(@UserID, @LoginIp, @LoginDate)";

            // Parameters bind by position, so the order here must match UserID, LoginIp and
            // LoginDate in the statement.
            var paramters = new OleDbParameter[3];
            paramters[0] = new OleDbParameter("@UserID", log.UserID);
            paramters[1] = new OleDbParameter("@LoginIp", log.LoginIP);
            paramters[2] = new OleDbParameter("@LoginDate", log.LoginDate.ToString());

            Db.ExecuteNonQuery(sql, CommandType.Text, paramters);

            return true;
        }

        //保存修改过的记录。
        public bool LogUpdate(Log log)
        {
            string sql = "Update CYVORIA_Log Set [UserID] = @UserID, [LoginIp] = @LoginIp, [LoginDate] = @LoginDate  Where [LogID] = @LogID ";

            var paramters = new OleDbParameter[4];
            paramters[0] = new OleDbParameter("@UserID", log.UserID);
            paramters[1] = new OleDbParameter("@LoginIp", log.LoginIP);
            paramters[2] = new OleDbParameter("@LoginDate", log.LoginDate.ToString());
            // LogID is last because its placeholder comes last, in the WHERE clause.
            paramters[3] = new OleDbParameter("@LogID", log.ID);

            Db.ExecuteNonQuery(sql, CommandType.Text, paramters);

            return true;
        }

        //删除指定的记录。
        public bool LogDelete(int id)
        {
            sql = "Delete * from CYVORIA_Log Where LogID=" + id;

            Db.ExecuteNonQuery(sql);

            return true;
        }
        #endregion

        #region 友情链接。（Cyvoria_Link表）

        #region 获取（显示友情链接）

        //获取所有友情链接列表。
        public DataTable GetLink()
        {
            sql = "Select * from CYVORIA_Link Order By Orders asc";
            dataTable = Db.ExecuteDataTable(sql);

            return dataTable;
        }

        //查找一个友情链接信息。
        public DataRow GetLink(Link lk)
        {
            sql = "Select * from CYVORIA_Link Where LinkID=" + lk.ID;
            dataRow = Db.ExecuteDataRow(sql);

            return dataRow;
        }

        //获取文字友情链接。
        public DataTable GetLetterLink()
        {
            // LinkType 0 selects text links, listed in their Orders sequence.
            sql = "Select * from CYVORIA_Link Where LinkType=0 Order By Orders asc";
            dataTable = Db.ExecuteDataTable(sql);

            return dataTable;
        }

        //获取图片友情链接。
        public DataTable GetPicLink(int topNum)
        {
            // LinkType 1 selects picture links, limited to topNum rows with TOP.
            sql = "Select Top " + topNum + " * from CYVORIA_Link Where LinkType=1 Order By Orders asc";
            dataTable = Db.ExecuteDataTable(sql);

            return dataTable;
        }
        #endregion

        #endregion

        #region SQL 值处理。

        /// <summary>
        /// 将一组编号转换为只包含整数的逗号分隔字符串。
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToSafeIDList(string[] ids)
        {
            var list = new List<string>();

            if (ids != null)
            {
                foreach (string id in ids)
                {
                    int value;
                    // Null entries and entries that do not parse as integers after trimming are
                    // dropped. Each kept value is rewritten from the parsed int, so " 4" becomes
                    // "4".
                    if (id != null && int.TryParse(id.Trim(), out value))
                    {
                        list.Add(value.ToString());
                    }
                }
            }

            // For example, {" 4", "x", "7"} gives "4,7". A null array, or one with no valid
            // entries, gives an empty string.
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 将逗号分隔的编号转换为只包含整数的逗号分隔字符串。
        /// </summary>
        /// <param name="ids"></param>
        /// <returns></returns>
        private static string ToSafeIDList(string ids)
        {
            // The string is split on commas and the parts are filtered by the array overload. "1,
            // 2,abc" gives "1,2", and null gives an empty string.
            return ids == null ? string.Empty : ToSafeIDList(ids.Split(','));
        }

        #endregion
    }
}
