/*
 * Maps files, article classes, articles, goods extend attributes, shop counters and supplier
 * totals onto Access tables through OLE DB, building each statement as SQL text and passing it to
 * Db. Most methods write their SQL into the shared field sql and their results into dataTable or
 * dataRow, so those fields hold only the latest call's values. Articles, article classes and
 * extend attributes keep display order in an Orders column: inserts seed it with the new row's ID,
 * and the switch methods swap it with one neighbour. Text values go through Sit.GetFilterSql
 * before being quoted, IDs are concatenated as numbers, and entity writes use OleDbParameter
 * arrays.
 */
using System;
using System.Data;
using System.Data.OleDb;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.DBProvider
{
 public partial class DataProvider:IDataProvider
 {
  #region IDataProvider 成员

  #region 缩略图相关方法
  /// <summary>
  /// 条件全面的更新文件
  /// </summary>
  /// <param name="sf"></param>
  /// <returns></returns>
  public Boolean FileUpdate(SFile sf)
  {
   // Every column of the row is rewritten from sf, keyed by FileID; the result is true only when
   // exactly one row changed.
   Boolean ifSucccess;
   String strSql = "Update CYVORIA_Files Set " +
                       "[FSize] = @FSize, " +
                       "[FPath] = @FPath, " +
                       "[FName] = @FName, " +
                       "[SMName] = @SMName, " +
                       "[SMSize] = @SMSize, " +
                       "[FType] = @FType, " +
                       "[FJoinDate] = @FJoinDate, " +
                       "[BaseFileName] = @BaseFileName, " +
                       "[Backup] = @Backup, " +
                       "[Width] = @Width, " +
                       "[Height] = @Height " +
                       " Where [FID] = @FID ";
   // With the OLE DB provider, parameters bind by position rather than by name, so this array must
   // follow the order of the placeholders in strSql; FID comes last because it is the last
   // placeholder, in the Where clause.
   OleDbParameter[] ps = new OleDbParameter[12];
   ps[0] = new OleDbParameter("@FSize",sf.FileSize);
   ps[1] = new OleDbParameter("@FPath",sf.FilePath);
   ps[2] = new OleDbParameter("@FName",sf.FileName);
   ps[3] = new OleDbParameter("@SMName",sf.SmallFileName);
   ps[4] = new OleDbParameter("@SMSize",sf.SmallFileSize);
   ps[5] = new OleDbParameter("@FType",sf.FileType);
   // JoinDate is sent as the text from DateTime.ToString(), so the stored value depends on the
   // culture the process runs under.
   ps[6] = new OleDbParameter("@FJoinDate", sf.JoinDate.ToString());
   ps[7] = new OleDbParameter("@BaseFileName",sf.BaseFileName);
   ps[8] = new OleDbParameter("@Backup",sf.Backup);
   ps[9] = new OleDbParameter("@Width",sf.Width);
   ps[10] = new OleDbParameter("@Height",sf.Height);
   ps[11] = new OleDbParameter("@FID",sf.FileID);
   Int32 count = this.Db.ExecuteNonQuery(strSql,CommandType.Text,ps);
   // The affected count is compared with 1, so zero rows (an unknown FID) and more than one row
   // both give false.
   ifSucccess = (count == 1 ? true : false);
   return ifSucccess;
  }
  /// <summary>
  /// 删除文件数据库信息（物理文件需要另外删除）
  /// </summary>
  /// <param name="sf"></param>
  /// <returns></returns>
  public Boolean FileDelete(SFile sf)
  {
   // Only sf.FileID is used; the other fields of sf are ignored.
   return this.FileDelete(sf.FileID);
  }
  /// <summary>
  /// 根据文件ID删除文件数据库信息
  /// </summary>
  /// <param name="fileID"></param>
  /// <returns></returns>
  public Boolean FileDelete(Int32 fileID)
  {
   // Returns true whether or not a row with this FID existed, because the affected count is not
   // read.
   sql = "Delete * From CYVORIA_Files Where FID = " + fileID;
   this.Db.ExecuteNonQuery(sql);
   return true;
  }
  /// <summary>
  /// 存在文件的判断
  /// </summary>
  /// <param name="filePath"></param>
  /// <param name="fileName"></param>
  /// <returns></returns>
  public Boolean ExistFile(String filePath, String fileName)
  {
   // A row matches when FPath equals filePath and either FName or BaseFileName equals fileName, so
   // a name stored only as BaseFileName also counts.
   sql = "select Count(*) From CYVORIA_Files Where FPath = '" + Sit.GetFilterSql(filePath)
    + "' and (FName = '" + Sit.GetFilterSql(fileName) + "' or BaseFileName = '"+Sit.GetFilterSql(fileName)+"' )";
   Object o = Db.ExecuteScalar(sql);

   Boolean ifSuccess = false;
   // Comparing the count's string form with "0" makes any count of one or more give true, for
   // example 2 for duplicate rows.
   if (o.ToString() != "0")
   {
    ifSuccess = true;
   }
   return ifSuccess;
  }
  /// <summary>
  /// 存在文件的判断
  /// </summary>
  /// <param name="sf">sFile是条件包含filepath和filename属性，其他不影响</param>
  /// <returns></returns>
  public Boolean ExistFile(SFile sf)
  {
   // Only FilePath and FileName of sf take part in the check.
   return this.ExistFile(sf.FilePath, sf.FileName);
  }
  /// <summary>
  /// 列出图片或文档列表
  /// </summary>
  /// <returns></returns>
  public PageDataSource GetFileList(String orderBy, String folder, Boolean isSplitNull, Int32 pageSize, Int32 currentPage)
  {
   // "Where 1 = 1" lets each optional filter below be appended with a leading "and", whether or
   // not an earlier filter was added.
   sql = "select * From CYVORIA_Files Where 1 = 1";
   // A null folder skips the path filter and lists files from all folders, while an empty string
   // matches only rows with an empty FPath.
   if (folder != null)
   {
    sql = sql + " and FPath = '" + Sit.GetFilterSql(folder)+"'";
   }
   if (isSplitNull == true)
   {
    // This drops rows whose FName is an empty string; rows where FName is Null are dropped as
    // well, because a comparison with Null is not true.
    sql = sql + " and FName <> ''";
   }
   // orderBy is inserted verbatim as the ORDER BY list, for example "FJoinDate Desc", so it must
   // be a non-empty column expression.
   sql = sql + " Order By " + orderBy ;
   dataTable = this.Db.ExecuteDataTable(sql);
   // The query returns every matching row; pageSize and currentPage are passed only to
   // PageDataSource.
   PageDataSource pds = new PageDataSource(dataTable, pageSize, currentPage);
   return pds;
  }
  /// <summary>
  /// 获取图片大小
  /// </summary>
  /// <returns></returns>
  public Double GetFilesSize()
  {
   // A row where either size column is Null adds nothing to the Sum, and an empty table makes Sum
   // return Null, which arrives as DBNull.
   sql = "Select Sum(SMSize + FSize) From CYVORIA_Files";
   Object size = this.Db.ExecuteScalar(sql);
   Double dSize = 0;
   if (!(size is DBNull))
   {
    dSize = Convert.ToDouble(size);
   }
   return dSize;
  }
  /// <summary>
  /// 获取文件夹列表（如有上传文件，则会出现该目录）
  /// </summary>
  /// <returns></returns>
  public DataTable GetImgDirectorys()
  {
    // Grouping by FPath yields each distinct folder once, sorted by path.
    sql = "select FPath from CYVORIA_Files group by FPath order by fpath";
    return this.Db.ExecuteDataTable(sql);
  }
  #endregion

  #region 文章分类方法
  ///<summary>
  /// 得到全部文章分类
  /// 2010.02.01 整理
  ///</summary>
  ///<returns>文章分类表</returns>
  public DataTable GetArticleClass()
  {
    // Orders Desc puts the highest Orders first; because ArticleClassInsert seeds Orders with the
    // new ClassID, newer classes come first until they are reordered.
    sql = "Select * From CYVORIA_ArticleClass Order by orders Desc";
    this.dataTable = Db.ExecuteDataTable(sql);
    return this.dataTable;
  }

  ///<summary>
  /// 根据ClassID得到某个文章分类
  /// 2010.02.01 整理
  ///</summary>
  ///<returns>得到一个文章分类的一条记录</returns>
  public DataRow GetArticleClass(Int32 classID)
  {
    // The row for classID is also left in the dataRow field.
    this.sql = "Select * From Cyvoria_ArticleClass Where ClassID = " + classID;
    this.dataRow = Db.ExecuteDataRow(this.sql);
    return this.dataRow;
  }

  ///<summary>
  /// 得到某个分类的子类
  /// 2009.02.01 整理
  ///</summary>
  ///<returns>指定ParentID下的文章类别</returns>
  public DataTable GetArticleChildClasses(int parentID)
  {
   // Only direct children of parentID are returned, not deeper descendants.
   sql = "Select * From Cyvoria_ArticleClass Where ParentID = " + parentID + " Order BY orders Desc";
   this.dataTable = Db.ExecuteDataTable(sql);
   return this.dataTable;
  }

  ///<summary>
  /// 得到某一个类及子类列表
  /// 2010.02.01 整理
  ///</summary>
  ///<returns>返回多个文章分类</returns>
  public DataTable GetArticleClassList(Int32 classID)
  {
    // The result holds the class itself plus its direct children; for example, classID 4 returns
    // row 4 and every row with ParentID 4. Because it is ordered only by Orders, the parent row is
    // not guaranteed to come first.
    this.sql = "Select * From Cyvoria_ArticleClass Where ParentID = " + classID
         + " or ClassID=" + classID
               + " Order BY orders Desc";
    this.dataTable = this.Db.ExecuteDataTable(sql);
    return this.dataTable;
  }

  ///<summary>
  /// 添加文章类别
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="arc">Article Class对象。</param>
  public Boolean ArticleClassInsert(ArticleClass arc)
  {
   // Insertion runs in steps: insert the row, read back the highest ClassID as the new row's ID,
   // set its Orders to that ID, and increment the parent's Child counter.
   sql = "Insert Into CYVORIA_ArticleClass" +
         "(ClassName,ParentID,Amount,Orders,IsShow,child)" +
         " values(@ClassName,@ParentID,@Amount,@Orders,@IsShow,@child)";
   OleDbParameter[] ps = new OleDbParameter[6];
   ps[0] = new OleDbParameter("@ClassName", arc.Name);
   ps[1] = new OleDbParameter("@ParentID", arc.ParentID);
   ps[2] = new OleDbParameter("@Amount", arc.Amount);
   ps[3] = new OleDbParameter("@Orders", arc.Orders);
   ps[4] = new OleDbParameter("@IsShow", arc.IsShow);
   ps[5] = new OleDbParameter("@Child", arc.Child);
   Db.ExecuteNonQuery(sql, CommandType.Text, ps);
   // The new ID is taken as the largest ClassID in the table, which relies on the autonumber
   // increasing and on no other insert running between these statements.
   sql = "Select top 1 ClassID From CYVORIA_ArticleClass Order BY ClassID DESC";
   Int32 classID = Convert.ToInt32(Db.ExecuteDataRow(sql)[0]);
   // Setting Orders equal to the ClassID gives each new class an Orders value larger than those
   // seeded before it, so ArticleClassCompositor has distinct values to swap.
   sql = "Update CYVORIA_ArticleClass Set Orders = " + classID
         + " Where Classid = " + classID;
   Db.ExecuteNonQuery(sql);
   // Child counts the parent's direct subclasses; when ParentID matches no row, as for a top-level
   // class, this update changes nothing.
   sql = "Update CYVORIA_ArticleClass Set Child = child + 1 Where Classid = " + arc.ParentID;
   Db.ExecuteNonQuery(sql);
   return true;
  }

  ///<summary>
  /// 修改文章分类
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="arc">Article Class 对象。</param>
  public Boolean ArticleClassUpdate(ArticleClass arc)
  {
    // The stored row is read first so its old ParentID can be compared with the new one. The Child
    // counters move only when the parent changes; for example, moving class 9 from parent 2 to
    // parent 5 decrements row 2 and increments row 5.
    sql = "Select * From CYVORIA_ArticleClass Where ClassID = " + arc.ID;
    dataRow = Db.ExecuteDataRow(sql);
    if (arc.ParentID != Convert.ToInt32(dataRow["ParentID"]))
    {
      sql = "Update CYVORIA_ArticleClass Set Child = Child - 1 Where ClassID = " + dataRow["ParentID"];
      Db.ExecuteNonQuery(sql);
      sql = "Update CYVORIA_ArticleClass Set Child = Child + 1 Where ClassID = " + arc.ParentID;
      Db.ExecuteNonQuery(sql);
    }
    // This update writes every field from arc, including Child, so arc.Child must already hold the
    // class's own subclass count or the stored count is replaced.
    sql = "Update CYVORIA_ArticleClass Set ClassName = @ClassName,ParentID = @ParentID,Amount = @Amount,Orders = @Orders,IsShow = @IsShow,Child = @Child Where ClassID = @ClassID";
    OleDbParameter[] ps = new OleDbParameter[7];
    ps[0] = new OleDbParameter("@ClassName", arc.Name);
    ps[1] = new OleDbParameter("@ParentID", arc.ParentID);
    ps[2] = new OleDbParameter("@Amount", arc.Amount);
    ps[3] = new OleDbParameter("@Orders", arc.Orders);
    ps[4] = new OleDbParameter("@IsShow", arc.IsShow);
    ps[5] = new OleDbParameter("@Child", arc.Child);
    ps[6] = new OleDbParameter("@ClassID", arc.ID);
    Db.ExecuteNonQuery(sql, CommandType.Text, ps);
    return true;
  }

  /// <summary>
  /// 删除文章分类
  /// 2010.02.01 整理
  /// </summary>
  /// <param name="arc">ArticleClass对象</param>
  public Boolean ArticleClassDelete(ArticleClass arc)
  {
   // The parent's Child counter is decremented through arc.ParentID, so arc must carry the stored
   // parent for the counts to stay consistent.
   sql = "Delete * From CYVORIA_ArticleClass Where ClassID = " + arc.ID;
   this.Db.ExecuteNonQuery(sql);
   sql = "Update CYVORIA_ArticleClass Set Child = child -1 Where ClassID = " + arc.ParentID;
   this.Db.ExecuteNonQuery(sql);
   return true;
  }

  ///<summary>
  /// 文章分类交换
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="arc">Article Class 对象。</param>
  public Boolean ArticleClassCompositor(ArticleClass arc)
  {
    // "Up" finds the sibling (same ParentID) with the nearest larger Orders; anything else finds
    // the nearest smaller one. Because the lists show Orders descending, larger means earlier in
    // the list.
    if (arc.OrderState == "Up")
    {
      sql = "Select Top 1 * From Cyvoria_ArticleClass Where Orders >" + arc.Orders
        + " and ParentID = " + arc.ParentID
        + " Order by Orders asc";
    }
    else
    {
      sql = "Select Top 1 * From Cyvoria_ArticleClass Where Orders < " + arc.Orders
                     + " and ParentID = " + arc.ParentID
                     + " Order by orders desc";
    }
    // The two updates swap Orders values. For example, with arc.Orders 5, direction Up and
    // siblings at 3 and 8, arc's row gets 8 and the row that had 8 gets 5. With no neighbour, as
    // at either end, nothing changes and true is still returned. The swap writes arc.Orders, so it
    // must match the stored value.
    this.dataRow = this.Db.ExecuteDataRow(sql);
    if (dataRow != null)
    {
      sql = "Update Cyvoria_ArticleClass Set Orders = " + this.dataRow["Orders"]
                 + " Where ClassID = " + arc.ID;
      Db.ExecuteNonQuery(sql);
      sql = "Update Cyvoria_ArticleClass Set Orders = " + arc.Orders
                 + " Where ClassID = " + this.dataRow["ClassID"];
      Db.ExecuteNonQuery(sql);
    }
    return true;
  }
  #endregion

  ///<summary>
  /// 添加文章
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="ar">Article对象。</param>
  ///<returns>True或False。</returns>
  public Boolean ArticleInsert(Article ar)
  {
    // Orders is not among the inserted columns; it is filled in afterwards from the new ArticleID.
    // The parameter array follows the placeholder order.
    String strSql = "Insert Into CYVORIA_Article(ParentID,Title,KeyWord,Description,"
                  + "Content,IsTop,JoinDate,BrowseTime) " +
                  "values(@ParentID,@Title,@KeyWord,@Description," +
                  "@Content,@IsTop,@JoinDate,@BrowseTime)";
    OleDbParameter[] ps = new OleDbParameter[8];
    ps[0] = new OleDbParameter("@ParentID", ar.ParentID);
    ps[1] = new OleDbParameter("@Title", ar.Title);
    ps[2] = new OleDbParameter("@KeyWord", ar.Keyword);
    ps[3] = new OleDbParameter("@Description", ar.Description);
    ps[4] = new OleDbParameter("@Content", ar.Content);
    ps[5] = new OleDbParameter("@IsTop", ar.IsTop);
    ps[6] = new OleDbParameter("@JoinDate", ar.JoinDate.ToString());
    ps[7] = new OleDbParameter("@BrowseTime", ar.BrowseTime);
    Db.ExecuteNonQuery(strSql, CommandType.Text, ps);
    // The newest article is found as the highest ArticleID. Setting Orders to that ID puts the
    // article first within its IsTop group in GetArticles, which sorts by Orders DESC.
    strSql = "Select Top 1 ArticleID From Cyvoria_Article Order by ArticleID DESC";
    this.dataRow = this.Db.ExecuteDataRow(strSql);
    if (dataRow != null)
    {
      strSql = "Update Cyvoria_Article Set Orders = " + dataRow["ArticleID"] + " Where ArticleID=" + dataRow["ArticleID"];
      Db.ExecuteNonQuery(strSql);
    }
    return true;
  }

  ///<summary>
  /// 修改文章
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="ar">Article对象。</param>
  ///<returns>True或False。</returns>
  public Boolean ArticleUpdate(Article ar)
  {
    // Orders is not touched here, so an update keeps the article's current position.
    String strSql = "Update Cyvoria_article " +
                    "Set ParentID=@ParentID,Title=@Title,KeyWord=@KeyWord," +
                     "Description=@Description,Content=@Content,IsTop=@IsTop,JoinDate=@JoinDate,BrowseTime=@BrowseTime " +
                     "Where ArticleID=@ArticleID";
    OleDbParameter[] ps = new OleDbParameter[9];
    ps[0] = new OleDbParameter("@ParentID", ar.ParentID);
    ps[1] = new OleDbParameter("@Title", ar.Title);
    ps[2] = new OleDbParameter("@KeyWord", ar.Keyword);
    ps[3] = new OleDbParameter("@Description", ar.Description);
    ps[4] = new OleDbParameter("@Content", ar.Content);
    ps[5] = new OleDbParameter("@IsTop", ar.IsTop);
    ps[6] = new OleDbParameter("@JoinDate", ar.JoinDate.ToString());
    ps[7] = new OleDbParameter("@BrowseTime", ar.BrowseTime);
    // @ArticleID comes last because the Where clause holds the last placeholder in the statement.
    ps[8] = new OleDbParameter("@ArticleID", ar.ID);
    this.Db.ExecuteNonQuery(strSql, CommandType.Text, ps);
    return true;
  }

  ///<summary>
  /// 删除文章
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="ar">Article对象。</param>
  ///<returns>True或False。</returns>
  public Boolean ArticleDelete(Article ar)
  {
   // The article is removed by ID alone, and true is returned whether or not a row matched.
   String strSql = "Delete From Cyvoria_article Where ArticleID=" + ar.ID;
   Db.ExecuteNonQuery(strSql);
   return true;
  }

  ///<summary>
  /// 分页获得文章列表
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="title">搜索按标题，为空表示忽略。</param>
  ///<param name="classIDStr">分类ID列表，为空表示忽略。</param>
  ///<param name="pageSize">每页条数，为0表示忽略。</param>
  ///<param name="currentPage">当前页索引。</param>
  ///<returns>返回一个PageDataSource对象。(PageDataSource是一个继承自Datatable对象)</returns>
  public PageDataSource GetArticles(String title,String classIDStr,Int32 pageSize,Int32 currentPage)
  {
    if (pageSize == 0)
    {
      this.sql = "Select * From Cyvoria_Article ";
    }
    else
    {
      this.sql = "Select * From Cyvoria_Article ";
    }
    // "Where" is added by the first filter present: the title filter opens with it, and the class
    // filter then joins with "and", or opens with "Where" itself when no title was given.
    if ((title != null) && (title != ""))
    {
      // The title is matched as a substring through LIKE with % on both sides; for example, "news"
      // finds "Latest news today".
      this.sql = sql + "Where Title like '%" + Sit.GetFilterSql(title) + "%'";
    }
    if ((classIDStr != null) && (classIDStr != ""))
    {
     // classIDStr is turned into a comma list of integers before it is placed in the IN list.
     String idList = ToArticleClassIDList(classIDStr);
     sql += ((title == null) || (title == "")) ? " Where ParentID in(" + idList + ")" : " and ParentID in(" + idList + ")";
    }
    // IsTop is sorted before Orders; ascending puts Access True (-1) rows ahead of False (0).
    // Within each group the highest Orders comes first, which by default is the newest article.
    sql += " Order by IsTop Asc,Orders DESC";
    DataTable dt = Db.ExecuteDataTable(sql);
    PageDataSource pds = new PageDataSource(dt, pageSize, currentPage);
    pds.InitData();
    return pds;
  }

  /// <summary>
  /// Each comma-separated entry is trimmed and parsed as Int32, so " 3, 7,,12" becomes "3,7,12" and
  /// empty entries are dropped. A non-numeric entry throws FormatException, and a value outside the
  /// Int32 range throws OverflowException, before any SQL runs.
  /// </summary>
  private static String ToArticleClassIDList(String idStr)
  {
    String[] parts = idStr.Split(new Char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    for (Int32 i = 0; i < parts.Length; i++)
    {
      parts[i] = Int32.Parse(parts[i].Trim()).ToString();
    }
    return String.Join(",", parts);
  }

  /// <summary>
  /// 根据文章ID获得文章实体
  /// 2010.02.01 整理
  /// </summary>
  /// <param name="articleID">文章ID。</param>      
  /// <returns></returns>
  public DataRow GetArticle(Int32 articleID)
  {
    // The row for articleID is also left in the dataRow field.
    this.sql = "Select * From Cyvoria_Article Where ArticleID = " + articleID;
    this.dataRow = Db.ExecuteDataRow(this.sql);
    return this.dataRow;
  }

  ///<summary>
  /// 文章排序交换
  /// 2010.02.01 整理
  ///</summary>
  ///<param name="ar">Article对象。</param>
  public void SwitchArticle(Article ar)
  {
    // Unlike ArticleClassCompositor, the neighbour is searched across all articles, not only those
    // with the same ParentID, so the swap partner may belong to another class.
    if (ar.CompositorType == "Up")
    {
      this.sql = "Select Top 1 * From Cyvoria_Article Where Orders >" + ar.Orders 
                 + " Order by orders asc";
    }
    else
    {
      this.sql = "Select Top 1 * From Cyvoria_Article Where Orders < " + ar.Orders
                     + " Order by Orders Desc";
    }
    // This is the same swap as for classes. For example, ar.Orders 10 moving Up past 12 leaves ar
    // at 12 and the other article at 10; with no neighbour nothing happens. ar.Orders must equal
    // the stored value.
    this.dataRow = this.Db.ExecuteDataRow(this.sql);
    if (dataRow != null)
    {
      this.sql = "Update Cyvoria_Article Set Orders = " + this.dataRow["Orders"]
                 + " Where ArticleID = " + ar.ID;
      this.Db.ExecuteNonQuery(sql);
      this.sql = "Update Cyvoria_Article Set Orders = " + ar.Orders
                 + " Where ArticleID = " + this.dataRow["ArticleID"];
      this.Db.ExecuteNonQuery(sql);
    }
  }
  #region 数据统计管理方法
  /// <summary>
  /// 获取"购物中心状态"详细信息
  /// </summary>
  /// <returns></returns>
  public Int32[] GetShopInfo()
  {
    // The slots of the returned array are: 0, orders with state 1; 1, leave words not replied to;
    // 2, comments with ShowType false; 3, Goods.GetGoodsAlertCount; 4, Goods.GetGoodsCount.
    // Callers read them by this position.
    Int32[] intInfo = new Int32[5];

    sql = "Select Count(OrderFormID) From Cyvoria_OrderForm Where state = 1";
    // The (Int32) casts unbox the scalar, so they succeed only when the provider returns Count as
    // a boxed Int32; any other numeric type throws InvalidCastException.
    intInfo[0] = (Int32)Db.ExecuteScalar(sql);

    sql = "Select Count(leaveID) From Cyvoria_LeaveWord Where IsReply = false";
    intInfo[1] = (Int32)Db.ExecuteScalar(sql);

    sql = "Select Count(commentid) From Cyvoria_comment Where ShowType = false";
    intInfo[2] = (Int32)Db.ExecuteScalar(sql);

    intInfo[3] = Goods.GetGoodsAlertCount();

    intInfo[4] = Goods.GetGoodsCount();

    return intInfo;
  }
  #endregion

  #region 数据表操作放法
  /// <summary>
  /// 检查是否已经建立过该表
  /// </summary>
  /// <param name="tableName"></param>
  /// <returns></returns>
  public Boolean CheckHaveTable(String tableName)
  {
   // Existence is tested by running a count against the table; any exception, from a missing table
   // or any other cause, is reported as false.
   Boolean ifSuccess = true;
   sql = "Select Count(*) From " + tableName;
   try
   {
    Db.ExecuteNonQuery(sql);
   }
   catch
   {
    ifSuccess = false;
   }
   return ifSuccess;
  }
  /// <summary>
  /// 建立一个ACCESS新表
  /// </summary>
  /// <param name="dt">表结构</param>
  /// <param name="idName">ID字段名</param>
  /// <param name="typeName">字段类型，若为null表示按默认的来</param>
  /// <returns></returns>
  public Boolean CreateTable(DataTable dt, String idName, String[] typeName)
  {
   if (dt.TableName == "")
   {
    throw new Exception("建表时未指定表名.");
   }
   Boolean ifSuccess = true;
   // Counter is the Access autonumber type, so the idName column is created first as an
   // auto-incrementing column, followed by the DataTable's own columns. For example, columns Name
   // (String) and Age (Int32) with typeName {"text(50)"} give "Create Table T( ID Counter,Name
   // text(50),Age integer)".
   sql = "Create Table " + dt.TableName + "( " + idName + " Counter";
   Int32 i = 0;
   String type;
   foreach (DataColumn dc in dt.Columns)
   {
    type = null;
    // typeName is matched to columns by index. A null array, a null entry, or an array shorter
    // than the column list leaves those columns at the default type from GetColumnType.
    if (typeName != null)
    {
     if (typeName.Length >= i + 1)
     {
      type = typeName[i];
     }
    }
    sql += "," + dc.ColumnName + " " + this.GetColumnType(dc, type);
    i++;
   }
   sql += ")";
   try
   {
    Db.ExecuteNonQuery(sql);
   }
   catch
   {
    ifSuccess = false;
    // Failures return false, but when Sit.IsDebug is true the exception is rethrown with "throw;",
    // which keeps its original stack trace.
    if (Sit.IsDebug == true)
    {
     throw;
    }
   }
   return ifSuccess;
  }
  /// <summary>
  /// 建立一个ACCESS新表，字段类型按默认设置
  /// </summary>
  /// <param name="dt"></param>
  /// <param name="idName"></param>
  /// <returns></returns>
  public Boolean CreateTable(DataTable dt, String idName)
  {
   // Passing null for typeName makes every column use the default type mapping.
   return CreateTable(dt, idName, null);
  }
  /// <summary>
  /// 修改表结构
  /// </summary>
  /// <param name="tableName"></param>
  /// <param name="columnName"></param>
  /// <param name="type"></param>
  /// <returns></returns>
  public Boolean AlterTable(String tableName, String columnName, String type)
  {
   Boolean ifSuccess = true;
   // There is no try/catch here, unlike the other DDL methods, so a failing ALTER propagates as an
   // exception; otherwise the method returns true.
   sql = "Alter Table " + tableName + " alter Column " + columnName + " " + type;
   Db.ExecuteNonQuery(sql);
   return ifSuccess;
  }
  /// <summary>
  /// 在表中添加字段
  /// </summary>
  /// <param name="tableName"></param>
  /// <param name="columnName"></param>
  /// <param name="type"></param>
  /// <returns></returns>
  public Boolean AddColumnToTable(String tableName, String columnName, String type)
  {
   Boolean ifSuccess = true;
   // type is the full Access type text, such as "integer" or "text(50)"; any exception, including
   // one for a column that already exists, yields false.
   sql = "Alter Table " + tableName + " add Column " + columnName + " " + type;
   try
   {
    Db.ExecuteNonQuery(sql);
   }
   catch
   {
    ifSuccess = false;
   }
   return ifSuccess;
  }
  /// <summary>
  /// 在表中删除字段
  /// </summary>
  /// <param name="tableName"></param>
  /// <param name="columnName"></param>
  /// <param name="type"></param>
  /// <returns></returns>
  public Boolean DropColumnFromTable(String tableName, String columnName, String type)
  {
   Boolean ifSuccess = true;
   // Any exception from the statement is reported as false rather than thrown.
   sql = "Alter Table " + tableName + " drop Column " + columnName + " " + type;
   try
   {
    Db.ExecuteNonQuery(sql);
   }
   catch
   {
    ifSuccess = false;
   }
   return ifSuccess;
  }
  /// <summary>
  /// 删除表
  /// </summary>
  /// <param name="tableName"></param>
  /// <returns></returns>
  public Boolean DropTable(String tableName)
  {
   Boolean ifSuccess = true;
   // Dropping a table that does not exist makes the statement fail, which is reported as false.
   sql = "drop table " + tableName;
   try
   {
    Db.ExecuteNonQuery(sql);
   }
   catch
   {
    ifSuccess = false;
   }
   return ifSuccess;
  }
  /// <summary>
  /// 根据DataColumn可以按typeName得到类型定义
  /// </summary>
  /// <param name="dc"></param>
  /// <param name="typeName">若为null则按默认的DataColumn的数据类型来，否则按此类型来,目前typeName去除了size功能，将沿用了access的数据类型名称</param>
  /// <returns></returns>
  protected String GetColumnType(DataColumn dc, String typeName)
  {
   // The mapping is: String to varchar; Int32 and Int64 to integer; Single, Double and Decimal to
   // FLOAT; DateTime to dateTime; Boolean to BIT. Any other type, for example Byte or Guid, leaves
   // sqlType empty, so the column is emitted with no type text.
   String sqlType = "";
   if (typeName == null)
   {
    if (dc.DataType == typeof(String))
    {
     sqlType = "varchar";
    }
    if ((dc.DataType == typeof(Int32)) || (dc.DataType == typeof(Int64)))
    {
     sqlType = "integer";
    }
    if ((dc.DataType == typeof(Single)) || (dc.DataType == typeof(Double)) || (dc.DataType == typeof(Decimal)))
    {
     sqlType = "FLOAT";
    }
    if (dc.DataType == typeof(DateTime))
    {
     sqlType = "dateTime";
    }
    if (dc.DataType == typeof(Boolean))
    {
     sqlType = "BIT";
    }
   }
   else
   {
    // A supplied typeName is used verbatim, and the DataColumn's own type is ignored.
    sqlType = typeName;
   }
   return sqlType;
  }
  /// <summary>
  /// 根据DataColumn不设置类型名称，可以按默认得到类型定义
  /// </summary>
  /// <param name="dc"></param>
  /// <returns></returns>
  protected String GetColumnType(DataColumn dc)
  {
   // Passing null selects the default mapping from the column's DataType.
   return this.GetColumnType(dc, null);
  }
  #endregion

  #region IDataProvider 成员


  #region 扩展属性
  /// <summary>
  /// 通过名称获取商品扩展属性
  /// </summary>
  /// <param name="name">名称</param>
  /// <returns>DataRow</returns>
  public DataRow GetGoodsExtend(String name)
  {
   // The attribute is looked up by its Name column rather than by its EID key.
   sql = "Select * From CYVORIA_GoodsExtendExplan where Name = '" + Sit.GetFilterSql(name)+"'";
   return Db.ExecuteDataRow(sql);
  }

  /// <summary>
  /// 通过ID获取商品扩展属性
  /// </summary>
  /// <param name="id">ID</param>
  /// <returns>GoodsExtend</returns>
  public DataRow GetGoodsExtend(Int32 id)
  {
    // The attribute is looked up by its EID key.
    sql = "Select * From CYVORIA_GoodsExtendExplan where EID = " + id;
    return Db.ExecuteDataRow(sql);
  }

  /// <summary>
  /// 添加扩展属性
  /// </summary>
  /// <param name="goodsExtend"></param>
  /// <returns></returns>
  public void GoodsExtendInsert(GoodsExtend goodsExtend)
  {
      // Bracketed names let column names such as Values be used as identifiers; ValueMode and
      // ValueType are stored as Int32 casts of the object's values.
      string strSql = "Insert Into CYVORIA_GoodsExtendExplan(" +
                "[FieldName],[Name],[Backup],[ValueMode],[Values],[ValueType],[DefaultValue],[searchEnabled],[textBoxLine],[Orders],[GoodsClassIDs],[IsUserOperate])" +
                " values(" +
                "@FieldName,@Name,@Backup,@ValueMode,@Values,@ValueType,@DefaultValue,@searchEnabled,@textBoxLine,@Orders,@GoodsClassIDs,@IsUserOperate)";

      OleDbParameter[] ps =
      {
       new OleDbParameter("@FieldName", goodsExtend.FieldName),
      new OleDbParameter("@Name", goodsExtend.Name),
      new OleDbParameter("@Backup", goodsExtend.Backup),
      new OleDbParameter("@ValueMode", (Int32)goodsExtend.ValueMode),
      new OleDbParameter("@Values", goodsExtend.Values),
      new OleDbParameter("@ValueType", (Int32)goodsExtend.ValueType),
      new OleDbParameter("@DefaultValue", goodsExtend.DefaultValue),
      new OleDbParameter("@searchEnabled", goodsExtend.SearchEnabled),
      new OleDbParameter("@textBoxLine", goodsExtend.TextBoxLine),
      new OleDbParameter("@Orders", goodsExtend.Orders),
      new OleDbParameter("@GoodsClassIDs", goodsExtend.GoodsClassIdStr),
      new OleDbParameter("@IsUserOperate", goodsExtend.IsUserOperate)
      };

      // Nothing is read back after the insert, so goodsExtend.ID is not updated here, and Orders
      // must already be set by the caller.
      Db.ExecuteNonQuery(strSql, CommandType.Text, ps);
  }

  /// <summary>
  /// 排序交换
  /// </summary>
  /// <param name="goodsExtend"></param>
  /// <param name="state"></param>
  public Boolean SwitchGoodsExtend(GoodsExtend goodsExtend, string state)
  {
    // The direction is reversed compared with the article methods: "up", compared
    // case-insensitively, takes the nearest smaller Orders, matching the ascending order of
    // GetAllExtend, where smaller Orders comes first.
    if (state.ToLower() == "up"){
      sql = "Select Top 1 * FROM CYVORIA_GoodsExtendExplan Where Orders < " + goodsExtend.Orders + " Order by Orders Desc";
    }
    else{
      sql = "Select Top 1 * FROM CYVORIA_GoodsExtendExplan Where Orders > " + goodsExtend.Orders + " Order by Orders ";
    }
    //根据命令查出来的id进行修改.

    this.dataTable = this.Db.ExecuteDataTable(sql);
    // For example, with goodsExtend.Orders 4, direction "up" and neighbours at 2 and 7, the row at
    // 2 gets 4 and goodsExtend's row gets 2. The cache is cleared only when a swap happened, and
    // true is returned either way.
    if (dataTable != null && dataTable.Rows.Count > 0)
    {
      sql = "Update CYVORIA_GoodsExtendExplan SET Orders=" + goodsExtend.Orders
        + " WHERE EID = " + dataTable.Rows[0]["EID"];
      this.Db.ExecuteNonQuery(sql);
      sql = "Update CYVORIA_GoodsExtendExplan SET Orders = " + dataTable.Rows[0]["Orders"]
        + " WHERE EID = " + goodsExtend.ID;
      this.Db.ExecuteNonQuery(sql);
      //清空缓存
      goodsExtend.ClearCache();
    }
    return true;
  }

  /// <summary>
  /// 修改扩展属性
  /// </summary>
  /// <param name="goodsExtend"></param>
  /// <returns></returns>
  public void GoodsExtendUpdate(GoodsExtend goodsExtend)
  {
      // The parameter order follows the placeholders, so @EID comes last to match the Where
      // clause.
      string strSql = "Update CYVORIA_GoodsExtendExplan Set " +
                      "[FieldName] = @FieldName, " +
                      "[Name] = @Name, " +
                      "[Backup] = @Backup, " +
                      "[ValueMode] = @ValueMode, " +
                      "[Values] = @Values, " +
                      "[ValueType] = @ValueType, " +
                      "[DefaultValue] = @DefaultValue, " +
                      "[searchEnabled] = @searchEnabled, " +
                      "[textBoxLine] = @textBoxLine, " +
                      "[Orders] = @Orders, " +
                      "[GoodsClassIDs] = @GoodsClassIDs, " +
                      "[IsUserOperate] = @IsUserOperate " +
                      " Where [EID] = @EID ";

      OleDbParameter[] ps =
      {					
        new OleDbParameter("@FieldName",goodsExtend.FieldName),
        new OleDbParameter("@Name",goodsExtend.Name),
        new OleDbParameter("@Backup",goodsExtend.Backup),
        new OleDbParameter("@ValueMode",(Int32)goodsExtend.ValueMode),
        new OleDbParameter("@Values",goodsExtend.Values),
        new OleDbParameter("@ValueType",(Int32)goodsExtend.ValueType),
        new OleDbParameter("@DefaultValue",goodsExtend.DefaultValue),
        new OleDbParameter("@searchEnabled",goodsExtend.SearchEnabled),
        new OleDbParameter("@textBoxLine",goodsExtend.TextBoxLine),
        new OleDbParameter("@Orders",goodsExtend.Orders),
        new OleDbParameter("@GoodsClassIDs",goodsExtend.GoodsClassIdStr),
        new OleDbParameter("@IsUserOperate",goodsExtend.IsUserOperate),
        new OleDbParameter("@EID",goodsExtend.ID)
      };

      Db.ExecuteNonQuery(strSql, CommandType.Text, ps);
  }

  /// <summary>
  /// 删除扩展属性
  /// </summary>
  /// <param name="goodsExtend"></param>
  /// <returns></returns>
  public void GoodsExtendDelete(GoodsExtend goodsExtend)
  {
    // The row is removed by EID; ExecuteScalar runs the statement and its return value is
    // discarded.
    sql = "Delete * From CYVORIA_GoodsExtendExplan Where EID = " + goodsExtend.ID;
    Db.ExecuteScalar(sql);
  }

  /// <summary>
  /// 获取所有扩展属性
  /// </summary>
  /// <returns>DataTable</returns>
  public DataTable GetAllExtend()
  {
    // Rows are in ascending Orders, the order that SwitchGoodsExtend's "up" moves toward.
    sql = "Select * From CYVORIA_GoodsExtendExplan Order By Orders";
    return Db.ExecuteDataTable(sql);
  }

  /// <summary>
  /// 获取所有启用搜索的扩展属性
  /// </summary>
  /// <returns>DataTable</returns>
  public DataTable GetSearchEnabledExtend()
  {
    // Only attributes with searchEnabled true are returned, still ordered by Orders.
    sql = "Select * From CYVORIA_GoodsExtendExplan Where searchEnabled = true Order By Orders";
    return Db.ExecuteDataTable(sql);
  }
  #endregion

  #region 实时出货单
  /// <summary>
  /// 拆分配合重新变成实时出货单
  /// </summary>
  /// <param name="_feederID">供货商ID,-1表示抓全部待配货的供货商</param>
  /// <returns></returns>
  public DataTable GetCarrierTotal(Int32 _feederID)
  {
    // There are three cases: 0 lists only lines with no supplier, any negative value lists every
    // supplier plus the no-supplier lines, and 1 or more lists a single supplier. Every case takes
    // only detail lines of orders in State 3 with IsRequest false, summing GoodsCount per
    // supplier, goods, name, base price and member price.
    if (_feederID < 1)
    {
      if (_feederID == 0)
      {
        // FeederName is a fixed text label here because FeederID 0 has no provider row to name it.
        sql = "SELECT a.FeederID AS FeederID,'无供货商' AS FeederName,a.GoodsID AS GoodsID,a.GoodsName,sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice " +
                "FROM CYVORIA_OrderFormDetail AS a,CYVORIA_OrderForm AS c " +
                "WHERE a.OrderFormNum =c.OrderFormNum  and c.State=3 and a.FeederID =0 and a.IsRequest = false " +
                "GROUP BY a.FeederID,a.GoodsID,a.GoodsName,a.basePrice,a.MemberPrice " +
                "ORDER BY a.FeederID,  a.GoodsID, sum(a.GoodsCount),a.basePrice,a.MemberPrice";
      }
      else
      {

        // The first part names each supplier through a correlated subquery on
        // CYVORIA_GoodsProvider, so a FeederID with no provider row still appears with a Null
        // name. UNION then appends the FeederID 0 lines and removes duplicate rows.
        sql =
            "SELECT a.FeederID AS FeederID, " +
            "(select RealName from CYVORIA_GoodsProvider e where a.FeederID =e.ID) AS FeederName, " +
             " a.GoodsID AS GoodsID, a.GoodsName, sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice " +
             "FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c " +
             " WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID <>0 and c.State =3 and a.IsRequest = false Group BY a.FeederID , a.GoodsID, a.GoodsName,a.basePrice,a.MemberPrice " +
             " Order BY a.FeederID , a.GoodsID, a.GoodsName UNION " +
             "SELECT a.FeederID AS FeederID, " +
             "'无供货商' AS FeederName, a.GoodsID " +
             " AS GoodsID, a.GoodsName, sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice " +
             "FROM CYVORIA_OrderFormDetail AS a, CYVORIA_OrderForm AS c " +
             " WHERE a.OrderFormNum=c.OrderFormNum and a.FeederID =0 and c.State =3 and a.IsRequest = false Group by a.FeederID , a.GoodsID, a.GoodsName,a.basePrice,a.MemberPrice";
      }
    }
    else
    {

        // This branch joins CYVORIA_GoodsProvider directly, so lines whose FeederID has no
        // provider row are not returned.
        sql = "SELECT a.FeederID AS FeederID, b.RealName AS FeederName, a.GoodsID AS GoodsID, a.GoodsName, sum(a.GoodsCount) AS GoodsCount,a.basePrice,a.MemberPrice " +
               " FROM CYVORIA_OrderFormDetail AS a, CYVORIA_GoodsProvider AS b, CYVORIA_OrderForm AS c " +
               "WHERE a.OrderFormNum =c.OrderFormNum  and a.FeederID =b.ID and c.State=3 and a.IsRequest = false and a.FeederID = " + _feederID + " GROUP BY a.FeederID, b.RealName, a.GoodsID, a.GoodsName,a.basePrice,a.MemberPrice " +
               "ORDER BY a.FeederID,  a.GoodsID, sum(a.GoodsCount),a.basePrice,a.MemberPrice;";

    }
    // The table from whichever branch was chosen is returned as it is.
    return this.Db.ExecuteDataTable(sql);

  }
  #endregion

  #endregion
 }
#endregion
}
