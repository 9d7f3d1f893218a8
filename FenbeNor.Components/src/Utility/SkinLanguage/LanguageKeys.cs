/*
 * Names the entries of a language pack as one enum, grouped by a page or feature prefix before the
 * first underscore. Members have no explicit values, so each one's number comes from its position
 * in the list.
 */
namespace FenbeNor.Components.Utility.SkinLanguage {
    /// <summary>
    /// 语言包的关键字
    /// </summary>
    public enum LanguageKeys {
        /// <summary>
        /// The first member is 0 and each later one is one more than the previous, so
        /// Login_Error_Password is 1 and GoodsList_NoGoods is 2. Inserting or reordering members
        /// shifts every number after that point, so any code that stores or casts these as integers
        /// would then land on a different key.
        /// </summary>
        Login_Inexistent_Email,
        Login_Error_Password,
        GoodsList_NoGoods,
        Login_Empty_Email,
        Login_BadFormat_Email,
        Login_Empty_Password,
        Member_OrderList_PageTitle,
        Member_OrderList_EmptyOrderCode,
        Member_OrderList_Empty,
        Member_OrderList_SearchOrderEmpty,
        Member_OrderList_Cancel_Order,
        Member_OrderList_ViewOrderText,
        Member_OrderDetail_PageTitle,
        Member_ConsigneeDetail_PageTitle,
        Member_ConsigneeList_Empty,
        Member_ConsigneeList_Delete,
        Member_ConsigneeList_EditButton_Alt,
        Member_EditConsignee_EditButtonText,
        Member_EditConsignee_PageTitle,
        Member_EditConsignee_EditSuccess,
        Member_Register_PageTitle,
        Member_Register_VerifyCodeError,
        Member_Register_SuccessText,
        Member_Register_SuccessPageTitle,
        Member_Login_PageTitle,
        Member_Favorite_PageTitle,
        Member_FavoriteList_Empty,
        Member_FavoriteList_ConfirmDelete,
        Member_Password_PageTitle,
        Member_Password_Error,
        Member_EditEmail_PageTitle,
        Member_EditEmail_ExistEmail,
        Member_RepossessPassword_PageTitle,
        Member_RepossessPassword_Appellation,
        Member_RepossessPassword_EmailTitle,
        Member_RepossessPassword_EmailBody,               
        Member_GiftCertificate_NumberError,
        Member_GiftCertificate_Activation,
        Member_GiftCertificate_NoActivation,
        /// <summary>
        /// The _1 and _2 suffixes make two separate keys with consecutive values (39 and 40), not
        /// one key with variants.
        /// </summary>
        Member_OrderInfo_UsedGCMoney_1,
        Member_OrderInfo_UsedGCMoney_2,
        Member_OrderInfo_DiscountInfo_1,
        Member_OrderInfo_payed,
        SiteMessage_SendSuccess,
        SiteMessage_Del,
        SiteMessage_DelSuccess,
        SiteMessage_Shophost,
        SiteMessage_SendTo,
        SiteMessage_ComeFrom,
        GoodsCenter_Title,
        ShowGoods_NotHaveIntroduction,
        ShowGoods_NotHaveComment,
        ShowGoods_CommentSuccess,
        ShowGoods_LackGoods,
        ShowGoods_IsPresent,
        ShowGoods_Reply,

        /// <summary>
        /// Blank lines and comments only group members visually; numbering carries on, so
        /// ShowGoods_Reply is 55 and ShopCart_ClearShopCart is 56.
        /// </summary>
        ShopCart_ClearShopCart,
        ShopCart_DelGoods,
        ShopCart_Present,
        ShopCart_GoodsAmountErrorMessage,
        ShopCart_GoodsAmountOvertopErrorMessage,
        ShopCart_Discount,
        ShopCart_PresentGiftCertificateInfo_1,
        Payment_Default,

        OrderInfo_GoodsDiscountInfo_1,
        OrderInfo_GCInfo_1,

        HelpCenter_PageTitle,
        HelpCenter_NotHaveHelp,

        LeaveWord_PageTitle,
        LeaveWord_List_Empty,
        LeaveWord_DefaultAuthor,
        LeaveWord_ReplyName,
        LeaveWord_Success,

        //文章列表页
        Bulletin_PageTitle,
        Bulletin_List_Empty,

        SearchGoodsResult_PageTitle,
        SeniorSearchGoods_PageTitle,

        //分页信息
        Page_FirstPage,
        Page_PrePage,
        Page_NextPage,
        Page_LastPage,
        Page_GoToPage,
        Page_RecordCount,
        Page_PageLocation,
        Page_DropDownListText,
        //状态码转换 关键字
        OrderStates,
        OnlinePayStates,
        //网上支付失败页面
        OnlinePayError,
        //顾客调研问卷
        ResearchThanks,
        //促销商品页
        PromotionGoods_PromotionName,
        /// <summary>
        /// This last member is 90, with 91 members in all. Adding new keys after it leaves every
        /// existing value unchanged.
        /// </summary>
        PromotionGoods_Info
    }
}
