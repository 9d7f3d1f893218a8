/*
 * Gives access to the forum database: BbsDbAcess opens a new DbAccess whenever Sit.BbsDataBasePath
 * is set, and otherwise returns the last one made, or null.
 */
using System.Web;
using FenbeNor.Components;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business {
    public class Bbs : DbBaseClass {
        public Bbs() {
        }

        DBProvider.DbAccess db = null;
        public DBProvider.DbAccess BbsDbAcess {
            get {
                if (Sit.BbsDataBasePath != null) {
                    db = new DBProvider.DbAccess(DataSourcePath.BbsData);
                }
                return db;
            }
        }
    }
}
