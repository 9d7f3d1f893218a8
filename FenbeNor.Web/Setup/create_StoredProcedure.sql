-- The stored procedures that DBProvider/MSSqlProvider*.cs calls, one per name. Each takes the
-- parameters the provider passes (all with defaults, since each call passes only some) and
-- branches on @Action; the call without @Action reads one row by its key. What each branch does
-- follows the Access SQL of the same method in DBProvider/DataProvider*.cs.
-- The setup wizard (Setup/Controls/setup2.ascx.cs) runs this file after create_table.sql, split
-- on the lines that hold only "go".
-- Lists of IDs arrive as text such as '3,7,12' and are matched whole with
-- charindex(',' + id + ',', ',' + list + ','). Inserts return the new key through their output
-- parameter. Where the provider checks that exactly one row changed, the statements before the
-- one that counts run with nocount on.

-- Paging: runs @Sql through a cursor and returns three result sets, as PageDataSource reads
-- them: the cursor's (empty) first set, the rows of page @Page, and PageCount, RecordCount,
-- CurrentPage, PageSize.
if object_id(N'Cyvoria_Page') is not null drop procedure Cyvoria_Page
go
create procedure Cyvoria_Page
  @Sql nvarchar(4000),
  @PageSize int = 20,
  @Page int = 1
as
set nocount on
declare @Cursor int, @RowCount int, @First int
if @PageSize is null or @PageSize < 1 set @PageSize = 2147483647
if @Page is null or @Page < 1 set @Page = 1
exec sp_cursoropen @Cursor output, @Sql, 1, 1, @RowCount output
set @First = (@Page - 1) * @PageSize + 1
exec sp_cursorfetch @Cursor, 16, @First, @PageSize
exec sp_cursorclose @Cursor
select case when @RowCount = 0 then 0 else (@RowCount - 1) / @PageSize + 1 end as PageCount,
  @RowCount as RecordCount, @Page as CurrentPage, @PageSize as PageSize
go

if object_id(N'CYVORIA_Goods_Select') is not null drop procedure CYVORIA_Goods_Select
go
create procedure CYVORIA_Goods_Select
  @Action nvarchar(50) = null,
  @GoodsID int = null,
  @TopNumber int = null,
  @GoodsCount int = null,
  @GoodsNumber nvarchar(50) = null,
  @Where nvarchar(3000) = null,
  @PageSize int = null,
  @CurrentPage int = null,
  @GoodsIDs nvarchar(max) = null
as
set nocount on
declare @Sql nvarchar(4000)
if isnull(@TopNumber, 0) <= 0 set @TopNumber = 2147483647
if @Action = 'GetGoodsSaleTop'
  -- @GoodsCount 0: only goods in stock (the shop hides goods it is out of); -1: all
  select top (@TopNumber) * from CYVORIA_Goods
  where GoodsState = 1 and (@GoodsCount is null or @GoodsCount < 0 or GoodsCount > @GoodsCount)
  order by BargainCount desc, GoodsID desc
else if @Action = 'GetNoUpdatedGoods'
  select top (@TopNumber) * from CYVORIA_Goods where Updated = 0 order by GoodsID
else if @Action = 'GetGoodsCount'
  select count(*) from CYVORIA_Goods
else if @Action = 'GetGoodsAlertCount'
  select count(*) from CYVORIA_Goods where GoodsAlert = 1 and GoodsCount < AlertCount
else if @Action = 'GetMaxGoodsID'
  select max(GoodsID) from CYVORIA_Goods
else if @Action = 'CheckHaveGoodsNumber'
  select count(*) from CYVORIA_Goods
  where GoodsNumber = @GoodsNumber and (@GoodsID is null or @GoodsID = 0 or GoodsID <> @GoodsID)
else if @Action = 'GetUserBoungthGoods'
  -- other goods bought by the users who bought @GoodsID
  select top (@TopNumber) GoodsID, GoodsNumber, GoodsName from CYVORIA_Goods
  where GoodsID <> @GoodsID and GoodsID in (
    select d.GoodsID from CYVORIA_OrderForm o inner join CYVORIA_OrderFormDetail d on o.OrderFormNum = d.OrderFormNum
    where o.UserID in (
      select o2.UserID from CYVORIA_OrderForm o2 inner join CYVORIA_OrderFormDetail d2 on o2.OrderFormNum = d2.OrderFormNum
      where d2.GoodsID = @GoodsID))
  order by GoodsID
else if @Action = 'GetChildGoods'
begin
  -- @Where is the class condition the provider builds from class IDs
  set @Sql = N'select *, ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID where GoodsState = 1'
  if isnull(@Where, N'') <> N'' set @Sql = @Sql + N' and (' + @Where + N')'
  set @Sql = @Sql + N' order by GoodsTop desc, GoodsTopTime asc, g.GoodsID desc'
  exec Cyvoria_Page @Sql, @PageSize, @CurrentPage
end
else if @Action = 'AllGoodsAndExtend'
  select *, ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID
  order by GoodsTop desc, GoodsTopTime asc, g.GoodsID desc
else if @Action = 'GetGoodsByIDs'
  select *, ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID
  where charindex(',' + cast(g.GoodsID as varchar(12)) + ',', ',' + @GoodsIDs + ',') > 0
  order by GoodsTop desc, g.GoodsID desc
else
  select *, ge.GoodsID as GID from CYVORIA_Goods as g left join CYVORIA_GoodsExtend as ge on ge.GoodsID = g.GoodsID
  where g.GoodsID = @GoodsID
go

if object_id(N'CYVORIA_Goods_Insert') is not null drop procedure CYVORIA_Goods_Insert
go
create procedure CYVORIA_Goods_Insert
  @GoodsID int = null output,
  @ClassID1 int = 0, @ClassID2 int = 0, @ClassID3 int = 0, @ClassID4 int = 0, @ClassID5 int = 0,
  @Tag nvarchar(255) = null,
  @GoodsName nvarchar(255) = null,
  @GoodsNumber nvarchar(50) = null,
  @GoodsUnit nvarchar(50) = null,
  @MarketPrice money = 0,
  @MemberPrice money = 0,
  @ViewCount int = 0,
  @BargainCount int = 0,
  @GoodsCount int = 0,
  @GoodsWeight float = 0,
  @GoodsTop bit = 0,
  @GoodsTopTime datetime = null,
  @GoodsAlert bit = 0,
  @AlertCount int = 0,
  @GoodsState bit = 0,
  @GoodsAtSale bit = 0,
  @GoodsBest bit = 0,
  @BigImgUrl ntext = null,
  @SmallImgUrl ntext = null,
  @GoodsIntro ntext = null,
  @IsSell bit = 0,
  @JoinDate datetime = null,
  @Updated bit = 0,
  @LastEdit datetime = null,
  @LastEditDate datetime = null,
  @LastUpdateDate datetime = null,
  @Keywords nvarchar(255) = null,
  @Description ntext = null,
  @Title nvarchar(255) = null,
  @BasePrice money = 0,
  @FeederID int = 0,
  @IsPresent bit = 0
as
insert into CYVORIA_Goods (ClassID1, ClassID2, ClassID3, ClassID4, ClassID5, Tag, GoodsName, GoodsNumber,
  GoodsUnit, MarketPrice, MemberPrice, ViewCount, BargainCount, GoodsCount, GoodsWeight, GoodsTop,
  GoodsTopTime, GoodsAlert, AlertCount, GoodsState, GoodsAtSale, GoodsBest, BigImgUrl, SmallImgUrl,
  GoodsIntro, IsSell, JoinDate, Updated, LastEditDate, LastUpdateDate, Keywords, Description, Title,
  BasePrice, FeederID, IsPresent)
values (@ClassID1, @ClassID2, @ClassID3, @ClassID4, @ClassID5, @Tag, @GoodsName, @GoodsNumber,
  @GoodsUnit, @MarketPrice, @MemberPrice, @ViewCount, @BargainCount, @GoodsCount, @GoodsWeight, @GoodsTop,
  @GoodsTopTime, @GoodsAlert, @AlertCount, @GoodsState, @GoodsAtSale, @GoodsBest, @BigImgUrl, @SmallImgUrl,
  @GoodsIntro, @IsSell, @JoinDate, @Updated, @LastEditDate, @LastUpdateDate, @Keywords, @Description, @Title,
  @BasePrice, @FeederID, @IsPresent)
set @GoodsID = scope_identity()
go

if object_id(N'CYVORIA_Goods_Update') is not null drop procedure CYVORIA_Goods_Update
go
create procedure CYVORIA_Goods_Update
  @Action nvarchar(50) = null,
  @GoodsIDs nvarchar(max) = null,
  @saledCount int = 0,
  @GoodsID int = null,
  @ClassID1 int = 0, @ClassID2 int = 0, @ClassID3 int = 0, @ClassID4 int = 0, @ClassID5 int = 0,
  @Tag nvarchar(255) = null,
  @GoodsName nvarchar(255) = null,
  @GoodsNumber nvarchar(50) = null,
  @GoodsUnit nvarchar(50) = null,
  @MarketPrice money = 0,
  @MemberPrice money = 0,
  @ViewCount int = 0,
  @BargainCount int = 0,
  @GoodsCount int = 0,
  @GoodsWeight float = 0,
  @GoodsTop bit = 0,
  @GoodsTopTime datetime = null,
  @GoodsAlert bit = 0,
  @AlertCount int = 0,
  @GoodsState bit = 0,
  @GoodsAtSale bit = 0,
  @GoodsBest bit = 0,
  @BigImgUrl ntext = null,
  @SmallImgUrl ntext = null,
  @GoodsIntro ntext = null,
  @IsSell bit = 0,
  @JoinDate datetime = null,
  @Updated bit = 0,
  @LastEdit datetime = null,
  @LastEditDate datetime = null,
  @LastUpdateDate datetime = null,
  @Keywords nvarchar(255) = null,
  @Description ntext = null,
  @Title nvarchar(255) = null,
  @BasePrice money = 0,
  @FeederID int = 0,
  @IsPresent bit = 0
as
if @Action = 'UpdateGoodsUpdated'
  update CYVORIA_Goods set Updated = 1, LastUpdateDate = getdate()
  where charindex(',' + cast(GoodsID as varchar(12)) + ',', ',' + @GoodsIDs + ',') > 0
else if @Action = 'UpdateGoodsCountForOrderForm'
  update CYVORIA_Goods set GoodsCount = GoodsCount - @saledCount, BargainCount = BargainCount + @saledCount
  where GoodsID = @GoodsID
else if @Action = 'GoodsViewCountUpdate'
  update CYVORIA_Goods set ViewCount = ViewCount + 1 where GoodsID = @GoodsID
else if @Action = 'SetGoodsIsPresent'
  update CYVORIA_Goods set IsPresent = @IsPresent
  where charindex(',' + cast(GoodsID as varchar(12)) + ',', ',' + @GoodsIDs + ',') > 0
else
  update CYVORIA_Goods set ClassID1 = @ClassID1, ClassID2 = @ClassID2, ClassID3 = @ClassID3,
    ClassID4 = @ClassID4, ClassID5 = @ClassID5, Tag = @Tag, GoodsName = @GoodsName,
    GoodsNumber = @GoodsNumber, GoodsUnit = @GoodsUnit, MarketPrice = @MarketPrice,
    MemberPrice = @MemberPrice, ViewCount = @ViewCount, BargainCount = @BargainCount,
    GoodsCount = @GoodsCount, GoodsWeight = @GoodsWeight, GoodsTop = @GoodsTop,
    GoodsTopTime = @GoodsTopTime, GoodsAlert = @GoodsAlert, AlertCount = @AlertCount,
    GoodsState = @GoodsState, GoodsAtSale = @GoodsAtSale, GoodsBest = @GoodsBest,
    BigImgUrl = @BigImgUrl, SmallImgUrl = @SmallImgUrl, GoodsIntro = @GoodsIntro, IsSell = @IsSell,
    JoinDate = @JoinDate, Updated = @Updated, LastEditDate = @LastEditDate,
    LastUpdateDate = @LastUpdateDate, Keywords = @Keywords, Description = @Description,
    Title = @Title, BasePrice = @BasePrice, FeederID = @FeederID, IsPresent = @IsPresent
  where GoodsID = @GoodsID
go

if object_id(N'CYVORIA_Goods_Delete') is not null drop procedure CYVORIA_Goods_Delete
go
create procedure CYVORIA_Goods_Delete
  @Action nvarchar(50) = null,
  @GoodsID int = null,
  @GoodsIDs nvarchar(max) = null
as
if @Action = 'ByGoodsID0'
  -- goods left in no class
  delete from CYVORIA_Goods where ClassID1 = 0 and ClassID2 = 0 and ClassID3 = 0 and ClassID4 = 0 and ClassID5 = 0
else if @Action = 'ByGoodsIDs'
  delete from CYVORIA_Goods where charindex(',' + cast(GoodsID as varchar(12)) + ',', ',' + @GoodsIDs + ',') > 0
else
  delete from CYVORIA_Goods where GoodsID = @GoodsID
go

if object_id(N'CYVORIA_GoodsExtend_Select') is not null drop procedure CYVORIA_GoodsExtend_Select
go
create procedure CYVORIA_GoodsExtend_Select
  @Action nvarchar(50) = null,
  @GoodsID int = null
as
set nocount on
if @Action = 'CheckHaveGoodsExtend'
  select count(*) from CYVORIA_GoodsExtend where GoodsID = @GoodsID
else if @Action = 'ByGoodsID'
  select * from CYVORIA_GoodsExtend where GoodsID = @GoodsID
go

if object_id(N'CYVORIA_Log_Select') is not null drop procedure CYVORIA_Log_Select
go
create procedure CYVORIA_Log_Select
  @Action nvarchar(50) = null,
  @LogID int = null,
  @UserID int = null
as
set nocount on
if @Action = 'GetAllLog'
  select * from CYVORIA_Log
else if @Action = 'GetUserLog'
  select * from CYVORIA_Log where UserID = @UserID order by LoginDate desc
else
  select * from CYVORIA_Log where LogID = @LogID
go

if object_id(N'CYVORIA_Log_Insert') is not null drop procedure CYVORIA_Log_Insert
go
create procedure CYVORIA_Log_Insert
  @LogID int = null output,
  @UserID int = 0,
  @LoginIp nvarchar(50) = null,
  @LoginDate datetime = null
as
insert into CYVORIA_Log (UserID, LoginIp, LoginDate) values (@UserID, @LoginIp, @LoginDate)
set @LogID = scope_identity()
go

if object_id(N'CYVORIA_Log_Update') is not null drop procedure CYVORIA_Log_Update
go
create procedure CYVORIA_Log_Update
  @LogID int,
  @UserID int = 0,
  @LoginIp nvarchar(50) = null,
  @LoginDate datetime = null
as
update CYVORIA_Log set UserID = @UserID, LoginIp = @LoginIp, LoginDate = @LoginDate where LogID = @LogID
go

if object_id(N'CYVORIA_Log_Delete') is not null drop procedure CYVORIA_Log_Delete
go
create procedure CYVORIA_Log_Delete
  @LogID int
as
delete from CYVORIA_Log where LogID = @LogID
go

if object_id(N'CYVORIA_Link_Select') is not null drop procedure CYVORIA_Link_Select
go
create procedure CYVORIA_Link_Select
  @Action nvarchar(50) = null,
  @LinkID int = null,
  @TopNumber int = null
as
set nocount on
if isnull(@TopNumber, 0) <= 0 set @TopNumber = 2147483647
if @Action = 'GetAllLink'
  select * from CYVORIA_Link order by Orders asc
else if @Action = 'GetLetterLink'
  select * from CYVORIA_Link where LinkType = 0 order by Orders asc
else if @Action = 'GetPicLink'
  select top (@TopNumber) * from CYVORIA_Link where LinkType = 1 order by Orders asc
else
  select * from CYVORIA_Link where LinkID = @LinkID
go

if object_id(N'CYVORIA_Link_Insert') is not null drop procedure CYVORIA_Link_Insert
go
create procedure CYVORIA_Link_Insert
  @LinkID int = null output,
  @LinkName nvarchar(100) = null,
  @LinkTitle nvarchar(255) = null,
  @LinkType int = 0,
  @LinkURL nvarchar(255) = null,
  @Orders int = 0
as
insert into CYVORIA_Link (LinkName, LinkTitle, LinkType, LinkURL, Orders)
values (@LinkName, @LinkTitle, @LinkType, @LinkURL, @Orders)
set @LinkID = scope_identity()
-- a new link goes last: its order is its ID
set nocount on
update CYVORIA_Link set Orders = @LinkID where LinkID = @LinkID
go

-- Switch: @State 'Up' swaps the order with the nearest link above (smaller Orders), any other
-- value with the nearest one below.
if object_id(N'CYVORIA_Link_Update') is not null drop procedure CYVORIA_Link_Update
go
create procedure CYVORIA_Link_Update
  @Action nvarchar(50) = null,
  @LinkID int,
  @LinkName nvarchar(100) = null,
  @LinkTitle nvarchar(255) = null,
  @LinkType int = 0,
  @LinkURL nvarchar(255) = null,
  @Orders int = 0,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrders int
if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = LinkID, @OtherOrders = Orders from CYVORIA_Link where Orders < @Orders order by Orders desc
  else
    select top 1 @OtherID = LinkID, @OtherOrders = Orders from CYVORIA_Link where Orders > @Orders order by Orders asc
  if @OtherID is not null
  begin
    update CYVORIA_Link set Orders = @Orders where LinkID = @OtherID
    update CYVORIA_Link set Orders = @OtherOrders where LinkID = @LinkID
  end
end
else
  update CYVORIA_Link set LinkName = @LinkName, LinkTitle = @LinkTitle, LinkType = @LinkType,
    LinkURL = @LinkURL, Orders = @Orders
  where LinkID = @LinkID
go

if object_id(N'CYVORIA_Link_Delete') is not null drop procedure CYVORIA_Link_Delete
go
create procedure CYVORIA_Link_Delete
  @LinkID int
as
delete from CYVORIA_Link where LinkID = @LinkID
go

if object_id(N'CYVORIA_LeaveWord_Select') is not null drop procedure CYVORIA_LeaveWord_Select
go
create procedure CYVORIA_LeaveWord_Select
  @Action nvarchar(50) = null,
  @LeaveID int = null,
  @Keywords nvarchar(255) = null,
  @State nvarchar(10) = null
as
set nocount on
if @Action = 'GetAllLeaveWord'
  select * from CYVORIA_LeaveWord order by LeaveID desc
else if @Action = 'Search'
  -- @State 1: replied, 2: not replied, else both
  select * from CYVORIA_LeaveWord
  where (isnull(@Keywords, N'') = N'' or NickName like N'%' + @Keywords + N'%' or Email like N'%' + @Keywords + N'%'
      or Content like N'%' + @Keywords + N'%')
    and (isnull(@State, N'') not in (N'1', N'2') or IsReply = case @State when N'1' then 1 else 0 end)
  order by IsReply asc, LeaveID desc
else if @Action = 'GetIsReplied'
  select * from CYVORIA_LeaveWord where IsReply = 1 order by LeaveID desc
else if @Action = 'GetTempLeaveWord'
  -- the visitor's own messages (@Keywords is the e-mail) and every replied one
  select * from CYVORIA_LeaveWord where Email = @Keywords or IsReply = 1 order by LeaveID desc
else
  select * from CYVORIA_LeaveWord where LeaveID = @LeaveID
go

if object_id(N'CYVORIA_LeaveWord_Insert') is not null drop procedure CYVORIA_LeaveWord_Insert
go
create procedure CYVORIA_LeaveWord_Insert
  @LeaveID int = null output,
  @NickName nvarchar(50) = null,
  @Email nvarchar(100) = null,
  @Telephone nvarchar(50) = null,
  @IP nvarchar(50) = null,
  @Content ntext = null,
  @ReplyContent ntext = null,
  @IsReply bit = 0,
  @LeaveDate datetime = null,
  @ReplyDate datetime = null
as
insert into CYVORIA_LeaveWord (NickName, Email, Telephone, IP, Content, ReplyContent, IsReply, LeaveDate, ReplyDate)
values (@NickName, @Email, @Telephone, @IP, @Content, @ReplyContent, @IsReply, @LeaveDate, @ReplyDate)
set @LeaveID = scope_identity()
go

if object_id(N'CYVORIA_LeaveWord_Update') is not null drop procedure CYVORIA_LeaveWord_Update
go
create procedure CYVORIA_LeaveWord_Update
  @LeaveID int,
  @NickName nvarchar(50) = null,
  @Email nvarchar(100) = null,
  @Telephone nvarchar(50) = null,
  @IP nvarchar(50) = null,
  @Content ntext = null,
  @ReplyContent ntext = null,
  @IsReply bit = 0,
  @LeaveDate datetime = null,
  @ReplyDate datetime = null
as
update CYVORIA_LeaveWord set NickName = @NickName, Email = @Email, Telephone = @Telephone, IP = @IP,
  Content = @Content, ReplyContent = @ReplyContent, IsReply = @IsReply, LeaveDate = @LeaveDate,
  ReplyDate = @ReplyDate
where LeaveID = @LeaveID
go

if object_id(N'CYVORIA_LeaveWord_Delete') is not null drop procedure CYVORIA_LeaveWord_Delete
go
create procedure CYVORIA_LeaveWord_Delete
  @LeaveID int
as
delete from CYVORIA_LeaveWord where LeaveID = @LeaveID
go

-- The one configuration row (the provider asks for ConfigID 1; any first row will do).
if object_id(N'CYVORIA_Config_Select') is not null drop procedure CYVORIA_Config_Select
go
create procedure CYVORIA_Config_Select
  @ConfigID int = 1
as
set nocount on
select top 1 * from CYVORIA_Config order by case when ConfigID = @ConfigID then 0 else 1 end, ConfigID
go

if object_id(N'CYVORIA_Config_Update') is not null drop procedure CYVORIA_Config_Update
go
create procedure CYVORIA_Config_Update
  @ConfigID int,
  @ShopName nvarchar(100) = null,
  @Domain nvarchar(255) = null,
  @KeyWords nvarchar(255) = null,
  @Description ntext = null,
  @Email nvarchar(100) = null,
  @FootInfo ntext = null,
  @otherConfig ntext = null,
  @Filter ntext = null,
  @BasicConfig ntext = null,
  @DefaultTemplate nvarchar(50) = null,
  @SystemConfig ntext = null,
  @CacheConfig ntext = null,
  @ServerClause ntext = null
as
update CYVORIA_Config set ShopName = @ShopName, Domain = @Domain, KeyWords = @KeyWords,
  Description = @Description, Email = @Email, FootInfo = @FootInfo, OtherConfig = @otherConfig,
  [Filter] = @Filter, BasicConfig = @BasicConfig, DefaultTemplate = @DefaultTemplate,
  SystemConfig = @SystemConfig, CacheConfig = @CacheConfig, ServerClause = @ServerClause
where ConfigID = @ConfigID
go

if object_id(N'CYVORIA_Comment_Select') is not null drop procedure CYVORIA_Comment_Select
go
create procedure CYVORIA_Comment_Select
  @Action nvarchar(50) = null,
  @CommentID int = null,
  @GoodsID int = null,
  @Keywords nvarchar(255) = null,
  @IsPass nvarchar(10) = null
as
set nocount on
if @Action = 'GetAllComment'
  select * from CYVORIA_Comment
else if @Action = 'GetCommentForGoodsAndReply'
  select * from CYVORIA_Comment where ShowType = 1 and GoodsID = @GoodsID
else if @Action = 'GetAllTheCommentAndGoods'
  select c.CommentID as CommentID, c.NickName as NickName, c.Email as Email, c.Content as Content,
    c.JoinDate as JoinDate, c.ShowType as ShowType, g.GoodsName as GoodsName, c.GoodsID as GoodsID,
    c.IsReply, c.ReplyContent
  from CYVORIA_Comment c inner join CYVORIA_Goods g on c.GoodsID = g.GoodsID
  order by c.JoinDate desc, c.CommentID desc
else if @Action = 'Search'
  -- @IsPass 1: shown, 2: waiting, else both
  select g.GoodsName, c.* from CYVORIA_Comment c inner join CYVORIA_Goods g on c.GoodsID = g.GoodsID
  where (isnull(@Keywords, N'') = N'' or g.GoodsName like N'%' + @Keywords + N'%' or c.Email like N'%' + @Keywords + N'%'
      or c.NickName like N'%' + @Keywords + N'%' or c.Content like N'%' + @Keywords + N'%')
    and (isnull(@IsPass, N'') not in (N'1', N'2') or c.ShowType = case @IsPass when N'1' then 1 else 0 end)
  order by c.JoinDate desc
else
  select * from CYVORIA_Comment where CommentID = @CommentID
go

if object_id(N'CYVORIA_Comment_Insert') is not null drop procedure CYVORIA_Comment_Insert
go
create procedure CYVORIA_Comment_Insert
  @CommentID int = null output,
  @GoodsID int = 0,
  @NickName nvarchar(50) = null,
  @Email nvarchar(100) = null,
  @Content ntext = null,
  @JoinDate datetime = null,
  @ShowType bit = 0,
  @IsReply bit = 0,
  @ReplyContent ntext = null
as
insert into CYVORIA_Comment (GoodsID, NickName, Email, Content, JoinDate, ShowType, IsReply, ReplyContent)
values (@GoodsID, @NickName, @Email, @Content, @JoinDate, @ShowType, @IsReply, @ReplyContent)
set @CommentID = scope_identity()
go

if object_id(N'CYVORIA_Comment_Update') is not null drop procedure CYVORIA_Comment_Update
go
create procedure CYVORIA_Comment_Update
  @CommentID int,
  @GoodsID int = 0,
  @NickName nvarchar(50) = null,
  @Email nvarchar(100) = null,
  @Content ntext = null,
  @JoinDate datetime = null,
  @ShowType bit = 0,
  @IsReply bit = 0,
  @ReplyContent ntext = null
as
update CYVORIA_Comment set GoodsID = @GoodsID, NickName = @NickName, Email = @Email, Content = @Content,
  JoinDate = @JoinDate, ShowType = @ShowType, IsReply = @IsReply, ReplyContent = @ReplyContent
where CommentID = @CommentID
go

if object_id(N'CYVORIA_Comment_Delete') is not null drop procedure CYVORIA_Comment_Delete
go
create procedure CYVORIA_Comment_Delete
  @CommentID int
as
delete from CYVORIA_Comment where CommentID = @CommentID
go

-- ByClassID also serves the help search, which passes @Keywords instead of @ClassID.
if object_id(N'CYVORIA_Help_Select') is not null drop procedure CYVORIA_Help_Select
go
create procedure CYVORIA_Help_Select
  @Action nvarchar(50) = null,
  @HelpID int = null,
  @ClassID int = null,
  @Keywords nvarchar(255) = null
as
set nocount on
if @Action = 'GetAllHelp'
  select * from CYVORIA_Help order by HelpID desc
else if @Action = 'ByClassID'
  select * from CYVORIA_Help
  where (@ClassID is null or ClassID = @ClassID)
    and (@Keywords is null or HelpTitle like N'%' + @Keywords + N'%')
  order by HelpID desc
else if @Action = 'GetAllHelpClassAndHelp'
  select h.HelpID as HelpID, h.JoinDate, h.HelpTitle as HelpTitle, hc.ClassID, hc.ClassName as ClassName
  from CYVORIA_Help h inner join CYVORIA_HelpClass hc on h.ClassID = hc.ClassID
else
  select * from CYVORIA_Help where HelpID = @HelpID
go

if object_id(N'CYVORIA_Help_Insert') is not null drop procedure CYVORIA_Help_Insert
go
create procedure CYVORIA_Help_Insert
  @HelpID int = null output,
  @ClassID int = 0,
  @HelpTitle nvarchar(255) = null,
  @HelpContent ntext = null,
  @JoinDate datetime = null
as
insert into CYVORIA_Help (ClassID, HelpTitle, HelpContent, JoinDate) values (@ClassID, @HelpTitle, @HelpContent, @JoinDate)
set @HelpID = scope_identity()
go

if object_id(N'CYVORIA_Help_Update') is not null drop procedure CYVORIA_Help_Update
go
create procedure CYVORIA_Help_Update
  @HelpID int,
  @ClassID int = 0,
  @HelpTitle nvarchar(255) = null,
  @HelpContent ntext = null,
  @JoinDate datetime = null
as
update CYVORIA_Help set ClassID = @ClassID, HelpTitle = @HelpTitle, HelpContent = @HelpContent, JoinDate = @JoinDate
where HelpID = @HelpID
go

if object_id(N'CYVORIA_Help_Delete') is not null drop procedure CYVORIA_Help_Delete
go
create procedure CYVORIA_Help_Delete
  @HelpID int
as
delete from CYVORIA_Help where HelpID = @HelpID
go

if object_id(N'CYVORIA_HelpClass_Select') is not null drop procedure CYVORIA_HelpClass_Select
go
create procedure CYVORIA_HelpClass_Select
  @Action nvarchar(50) = null,
  @ClassID int = null,
  @TopNumber int = null
as
set nocount on
if isnull(@TopNumber, 0) <= 0 set @TopNumber = 2147483647
if @Action = 'GetAllHelpClass'
  select * from CYVORIA_HelpClass order by Orders desc, ClassID desc
else if @Action = 'TopNumber'
  select top (@TopNumber) * from CYVORIA_HelpClass order by Orders desc, ClassID desc
else
  select * from CYVORIA_HelpClass where ClassID = @ClassID
go

if object_id(N'CYVORIA_HelpClass_Insert') is not null drop procedure CYVORIA_HelpClass_Insert
go
create procedure CYVORIA_HelpClass_Insert
  @ClassID int = null output,
  @ClassName nvarchar(100) = null,
  @Orders int = 0,
  @JoinDate datetime = null
as
insert into CYVORIA_HelpClass (ClassName, Orders, JoinDate) values (@ClassName, @Orders, @JoinDate)
set @ClassID = scope_identity()
set nocount on
update CYVORIA_HelpClass set Orders = @ClassID where ClassID = @ClassID
go

-- Switch: @State 'Up' swaps with the nearest class of larger Orders (the list runs from the
-- largest), any other value with the nearest smaller one.
if object_id(N'CYVORIA_HelpClass_Update') is not null drop procedure CYVORIA_HelpClass_Update
go
create procedure CYVORIA_HelpClass_Update
  @Action nvarchar(50) = null,
  @ClassID int,
  @ClassName nvarchar(100) = null,
  @Orders int = 0,
  @JoinDate datetime = null,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrders int
if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = ClassID, @OtherOrders = Orders from CYVORIA_HelpClass where Orders > @Orders order by Orders asc
  else
    select top 1 @OtherID = ClassID, @OtherOrders = Orders from CYVORIA_HelpClass where Orders < @Orders order by Orders desc
  if @OtherID is not null
  begin
    update CYVORIA_HelpClass set Orders = @Orders where ClassID = @OtherID
    update CYVORIA_HelpClass set Orders = @OtherOrders where ClassID = @ClassID
  end
end
else
  update CYVORIA_HelpClass set ClassName = @ClassName, Orders = @Orders, JoinDate = @JoinDate where ClassID = @ClassID
go

if object_id(N'CYVORIA_HelpClass_Delete') is not null drop procedure CYVORIA_HelpClass_Delete
go
create procedure CYVORIA_HelpClass_Delete
  @ClassID int
as
delete from CYVORIA_HelpClass where ClassID = @ClassID
go

if object_id(N'CYVORIA_SendMethod_Select') is not null drop procedure CYVORIA_SendMethod_Select
go
create procedure CYVORIA_SendMethod_Select
  @Action nvarchar(50) = null,
  @SendMethodID int = null
as
set nocount on
if @Action = 'GetAllSendMethod'
  select * from CYVORIA_SendMethod order by Orders
else if @Action = 'GetCustomBySMID'
  select * from CYVORIA_SendMethodCustom where SendMethodID = @SendMethodID
else
  select * from CYVORIA_SendMethod where SendMethodID = @SendMethodID
go

-- A method priced by weight (SendMethodType other than 0) gets its CYVORIA_SendMethodCustom row
-- from the @SendMethodMoneyB ... @SendMethodMaxMoney values.
if object_id(N'CYVORIA_SendMethod_Insert') is not null drop procedure CYVORIA_SendMethod_Insert
go
create procedure CYVORIA_SendMethod_Insert
  @SendMethodID int = null output,
  @SendMethodName nvarchar(100) = null,
  @SendMethodMoney money = 0,
  @SendMethodArea nvarchar(255) = null,
  @SendMethodType int = 0,
  @IsDefault bit = 0,
  @IsDisabled bit = 0,
  @Orders int = 0,
  @ReleaseType bit = 0,
  @MinOrderMoney1 money = 0,
  @ReleaseCharge money = 0,
  @MinOrderMoney2 money = 0,
  @MaxCharge money = 0,
  @MinOrderMoney3 money = 0,
  @SID int = null,
  @SendMethodMoneyB money = 0,
  @SendMethodWeight float = 0,
  @SendMethodUnit float = 0,
  @SendMethodPerUnit money = 0,
  @SendMethodMaxMoney money = 0
as
insert into CYVORIA_SendMethod (SendMethodName, SendMethodMoney, SendMethodArea, SendMethodType, IsDefault,
  IsDisabled, Orders, ReleaseType, MinOrderMoney1, ReleaseCharge, MinOrderMoney2, MaxCharge, MinOrderMoney3)
values (@SendMethodName, @SendMethodMoney, @SendMethodArea, @SendMethodType, @IsDefault,
  @IsDisabled, @Orders, @ReleaseType, @MinOrderMoney1, @ReleaseCharge, @MinOrderMoney2, @MaxCharge, @MinOrderMoney3)
set @SendMethodID = scope_identity()
set nocount on
update CYVORIA_SendMethod set Orders = @SendMethodID where SendMethodID = @SendMethodID
if @SendMethodType <> 0
  insert into CYVORIA_SendMethodCustom (SendMethodID, SendMethodMoney, SendMethodWeight, SendMethodUnit,
    SendMethodPerUnit, SendMethodMaxMoney)
  values (@SendMethodID, @SendMethodMoneyB, @SendMethodWeight, @SendMethodUnit, @SendMethodPerUnit, @SendMethodMaxMoney)
go

-- SwitchIsDefault: sets IsDefault and IsDisabled (a new default takes the mark from the old one).
-- Switch: @State 'Up' swaps the order with the nearest smaller Orders, else the nearest larger.
-- Without @Action: the whole method, and its weight pricing row made anew.
if object_id(N'CYVORIA_SendMethod_Update') is not null drop procedure CYVORIA_SendMethod_Update
go
create procedure CYVORIA_SendMethod_Update
  @Action nvarchar(50) = null,
  @SendMethodID int,
  @SendMethodName nvarchar(100) = null,
  @SendMethodMoney money = 0,
  @SendMethodArea nvarchar(255) = null,
  @SendMethodType int = 0,
  @IsDefault bit = 0,
  @IsDisabled bit = 0,
  @Orders int = 0,
  @ReleaseType bit = 0,
  @MinOrderMoney1 money = 0,
  @ReleaseCharge money = 0,
  @MinOrderMoney2 money = 0,
  @MaxCharge money = 0,
  @MinOrderMoney3 money = 0,
  @SID int = null,
  @SendMethodMoneyB money = 0,
  @SendMethodWeight float = 0,
  @SendMethodUnit float = 0,
  @SendMethodPerUnit money = 0,
  @SendMethodMaxMoney money = 0,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrders int
if @Action = 'SwitchIsDefault'
begin
  if @IsDefault = 1
    update CYVORIA_SendMethod set IsDefault = 0 where IsDefault = 1 and SendMethodID <> @SendMethodID
  update CYVORIA_SendMethod set IsDefault = @IsDefault, IsDisabled = @IsDisabled where SendMethodID = @SendMethodID
end
else if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = SendMethodID, @OtherOrders = Orders from CYVORIA_SendMethod where Orders < @Orders order by Orders desc
  else
    select top 1 @OtherID = SendMethodID, @OtherOrders = Orders from CYVORIA_SendMethod where Orders > @Orders order by Orders asc
  if @OtherID is not null
  begin
    update CYVORIA_SendMethod set Orders = @Orders where SendMethodID = @OtherID
    update CYVORIA_SendMethod set Orders = @OtherOrders where SendMethodID = @SendMethodID
  end
end
else
begin
  update CYVORIA_SendMethod set SendMethodName = @SendMethodName, SendMethodMoney = @SendMethodMoney,
    SendMethodArea = @SendMethodArea, SendMethodType = @SendMethodType, IsDefault = @IsDefault,
    IsDisabled = @IsDisabled, Orders = @Orders, ReleaseType = @ReleaseType, MinOrderMoney1 = @MinOrderMoney1,
    ReleaseCharge = @ReleaseCharge, MinOrderMoney2 = @MinOrderMoney2, MaxCharge = @MaxCharge,
    MinOrderMoney3 = @MinOrderMoney3
  where SendMethodID = @SendMethodID
  set nocount on
  delete from CYVORIA_SendMethodCustom where SendMethodID = @SendMethodID
  if @SendMethodType <> 0
    insert into CYVORIA_SendMethodCustom (SendMethodID, SendMethodMoney, SendMethodWeight, SendMethodUnit,
      SendMethodPerUnit, SendMethodMaxMoney)
    values (@SendMethodID, @SendMethodMoneyB, @SendMethodWeight, @SendMethodUnit, @SendMethodPerUnit, @SendMethodMaxMoney)
end
go

if object_id(N'CYVORIA_SendMethod_Delete') is not null drop procedure CYVORIA_SendMethod_Delete
go
create procedure CYVORIA_SendMethod_Delete
  @SendMethodID int
as
delete from CYVORIA_SendMethod where SendMethodID = @SendMethodID
set nocount on
delete from CYVORIA_SendMethodCustom where SendMethodID = @SendMethodID
go

if object_id(N'CYVORIA_PayMent_Select') is not null drop procedure CYVORIA_PayMent_Select
go
create procedure CYVORIA_PayMent_Select
  @Action nvarchar(50) = null,
  @PayMentID int = null
as
set nocount on
if @Action = 'GetAllPayment'
  select * from CYVORIA_Payment order by Orders desc
else if @Action = 'GetShowed'
  -- IsDisabled = 1 means offered at checkout
  select * from CYVORIA_Payment where IsDisabled = 1 order by Orders desc
else
  select * from CYVORIA_Payment where PaymentID = @PayMentID
go

if object_id(N'CYVORIA_PayMent_Insert') is not null drop procedure CYVORIA_PayMent_Insert
go
create procedure CYVORIA_PayMent_Insert
  @PayMentID int = null output,
  @PayMentName nvarchar(100) = null,
  @PayMentDetail ntext = null,
  @IsDefault bit = 0,
  @IsDisabled bit = 0,
  @Orders int = 0
as
insert into CYVORIA_Payment (PayMentName, PayMentDetail, IsDefault, IsDisabled, Orders)
values (@PayMentName, @PayMentDetail, @IsDefault, @IsDisabled, @Orders)
set @PayMentID = scope_identity()
set nocount on
update CYVORIA_Payment set Orders = @PayMentID where PaymentID = @PayMentID
go

-- Switch: @State 'Up' swaps with the nearest larger Orders (the list runs from the largest).
-- Without @Action: a new default takes the mark from the old one.
if object_id(N'CYVORIA_PayMent_Update') is not null drop procedure CYVORIA_PayMent_Update
go
create procedure CYVORIA_PayMent_Update
  @Action nvarchar(50) = null,
  @PayMentID int,
  @PayMentName nvarchar(100) = null,
  @PayMentDetail ntext = null,
  @IsDefault bit = 0,
  @IsDisabled bit = 0,
  @Orders int = 0,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrders int
if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = PaymentID, @OtherOrders = Orders from CYVORIA_Payment where Orders > @Orders order by Orders asc
  else
    select top 1 @OtherID = PaymentID, @OtherOrders = Orders from CYVORIA_Payment where Orders < @Orders order by Orders desc
  if @OtherID is not null
  begin
    update CYVORIA_Payment set Orders = @Orders where PaymentID = @OtherID
    update CYVORIA_Payment set Orders = @OtherOrders where PaymentID = @PayMentID
  end
end
else
begin
  set nocount on
  if @IsDefault = 1
    update CYVORIA_Payment set IsDefault = 0 where IsDefault = 1 and PaymentID <> @PayMentID
  set nocount off
  update CYVORIA_Payment set PayMentName = @PayMentName, PayMentDetail = @PayMentDetail, IsDefault = @IsDefault,
    IsDisabled = @IsDisabled, Orders = @Orders
  where PaymentID = @PayMentID
end
go

if object_id(N'CYVORIA_PayMent_Delete') is not null drop procedure CYVORIA_PayMent_Delete
go
create procedure CYVORIA_PayMent_Delete
  @PayMentID int
as
delete from CYVORIA_Payment where PaymentID = @PayMentID
go

if object_id(N'CYVORIA_OnlinePay_Select') is not null drop procedure CYVORIA_OnlinePay_Select
go
create procedure CYVORIA_OnlinePay_Select
  @Action nvarchar(50) = null,
  @OnlinePayID int = null,
  @OnlineState nvarchar(50) = null
as
set nocount on
if @Action = 'GetAllOnlinePay'
  select * from CYVORIA_OnlinePay
else if @Action = 'ByOnlineState'
  select * from CYVORIA_OnlinePay where OnlineState = @OnlineState
else if @Action = 'GetDefault'
  select * from CYVORIA_OnlinePay where IsDefault = 1
else
  select * from CYVORIA_OnlinePay where OnlinePayID = @OnlinePayID
go

-- The gateway's name and state stay as they are; the owner sets account, key and IsDefault.
if object_id(N'CYVORIA_OnlinePay_Update') is not null drop procedure CYVORIA_OnlinePay_Update
go
create procedure CYVORIA_OnlinePay_Update
  @OnlinePayID int,
  @OnlinePayName nvarchar(100) = null,
  @OnlineIntro ntext = null,
  @OnlineAccount nvarchar(100) = null,
  @Onlinekey nvarchar(255) = null,
  @OnlineState nvarchar(50) = null,
  @IsDefault bit = 0
as
update CYVORIA_OnlinePay set OnlineIntro = @OnlineIntro, OnlineAccount = @OnlineAccount, Onlinekey = @Onlinekey,
  IsDefault = @IsDefault
where OnlinePayID = @OnlinePayID
go

-- GetConsigneeByUserName: by @CName when given, else the newest @TopNumber of user @UserID.
if object_id(N'CYVORIA_Consignee_Select') is not null drop procedure CYVORIA_Consignee_Select
go
create procedure CYVORIA_Consignee_Select
  @Action nvarchar(50) = null,
  @ConsigneeID int = null,
  @UserID int = null,
  @CName nvarchar(50) = null,
  @TopNumber int = null
as
set nocount on
if isnull(@TopNumber, 0) <= 0 set @TopNumber = 2147483647
if @Action = 'GetAllConsignee'
  select * from CYVORIA_Consignee
else if @Action = 'GetConsigneeByUserID'
  select * from CYVORIA_Consignee where UserID = @UserID order by ConsigneeID desc
else if @Action = 'GetConsigneeByUserName' and @CName is not null
  select * from CYVORIA_Consignee where CName = @CName
else if @Action = 'GetConsigneeByUserName'
  select top (@TopNumber) * from CYVORIA_Consignee where UserID = @UserID order by ConsigneeID desc
else
  select * from CYVORIA_Consignee where ConsigneeID = @ConsigneeID
go

if object_id(N'CYVORIA_Consignee_Insert') is not null drop procedure CYVORIA_Consignee_Insert
go
create procedure CYVORIA_Consignee_Insert
  @ConsigneeID int = null output,
  @UserID int = 0,
  @CName nvarchar(50) = null,
  @CAddress nvarchar(255) = null,
  @CEmail nvarchar(100) = null,
  @CZipCode nvarchar(20) = null,
  @CTelephone nvarchar(50) = null,
  @JoinDate datetime = null,
  @PayMentID int = 0,
  @SendMethodID int = 0
as
insert into CYVORIA_Consignee (UserID, CName, CAddress, CEmail, CZipCode, CTelephone, JoinDate, PayMentID, SendMethodID)
values (@UserID, @CName, @CAddress, @CEmail, @CZipCode, @CTelephone, @JoinDate, @PayMentID, @SendMethodID)
set @ConsigneeID = scope_identity()
go

if object_id(N'CYVORIA_Consignee_Update') is not null drop procedure CYVORIA_Consignee_Update
go
create procedure CYVORIA_Consignee_Update
  @ConsigneeID int,
  @UserID int = 0,
  @CName nvarchar(50) = null,
  @CAddress nvarchar(255) = null,
  @CEmail nvarchar(100) = null,
  @CZipCode nvarchar(20) = null,
  @CTelephone nvarchar(50) = null,
  @JoinDate datetime = null,
  @PayMentID int = 0,
  @SendMethodID int = 0
as
update CYVORIA_Consignee set UserID = @UserID, CName = @CName, CAddress = @CAddress, CEmail = @CEmail,
  CZipCode = @CZipCode, CTelephone = @CTelephone, JoinDate = @JoinDate, PayMentID = @PayMentID,
  SendMethodID = @SendMethodID
where ConsigneeID = @ConsigneeID
go

if object_id(N'CYVORIA_Consignee_Delete') is not null drop procedure CYVORIA_Consignee_Delete
go
create procedure CYVORIA_Consignee_Delete
  @ConsigneeID int
as
delete from CYVORIA_Consignee where ConsigneeID = @ConsigneeID
go

-- ByKeyFlag: the provider passes the key flag in @ADID, so @ADID is text here.
if object_id(N'CYVORIA_Advertisement_Select') is not null drop procedure CYVORIA_Advertisement_Select
go
create procedure CYVORIA_Advertisement_Select
  @Action nvarchar(50) = null,
  @ADID nvarchar(50) = null,
  @ShowType bit = 0
as
set nocount on
if @Action = 'GetAllAdvertisementOrShowed' and @ShowType = 1
  select * from CYVORIA_Advertisement where ShowType = 1 and StartTime <= getdate() and EndTime >= getdate()
else if @Action = 'GetAllAdvertisementOrShowed'
  select * from CYVORIA_Advertisement
else if @Action = 'ByKeyFlag'
  select * from CYVORIA_Advertisement where KeyFlag = @ADID
else
  select * from CYVORIA_Advertisement where ADID = @ADID
go

if object_id(N'CYVORIA_Advertisement_Insert') is not null drop procedure CYVORIA_Advertisement_Insert
go
create procedure CYVORIA_Advertisement_Insert
  @ADID int = null output,
  @ADName nvarchar(100) = null,
  @ImgUrl nvarchar(255) = null,
  @LinkUrl nvarchar(255) = null,
  @ADTitle nvarchar(255) = null,
  @ShowType bit = 0,
  @ADType int = 0,
  @ADMode int = 0,
  @ADContent ntext = null,
  @Config ntext = null,
  @StartTime datetime = null,
  @EndTime datetime = null,
  @KeyFlag nvarchar(50) = null
as
insert into CYVORIA_Advertisement (ADName, ImgUrl, LinkUrl, ADTitle, ShowType, ADType, ADMode, aDContent, [Config],
  StartTime, EndTime, KeyFlag)
values (@ADName, @ImgUrl, @LinkUrl, @ADTitle, @ShowType, @ADType, @ADMode, @ADContent, @Config,
  @StartTime, @EndTime, @KeyFlag)
set @ADID = scope_identity()
go

if object_id(N'CYVORIA_Advertisement_Update') is not null drop procedure CYVORIA_Advertisement_Update
go
create procedure CYVORIA_Advertisement_Update
  @Action nvarchar(50) = null,
  @ADID int,
  @ADName nvarchar(100) = null,
  @ImgUrl nvarchar(255) = null,
  @LinkUrl nvarchar(255) = null,
  @ADTitle nvarchar(255) = null,
  @ShowType bit = 0,
  @ADType int = 0,
  @ADMode int = 0,
  @ADContent ntext = null,
  @Config ntext = null,
  @StartTime datetime = null,
  @EndTime datetime = null,
  @KeyFlag nvarchar(50) = null
as
if @Action = 'SwitchIsShow'
  update CYVORIA_Advertisement set ShowType = 1 - ShowType where ADID = @ADID
else
  update CYVORIA_Advertisement set ADName = @ADName, ImgUrl = @ImgUrl, LinkUrl = @LinkUrl, ADTitle = @ADTitle,
    ShowType = @ShowType, ADType = @ADType, ADMode = @ADMode, aDContent = @ADContent, [Config] = @Config,
    StartTime = @StartTime, EndTime = @EndTime, KeyFlag = @KeyFlag
  where ADID = @ADID
go

if object_id(N'CYVORIA_Advertisement_Delete') is not null drop procedure CYVORIA_Advertisement_Delete
go
create procedure CYVORIA_Advertisement_Delete
  @ADID int
as
delete from CYVORIA_Advertisement where ADID = @ADID
go

-- ByAnalysis: orders by year (@Year 0), by month of @Year (@Month 0) or by day of @Month; @State 0
-- counts every state. @StartDate and @EndDate come as text in the web server's culture. Search: a user's orders, by state, number and date range when given.
if object_id(N'Cyvoria_OrderForm_Select') is not null drop procedure Cyvoria_OrderForm_Select
go
create procedure Cyvoria_OrderForm_Select
  @Action nvarchar(50) = null,
  @OrderFormID int = null,
  @OrderFormNum nvarchar(50) = null,
  @OrderNumber nvarchar(50) = null,
  @UserID int = null,
  @State int = 0,
  @Year int = 0,
  @Month int = 0,
  @Day int = 0,
  @TopNumber int = null,
  @StartDate nvarchar(50) = null,
  @EndDate nvarchar(50) = null
as
set nocount on
declare @From datetime, @To datetime
set @State = isnull(@State, 0)
if isnull(@TopNumber, 0) <= 0 set @TopNumber = 2147483647
if isdate(@StartDate) = 1 and isdate(@EndDate) = 1
  select @From = convert(datetime, @StartDate), @To = convert(datetime, @EndDate)
if @Action = 'GetAllOrderForm'
  select * from Cyvoria_OrderForm order by OrderFormID desc
else if @Action = 'GetOrderFormMoney'
  select isnull(sum(GoodsMoney + SendMethodMoney), 0) from Cyvoria_OrderForm
  where (@State = 0 or State = @State) and JoinDate between @From and @To
else if @Action = 'ByAnalysis' and isnull(@Year, 0) = 0
  select year(JoinDate) as [Year], count(*) as [Count], sum(SendMethodMoney) as [SendMethodMoney],
    sum(GoodsMoney) as [GoodsMoney]
  from Cyvoria_OrderForm where @State = 0 or State = @State
  group by year(JoinDate) order by year(JoinDate)
else if @Action = 'ByAnalysis' and isnull(@Month, 0) = 0
  select @Year as [Year], month(JoinDate) as [Month], count(*) as [Count], sum(SendMethodMoney) as [SendMethodMoney],
    sum(GoodsMoney) as [GoodsMoney]
  from Cyvoria_OrderForm where (@State = 0 or State = @State) and year(JoinDate) = @Year
  group by month(JoinDate) order by month(JoinDate)
else if @Action = 'ByAnalysis'
  select @Year as [Year], @Month as [Month], day(JoinDate) as [Day], count(*) as [Count],
    sum(SendMethodMoney) as [SendMethodMoney], sum(GoodsMoney) as [GoodsMoney]
  from Cyvoria_OrderForm where (@State = 0 or State = @State) and year(JoinDate) = @Year and month(JoinDate) = @Month
  group by day(JoinDate) order by day(JoinDate)
else if @Action = 'BySaledAnalysis'
  -- the goods sold most in finished orders (State 3), in all, in @Year, its @Month or that @Day
  select top (@TopNumber) b.GoodsID, b.GoodsName, count(*) as [orderGoodsCount], sum(b.MarketPrice) as [orderGoodsMoney]
  from Cyvoria_OrderForm as a inner join CYVORIA_OrderFormDetail as b on a.OrderFormNum = b.OrderFormNum
  where a.State = 3 and (isnull(@Year, 0) = 0 or year(a.JoinDate) = @Year)
    and (isnull(@Year, 0) = 0 or isnull(@Month, 0) = 0 or month(a.JoinDate) = @Month)
    and (isnull(@Year, 0) = 0 or isnull(@Month, 0) = 0 or isnull(@Day, 0) = 0 or day(a.JoinDate) = @Day)
  group by b.GoodsID, b.GoodsName, b.MarketPrice
  order by count(*) desc
else if @Action = 'BySaledCountAnalysis'
  -- finished orders (State 3), in all, in @Year or in @Month of @Year
  select sum(SendMethodMoney) as [SendMethodMoney], sum(GoodsMoney) as [GoodsMoney] from Cyvoria_OrderForm
  where State = 3 and (isnull(@Year, 0) = 0 or year(JoinDate) = @Year)
    and (isnull(@Year, 0) = 0 or isnull(@Month, 0) = 0 or month(JoinDate) = @Month)
else if @Action = 'ByOrderFormNum'
  select * from Cyvoria_OrderForm where OrderFormNum = @OrderFormNum
else if @Action = 'Search'
  select * from Cyvoria_OrderForm
  where UserID = @UserID and (@State = 0 or State = @State)
    and (isnull(@OrderNumber, N'') = N'' or OrderFormNum = @OrderNumber)
    and (@From is null or JoinDate between @From and @To)
else if @Action = 'GetOrderCount'
  select count(*) as CountSucc, sum(GoodsCount) as CountGoods, sum(GoodsMoney) as CountPrice
  from Cyvoria_OrderForm where State = 3
else
  select * from Cyvoria_OrderForm where OrderFormID = @OrderFormID
go

if object_id(N'Cyvoria_OrderForm_Insert') is not null drop procedure Cyvoria_OrderForm_Insert
go
create procedure Cyvoria_OrderForm_Insert
  @OrderFormID int = null output,
  @OrderFormNum nvarchar(50) = null,
  @UserID int = 0,
  @UserName nvarchar(100) = null,
  @GoodsMoney money = 0,
  @SendMethodMoney money = 0,
  @GoodsCount int = 0,
  @State int = 0,
  @SendMethodName nvarchar(100) = null,
  @PayMentName nvarchar(100) = null,
  @NeedInvoice bit = 0,
  @InvoiceTitle nvarchar(255) = null,
  @Remark ntext = null,
  @CName nvarchar(50) = null,
  @CAddress nvarchar(255) = null,
  @CEmail nvarchar(100) = null,
  @CZipCode nvarchar(20) = null,
  @CTelephone nvarchar(50) = null,
  @IsSuccess int = 0,
  @JoinDate datetime = null,
  @PayMentType nvarchar(50) = null,
  @GCID int = 0,
  @UsedGCMoney money = 0,
  @OrderKey nvarchar(50) = null
as
insert into Cyvoria_OrderForm (OrderFormNum, UserID, UserName, GoodsMoney, SendMethodMoney, GoodsCount, State,
  SendMethodName, PayMentName, NeedInvoice, InvoiceTitle, Remark, CName, CAddress, CEmail, CZipCode, CTelephone,
  IsSuccess, JoinDate, PayMentType, GCID, UsedGCMoney, OrderKey)
values (@OrderFormNum, @UserID, @UserName, @GoodsMoney, @SendMethodMoney, @GoodsCount, @State,
  @SendMethodName, @PayMentName, @NeedInvoice, @InvoiceTitle, @Remark, @CName, @CAddress, @CEmail, @CZipCode, @CTelephone,
  @IsSuccess, @JoinDate, @PayMentType, @GCID, @UsedGCMoney, @OrderKey)
set @OrderFormID = scope_identity()
go

if object_id(N'Cyvoria_OrderForm_Update') is not null drop procedure Cyvoria_OrderForm_Update
go
create procedure Cyvoria_OrderForm_Update
  @Action nvarchar(50) = null,
  @OrderFormID int,
  @State int = 0,
  @IsSuccess int = 0,
  @OrderKey nvarchar(50) = null
as
if @Action = 'UpdateState'
  update Cyvoria_OrderForm set State = @State, IsSuccess = @IsSuccess, OrderKey = @OrderKey where OrderFormID = @OrderFormID
go

if object_id(N'Cyvoria_OrderForm_Delete') is not null drop procedure Cyvoria_OrderForm_Delete
go
create procedure Cyvoria_OrderForm_Delete
  @OrderFormID int,
  @OrderFormNum nvarchar(50) = null
as
delete from Cyvoria_OrderForm where OrderFormID = @OrderFormID
set nocount on
delete from CYVORIA_OrderFormDetail where OrderFormNum = @OrderFormNum
go

if object_id(N'Cyvoria_OrderFormDetail_Select') is not null drop procedure Cyvoria_OrderFormDetail_Select
go
create procedure Cyvoria_OrderFormDetail_Select
  @Action nvarchar(50) = null,
  @OrderFormNum nvarchar(50) = null
as
set nocount on
if @Action = 'GetOrderFormDetailAndGoodsProvider'
  select * from Cyvoria_OrderFormDetail as OD left join CYVORIA_GoodsProvider as GP on GP.ID = OD.FeederID
  where OrderFormNum = @OrderFormNum
else if @Action = 'ByOrderFormNum'
  select * from Cyvoria_OrderFormDetail where OrderFormNum = @OrderFormNum
go

if object_id(N'Cyvoria_Admin_Select') is not null drop procedure Cyvoria_Admin_Select
go
create procedure Cyvoria_Admin_Select
  @Action nvarchar(50) = null,
  @ID int = null,
  @UserName nvarchar(50) = null
as
set nocount on
if @Action = 'GetAllAdmin'
  select * from CYVORIA_Admin
else if @Action = 'ByAdminName'
  select * from CYVORIA_Admin where UserName = @UserName
else if @Action = 'CheckHaveUserName'
  select count(*) from CYVORIA_Admin where UserName = @UserName
else
  select * from CYVORIA_Admin where ID = @ID
go

if object_id(N'Cyvoria_Admin_Insert') is not null drop procedure Cyvoria_Admin_Insert
go
create procedure Cyvoria_Admin_Insert
  @ID int = null output,
  @UserName nvarchar(50) = null,
  @UserPassword nvarchar(50) = null,
  @LastLoginIP nvarchar(50) = null,
  @LastLoginTime datetime = null,
  @LastLogoutTime datetime = null,
  @LoginTimes int = 0,
  @Authority ntext = null,
  @State bit = 0,
  @IsSystemAdmin bit = 0
as
insert into CYVORIA_Admin (UserName, UserPassword, LastLoginIP, LastLoginTime, LastLogoutTime, LoginTimes, Authority,
  State, IsSystemAdmin)
values (@UserName, @UserPassword, @LastLoginIP, @LastLoginTime, @LastLogoutTime, @LoginTimes, @Authority,
  @State, @IsSystemAdmin)
set @ID = scope_identity()
go

if object_id(N'Cyvoria_Admin_Update') is not null drop procedure Cyvoria_Admin_Update
go
create procedure Cyvoria_Admin_Update
  @ID int,
  @UserName nvarchar(50) = null,
  @UserPassword nvarchar(50) = null,
  @LastLoginIP nvarchar(50) = null,
  @LastLoginTime datetime = null,
  @LastLogoutTime datetime = null,
  @LoginTimes int = 0,
  @Authority ntext = null,
  @State bit = 0,
  @IsSystemAdmin bit = 0
as
update CYVORIA_Admin set UserName = @UserName, UserPassword = @UserPassword, LastLoginIP = @LastLoginIP,
  LastLoginTime = @LastLoginTime, LastLogoutTime = @LastLogoutTime, LoginTimes = @LoginTimes,
  Authority = @Authority, State = @State, IsSystemAdmin = @IsSystemAdmin
where ID = @ID
go

if object_id(N'Cyvoria_Admin_Delete') is not null drop procedure Cyvoria_Admin_Delete
go
create procedure Cyvoria_Admin_Delete
  @ID int
as
delete from CYVORIA_Admin where ID = @ID
go

-- Search: one page of the files in @folder ('|': every folder), without the empty names when
-- @isSplitNull, in the order @OrderBy that the provider writes (Business/SFile.cs).
if object_id(N'CYVORIA_Files_Select') is not null drop procedure CYVORIA_Files_Select
go
create procedure CYVORIA_Files_Select
  @Action nvarchar(50) = null,
  @FID int = null,
  @filePath nvarchar(255) = null,
  @fileName nvarchar(255) = null,
  @folder nvarchar(255) = null,
  @isSplitNull bit = 0,
  @OrderBy nvarchar(200) = null,
  @pageSize int = null,
  @currentPage int = null
as
set nocount on
declare @Sql nvarchar(4000)
if @Action = 'ByPathAndName'
  select * from CYVORIA_Files where FPath = @filePath and FName = @fileName
else if @Action = 'ExistFile'
  select count(*) from CYVORIA_Files where FPath = @filePath and (FName = @fileName or BaseFileName = @fileName)
else if @Action = 'Search'
begin
  set @Sql = N'select * from CYVORIA_Files where 1 = 1'
  if @folder is not null and @folder <> N'|'
    set @Sql = @Sql + N' and FPath = N''' + replace(@folder, N'''', N'''''') + N''''
  if @isSplitNull = 1
    set @Sql = @Sql + N' and FName <> N'''''
  if isnull(@OrderBy, N'') <> N''
    set @Sql = @Sql + N' order by ' + @OrderBy
  exec Cyvoria_Page @Sql, @pageSize, @currentPage
end
else if @Action = 'GetFilesSize'
  select sum(SMSize + FSize) from CYVORIA_Files
else if @Action = 'GetImgDirectorys'
  select FPath from CYVORIA_Files group by FPath order by FPath
else
  select * from CYVORIA_Files where FID = @FID
go

if object_id(N'CYVORIA_Files_Insert') is not null drop procedure CYVORIA_Files_Insert
go
create procedure CYVORIA_Files_Insert
  @FID int = null output,
  @FSize int = 0,
  @FPath nvarchar(255) = null,
  @FName nvarchar(255) = null,
  @SMName nvarchar(255) = null,
  @SMSize int = 0,
  @FType nvarchar(50) = null,
  @FJoinDate datetime = null,
  @BaseFileName nvarchar(255) = null,
  @Backup nvarchar(255) = null,
  @Width int = 0,
  @Height int = 0
as
insert into CYVORIA_Files (FSize, FPath, FName, SMName, SMSize, FType, FJoinDate, BaseFileName, [Backup], Width, Height)
values (@FSize, @FPath, @FName, @SMName, @SMSize, @FType, @FJoinDate, @BaseFileName, @Backup, @Width, @Height)
set @FID = scope_identity()
go

if object_id(N'CYVORIA_Files_Update') is not null drop procedure CYVORIA_Files_Update
go
create procedure CYVORIA_Files_Update
  @FID int,
  @FSize int = 0,
  @FPath nvarchar(255) = null,
  @FName nvarchar(255) = null,
  @SMName nvarchar(255) = null,
  @SMSize int = 0,
  @FType nvarchar(50) = null,
  @FJoinDate datetime = null,
  @BaseFileName nvarchar(255) = null,
  @Backup nvarchar(255) = null,
  @Width int = 0,
  @Height int = 0
as
update CYVORIA_Files set FSize = @FSize, FPath = @FPath, FName = @FName, SMName = @SMName, SMSize = @SMSize,
  FType = @FType, FJoinDate = @FJoinDate, BaseFileName = @BaseFileName, [Backup] = @Backup, Width = @Width,
  Height = @Height
where FID = @FID
go

if object_id(N'CYVORIA_Files_Delete') is not null drop procedure CYVORIA_Files_Delete
go
create procedure CYVORIA_Files_Delete
  @FID int
as
delete from CYVORIA_Files where FID = @FID
go

if object_id(N'CYVORIA_ArticleClass_Select') is not null drop procedure CYVORIA_ArticleClass_Select
go
create procedure CYVORIA_ArticleClass_Select
  @Action nvarchar(50) = null,
  @ClassID int = null
as
set nocount on
if @Action = 'GetAllArticleClass'
  select * from CYVORIA_ArticleClass order by Orders desc
else if @Action = 'GetChildClass'
  select * from CYVORIA_ArticleClass where ParentID = @ClassID order by Orders desc
else if @Action = 'GetChildClassAndCurrentLayer'
  select * from CYVORIA_ArticleClass where ParentID = @ClassID or ClassID = @ClassID order by Orders desc
else
  select * from CYVORIA_ArticleClass where ClassID = @ClassID
go

if object_id(N'CYVORIA_ArticleClass_Insert') is not null drop procedure CYVORIA_ArticleClass_Insert
go
create procedure CYVORIA_ArticleClass_Insert
  @ClassID int = null output,
  @ClassName nvarchar(100) = null,
  @ParentID int = 0,
  @Amount int = 0,
  @Orders int = 0,
  @IsShow bit = 0,
  @Child int = 0
as
insert into CYVORIA_ArticleClass (ClassName, ParentID, Amount, Orders, IsShow, Child)
values (@ClassName, @ParentID, @Amount, @Orders, @IsShow, @Child)
set @ClassID = scope_identity()
set nocount on
update CYVORIA_ArticleClass set Orders = @ClassID where ClassID = @ClassID
update CYVORIA_ArticleClass set Child = Child + 1 where ClassID = @ParentID
go

-- Switch: @State 'Up' swaps with the nearest larger Orders among the class's siblings, any other
-- value with the nearest smaller. Without @Action: a class moved to another parent is counted
-- there.
if object_id(N'CYVORIA_ArticleClass_Update') is not null drop procedure CYVORIA_ArticleClass_Update
go
create procedure CYVORIA_ArticleClass_Update
  @Action nvarchar(50) = null,
  @ClassID int,
  @ClassName nvarchar(100) = null,
  @ParentID int = 0,
  @Amount int = 0,
  @Orders int = 0,
  @IsShow bit = 0,
  @Child int = 0,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrders int, @OldParentID int
select @OldParentID = ParentID from CYVORIA_ArticleClass where ClassID = @ClassID
if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = ClassID, @OtherOrders = Orders from CYVORIA_ArticleClass
    where Orders > @Orders and ParentID = @OldParentID order by Orders asc
  else
    select top 1 @OtherID = ClassID, @OtherOrders = Orders from CYVORIA_ArticleClass
    where Orders < @Orders and ParentID = @OldParentID order by Orders desc
  if @OtherID is not null
  begin
    update CYVORIA_ArticleClass set Orders = @OtherOrders where ClassID = @ClassID
    update CYVORIA_ArticleClass set Orders = @Orders where ClassID = @OtherID
  end
end
else
begin
  set nocount on
  if @OldParentID <> @ParentID
  begin
    update CYVORIA_ArticleClass set Child = Child - 1 where ClassID = @OldParentID
    update CYVORIA_ArticleClass set Child = Child + 1 where ClassID = @ParentID
  end
  set nocount off
  update CYVORIA_ArticleClass set ClassName = @ClassName, ParentID = @ParentID, Amount = @Amount, Orders = @Orders,
    IsShow = @IsShow, Child = @Child
  where ClassID = @ClassID
end
go

if object_id(N'CYVORIA_ArticleClass_Delete') is not null drop procedure CYVORIA_ArticleClass_Delete
go
create procedure CYVORIA_ArticleClass_Delete
  @ClassID int
as
declare @ParentID int
select @ParentID = ParentID from CYVORIA_ArticleClass where ClassID = @ClassID
delete from CYVORIA_ArticleClass where ClassID = @ClassID
set nocount on
update CYVORIA_ArticleClass set Child = Child - 1 where ClassID = @ParentID
go

-- Search: one page of the articles whose title holds @Title and whose class is in @classIDStr
-- (either may be empty), the ones on top first; @TopNumber is the page size (0: all on one page).
if object_id(N'CYVORIA_Article_Select') is not null drop procedure CYVORIA_Article_Select
go
create procedure CYVORIA_Article_Select
  @Action nvarchar(50) = null,
  @ArticleID int = null,
  @Title nvarchar(255) = null,
  @classIDStr nvarchar(1000) = null,
  @TopNumber int = 0,
  @CurrentPage int = 1
as
set nocount on
declare @Sql nvarchar(4000)
if @Action = 'Search'
begin
  set @Sql = N'select * from CYVORIA_Article where 1 = 1'
  if isnull(@Title, N'') <> N''
    set @Sql = @Sql + N' and Title like N''%' + replace(@Title, N'''', N'''''') + N'%'''
  if isnull(@classIDStr, N'') <> N''
    set @Sql = @Sql + N' and charindex('','' + cast(ParentID as varchar(12)) + '','', N'','
      + replace(@classIDStr, N'''', N'''''') + N','') > 0'
  set @Sql = @Sql + N' order by IsTop desc, Orders desc'
  exec Cyvoria_Page @Sql, @TopNumber, @CurrentPage
end
else
  select * from CYVORIA_Article where ArticleID = @ArticleID
go

if object_id(N'CYVORIA_Article_Insert') is not null drop procedure CYVORIA_Article_Insert
go
create procedure CYVORIA_Article_Insert
  @ArticleID int = null output,
  @ParentID int = 0,
  @Title nvarchar(255) = null,
  @KeyWord nvarchar(255) = null,
  @Description ntext = null,
  @Content ntext = null,
  @Orders int = 0,
  @IsTop bit = 0,
  @JoinDate datetime = null,
  @BrowseTime int = 0
as
insert into CYVORIA_Article (ParentID, Title, KeyWord, Description, Content, IsTop, JoinDate, BrowseTime, Orders)
values (@ParentID, @Title, @KeyWord, @Description, @Content, @IsTop, @JoinDate, @BrowseTime, @Orders)
set @ArticleID = scope_identity()
set nocount on
update CYVORIA_Article set Orders = @ArticleID where ArticleID = @ArticleID
go

-- Switch: @State 'Up' swaps with the nearest larger Orders, any other value with the nearest
-- smaller.
if object_id(N'CYVORIA_Article_Update') is not null drop procedure CYVORIA_Article_Update
go
create procedure CYVORIA_Article_Update
  @Action nvarchar(50) = null,
  @ArticleID int,
  @ParentID int = 0,
  @Title nvarchar(255) = null,
  @KeyWord nvarchar(255) = null,
  @Description ntext = null,
  @Content ntext = null,
  @Orders int = 0,
  @IsTop bit = 0,
  @JoinDate datetime = null,
  @BrowseTime int = 0,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrders int
if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = ArticleID, @OtherOrders = Orders from CYVORIA_Article where Orders > @Orders order by Orders asc
  else
    select top 1 @OtherID = ArticleID, @OtherOrders = Orders from CYVORIA_Article where Orders < @Orders order by Orders desc
  if @OtherID is not null
  begin
    update CYVORIA_Article set Orders = @OtherOrders where ArticleID = @ArticleID
    update CYVORIA_Article set Orders = @Orders where ArticleID = @OtherID
  end
end
else
  update CYVORIA_Article set ParentID = @ParentID, Title = @Title, KeyWord = @KeyWord, Description = @Description,
    Content = @Content, IsTop = @IsTop, JoinDate = @JoinDate, BrowseTime = @BrowseTime
  where ArticleID = @ArticleID
go

if object_id(N'CYVORIA_Article_Delete') is not null drop procedure CYVORIA_Article_Delete
go
create procedure CYVORIA_Article_Delete
  @ArticleID int
as
delete from CYVORIA_Article where ArticleID = @ArticleID
go

if object_id(N'CYVORIA_GoodsExtendExplan_Select') is not null drop procedure CYVORIA_GoodsExtendExplan_Select
go
create procedure CYVORIA_GoodsExtendExplan_Select
  @Action nvarchar(50) = null,
  @EID int = null,
  @Name nvarchar(100) = null
as
set nocount on
if @Action = 'ByName'
  select * from CYVORIA_GoodsExtendExplan where [Name] = @Name
else if @Action = 'GetAllExplan'
  select * from CYVORIA_GoodsExtendExplan order by Orders
else if @Action = 'GetSearchEnabledExtend'
  select * from CYVORIA_GoodsExtendExplan where searchEnabled = 1 order by Orders
else
  select * from CYVORIA_GoodsExtendExplan where EID = @EID
go

if object_id(N'CYVORIA_GoodsExtendExplan_Insert') is not null drop procedure CYVORIA_GoodsExtendExplan_Insert
go
create procedure CYVORIA_GoodsExtendExplan_Insert
  @EID int = null output,
  @FieldName nvarchar(50) = null,
  @Name nvarchar(100) = null,
  @Backup nvarchar(255) = null,
  @ValueMode int = 0,
  @Values ntext = null,
  @ValueType int = 0,
  @DefaultValue nvarchar(255) = null,
  @searchEnabled bit = 0,
  @textBoxLine int = 0,
  @Orders int = 0,
  @GoodsClassIDs nvarchar(255) = null,
  @IsUserOperate bit = 0
as
insert into CYVORIA_GoodsExtendExplan (FieldName, [Name], [Backup], ValueMode, [Values], ValueType, DefaultValue,
  searchEnabled, textBoxLine, Orders, GoodsClassIDs, IsUserOperate)
values (@FieldName, @Name, @Backup, @ValueMode, @Values, @ValueType, @DefaultValue,
  @searchEnabled, @textBoxLine, @Orders, @GoodsClassIDs, @IsUserOperate)
set @EID = scope_identity()
go

-- Switch: @State 'up' swaps with the nearest smaller Orders, any other value with the nearest
-- larger.
if object_id(N'CYVORIA_GoodsExtendExplan_Update') is not null drop procedure CYVORIA_GoodsExtendExplan_Update
go
create procedure CYVORIA_GoodsExtendExplan_Update
  @Action nvarchar(50) = null,
  @EID int,
  @FieldName nvarchar(50) = null,
  @Name nvarchar(100) = null,
  @Backup nvarchar(255) = null,
  @ValueMode int = 0,
  @Values ntext = null,
  @ValueType int = 0,
  @DefaultValue nvarchar(255) = null,
  @searchEnabled bit = 0,
  @textBoxLine int = 0,
  @Orders int = 0,
  @GoodsClassIDs nvarchar(255) = null,
  @IsUserOperate bit = 0,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrders int
if @Action = 'Switch'
begin
  if @State = 'up'
    select top 1 @OtherID = EID, @OtherOrders = Orders from CYVORIA_GoodsExtendExplan where Orders < @Orders order by Orders desc
  else
    select top 1 @OtherID = EID, @OtherOrders = Orders from CYVORIA_GoodsExtendExplan where Orders > @Orders order by Orders asc
  if @OtherID is not null
  begin
    update CYVORIA_GoodsExtendExplan set Orders = @Orders where EID = @OtherID
    update CYVORIA_GoodsExtendExplan set Orders = @OtherOrders where EID = @EID
  end
end
else
  update CYVORIA_GoodsExtendExplan set FieldName = @FieldName, [Name] = @Name, [Backup] = @Backup,
    ValueMode = @ValueMode, [Values] = @Values, ValueType = @ValueType, DefaultValue = @DefaultValue,
    searchEnabled = @searchEnabled, textBoxLine = @textBoxLine, Orders = @Orders,
    GoodsClassIDs = @GoodsClassIDs, IsUserOperate = @IsUserOperate
  where EID = @EID
go

if object_id(N'CYVORIA_GoodsExtendExplan_Delete') is not null drop procedure CYVORIA_GoodsExtendExplan_Delete
go
create procedure CYVORIA_GoodsExtendExplan_Delete
  @EID int
as
delete from CYVORIA_GoodsExtendExplan where EID = @EID
go

-- Goods to order from the providers (finished orders, State 3). @FeederID -1: every provider,
-- 0: goods with no provider, else that provider.
-- GetCarrierTotal: without @StartTime the goods not yet requested; with @StartTime the goods of
-- the request made at that time. GetCarrierHistory: the requests, between @StartTime and
-- @EndTime when both are given.
if object_id(N'CYVORIA_GoodsProvider_Select') is not null drop procedure CYVORIA_GoodsProvider_Select
go
create procedure CYVORIA_GoodsProvider_Select
  @Action nvarchar(50) = null,
  @ID int = null,
  @FeederID int = -1,
  @StartTime nvarchar(50) = null,
  @EndTime nvarchar(50) = null
as
set nocount on
declare @From datetime, @To datetime
set @FeederID = isnull(@FeederID, -1)
if isdate(@StartTime) = 1 set @From = convert(datetime, @StartTime)
if isdate(@EndTime) = 1 set @To = convert(datetime, @EndTime)
if @Action = 'GetCarrierTotal' and @From is null
  select t.FeederID,
    case when t.FeederID = 0 then N'无供货商' else (select RealName from CYVORIA_GoodsProvider e where e.ID = t.FeederID) end as FeederName,
    t.GoodsID, t.GoodsName, t.GoodsCount, t.BasePrice, t.MemberPrice
  from (select a.FeederID, a.GoodsID, a.GoodsName, sum(a.GoodsCount) as GoodsCount, a.BasePrice, a.MemberPrice
    from CYVORIA_OrderFormDetail a inner join CYVORIA_OrderForm c on a.OrderFormNum = c.OrderFormNum
    where c.State = 3 and a.IsRequest = 0 and (@FeederID < 0 or a.FeederID = @FeederID)
    group by a.FeederID, a.GoodsID, a.GoodsName, a.BasePrice, a.MemberPrice) t
  order by t.FeederID, t.GoodsID
else if @Action = 'GetCarrierTotal'
  select t.RequestTime, t.FeederID,
    case when t.FeederID = 0 then N'无供货商' else (select RealName from CYVORIA_GoodsProvider e where e.ID = t.FeederID) end as FeederName,
    t.GoodsID, t.GoodsName, t.GoodsCount, t.BasePrice, t.MemberPrice
  from (select a.RequestTime, a.FeederID, a.GoodsID, a.GoodsName, sum(a.GoodsCount) as GoodsCount, a.BasePrice, a.MemberPrice
    from CYVORIA_OrderFormDetail a inner join CYVORIA_OrderForm c on a.OrderFormNum = c.OrderFormNum
    where a.IsRequest = 1 and a.RequestTime = @From and (@FeederID < 0 or a.FeederID = @FeederID)
    group by a.RequestTime, a.FeederID, a.GoodsID, a.GoodsName, a.BasePrice, a.MemberPrice) t
  order by t.FeederID, t.GoodsID
else if @Action = 'GetCarrierHistory'
  select t.RequestTime, t.FeederID,
    case when t.FeederID = 0 then N'无供货商' else (select RealName from CYVORIA_GoodsProvider e where e.ID = t.FeederID) end as FeederName,
    t.GoodsCount
  from (select a.RequestTime, a.FeederID, sum(a.GoodsCount) as GoodsCount
    from CYVORIA_OrderFormDetail a inner join CYVORIA_OrderForm c on a.OrderFormNum = c.OrderFormNum
    where a.IsRequest = 1 and (@FeederID < 0 or a.FeederID = @FeederID)
      and (@From is null or @To is null or a.RequestTime between @From and @To)
    group by a.FeederID, a.RequestTime) t
  order by t.FeederID, t.RequestTime
else if @Action = 'GetAllProvider'
  select * from CYVORIA_GoodsProvider order by ID desc
else if @Action = 'GetEncryptCount'
  select count(*) from CYVORIA_GoodsProvider where IsEncrypt <> 0
else if @Action = 'GetEncryptedProvider'
  select * from CYVORIA_GoodsProvider where IsEncrypt <> 0
else
  select * from CYVORIA_GoodsProvider where ID = @ID
go

if object_id(N'CYVORIA_GoodsProvider_Insert') is not null drop procedure CYVORIA_GoodsProvider_Insert
go
create procedure CYVORIA_GoodsProvider_Insert
  @ID int = null output,
  @RealName nvarchar(255) = null,
  @Tel nvarchar(255) = null,
  @Address nvarchar(255) = null,
  @QQ nvarchar(255) = null,
  @MSN nvarchar(255) = null,
  @EMail nvarchar(255) = null,
  @HomePage nvarchar(255) = null,
  @Backup ntext = null,
  @IsEncrypt int = 0
as
insert into CYVORIA_GoodsProvider (RealName, Tel, Address, QQ, MSN, EMail, HomePage, [Backup], IsEncrypt)
values (@RealName, @Tel, @Address, @QQ, @MSN, @EMail, @HomePage, @Backup, @IsEncrypt)
set @ID = scope_identity()
go

-- UpdateOrderFormDetail: marks the goods of finished orders as requested from provider @ID (-1:
-- all, 0: none) at @RequestTime.
if object_id(N'CYVORIA_GoodsProvider_Update') is not null drop procedure CYVORIA_GoodsProvider_Update
go
create procedure CYVORIA_GoodsProvider_Update
  @Action nvarchar(50) = null,
  @ID int,
  @RequestTime datetime = null,
  @RealName nvarchar(255) = null,
  @Tel nvarchar(255) = null,
  @Address nvarchar(255) = null,
  @QQ nvarchar(255) = null,
  @MSN nvarchar(255) = null,
  @EMail nvarchar(255) = null,
  @HomePage nvarchar(255) = null,
  @Backup ntext = null,
  @IsEncrypt int = 0
as
if @Action = 'UpdateOrderFormDetail'
  update CYVORIA_OrderFormDetail set IsRequest = 1, RequestTime = @RequestTime
  where IsRequest = 0 and (@ID = -1 or FeederID = @ID)
    and OrderFormNum in (select OrderFormNum from CYVORIA_OrderForm where State = 3)
else
  update CYVORIA_GoodsProvider set RealName = @RealName, Tel = @Tel, Address = @Address, QQ = @QQ, MSN = @MSN,
    EMail = @EMail, HomePage = @HomePage, [Backup] = @Backup, IsEncrypt = @IsEncrypt
  where ID = @ID
go

-- The provider's TemplateClassDelete calls this procedure with @TemplateID: then the template
-- class goes.
if object_id(N'CYVORIA_GoodsProvider_Delete') is not null drop procedure CYVORIA_GoodsProvider_Delete
go
create procedure CYVORIA_GoodsProvider_Delete
  @ID int = null,
  @TemplateID int = null
as
if @TemplateID is not null
  delete from CYVORIA_TemplateClass where TemplateID = @TemplateID
else
  delete from CYVORIA_GoodsProvider where ID = @ID
go

if object_id(N'CYVORIA_UserHabit_Select') is not null drop procedure CYVORIA_UserHabit_Select
go
create procedure CYVORIA_UserHabit_Select
  @ID int
as
set nocount on
select * from CYVORIA_UserHabit where ID = @ID
go

if object_id(N'CYVORIA_UserHabit_Insert') is not null drop procedure CYVORIA_UserHabit_Insert
go
create procedure CYVORIA_UserHabit_Insert
  @ID int = null output,
  @LastCommData ntext = null
as
insert into CYVORIA_UserHabit (LastCommData) values (@LastCommData)
set @ID = scope_identity()
go

-- Called with @ID alone (the provider's UserHabitDelete), the row goes.
if object_id(N'CYVORIA_UserHabit_Update') is not null drop procedure CYVORIA_UserHabit_Update
go
create procedure CYVORIA_UserHabit_Update
  @ID int,
  @LastCommData ntext = null
as
if @LastCommData is null
  delete from CYVORIA_UserHabit where ID = @ID
else
  update CYVORIA_UserHabit set LastCommData = @LastCommData where ID = @ID
go

-- GetUserCountForGroup: the provider passes the group's ID in @GroupName.
if object_id(N'CYVORIA_UserGroup_Select') is not null drop procedure CYVORIA_UserGroup_Select
go
create procedure CYVORIA_UserGroup_Select
  @Action nvarchar(50) = null,
  @GroupID int = null,
  @GroupName nvarchar(50) = null
as
set nocount on
if @Action = 'ByGroupName'
  select * from CYVORIA_UserGroup where GroupName = @GroupName
else if @Action = 'GetUserCountForGroup'
  select count(*) from CYVORIA_User where GroupID = isnull(@GroupID, convert(int, @GroupName))
else if @Action = 'GetAllUserGroup'
  select * from CYVORIA_UserGroup
else if @Action = 'GetUserForStatistics'
  select u.UserID, u.UserName, u.Email, u.JoinDate, u.LoginCount, u.Jifen, g.GroupName
  from CYVORIA_User u inner join CYVORIA_UserGroup g on u.GroupID = g.GroupID
  where u.GroupID = @GroupID
else
  select * from CYVORIA_UserGroup where GroupID = @GroupID
go

if object_id(N'CYVORIA_UserGroup_Insert') is not null drop procedure CYVORIA_UserGroup_Insert
go
create procedure CYVORIA_UserGroup_Insert
  @GroupID int = null output,
  @GroupName nvarchar(50) = null,
  @GroupInfo nvarchar(255) = null,
  @GroupAuthor nvarchar(255) = null,
  @GroupSetting ntext = null,
  @GroupJifenLimit int = 0,
  @ShoppingMoney int = 0
as
insert into CYVORIA_UserGroup (GroupName, GroupInfo, GroupAuthor, GroupSetting, GroupJifenLimit, ShoppingMoney)
values (@GroupName, @GroupInfo, @GroupAuthor, @GroupSetting, @GroupJifenLimit, @ShoppingMoney)
set @GroupID = scope_identity()
go

if object_id(N'CYVORIA_UserGroup_Update') is not null drop procedure CYVORIA_UserGroup_Update
go
create procedure CYVORIA_UserGroup_Update
  @GroupID int,
  @GroupName nvarchar(50) = null,
  @GroupInfo nvarchar(255) = null,
  @GroupAuthor nvarchar(255) = null,
  @GroupSetting ntext = null,
  @GroupJifenLimit int = 0,
  @ShoppingMoney int = 0
as
update CYVORIA_UserGroup set GroupName = @GroupName, GroupInfo = @GroupInfo, GroupAuthor = @GroupAuthor,
  GroupSetting = @GroupSetting, GroupJifenLimit = @GroupJifenLimit, ShoppingMoney = @ShoppingMoney
where GroupID = @GroupID
go

-- The members of a deleted group move to group 1, the default one.
if object_id(N'CYVORIA_UserGroup_Delete') is not null drop procedure CYVORIA_UserGroup_Delete
go
create procedure CYVORIA_UserGroup_Delete
  @GroupID int
as
delete from CYVORIA_UserGroup where GroupID = @GroupID
set nocount on
update CYVORIA_User set GroupID = 1 where GroupID = @GroupID
go

if object_id(N'CYVORIA_UserDetail_Select') is not null drop procedure CYVORIA_UserDetail_Select
go
create procedure CYVORIA_UserDetail_Select
  @Action nvarchar(50) = null,
  @UserID int = null,
  @Email nvarchar(100) = null
as
set nocount on
if @Action = 'ByEmail'
  select * from CYVORIA_UserDetail where Email = @Email
else if @Action = 'ByUserID'
  select * from CYVORIA_UserDetail where UserID = @UserID
go

if object_id(N'CYVORIA_UserDetail_Insert') is not null drop procedure CYVORIA_UserDetail_Insert
go
create procedure CYVORIA_UserDetail_Insert
  @ID int = null output,
  @UserID int = 0,
  @Email nvarchar(100) = null,
  @UserName nvarchar(100) = null,
  @Sex nvarchar(10) = null,
  @Birthday nvarchar(50) = null,
  @IdentityCard nvarchar(50) = null,
  @Country nvarchar(50) = null,
  @State nvarchar(50) = null,
  @City nvarchar(50) = null,
  @Address nvarchar(255) = null,
  @ZipCode nvarchar(20) = null,
  @HomeTelphone nvarchar(50) = null,
  @Mobile nvarchar(50) = null,
  @PayMentID int = 0,
  @SendMethodID int = 0
as
insert into CYVORIA_UserDetail (UserID, Email, UserName, Sex, Birthday, IdentityCard, Country, State, City, Address,
  ZipCode, HomeTelphone, Mobile, PayMentID, SendMethodID)
values (@UserID, @Email, @UserName, @Sex, @Birthday, @IdentityCard, @Country, @State, @City, @Address,
  @ZipCode, @HomeTelphone, @Mobile, @PayMentID, @SendMethodID)
set @ID = scope_identity()
go

if object_id(N'CYVORIA_UserDetail_Update') is not null drop procedure CYVORIA_UserDetail_Update
go
create procedure CYVORIA_UserDetail_Update
  @ID int,
  @UserID int = 0,
  @Email nvarchar(100) = null,
  @UserName nvarchar(100) = null,
  @Sex nvarchar(10) = null,
  @Birthday nvarchar(50) = null,
  @IdentityCard nvarchar(50) = null,
  @Country nvarchar(50) = null,
  @State nvarchar(50) = null,
  @City nvarchar(50) = null,
  @Address nvarchar(255) = null,
  @ZipCode nvarchar(20) = null,
  @HomeTelphone nvarchar(50) = null,
  @Mobile nvarchar(50) = null,
  @PayMentID int = 0,
  @SendMethodID int = 0
as
update CYVORIA_UserDetail set UserID = @UserID, Email = @Email, UserName = @UserName, Sex = @Sex,
  Birthday = @Birthday, IdentityCard = @IdentityCard, Country = @Country, State = @State, City = @City,
  Address = @Address, ZipCode = @ZipCode, HomeTelphone = @HomeTelphone, Mobile = @Mobile,
  PayMentID = @PayMentID, SendMethodID = @SendMethodID
where ID = @ID
go

if object_id(N'CYVORIA_MailQueue_Select') is not null drop procedure CYVORIA_MailQueue_Select
go
create procedure CYVORIA_MailQueue_Select
  @MailID int
as
set nocount on
select * from CYVORIA_MailQueue where MailID = @MailID
go

if object_id(N'CYVORIA_MailQueue_Insert') is not null drop procedure CYVORIA_MailQueue_Insert
go
create procedure CYVORIA_MailQueue_Insert
  @MailID int = null output,
  @Body ntext = null,
  @FromAddress nvarchar(255) = null,
  @FromName nvarchar(255) = null,
  @ToAddress nvarchar(255) = null,
  @ToName nvarchar(255) = null,
  @Subject nvarchar(255) = null,
  @BodyFormat nvarchar(20) = null,
  @JoinTime datetime = null,
  @LastSendTime datetime = null,
  @SendCount int = 0,
  @IsSuccess bit = 0
as
insert into CYVORIA_MailQueue (Body, FromAddress, FromName, ToAddress, ToName, Subject, BodyFormat, JoinTime,
  LastSendTime, SendCount, IsSuccess)
values (@Body, @FromAddress, @FromName, @ToAddress, @ToName, @Subject, @BodyFormat, @JoinTime,
  @LastSendTime, @SendCount, @IsSuccess)
set @MailID = scope_identity()
go

-- Called with @MailID alone (the provider's MailQueueDelete, once a mail is sent), the mail goes.
if object_id(N'CYVORIA_MailQueue_Update') is not null drop procedure CYVORIA_MailQueue_Update
go
create procedure CYVORIA_MailQueue_Update
  @MailID int,
  @Body ntext = null,
  @FromAddress nvarchar(255) = null,
  @FromName nvarchar(255) = null,
  @ToAddress nvarchar(255) = null,
  @ToName nvarchar(255) = null,
  @Subject nvarchar(255) = null,
  @BodyFormat nvarchar(20) = null,
  @JoinTime datetime = null,
  @LastSendTime datetime = null,
  @SendCount int = 0,
  @IsSuccess bit = 0
as
if @ToAddress is null
  delete from CYVORIA_MailQueue where MailID = @MailID
else
  update CYVORIA_MailQueue set Body = @Body, FromAddress = @FromAddress, FromName = @FromName,
    ToAddress = @ToAddress, ToName = @ToName, Subject = @Subject, BodyFormat = @BodyFormat,
    JoinTime = @JoinTime, LastSendTime = @LastSendTime, SendCount = @SendCount, IsSuccess = @IsSuccess
  where MailID = @MailID
go

if object_id(N'CYVORIA_Research_Select') is not null drop procedure CYVORIA_Research_Select
go
create procedure CYVORIA_Research_Select
  @Action nvarchar(50) = null,
  @ID int = null
as
set nocount on
if @Action = 'GetAllResearch'
  select * from CYVORIA_Research
else if @Action = 'GetResearchItemCount'
  select count(*) from CYVORIA_ResearchItem where ResearchID = @ID
else if @Action = 'GetAllItems'
  select * from CYVORIA_ResearchItem order by [Order]
else if @Action = 'GetCurrentResearch'
  select top 1 * from CYVORIA_Research where IsShow = 1
else
  select * from CYVORIA_Research where ID = @ID
go

if object_id(N'CYVORIA_Research_Insert') is not null drop procedure CYVORIA_Research_Insert
go
create procedure CYVORIA_Research_Insert
  @ID int = null output,
  @Name nvarchar(255) = null,
  @Content ntext = null,
  @Type int = 0,
  @IsShow bit = 0,
  @JoinDate datetime = null,
  @BrowseCount int = 0
as
insert into CYVORIA_Research ([Name], Content, [Type], IsShow, JoinDate, BrowseCount)
values (@Name, @Content, @Type, @IsShow, @JoinDate, @BrowseCount)
set @ID = scope_identity()
go

-- UpdateIsShow: one research is shown at a time.
if object_id(N'CYVORIA_Research_Update') is not null drop procedure CYVORIA_Research_Update
go
create procedure CYVORIA_Research_Update
  @Action nvarchar(50) = null,
  @ID int,
  @Name nvarchar(255) = null,
  @Content ntext = null,
  @Type int = 0,
  @IsShow bit = 0,
  @JoinDate datetime = null,
  @BrowseCount int = 0
as
if @Action = 'UpdateIsShow'
begin
  update CYVORIA_Research set IsShow = 0 where IsShow = 1
  update CYVORIA_Research set IsShow = @IsShow where ID = @ID
end
else
  update CYVORIA_Research set [Name] = @Name, Content = @Content, [Type] = @Type, IsShow = @IsShow,
    JoinDate = @JoinDate, BrowseCount = @BrowseCount
  where ID = @ID
go

if object_id(N'CYVORIA_Research_Delete') is not null drop procedure CYVORIA_Research_Delete
go
create procedure CYVORIA_Research_Delete
  @ID int
as
delete from CYVORIA_Research where ID = @ID
set nocount on
delete from CYVORIA_ResearchItem where ResearchID = @ID
go

if object_id(N'CYVORIA_ResearchItem_Select') is not null drop procedure CYVORIA_ResearchItem_Select
go
create procedure CYVORIA_ResearchItem_Select
  @Action nvarchar(50) = null,
  @ID int = null,
  @ResearchID int = null
as
set nocount on
if @Action = 'ByResearchIDAndShowed'
  select * from CYVORIA_ResearchItem where IsShow = 1 and ResearchID = @ResearchID order by [Order], ID
else if @Action = 'ByResearchID'
  select * from CYVORIA_ResearchItem where ResearchID = @ResearchID order by [Order], ID
else
  select * from CYVORIA_ResearchItem where ID = @ID
go

if object_id(N'CYVORIA_ResearchItem_Insert') is not null drop procedure CYVORIA_ResearchItem_Insert
go
create procedure CYVORIA_ResearchItem_Insert
  @ID int = null output,
  @ResearchID int = 0,
  @Order int = 0,
  @Content nvarchar(255) = null,
  @IsSelected bit = 0,
  @IsShow bit = 0,
  @ChooseCount int = 0
as
insert into CYVORIA_ResearchItem (ResearchID, [Order], Content, IsSelected, IsShow, ChooseCount)
values (@ResearchID, @Order, @Content, @IsSelected, @IsShow, @ChooseCount)
set @ID = scope_identity()
set nocount on
update CYVORIA_ResearchItem set [Order] = @ID where ID = @ID
go

-- Switch: @State 'Up' swaps with the nearest smaller [Order] of the same research, any other
-- value with the nearest larger.
if object_id(N'CYVORIA_ResearchItem_Update') is not null drop procedure CYVORIA_ResearchItem_Update
go
create procedure CYVORIA_ResearchItem_Update
  @Action nvarchar(50) = null,
  @ID int,
  @ResearchID int = 0,
  @Order int = 0,
  @Content nvarchar(255) = null,
  @IsSelected bit = 0,
  @IsShow bit = 0,
  @ChooseCount int = 0,
  @State nvarchar(10) = null
as
declare @OtherID int, @OtherOrder int
if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = ID, @OtherOrder = [Order] from CYVORIA_ResearchItem
    where [Order] < @Order and ResearchID = @ResearchID order by [Order] desc
  else
    select top 1 @OtherID = ID, @OtherOrder = [Order] from CYVORIA_ResearchItem
    where [Order] > @Order and ResearchID = @ResearchID order by [Order] asc
  if @OtherID is not null
  begin
    update CYVORIA_ResearchItem set [Order] = @Order where ID = @OtherID
    update CYVORIA_ResearchItem set [Order] = @OtherOrder where ID = @ID
  end
end
else
  update CYVORIA_ResearchItem set ResearchID = @ResearchID, [Order] = @Order, Content = @Content,
    IsSelected = @IsSelected, IsShow = @IsShow, ChooseCount = @ChooseCount
  where ID = @ID
go

if object_id(N'CYVORIA_ResearchItem_Delete') is not null drop procedure CYVORIA_ResearchItem_Delete
go
create procedure CYVORIA_ResearchItem_Delete
  @ID int
as
delete from CYVORIA_ResearchItem where ID = @ID
go

if object_id(N'CYVORIA_EmailFormat_Select') is not null drop procedure CYVORIA_EmailFormat_Select
go
create procedure CYVORIA_EmailFormat_Select
  @Action nvarchar(50) = null,
  @ID int = null,
  @EmailType nvarchar(50) = null
as
set nocount on
if @Action = 'GetAllEmailFormat'
  select * from CYVORIA_EmailFormat
else if @Action = 'ByEmailType'
  select * from CYVORIA_EmailFormat where EmailType = @EmailType
else
  select * from CYVORIA_EmailFormat where ID = @ID
go

if object_id(N'CYVORIA_EmailFormat_Update') is not null drop procedure CYVORIA_EmailFormat_Update
go
create procedure CYVORIA_EmailFormat_Update
  @ID int,
  @EmailType nvarchar(50) = null,
  @EmailTitle nvarchar(255) = null,
  @EmailTemplate ntext = null,
  @ExplainInfo ntext = null,
  @IsSend bit = 0
as
update CYVORIA_EmailFormat set EmailType = @EmailType, EmailTitle = @EmailTitle, EmailTemplate = @EmailTemplate,
  ExplainInfo = @ExplainInfo, IsSend = @IsSend
where ID = @ID
go

if object_id(N'CYVORIA_TemplateClass_Select') is not null drop procedure CYVORIA_TemplateClass_Select
go
create procedure CYVORIA_TemplateClass_Select
  @Action nvarchar(50) = null,
  @TemplateID int = null,
  @TemplateName nvarchar(100) = null
as
set nocount on
if @Action = 'GetTemplateClassByName'
  select * from CYVORIA_TemplateClass where TemplateName = @TemplateName
else if @Action = 'GetTemplateClassByUsed'
  select * from CYVORIA_TemplateClass where TemplateState = 1 order by TemplateOrder
else if @Action = 'GetAllTemplateClass'
  select * from CYVORIA_TemplateClass order by TemplateOrder
else
  select * from CYVORIA_TemplateClass where TemplateID = @TemplateID
go

if object_id(N'CYVORIA_TemplateClass_Insert') is not null drop procedure CYVORIA_TemplateClass_Insert
go
create procedure CYVORIA_TemplateClass_Insert
  @TemplateID int = null output,
  @TemplateName nvarchar(100) = null,
  @TemplateSign nvarchar(50) = null,
  @TemplateState int = 0,
  @TemplatePath nvarchar(255) = null,
  @JoinDate datetime = null,
  @TemplateAlias nvarchar(100) = null,
  @TemplateOrder int = 0,
  @TemplateLanguage nvarchar(50) = null,
  @TemplateAuthor nvarchar(100) = null
as
insert into CYVORIA_TemplateClass (TemplateName, TemplateState, TemplatePath, JoinDate, TemplateAlias, TemplateOrder,
  TemplateLanguage, TemplateAuthor)
values (@TemplateName, @TemplateState, @TemplatePath, @JoinDate, @TemplateAlias, @TemplateOrder,
  @TemplateLanguage, @TemplateAuthor)
set @TemplateID = scope_identity()
set nocount on
update CYVORIA_TemplateClass set TemplateOrder = @TemplateID where TemplateID = @TemplateID
go

if object_id(N'CYVORIA_TemplateClass_Update') is not null drop procedure CYVORIA_TemplateClass_Update
go
create procedure CYVORIA_TemplateClass_Update
  @TemplateID int,
  @TemplateName nvarchar(100) = null,
  @TemplateSign nvarchar(50) = null,
  @TemplateState int = 0,
  @TemplatePath nvarchar(255) = null,
  @JoinDate datetime = null,
  @TemplateAlias nvarchar(100) = null,
  @TemplateOrder int = 0,
  @TemplateLanguage nvarchar(50) = null,
  @TemplateAuthor nvarchar(100) = null
as
update CYVORIA_TemplateClass set TemplateName = @TemplateName, TemplateState = @TemplateState,
  TemplatePath = @TemplatePath, JoinDate = @JoinDate, TemplateAlias = @TemplateAlias,
  TemplateOrder = @TemplateOrder, TemplateLanguage = @TemplateLanguage, TemplateAuthor = @TemplateAuthor
where TemplateID = @TemplateID
go

if object_id(N'CYVORIA_Bulletin_Select') is not null drop procedure CYVORIA_Bulletin_Select
go
create procedure CYVORIA_Bulletin_Select
  @Action nvarchar(50) = null,
  @BulletinID int = null,
  @TopNumber int = null
as
set nocount on
if isnull(@TopNumber, 0) <= 0 set @TopNumber = 2147483647
if @Action = 'GetAllBulletin'
  select * from CYVORIA_Bulletin order by BulletinOrder desc
else if @Action = 'ForIndexPage'
  select top (@TopNumber) * from CYVORIA_Bulletin order by BulletinOrder desc
else
  select * from CYVORIA_Bulletin where BulletinID = @BulletinID
go

if object_id(N'CYVORIA_Bulletin_Insert') is not null drop procedure CYVORIA_Bulletin_Insert
go
create procedure CYVORIA_Bulletin_Insert
  @BulletinID int = null output,
  @BulletinTitle nvarchar(255) = null,
  @BulletinContent ntext = null,
  @BulletinOrder int = 0,
  @BulletinStart datetime = null,
  @BulletinEnd datetime = null,
  @JoinDate datetime = null
as
insert into CYVORIA_Bulletin (BulletinTitle, BulletinContent, BulletinOrder, BulletinStart, BulletinEnd, JoinDate)
values (@BulletinTitle, @BulletinContent, @BulletinOrder, @BulletinStart, @BulletinEnd, @JoinDate)
set @BulletinID = scope_identity()
set nocount on
update CYVORIA_Bulletin set BulletinOrder = @BulletinID where BulletinID = @BulletinID
go

-- Switch: @State 'Up' swaps with the nearest larger BulletinOrder (the list runs from the
-- largest), any other value with the nearest smaller. The provider's SwitchTemplateClass also
-- calls Switch here, with @TemplateID and @TemplateOrder: then 'up' swaps the template class with
-- the nearest smaller TemplateOrder, any other value with the nearest larger.
if object_id(N'CYVORIA_Bulletin_Update') is not null drop procedure CYVORIA_Bulletin_Update
go
create procedure CYVORIA_Bulletin_Update
  @Action nvarchar(50) = null,
  @BulletinID int = null,
  @BulletinTitle nvarchar(255) = null,
  @BulletinContent ntext = null,
  @BulletinOrder int = 0,
  @BulletinStart datetime = null,
  @BulletinEnd datetime = null,
  @JoinDate datetime = null,
  @State nvarchar(10) = null,
  @TemplateID int = null,
  @TemplateOrder int = 0
as
declare @OtherID int, @OtherOrders int
if @Action = 'Switch' and @TemplateID is not null
begin
  if @State = 'up'
    select top 1 @OtherID = TemplateID, @OtherOrders = TemplateOrder from CYVORIA_TemplateClass
    where TemplateOrder < @TemplateOrder order by TemplateOrder desc
  else
    select top 1 @OtherID = TemplateID, @OtherOrders = TemplateOrder from CYVORIA_TemplateClass
    where TemplateOrder > @TemplateOrder order by TemplateOrder asc
  if @OtherID is not null
  begin
    update CYVORIA_TemplateClass set TemplateOrder = @TemplateOrder where TemplateID = @OtherID
    update CYVORIA_TemplateClass set TemplateOrder = @OtherOrders where TemplateID = @TemplateID
  end
end
else if @Action = 'Switch'
begin
  if @State = 'Up'
    select top 1 @OtherID = BulletinID, @OtherOrders = BulletinOrder from CYVORIA_Bulletin
    where BulletinOrder > @BulletinOrder order by BulletinOrder asc
  else
    select top 1 @OtherID = BulletinID, @OtherOrders = BulletinOrder from CYVORIA_Bulletin
    where BulletinOrder < @BulletinOrder order by BulletinOrder desc
  if @OtherID is not null
  begin
    update CYVORIA_Bulletin set BulletinOrder = @BulletinOrder where BulletinID = @OtherID
    update CYVORIA_Bulletin set BulletinOrder = @OtherOrders where BulletinID = @BulletinID
  end
end
else
  update CYVORIA_Bulletin set BulletinTitle = @BulletinTitle, BulletinContent = @BulletinContent,
    BulletinOrder = @BulletinOrder, BulletinStart = @BulletinStart, BulletinEnd = @BulletinEnd, JoinDate = @JoinDate
  where BulletinID = @BulletinID
go

if object_id(N'CYVORIA_Bulletin_Delete') is not null drop procedure CYVORIA_Bulletin_Delete
go
create procedure CYVORIA_Bulletin_Delete
  @BulletinID int
as
delete from CYVORIA_Bulletin where BulletinID = @BulletinID
go

if object_id(N'CYVORIA_GiftCertificate_Select') is not null drop procedure CYVORIA_GiftCertificate_Select
go
create procedure CYVORIA_GiftCertificate_Select
  @Action nvarchar(50) = null,
  @GCID int = null,
  @GCNumber nvarchar(50) = null
as
set nocount on
if @Action = 'GetAllGiftCertificate'
  select * from CYVORIA_GiftCertificate order by GCID desc
else if @Action = 'ByNumber'
  select * from CYVORIA_GiftCertificate where GCNumber = @GCNumber
else
  select * from CYVORIA_GiftCertificate where GCID = @GCID
go

if object_id(N'CYVORIA_GiftCertificate_Insert') is not null drop procedure CYVORIA_GiftCertificate_Insert
go
create procedure CYVORIA_GiftCertificate_Insert
  @GCID int = null output,
  @GCName nvarchar(100) = null,
  @GCNumber nvarchar(50) = null,
  @IdentifyingCode nvarchar(50) = null,
  @GCMoney money = 0,
  @StartTime datetime = null,
  @EndTime datetime = null,
  @GCExplain ntext = null,
  @UserIDs ntext = null,
  @UsedUserIDs ntext = null,
  @MinConsumeMoney money = 0
as
insert into CYVORIA_GiftCertificate (GCName, GCNumber, IdentifyingCode, GCMoney, StartTime, EndTime, GCExplain,
  UserIDs, UsedUserIDs, MinConsumeMoney)
values (@GCName, @GCNumber, @IdentifyingCode, @GCMoney, @StartTime, @EndTime, @GCExplain,
  @UserIDs, @UsedUserIDs, @MinConsumeMoney)
set @GCID = scope_identity()
go

if object_id(N'CYVORIA_GiftCertificate_Update') is not null drop procedure CYVORIA_GiftCertificate_Update
go
create procedure CYVORIA_GiftCertificate_Update
  @GCID int,
  @GCName nvarchar(100) = null,
  @GCNumber nvarchar(50) = null,
  @IdentifyingCode nvarchar(50) = null,
  @GCMoney money = 0,
  @StartTime datetime = null,
  @EndTime datetime = null,
  @GCExplain ntext = null,
  @UserIDs ntext = null,
  @UsedUserIDs ntext = null,
  @MinConsumeMoney money = 0
as
update CYVORIA_GiftCertificate set GCName = @GCName, GCNumber = @GCNumber, IdentifyingCode = @IdentifyingCode,
  GCMoney = @GCMoney, StartTime = @StartTime, EndTime = @EndTime, GCExplain = @GCExplain, UserIDs = @UserIDs,
  UsedUserIDs = @UsedUserIDs, MinConsumeMoney = @MinConsumeMoney
where GCID = @GCID
go

if object_id(N'CYVORIA_GiftCertificate_Delete') is not null drop procedure CYVORIA_GiftCertificate_Delete
go
create procedure CYVORIA_GiftCertificate_Delete
  @GCID int
as
delete from CYVORIA_GiftCertificate where GCID = @GCID
go

-- GetSalesPromotionByEnabledAndIsAllGoods: the SPID of the enabled promotion for all goods.
if object_id(N'CYVORIA_SalesPromotion_Select') is not null drop procedure CYVORIA_SalesPromotion_Select
go
create procedure CYVORIA_SalesPromotion_Select
  @Action nvarchar(50) = null,
  @SPID int = null
as
set nocount on
if @Action = 'GetAllSalesPromotion'
  select * from CYVORIA_SalesPromotion
else if @Action = 'GetSalesPromotionByEnabledAndIsAllGoods'
  select top 1 SPID from CYVORIA_SalesPromotion where Enabled = 1 and IsAllGoods = 1
else
  select * from CYVORIA_SalesPromotion where SPID = @SPID
go

if object_id(N'CYVORIA_SalesPromotion_Insert') is not null drop procedure CYVORIA_SalesPromotion_Insert
go
create procedure CYVORIA_SalesPromotion_Insert
  @SPID int = null output,
  @SPName nvarchar(100) = null,
  @SPType int = 0,
  @StartTime datetime = null,
  @EndTime datetime = null,
  @Enabled bit = 0,
  @Explain ntext = null,
  @IsAllGoods bit = 0
as
insert into CYVORIA_SalesPromotion (SPName, SPType, StartTime, EndTime, Enabled, [Explain], IsAllGoods)
values (@SPName, @SPType, @StartTime, @EndTime, @Enabled, @Explain, @IsAllGoods)
set @SPID = scope_identity()
go

if object_id(N'CYVORIA_SalesPromotion_Update') is not null drop procedure CYVORIA_SalesPromotion_Update
go
create procedure CYVORIA_SalesPromotion_Update
  @SPID int,
  @SPName nvarchar(100) = null,
  @SPType int = 0,
  @StartTime datetime = null,
  @EndTime datetime = null,
  @Enabled bit = 0,
  @Explain ntext = null,
  @IsAllGoods bit = 0
as
update CYVORIA_SalesPromotion set SPName = @SPName, SPType = @SPType, StartTime = @StartTime, EndTime = @EndTime,
  Enabled = @Enabled, [Explain] = @Explain, IsAllGoods = @IsAllGoods
where SPID = @SPID
go

if object_id(N'CYVORIA_SalesPromotion_Delete') is not null drop procedure CYVORIA_SalesPromotion_Delete
go
create procedure CYVORIA_SalesPromotion_Delete
  @SPID int
as
delete from CYVORIA_SalesPromotion where SPID = @SPID
go

-- The results of a promotion by its type: 1 presents goods (Re is a GoodsID), 2 gives a gift
-- certificate (Re is a GCID), 3 a discount (Re is the percentage).
if object_id(N'CYVORIA_SalesPromotionResult_Select') is not null drop procedure CYVORIA_SalesPromotionResult_Select
go
create procedure CYVORIA_SalesPromotionResult_Select
  @Action nvarchar(50) = null,
  @ID int = null,
  @SPID int = null,
  @SPType int = 0,
  @SPIDs nvarchar(max) = null,
  @SPRIDs nvarchar(max) = null,
  @Re int = null
as
set nocount on
if @Action = 'GetSalesPromotionResults' and @SPType = 1
  select spr.*, g.GoodsID, g.GoodsNumber, g.GoodsName, g.GoodsUnit
  from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_Goods as g on spr.Re = g.GoodsID
  where spr.SPID = @SPID order by spr.ID desc
else if @Action = 'GetSalesPromotionResults' and @SPType = 2
  select spr.ID as sprid, spr.*, gc.GCNumber, gc.GCName
  from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_GiftCertificate as gc on spr.Re = gc.GCID
  where spr.SPID = @SPID order by spr.ID desc
else if @Action = 'GetSalesPromotionResults'
  select * from CYVORIA_SalesPromotionResult where SPID = @SPID order by ID desc
else if @Action = 'BySalesPromotionIDs' and @SPType = 1
  select spr.*, g.GoodsID, g.GoodsNumber, g.GoodsName, g.GoodsUnit
  from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_Goods as g on spr.Re = g.GoodsID
  where charindex(',' + cast(spr.SPID as varchar(12)) + ',', ',' + @SPIDs + ',') > 0 order by spr.MinConsumeMoney desc
else if @Action = 'BySalesPromotionIDs' and @SPType = 2
  select spr.ID as sprid, spr.*, gc.GCNumber, gc.GCName
  from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_GiftCertificate as gc on spr.Re = gc.GCID
  where charindex(',' + cast(spr.SPID as varchar(12)) + ',', ',' + @SPIDs + ',') > 0 order by spr.MinConsumeMoney desc
else if @Action = 'BySalesPromotionIDs'
  select * from CYVORIA_SalesPromotionResult
  where charindex(',' + cast(SPID as varchar(12)) + ',', ',' + @SPIDs + ',') > 0 order by MinConsumeMoney desc
else if @Action = 'BySalesPromotionResultIDs' and @SPType = 1
  select spr.*, g.GoodsID, g.GoodsNumber, g.GoodsName, g.GoodsUnit
  from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_Goods as g on spr.Re = g.GoodsID
  where charindex(',' + cast(spr.ID as varchar(12)) + ',', ',' + @SPRIDs + ',') > 0 order by spr.MinConsumeMoney desc
else if @Action = 'BySalesPromotionResultIDs' and @SPType = 2
  select spr.ID as sprid, spr.*, gc.GCNumber, gc.GCName
  from CYVORIA_SalesPromotionResult as spr inner join CYVORIA_GiftCertificate as gc on spr.Re = gc.GCID
  where charindex(',' + cast(spr.ID as varchar(12)) + ',', ',' + @SPRIDs + ',') > 0 order by spr.MinConsumeMoney desc
else if @Action = 'BySalesPromotionResultIDs'
  select * from CYVORIA_SalesPromotionResult
  where charindex(',' + cast(ID as varchar(12)) + ',', ',' + @SPRIDs + ',') > 0 order by MinConsumeMoney desc
else if @Action = 'BySpidAndRromotionResult'
  select * from CYVORIA_SalesPromotionResult where SPID = @SPID and Re = @Re
else
  select * from CYVORIA_SalesPromotionResult where ID = @ID
go

if object_id(N'CYVORIA_SalesPromotionResult_Insert') is not null drop procedure CYVORIA_SalesPromotionResult_Insert
go
create procedure CYVORIA_SalesPromotionResult_Insert
  @ID int = null output,
  @SPID int = 0,
  @Re int = 0,
  @MinConsumeMoney money = 0,
  @AppendGoodsMoney money = 0,
  @PresentMode int = 0
as
insert into CYVORIA_SalesPromotionResult (SPID, Re, MinConsumeMoney, AppendGoodsMoney, PresentMode)
values (@SPID, @Re, @MinConsumeMoney, @AppendGoodsMoney, @PresentMode)
set @ID = scope_identity()
go

if object_id(N'CYVORIA_SalesPromotionResult_Update') is not null drop procedure CYVORIA_SalesPromotionResult_Update
go
create procedure CYVORIA_SalesPromotionResult_Update
  @ID int,
  @SPID int = 0,
  @Re int = 0,
  @MinConsumeMoney money = 0,
  @AppendGoodsMoney money = 0,
  @PresentMode int = 0
as
update CYVORIA_SalesPromotionResult set SPID = @SPID, Re = @Re, MinConsumeMoney = @MinConsumeMoney,
  AppendGoodsMoney = @AppendGoodsMoney, PresentMode = @PresentMode
where ID = @ID
go

if object_id(N'CYVORIA_SalesPromotionResult_Delete') is not null drop procedure CYVORIA_SalesPromotionResult_Delete
go
create procedure CYVORIA_SalesPromotionResult_Delete
  @ID int
as
delete from CYVORIA_SalesPromotionResult where ID = @ID
go

if object_id(N'CYVORIA_SiteMessage_Select') is not null drop procedure CYVORIA_SiteMessage_Select
go
create procedure CYVORIA_SiteMessage_Select
  @Action nvarchar(50) = null,
  @MessageID int = null,
  @ParentID int = null,
  @RecipientUserID int = null,
  @SenderUserID int = null,
  @isOnlyNew bit = 0,
  @isOnlyNoreply bit = 0
as
set nocount on
if @Action = 'GetUserNewMessage'
  select count(*) from CYVORIA_SiteMessage where IsRecipientDelete = 0 and IsRead = 0 and RecipientUserID = @RecipientUserID
else if @Action = 'ByParentID'
  select * from CYVORIA_SiteMessage where ParentID = @ParentID order by JoinTime desc
else if @Action = 'GetUserRecivedSiteMessage'
  select * from CYVORIA_SiteMessage
  where IsRecipientDelete = 0 and RecipientUserID = @RecipientUserID
    and (@isOnlyNew = 0 or IsRead = 0) and (@isOnlyNoreply = 0 or IsReply = 0)
  order by JoinTime desc
else if @Action = 'GetUserSendedSiteMessage'
  select * from CYVORIA_SiteMessage where IsSenderDelete = 0 and SenderUserID = @SenderUserID order by JoinTime desc
else
  select * from CYVORIA_SiteMessage where MessageID = @MessageID
go

if object_id(N'CYVORIA_SiteMessage_Insert') is not null drop procedure CYVORIA_SiteMessage_Insert
go
create procedure CYVORIA_SiteMessage_Insert
  @MessageID int = null output,
  @ParentID int = 0,
  @SenderUserID int = 0,
  @RecipientUserID int = 0,
  @Subject nvarchar(255) = null,
  @Content ntext = null,
  @JoinTime datetime = null,
  @IsSenderDelete bit = 0,
  @IsRecipientDelete bit = 0,
  @IsRead bit = 0,
  @IsReply bit = 0
as
insert into CYVORIA_SiteMessage (ParentID, SenderUserID, RecipientUserID, Subject, Content, JoinTime, IsSenderDelete,
  IsRecipientDelete, IsRead, IsReply)
values (@ParentID, @SenderUserID, @RecipientUserID, @Subject, @Content, @JoinTime, @IsSenderDelete,
  @IsRecipientDelete, @IsRead, @IsReply)
set @MessageID = scope_identity()
go

-- A message's text stays as sent; only its marks change.
if object_id(N'CYVORIA_SiteMessage_Update') is not null drop procedure CYVORIA_SiteMessage_Update
go
create procedure CYVORIA_SiteMessage_Update
  @MessageID int,
  @ParentID int = 0,
  @SenderUserID int = 0,
  @RecipientUserID int = 0,
  @Subject nvarchar(255) = null,
  @Content ntext = null,
  @JoinTime datetime = null,
  @IsSenderDelete bit = 0,
  @IsRecipientDelete bit = 0,
  @IsRead bit = 0,
  @IsReply bit = 0
as
update CYVORIA_SiteMessage set IsSenderDelete = @IsSenderDelete, IsRecipientDelete = @IsRecipientDelete,
  IsRead = @IsRead, IsReply = @IsReply
where MessageID = @MessageID
go

if object_id(N'CYVORIA_SiteMessage_Delete') is not null drop procedure CYVORIA_SiteMessage_Delete
go
create procedure CYVORIA_SiteMessage_Delete
  @MessageID int
as
delete from CYVORIA_SiteMessage where MessageID = @MessageID
go

if object_id(N'CYVORIA_CustomerServiceIM_Select') is not null drop procedure CYVORIA_CustomerServiceIM_Select
go
create procedure CYVORIA_CustomerServiceIM_Select
  @Action nvarchar(50) = null,
  @ID int = null
as
set nocount on
if @Action = 'GetShowedIM'
  select * from CYVORIA_CustomerServiceIM where IsShow = 1
else if @Action = 'GetAllIM'
  select * from CYVORIA_CustomerServiceIM
else
  select * from CYVORIA_CustomerServiceIM where ID = @ID
go

if object_id(N'CYVORIA_CustomerServiceIM_Insert') is not null drop procedure CYVORIA_CustomerServiceIM_Insert
go
create procedure CYVORIA_CustomerServiceIM_Insert
  @ID int = null output,
  @IMNumber nvarchar(100) = null,
  @IMName nvarchar(100) = null,
  @ImageTip nvarchar(100) = null,
  @IMType int = 0,
  @ShowMode int = 0,
  @IsShow bit = 0
as
insert into CYVORIA_CustomerServiceIM (IMNumber, IMName, ImageTip, IMType, ShowMode, IsShow)
values (@IMNumber, @IMName, @ImageTip, @IMType, @ShowMode, @IsShow)
set @ID = scope_identity()
go

if object_id(N'CYVORIA_CustomerServiceIM_Update') is not null drop procedure CYVORIA_CustomerServiceIM_Update
go
create procedure CYVORIA_CustomerServiceIM_Update
  @ID int,
  @IMNumber nvarchar(100) = null,
  @IMName nvarchar(100) = null,
  @ImageTip nvarchar(100) = null,
  @IMType int = 0,
  @ShowMode int = 0,
  @IsShow bit = 0
as
update CYVORIA_CustomerServiceIM set IMNumber = @IMNumber, IMName = @IMName, ImageTip = @ImageTip, IMType = @IMType,
  ShowMode = @ShowMode, IsShow = @IsShow
where ID = @ID
go

if object_id(N'CYVORIA_CustomerServiceIM_Delete') is not null drop procedure CYVORIA_CustomerServiceIM_Delete
go
create procedure CYVORIA_CustomerServiceIM_Delete
  @ID int
as
delete from CYVORIA_CustomerServiceIM where ID = @ID
go

-- ByAnalysis: members registered by year (@Year 0), by month of @Year (@Month 0) or by day of
-- @Month; @GroupID 0 counts every group. Search: members with the key in either e-mail, with
-- their group, as GetAllUserAndGroup.
if object_id(N'CYVORIA_User_Select') is not null drop procedure CYVORIA_User_Select
go
create procedure CYVORIA_User_Select
  @Action nvarchar(50) = null,
  @UserID int = null,
  @Email nvarchar(100) = null,
  @UserIDs nvarchar(max) = null,
  @SearchKey nvarchar(100) = null,
  @GroupID int = 0,
  @Year int = 0,
  @Month int = 0
as
set nocount on
declare @Today datetime
set @Today = convert(datetime, convert(char(8), getdate(), 112))
set @GroupID = isnull(@GroupID, 0)
if @Action = 'ByAnalysis' and isnull(@Year, 0) = 0
  select year(JoinDate) as [Year], count(*) as [Count] from CYVORIA_User
  where @GroupID = 0 or GroupID = @GroupID
  group by year(JoinDate) order by year(JoinDate)
else if @Action = 'ByAnalysis' and isnull(@Month, 0) = 0
  select @Year as [Year], month(JoinDate) as [Month], count(*) as [Count] from CYVORIA_User
  where (@GroupID = 0 or GroupID = @GroupID) and year(JoinDate) = @Year
  group by month(JoinDate) order by month(JoinDate)
else if @Action = 'ByAnalysis'
  select @Year as [Year], @Month as [Month], day(JoinDate) as [Day], count(*) as [Count] from CYVORIA_User
  where (@GroupID = 0 or GroupID = @GroupID) and year(JoinDate) = @Year and month(JoinDate) = @Month
  group by day(JoinDate) order by day(JoinDate)
else if @Action = 'GetAllUser'
  select * from CYVORIA_User order by UserID desc
else if @Action = 'GetAllUserAndGroup' or @Action = 'Search'
  select u.*, g.GroupID as GroupID1, g.GroupName, g.GroupInfo, g.GroupAuthor, g.GroupSetting, g.GroupJifenLimit,
    g.ShoppingMoney
  from CYVORIA_User as u inner join CYVORIA_UserGroup as g on u.GroupID = g.GroupID
  where @Action = 'GetAllUserAndGroup' or isnull(@SearchKey, N'') = N''
    or u.Email like N'%' + @SearchKey + N'%' or u.BEmail like N'%' + @SearchKey + N'%'
else if @Action = 'ByUserIDs'
  select * from CYVORIA_User where charindex(',' + cast(UserID as varchar(12)) + ',', ',' + @UserIDs + ',') > 0
else if @Action = 'GetTodayRegistered'
  select * from CYVORIA_User where JoinDate >= @Today and JoinDate < dateadd(day, 1, @Today) order by UserID desc
else if @Action = 'GetOneUserByEmail'
  select * from CYVORIA_User where Email = @Email
else if @Action = 'GetUserCount'
  select count(*) from CYVORIA_User
else
  select * from CYVORIA_User where UserID = @UserID
go

if object_id(N'CYVORIA_User_Insert') is not null drop procedure CYVORIA_User_Insert
go
create procedure CYVORIA_User_Insert
  @Email nvarchar(100) = null,
  @PassWord nvarchar(50) = null,
  @BEmail nvarchar(100) = null,
  @JoinDate datetime = null,
  @LoginCount int = 0,
  @GroupID int = 1,
  @Jifen int = 0,
  @UserName nvarchar(100) = null,
  @LastLoginIP nvarchar(50) = null,
  @lastLoginTime datetime = null,
  @AuthSetting ntext = null,
  @SpecialPermission bit = 0,
  @UserID int = null output
as
insert into CYVORIA_User (Email, PassWord, BEmail, JoinDate, LoginCount, GroupID, Jifen, UserName, LastLoginIP,
  lastLoginTime, AuthSetting, SpecialPermission)
values (@Email, @PassWord, @BEmail, @JoinDate, @LoginCount, @GroupID, @Jifen, @UserName, @LastLoginIP,
  @lastLoginTime, @AuthSetting, @SpecialPermission)
set @UserID = scope_identity()
go

if object_id(N'CYVORIA_User_Update') is not null drop procedure CYVORIA_User_Update
go
create procedure CYVORIA_User_Update
  @Email nvarchar(100) = null,
  @PassWord nvarchar(50) = null,
  @BEmail nvarchar(100) = null,
  @JoinDate datetime = null,
  @LoginCount int = 0,
  @GroupID int = 1,
  @Jifen int = 0,
  @UserName nvarchar(100) = null,
  @LastLoginIP nvarchar(50) = null,
  @lastLoginTime datetime = null,
  @AuthSetting ntext = null,
  @SpecialPermission bit = 0,
  @UserID int
as
update CYVORIA_User set Email = @Email, PassWord = @PassWord, BEmail = @BEmail, JoinDate = @JoinDate,
  LoginCount = @LoginCount, GroupID = @GroupID, Jifen = @Jifen, LastLoginIP = @LastLoginIP,
  lastLoginTime = @lastLoginTime, AuthSetting = @AuthSetting, SpecialPermission = @SpecialPermission
where UserID = @UserID
go

-- A member goes with the log, details and addresses.
if object_id(N'CYVORIA_User_Delete') is not null drop procedure CYVORIA_User_Delete
go
create procedure CYVORIA_User_Delete
  @UserID int
as
delete from CYVORIA_User where UserID = @UserID
set nocount on
delete from CYVORIA_Log where UserID = @UserID
delete from CYVORIA_UserDetail where UserID = @UserID
delete from CYVORIA_Consignee where UserID = @UserID
go

-- Classes form a tree: ParentStr is the path of ancestor IDs ('0,3,7'), Child the number of
-- descendants. Hidden = 1 means shown.
if object_id(N'CYVORIA_Class_Select') is not null drop procedure CYVORIA_Class_Select
go
create procedure CYVORIA_Class_Select
  @Action nvarchar(50) = null,
  @ClassID int = null,
  @ClassIDs nvarchar(max) = null,
  @ParentID int = null,
  @count int = 0,
  @isShowHiddened bit = 0
as
set nocount on
if isnull(@count, 0) <= 0 set @count = 2147483647
if @Action = 'GetAllClass'
  select * from CYVORIA_Class order by Orders asc
else if @Action = 'ByClassIDs' or @Action = 'GetParentClass'
  select * from CYVORIA_Class where charindex(',' + cast(ClassID as varchar(12)) + ',', ',' + @ClassIDs + ',') > 0
  order by len(ParentStr)
else if @Action = 'GetChildClass'
  select top (@count) * from CYVORIA_Class where ParentID = @ParentID and (@isShowHiddened = 1 or Hidden = 1)
  order by Orders
else
  select * from CYVORIA_Class where ClassID = @ClassID
go

-- A new class takes its ID as its order (and as its root at the top); each ancestor counts one
-- more descendant.
if object_id(N'CYVORIA_Class_Insert') is not null drop procedure CYVORIA_Class_Insert
go
create procedure CYVORIA_Class_Insert
  @ClassID int = null output,
  @ClassName nvarchar(100) = null,
  @ParentID int = 0,
  @RootID int = 0,
  @ParentStr nvarchar(255) = null,
  @Child int = 0,
  @Depth int = 0,
  @Hidden bit = 0,
  @Orders int = 0,
  @ArticleClassID int = 0,
  @TemplateClass nvarchar(100) = null,
  @SPID int = 0
as
insert into CYVORIA_Class (ClassName, ParentID, RootID, ParentStr, Child, Depth, Hidden, Orders, ArticleClassID,
  TemplateClass, SPID)
values (@ClassName, @ParentID, @RootID, @ParentStr, @Child, @Depth, @Hidden, @Orders, @ArticleClassID,
  @TemplateClass, @SPID)
set @ClassID = scope_identity()
set nocount on
if @ParentID = 0
  update CYVORIA_Class set RootID = @ClassID, Orders = @ClassID where ClassID = @ClassID
else
begin
  update CYVORIA_Class set Orders = @ClassID where ClassID = @ClassID
  update CYVORIA_Class set Child = Child + 1
  where charindex(',' + cast(ClassID as varchar(12)) + ',', ',' + @ParentStr + ',') > 0
end
go

-- Each ancestor (in @ParentStr) loses the class and its @ChildCount descendants.
if object_id(N'CYVORIA_Class_Delete') is not null drop procedure CYVORIA_Class_Delete
go
create procedure CYVORIA_Class_Delete
  @ClassID int,
  @ParentID int = 0,
  @ParentStr nvarchar(255) = null,
  @ChildCount int = 0
as
set nocount on
if @ParentID <> 0
  update CYVORIA_Class set Child = Child - (@ChildCount + 1)
  where charindex(',' + cast(ClassID as varchar(12)) + ',', ',' + @ParentStr + ',') > 0
delete from CYVORIA_Class where ClassID = @ClassID
go
