-- A Dvbbs forum database (DataSourcePath.BbsData, Web.config BbsType 1 and BbsDataBasePath): only
-- the user table that the shop keeps in step with its members (Business/DvBbs.cs,
-- DBProvider/BbsAccessProvider.cs). Build it with:  sqlite3 Bbs.mdb < Bbs.sql
--
-- UserName holds the member's e-mail. UserPassWord is what the shop writes: the middle 16
-- characters of the member's MD5 password when the account is made, the shop's password as it
-- stands when it is changed. UserIM holds the forum's IM fields joined by "|".

PRAGMA encoding = 'UTF-8';
BEGIN TRANSACTION;

CREATE TABLE Dv_User (
  UserID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserName varchar(50),
  UserPassWord varchar(50),
  UserFace varchar(255),
  UserFav memo,
  UserIM memo,
  UserWidth int DEFAULT 0,
  UserHeight int DEFAULT 0
);

COMMIT;
