/*
 * Names the basic shop settings with explicit values 0 through 64 and no gaps, so a stored integer
 * casts back to one name, e.g. (BasicConfigNames)13 is ShopOnOff.
 */
using System;

namespace FenbeNor.Components.Business.Configs
{
    public enum BasicConfigNames
    {
        ShopName = 0,
        ShopUrl = 1,
        ShopPrincipal = 2,
        Telephone = 3,
        Email = 4,
        Logo = 5,
        Copyright = 6,
        IndexTitle = 7,
        IndexDescription = 8,
        IndexMetaKeywords = 9,
        SmtpServerName = 10,
        SmtpUserName = 11,
        SmtpPassword = 12,
        ShopOnOff = 13,
        OffReason = 14,
        EmailNotify = 15,
        EmailHide = 16,
        /// <summary>
        /// The watermark settings take the unbroken run 17 through 25, from IsOpenWaterMark to
        /// WaterSize.
        /// </summary>
        IsOpenWaterMark = 17,
        WaterType = 18,
        WaterString = 19,
        WaterImage = 20,
        WaterPosition = 21,
        WaterTransparence = 22,
        WaterFont = 23,
        WaterColor = 24,
        WaterSize = 25,
        IndexBulletinCount = 26,
        IndexRecommendGoodsCount = 27,
        IndexRecentGoodsCount = 28,
        IndexSaleGoodsCount = 29,
        SearchPageSize = 30,
        GoodsPhotoWidth = 31,
        GoodsPhotoHeight = 32,
        ProcessLackGoods = 33,
        ImageFilesSize = 34,
        DataFilesSize = 35,
        AllFilesSize = 36,
        UpdateFileSizePeriods = 37,
        LastUpdateFileSizeTime = 38,
        HaveNewVertion = 39,
        LastCheckNewVersionTime = 40,
        CheckNewVertionPeriods = 41,
        LastBuildMapTime = 42,
        BuildMapPeriods = 43,
        /// <summary>
        /// WaterImagePosition is 44 and WaterPosition is 21, so they are two separate keys, not
        /// aliases.
        /// </summary>
        WaterImagePosition = 44,
        VisiteCountState = 45,
        VisiteCountText = 46,
        Version = 47,
        EnableRewrite = 48,
        QQListString = 49,
        UploadFileRename = 50,
        IsFillPhoto = 51,
        FillPhotoColor = 52,
        CacheConfig = 53,
        MailSendMethod = 54,
        ShowStat = 55,
        CertAreaName = 56,
        CyvoriaLink = 57,
        ShopGoodsType=58,
        EnabledSEO = 59,
        UrlWriteCount = 60,
        payCertPassword = 61,
        StatisticCodeSwitch = 62,
        StatisticCode = 63,
        /// <summary>
        /// needLogin, 64, is the highest value; Enum.IsDefined returns false for 65 or for any
        /// negative number.
        /// </summary>
        needLogin = 64
    }

}
