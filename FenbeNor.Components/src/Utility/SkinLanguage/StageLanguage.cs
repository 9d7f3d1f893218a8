/*
 * Supplies the storefront's display texts for one skin. The constructor first fills a table with
 * built-in Chinese defaults, then lets message entries in a language.config file in the skin's
 * template folder override them, and finally copies each known key into a public string field. The
 * messages Hashtable is the one source of values during construction. The order defaults, then
 * file, then field copy is required: the file only adds or replaces entries, and the field copy
 * reads every key it needs from the table. After construction the fields and the table are
 * separate, so changing Messages later does not alter any field. Current looks up an instance in
 * the cache by the configured template name and builds and stores one when none is found.
 */
using System;
using System.Xml;
using System.Collections;
namespace FenbeNor.Components.Utility.SkinLanguage
{
    /// <summary>
    /// 模板语言,可支持模板的多语言处理
    /// </summary>
	public class StageLanguage
	{
        #region 属性
        /// <summary>
        /// 模板配置文件
        /// </summary>
        public static string ConfigFileName = "language.config";

        /// <summary>
        /// Skin built in the constructor from the skin name. It supplies TemplatePath, from which
        /// the config file path is derived, so it must be set before the config is read.
        /// </summary>
        private CYVORIASkin currentSkin;

        /// <summary>
        /// Set only when the config file does not exist. A file that exists but fails to parse
        /// leaves it false. Exposed through HaveError.
        /// </summary>
        private bool haveError;
        /// <summary>
        /// Each public text field starts as an empty string and is overwritten by IntitMessage
        /// during construction with the table value for its key. An empty string remains only if
        /// the config file sets that key's value to an empty string.
        /// </summary>
        public string Login_Inexistent_Email="";
        public string Login_Error_Password = "";
        public string GoodsList_NoGoods = "";
        public string Login_Empty_Email = "";
        public string Login_BadFormat_Email = "";
        public string Login_Empty_Password = "";

        public string Member_OrderList_PageTitle = "";
        public string Member_OrderList_EmptyOrderCode = "";
        public string Member_OrderList_Empty="";
        public string Member_OrderList_SearchOrderEmpty="";
        public string Member_OrderList_Cancel_Order = "";
        public string Member_OrderList_ViewOrderText = "";

        public string Member_OrderDetail_PageTitle = "";

        public string Member_ConsigneeDetail_PageTitle = "";

        public string Member_ConsigneeList_Empty = "";
        public string Member_ConsigneeList_Delete = "";
        public string Member_ConsigneeList_EditButton_Alt = "";

        public string Member_EditConsignee_EditButtonText = "";

        public string Member_EditConsignee_PageTitle = "";
        public string Member_EditConsignee_EditSuccess = "";

        public string Member_Register_PageTitle = "";
        public string Member_Register_VerifyCodeError = "";
        public string Member_Register_SuccessText = "";
        public string Member_Register_SuccessPageTitle = "";

        public string Member_Login_PageTitle = "";

        public string Member_Favorite_PageTitle="";
        public string Member_FavoriteList_Empty = "";
        public string Member_FavoriteList_ConfirmDelete = "";

        public string Member_Password_PageTitle="";
        public string Member_Password_Error = "";

        public string Member_EditEmail_PageTitle="";
        public string Member_EditEmail_ExistEmail = "";

        public string Member_RepossessPassword_PageTitle="";
        public string Member_RepossessPassword_Appellation = "";
        public string Member_RepossessPassword_EmailTitle = "";
        public string Member_RepossessPassword_EmailBody = "";


        public string Member_GiftCertificate_NumberError="";
        public string Member_GiftCertificate_Activation="";
        public string Member_GiftCertificate_NoActivation = "";
        public string Member_OrderInfo_UsedGCMoney_1="";
        public string Member_OrderInfo_UsedGCMoney_2 = "";
        public string Member_OrderInfo_DiscountInfo_1 = "";
        public string Member_OrderInfo_payed = "";

        public string SiteMessage_SendSuccess = "";
        public string SiteMessage_Del = "";
        public string SiteMessage_Shophost = "";
        public string SiteMessage_SendTo = "";
        public string SiteMessage_ComeFrom = "";
        public string SiteMessage_DelSuccess = "";

        public string GoodsCenter_Title = "";

        public string ShowGoods_NotHaveIntroduction = "";
        public string ShowGoods_NotHaveComment = "";
        public string ShowGoods_CommentSuccess = "";
        public string ShowGoods_LackGoods = "";
        public string ShowGoods_IsPresent = "";
        public string ShowGoods_Reply = "";

        public string ShopCart_ClearShopCart = "";
        public string ShopCart_DelGoods = "";
        public string ShopCart_Present = "";
        public string ShopCart_GoodsAmountErrorMessage="";
        public string ShopCart_GoodsAmountOvertopErrorMessage = "";
        public string ShopCart_Discount = "";
        public string ShopCart_PresentGiftCertificateInfo_1 = "";

        public string Payment_Default = "";

        public string OrderInfo_GoodsDiscountInfo_1 = "";
        public string OrderInfo_GCInfo_1 = "";

        public string HelpCenter_PageTitle = "";
        public string HelpCenter_NotHaveHelp = "";

        public string LeaveWord_PageTitle = "";
        public string LeaveWord_List_Empty = "";
        public string LeaveWord_DefaultAuthor = "";
        public string LeaveWord_ReplyName = "";
        public string LeaveWord_Success = "";

        public string Bulletin_PageTitle = "";
        public string Bulletin_List_Empty = "";

        public string SearchGoodsResult_PageTitle = "";
        public string SeniorSearchGoods_PageTitle = "";



        public string Page_FirstPage = "";
        public string Page_PrePage = "";
        public string Page_NextPage = "";
        public string Page_LastPage = "";
        public string Page_GoToPage = "";
        public string Page_RecordCount = "";
        public string Page_PageLocation = "";
        public string Page_DropDownListText = "";
        /// <summary>
        /// Filled from the key OrderStates, with a final s that the field name lacks. The default
        /// value is a single string of six state names separated by '|', kept here unsplit.
        /// </summary>
        public string OrderState = "";
        public string OnlinePayStates = "";
        public string OnlinePayError = "";

        public string ResearchThanks = "";
        public string PromotionGoods_PromotionName = "";
        public string PromotionGoods_Info = "";

        /// <summary>
        /// Key-to-text table used across the construction steps: InitDefaultMessage creates and
        /// fills it, the config loop overwrites entries, and IntitMessage reads it. The Hashtable
        /// uses the default comparer, so keys are case-sensitive; a config key must match exactly,
        /// e.g. Login_Error_Password rather than login_error_password.
        /// </summary>
        private Hashtable messages = null;
        #endregion

        #region 构造函数
        /// <summary>
        /// 实例化一个模板类
        /// </summary>
        /// <param name="skinName"> 皮肤名称</param>
        public StageLanguage(string skinName)
        {
            // Assigned before InitXMLFileConifg because the config path is computed from
            // CurrentSkin.TemplatePath.
            currentSkin = new CYVORIASkin( skinName);
            // Runs inside the constructor, so any exception rethrown while loading escapes
            // construction and no instance is returned.
            InitXMLFileConifg();
        }

        /// <summary>
        /// Builds the text table and fills the fields. A missing file keeps all defaults and sets
        /// haveError. A malformed file keeps all defaults, writes the parser message into the
        /// current response, and rethrows only in debug mode. A well-formed file whose element is
        /// not named root, or that has no message children, also keeps all defaults.
        /// </summary>
        private void InitXMLFileConifg()
        {
            // ConfigFileName is read at this moment, so assigning the static later affects only
            // instances built afterwards.
            string path = ConfigFileFullPath;
            // Defaults are loaded first so the keys IntitMessage reads are present even when the
            // file is absent or lists only some keys.
            if(messages == null)
            {
                InitDefaultMessage();
            }
            if (Business.SFile.ExistsFile(path))
            {
                XmlDocument xd = new XmlDocument();
                // With no resolver, external DTDs and entities referenced by the file are not
                // fetched during Load.
                xd.XmlResolver = null;
                bool hashError = false;
                // Only XmlException is caught. Other failures from Load, such as I/O errors,
                // propagate out of the constructor in every mode.
                try{xd.Load(path);}
                catch(System.Xml.XmlException ex)
                {
                    // The parser message is written to the response in every mode, before the
                    // edit-template and debug checks run.
                    Sit.Current.Response.Write(ex.Message + "<br>");
                    hashError = true;
                    if(Sit.IsEditTemplate)
                        Sit.Write(path+"文件出错<br>"+ex.Message);
                    if(Sit.IsDebug)
                    {
                        // In debug mode the exception leaves the constructor, so Current never
                        // reaches AddCache and no instance is stored for this template.
                        throw;
                    }
                }
                // A parse failure skips the override loop entirely, so a file with a single
                // malformed tag contributes no overrides at all.
                if(!hashError)
                {
                    // The indexer returns the first child element named root. A document has only
                    // one element child, so a differently named element yields null and the file's
                    // entries are ignored.
                    XmlElement root = xd["root"];
                    if(root != null)
                    {
                        // The XPath "message" selects only direct message children of root.
                        // Message elements nested deeper, or placed under another element, are not
                        // read.
                        System.Xml.XmlNodeList nodes = root.SelectNodes("message");
                        for(int i = 0;i<nodes.Count;i++)
                        {
                            // Every message node needs both a key and a value attribute. If either
                            // is missing, the node is skipped and the default is kept. If a key
                            // appears twice, the later node wins. Keys that no field reads are
                            // still stored and can be reached through Messages.
                            XmlAttribute keyAttr = nodes[i].Attributes["key"];
                            XmlAttribute valueAttr = nodes[i].Attributes["value"];
                            if(keyAttr == null || valueAttr == null)
                                continue;
                            // Values are stored verbatim. An empty value attribute replaces the
                            // default with an empty string.
                            messages[keyAttr.Value] = valueAttr.Value;
                        }
                    }
                }

            }
            else
            {
                // Only a missing file is flagged here. The defaults loaded above still populate
                // the fields.
                haveError = true;
            }

            // Reached whether the file was missing, malformed or applied, so every field receives
            // the default text when no override exists for its key.
            IntitMessage(messages);
        }
        #endregion


        #region 公共属性


        /// <summary>
        /// 语言配置文件是否缺失
        /// </summary>
        public bool HaveError
        {
            get { return haveError; }
        }


        /// <summary>
        /// 按路径获取XML节点
        /// </summary>
        public XmlElement GetXmlElement(XmlDocument xd, string[] path)
        {
            // Walks element names downward from the document. path[0] must name the document
            // element, and each later name must name a child of the previous one. For example,
            // {"root","a","b"} returns the first b under the first a under root. path needs at
            // least one entry because path[0] is read without a check. Not called within this
            // class.
            XmlElement root;
            root = xd[path[0]];
            // The loop stops as soon as a step finds no child with that name, and that null is
            // returned.
            for (int index = 1; index < path.Length && root != null; index++)
            {
                root = root[path[index]];
            }
            return root;
        }

        /// <summary>
        /// Copies table entries into the public fields. Each lookup turns a LanguageKeys member
        /// into its name and calls ToString on the stored value. If a key is absent from ht, the
        /// indexer returns null and the call throws NullReferenceException. The defaults loaded
        /// beforehand are what fill these keys.
        /// </summary>
        void IntitMessage(Hashtable ht)
        {
            // Enum ToString yields the member name, so LanguageKeys.Login_Error_Password becomes
            // "Login_Error_Password", the same string InitDefaultMessage uses as a literal key.
            Login_Inexistent_Email =  ht[LanguageKeys.Login_Inexistent_Email.ToString()].ToString();
            Login_Error_Password = ht[LanguageKeys.Login_Error_Password.ToString()].ToString();
            GoodsList_NoGoods = ht[LanguageKeys.GoodsList_NoGoods.ToString()].ToString();
            Login_Empty_Email = ht[LanguageKeys.Login_Empty_Email.ToString()].ToString();
            Login_BadFormat_Email = ht[LanguageKeys.Login_BadFormat_Email.ToString()].ToString();
            Login_Empty_Password = ht[LanguageKeys.Login_Empty_Password.ToString()].ToString();

            Member_OrderList_PageTitle = ht[LanguageKeys.Member_OrderList_PageTitle.ToString()].ToString();
            Member_OrderList_EmptyOrderCode = ht[LanguageKeys.Member_OrderList_EmptyOrderCode.ToString()].ToString();
            Member_OrderList_Empty = ht[LanguageKeys.Member_OrderList_Empty.ToString()].ToString();
            Member_OrderList_SearchOrderEmpty = ht[LanguageKeys.Member_OrderList_SearchOrderEmpty.ToString()].ToString();
            Member_OrderList_Cancel_Order = ht[LanguageKeys.Member_OrderList_Cancel_Order.ToString()].ToString();
            Member_OrderList_ViewOrderText = ht[LanguageKeys.Member_OrderList_ViewOrderText.ToString()].ToString();

            Member_OrderDetail_PageTitle = ht[LanguageKeys.Member_OrderDetail_PageTitle.ToString()].ToString();

            Member_ConsigneeDetail_PageTitle = ht[LanguageKeys.Member_ConsigneeDetail_PageTitle.ToString()].ToString();
            Member_ConsigneeList_Empty = ht[LanguageKeys.Member_ConsigneeList_Empty.ToString()].ToString();
            Member_ConsigneeList_Delete = ht[LanguageKeys.Member_ConsigneeList_Delete.ToString()].ToString();
            Member_ConsigneeList_EditButton_Alt = ht[LanguageKeys.Member_ConsigneeList_EditButton_Alt.ToString()].ToString();

            Member_EditConsignee_EditButtonText = ht[LanguageKeys.Member_EditConsignee_EditButtonText.ToString()].ToString();

            Member_EditConsignee_PageTitle = ht[LanguageKeys.Member_EditConsignee_PageTitle.ToString()].ToString();
            Member_EditConsignee_EditSuccess = ht[LanguageKeys.Member_EditConsignee_EditSuccess.ToString()].ToString();

            Member_Register_PageTitle = ht[LanguageKeys.Member_Register_PageTitle.ToString()].ToString();
            Member_Register_VerifyCodeError = ht[LanguageKeys.Member_Register_VerifyCodeError.ToString()].ToString();
            Member_Register_SuccessText = ht[LanguageKeys.Member_Register_SuccessText.ToString()].ToString();
            Member_Register_SuccessPageTitle = ht[LanguageKeys.Member_Register_SuccessPageTitle.ToString()].ToString();

            Member_Login_PageTitle = ht[LanguageKeys.Member_Login_PageTitle.ToString()].ToString();

            Member_Favorite_PageTitle= ht[LanguageKeys.Member_Favorite_PageTitle.ToString()].ToString();
            Member_FavoriteList_Empty = ht[LanguageKeys.Member_FavoriteList_Empty.ToString()].ToString();
            Member_FavoriteList_ConfirmDelete = ht[LanguageKeys.Member_FavoriteList_ConfirmDelete.ToString()].ToString();

            Member_Password_PageTitle = ht[LanguageKeys.Member_Password_PageTitle.ToString()].ToString();
            Member_Password_Error = ht[LanguageKeys.Member_Password_Error.ToString()].ToString();

            Member_EditEmail_PageTitle = ht[LanguageKeys.Member_EditEmail_PageTitle.ToString()].ToString();
            Member_EditEmail_ExistEmail = ht[LanguageKeys.Member_EditEmail_ExistEmail.ToString()].ToString();

            Member_RepossessPassword_PageTitle = ht[LanguageKeys.Member_RepossessPassword_PageTitle.ToString()].ToString();
            Member_RepossessPassword_Appellation = ht[LanguageKeys.Member_RepossessPassword_Appellation.ToString()].ToString();
            Member_RepossessPassword_EmailTitle = ht[LanguageKeys.Member_RepossessPassword_EmailTitle.ToString()].ToString();
            Member_RepossessPassword_EmailBody = ht[LanguageKeys.Member_RepossessPassword_EmailBody.ToString()].ToString();

            Member_GiftCertificate_NumberError = ht[LanguageKeys.Member_GiftCertificate_NumberError.ToString()].ToString();
            Member_GiftCertificate_Activation = ht[LanguageKeys.Member_GiftCertificate_Activation.ToString()].ToString();
            Member_GiftCertificate_NoActivation = ht[LanguageKeys.Member_GiftCertificate_NoActivation.ToString()].ToString();

            Member_OrderInfo_UsedGCMoney_1 = ht[LanguageKeys.Member_OrderInfo_UsedGCMoney_1.ToString()].ToString();
            Member_OrderInfo_UsedGCMoney_2 = ht[LanguageKeys.Member_OrderInfo_UsedGCMoney_2.ToString()].ToString();
            Member_OrderInfo_DiscountInfo_1 = ht[LanguageKeys.Member_OrderInfo_DiscountInfo_1.ToString()].ToString();
            Member_OrderInfo_payed = ht[LanguageKeys.Member_OrderInfo_payed.ToString()].ToString();

            SiteMessage_SendSuccess = ht[LanguageKeys.SiteMessage_SendSuccess.ToString()].ToString();
            SiteMessage_Del = ht[LanguageKeys.SiteMessage_Del.ToString()].ToString();
            SiteMessage_DelSuccess = ht[LanguageKeys.SiteMessage_DelSuccess.ToString()].ToString();
            SiteMessage_Shophost = ht[LanguageKeys.SiteMessage_Shophost.ToString()].ToString();
            SiteMessage_SendTo = ht[LanguageKeys.SiteMessage_SendTo.ToString()].ToString();
            SiteMessage_ComeFrom = ht[LanguageKeys.SiteMessage_ComeFrom.ToString()].ToString();

            GoodsCenter_Title = ht[LanguageKeys.GoodsCenter_Title.ToString()].ToString();

            ShowGoods_NotHaveIntroduction = ht[LanguageKeys.ShowGoods_NotHaveIntroduction.ToString()].ToString();
            ShowGoods_NotHaveComment = ht[LanguageKeys.ShowGoods_NotHaveComment.ToString()].ToString();
            ShowGoods_CommentSuccess = ht[LanguageKeys.ShowGoods_CommentSuccess.ToString()].ToString();
            ShowGoods_LackGoods =  ht[LanguageKeys.ShowGoods_LackGoods.ToString()].ToString();
            ShowGoods_IsPresent = ht[LanguageKeys.ShowGoods_IsPresent.ToString()].ToString();
            ShowGoods_Reply = ht[LanguageKeys.ShowGoods_Reply.ToString()].ToString();

            HelpCenter_PageTitle = ht[LanguageKeys.HelpCenter_PageTitle.ToString()].ToString();
            HelpCenter_NotHaveHelp = ht[LanguageKeys.HelpCenter_NotHaveHelp.ToString()].ToString();

            LeaveWord_PageTitle =  ht[LanguageKeys.LeaveWord_PageTitle.ToString()].ToString();
            LeaveWord_List_Empty =  ht[LanguageKeys.LeaveWord_List_Empty.ToString()].ToString();
            LeaveWord_DefaultAuthor =  ht[LanguageKeys.LeaveWord_DefaultAuthor.ToString()].ToString();
            LeaveWord_ReplyName = ht[LanguageKeys.LeaveWord_ReplyName.ToString()].ToString();
            LeaveWord_Success = ht[LanguageKeys.LeaveWord_Success.ToString()].ToString();

            Bulletin_PageTitle = ht[LanguageKeys.Bulletin_PageTitle.ToString()].ToString();
            Bulletin_List_Empty = ht[LanguageKeys.Bulletin_List_Empty.ToString()].ToString();

            SearchGoodsResult_PageTitle = ht[LanguageKeys.SearchGoodsResult_PageTitle.ToString()].ToString();
            SeniorSearchGoods_PageTitle = ht[LanguageKeys.SeniorSearchGoods_PageTitle.ToString()].ToString();


            Page_FirstPage = ht[LanguageKeys.Page_FirstPage.ToString()].ToString();
            Page_PrePage = ht[LanguageKeys.Page_PrePage.ToString()].ToString();
            Page_NextPage = ht[LanguageKeys.Page_NextPage.ToString()].ToString();
            Page_LastPage = ht[LanguageKeys.Page_LastPage.ToString()].ToString();
            Page_GoToPage = ht[LanguageKeys.Page_GoToPage.ToString()].ToString();
            Page_RecordCount = ht[LanguageKeys.Page_RecordCount.ToString()].ToString();
            Page_PageLocation = ht[LanguageKeys.Page_PageLocation.ToString()].ToString();

            Page_DropDownListText = ht[LanguageKeys.Page_DropDownListText.ToString()].ToString();
            // The key here is OrderStates while the field is OrderState. An override in the config
            // file must use the plural key.
            OrderState = ht[LanguageKeys.OrderStates.ToString()].ToString();
            OnlinePayStates = ht[LanguageKeys.OnlinePayStates.ToString()].ToString();
            OnlinePayError = ht[LanguageKeys.OnlinePayError.ToString()].ToString();

            ShopCart_ClearShopCart = ht[LanguageKeys.ShopCart_ClearShopCart.ToString()].ToString();
            ShopCart_DelGoods = ht[LanguageKeys.ShopCart_DelGoods.ToString()].ToString();
            ShopCart_Present = ht[LanguageKeys.ShopCart_Present.ToString()].ToString();
            ShopCart_GoodsAmountErrorMessage = ht[LanguageKeys.ShopCart_GoodsAmountErrorMessage.ToString()].ToString();
            ShopCart_GoodsAmountOvertopErrorMessage = ht[LanguageKeys.ShopCart_GoodsAmountOvertopErrorMessage.ToString()].ToString();
            ShopCart_Discount = ht[LanguageKeys.ShopCart_Discount.ToString()].ToString();
            ShopCart_PresentGiftCertificateInfo_1 = ht[LanguageKeys.ShopCart_PresentGiftCertificateInfo_1.ToString()].ToString();

            Payment_Default = ht[LanguageKeys.Payment_Default.ToString()].ToString();

            OrderInfo_GoodsDiscountInfo_1 = ht[LanguageKeys.OrderInfo_GoodsDiscountInfo_1.ToString()].ToString();
            OrderInfo_GCInfo_1 = ht[LanguageKeys.OrderInfo_GCInfo_1.ToString()].ToString();

            ResearchThanks = ht[LanguageKeys.ResearchThanks.ToString()].ToString();

            PromotionGoods_PromotionName = ht[LanguageKeys.PromotionGoods_PromotionName.ToString()].ToString();
            PromotionGoods_Info = ht[LanguageKeys.PromotionGoods_Info.ToString()].ToString();
        }

        /// <summary>
        /// Replaces messages with a new Hashtable holding the built-in texts for the keys the
        /// fields read. Some keys are written as string literals and others through LanguageKeys
        /// names; a member's name and its literal give the same key. Texts containing $name$
        /// tokens, e.g. $discount$ or $RecordCount$, are stored with the tokens intact, and nothing
        /// in this class substitutes them.
        /// </summary>
        void InitDefaultMessage()
        {
            // A fresh table is created here, so calling this again would discard any entries the
            // config file added. It is only called while messages is still null.
            messages = new Hashtable();
            messages["Login_Inexistent_Email"] = "抱歉！您所提供的E-MAIL地址不存在，请重新输入！";
            messages["Login_Error_Password"] = "抱歉！您的密码错误，请重新输入！";
            messages["GoodsList_NoGoods"] = "暂无商品！";
            messages["Login_Empty_Email"] = "请输入您的E-MAIL地址！";
            messages["Login_BadFormat_Email"] = "E-MAIL地址格式不正确！";
            messages["Login_Empty_Password"] ="请输入您的密码！";

            messages["Member_OrderList_PageTitle"] = "会员中心-订单管理";
            messages["Member_OrderList_EmptyOrderCode"] =  "请输入订单号！";
            messages["Member_OrderList_Empty"] = "暂无订单！";
            messages["Member_OrderList_SearchOrderEmpty"] = "没有符合条件的订单！";
            messages["Member_OrderList_Cancel_Order"] = "确定要取消这个订单吗？";
            messages["Member_OrderList_ViewOrderText"] = "查看";

            messages["Member_OrderDetail_PageTitle"] = "订单详细信息";

            messages["Member_ConsigneeDetail_PageTitle"] = "会员中心-收货人信息";
            messages["Member_ConsigneeList_Empty"] = "暂无信息！";
            messages["Member_ConsigneeList_Delete"] = "确定要删除这条信息吗?";
            messages["Member_ConsigneeList_EditButton_Alt"] = "修改这条信息";

            messages["Member_EditConsignee_EditButtonText"] = "修改";

            messages["Member_EditConsignee_PageTitle"] = "会员中心-修改收货人信息";
            messages["Member_EditConsignee_EditSuccess"] = "操作成功！";

            messages["Member_Register_PageTitle"] = "会员中心-注册";
            messages["Member_Register_VerifyCodeError"] = "验证码无效！";
            messages["Member_Register_SuccessText"] = "恭喜您，注册成功！";
            messages["Member_Register_SuccessPageTitle"] = "会员中心-注册成功";

            messages["Member_Login_PageTitle"] = "会员中心-登录页面";

            messages["Member_Favorite_PageTitle"] = "会员中心-我的收藏夹";
            messages["Member_FavoriteList_Empty"] = "暂无收藏！";
            messages["Member_FavoriteList_ConfirmDelete"] = "确定要删除这条信息吗！";

            messages["Member_Password_PageTitle"] = "会员中心-修改登录密码";
            messages["Member_Password_Error"] = "抱歉！您的密码错误，请重新输入！";

            messages["Member_EditEmail_PageTitle"] = "会员中心-修改E-MAIL地址";
            messages["Member_EditEmail_ExistEmail"] = "非常抱歉！您所填写的E-MAIL已有人使用，请您重新填写！";

            messages["Member_RepossessPassword_PageTitle"] = "会员中心-取回密码";
            messages["Member_RepossessPassword_Appellation"] = "尊敬的用戶，您好！";
            messages["Member_RepossessPassword_EmailTitle"] = "取回密码";
            messages["Member_RepossessPassword_EmailBody"] ="您的密码是：";

            messages[LanguageKeys.Member_GiftCertificate_NumberError.ToString()]="输入礼券号码或验证码错误,请重新输入!";
            messages[LanguageKeys.Member_GiftCertificate_Activation.ToString()]="激活成功!";
            messages[LanguageKeys.Member_GiftCertificate_NoActivation.ToString()]="此礼券已激活!";
            messages[LanguageKeys.Member_OrderInfo_UsedGCMoney_1.ToString()]="使用礼券金额";
            messages[LanguageKeys.Member_OrderInfo_UsedGCMoney_2.ToString()]=",需支付金额";
            // $discount$ stays in the text as written. Other texts below carry further tokens,
            // such as $userGroupName$, $money$ and $giftCertificateName$.
            messages[LanguageKeys.Member_OrderInfo_DiscountInfo_1.ToString()]="享受$discount$折上折优惠";
            messages[LanguageKeys.Member_OrderInfo_payed.ToString()]="已支付";

            messages[LanguageKeys.SiteMessage_SendSuccess.ToString()]="发送成功！";
            messages[LanguageKeys.SiteMessage_Del.ToString()]="您确定删除吗？";
            messages[LanguageKeys.SiteMessage_DelSuccess.ToString()]="删除成功！";
            messages[LanguageKeys.SiteMessage_Shophost.ToString()]="店主";
            messages[LanguageKeys.SiteMessage_SendTo.ToString()]="发往";
            messages[LanguageKeys.SiteMessage_ComeFrom.ToString()]="来自";


            messages["GoodsCenter_Title"] = "-商品中心";

            messages["ShowGoods_NotHaveIntroduction"] = "暂无介绍！";
            messages["ShowGoods_NotHaveComment"] = "暂无评论！";
            messages["ShowGoods_CommentSuccess"] = "评论成功！请等待店主审核！";
            messages["ShowGoods_LackGoods"]= "此商品缺货！";
            messages[LanguageKeys.ShowGoods_IsPresent.ToString()]= "对不起，此商品为礼品，不能单独销售。";
            messages[LanguageKeys.ShowGoods_Reply.ToString()]=  "回复：";


            messages["HelpCenter_PageTitle"] = "帮助中心";
            messages["HelpCenter_NotHaveHelp"] = "暂无相关帮助！";

            messages["LeaveWord_PageTitle"] = "-客戶留言";
            messages["LeaveWord_List_Empty"] = "暂无留言！";
            messages["LeaveWord_DefaultAuthor"] = "匿名";
            messages["LeaveWord_ReplyName"] = "店主回复：";
            messages["LeaveWord_Success"] = "留言成功！请等待店主回复！";

            messages["Bulletin_PageTitle"] = "公告列表";
            messages["Bulletin_List_Empty"] = "暂无公告！";

            messages["SearchGoodsResult_PageTitle"] = "搜索结果";
            messages["SeniorSearchGoods_PageTitle"] = "高级搜索";

            messages["Page_FirstPage"] = "首页";
            messages["Page_PrePage"] = "上一页";
            messages["Page_NextPage"] = "下一页";
            messages["Page_LastPage"] = "尾页";
            messages["Page_GoToPage"] = "跳转到";
            // The square brackets around $RecordCount$ and around $CurrentPage$/$PageCount$ are
            // literal characters of the stored text.
            messages["Page_RecordCount"] = "共[$RecordCount$]条记录";
            messages["Page_PageLocation"] = "[$CurrentPage$/$PageCount$]页";

            messages["Page_DropDownListText"] = "第$Index$页";
            // Both status lists are single strings with '|' between entries: OrderStates holds six
            // entries and OnlinePayStates holds three.
            messages["OrderStates"] = "全部|未确定|等待付款|已付款|已发货|取消";
            messages["OnlinePayStates"] = "银行转帐|等待付款|支付成功";
            messages[LanguageKeys.OnlinePayError.ToString()]="支付失败,请重新支付!";

            messages[LanguageKeys.ShopCart_ClearShopCart.ToString()] = "您确定要清空购物车吗?";
            messages[LanguageKeys.ShopCart_DelGoods.ToString()] = "确定要删除此商品吗？";
            messages[LanguageKeys.ShopCart_Present.ToString()] = "礼品";
            messages[LanguageKeys.ShopCart_GoodsAmountErrorMessage.ToString()] ="*(必填)";
            messages[LanguageKeys.ShopCart_GoodsAmountOvertopErrorMessage.ToString()] ="*超过库存数量";
            messages[LanguageKeys.ShopCart_Discount.ToString()] ="折优惠";
            messages[LanguageKeys.ShopCart_PresentGiftCertificateInfo_1.ToString()]="您购买的商品已经可以获得一张$giftCertificateName$,交易成功后，请注意查看您的礼券帐户。祝您购物愉快！";

            messages[LanguageKeys.Payment_Default.ToString()]="默认";

            messages[LanguageKeys.OrderInfo_GoodsDiscountInfo_1.ToString()]="亲爱的$userGroupName$：您现在直接提交订单即可享受$discount$折上折优惠！";
            messages[LanguageKeys.OrderInfo_GCInfo_1.ToString()]="您在购买价值$money$的商品就可以使用此礼券!";

            messages[LanguageKeys.ResearchThanks.ToString()] = "谢谢您的参与！";

            // Both promotion texts begin with a space, which is kept as part of the value.
            messages[LanguageKeys.PromotionGoods_PromotionName.ToString()] = " 购物满$minConsumeMoney$ + $appendMoney$送$goodsName$";
            messages[LanguageKeys.PromotionGoods_Info.ToString()] = " 您再购买价值$money$的商品,就可以选这个礼品了!";

        }




        /// <summary>
        /// 访问模板语言
        /// </summary>
        public static StageLanguage Current
        {
            get
            {
                // The template name is read from the site configuration on every access. After a
                // template switch, the next read of Current looks up and caches an instance under
                // the new name.
                string skinName =Business.Config.Current.CurrentTemplate;
                // The cache key is the template name plus a fixed suffix, e.g. template Blue uses
                // Blue_StageLanguage, so each template keeps its own instance and texts.
                string cacheName = skinName+"_StageLanguage";
                Object o = Cache.GetCache(cacheName) ;
                // On a miss, an instance is constructed, which reads the config file, and is then
                // stored. On a hit, the cached object is cast back and returned without rereading
                // the file, so edits to language.config are not read on a hit.
                if(o == null)
                {
                    StageLanguage _language = new StageLanguage(skinName);
                    Cache.AddCache(cacheName, _language,false);
                    return _language;
                }
                else
                    return (StageLanguage)o;
            }
        }


        /// <summary>
        /// 获取页面所有模板路径
        /// </summary>
        public string TemplateRoot
        {
            // Read through CurrentSkin rather than the field, so the debug-mode fallback in that
            // property applies here too.
            get { return CurrentSkin.TemplateRoot; }
        }

        /// <summary>
        /// 获取皮肤管理类
        /// </summary>
        public CYVORIASkin CurrentSkin
        {
            get
            {
                // The fallback to CYVORIASkin.Current happens only in debug mode. Outside debug, a
                // null skin is returned as it is.
                if (currentSkin == null && Sit.IsDebug)
                {
                    currentSkin = CYVORIASkin.Current;
                }
                return currentSkin; }
        }

        /// <summary>
        /// 模板文件夹路径
        /// </summary>
        public string TemplatePath
        {
            get
            {
                // InitXMLFileConifg reaches this through ConfigFileFullPath during construction,
                // so the skin's template folder decides which language file is read.
                return CurrentSkin.TemplatePath;
            }
        }

        public string ConfigFileFullPath
        {
            get
            {
                // Plain concatenation with no separator added. For example, TemplatePath
                // "Templates/Blue/" gives "Templates/Blue/language.config", so TemplatePath must
                // end in a separator for the file to sit inside the folder.
                return TemplatePath + ConfigFileName;
            }
        }
        #endregion

        /// <summary>
        /// Returns the live table, not a copy. It includes config keys that no field reads.
        /// Changing it afterwards does not update the fields, which were copied once during
        /// construction.
        /// </summary>
        public Hashtable Messages { get { return messages; }}
    }


}
