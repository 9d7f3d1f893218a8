/*
 * Declares the data-access contract: Open and Close for the connection, then groups of lookups and
 * writes for each table. Reads return ADO.NET DataTable, DataView or DataRow objects. Most writes
 * take a business object and return a bool. The goods, article, child-goods and file list queries
 * return one page as a PageDataSource, built from a page size and a current page number. Many
 * groups follow one pattern: GetX() for all rows, GetX(id) for one row, XInsert, XUpdate, XDelete,
 * and often SwitchX with a string state.
 */
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Control;
using FenbeNor.Components.Utility;
using System;
using System.Collections;
using System.Data;

namespace FenbeNor.Components.DBProvider
{
    /// <summary>
    /// 数据访问接口类
    /// </summary>
    public interface IDataProvider
    {
        #region 属性 ...

        /// <summary>
        /// Unlike in IBbsProvider, Db has a setter here, so a caller can assign the DbObject that
        /// an implementation uses.
        /// </summary>
        DbObject Db { get; set; }
        /// <summary>
        /// Read-only flag; nothing in this contract lets a caller reset it.
        /// </summary>
        bool HaveError { get; }

        #endregion

        #region  数据库操作

        /// <summary>
        /// Open and Close both return bool, so a caller can test whether the connection step
        /// succeeded.
        /// </summary>
        bool Open();
        bool Close();

        #endregion

        #region UserInfo表

        /// <summary>
        /// Insert and update take the whole User object, while UserDelete needs only the integer
        /// ID.
        /// </summary>
        bool UserInsert(Components.Business.User user);

        bool UserUpdate(Components.Business.User user);
        bool UserDelete(int userID);
        /// <summary>
        /// GetUsers takes its IDs as one string, not an int array, so the caller builds the list
        /// text; GetGoodsClassByIDs takes int[] instead.
        /// </summary>
        DataTable GetUsers(string userIDs);
        DataTable GetUser();
        DataTable GetUserAndGroup();

        /// <summary>
        /// GetUser has three overloads: with no argument it returns a DataTable, while an int ID or
        /// a string email each return one DataRow, chosen by argument type.
        /// </summary>
        DataRow GetUser(int userID);

        DataRow GetUser(string email);
        DataTable GetTodayRegisteredUsers();
        DataTable SearchUser(string key);
        int GetUserCount();

        #endregion

        #region 统计 ...
        /// <summary>
        /// Takes a group number, a year and a month, so each request covers one group for one
        /// month.
        /// </summary>
        DataTable GetUserForStatistics(int _group, int year, int month);
        #endregion

        #region AdminUser表

        DataTable GetAllAdmins();
        DataRow GetAdmin(int id);
        DataRow GetAdmin(string name);
        bool AdminInsert(Admin ad);
        bool AdminUpdate(Admin ad);
        bool AdminDelete(int id);
        bool CheckAdminName(string name);

        #endregion

        #region Bulletin表

        DataTable GetBulletin();
        DataRow GetBulletin(int bulletinID);
        /// <summary>
        /// GetIndexBulletin returns a DataView rather than a DataTable, so callers can sort or
        /// filter the view over its table.
        /// </summary>
        DataView GetIndexBulletin();
        bool BulletinInsert(Bulletin bl);
        bool BulletinUpdate(Bulletin bl);
        bool BulletinDelete(int bulletinID);
        /// <summary>
        /// Like the other Switch methods, SwitchBulletin takes the object plus a state string;
        /// which strings it accepts is up to the implementation.
        /// </summary>
        bool SwitchBulletin(Bulletin bl, string state);

        #endregion


        #region GoodsClass 商品分类表 ...

        DataTable GetGoodsClass();

        DataRow GetGoodsClass(int id);

        /// <summary>
        /// Takes a parent ID, a row count and a flag for whether hidden classes are included.
        /// </summary>
        DataTable GetChildClass(int parentID, int count, bool isShowHiddened);
        /// <summary>
        /// Takes an existing DataTable and an id, and returns a DataTable.
        /// </summary>
        DataTable RecursionClass(DataTable dtl, int id);

        DataTable GetGoodsClassByIDs(int[] classIDs);

        bool GoodsClassInsert(GoodsSort gClass);

        /// <summary>
        /// Takes two GoodsSort objects, gClass then g; both have the same type, so passing them in
        /// swapped order still compiles.
        /// </summary>
        bool GoodsClassUpdate(GoodsSort gClass, GoodsSort g);

        bool GoodsClassDelete(GoodsSort gc);

        //排序
        void SwitchGoodsClass(int id, int parentid, int orders, int taxis);
        /// <summary>
        /// Returns a DataView for the given GoodsSort rather than for an ID.
        /// </summary>
        DataView GetParentsClasses(GoodsSort gs);

        #endregion

        #region Goods表

        /// <summary>
        /// SearchGoods has two overloads: a string[] of IDs returns a plain DataTable, while the
        /// long form returns one page as a PageDataSource.
        /// </summary>
        DataTable SearchGoods(string[] goodsIDs);

        /// <summary>
        /// The long overload mixes types: recommend, sale and both join dates are strings, prices
        /// are doubles, ext is a Hashtable, and pageSize with currentPage select the page.
        /// </summary>
        PageDataSource SearchGoods(int topNum, int classID, string key, string recommend, string sale, double minPrice,
            double maxPrice, string joinDateStart, string joinDateEnd, Hashtable ext, bool isSearchSubClass,
            int showPresent, int pageSize, int currentPage);

        /// <summary>
        /// whereStr and sortString are plain strings passed through the contract, so the caller
        /// must build that text.
        /// </summary>
        PageDataSource GetGoodsByPaged(string whereStr, string sortString, int pageSize, int currentPage);

        /// <summary>
        /// GetGoods(string[]) and SearchGoods(string[]) take the same parameter type, so only the
        /// method name chooses between them.
        /// </summary>
        DataTable GetGoods(string[] goodsIDs);

        DataTable GetAllGoodsAndExtend();
        DataRow GetGoods(int goodsID);
        bool GoodsInsert(Goods goods);
        DataTable GetGoodsSaleTop(int top);
        DataTable GetNoUpdatedGoods(int top);
        DataTable GetNoUpdatedGoods();
        DataTable GetUserBoungthGoods(int goodsID, int count);
        /// <summary>
        /// This overload takes the IDs as one string and all four flags as strings rather than
        /// bools; the other GoodsUpdate takes a Goods object.
        /// </summary>
        bool GoodsUpdate(string ids, string isTop, string isRecommend, string isSale, string goodsEnable);
        bool GoodsDelete(string goodsIDs);
        void UpdateGoodsUpdated(string[] goodsIDs);

        int GetGoodsAlertCount();
        bool GoodsViewCountUpdate(int goodsID);

        bool SetGoodsIsPresent(string goodsIDs, bool ispresent);
        bool UpdateGoodsCount();
        /// <summary>
        /// Takes the field list classIDFields as a string and the target classID as an int.
        /// </summary>
        bool UpdateGoodsClassID(string classIDFields, int classID);

        bool GoodsUpdate(Goods goods);
        bool UpdateGoodsCountForOrderForm(int goodsID, int saledCount);

        #endregion

        /// <summary>
        /// GoodsDelete() with no parameters, GoodsDelete(int) and GoodsDelete(string) are three
        /// separate overloads; an int literal picks the single-ID form.
        /// </summary>
        bool GoodsDelete();
        bool GoodsDelete(int goodsID);
        int GetGoodsCount();

        #region GoodsExtend表


        /// <summary>
        /// The extend methods all take a Goods, so extended values travel on the Goods object
        /// rather than as separate arguments.
        /// </summary>
        bool ExtendInsert(Goods g);
        bool ExtendUpdate(Goods g);

        bool CheckHaveGoodsExtend(Goods g);

        DataRow GetExtendValue(Goods g);

        int GetMaxGoodsID();

        /// <summary>
        /// Takes a Goods plus an isAddGoods flag, so one method is declared for both the adding and
        /// the editing path.
        /// </summary>
        bool CheckHaveGoodsNumber(Goods g, bool isAddGoods);

        #endregion

        /// <summary>
        /// Takes the class filter as a where string, plus page size and current page.
        /// </summary>
        PageDataSource GetChildGoods(string classWhere, int pageSize, int currentPage);

        #region Log表

        DataTable GetLog();

        DataRow GetLog(int logID);

        /// <summary>
        /// GetUserLog returns a DataView for one user ID, unlike GetLog, which returns a DataTable.
        /// </summary>
        DataView GetUserLog(int userID);

        bool LogInsert(Log log);

        bool LogUpdate(Log log);

        bool LogDelete(int id);
        #endregion

        #region Link表

        DataTable GetLink();
        /// <summary>
        /// GetLink finds one row from a Link object, while LinkDelete takes only the integer
        /// linkID.
        /// </summary>
        DataRow GetLink(Link lk);
        DataTable GetLetterLink();
        DataTable GetPicLink(int topNum);

        bool LinkInsert(Link link);

        bool LinkUpdate(Link link);
        bool LinkDelete(int linkID);

        bool SwitchLink(Link l, string state);
        #endregion

        #region LeaveWord表

        DataTable GetLeaveWord();

        /// <summary>
        /// Several LeaveWord reads take a LeaveWord object as the filter, including
        /// GetLeaveWord(LeaveWord), which returns one DataRow.
        /// </summary>
        DataTable SearchLeaveWord(LeaveWord leaveWord);
        DataTable GetIndexLeaveWord();
        DataTable GetTempLeaveWord(LeaveWord leaveWord);
        DataRow GetLeaveWord(LeaveWord leaveWord);

        bool LeaveWordInsert(LeaveWord leaveWord);

        bool LeaveWordUpdate(LeaveWord leaveWord);
        bool LeaveWordDelete(int id);
        #endregion

        #region Config表

        /// <summary>
        /// Configuration is read as one DataRow with no key and written back through one Config
        /// object.
        /// </summary>
        DataRow GetConfigInfo();

        bool ConfigUpdate(Config config);
        #endregion

        #region Comment表

        DataTable GetComment();

        DataRow GetComment(int commentID);

        DataTable GetCommentAndGoods();

        DataTable SearchComment(Comment comment);

        bool CommentInsert(Comment comment);

        DataTable GetCommentForGoods(int goodsID);

        bool CommentUpdate(Comment comment);

        bool CommentDelete(int commentID);
        #endregion

        #region ArticleClass 文章分类

        DataTable GetArticleClass();
        DataRow GetArticleClass(int classID);
        DataTable GetArticleChildClasses(int parentID);
        DataTable GetArticleClassList(int classID);

        bool ArticleClassInsert(ArticleClass arc);

        bool ArticleClassUpdate(ArticleClass arc);
        /// <summary>
        /// Delete and Compositor take the whole ArticleClass, where most deletes in this interface
        /// take an int.
        /// </summary>
        bool ArticleClassDelete(ArticleClass arc);
        bool ArticleClassCompositor(ArticleClass arc);
        #endregion

        #region Article表 文章内容

        bool ArticleInsert(Article ar);
        bool ArticleUpdate(Article ar);
        bool ArticleDelete(Article ar);
        /// <summary>
        /// Takes the class filter as the string classIDStr, not an int, plus a title and paging
        /// values.
        /// </summary>
        PageDataSource GetArticles(string title, string classIDStr, int pageSize, int currentPage);
        DataRow GetArticle(int articleID);
        /// <summary>
        /// SwitchArticle takes only the Article, with no state string, unlike the other Switch
        /// methods.
        /// </summary>
        void SwitchArticle(Article ar);

        #endregion

        DataTable GetCarrierTotal(int _feederID);
        bool SetCarrierOrderForm(int _feederID);

        /// <summary>
        /// Start and end times are strings here, but the detail call below takes carrierTime as a
        /// DateTime, so callers convert between the two.
        /// </summary>
        DataTable GetCarrierHistory(int _feederID, string startTime, string endTime);

        DataTable GetCarrierHistoryDetail(int _feederID, DateTime carrierTime);

        DataRow GetMailQueue(int mailQueueID);
        bool MailQueueInsert(MailQueue mq);
        bool MailQueueUpdate(MailQueue mq);
        bool MailQueueDelete(int mailQueueID);
        /// <summary>
        /// Takes topNumber as the row limit, where the other queue methods take one mailQueueID.
        /// </summary>
        DataTable GetMailQueues(int topNumber);

        #region MailTemplate表 ...

        bool MailTemplateInsert(MailTemplate mt);
        bool MailTemplateUpdate(MailTemplate mt);
        bool MailTemplateDelete(int id);
        DataTable GetMailTemplates();
        #endregion

        /// <summary>
        /// GetEmailType has int and string overloads and none that takes the enum, so an EmailTypes
        /// value must be cast to int or converted to string first.
        /// </summary>
        DataTable GetAllEmailTypes();
        DataRow GetEmailType(int _id);
        DataRow GetEmailType(string _emailType);
        bool EmailFormatUpdate(EmailFormat ef);

        #region GoodsProvider 供应商/销售组

        DataTable GetGoodsProvider();

        DataRow GetGoodsProvider(int goodsProviderID);

        bool GoodsProviderInsert(GoodsProvider gp);
        bool GoodsProviderUpdate(GoodsProvider gp);
        bool GoodsProviderDelete(int goodsProviderID);

        /// <summary>
        /// One member returns the count as an int and the other returns the rows as a DataTable.
        /// </summary>
        int GoodsProviderGetEncryptCount();

        DataTable GoodsProviderGetEncrypt();
        #endregion

        #region Navigation 置顶导航

        DataTable GetNavigation();
        DataRow GetNavigation(int navigationID);
        bool NavigationInsert(Navigation navigation);
        bool NavigationUpdate(Navigation navigation);
        bool NavigationDelete(int navigationID);
        bool SwitchNavigation(Navigation navigation, string state);
        #endregion

        #region TemplateClass 模板分类

        /// <summary>
        /// Template classes can be looked up by ID or name, each giving one DataRow, or listed by
        /// use or in full.
        /// </summary>
        DataRow GetTemplateClassByID(int templateClassID);

        DataRow GetTemplateClassByName(string _name);

        DataTable GetTemplateClassByUse();

        DataTable GetAllTemplateClass();

        bool TemplateClassUpdate(TemplateClass tc);

        bool TemplateClassInsert(TemplateClass tc);
        bool TemplateClassDelete(int templateClassID);
        bool SwitchTemplateClass(TemplateClass tc, string _state);
        #endregion

        #region Help表

        DataTable GetHelp();

        DataTable GetClassHelps(int classID);

        DataRow GetHelp(int helpID);

        DataTable GetHelpClassAndHelp();

        bool HelpInsert(Help h);

        bool HelpUpdate(Help h);
        DataTable SearchHelp(Help h);
        bool HelpDelete(int helpID);
        /// <summary>
        /// HelpDeleteClass here and HelpClassDelete in the HelpClass group are separate members, so
        /// check which one a call site uses.
        /// </summary>
        bool HelpDeleteClass(int helpClassID);
        #endregion

        #region HelpClass表

        DataTable GetHelpClass();

        DataRow GetHelpClass(int classID);
        bool HelpClassDelete(int classID);
        /// <summary>
        /// _listCount sets how many help classes come back.
        /// </summary>
        DataTable GetHelpClassTop(int _listCount);

        bool HelpClassInsert(HelpClass hc);

        bool HelpClassUpdate(HelpClass hc);
        bool SwitchHelpClass(HelpClass hc, string state);
        #endregion

        #region SendMethod表
        DataTable GetSendMethod();

        /// <summary>
        /// SendMethodInsert always needs a SendMethodCustom next to the SendMethod, while
        /// SendMethodUpdate exists both with and without it.
        /// </summary>
        bool SendMethodInsert(SendMethod sm, SendMethodCustom smc);
        bool SendMethodUpdate(SendMethod sm);
        bool SendMethodUpdate(SendMethod sm, SendMethodCustom smc);

        bool SendMethodDelete(SendMethod sm);
        bool SwitchSendMethod(SendMethod sm, string state);
        DataRow GetSendMethod(int sendMethodID);
        /// <summary>
        /// Keyed by the same sendMethodID as GetSendMethod(int).
        /// </summary>
        DataRow GetSendMethodCustom(int sendMethodID);

        #endregion

        #region  Payment表


        bool PaymentInsert(Payment pm);

        #region OnlinePay ...

        //在线支付...
        DataRow GetOnlinePay(string onlineState);

        bool PaymentUpdate(Payment pm);

        bool PaymentDelete(int id);

        DataTable GetPayment();

        /// <summary>
        /// GetPayment(true) selects the bool overload, which returns a DataTable, while
        /// GetPayment(1) selects the int overload, which returns one DataRow.
        /// </summary>
        DataTable GetPayment(bool state);

        DataRow GetPayment(int paymentID);

        bool SwitchPayment(Payment pm, string state);

        /// <summary>
        /// GetOnlinePay has four overloads, taking a string, nothing, an int or a bool; only the
        /// string and int forms return a DataRow.
        /// </summary>
        DataTable GetOnlinePay();

        DataRow GetOnlinePay(int onlinePayID);

        DataTable GetOnlinePay(bool state);

        bool OnlinePayUpdate(OnlinePay op);

        #endregion

        #endregion

        #region Consignee 配送地址
        DataTable GetConsignee();
        /// <summary>
        /// Returns a DataView per user, and GetConsigneeDataTable returns a DataTable capped by
        /// topNum.
        /// </summary>
        DataView GetConsigneeDataView(int userID);
        DataRow GetConsigneeByID(int consigneeID);
        DataRow GetConsigneeByName(string consigneeName);
        bool ConsigneeInsert(Consignee c);
        DataRow GetLastConsignee(int userID);
        DataTable GetConsigneeDataTable(int userID, int topNum);
        bool ConsigneeUpdate(Consignee c);
        bool ConsigneeDelete(int consigneeID);
        #endregion

        #region Favorite表

        DataTable GetFavorite();
        DataTable GetFavoriteByUserID(int userID);
        DataRow GetFavorite(int favoriteID);
        bool FavoriteInsert(Favorite f);
        bool FavoriteUpdate(Favorite f);
        bool FavoriteDelete(int id);
        #endregion

        #region Advertisement 广告

        /// <summary>
        /// InitAdvertisementInfo has four overloads told apart by argument: none, bool, int (one
        /// DataRow) and string keyFlag.
        /// </summary>
        DataTable InitAdvertisementInfo();
        DataTable InitAdvertisementInfo(bool isShowed);
        /// <summary>
        /// Takes only the ad ID, with no state argument.
        /// </summary>
        void AdvertisementSwitchIsShow(int adID);
        DataRow InitAdvertisementInfo(int id);
        DataTable InitAdvertisementInfo(string keyFlag);
        bool AdvertisementInsert(Advertisement ad);
        bool AdvertisementUpdate(Advertisement ad);
        bool AdvertisementDelete(int id);
        #endregion
        #region OrderForm 订单

        DataTable GetOrderForm();
        /// <summary>
        /// Takes the goods IDs as a string[] next to the OrderForm.
        /// </summary>
        bool OrderFormInsert(OrderForm of, string[] goodsids);
        bool OrderFormUpdate(OrderForm of);

        bool OrderFormDelete(OrderForm of);
        #region  统计 ...

        DataTable GetOrderStat(int _state, int year, int month);

        /// <summary>
        /// Takes a list count plus year, month and day.
        /// </summary>
        DataTable GetOrderGoodsStat(int _countList, int _year, int _month, int _day);

        DataRow GetOrderSum(int year, int month);

        #endregion
        DataTable OrderFormSearch(OrderForm of);

        DataRow GetOrderForm(int orderID);
        /// <summary>
        /// GetOrderForm finds one order by int ID or by string order number.
        /// </summary>
        DataRow GetOrderForm(string orderNumber);

        /// <summary>
        /// Returns a decimal for one state between two DateTime bounds.
        /// </summary>
        decimal GetOrderFormMoney(int state, DateTime d1, DateTime d2);

        DataTable GetOrderFormDetail(string OrderFormNum);
        DataTable GetOrderFormDetailAndGoodsProvider(string OrderFormNum);
        /// <summary>
        /// This OrderFormSearch overload adds a userID in front of the OrderForm filter.
        /// </summary>
        DataTable OrderFormSearch(int userID, OrderForm orderForm);

        DataRow GetOrderCount();

        #endregion

        #region Files文件信息表

        /// <summary>
        /// GetFileForRow is overloaded by int ID, by path, or by path and name; ExistFile mirrors
        /// the path-and-name and SFile forms.
        /// </summary>
        DataRow GetFileForRow(int fileID);
        DataRow GetFileForRow(string filePath);
        DataRow GetFileForRow(string filePath, string fileName);
        /// <summary>
        /// isCheck is a flag passed with the SFile on insert.
        /// </summary>
        bool AddFile(SFile sf, bool isCheck);
        bool FileUpdate(SFile sf);
        bool FileDelete(SFile sf);
        bool FileDelete(int fileID);
        bool ExistFile(string filePath, string fileName);

        bool ExistFile(SFile sf);

        /// <summary>
        /// Takes the order string, a folder, the isSplitNull flag and paging values.
        /// </summary>
        PageDataSource GetFileList(string orderBy, string folder, bool isSplitNull, int pageSize, int currentPage);

        #endregion

        #region 文件系统总大小

        double GetFilesSize();

        DataTable GetImgDirectorys();

        #endregion

        #region 系统信息

        /// <summary>
        /// Returns a bare int array; which index holds which figure is set by the implementation.
        /// </summary>
        int[] GetShopInfo();

        #endregion

        #region 表的创建

        /// <summary>
        /// Schema methods take table and column names as strings, and column types as text in type.
        /// </summary>
        bool CheckHaveTable(string tableName);
        /// <summary>
        /// This overload takes a typeName array for the column types; the two-argument form takes
        /// no types.
        /// </summary>
        bool CreateTable(DataTable dt, string idName, string[] typeName);
        bool CreateTable(DataTable dt, string idName);
        bool AlterTable(string tableName, string columnName, string type);

        bool AddColumnToTable(string tableName, string columnName, string type);

        bool DropColumnFromTable(string tableName, string columnName, string type);

        bool DropTable(string tableName);

        #endregion

        #region GoodsExtend扩展信息表

        DataRow GetGoodsExtend(string name);
        DataRow GetGoodsExtend(int id);
        /// <summary>
        /// GoodsExtend writes return void, unlike most writes here, so they give no bool result to
        /// check.
        /// </summary>
        void GoodsExtendInsert(GoodsExtend goodsExtend);

        void GoodsExtendUpdate(GoodsExtend goodsExtend);

        void GoodsExtendDelete(GoodsExtend goodsExtend);
        DataTable GetAllExtend();
        DataTable GetSearchEnabledExtend();
        bool SwitchGoodsExtend(GoodsExtend goodsExtend, string state);

        #endregion

        #region UserHabit用户访问习惯

        DataRow GetUserHabit(int id);

        /// <summary>
        /// UserHabit writes return void too, and the type is written out by namespace.
        /// </summary>
        void UserHabitInsert(Components.Business.UserHabits.UserHabit uh);

        void UserHabitUpdate(Components.Business.UserHabits.UserHabit uh);

        void UserHabitDelete(Components.Business.UserHabits.UserHabit uh);

        #endregion

        #region UserGroup 会员分组

        /// <summary>
        /// InitUserGroup finds one group by int ID or by name.
        /// </summary>
        DataRow InitUserGroup(int groupID);

        DataRow InitUserGroup(string groupName);

        bool UserGroupInsert(UserGroup group);

        bool UserGroupUpdate(UserGroup group);

        bool DeleteUserGroup(int id);

        /// <summary>
        /// GetUsersCount(groupID) counts one group's users and is a different member from
        /// GetUserCount() with no arguments.
        /// </summary>
        int GetUsersCount(int groupID);

        DataTable GetAllUserGroups();
        DataTable GetGroupMembers(UserGroup group);

        #endregion

        #region UserDetail表 网站会员的资料...

        /// <summary>
        /// Member details are found by user ID or by email, each as one DataRow.
        /// </summary>
        DataRow GetUserDetail(int userID);

        DataRow GetUserDetail(string email);

        bool UserDetailInsert(UserDetail ud);

        bool UserDetailUpdate(UserDetail ud);

        #endregion

        #region UserControl

        DataRow GetUserControl(int id);

        DataTable GetUserControls();

        bool UserControlInsert(UserControl uc);

        bool UserControlUpdate(UserControl uc);

        bool UserControlDelete(int id);

        #endregion

        #region Attribute ...

        DataRow GetUserControlAttribute(int attributeID);
        DataTable GetUserControlAttributes(int userControlID);
        DataTable GetUserControlAttributes();

        /// <summary>
        /// Attribute is written with its namespace because System.Attribute is also in scope
        /// through using System.
        /// </summary>
        bool UserControlAttributeInsert(Components.Business.Control.Attribute uc);
        bool UserControlAttributeUpdate(Components.Business.Control.Attribute uc);
        bool UserControlAttributeDelete(int id);

        #endregion

        #region BasicControl
        /// <summary>
        /// One control by controlID, the controls of one user control, or all of them.
        /// </summary>
        DataRow GetControlOfUserControl(int controlID);
        DataTable GetControlsOfUserControl(int userControlID);
        DataTable GetControlsOfUserControl();

        bool ControlOfUserControlInsert(BasicControl uc);
        bool ControlOfUserControlUpdate(BasicControl uc);
        bool ControlOfUserControlDelete(int id);
        #endregion

        #region Research表

        DataTable GetResearch();
        DataRow GetResearch(int _id);
        bool ResearchInsert(Research rs);
        bool ResearchUpdate(Research rs);
        int GetResearchItemCount(int _ID);
        /// <summary>
        /// ResearchUpdateForInc takes IDs as one string, while ResearchUpdateForIncBySelf takes a
        /// single int.
        /// </summary>
        bool ResearchUpdateForInc(string ids);
        bool ResearchUpdateForIncBySelf(int _id);
        bool ResearchUpdateForIsShow(Research rs);
        bool ResearchDelete(int id);
        #endregion

        #region ResearchItem表

        DataTable GetResearchItemByResearchID(int _id);
        DataTable GetAllResearchItem();
        DataTable GetResearchItemByIsShow(int _id);
        /// <summary>
        /// Takes no arguments and returns one DataRow.
        /// </summary>
        DataRow GetCurrentResearch();

        #endregion

        #region 促销
        //促销类型表数据访问及修改---------------  
        DataTable GetSalesPromotions();
        DataRow GetSalesPromotion(int id);
        bool SalesPromotionInsert(SalesPromotion sp);
        bool SalesPromotionUpdate(SalesPromotion sp);
        bool SalesPromotionDelete(int id);
        /// <summary>
        /// Returns an int count, with no arguments.
        /// </summary>
        int GetSalesPromotionCountByEnabledAndIsAllGoods();

        DataTable GetGiftCertificates();
        DataRow GetGiftCertificate(int id);
        /// <summary>
        /// A gift certificate can be found by int id or by its string number.
        /// </summary>
        DataRow GetGiftCertificate(string number);
        bool GiftCertificateInsert(GiftCertificate gc);
        bool GiftCertificateUpdate(GiftCertificate gc);
        bool GiftCertificateDelete(int id);

        bool GCRemoveUser(int gcid, int userID);
        /// <summary>
        /// actication is a bool passed when a user is added to a certificate.
        /// </summary>
        bool GCAddUser(int gcid, int userID, bool actication);
        DataTable GetUserGiftCertificate(int userID);
        /// <summary>
        /// BySPID puts SPType first, while the SPIDs and SPRIDs forms put spType last; both
        /// arguments here are ints, so a swapped call still compiles.
        /// </summary>
        DataTable GetSalesPromotionResultsBySPID(int SPType, int spID);
        DataTable GetSalesPromotionResultsBySPIDs(string SPIDs, int spType);
        DataTable GetSalesPromotionResultsBySPRIDs(string sprIDs, int spType);
        DataRow GetSalesPromotionResult(int sprID);
        /// <summary>
        /// Two int parameters, unlike GetSalesPromotionResult(int sprID), which takes one.
        /// </summary>
        DataRow GetSalesPromotionResult(int spid, int promotionResult);
        bool SalesPromotionResultInsert(SalesPromotionResult spr);
        bool SalesPromotionResultUpdate(SalesPromotionResult spr);
        bool SalesPromotionResultDelete(int id);

        #endregion

        #region ResearchItem表
        /// <summary>
        /// A second region with the ResearchItem name holds the single-row read and the writes.
        /// </summary>
        DataTable GetResearchItem();

        DataRow GetResearchItem(int id);
        bool ResearchItemInsert(ResearchItem ri);

        bool ResearchItemUpdate(ResearchItem ri);

        bool ResearchItemDelete(int id);
        bool SwitchResearchItem(ResearchItem ri, string state);
        #endregion

        #region 站内信

        //发送SiteMessage...

        bool SiteMessageInsert(SiteMessage sm);

        bool SiteMessageUpdate(SiteMessage sm);

        bool SiteMessageDelete(int messageID);

        /// <summary>
        /// Returns an int for the user uID.
        /// </summary>
        int GetUserNewMessage(int uID);

        //查询SiteMessage...

        DataRow GetSiteMessage(int messageID);

        DataTable GetSiteMessages(int parentID);

        /// <summary>
        /// Two bool filters, isOnlyNew and isOnlyNoreply, narrow the received list.
        /// </summary>
        DataTable GetUserRecivedSiteMessage(int uID, bool isOnlyNew, bool isOnlyNoreply);

        DataTable GetUserSendedSiteMessage(int uID);

        #endregion

        #region 网络聊天

        //CustomerServiceIM的增删改
        bool CustomerServiceIMInsert(CustomerServiceIM csIM);

        bool CustomerServiceIMUpdate(CustomerServiceIM csIM);

        bool CustomerServiceIMDelete(int id);

        //通过ID值查询CustomerServiceIM
        DataRow GetCSIM(int id);
        /// <summary>
        /// Filters the list by the isShow flag.
        /// </summary>
        DataTable GetAllCSIM(bool isShow);

        #endregion

    }

}
