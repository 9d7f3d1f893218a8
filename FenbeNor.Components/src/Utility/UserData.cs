/*
 * Bundles shop statistics and contact details into one serializable object. GetUserData creates an
 * instance, and InitData fills it from successful order totals, the user and goods counts, the
 * payment type name and the shop's basic settings in Config. Submit passes the result to the
 * remote submission.
 */
using System;


using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// 发回到CDKEY服务器的资料
    /// </summary>
    /// [Serializable] 表示可以进行远程传送或是可以进行字符串化
    [Serializable]
    public class UserData
    {
        /// <summary>
        /// 订单数
        /// </summary>
        private int orderCount = 0;
        /// <summary>
        /// 订单数
        /// </summary>
        public int OrderCount
        {
            get { return orderCount; }
            set { orderCount = value; }
        }

        private int goodsCount = 0;

        public int GoodsCount
        {
            get { return goodsCount; }
            set { goodsCount = value; }
        }
        /// <summary>
        /// 订单金额
        /// </summary>
        private float orderPrice = 0;
        /// <summary>
        /// 订单金额
        /// </summary>
        public float OrderPrice
        {
            get { return orderPrice; }
            set { orderPrice = value; }
        }
        /// <summary>
        /// 用户数
        /// </summary>
        private int userCount = 0;

        /// <summary>
        /// 用户数
        /// </summary>
        public int UserCount
        {
            get { return userCount; }
            set { userCount = value; }
        }




        /// <summary>
        /// 负责人
        /// </summary>
        private string realName = string.Empty;

        /// <summary>
        /// 负责人
        /// </summary>
        public string RealName
        {
            get { return realName; }
            set { realName = value; }
        }

        /// <summary>
        /// 电话
        /// </summary>
        private string tel = string.Empty;

        /// <summary>
        /// 电话
        /// </summary>
        public string Tel
        {
            get { return tel; }
            set { tel = value; }

        }
        /// <summary>
        /// 地址
        /// </summary>
        private string address = string.Empty;

        /// <summary>
        /// 地址
        /// </summary>
        public string Address
        {
            get { return address; }
            set { address = value; }
        }
        /// <summary>
        /// Email地址
        /// </summary>
        private string email = string.Empty;

        /// <summary>
        /// Email地址
        /// </summary>
        public string Email
        {
            get { return email; }
            set { email = value; }
        }

        /// <summary>
        /// 支付方式
        /// </summary>
        private string onlinePay = string.Empty;


        /// <summary>
        /// 支付方式
        /// </summary>
        public string OnlinePay
        {
            get { return onlinePay; }
            set { onlinePay = value; }
        }

        /// <summary>
        /// QQ 
        /// </summary>
        private string qq = string.Empty;

        public string QQ
        {
            get { return qq; }
            set { qq = value; }
        }

        public UserData()
        {

        }

        /// <summary>
        /// Sets every field except goodsCount and onlinePay, which keep 0 and an empty string.
        /// </summary>
        public UserData(int oCount, float oPrice, int uCount, string rName, string _tel, string _address, string _email,string _qq)
        {
            this.orderCount = oCount;
            this.orderPrice = oPrice;
            this.userCount = uCount;
            this.realName = rName;
            this.tel = _tel;
            this.address = _address;
            this.email = _email;
            this.qq = _qq;
        }


        public void InitData()
        {
            OrderForm order = new OrderForm();
            // InitCount must run before the success totals and the payment type are read from the
            // order object.
            order.InitCount();

            this.orderCount = order.SuccOrderCount;
            this.orderPrice = order.SuccOrderPrice;

            this.userCount = User.GetUserCount();
            Config c = Config.Current;
            // Only the display name of the payment type found by InitCount is kept.
            OnlinePay op = new OnlinePay(order.PayMentType);
            this.onlinePay = op.Name;

            this.realName = c.BasicInfo[BasicConfigNames.ShopPrincipal].ToString();
            this.tel = c.BasicInfo[BasicConfigNames.Telephone].ToString();
            // Address is always sent empty, whatever the basic settings hold.
            this.address = "";
            this.email = c.BasicInfo[BasicConfigNames.Email].ToString();
            this.goodsCount = Goods.GetGoodsCount();
            // QQ is filled from the QQ list setting as a single string.
            this.qq = c.BasicInfo[BasicConfigNames.QQListString].ToString();

        }


        /// <summary>
        /// 获得当前的数据
        /// </summary>
        /// <returns></returns>
        public static UserData GetUserData()
        {
            // Each call builds a fresh instance and queries orders, users, goods and settings
            // anew.
            UserData ud = new UserData();
            ud.InitData();
            return ud;

        }
    }
}
