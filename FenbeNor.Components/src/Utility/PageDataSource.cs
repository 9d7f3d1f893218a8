/*
 * Holds the paging state for one page of a DataTable and can cut that page out as a new table. The
 * DataTable constructor computes the record count, the page count, a clamped current page and the
 * row range [StartItem, EndItem). InitData() then copies that range into a fresh table and swaps
 * it into DataSource. The DataSet constructor instead takes rows and counts that were already
 * paged elsewhere.
 */
using System;
using System.Data;

namespace FenbeNor.Components.Utility {
  /// <summary>
  /// 添加自定义分页的类
  /// </summary>
  public class PageDataSource {

    public int PageSize;//每页显示数
    public int RecordCount;//总记录数
    public int PageCount;//总页数
    public int CurrentPage;//当前显示的数
    public int StartItem;//当前操作的记录开始编号
    public int EndItem;//当前记录操作结束编号
    public DataTable DataSource;//要求分页显示的DataTable
    public bool NoDate = false;//当DataTable没数据时值为真

    public PageDataSource() {
    }
    /// <summary>
    /// Expects exactly three tables: table 1 holds the page's rows and the first row of table 2
    /// holds the four counts. Any other table count leaves every field at its default.
    /// </summary>
    public PageDataSource(DataSet ds) {
      if (ds.Tables.Count == 3) {
        this.DataSource = ds.Tables[1];
        this.PageCount = Convert.ToInt32(ds.Tables[2].Rows[0]["PageCount"]);
        this.RecordCount = Convert.ToInt32(ds.Tables[2].Rows[0]["RecordCount"]);
        this.CurrentPage = Convert.ToInt32(ds.Tables[2].Rows[0]["CurrentPage"]);
        this.PageSize = Convert.ToInt32(ds.Tables[2].Rows[0]["PageSize"]);

        if (this.DataSource.Rows.Count == 0) {
          this.NoDate = true;
        }
      }
    }

    public PageDataSource(DataTable _dataTable, int _pageSize, int _currentPage) {
      InitData(_dataTable, _pageSize, _currentPage);
    }

    /// <summary>
    /// Example: 45 rows, page size 20 and requested page 5 give PageCount 3, CurrentPage clamped to
    /// 3, StartItem 40 and EndItem 45.
    /// </summary>
    private void InitData(DataTable _dataTable, int _pageSize, int _currentPage) {
      this.DataSource = _dataTable;
      this.PageSize = _pageSize;
      if (this.DataSource == null) {
        this.RecordCount = 0;
        this.NoDate = true;
        return;
      }
      this.RecordCount = _dataTable.Rows.Count;
      if (this.RecordCount == 0) {
        this.NoDate = true;
      }
      this.InitPageCount(this.DataSource.Rows.Count, this.PageSize);

      if (_currentPage > this.PageCount) {
        this.CurrentPage = this.PageCount;
      }
      else if (_currentPage < 1) {
        if (this.PageCount == 0) {
          this.CurrentPage = 0;
        }
        else {
          this.CurrentPage = 1;
        }
      }
      else {
        this.CurrentPage = _currentPage;
      }

      this.InitPageOther();
    }
    private void InitPageCount(int count, int pSize) {
      // Integer division truncates toward zero, so 0 rows give (0 - 1) / 20 + 1 = 1 page, not 0. A
      // page size of 0 throws DivideByZeroException.
      this.PageCount = (count - 1) / pSize + 1;
    }

    private void InitPageOther() {
      this.StartItem = PageSize * (CurrentPage - 1);
      if (this.StartItem < 0) {
        this.StartItem = 0;
      }

      if (this.PageCount == 0 && this.RecordCount != 0) {
        this.PageCount = 1;
        this.CurrentPage = 1;
      }
      // EndItem is exclusive and capped at RecordCount, so the last page may hold fewer than
      // PageSize rows.
      this.EndItem = this.StartItem + PageSize;
      if (this.EndItem > this.RecordCount)
        this.EndItem = this.RecordCount;
    }
    public DataTable InitData() {
      DataTable d = new DataTable();
      if (this.DataSource == null) {
        return new DataTable();
      }
      for (int i = 0; i < this.DataSource.Columns.Count; i++) {
        // Columns are rebuilt from each source column's Caption and DataType, so the copy keeps
        // types but takes captions as column names.
        d.Columns.Add(new DataColumn(this.DataSource.Columns[i].Caption, this.DataSource.Columns[i].DataType));
      }
      for (int i = this.StartItem; i < this.EndItem && i < this.DataSource.Rows.Count; i++) {
        DataRow dr = d.NewRow();
        for (int j = 0; j < this.DataSource.Columns.Count; j++) {
          dr[j] = this.DataSource.Rows[i].ItemArray[j];
        }
        d.Rows.Add(dr);
      }
      // From here on DataSource holds only the page. A second call slices that page again with the
      // same StartItem; on page 2 at 20 per page it starts at row 20 of a table of at most 20
      // rows.
      this.DataSource = d;

      return d;
    }
  }
}
