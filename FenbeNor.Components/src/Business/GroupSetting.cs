using System;
using System.Globalization;

namespace FenbeNor.Components.Business {
    /// <summary>
    /// 会员组设置（也用作用户个性权限）。
    /// Stored as text in CYVORIA_UserGroup.GroupSetting and CYVORIA_User.AuthSetting, and carried
    /// in the user cookie: "GoodsDiscount|MoneySetting|JifenSetting", e.g. "95|10|1".
    /// </summary>
    public class GroupSetting {
        float goodsDiscount = 100;  //商品折扣(百分比, 100 为不打折)
        int moneySetting = 0;       //每消费多少元
        int jifenSetting = 0;       //得多少积分

        public GroupSetting() {
        }

        /// <summary>
        /// Parts that are missing or not numbers (an empty or " " cookie value) keep their
        /// defaults.
        /// </summary>
        public GroupSetting(string settingStr) {
            if (settingStr == null) {
                return;
            }
            string[] values = settingStr.Split('|');
            float f;
            int i;
            if (values.Length > 0 && float.TryParse(values[0].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out f)) {
                goodsDiscount = f;
            }
            if (values.Length > 1 && int.TryParse(values[1].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) {
                moneySetting = i;
            }
            if (values.Length > 2 && int.TryParse(values[2].Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) {
                jifenSetting = i;
            }
        }

        /// <summary>
        /// 设置字符串
        /// </summary>
        public string SettingStr {
            get {
                return goodsDiscount.ToString(CultureInfo.InvariantCulture) + "|"
                    + moneySetting.ToString(CultureInfo.InvariantCulture) + "|"
                    + jifenSetting.ToString(CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 商品折扣：按价格的百分之几付款，100 为不打折
        /// </summary>
        public float GoodsDiscount {
            set {
                goodsDiscount = value;
            }
            get {
                return goodsDiscount;
            }
        }

        /// <summary>
        /// 积分规则：每消费 MoneySetting 元
        /// </summary>
        public int MoneySetting {
            set {
                moneySetting = value;
            }
            get {
                return moneySetting;
            }
        }

        /// <summary>
        /// 积分规则：得 JifenSetting 积分
        /// </summary>
        public int JifenSetting {
            set {
                jifenSetting = value;
            }
            get {
                return jifenSetting;
            }
        }

        /// <summary>
        /// 每消费一元所得积分：JifenSetting / MoneySetting, 0 when MoneySetting is 0.
        /// </summary>
        public float JifenNumber {
            get {
                if (moneySetting == 0) {
                    return 0;
                }
                return (float)jifenSetting / moneySetting;
            }
        }
    }
}
