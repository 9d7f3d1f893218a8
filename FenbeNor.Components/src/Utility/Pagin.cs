/*
 * Pages a DataTable, DataView, array or SqlDataReader and renders HTML navigation for the result.
 * Each constructor fixes pageCount, currentPage, recordCount and the row range [startItem,
 * endItem) in shared fields. The GetData variants then copy out that range, and the link builders
 * and GetFooter read currentPage, prePage and pageCount to decide which links are live. Static
 * link methods replace $CPage$ in a URL template with a page number, while the plain ones append
 * the number to href.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace FenbeNor.Components.Utility {

  /// <summary>
  /// 分页类
  /// </summary>
  public class Pagin {
    private int currentPage;
    private int pageCount;
    private int startItem;
    private int pageSize = 20;
    private int recordCount;
    /// <summary>
    /// Counts rows read so far in the current page; only the SqlDataReader constructor uses it, to
    /// detect page boundaries.
    /// </summary>
    private int currentRecord = 0;
    private int prePage;
    private bool noDate = false;
    /// <summary>
    /// Width of the numbered-link window in GetFooter, set through PageNumber.
    /// </summary>
    private int pageNumber = 3;
    private int endItem;
    private DataTable dataTable;
    private DataView dataView;
    private SqlDataReader dt;
    private Array Arr;

    #region 构造函数

    public Pagin() {}
    /// <summary>
    /// Leaves currentPage at 0, so startItem is 0 and recordCount and endItem stay 0 until
    /// CurrentPage is assigned.
    /// </summary>
    public Pagin(DataTable _dataTable, int _pageSize) {
      if (_dataTable == null) {
        this.setNull();
        return;
      }
      this.dataTable = _dataTable;
      this.pageSize = _pageSize;
      this.InitPageCount(dataTable.Rows.Count, this.pageSize);
      this.startItem = this.pageSize * this.currentPage;
    }
    private void InitPageCount(int count, int pSize) {
      this.pageCount = (count - 1) / pSize + 1;
    }
    /// <summary>
    /// An empty non-null table gets one page and currentPage 1 but leaves noDate false; only a null
    /// table sets it.
    /// </summary>
    public Pagin(DataTable _dataTable, int _pageSize, int _currentPage) {
      this.dataTable = _dataTable;
      this.pageSize = _pageSize;
      if (dataTable == null) {
        this.recordCount = 0;
      }
      else {
        this.recordCount = _dataTable.Rows.Count;
      }
      if (this.dataTable == null) {
        this.noDate = true;
        return;
      }
      this.InitPageCount(_dataTable.Rows.Count, pageSize);
      if (_currentPage > pageCount) {
        this.currentPage = this.pageCount;
      }
      else if (_currentPage < 1) {
        if (this.pageCount == 0) {
          this.currentPage = 0;
        }
        else {
          this.currentPage = 1;
        }
      }
      else {
        this.currentPage = _currentPage;
      }

      InitPageOther();
    }
    /// <summary>
    /// Pages by the view's Count, so the view's row filter decides how many rows are counted.
    /// </summary>
    public Pagin(DataView _dataView, int _pageSize, int _currentPage) {
      this.dataView = _dataView;
      this.pageSize = _pageSize;
      if (_dataView == null) {
        this.recordCount = 0;
      }
      else {
        this.recordCount = _dataView.Count;
      }
      if (this.dataView == null) {
        this.noDate = true;
        return;
      }
      this.InitPageCount(_dataView.Count, pageSize);
      if (_currentPage > this.pageCount) {
        this.currentPage = this.pageCount;
      }
      else if (_currentPage < 1) {
        if (this.pageCount == 0) {
          this.currentPage = 0;
        }
        else {
          this.currentPage = 1;
        }
      }
      else {
        this.currentPage = _currentPage;
      }

      InitPageOther();
    }
    private void InitPageOther() {
      // Turns the one-based page into a zero-based row index: page 3 at 20 per page starts at row
      // 40.
      this.startItem = this.pageSize * (this.currentPage - 1);
      if (this.startItem < 0) {
        this.startItem = 0;
      }

      // prePage is taken before the zero-page fix-up below, so it is -1 whenever currentPage was
      // 0.
      this.prePage = this.currentPage - 1;
      if (this.pageCount == 0&& this.recordCount!=0) {
        this.pageCount = 1;
        this.currentPage = 1;
      }
      this.endItem = this.startItem + this.pageSize;
      if (this.endItem > recordCount)
        this.endItem = recordCount;
    }
    /// <summary>
    /// A null array returns with noDate still false. An empty one sets noDate and leaves
    /// currentPage, startItem and endItem at 0, so GetDataForArr returns an empty array.
    /// </summary>
    public Pagin(Array arr, int _pageSize, int _currentPage) {
      this.Arr = arr;
      this.pageSize = _pageSize;
      if (arr == null) {
        this.pageCount = 0;
        this.startItem = 0;
        this.recordCount = 0;
        return;
      }
      this.recordCount = arr.Length;
      if (this.Arr.Length == 0) {
        this.noDate = true;
        return;
      }
      // Example: 45 items at 20 per page give Ceiling(2.25) = 3 pages; page 3 then spans items 40
      // up to 45.
      this.pageCount = (int)Math.Ceiling((double)this.Arr.Length / (double)this.pageSize);
      if (this.Arr.Length == this.pageSize) {
        this.pageCount = 1;
      }

      if (_currentPage > this.pageCount) {
        this.currentPage = this.pageCount;
      }
      else if (_currentPage < 1) {
        if (this.pageCount == 0) {
          this.currentPage = 0;
        }
        else {
          this.currentPage = 1;
        }
      }
      else {
        this.currentPage = _currentPage;
      }

      this.startItem = this.pageSize * (this.currentPage - 1);
      if (this.startItem < 0) {
        this.startItem = 0;
      }

      this.prePage = this.currentPage - 1;
      if (this.pageCount == 0 && this.recordCount!=0) {
        this.pageCount = 1;
        this.currentPage = 1;
      }

      this.endItem = this.startItem + this.pageSize;
      if (this.endItem > arr.Length)
        this.endItem = arr.Length;
    }
    /// <summary>
    /// Takes the counts as given and does not clamp currentPage; only startItem, prePage and
    /// endItem are derived from them.
    /// </summary>
    public Pagin(bool tr, int _pageCount, int _currentPage, int _recordCount, int _pageSize) {
      this.pageCount = _pageCount;
      this.currentPage = _currentPage;
      this.recordCount = _recordCount;
      this.pageSize = _pageSize;
      InitPageOther();
    }
    /// <summary>
    /// Reads the whole reader once, counting every row but copying only the rows of the requested
    /// page, then closes it. currentPage is not clamped, so a page past the end yields an empty
    /// table while pageCount still reflects the total.
    /// </summary>
    public Pagin(SqlDataReader dt, int pageSize, int currentPage) {
      this.dt = dt;
      this.pageSize = pageSize;
      this.currentPage = currentPage;
      this.startItem = PageSize * (CurrentPage - 1);
      this.endItem = this.startItem + PageSize;

      this.prePage = this.currentPage - 1;

      DataTable d = new DataTable();
      for (int i = 0; i < this.dt.FieldCount; i++) {
        d.Columns.Add(new DataColumn(dt.GetName(i), dt.GetFieldType(i)));
      }

      while (dt.Read()) {

        // During the loop pageCount counts finished pages. Example with page size 2 and page 2:
        // rows 1 and 2 leave it at 0, and row 3 bumps it to 1. Rows 3 and 4 then match currentPage
        // == pageCount + 1 and are copied, and row 5 bumps it to 2, which stops the copying.
        if (this.currentRecord > this.PageSize - 1) {
          pageCount++;
          this.currentRecord = 0;
        }

        this.RecordCount += 1;
        this.currentRecord++;
        if (this.currentPage == pageCount + 1) {
          DataRow dr = d.NewRow();
          for (int i = 0; i < dt.FieldCount; i++) {
            dr[i] = dt.GetValue(i);
          }
          d.Rows.Add(dr);
        }
      }
      dt.Close();
      // Recomputed from the total because the loop counter omits the last page: 4 rows at 2 per
      // page end the loop with 1, and this gives 2.
      this.pageCount = (this.RecordCount - 1) / this.pageSize + 1;

      // dataTable holds only this page, which is why GetData(true) returns it unchanged.
      this.dataTable = d;
    }
    /// <summary>
    /// Reads the four counts by column name from the reader's current row, so the reader must
    /// already be positioned on a row.
    /// </summary>
    private void InitData(SqlDataReader dt1) {

      this.pageCount = Convert.ToInt32(dt1["PageCount"]);
      this.currentPage = Convert.ToInt32(dt1["CurrentPage"]);
      this.recordCount = Convert.ToInt32(dt1["recordCount"]);
      this.pageSize = Convert.ToInt32(dt1["pageSize"]);

      InitPageOther();
    }

    #endregion

    #region 属性
    public int PageCount {
      get {
        return this.pageCount;
      }
    }
    public int CurrentPage {
      get {
        return this.currentPage;
      }
      set {
        if (dataTable != null) {
          // Clamps with floor division, not pageCount: 45 rows at 20 per page caps the page at 2.
          if (value > dataTable.Rows.Count / this.pageSize) {
            this.currentPage = dataTable.Rows.Count / this.pageSize;
          }
          else {
            this.currentPage = value;
          }
          // Here the page is zero-based, unlike in InitPageOther: value 1 gives startItem 20 at 20
          // per page. prePage and recordCount are left as they were.
          this.startItem = this.pageSize * this.currentPage;
          this.endItem = this.startItem + this.pageSize;
        }
      }
    }
    public int StartItem {
      get {
        return this.startItem;
      }
    }
    public int EndItem {
      get {
        return endItem;
      }
      set {
        this.endItem = value;
      }
    }
    /// <summary>
    /// Stays at pageCount on the last page instead of going past it.
    /// </summary>
    public int NextPage {
      get {
        if (this.currentPage < pageCount) {
          return this.currentPage + 1;
        }
        else {
          return this.pageCount;
        }
      }
    }
    public int PrePage {
      get {
        return this.prePage;
      }
    }
    public int RecordCount {
      get {
        return recordCount;
      }
      set {
        recordCount = value;
      }
    }
    public int PageSize {
      get {
        return pageSize;
      }
    }
    public bool NoDate {
      get {
        return noDate;
      }
    }
    /// <summary>
    /// Used for a null table; recordCount and currentPage keep their default of 0.
    /// </summary>
    private void setNull() {
      this.pageCount = 0;
      this.startItem = 0;
      this.noDate = true;
    }
    #endregion

    #region 公共方法
    /// <summary>
    /// With isDataReader true, returns the table the SqlDataReader constructor already cut to one
    /// page. Otherwise copies rows startItem up to endItem into a new table with the same column
    /// captions and types; a null dataTable gives an empty table with no columns.
    /// </summary>
    public DataTable GetData(bool isDataReader) {
      DataTable d;
      if (isDataReader) {
        d = this.dataTable;
      }
      else {
        d = new DataTable();
        if (this.dataTable == null) {

          return new DataTable();
        }
        for (int i = 0; i < this.dataTable.Columns.Count; i++) {
          d.Columns.Add(new DataColumn(this.dataTable.Columns[i].Caption, this.dataTable.Columns[i].DataType));
        }
        // The row-count check guards against endItem beyond the table, which happens on the last
        // page and with the constructor that takes counts as given.
        for (int i = StartItem; i < EndItem && i < dataTable.Rows.Count; i++) {
          DataRow dr = d.NewRow();
          for (int j = 0; j < this.dataTable.Columns.Count; j++) {
            dr[j] = this.dataTable.Rows[i].ItemArray[j];
          }
          d.Rows.Add(dr);
        }
      }
      return d;
    }
    public DataTable GetData() {
      return GetData(false);
    }

    /// <summary>
    /// Copies every row the view exposes into a new table with the base table's column captions and
    /// types. startItem and endItem are not used, so the result is not limited to the current page.
    /// </summary>
    public DataTable GetDataByDataView() {
      DataTable d = new DataTable();
      if (this.dataView == null) {

        return new DataTable();
      }
      for (int i = 0; i < this.dataView.Table.Columns.Count; i++) {
        d.Columns.Add(new DataColumn(this.dataView.Table.Columns[i].Caption, this.dataView.Table.Columns[i].DataType));
      }
      foreach (DataRowView drv in dataView) {
        DataRow dr = d.NewRow();
        for (int i = 0; i < this.dataView.Table.Columns.Count; i++) {
          dr[i] = drv[i];
        }
        d.Rows.Add(dr);
      }

      return d;
    }

    /// <summary>
    /// The result is sized endItem - startItem before the null check, so a null Arr still gives an
    /// array of that length filled with nulls. With the null-array constructor both values are 0
    /// and the array is empty.
    /// </summary>
    public object[] GetDataForArr() {
      object[] obj = new object[this.endItem - this.startItem];
      if (this.Arr == null) {
        return obj;
      }
      Array.Copy(this.Arr, startItem, obj, 0, obj.Length);
      return obj;
    }

    public string GetNumberHref(string href, int i) {
      return GetNumberHref(href, i, "");
    }

    /// <summary>
    /// Replaces every $CPage$ in href with i. With target "_parent" the link points at '#1' and its
    /// onclick navigates the parent window instead.
    /// </summary>
    public string GetNumberHref(string href, int i, string target) {
      if (target == "_parent") {
        return "<a href='#1' onclick=\"parent.location='" + href.Replace("$CPage$", i.ToString()) + "'\">[" + i.ToString() + "]</a>";
      }
      return "<a href=\"" + href.Replace("$CPage$", i.ToString()) + "\">[" + i.ToString() + "]</a>";
    }

    /// <summary>
    /// Appends the page number to href rather than replacing $CPage$, and returns an empty string
    /// when already on the first page.
    /// </summary>
    public string GetFirstPageHref(string href) {
      if (currentPage <= 1) {
        return "";
      }
      else {
        return href + "1";
      }
    }

    public string GetFirstPageHrefForStatic(string href) {
      return GetFirstPageHrefForStatic(href, "");
    }

    /// <summary>
    /// On the first page returns the grey label with no link; otherwise links to page 1, with the
    /// same "_parent" handling as GetNumberHref.
    /// </summary>
    public string GetFirstPageHrefForStatic(string href, string target) {
      if (currentPage <= 1) {
        return " <font color=\"#AAAAA\">首页</font> ";
      }
      else {
        if (target == "_parent") {
          return "<a href='#1' onclick=\"parent.location='" + href.Replace("$CPage$", "1") + "'\">首页</a>";
        }
        else {
          return " <a href=\"" + href.Replace("$CPage$", "1") + "\">首页</a> ";
        }
      }
    }

    public string GetPrePageHref(string href) {
      if (currentPage <= 1) {
        return "";
      }
      else {
        return href + this.prePage.ToString();
      }
    }

    public string GetPrePageHrefForStatic(string href) {
      return GetPrePageHrefForStatic(href, "");
    }

    /// <summary>
    /// Links to prePage, which the constructors set to currentPage - 1.
    /// </summary>
    public string GetPrePageHrefForStatic(string href, string target) {
      if (currentPage <= 1) {
        return " <font color=\"#AAAAA\">上一页</font> ";
      }
      else {
        if (target == "_parent") {
          return "<a href='#1' onclick=\"parent.location='" + href.Replace("$CPage$", this.prePage.ToString()) + "'\">上一页</a>";
        }
        else {
          return " <a href=\"" + href.Replace("$CPage$", this.prePage.ToString()) + "\">上一页</a> ";
        }
      }
    }

    public string GetNextpageHref(string href) {
      if (this.currentPage >= this.pageCount) {
        return "";
      }
      else {
        return href + this.NextPage.ToString();
      }
    }

    public string GetNextpageHrefForStatic(string href) {
      return GetNextpageHrefForStatic(href, "");
    }

    /// <summary>
    /// Greys out the label on or past the last page; otherwise links to NextPage, which never
    /// exceeds pageCount.
    /// </summary>
    public string GetNextpageHrefForStatic(string href, string target) {
      if (this.currentPage >= this.pageCount) {
        return " <font color=\"#AAAAA\">下一页</font> ";
      }
      else {
        if (target == "_parent") {
          return "<a href='#1' onclick=\"parent.location='" + href.Replace("$CPage$", this.NextPage.ToString()) + "'\">下一页</a>";
        }
        else {
          return " <a href=\"" + href.Replace("$CPage$", this.NextPage.ToString()) + "\">下一页</a> ";
        }
      }
    }

    public string GetLastPageHref(string href) {
      if (this.CurrentPage >= this.pageCount) {
        return "";
      }
      else {
        return href + this.pageCount;
      }
    }

    public string GetLastPageHrefForStatic(string href) {
      return GetLastPageHrefForStatic(href, "");
    }

    /// <summary>
    /// Returns the grey label on or past the last page; otherwise links straight to pageCount.
    /// </summary>
    public string GetLastPageHrefForStatic(string href, string target) {

      if (this.CurrentPage >= this.pageCount) {
        return " <font color=\"#AAAAA\">尾页</font> ";
      }
      else {
        if (target == "_parent") {
          return "<a href='#1' onclick=\"parent.location='" + href.Replace("$CPage$", this.pageCount.ToString()) + "'\">尾页</a>";
        }
        else {
          return " <a href=\"" + href.Replace("$CPage$", this.pageCount.ToString()) + "\">尾页</a> ";
        }
      }
    }

    public string GetFooter(string a, string split, bool GoTo, bool haveRecordCount) {
      return GetFooter(a, split, GoTo, haveRecordCount, "");
    }
    /// <summary>
    /// Builds the footer in a fixed order: an optional count summary, first and previous links, the
    /// numbered window, next and last links, then an optional page drop-down.
    /// </summary>
    public string GetFooter(string a, string split, bool GoTo, bool haveRecordCount, string target) {
      System.Text.StringBuilder sb = new System.Text.StringBuilder(50);
      if (haveRecordCount) {
        sb.Append("共［" + this.RecordCount + "］条记录 ");
        sb.Append("第［" + this.CurrentPage + "/" + this.PageCount + "］页 每页［" + this.PageSize + "］条");
      }
      int number = 0, beginNumber = 0, endNumber = 0, i;

      // With pageNumber 3 and 10 pages: page 5 gives the window 4..6. Page 10 leaves number 0 < 1,
      // so 8..10. Page 1 gives 0..2, which the check below moves to 1..3.
      number = this.PageCount - this.CurrentPage;
      if (number < this.pageNumber / 2) {
        beginNumber = this.PageCount - this.pageNumber + 1;
        endNumber = this.PageCount;
      }
      else {
        // An even pageNumber widens the window: width 4 around page 5 of 10 gives 3..7, which is
        // five links.
        beginNumber = this.CurrentPage - this.pageNumber / 2;
        endNumber = this.CurrentPage + this.pageNumber / 2;
      }
      if (beginNumber < 1) {
        beginNumber = 1;
        endNumber = this.pageNumber;
      }
      // Fewer pages than the window width shows all of them: 2 pages give 1..2.
      if (this.PageCount < this.pageNumber) {
        beginNumber = 1;
        endNumber = this.PageCount;
      }

      sb.Append(GetFirstPageHrefForStatic(a, target) + " ");
      sb.Append(GetPrePageHrefForStatic(a, target) + " ");

      for (i = beginNumber; i <= endNumber; i++) {
        sb.Append(GetNumberHref(a, i, target) + " ");
      }

      sb.Append(GetNextpageHrefForStatic(a, target) + " ");
      sb.Append(GetLastPageHrefForStatic(a, target) + " ");

      if (GoTo) {
        // The select carries the template, current page and page count as attributes, and its
        // onchange handler navigates to the chosen option's value. Each page option's value is the
        // template with $CPage$ replaced, and the current page's option is pre-selected.
        sb.Append("<select template='" + a + "' id='pageFooter' currentPage=\"" + this.CurrentPage + "\" pageCount=\"" + this.PageCount + "\" name=select onchange=\"var jmpURL=this.options[this.selectedIndex].value ; if(jmpURL!='') {window.location=jmpURL;} else {this.selectedIndex=0 ;}\" ><option >跳转到</option>");
        for (i = 0; i < this.pageCount; i++) {
          if (i + 1 == this.currentPage) {
            sb.Append("<option selected value=\"" + a.Replace("$CPage$", (i + 1).ToString()) + "\" >第" + (i + 1) + "页</option>");
          }
          else {
            sb.Append("<option value=\"" + a.Replace("$CPage$", (i + 1).ToString()) + "\" >第" + (i + 1) + "页</option>");
          }
        }
        sb.Append("</select><script>initPage()</script>");
      }
      return sb.ToString();
    }

    public string GetFooter(string a, string split, bool GoTo) {
      return GetFooter(a, split, GoTo, true);
    }

    public string GetFooter(string a, string split, bool GoTo, string target) {
      return GetFooter(a, split, GoTo, true, target);
    }

    public string GetFooter(string a, string split) {
      return GetFooter(a, split, false);
    }

    public string GetFooter(string a, string split, string target) {
      return GetFooter(a, split, false, target);
    }

    /// <summary>
    /// Write-only; changes the window width used by the next GetFooter call.
    /// </summary>
    public int PageNumber {
      set {
        this.pageNumber = value;
      }
    }
    /// <summary>
    /// Disposes the table this instance holds and drops the reader and array references; the reader
    /// itself is not closed here.
    /// </summary>
    public void Dispose() {
      if (this.dataTable != null) {
        this.dataTable.Dispose();
      }
      this.dt = null;
      this.Arr = null;
    }
    #endregion
  }
}
