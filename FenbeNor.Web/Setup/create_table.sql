-- The shop database on SQL Server: the tables of Data/Shop.sql in T-SQL and the rows the code
-- expects to find. The setup wizard (Setup/Controls/setup2.ascx.cs) runs this file, split on
-- the lines that hold only "go", then create_StoredProcedure.sql, then inserts the administrator
-- (ID 1). Each table is dropped first if it is there, so the wizard can run again.
-- Types: int identity keys, int, nvarchar(n) for short text, ntext for long text, float, money,
-- datetime, bit (1 = yes). Number, money and yes/no columns default to 0, as in Data/Shop.sql.


if object_id(N'CYVORIA_Admin') is not null drop table CYVORIA_Admin
create table CYVORIA_Admin (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  UserName nvarchar(50),
  UserPassword nvarchar(50),
  LastLoginIP nvarchar(50),
  LastLoginTime datetime,
  LastLogoutTime datetime,
  LoginTimes int DEFAULT 0,
  Authority ntext,
  State bit DEFAULT 0,
  IsSystemAdmin bit DEFAULT 0
)
go

if object_id(N'CYVORIA_Advertisement') is not null drop table CYVORIA_Advertisement
create table CYVORIA_Advertisement (
  ADID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ADName nvarchar(100),
  ImgUrl nvarchar(255),
  LinkUrl nvarchar(255),
  ADTitle nvarchar(255),
  ShowType bit DEFAULT 0,
  ADType int DEFAULT 0,
  ADMode int DEFAULT 0,
  aDContent ntext,
  [Config] ntext,
  StartTime datetime,
  EndTime datetime,
  KeyFlag nvarchar(50)
)
go

if object_id(N'CYVORIA_Article') is not null drop table CYVORIA_Article
create table CYVORIA_Article (
  ArticleID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ParentID int DEFAULT 0,
  Title nvarchar(255),
  KeyWord nvarchar(255),
  Description ntext,
  Content ntext,
  IsTop bit DEFAULT 0,
  JoinDate datetime,
  BrowseTime int DEFAULT 0,
  Orders int DEFAULT 0
)
go

-- Read by position: column 0 ClassID, column 1 ClassName (Business/ArticleClass.cs:286-291).
if object_id(N'CYVORIA_ArticleClass') is not null drop table CYVORIA_ArticleClass
create table CYVORIA_ArticleClass (
  ClassID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ClassName nvarchar(100),
  ParentID int DEFAULT 0,
  Amount int DEFAULT 0,
  Orders int DEFAULT 0,
  IsShow bit DEFAULT 0,
  Child int DEFAULT 0
)
go

if object_id(N'CYVORIA_Attribute') is not null drop table CYVORIA_Attribute
create table CYVORIA_Attribute (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  UserControlID int DEFAULT 0,
  [Type] nvarchar(50),
  [Name] nvarchar(100),
  Explan nvarchar(255),
  [Backup] nvarchar(255)
)
go

if object_id(N'CYVORIA_Bulletin') is not null drop table CYVORIA_Bulletin
create table CYVORIA_Bulletin (
  BulletinID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  BulletinTitle nvarchar(255),
  BulletinContent ntext,
  BulletinOrder int DEFAULT 0,
  BulletinStart datetime,
  BulletinEnd datetime,
  JoinDate datetime
)
go

-- Read by position: column 0 ClassID, column 5 Child (DBProvider/DataProvider.cs:521-523;
-- Business/GoodsSort.cs:215). Hidden = 1 means the class is shown.
if object_id(N'CYVORIA_Class') is not null drop table CYVORIA_Class
create table CYVORIA_Class (
  ClassID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ClassName nvarchar(100),
  ParentID int DEFAULT 0,
  RootID int DEFAULT 0,
  ParentStr nvarchar(255),
  Child int DEFAULT 0,
  Depth int DEFAULT 0,
  Hidden bit DEFAULT 0,
  Orders int DEFAULT 0,
  ArticleClassID int DEFAULT 0,
  TemplateClass nvarchar(100),
  SPID int DEFAULT 0
)
go

if object_id(N'CYVORIA_Comment') is not null drop table CYVORIA_Comment
create table CYVORIA_Comment (
  CommentID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  GoodsID int DEFAULT 0,
  NickName nvarchar(50),
  Email nvarchar(100),
  Content ntext,
  JoinDate datetime,
  ShowType bit DEFAULT 0,
  IsReply bit DEFAULT 0,
  ReplyContent ntext
)
go

if object_id(N'CYVORIA_Config') is not null drop table CYVORIA_Config
create table CYVORIA_Config (
  ConfigID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ShopName nvarchar(100),
  Domain nvarchar(255),
  KeyWords nvarchar(255),
  Description ntext,
  Email nvarchar(100),
  FootInfo ntext,
  OtherConfig ntext,
  [Filter] ntext,
  BasicConfig ntext,
  DefaultTemplate nvarchar(50),
  SystemConfig ntext,
  CacheConfig ntext,
  ServerClause ntext
)
go

if object_id(N'CYVORIA_Consignee') is not null drop table CYVORIA_Consignee
create table CYVORIA_Consignee (
  ConsigneeID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  UserID int DEFAULT 0,
  CName nvarchar(50),
  CAddress nvarchar(255),
  CEmail nvarchar(100),
  CZipCode nvarchar(20),
  CTelephone nvarchar(50),
  JoinDate datetime,
  PayMentID int DEFAULT 0,
  SendMethodID int DEFAULT 0
)
go

if object_id(N'CYVORIA_Control') is not null drop table CYVORIA_Control
create table CYVORIA_Control (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  UserControlID int DEFAULT 0,
  [Type] nvarchar(50),
  [Name] nvarchar(100),
  Explan nvarchar(255),
  [Backup] nvarchar(255)
)
go

if object_id(N'CYVORIA_CustomerServiceIM') is not null drop table CYVORIA_CustomerServiceIM
create table CYVORIA_CustomerServiceIM (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  IMNumber nvarchar(100),
  IMName nvarchar(100),
  ImageTip nvarchar(100),
  IMType int DEFAULT 0,
  ShowMode int DEFAULT 0,
  IsShow bit DEFAULT 0
)
go

-- Looked up by EmailType (DBProvider/DataProvider.MailAndSurveys.cs:496); there is no insert, only an update.
if object_id(N'CYVORIA_EmailFormat') is not null drop table CYVORIA_EmailFormat
create table CYVORIA_EmailFormat (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  EmailType nvarchar(50),
  EmailTitle nvarchar(255),
  EmailTemplate ntext,
  ExplainInfo ntext,
  IsSend bit DEFAULT 0
)
go

if object_id(N'CYVORIA_Favorite') is not null drop table CYVORIA_Favorite
create table CYVORIA_Favorite (
  FavoriteID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  UserID int DEFAULT 0,
  GoodsID int DEFAULT 0,
  JoinDate datetime
)
go

if object_id(N'CYVORIA_Files') is not null drop table CYVORIA_Files
create table CYVORIA_Files (
  FID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  FSize int DEFAULT 0,
  FPath nvarchar(255),
  FName nvarchar(255),
  SMName nvarchar(255),
  SMSize int DEFAULT 0,
  FType nvarchar(50),
  FJoinDate datetime,
  BaseFileName nvarchar(255),
  [Backup] nvarchar(255),
  Width int DEFAULT 0,
  Height int DEFAULT 0
)
go

-- Gift certificates held by users; (GCID, UserID) identifies a row.
if object_id(N'CYVORIA_GCUser') is not null drop table CYVORIA_GCUser
create table CYVORIA_GCUser (
  GCID int DEFAULT 0,
  UserID int DEFAULT 0,
  gcCount int DEFAULT 0
)
go

if object_id(N'CYVORIA_GiftCertificate') is not null drop table CYVORIA_GiftCertificate
create table CYVORIA_GiftCertificate (
  GCID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  GCName nvarchar(100),
  GCNumber nvarchar(50),
  IdentifyingCode nvarchar(50),
  GCMoney money DEFAULT 0,
  StartTime datetime,
  EndTime datetime,
  GCExplain ntext,
  UserIDs ntext,
  UsedUserIDs ntext,
  MinConsumeMoney money DEFAULT 0
)
go

if object_id(N'CYVORIA_Goods') is not null drop table CYVORIA_Goods
create table CYVORIA_Goods (
  GoodsID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ClassID1 int DEFAULT 0,
  ClassID2 int DEFAULT 0,
  ClassID3 int DEFAULT 0,
  ClassID4 int DEFAULT 0,
  ClassID5 int DEFAULT 0,
  Tag nvarchar(255),
  GoodsName nvarchar(255),
  GoodsNumber nvarchar(50),
  GoodsUnit nvarchar(50),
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
  BigImgUrl ntext,
  SmallImgUrl ntext,
  GoodsIntro ntext,
  IsSell bit DEFAULT 0,
  JoinDate datetime,
  Updated bit DEFAULT 0,
  LastEditDate datetime,
  LastUpdateDate datetime,
  Keywords nvarchar(255),
  Description ntext,
  Title nvarchar(255),
  BasePrice money DEFAULT 0,
  FeederID int DEFAULT 0,
  IsPresent bit DEFAULT 0
)
go

-- One row per goods. The extended attributes add their columns a<EID> here at run time
-- (Business/GoodsExtend.cs:176-181, typed DateTime, Text or Float).
if object_id(N'CYVORIA_GoodsExtend') is not null drop table CYVORIA_GoodsExtend
create table CYVORIA_GoodsExtend (
  GoodsID int DEFAULT 0
)
go

if object_id(N'CYVORIA_GoodsExtendExplan') is not null drop table CYVORIA_GoodsExtendExplan
create table CYVORIA_GoodsExtendExplan (
  EID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  FieldName nvarchar(50),
  [Name] nvarchar(100),
  [Backup] nvarchar(255),
  ValueMode int DEFAULT 0,
  [Values] ntext,
  ValueType int DEFAULT 0,
  DefaultValue nvarchar(255),
  searchEnabled bit DEFAULT 0,
  textBoxLine int DEFAULT 0,
  Orders int DEFAULT 0,
  GoodsClassIDs nvarchar(255),
  IsUserOperate bit DEFAULT 0
)
go

-- The text columns may hold encrypted text; IsEncrypt is the key version (0 = plain).
if object_id(N'CYVORIA_GoodsProvider') is not null drop table CYVORIA_GoodsProvider
create table CYVORIA_GoodsProvider (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  RealName nvarchar(255),
  Tel nvarchar(255),
  Address nvarchar(255),
  QQ nvarchar(255),
  MSN nvarchar(255),
  EMail nvarchar(255),
  HomePage nvarchar(255),
  [Backup] ntext,
  IsEncrypt int DEFAULT 0
)
go

if object_id(N'CYVORIA_Help') is not null drop table CYVORIA_Help
create table CYVORIA_Help (
  HelpID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ClassID int DEFAULT 0,
  HelpTitle nvarchar(255),
  HelpContent ntext,
  JoinDate datetime
)
go

if object_id(N'CYVORIA_HelpClass') is not null drop table CYVORIA_HelpClass
create table CYVORIA_HelpClass (
  ClassID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ClassName nvarchar(100),
  Orders int DEFAULT 0,
  JoinDate datetime
)
go

if object_id(N'CYVORIA_LeaveWord') is not null drop table CYVORIA_LeaveWord
create table CYVORIA_LeaveWord (
  LeaveID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  NickName nvarchar(50),
  Email nvarchar(100),
  Telephone nvarchar(50),
  IP nvarchar(50),
  Content ntext,
  ReplyContent ntext,
  IsReply bit DEFAULT 0,
  LeaveDate datetime,
  ReplyDate datetime
)
go

-- LinkType: 0 text link, 1 image link.
if object_id(N'CYVORIA_Link') is not null drop table CYVORIA_Link
create table CYVORIA_Link (
  LinkID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  LinkName nvarchar(100),
  LinkTitle nvarchar(255),
  LinkType int DEFAULT 0,
  LinkURL nvarchar(255),
  Orders int DEFAULT 0
)
go

if object_id(N'CYVORIA_Log') is not null drop table CYVORIA_Log
create table CYVORIA_Log (
  LogID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  UserID int DEFAULT 0,
  LoginIp nvarchar(50),
  LoginDate datetime
)
go

if object_id(N'CYVORIA_MailQueue') is not null drop table CYVORIA_MailQueue
create table CYVORIA_MailQueue (
  MailID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  Body ntext,
  FromAddress nvarchar(255),
  FromName nvarchar(255),
  ToAddress nvarchar(255),
  ToName nvarchar(255),
  Subject nvarchar(255),
  BodyFormat nvarchar(20),
  JoinTime datetime,
  LastSendTime datetime,
  SendCount int DEFAULT 0,
  IsSuccess bit DEFAULT 0
)
go

if object_id(N'CYVORIA_MailTemplate') is not null drop table CYVORIA_MailTemplate
create table CYVORIA_MailTemplate (
  MTID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(100),
  Content ntext,
  DefaultContent ntext,
  [Backup] nvarchar(255),
  Explan nvarchar(255)
)
go

-- Read by position: column 0 NID (DBProvider/DataProvider.SiteContent.cs:596).
if object_id(N'CYVORIA_Navigation') is not null drop table CYVORIA_Navigation
create table CYVORIA_Navigation (
  NID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  NName nvarchar(100),
  NUrl nvarchar(255),
  NType bit DEFAULT 0,
  Hidden bit DEFAULT 0,
  Orders int DEFAULT 0
)
go

-- OnlineState names the gateway (Business/OnlinePay.cs:208-216); IsDefault = 1 offers it at
-- checkout. There is no insert, admin only edits these rows.
if object_id(N'CYVORIA_OnlinePay') is not null drop table CYVORIA_OnlinePay
create table CYVORIA_OnlinePay (
  OnlinePayID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  OnlinePayName nvarchar(100),
  OnlineIntro ntext,
  OnlineAccount nvarchar(100),
  Onlinekey nvarchar(255),
  OnlineState nvarchar(50),
  IsDefault bit DEFAULT 0
)
go

if object_id(N'CYVORIA_OrderForm') is not null drop table CYVORIA_OrderForm
create table CYVORIA_OrderForm (
  OrderFormID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  OrderFormNum nvarchar(50),
  UserID int DEFAULT 0,
  UserName nvarchar(100),
  GoodsMoney money DEFAULT 0,
  SendMethodMoney money DEFAULT 0,
  GoodsCount int DEFAULT 0,
  State int DEFAULT 0,
  SendMethodName nvarchar(100),
  PayMentName nvarchar(100),
  NeedInvoice bit DEFAULT 0,
  InvoiceTitle nvarchar(255),
  Remark ntext,
  CName nvarchar(50),
  CAddress nvarchar(255),
  CEmail nvarchar(100),
  CZipCode nvarchar(20),
  CTelephone nvarchar(50),
  IsSuccess int DEFAULT 0,
  JoinDate datetime,
  PayMentType nvarchar(50),
  GCID int DEFAULT 0,
  UsedGCMoney money DEFAULT 0,
  OrderKey nvarchar(50)
)
go

if object_id(N'CYVORIA_OrderFormDetail') is not null drop table CYVORIA_OrderFormDetail
create table CYVORIA_OrderFormDetail (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  OrderFormNum nvarchar(50),
  GoodsID int DEFAULT 0,
  GoodsName nvarchar(255),
  GoodsNumber nvarchar(50),
  GoodsUnit nvarchar(50),
  MarketPrice money DEFAULT 0,
  MemberPrice money DEFAULT 0,
  GoodsCount int DEFAULT 0,
  JoinDate datetime,
  BasePrice money DEFAULT 0,
  FeederID int DEFAULT 0,
  IsRequest bit DEFAULT 0,
  RequestTime datetime,
  Discount int DEFAULT 0
)
go

-- Read by position: column 0 PaymentID (DBProvider/DataProvider.ShippingAndPayment.cs:284).
-- IsDisabled = 1 means the payment is offered (Business/Payment.cs, Skin/Payment.ascx.cs:94).
if object_id(N'CYVORIA_Payment') is not null drop table CYVORIA_Payment
create table CYVORIA_Payment (
  PaymentID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  PayMentName nvarchar(100),
  PayMentDetail ntext,
  IsDefault bit DEFAULT 0,
  IsDisabled bit DEFAULT 0,
  Orders int DEFAULT 0
)
go

if object_id(N'CYVORIA_Research') is not null drop table CYVORIA_Research
create table CYVORIA_Research (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(255),
  Content ntext,
  [Type] int DEFAULT 0,
  IsShow bit DEFAULT 0,
  JoinDate datetime,
  BrowseCount int DEFAULT 0
)
go

-- Read by position after "Select top 1 ID,[Order]" (DBProvider/DataProvider.MailAndSurveys.cs:395-457).
if object_id(N'CYVORIA_ResearchItem') is not null drop table CYVORIA_ResearchItem
create table CYVORIA_ResearchItem (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ResearchID int DEFAULT 0,
  [Order] int DEFAULT 0,
  Content nvarchar(255),
  IsSelected bit DEFAULT 0,
  IsShow bit DEFAULT 0,
  ChooseCount int DEFAULT 0
)
go

if object_id(N'CYVORIA_SalesPromotion') is not null drop table CYVORIA_SalesPromotion
create table CYVORIA_SalesPromotion (
  SPID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  SPName nvarchar(100),
  SPType int DEFAULT 0,
  StartTime datetime,
  EndTime datetime,
  Enabled bit DEFAULT 0,
  [Explain] ntext,
  IsAllGoods bit DEFAULT 0
)
go

-- Re holds a GoodsID, a GCID or a discount, by the promotion's type.
if object_id(N'CYVORIA_SalesPromotionResult') is not null drop table CYVORIA_SalesPromotionResult
create table CYVORIA_SalesPromotionResult (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  SPID int DEFAULT 0,
  Re int DEFAULT 0,
  MinConsumeMoney money DEFAULT 0,
  AppendGoodsMoney money DEFAULT 0,
  PresentMode int DEFAULT 0
)
go

-- Read by position: column 0 SendMethodID (DBProvider/DataProvider.ShippingAndPayment.cs:51-57).
-- IsDisabled = 1 means the method is offered (Business/SendMethod.cs:242).
-- SendMethodType 0 is one price; any other type prices by weight from CYVORIA_SendMethodCustom.
if object_id(N'CYVORIA_SendMethod') is not null drop table CYVORIA_SendMethod
create table CYVORIA_SendMethod (
  SendMethodID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  SendMethodName nvarchar(100),
  SendMethodMoney money DEFAULT 0,
  SendMethodArea nvarchar(255),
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
)
go

if object_id(N'CYVORIA_SendMethodCustom') is not null drop table CYVORIA_SendMethodCustom
create table CYVORIA_SendMethodCustom (
  SID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  SendMethodID int DEFAULT 0,
  SendMethodMoney money DEFAULT 0,
  SendMethodWeight float DEFAULT 0,
  SendMethodUnit float DEFAULT 0,
  SendMethodPerUnit money DEFAULT 0,
  SendMethodMaxMoney money DEFAULT 0
)
go

if object_id(N'CYVORIA_SiteMessage') is not null drop table CYVORIA_SiteMessage
create table CYVORIA_SiteMessage (
  MessageID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  ParentID int DEFAULT 0,
  SenderUserID int DEFAULT 0,
  RecipientUserID int DEFAULT 0,
  Subject nvarchar(255),
  Content ntext,
  JoinTime datetime,
  IsSenderDelete bit DEFAULT 0,
  IsRecipientDelete bit DEFAULT 0,
  IsRead bit DEFAULT 0,
  IsReply bit DEFAULT 0
)
go

-- Read by position: column 0 TemplateID (DBProvider/DataProvider.MailAndSurveys.cs:709-711).
-- TemplateState 1 = in use. Optional: the skin falls back to CYVORIA_Config.DefaultTemplate.
if object_id(N'CYVORIA_TemplateClass') is not null drop table CYVORIA_TemplateClass
create table CYVORIA_TemplateClass (
  TemplateID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  TemplateName nvarchar(100),
  TemplateState int DEFAULT 0,
  TemplatePath nvarchar(255),
  JoinDate datetime,
  TemplateAlias nvarchar(100),
  TemplateOrder int DEFAULT 0,
  TemplateLanguage nvarchar(50),
  TemplateAuthor nvarchar(100)
)
go

-- PassWord: the 32-character lowercase hex MD5 of the password (Business/User.cs:269).
if object_id(N'CYVORIA_User') is not null drop table CYVORIA_User
create table CYVORIA_User (
  UserID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  Email nvarchar(100),
  PassWord nvarchar(50),
  BEmail nvarchar(100),
  JoinDate datetime,
  LoginCount int DEFAULT 0,
  GroupID int DEFAULT 0,
  Jifen int DEFAULT 0,
  LastLoginIP nvarchar(50),
  lastLoginTime datetime,
  AuthSetting ntext,
  SpecialPermission bit DEFAULT 0,
  UserName nvarchar(100)
)
go

if object_id(N'CYVORIA_UserControl') is not null drop table CYVORIA_UserControl
create table CYVORIA_UserControl (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  [Name] nvarchar(100),
  PageCommand nvarchar(255),
  Explan nvarchar(255),
  Reference nvarchar(255),
  Instance nvarchar(255),
  [Backup] nvarchar(255)
)
go

if object_id(N'CYVORIA_UserDetail') is not null drop table CYVORIA_UserDetail
create table CYVORIA_UserDetail (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  UserID int DEFAULT 0,
  Email nvarchar(100),
  UserName nvarchar(100),
  Sex nvarchar(10),
  Birthday nvarchar(50),
  IdentityCard nvarchar(50),
  Country nvarchar(50),
  State nvarchar(50),
  City nvarchar(50),
  Address nvarchar(255),
  ZipCode nvarchar(20),
  HomeTelphone nvarchar(50),
  Mobile nvarchar(50),
  PayMentID int DEFAULT 0,
  SendMethodID int DEFAULT 0
)
go

-- GroupID 1 is the default group: new users join it, and users of a deleted group move to it
-- (Business/User.cs:30, DBProvider/DataProvider.UsersAndControls.cs:298).
if object_id(N'CYVORIA_UserGroup') is not null drop table CYVORIA_UserGroup
create table CYVORIA_UserGroup (
  GroupID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  GroupName nvarchar(50),
  GroupInfo nvarchar(255),
  GroupAuthor nvarchar(255),
  GroupSetting ntext,
  GroupJifenLimit int DEFAULT 0,
  ShoppingMoney int DEFAULT 0
)
go

-- One row per administrator, looked up by the admin's ID (Admin/AddGoods.aspx.cs:157,219).
if object_id(N'CYVORIA_UserHabit') is not null drop table CYVORIA_UserHabit
create table CYVORIA_UserHabit (
  ID int IDENTITY (1, 1) NOT NULL PRIMARY KEY,
  LastCommData ntext
)
go

-- Rows the code expects (as in Data/Shop.sql). The administrator is not here: the wizard adds it.

-- The one configuration row (read with "select top 1 *", DBProvider/DataProvider.SiteContent.cs:291).
-- BasicConfig: the 59 values of BasicConfigNames joined by "|||", in enum order.
-- SystemConfig: the 11 values of SysConfName joined by "|||", in enum order.
-- CacheConfig: the comma-separated CacheConfigNames whose data is cached (Configs/CacheConfig.cs).
set identity_insert CYVORIA_Config on
insert into CYVORIA_Config (ConfigID, ShopName, Domain, KeyWords, Description, Email, FootInfo,
  OtherConfig, [Filter], BasicConfig, DefaultTemplate, SystemConfig, CacheConfig, ServerClause)
values (1, N'网上商店', '', '', '', '', '', '', '',
  N'网上商店' +                          -- ShopName
  '|||' + '' +                         -- ShopUrl
  '|||' + '' +                         -- ShopPrincipal
  '|||' + '' +                         -- Telephone
  '|||' + '' +                         -- Email
  '|||' + '/Skin/Default/images/logo.gif' +  -- Logo (a blank placeholder until the owner sets one)
  '|||' + N'网上商店 版权所有' +  -- Copyright
  '|||' + N'网上商店' +                  -- IndexTitle
  '|||' + '' +                         -- IndexDescription
  '|||' + '' +                         -- IndexMetaKeywords
  '|||' + '' +                         -- SmtpServerName
  '|||' + '' +                         -- SmtpUserName
  '|||' + '' +                         -- SmtpPassword
  '|||' + '1' +                        -- ShopOnOff (0 = closed)
  '|||' + '' +                         -- OffReason
  '|||' + '0' +                        -- EmailNotify
  '|||' + '0' +                        -- EmailHide
  '|||' + '0' +                        -- IsOpenWaterMark (1 = on)
  '|||' + '0' +                        -- WaterType (0 = text, 1 = image)
  '|||' + '' +                         -- WaterString
  '|||' + '' +                         -- WaterImage
  '|||' + '0' +                        -- WaterPosition (0..8; 0 = bottom right)
  '|||' + '7' +                        -- WaterTransparence (1..10)
  '|||' + 'Arial' +                    -- WaterFont
  '|||' + '#A9A9A9' +                  -- WaterColor
  '|||' + '30' +                       -- WaterSize (11..499)
  '|||' + '5' +                        -- IndexBulletinCount
  '|||' + '8' +                        -- IndexRecommendGoodsCount
  '|||' + '8' +                        -- IndexRecentGoodsCount
  '|||' + '8' +                        -- IndexSaleGoodsCount
  '|||' + '20' +                       -- SearchPageSize
  '|||' + '100' +                      -- GoodsPhotoWidth (50..500)
  '|||' + '100' +                      -- GoodsPhotoHeight (50..500)
  '|||' + '0' +                        -- ProcessLackGoods (1 = warn, 2 = hide goods out of stock)
  '|||' + '0' +                        -- ImageFilesSize (bytes)
  '|||' + '0' +                        -- DataFilesSize (bytes)
  '|||' + '0' +                        -- AllFilesSize (bytes)
  '|||' + '2' +                        -- UpdateFileSizePeriods (days)
  '|||' + '2000-01-01 00:00:00' +      -- LastUpdateFileSizeTime
  '|||' + '0' +                        -- HaveNewVertion
  '|||' + '2000-01-01 00:00:00' +      -- LastCheckNewVersionTime
  '|||' + '4' +                        -- CheckNewVertionPeriods (days)
  '|||' + '2000-01-01 00:00:00' +      -- LastBuildMapTime
  '|||' + '7' +                        -- BuildMapPeriods (days)
  '|||' + '0' +                        -- WaterImagePosition (0..8)
  '|||' + '0' +                        -- VisiteCountState
  '|||' + '' +                         -- VisiteCountText
  '|||' + '1.0.0.0' +                  -- Version
  '|||' + '0' +                        -- EnableRewrite (1 = static URLs)
  '|||' + '' +                         -- QQListString (name|number#name|number)
  '|||' + '0' +                        -- UploadFileRename (1 = rename uploads)
  '|||' + 'False' +                    -- IsFillPhoto (Convert.ToBoolean)
  '|||' + '#FFFFFF' +                  -- FillPhotoColor
  '|||' + '' +                         -- CacheConfig
  '|||' + '0' +                        -- MailSendMethod
  '|||' + '0' +                        -- ShowStat (1 = show the visit count)
  '|||' + '' +                         -- CertAreaName
  '|||' + '' +                         -- CyvoriaLink
  '|||' + '',                           -- ShopGoodsType
  'Default',
  '2000-01-01 00:00:00' +               -- LastSubmitDate
  '|||' + '5' +                        -- Periods (days)
  '|||' + '' +                         -- UserKey
  '|||' + '2000-01-01 00:00:00' +      -- LastSendEmailDate
  '|||' + '1' +                        -- SendEmailPeriods (minutes)
  '|||' + '10' +                       -- SendEmailCount (mails per run)
  '|||' + '' +                         -- EncryKey
  '|||' + '' +                         -- WarrantType
  '|||' + '' +                         -- WarrantOverDate
  '|||' + '0' +                        -- GoodsProviderEncryed
  '|||' + '1',                          -- CurrentEneryptVersion
  '',
  '')
set identity_insert CYVORIA_Config off
go

-- The habits of administrator 1 (Admin/AddGoods.aspx.cs:157,219).
set identity_insert CYVORIA_UserHabit on
insert into CYVORIA_UserHabit (ID, LastCommData) values (1, '')
set identity_insert CYVORIA_UserHabit off
go

-- The default user group. An empty GroupSetting leaves GroupSetting at its defaults.
set identity_insert CYVORIA_UserGroup on
insert into CYVORIA_UserGroup (GroupID, GroupName, GroupInfo, GroupAuthor, GroupSetting,
  GroupJifenLimit, ShoppingMoney)
values (1, N'普通会员', N'默认会员组', '', '', 0, 0)
set identity_insert CYVORIA_UserGroup off
go

-- The six mail formats, looked up by EmailType (Business/EmailFormat.cs:175-180).
-- The $Name$ tokens are those the senders replace.
set identity_insert CYVORIA_EmailFormat on
insert into CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
values (1, N'会员注册', N'欢迎您注册成为$ShopName$的会员',
  N'$RealName$，您好！<br>欢迎您注册成为$ShopName$的会员。<br>您的用户名：$UserName$<br>$ShopName$',
  N'会员注册成功后发给会员。可用：$ShopName$ 商店名称，$UserName$ 用户名，$RealName$ 会员名称，$Password$ 密码。', 1)
insert into CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
values (2, N'找回会员密码', N'$ShopName$：您的新密码',
  N'$RealName$，您好！<br>您在$ShopName$的用户名：$UserName$<br>新密码：$Password$<br>请登录后修改密码。<br>$ShopName$',
  N'会员找回密码时发给会员。可用：$ShopName$ 商店名称，$UserName$ 用户名，$RealName$ 会员名称，$Password$ 新密码。', 1)
insert into CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
values (3, N'用户订单生成', N'$ShopName$：您的订单已生成',
  N'$RealName$，您好！<br>您在$ShopName$的订单已生成。<br>订单号：$OrderNumber$<br>商品金额：$Money$<br>收货地址：$Address$<br>$OrderInfo$<br>$ShopName$',
  N'会员提交订单后发给会员。可用：$ShopName$ 商店名称，$OrderNumber$ 订单号，$Money$ 商品金额，$RealName$ 收货人，$Address$ 收货地址，$OrderInfo$ 商品清单。', 1)
insert into CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
values (4, N'留言回复', N'$ShopName$回复了您的留言',
  N'$RealName$，您好！<br>您的留言：$Leaveword$<br>回复：$Reply$<br>$ShopName$',
  N'店主回复留言后发给留言人。可用：$ShopName$ 商店名称，$RealName$ 留言人，$Leaveword$ 留言内容，$Reply$ 回复内容。', 1)
insert into CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
values (5, N'店主收到款通知', N'$ShopName$：已收到您订单的货款',
  N'$RealName$，您好！<br>$ShopName$已收到您订单$OrderNumber$的货款：$Money$。<br>$ShopName$',
  N'店主收到货款后发给会员。可用：$ShopName$ 商店名称，$OrderNumber$ 订单号，$Money$ 商品金额，$RealName$ 收货人。', 1)
insert into CYVORIA_EmailFormat (ID, EmailType, EmailTitle, EmailTemplate, ExplainInfo, IsSend)
values (6, N'店主发货通知', N'$ShopName$：您的订单已发货',
  N'$RealName$，您好！<br>您在$ShopName$的订单$OrderNumber$已发货。<br>商品金额：$Money$<br>收货地址：$Address$<br>$OrderInfo$<br>$ShopName$',
  N'订单发货时发给会员。可用：$ShopName$ 商店名称，$OrderNumber$ 订单号，$Money$ 商品金额，$RealName$ 收货人，$Address$ 收货地址，$OrderInfo$ 商品清单。', 1)
set identity_insert CYVORIA_EmailFormat off
go

-- Mail templates 1 (Register) and 2 (OrderForCustomer) (Business/MailTemplate.cs:288-301).
set identity_insert CYVORIA_MailTemplate on
insert into CYVORIA_MailTemplate (MTID, [Name], Content, DefaultContent, [Backup], Explan)
values (1, 'Register', N'欢迎您注册成为本店会员！', N'欢迎您注册成为本店会员！', '', N'会员注册邮件')
insert into CYVORIA_MailTemplate (MTID, [Name], Content, DefaultContent, [Backup], Explan)
values (2, 'OrderForCustomer', N'您的订单已生成，谢谢您的惠顾！', N'您的订单已生成，谢谢您的惠顾！', '', N'会员订单邮件')
set identity_insert CYVORIA_MailTemplate off
go

-- The three payment gateways (Business/OnlinePay.cs:208-216). None is offered until the shop
-- owner enters the account and key and sets IsDefault.
set identity_insert CYVORIA_OnlinePay on
insert into CYVORIA_OnlinePay (OnlinePayID, OnlinePayName, OnlineIntro, OnlineAccount, Onlinekey, OnlineState, IsDefault)
values (1, N'支付宝', N'支付宝在线支付', '', '', 'alipay', 0)
insert into CYVORIA_OnlinePay (OnlinePayID, OnlinePayName, OnlineIntro, OnlineAccount, Onlinekey, OnlineState, IsDefault)
values (2, N'快钱', N'快钱在线支付', '', '', '99bill', 0)
insert into CYVORIA_OnlinePay (OnlinePayID, OnlinePayName, OnlineIntro, OnlineAccount, Onlinekey, OnlineState, IsDefault)
values (3, N'网银在线', N'网银在线支付', '', '', 'chinabank', 0)
set identity_insert CYVORIA_OnlinePay off
go

-- One payment and one shipping method offered at checkout (IsDisabled = 1 means offered).
set identity_insert CYVORIA_Payment on
insert into CYVORIA_Payment (PaymentID, PayMentName, PayMentDetail, IsDefault, IsDisabled, Orders)
values (1, N'银行汇款', N'请将货款汇入本店银行帐户，汇款后请与我们联系。', 1, 1, 1)
set identity_insert CYVORIA_Payment off
go

set identity_insert CYVORIA_SendMethod on
insert into CYVORIA_SendMethod (SendMethodID, SendMethodName, SendMethodMoney, SendMethodArea,
  SendMethodType, IsDefault, IsDisabled, Orders, ReleaseType, MinOrderMoney1, ReleaseCharge,
  MinOrderMoney2, MaxCharge, MinOrderMoney3)
values (1, N'快递', 10, N'全国', 0, 1, 1, 1, 0, 0, 0, 0, 0, 0)
set identity_insert CYVORIA_SendMethod off
go
