-- The shop database (DataSourcePath.ShopData): the 46 tables that the Access SQL of
-- DBProvider/DataProvider*.cs reads and writes, and the rows the code expects to find.
-- Build it with:  sqlite3 Shop.mdb < Shop.sql
--
-- Declared types are those the Jet stand-in maps back to .NET types:
--   INTEGER PRIMARY KEY AUTOINCREMENT  autonumber key (Int32)
--   int                                whole number (Int32)
--   varchar(n), memo                   text, long text (String)
--   float                              double (Double)
--   money                              currency (Decimal)
--   datetime                           date/time, stored as 'yyyy-MM-dd HH:mm:ss' (DateTime)
--   bit                                yes/no, stored as -1/0 as Jet does (Boolean)
-- Number, currency and yes/no columns default to 0, as Jet tables made in Access do.
-- Column order matters where the code reads by position (noted on the table).

PRAGMA encoding = 'UTF-8';
BEGIN TRANSACTION;

CREATE TABLE CYVORIA_Admin (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserName varchar(50),
  UserPassword varchar(50),
  LastLoginIP varchar(50),
  LastLoginTime datetime,
  LastLogoutTime datetime,
  LoginTimes int DEFAULT 0,
  Authority memo,
  State bit DEFAULT 0,
  IsSystemAdmin bit DEFAULT 0
);

CREATE TABLE CYVORIA_Advertisement (
  ADID INTEGER PRIMARY KEY AUTOINCREMENT,
  ADName varchar(100),
  ImgUrl varchar(255),
  LinkUrl varchar(255),
  ADTitle varchar(255),
  ShowType bit DEFAULT 0,
  ADType int DEFAULT 0,
  ADMode int DEFAULT 0,
  aDContent memo,
  [Config] memo,
  StartTime datetime,
  EndTime datetime,
  KeyFlag varchar(50)
);

CREATE TABLE CYVORIA_Article (
  ArticleID INTEGER PRIMARY KEY AUTOINCREMENT,
  ParentID int DEFAULT 0,
  Title varchar(255),
  KeyWord varchar(255),
  Description memo,
  Content memo,
  IsTop bit DEFAULT 0,
  JoinDate datetime,
  BrowseTime int DEFAULT 0,
  Orders int DEFAULT 0
);

-- Read by position: column 0 ClassID, column 1 ClassName (Business/ArticleClass.cs:286-291).
CREATE TABLE CYVORIA_ArticleClass (
  ClassID INTEGER PRIMARY KEY AUTOINCREMENT,
  ClassName varchar(100),
  ParentID int DEFAULT 0,
  Amount int DEFAULT 0,
  Orders int DEFAULT 0,
  IsShow bit DEFAULT 0,
  Child int DEFAULT 0
);

CREATE TABLE CYVORIA_Attribute (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserControlID int DEFAULT 0,
  [Type] varchar(50),
  [Name] varchar(100),
  Explan varchar(255),
  Backup varchar(255)
);

CREATE TABLE CYVORIA_Bulletin (
  BulletinID INTEGER PRIMARY KEY AUTOINCREMENT,
  BulletinTitle varchar(255),
  BulletinContent memo,
  BulletinOrder int DEFAULT 0,
  BulletinStart datetime,
  BulletinEnd datetime,
  JoinDate datetime
);

-- Read by position: column 0 ClassID, column 5 Child (DBProvider/DataProvider.cs:521-523;
-- Business/GoodsSort.cs:215). Hidden = -1 means the class is shown.
CREATE TABLE CYVORIA_Class (
  ClassID INTEGER PRIMARY KEY AUTOINCREMENT,
  ClassName varchar(100),
  ParentID int DEFAULT 0,
  RootID int DEFAULT 0,
  ParentStr varchar(255),
  Child int DEFAULT 0,
  Depth int DEFAULT 0,
  Hidden bit DEFAULT 0,
  Orders int DEFAULT 0,
  ArticleClassID int DEFAULT 0,
  TemplateClass varchar(100),
  SPID int DEFAULT 0
);

CREATE TABLE CYVORIA_Comment (
  CommentID INTEGER PRIMARY KEY AUTOINCREMENT,
  GoodsID int DEFAULT 0,
  NickName varchar(50),
  Email varchar(100),
  Content memo,
  JoinDate datetime,
  ShowType bit DEFAULT 0,
  IsReply bit DEFAULT 0,
  ReplyContent memo
);

CREATE TABLE CYVORIA_Config (
  ConfigID INTEGER PRIMARY KEY AUTOINCREMENT,
  ShopName varchar(100),
  Domain varchar(255),
  KeyWords varchar(255),
  Description memo,
  Email varchar(100),
  FootInfo memo,
  OtherConfig memo,
  [Filter] memo,
  BasicConfig memo,
  DefaultTemplate varchar(50),
  SystemConfig memo,
  CacheConfig memo,
  ServerClause memo
);

CREATE TABLE CYVORIA_Consignee (
  ConsigneeID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserID int DEFAULT 0,
  CName varchar(50),
  CAddress varchar(255),
  CEmail varchar(100),
  CZipCode varchar(20),
  CTelephone varchar(50),
  JoinDate datetime,
  PayMentID int DEFAULT 0,
  SendMethodID int DEFAULT 0
);

CREATE TABLE CYVORIA_Control (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserControlID int DEFAULT 0,
  [Type] varchar(50),
  [Name] varchar(100),
  Explan varchar(255),
  Backup varchar(255)
);

CREATE TABLE CYVORIA_CustomerServiceIM (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  IMNumber varchar(100),
  IMName varchar(100),
  ImageTip varchar(100),
  IMType int DEFAULT 0,
  ShowMode int DEFAULT 0,
  IsShow bit DEFAULT 0
);

-- Looked up by EmailType (DBProvider/DataProvider.MailAndSurveys.cs:496); there is no insert, only an update.
CREATE TABLE CYVORIA_EmailFormat (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  EmailType varchar(50),
  EmailTitle varchar(255),
  EmailTemplate memo,
  ExplainInfo memo,
  IsSend bit DEFAULT 0
);

CREATE TABLE CYVORIA_Favorite (
  FavoriteID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserID int DEFAULT 0,
  GoodsID int DEFAULT 0,
  JoinDate datetime
);

CREATE TABLE CYVORIA_Files (
  FID INTEGER PRIMARY KEY AUTOINCREMENT,
  FSize int DEFAULT 0,
  FPath varchar(255),
  FName varchar(255),
  SMName varchar(255),
  SMSize int DEFAULT 0,
  FType varchar(50),
  FJoinDate datetime,
  BaseFileName varchar(255),
  Backup varchar(255),
  Width int DEFAULT 0,
  Height int DEFAULT 0
);

-- Gift certificates held by users; (GCID, UserID) identifies a row.
CREATE TABLE CYVORIA_GCUser (
  GCID int DEFAULT 0,
  UserID int DEFAULT 0,
  gcCount int DEFAULT 0
);

CREATE TABLE CYVORIA_GiftCertificate (
  GCID INTEGER PRIMARY KEY AUTOINCREMENT,
  GCName varchar(100),
  GCNumber varchar(50),
  IdentifyingCode varchar(50),
  GCMoney money DEFAULT 0,
  StartTime datetime,
  EndTime datetime,
  GCExplain memo,
  UserIDs memo,
  UsedUserIDs memo,
  MinConsumeMoney money DEFAULT 0
);

CREATE TABLE CYVORIA_Goods (
  GoodsID INTEGER PRIMARY KEY AUTOINCREMENT,
  ClassID1 int DEFAULT 0,
  ClassID2 int DEFAULT 0,
  ClassID3 int DEFAULT 0,
  ClassID4 int DEFAULT 0,
  ClassID5 int DEFAULT 0,
  Tag varchar(255),
  GoodsName varchar(255),
  GoodsNumber varchar(50),
  GoodsUnit varchar(50),
  MarketPrice money DEFAULT 0,
  MemberPrice money DEFAULT 0,
  ViewCount int DEFAULT 0,
  BargainCount int DEFAULT 0,
  GoodsCount int DEFAULT 0,
  GoodsWeight float DEFAULT 0,
  GoodsTop bit DEFAULT 0,
  GoodsTopTime datetime,
  GoodsAlert bit DEFAULT 0,
  AlertCount int DEFAULT 0,
  GoodsState bit DEFAULT 0,
  GoodsAtSale bit DEFAULT 0,
  GoodsBest bit DEFAULT 0,
  BigImgUrl memo,
  SmallImgUrl memo,
  GoodsIntro memo,
  IsSell bit DEFAULT 0,
  JoinDate datetime,
  Updated bit DEFAULT 0,
  LastEditDate datetime,
  LastUpdateDate datetime,
  Keywords varchar(255),
  Description memo,
  Title varchar(255),
  BasePrice money DEFAULT 0,
  FeederID int DEFAULT 0,
  IsPresent bit DEFAULT 0
);

-- One row per goods. The extended attributes add their columns a<EID> here at run time
-- (Business/GoodsExtend.cs:176-181, typed DateTime, Text or Float).
CREATE TABLE CYVORIA_GoodsExtend (
  GoodsID int DEFAULT 0
);

CREATE TABLE CYVORIA_GoodsExtendExplan (
  EID INTEGER PRIMARY KEY AUTOINCREMENT,
  FieldName varchar(50),
  [Name] varchar(100),
  Backup varchar(255),
  ValueMode int DEFAULT 0,
  [Values] memo,
  ValueType int DEFAULT 0,
  DefaultValue varchar(255),
  searchEnabled bit DEFAULT 0,
  textBoxLine int DEFAULT 0,
  Orders int DEFAULT 0,
  GoodsClassIDs varchar(255),
  IsUserOperate bit DEFAULT 0
);

-- The text columns may hold encrypted text; IsEncrypt is the key version (0 = plain).
CREATE TABLE CYVORIA_GoodsProvider (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  RealName varchar(255),
  Tel varchar(255),
  Address varchar(255),
  QQ varchar(255),
  MSN varchar(255),
  EMail varchar(255),
  HomePage varchar(255),
  Backup memo,
  IsEncrypt int DEFAULT 0
);

CREATE TABLE CYVORIA_Help (
  HelpID INTEGER PRIMARY KEY AUTOINCREMENT,
  ClassID int DEFAULT 0,
  HelpTitle varchar(255),
  HelpContent memo,
  JoinDate datetime
);

CREATE TABLE CYVORIA_HelpClass (
  ClassID INTEGER PRIMARY KEY AUTOINCREMENT,
  ClassName varchar(100),
  Orders int DEFAULT 0,
  JoinDate datetime
);

CREATE TABLE CYVORIA_LeaveWord (
  LeaveID INTEGER PRIMARY KEY AUTOINCREMENT,
  NickName varchar(50),
  Email varchar(100),
  Telephone varchar(50),
  IP varchar(50),
  Content memo,
  ReplyContent memo,
  IsReply bit DEFAULT 0,
  LeaveDate datetime,
  ReplyDate datetime
);

-- LinkType: 0 text link, 1 image link.
CREATE TABLE CYVORIA_Link (
  LinkID INTEGER PRIMARY KEY AUTOINCREMENT,
  LinkName varchar(100),
  LinkTitle varchar(255),
  LinkType int DEFAULT 0,
  LinkURL varchar(255),
  Orders int DEFAULT 0
);

CREATE TABLE CYVORIA_Log (
  LogID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserID int DEFAULT 0,
  LoginIp varchar(50),
  LoginDate datetime
);

CREATE TABLE CYVORIA_MailQueue (
  MailID INTEGER PRIMARY KEY AUTOINCREMENT,
  Body memo,
  FromAddress varchar(255),
  FromName varchar(255),
  ToAddress varchar(255),
  ToName varchar(255),
  Subject varchar(255),
  BodyFormat varchar(20),
  JoinTime datetime,
  LastSendTime datetime,
  SendCount int DEFAULT 0,
  IsSuccess bit DEFAULT 0
);

CREATE TABLE CYVORIA_MailTemplate (
  MTID INTEGER PRIMARY KEY AUTOINCREMENT,
  [Name] varchar(100),
  Content memo,
  DefaultContent memo,
  Backup varchar(255),
  Explan varchar(255)
);

-- Read by position: column 0 NID (DBProvider/DataProvider.SiteContent.cs:596).
CREATE TABLE CYVORIA_Navigation (
  NID INTEGER PRIMARY KEY AUTOINCREMENT,
  NName varchar(100),
  NUrl varchar(255),
  NType bit DEFAULT 0,
  Hidden bit DEFAULT 0,
  Orders int DEFAULT 0
);

-- OnlineState names the gateway (Business/OnlinePay.cs:208-216); IsDefault = -1 offers it at
-- checkout. There is no insert, admin only edits these rows.
CREATE TABLE CYVORIA_OnlinePay (
  OnlinePayID INTEGER PRIMARY KEY AUTOINCREMENT,
  OnlinePayName varchar(100),
  OnlineIntro memo,
  OnlineAccount varchar(100),
  Onlinekey varchar(255),
  OnlineState varchar(50),
  IsDefault bit DEFAULT 0
);

CREATE TABLE CYVORIA_OrderForm (
  OrderFormID INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderFormNum varchar(50),
  UserID int DEFAULT 0,
  UserName varchar(100),
  GoodsMoney money DEFAULT 0,
  SendMethodMoney money DEFAULT 0,
  GoodsCount int DEFAULT 0,
  State int DEFAULT 0,
  SendMethodName varchar(100),
  PayMentName varchar(100),
  NeedInvoice bit DEFAULT 0,
  InvoiceTitle varchar(255),
  Remark memo,
  CName varchar(50),
  CAddress varchar(255),
  CEmail varchar(100),
  CZipCode varchar(20),
  CTelephone varchar(50),
  IsSuccess int DEFAULT 0,
  JoinDate datetime,
  PayMentType varchar(50),
  GCID int DEFAULT 0,
  UsedGCMoney money DEFAULT 0,
  OrderKey varchar(50)
);

CREATE TABLE CYVORIA_OrderFormDetail (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  OrderFormNum varchar(50),
  GoodsID int DEFAULT 0,
  GoodsName varchar(255),
  GoodsNumber varchar(50),
  GoodsUnit varchar(50),
  MarketPrice money DEFAULT 0,
  MemberPrice money DEFAULT 0,
  GoodsCount int DEFAULT 0,
  JoinDate datetime,
  BasePrice money DEFAULT 0,
  FeederID int DEFAULT 0,
  IsRequest bit DEFAULT 0,
  RequestTime datetime,
  Discount int DEFAULT 0
);

-- Read by position: column 0 PaymentID (DBProvider/DataProvider.ShippingAndPayment.cs:284).
-- IsDisabled = -1 means the payment is offered (Business/Payment.cs, Skin/Payment.ascx.cs:94).
CREATE TABLE CYVORIA_Payment (
  PaymentID INTEGER PRIMARY KEY AUTOINCREMENT,
  PayMentName varchar(100),
  PayMentDetail memo,
  IsDefault bit DEFAULT 0,
  IsDisabled bit DEFAULT 0,
  Orders int DEFAULT 0
);

CREATE TABLE CYVORIA_Research (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  [Name] varchar(255),
  Content memo,
  [Type] int DEFAULT 0,
  IsShow bit DEFAULT 0,
  JoinDate datetime,
  BrowseCount int DEFAULT 0
);

-- Read by position after "Select top 1 ID,[Order]" (DBProvider/DataProvider.MailAndSurveys.cs:395-457).
CREATE TABLE CYVORIA_ResearchItem (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  ResearchID int DEFAULT 0,
  [Order] int DEFAULT 0,
  Content varchar(255),
  IsSelected bit DEFAULT 0,
  IsShow bit DEFAULT 0,
  ChooseCount int DEFAULT 0
);

CREATE TABLE CYVORIA_SalesPromotion (
  SPID INTEGER PRIMARY KEY AUTOINCREMENT,
  SPName varchar(100),
  SPType int DEFAULT 0,
  StartTime datetime,
  EndTime datetime,
  Enabled bit DEFAULT 0,
  [Explain] memo,
  IsAllGoods bit DEFAULT 0
);

-- Re holds a GoodsID, a GCID or a discount, by the promotion's type.
CREATE TABLE CYVORIA_SalesPromotionResult (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  SPID int DEFAULT 0,
  Re int DEFAULT 0,
  MinConsumeMoney money DEFAULT 0,
  AppendGoodsMoney money DEFAULT 0,
  PresentMode int DEFAULT 0
);

-- Read by position: column 0 SendMethodID (DBProvider/DataProvider.ShippingAndPayment.cs:51-57).
-- IsDisabled = -1 means the method is offered (Business/SendMethod.cs:242).
-- SendMethodType 0 is one price; any other type prices by weight from CYVORIA_SendMethodCustom.
CREATE TABLE CYVORIA_SendMethod (
  SendMethodID INTEGER PRIMARY KEY AUTOINCREMENT,
  SendMethodName varchar(100),
  SendMethodMoney money DEFAULT 0,
  SendMethodArea varchar(255),
  SendMethodType int DEFAULT 0,
  IsDefault bit DEFAULT 0,
  IsDisabled bit DEFAULT 0,
  Orders int DEFAULT 0,
  ReleaseType bit DEFAULT 0,
  MinOrderMoney1 money DEFAULT 0,
  ReleaseCharge money DEFAULT 0,
  MinOrderMoney2 money DEFAULT 0,
  MaxCharge money DEFAULT 0,
  MinOrderMoney3 money DEFAULT 0
);

CREATE TABLE CYVORIA_SendMethodCustom (
  SID INTEGER PRIMARY KEY AUTOINCREMENT,
  SendMethodID int DEFAULT 0,
  SendMethodMoney money DEFAULT 0,
  SendMethodWeight float DEFAULT 0,
  SendMethodUnit float DEFAULT 0,
  SendMethodPerUnit money DEFAULT 0,
  SendMethodMaxMoney money DEFAULT 0
);

CREATE TABLE CYVORIA_SiteMessage (
  MessageID INTEGER PRIMARY KEY AUTOINCREMENT,
  ParentID int DEFAULT 0,
  SenderUserID int DEFAULT 0,
  RecipientUserID int DEFAULT 0,
  Subject varchar(255),
  Content memo,
  JoinTime datetime,
  IsSenderDelete bit DEFAULT 0,
  IsRecipientDelete bit DEFAULT 0,
  IsRead bit DEFAULT 0,
  IsReply bit DEFAULT 0
);

-- Read by position: column 0 TemplateID (DBProvider/DataProvider.MailAndSurveys.cs:709-711).
-- TemplateState 1 = in use. Optional: the skin falls back to CYVORIA_Config.DefaultTemplate.
CREATE TABLE CYVORIA_TemplateClass (
  TemplateID INTEGER PRIMARY KEY AUTOINCREMENT,
  TemplateName varchar(100),
  TemplateState int DEFAULT 0,
  TemplatePath varchar(255),
  JoinDate datetime,
  TemplateAlias varchar(100),
  TemplateOrder int DEFAULT 0,
  TemplateLanguage varchar(50),
  TemplateAuthor varchar(100)
);

-- PassWord: the 32-character lowercase hex MD5 of the password (Business/User.cs:269).
CREATE TABLE CYVORIA_User (
  UserID INTEGER PRIMARY KEY AUTOINCREMENT,
  Email varchar(100),
  PassWord varchar(50),
  BEmail varchar(100),
  JoinDate datetime,
  LoginCount int DEFAULT 0,
  GroupID int DEFAULT 0,
  Jifen int DEFAULT 0,
  LastLoginIP varchar(50),
  lastLoginTime datetime,
  AuthSetting memo,
  SpecialPermission bit DEFAULT 0,
  UserName varchar(100)
);

CREATE TABLE CYVORIA_UserControl (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  [Name] varchar(100),
  PageCommand varchar(255),
  Explan varchar(255),
  Reference varchar(255),
  Instance varchar(255),
  Backup varchar(255)
);

CREATE TABLE CYVORIA_UserDetail (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  UserID int DEFAULT 0,
  Email varchar(100),
  UserName varchar(100),
  Sex varchar(10),
  Birthday varchar(50),
  IdentityCard varchar(50),
  Country varchar(50),
  State varchar(50),
  City varchar(50),
  Address varchar(255),
  ZipCode varchar(20),
  HomeTelphone varchar(50),
  Mobile varchar(50),
  PayMentID int DEFAULT 0,
  SendMethodID int DEFAULT 0
);

-- GroupID 1 is the default group: new users join it, and users of a deleted group move to it
-- (Business/User.cs:30, DBProvider/DataProvider.UsersAndControls.cs:298).
CREATE TABLE CYVORIA_UserGroup (
  GroupID INTEGER PRIMARY KEY AUTOINCREMENT,
  GroupName varchar(50),
  GroupInfo varchar(255),
  GroupAuthor varchar(255),
  GroupSetting memo,
  GroupJifenLimit int DEFAULT 0,
  ShoppingMoney int DEFAULT 0
);

-- One row per administrator, looked up by the admin's ID (Admin/AddGoods.aspx.cs:157,219).
CREATE TABLE CYVORIA_UserHabit (
  ID INTEGER PRIMARY KEY AUTOINCREMENT,
  LastCommData memo
);


-- Seed rows ---------------------------------------------------------------------------------

-- The one configuration row (read with "select top 1 *", DBProvider/DataProvider.SiteContent.cs:291).
-- BasicConfig: the 59 values of BasicConfigNames joined by "|||", in enum order.
-- SystemConfig: the 11 values of SysConfName joined by "|||", in enum order.
-- CacheConfig: the comma-separated CacheConfigNames whose data is cached (Configs/CacheConfig.cs).
INSERT INTO CYVORIA_Config (ConfigID, ShopName, Domain, KeyWords, Description, Email, FootInfo,
  OtherConfig, [Filter], BasicConfig, DefaultTemplate, SystemConfig, CacheConfig, ServerClause)
VALUES (1, '网上商店', '', '', '', '', '', '', '',
  '网上商店' ||                          -- ShopName
  '|||' || '' ||                         -- ShopUrl
  '|||' || '' ||                         -- ShopPrincipal
  '|||' || '' ||                         -- Telephone
  '|||' || '' ||                         -- Email
  '|||' || '/Skin/Default/images/logo.gif' ||  -- Logo (a blank placeholder until the owner sets one)
  '|||' || '网上商店 版权所有' ||  -- Copyright
  '|||' || '网上商店' ||                  -- IndexTitle
  '|||' || '' ||                         -- IndexDescription
  '|||' || '' ||                         -- IndexMetaKeywords
  '|||' || '127.0.0.1:2525' ||           -- SmtpServerName (host:port; the SMTP stand-in start.sh runs)
  '|||' || 'shop@example.com' ||         -- SmtpUserName (also the sender of the shop's mail)
  '|||' || 'shop' ||                     -- SmtpPassword
  '|||' || '1' ||                        -- ShopOnOff (0 = closed)
  '|||' || '' ||                         -- OffReason
  '|||' || '0' ||                        -- EmailNotify
  '|||' || '0' ||                        -- EmailHide
  '|||' || '0' ||                        -- IsOpenWaterMark (1 = on)
  '|||' || '0' ||                        -- WaterType (0 = text, 1 = image)
  '|||' || '' ||                         -- WaterString
  '|||' || '' ||                         -- WaterImage
  '|||' || '0' ||                        -- WaterPosition (0..8; 0 = bottom right)
  '|||' || '7' ||                        -- WaterTransparence (1..10)
  '|||' || 'Arial' ||                    -- WaterFont
  '|||' || '#A9A9A9' ||                  -- WaterColor
  '|||' || '30' ||                       -- WaterSize (11..499)
  '|||' || '5' ||                        -- IndexBulletinCount
  '|||' || '8' ||                        -- IndexRecommendGoodsCount
  '|||' || '8' ||                        -- IndexRecentGoodsCount
  '|||' || '8' ||                        -- IndexSaleGoodsCount
  '|||' || '20' ||                       -- SearchPageSize
  '|||' || '100' ||                      -- GoodsPhotoWidth (50..500)
  '|||' || '100' ||                      -- GoodsPhotoHeight (50..500)
  '|||' || '0' ||                        -- ProcessLackGoods (1 = warn, 2 = hide goods out of stock)
  '|||' || '0' ||                        -- ImageFilesSize (bytes)
  '|||' || '0' ||                        -- DataFilesSize (bytes)
  '|||' || '0' ||                        -- AllFilesSize (bytes)
  '|||' || '2' ||                        -- UpdateFileSizePeriods (days)
  '|||' || '2000-01-01 00:00:00' ||      -- LastUpdateFileSizeTime
  '|||' || '0' ||                        -- HaveNewVertion
  '|||' || '2000-01-01 00:00:00' ||      -- LastCheckNewVersionTime
  '|||' || '4' ||                        -- CheckNewVertionPeriods (days)
  '|||' || '2000-01-01 00:00:00' ||      -- LastBuildMapTime
  '|||' || '7' ||                        -- BuildMapPeriods (days)
  '|||' || '0' ||                        -- WaterImagePosition (0..8)
  '|||' || '0' ||                        -- VisiteCountState
  '|||' || '' ||                         -- VisiteCountText
  '|||' || '1.0.0.0' ||                  -- Version
  '|||' || '0' ||                        -- EnableRewrite (1 = static URLs)
  '|||' || '' ||                         -- QQListString (name|number#name|number)
  '|||' || '0' ||                        -- UploadFileRename (1 = rename uploads)
  '|||' || 'False' ||                    -- IsFillPhoto (Convert.ToBoolean)
  '|||' || '#FFFFFF' ||                  -- FillPhotoColor
  '|||' || '' ||                         -- CacheConfig
  '|||' || '0' ||                        -- MailSendMethod
  '|||' || '0' ||                        -- ShowStat (1 = show the visit count)
  '|||' || '' ||                         -- CertAreaName
  '|||' || '' ||                         -- CyvoriaLink
  '|||' || '',                           -- ShopGoodsType
  'Default',
  '2000-01-01 00:00:00' ||               -- LastSubmitDate
  '|||' || '5' ||                        -- Periods (days)
  '|||' || '' ||                         -- UserKey
  '|||' || '2000-01-01 00:00:00' ||      -- LastSendEmailDate
  '|||' || '1' ||                        -- SendEmailPeriods (minutes)
  '|||' || '10' ||                       -- SendEmailCount (mails per run)
  '|||' || '' ||                         -- EncryKey
  '|||' || '' ||                         -- WarrantType
  '|||' || '' ||                         -- WarrantOverDate
  '|||' || '0' ||                        -- GoodsProviderEncryed
  '|||' || '1',                          -- CurrentEneryptVersion
  '',
  '');

-- The administrator the setup wizard renames (Setup/Controls/accessSetup2.ascx.cs:85-88).
-- User name admin, password admin: UserPassword is the 32-character lowercase hex MD5 of the
-- password, as Sit.GetMD5 makes it for users (Business/User.cs:269,449).
INSERT INTO CYVORIA_Admin (ID, UserName, UserPassword, LastLoginIP, LastLoginTime, LastLogoutTime,
  LoginTimes, Authority, State, IsSystemAdmin)
VALUES (1, 'admin', '21232f297a57a5a743894a0e4a801fc3', '', '2000-01-01 00:00:00',
  '2000-01-01 00:00:00', 0, '', -1, -1);

-- The habits of administrator 1 (Admin/AddGoods.aspx.cs:157,219).
INSERT INTO CYVORIA_UserHabit (ID, LastCommData) VALUES (1, '');

-- The default user group. An empty GroupSetting leaves GroupSetting at its defaults.
INSERT INTO CYVORIA_UserGroup (GroupID, GroupName, GroupInfo, GroupAuthor, GroupSetting,
  GroupJifenLimit, ShoppingMoney)
VALUES (1, '普通会员', '默认会员组', '', '', 0, 0);

-- The six mail formats, looked up by EmailType (Business/EmailFormat.cs:175-180).
-- The $Name$ tokens are those the senders replace.
INSERT INTO CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
VALUES (1, '会员注册', '欢迎您注册成为$ShopName$的会员',
  '$RealName$，您好！<br>欢迎您注册成为$ShopName$的会员。<br>您的用户名：$UserName$<br>$ShopName$',
  '会员注册成功后发给会员。可用：$ShopName$ 商店名称，$UserName$ 用户名，$RealName$ 会员名称，$Password$ 密码。', -1);
INSERT INTO CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
VALUES (2, '找回会员密码', '$ShopName$：您的新密码',
  '$RealName$，您好！<br>您在$ShopName$的用户名：$UserName$<br>新密码：$Password$<br>请登录后修改密码。<br>$ShopName$',
  '会员找回密码时发给会员。可用：$ShopName$ 商店名称，$UserName$ 用户名，$RealName$ 会员名称，$Password$ 新密码。', -1);
INSERT INTO CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
VALUES (3, '用户订单生成', '$ShopName$：您的订单已生成',
  '$RealName$，您好！<br>您在$ShopName$的订单已生成。<br>订单号：$OrderNumber$<br>商品金额：$Money$<br>收货地址：$Address$<br>$OrderInfo$<br>$ShopName$',
  '会员提交订单后发给会员。可用：$ShopName$ 商店名称，$OrderNumber$ 订单号，$Money$ 商品金额，$RealName$ 收货人，$Address$ 收货地址，$OrderInfo$ 商品清单。', -1);
INSERT INTO CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
VALUES (4, '留言回复', '$ShopName$回复了您的留言',
  '$RealName$，您好！<br>您的留言：$Leaveword$<br>回复：$Reply$<br>$ShopName$',
  '店主回复留言后发给留言人。可用：$ShopName$ 商店名称，$RealName$ 留言人，$Leaveword$ 留言内容，$Reply$ 回复内容。', -1);
INSERT INTO CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
VALUES (5, '店主收到款通知', '$ShopName$：已收到您订单的货款',
  '$RealName$，您好！<br>$ShopName$已收到您订单$OrderNumber$的货款：$Money$。<br>$ShopName$',
  '店主收到货款后发给会员。可用：$ShopName$ 商店名称，$OrderNumber$ 订单号，$Money$ 商品金额，$RealName$ 收货人。', -1);
INSERT INTO CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
VALUES (6, '店主发货通知', '$ShopName$：您的订单已发货',
  '$RealName$，您好！<br>您在$ShopName$的订单$OrderNumber$已发货。<br>商品金额：$Money$<br>收货地址：$Address$<br>$OrderInfo$<br>$ShopName$',
  '订单发货时发给会员。可用：$ShopName$ 商店名称，$OrderNumber$ 订单号，$Money$ 商品金额，$RealName$ 收货人，$Address$ 收货地址，$OrderInfo$ 商品清单。', -1);

-- Mail templates 1 (Register) and 2 (OrderForCustomer) (Business/MailTemplate.cs:288-301).
INSERT INTO CYVORIA_MailTemplate (MTID, [Name], Content, DefaultContent, Backup, Explan)
VALUES (1, 'Register', '欢迎您注册成为本店会员！', '欢迎您注册成为本店会员！', '', '会员注册邮件');
INSERT INTO CYVORIA_MailTemplate (MTID, [Name], Content, DefaultContent, Backup, Explan)
VALUES (2, 'OrderForCustomer', '您的订单已生成，谢谢您的惠顾！', '您的订单已生成，谢谢您的惠顾！', '', '会员订单邮件');

-- The three payment gateways (Business/OnlinePay.cs:208-216). None is offered until the shop
-- owner enters the account and key and sets IsDefault.
INSERT INTO CYVORIA_OnlinePay (OnlinePayID, OnlinePayName, OnlineIntro, OnlineAccount, Onlinekey, OnlineState, IsDefault)
VALUES (1, '支付宝', '支付宝在线支付', '', '', 'alipay', 0);
INSERT INTO CYVORIA_OnlinePay (OnlinePayID, OnlinePayName, OnlineIntro, OnlineAccount, Onlinekey, OnlineState, IsDefault)
VALUES (2, '快钱', '快钱在线支付', '', '', '99bill', 0);
INSERT INTO CYVORIA_OnlinePay (OnlinePayID, OnlinePayName, OnlineIntro, OnlineAccount, Onlinekey, OnlineState, IsDefault)
VALUES (3, '网银在线', '网银在线支付', '', '', 'chinabank', 0);

-- One payment and one shipping method offered at checkout (IsDisabled = -1 means offered).
INSERT INTO CYVORIA_Payment (PaymentID, PayMentName, PayMentDetail, IsDefault, IsDisabled, Orders)
VALUES (1, '银行汇款', '请将货款汇入本店银行帐户，汇款后请与我们联系。', -1, -1, 1);

INSERT INTO CYVORIA_SendMethod (SendMethodID, SendMethodName, SendMethodMoney, SendMethodArea,
  SendMethodType, IsDefault, IsDisabled, Orders, ReleaseType, MinOrderMoney1, ReleaseCharge,
  MinOrderMoney2, MaxCharge, MinOrderMoney3)
VALUES (1, '快递', 10, '全国', 0, -1, -1, 1, 0, 0, 0, 0, 0, 0);

COMMIT;
