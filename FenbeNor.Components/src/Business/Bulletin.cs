/*
 * Represents one site bulletin, and keeps the full bulletin table in a per-host cache when
 * CacheConfig enables caching for bulletins. With caching on, reads of the list, the home-page
 * subset and a single bulletin go through GetBulletionFromCache; with it off, they go to Provider.
 * Insert, Update, Delete and SwitchBulletin return Provider's result, then clear the cache through
 * MoveCache so the next read reloads it.
 */
using System;
using System.Data;
using FenbeNor.Components;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business {
    public class Bulletin : DbBaseClass {
        int bulletinID = 0;
        string bulletinTitle = string.Empty;
        string bulletinContent = string.Empty;
        int bulletinOrder = 0;
        DateTime bulletinStart = DateTime.Now;
        DateTime bulletinEnd = DateTime.Now;
        DateTime joindate = DateTime.Now;

        private readonly string dataBulletion = Sit.GetHostName() + "_dataBulletion";

        public int ID {
            set {
                bulletinID = value;
            }
            get {
                return this.bulletinID;
            }
        }
        public string Title {
            set {
                bulletinTitle = value;
            }
            get {
                return this.bulletinTitle;
            }
        }
        public string Content {
            set {
                bulletinContent = value;
            }
            get {
                return this.bulletinContent;
            }
        }

        public int Order {
            set {
                bulletinOrder = value;
            }
            get {
                return this.bulletinOrder;
            }
        }

        public DateTime StartTime {
            set {
                bulletinStart = value;
            }
            get {
                return this.bulletinStart;
            }
        }

        public DateTime EndTime {
            set {
                bulletinEnd = value;
            }
            get {
                return this.bulletinEnd;
            }
        }

        public DateTime JoinDate {
            set {
                joindate = value;
            }
            get {
                return this.joindate;
            }
        }

        public Bulletin() {
            CheckCache();
        }

        /// <summary>
        /// With caching on, the row is searched in the cached table. Whether the bulletin is
        /// missing there or not returned by Provider, the row ends up null, and InitData then sets
        /// haveError.
        /// </summary>
        public Bulletin(int id) {
            CheckCache();
            bulletinID = id;
            if (isCache) {
                dataTable = GetBulletionFromCache();
                if (dataTable != null) {
                    dataRows = dataTable.Select("BulletinID = " + bulletinID);
                    if (dataRows.Length > 0) {
                        dataRow = dataRows[0];
                    }
                    else {
                        dataRow = null;
                    }
                }
                else {
                    dataRow = null;
                }
            }
            else {
                dataRow = Provider.GetBulletin(id);
            }
            InitData(dataRow);
        }
        public void InitData(DataRow dr) {
            if (dr != null) {
                bulletinID = Convert.ToInt32(dr["BulletinID"]);
                bulletinTitle = dr["BulletinTitle"].ToString();
                bulletinContent = dr["BulletinContent"].ToString();
                bulletinOrder = Convert.ToInt32(dr["BulletinOrder"]);
                bulletinStart = Convert.ToDateTime(dr["BulletinStart"]);
                bulletinEnd = Convert.ToDateTime(dr["BulletinEnd"]);
                joindate = Convert.ToDateTime(dr["JoinDate"]);
            }
            else {
                this.haveError = true;
            }
        }

        /// <summary>
        /// Returns every bulletin, from the cached table when caching is on.
        /// </summary>
        public DataTable GetBulletinsForTable() {
            if (isCache) {
                dataTable = GetBulletionFromCache();
            }
            else {
                dataTable = Provider.GetBulletin();
            }
            return dataTable;
        }

        /// <summary>
        /// state goes to Provider unchanged, and the cache is cleared whatever the result.
        /// </summary>
        public bool SwitchBulletin(string state) {
            bool result = Provider.SwitchBulletin(this, state);
            MoveCache();
            return result;
        }

        /// <summary>
        /// With caching on, copies the first N rows of the cached table in stored order. N is the
        /// smaller of the row count and the IndexBulletinCount setting, so 8 bulletins with a
        /// setting of 5 give 5 rows. A non-numeric setting makes Convert throw. Null is returned if
        /// the cached table is unavailable; with caching off, Provider supplies the view.
        /// </summary>
        public DataView GetIndexBulletin() {
            if (isCache) {
                dataTable = GetBulletionFromCache();
                if (dataTable != null) {
                    DataTable myTable = dataTable.Clone();
                    Config cg = new Config();
                    int bulletinCount = dataTable.Rows.Count;
                    if (bulletinCount > Convert.ToInt32(cg.BasicInfo[Configs.BasicConfigNames.IndexBulletinCount])) {
                        bulletinCount = Convert.ToInt32(cg.BasicInfo[Configs.BasicConfigNames.IndexBulletinCount]);
                    }
                    for (int i = 0; i < bulletinCount; i++) {
                        myTable.ImportRow(dataTable.Rows[i]);
                    }
                    dataView = myTable.DefaultView;
                }
                else {
                    dataView = null;
                }
            }
            else {
                dataView = Provider.GetIndexBulletin();
            }
            return dataView;
        }

        public bool Insert() {
            bool result = Provider.BulletinInsert(this);
            MoveCache();
            return result;
        }

        public bool Update() {
            bool result = Provider.BulletinUpdate(this);
            MoveCache();
            return result;
        }
        /// <summary>
        /// Only the ID is passed to Provider, so setting ID is enough to delete.
        /// </summary>
        public bool Delete() {

            bool result = Provider.BulletinDelete(this.ID);
            MoveCache();
            return result;
        }

        /// <summary>
        /// On a miss, loads every bulletin from Provider and stores it under the host-specific key.
        /// A null table is returned without being cached, so the next call asks Provider again.
        /// </summary>
        private DataTable GetBulletionFromCache() {
            dataCache = Cache.GetCache(dataBulletion);
            if (dataCache == null) {
                dataTable = Provider.GetBulletin();
                if (dataTable != null) {
                    Cache.AddCache(dataBulletion, dataTable);
                }
            }
            else {
                dataTable = (DataTable)dataCache;
            }
            return dataTable;
        }

        private void MoveCache() {
            if (isCache) {
                Cache.RemoveCache(dataBulletion);
            }
        }

        /// <summary>
        /// Both constructors call this before any read.
        /// </summary>
        private void CheckCache() {
            CacheConfig cc = new CacheConfig();
            isCache = cc.CheckCache(CacheConfigNames.Bulletion.ToString());
        }
    }
}
