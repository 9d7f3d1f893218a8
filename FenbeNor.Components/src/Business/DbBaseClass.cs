using System;
using System.Data;
using FenbeNor.Components.DBProvider;

namespace FenbeNor.Components.Business {
    /// <summary>
    /// 业务类基类：缓存的数据表/行与数据提供者。
    /// The provider is created lazily on first use and reused after that.
    /// </summary>
    public class DbBaseClass {
        protected DataTable dataTable = new DataTable();
        protected DataRow dataRow;
        protected DataView dataView;
        protected DataRow[] dataRows;
        protected object dataCache;
        IDataProvider provider = null;
        protected bool haveError = false;
        protected bool isCache = false;
        protected string rowFilter = "";

        public DbBaseClass() {
        }

        ~DbBaseClass() {
            dataTable = null;
            dataView = null;
        }

        protected IDataProvider Provider {
            get {
                if (provider == null) {
                    provider = Sit.DbProvider();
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
    }
}
