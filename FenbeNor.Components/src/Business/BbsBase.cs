/*
 * Base for forum integrations. It holds shared data fields, user credentials and a lazily created
 * forum provider. Current picks the concrete forum type from the BbsType web.config setting and
 * returns a new instance on each access. The virtual user-sync members have empty bodies here, so
 * they take effect only where a derived type overrides them.
 */
using System;
using System.Web;
using System.Data;
using FenbeNor.Components;
using FenbeNor.Components.Configs;
using FenbeNor.Components.DBProvider;
using FenbeNor.Components.Utility;


namespace FenbeNor.Components.Business {
    public class BbsBase {
        protected DataSet dataSet = new DataSet();
        protected DataTable dataTable = new DataTable();
        protected DataRow dataRow;
        protected DataView dataView;
        protected DataRow[] dataRows;
        protected object dataCache;
        IBbsProvider provider = null;
        protected bool haveError = false;
        protected bool isCache = false;
        protected string rowFilter = "";
        private int userID = 0;
        public string UserName {
            set {
                userName = value;
            }
            get {
                return this.userName;
            }
        }
        private string userName = string.Empty;

        public string UserPassWord {
            set {
                userPassWord = value;
            }
            get {
                return this.userPassWord;
            }
        }
        private string userPassWord = string.Empty;

        public int UserID {
            set {
                userID = value;
            }
            get {
                return this.userID;
            }
        }

        public string OldUserName {
            set {
                oldUserName = value;
            }
            get {
                return oldUserName;
            }
        }
        private string oldUserName = "";

        public BbsBase() {
        }

        ~BbsBase() {
            dataSet = null;
            dataTable = null;
            dataView = null;
        }

        /// <summary>
        /// Created on first use from Sit.GetBbsDbProvider and reused by this instance after that.
        /// </summary>
        protected IBbsProvider Provider {
            get {
                if (provider == null) {
                    provider = Sit.GetBbsDbProvider();
                }
                return provider;
            }
        }

        public bool HaveError {
            set {
                haveError = value;
            }
            get {
                return haveError;
            }
        }

        /// <summary>
        /// An empty BbsType means 1. Value 1 gives DvBbs and 2 gives DzBbs. Any other number
        /// returns null, and a non-numeric value makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static BbsBase Current {
            get {
                BbsBase bbsBase = null;int bbsType = 1;
                if (Sit.GetWebConfig("BbsType") != "") {
                    bbsType = Convert.ToInt32(Sit.GetWebConfig("BbsType"));
                }
                switch (bbsType) {
                    case 1:
                        bbsBase = new DvBbs();
                        break;
                    case 2:
                        bbsBase = new DzBbs();
                        break;
                }
                return bbsBase;
            }
        }

        /// <summary>
        /// The base bodies are empty, so calling these on a type that does not override them has no
        /// effect.
        /// </summary>
        public virtual void InitUserFromBbsDb() {

        }

        /// <summary>
        /// 注册用户到论坛用户表
        /// </summary>
        /// <param name="u"></param>
        public virtual void InsertAndUpdate(User u) {

        }

        /// <summary>
        /// 修改shop_user表时，将更改同时更改bbs.users中的信息
        /// </summary>
        /// <param name="u"></param>
        public virtual void SetUserInfoToBbs(User u) {

        }

        public virtual void UpdateBbsInfo(User u) {

        }

        /// <summary>
        /// 论坛到商城  将论坛数据赋值到商城用户上
        /// </summary>
        /// <param name="email">用户邮箱</param>
        public virtual void GetBbsToUserInfo(string email) {

        }
    }
}
