/*
 * Records page views and answers counting queries over them in a separate statistics database.
 * Each method builds an SQL string, with dates in # delimiters and single quotes doubled in text
 * values. It stores the string in the sql field and runs it through the DbAccess that DB creates
 * on first use. The properties hold one view's user, page, time and IP for Insert.
 */
using System;
using System.Data;
using FenbeNor.Components.DBProvider;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// Statistic 的摘要说明。
	/// </summary>
	public class Statistic
	{
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
        public string BrowseUser
        {
            get { return browseUser; }
            set { browseUser = Sit.GetFilterSql(value); }
        }
        public DateTime BrowseTime
        {
            get { return browseTime; }
            set { browseTime = value; }
        }
        public string BrowsePage
        {
            get { return browsePage; }
            set { browsePage = Sit.GetFilterSql(value); }
        }
        public string BrowseIP
        {
            get { return browseIP; }
            set { browseIP = Sit.GetFilterSql(value); }
        }
        public bool Insert()
        {
            // Text values have single quotes doubled on top of the setter's Sit.GetFilterSql, and
            // null becomes an empty string. The time is written with DateTime.ToString(), so its
            // text depends on the current culture.
            this.sql = "Insert Into CYVORIA_Statistic(BrowseUser,BrowsePage,BrowseTime,BrowseIP) values('"
                + (this.browseUser ?? "").Replace("'", "''") + "','" + (this.browsePage ?? "").Replace("'", "''") + "',#" + this.browseTime.ToString() + "#,'" + (this.browseIP ?? "").Replace("'", "''") + "')";
            this.DB.ExecuteNonQuery(this.sql);
            // Always returns true; a database failure surfaces as an exception from
            // ExecuteNonQuery instead.
            return true;
        }
        public bool Delete(DateTime time)
        {
            // Removes every view strictly older than time; views at exactly that moment stay.
            this.sql = "Delete * from CYVORIA_Statistic Where BrowseTime < #" + time.ToString() + "#";
            this.DB.ExecuteNonQuery(this.sql);
            return true;
        }
        public int GetBrowseAmountOfUser(string _user)
        {
            this.sql = "Select count(*) from CYVORIA_Statistic where BrowseUser='" + (_user ?? "").Replace("'", "''") + "'";
            int i = Convert.ToInt32(this.DB.ExecuteScalar(this.sql));
            return i;
        }
        public long GetBrowseAmount()
        {
            // Returns the highest ID rather than counting rows; if the scalar comes back null,
            // Convert.ToInt64 turns it into 0.
            this.sql = "Select top 1 ID from CYVORIA_Statistic order by ID desc";
            long l = Convert.ToInt64(this.DB.ExecuteScalar(this.sql));
            return l;
        }
        public long GetBrowseAmount(string _page)
        {
            this.sql = "Select count(*) from CYVORIA_Statistic where BrowsePage='" + (_page ?? "").Replace("'", "''") + "'";
            long l = Convert.ToInt64(this.DB.ExecuteScalar(this.sql));
            return l;
        }
        public long GetBrowseAmount(DateTime startTime, DateTime endTime)
        {
            return GetBrowseAmount(startTime, endTime, "all");
        }
        public long GetBrowseAmount(DateTime startTime, DateTime endTime, string _page)
        {
            this.sql = "select count(*) from CYVORIA_Statistic where BrowseTime >=#" + startTime.ToString() + "# and BrowseTime <= #" + endTime.ToString() + "#";
            // "all" is a sentinel meaning no page filter, so a page literally named "all" cannot
            // be counted on its own here.
            if (_page != "all")
                this.sql += " and BrowsePage = '" + (_page ?? "").Replace("'", "''") + "'";
            long count = Convert.ToInt64(this.DB.ExecuteScalar(this.sql));
            return count;
        }
        public DataTable GetStatData()
        {
            // Groups by the full stored BrowseTime value, so one PV row is produced per distinct
            // time value.
            this.sql = "select BrowseTime, count(*) as PV from CYVORIA_Statistic group by BrowseTime order by BrowseTime Desc";
            DataTable dt = this.DB.ExecuteDataTable(this.sql);
            return dt;
        }
        public DataTable GetStatData(DateTime startTime, DateTime endTime)
        {
            this.sql = "select BrowseTime, count(*) as PV from CYVORIA_Statistic where BrowseTime >=#" + startTime.ToString() + "# and BrowseTime <= #" + endTime.ToString() + "# group by BrowseTime Order by BrowseTime Desc";
            DataTable dt = this.DB.ExecuteDataTable(this.sql);
            return dt;
        }
        public long GetTiptopPV()
        {
            this.sql = "select max(PV) from (select count(*) as PV from CYVORIA_Statistic group by BrowseTime) ";
            object obj = this.DB.ExecuteScalar(this.sql);
            long lng = 0;
            // An empty table yields null or DBNull from the max query, and both map to 0.
            if (obj != null && obj != DBNull.Value)
                lng = Convert.ToInt64(obj);
            return lng;
        }
        /// <summary>
        /// 获取平均日PV
        /// </summary>
        /// <returns></returns>
        public long GetAveragePV()
        {
            this.sql = "select count(*) as PV from (select distinct BrowseTime from CYVORIA_Statistic)";
            long DayCount = Convert.ToInt32(this.DB.ExecuteScalar(this.sql));
            long AllCount = GetBrowseAmount();
            // Guards against division by zero. Integer division truncates, e.g. 301 views over 4
            // distinct times gives 75.
            if (DayCount == 0) DayCount = 1;
            return AllCount / DayCount;
        }
        private DbAccess db = null;
        private string sql = "";
        /// <summary>
        /// Opens the statistics data source on first use and reuses that DbAccess for later queries
        /// on this instance.
        /// </summary>
        DbAccess DB
        {
            get
            {
                if (this.db == null)
                {
                    this.db = new DbAccess(DataSourcePath.StatData);
                }
                return this.db;
            }
        }
        int id = 0;
        string browseUser = "";
        /// <summary>
        /// Defaults to construction time, so an Insert without setting BrowseTime records the
        /// moment the object was created.
        /// </summary>
        DateTime browseTime = DateTime.Now;
        string browsePage = "";
        string browseIP = "";
    }
}
