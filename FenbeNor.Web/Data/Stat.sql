-- The statistics database (DataSourcePath.StatData): one row per storefront page view
-- (WebBase/CalveLiaWebPage.cs:31-49, Business/Statistic.cs).
-- Build it with:  sqlite3 Stat.mdb < Stat.sql
--
-- The highest ID is read as the total page view count (Statistic.cs:58), so rows are never
-- renumbered. BrowseTime holds the date only, which is what the daily counts group by.

PRAGMA encoding = 'UTF-8';
BEGIN TRANSACTION;

CREATE TABLE CYVORIA_Statistic (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  BrowseUser varchar(100),
  BrowsePage varchar(255),
  BrowseTime datetime,
  BrowseIP varchar(50)
);

COMMIT;
