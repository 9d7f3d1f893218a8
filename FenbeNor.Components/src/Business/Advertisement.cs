using System;
using System.Data;

namespace FenbeNor.Components.Business {
    /// <summary>
    /// 广告 (CYVORIA_Advertisement)。
    /// Left, Top, Width, Height and ShowPositioin have no columns of their own: they are kept in
    /// the Config column as "Left|Top|Width|Height|ShowPositioin".
    /// </summary>
    public class Advertisement : DbBaseClass {
        /// <summary>
        /// 广告类型 (ADType)
        /// </summary>
        public class ADTypeInfo {
            /// <summary>
            /// 图片广告：ImgUrl 加 LinkUrl
            /// </summary>
            public const int Fixed = 0;
        }

        /// <summary>
        /// 显示方式名称，按 ADMode 取：0 漂浮，1 弹出，2 左侧，3 右侧，4 自定义（Asd 控件）
        /// </summary>
        public static string[] ShowType = new string[] { "漂浮广告", "弹出广告", "左侧浮动广告", "右侧浮动广告", "自定义广告" };

        /// <summary>
        /// 显示位置名称，按 ShowPositioin 取；值与页面的 PageType 对应，0 为所有页面
        /// </summary>
        public static string[] Positioin = new string[] { "所有页面", "首页", "公告页面", "商品中心", "其他页面", "帮助中心", "登录页面" };

        int adID = 0;
        string adName = string.Empty;
        string imgUrl = string.Empty;
        string linkUrl = string.Empty;
        string adTitle = string.Empty;
        bool isShow = false;
        int adType = 0;
        int adMode = 0;
        string adContent = string.Empty;
        DateTime startTime = DateTime.Now;
        DateTime endTime = DateTime.Now;
        string keyFlag = string.Empty;
        int left = 0;
        int top = 0;
        int width = 0;
        int height = 0;
        int showPositioin = 0;
        Advertisement[] showedAdvertisements;

        public Advertisement() {
        }

        public Advertisement(int id) {
            dataRow = Provider.InitAdvertisementInfo(id);
            InitData(dataRow);
        }

        /// <summary>
        /// 按引用标记取第一条广告
        /// </summary>
        public Advertisement(string keyFlag) {
            dataTable = Provider.InitAdvertisementInfo(keyFlag);
            dataRow = null;
            if (dataTable != null && dataTable.Rows.Count > 0) {
                dataRow = dataTable.Rows[0];
            }
            InitData(dataRow);
        }

        public Advertisement(DataRow dr) {
            InitData(dr);
        }

        public void InitData(DataRow dr) {
            if (dr != null) {
                adID = Convert.ToInt32(dr["ADID"]);
                adName = dr["ADName"].ToString();
                imgUrl = dr["ImgUrl"].ToString();
                linkUrl = dr["LinkUrl"].ToString();
                adTitle = dr["ADTitle"].ToString();
                isShow = Convert.ToBoolean(dr["ShowType"]);
                adType = Convert.ToInt32(dr["ADType"]);
                adMode = Convert.ToInt32(dr["ADMode"]);
                adContent = dr["aDContent"].ToString();
                startTime = Convert.ToDateTime(dr["StartTime"]);
                endTime = Convert.ToDateTime(dr["EndTime"]);
                keyFlag = dr["KeyFlag"].ToString();
                InitConfig(dr["Config"].ToString());
            }
            else {
                haveError = true;
            }
        }

        /// <summary>
        /// Missing or non-numeric parts stay 0.
        /// </summary>
        private void InitConfig(string config) {
            string[] values = config.Split('|');
            int[] numbers = new int[5];
            for (int i = 0; i < values.Length && i < numbers.Length; i++) {
                int.TryParse(values[i], out numbers[i]);
            }
            left = numbers[0];
            top = numbers[1];
            width = numbers[2];
            height = numbers[3];
            showPositioin = numbers[4];
        }

        public int ID {
            set {
                adID = value;
            }
            get {
                return adID;
            }
        }

        /// <summary>
        /// 广告名称
        /// </summary>
        public string Name {
            set {
                adName = value;
            }
            get {
                return adName;
            }
        }

        public string ImgUrl {
            set {
                imgUrl = value;
            }
            get {
                return imgUrl;
            }
        }

        public string LinkUrl {
            set {
                linkUrl = value;
            }
            get {
                return linkUrl;
            }
        }

        public string Title {
            set {
                adTitle = value;
            }
            get {
                return adTitle;
            }
        }

        /// <summary>
        /// 是否显示 (ShowType)
        /// </summary>
        public bool IsShow {
            set {
                isShow = value;
            }
            get {
                return isShow;
            }
        }

        /// <summary>
        /// 广告类型：0 图片 (ADTypeInfo.Fixed)，1 内容
        /// </summary>
        public int ADType {
            set {
                adType = value;
            }
            get {
                return adType;
            }
        }

        /// <summary>
        /// 显示方式，见 ShowType
        /// </summary>
        public int ADMode {
            set {
                adMode = value;
            }
            get {
                return adMode;
            }
        }

        /// <summary>
        /// 广告内容 (aDContent)
        /// </summary>
        public string Content {
            set {
                adContent = value;
            }
            get {
                return adContent;
            }
        }

        public DateTime StartTime {
            set {
                startTime = value;
            }
            get {
                return startTime;
            }
        }

        public DateTime EndTime {
            set {
                endTime = value;
            }
            get {
                return endTime;
            }
        }

        /// <summary>
        /// 引用标记
        /// </summary>
        public string KeyFlag {
            set {
                keyFlag = value;
            }
            get {
                return keyFlag;
            }
        }

        public int Left {
            set {
                left = value;
            }
            get {
                return left;
            }
        }

        public int Top {
            set {
                top = value;
            }
            get {
                return top;
            }
        }

        public int Width {
            set {
                width = value;
            }
            get {
                return width;
            }
        }

        public int Height {
            set {
                height = value;
            }
            get {
                return height;
            }
        }

        /// <summary>
        /// 显示位置，见 Positioin
        /// </summary>
        public int ShowPositioin {
            set {
                showPositioin = value;
            }
            get {
                return showPositioin;
            }
        }

        /// <summary>
        /// Config 列："Left|Top|Width|Height|ShowPositioin"
        /// </summary>
        public string Config {
            get {
                return left + "|" + top + "|" + width + "|" + height + "|" + showPositioin;
            }
        }

        /// <summary>
        /// 现在是否有效：显示，且在起止时间内
        /// </summary>
        public bool Enabled {
            get {
                return isShow && startTime <= DateTime.Now && endTime >= DateTime.Now;
            }
        }

        /// <summary>
        /// 正在显示的广告，读取一次后保留
        /// </summary>
        public Advertisement[] ShowedAdvertisements {
            get {
                if (showedAdvertisements == null) {
                    dataTable = Provider.InitAdvertisementInfo(true);
                    if (dataTable == null) {
                        showedAdvertisements = new Advertisement[0];
                    }
                    else {
                        showedAdvertisements = new Advertisement[dataTable.Rows.Count];
                        for (int i = 0; i < dataTable.Rows.Count; i++) {
                            showedAdvertisements[i] = new Advertisement(dataTable.Rows[i]);
                        }
                    }
                }
                return showedAdvertisements;
            }
        }

        /// <summary>
        /// 站内相对地址前加上站点地址，带 "://" 或以 "/" 开头的地址不变
        /// </summary>
        public static string GetFixedADImageUrl(string url) {
            if (url.IndexOf("://") >= 0 || url.StartsWith("/")) {
                return url;
            }
            return Sit.SiteUrlAndPath + url;
        }

        public DataTable GetAdvertisementsForTable() {
            return Provider.InitAdvertisementInfo();
        }

        public void SwitchIsShow(int id) {
            Provider.AdvertisementSwitchIsShow(id);
        }

        public bool Insert() {
            return Provider.AdvertisementInsert(this);
        }

        public bool Update() {
            return Provider.AdvertisementUpdate(this);
        }

        public bool Delete(int id) {
            return Provider.AdvertisementDelete(id);
        }
    }
}
