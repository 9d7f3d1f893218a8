/*
 * Enumerates admin permission areas with explicit values 0 through 22, so each name keeps its
 * number even if members are reordered, e.g. AdminMedia always casts to 22.
 */
namespace FenbeNor.Components.Business
{
    public enum AuthorityName
    {
        AdminGood = 0,
        AdminGoodClass = 1,
        AdminOrder = 2,
        AdminUser = 3,
        AdminUserGroup = 4,
        AdminAdministrator = 5,
        BaseInfoSetting = 6,
        SendMethod = 7,
        PayMethod = 8,
        AdminBulletin = 9,
        AdminHelp = 10,
        AdminLeaveWord = 11,
        AdminTemplate = 12,
        FriendLink = 13,
        AdminExtend = 14,
        AdminDataBase = 15,
        AlterPassword = 16,
        AdminArticle = 17,
        AdminArticleClass = 18,
        AdminCache = 19,
        AdminStat = 20,
        AdminResearch = 21,
        AdminMedia = 22
    }
}
