using System;
using System.Data;

namespace FenbeNor.Components.Business.Control {
    /// <summary>
    /// 页面控制信息的属性 (CYVORIA_Attribute)
    /// </summary>
    public class Attribute : DbBaseClass {
        int id = 0;
        int userControlID = 0;
        string type = string.Empty;
        string name = string.Empty;
        string explan = string.Empty;
        string backup = string.Empty;

        public Attribute() {
        }

        public Attribute(int id) {
            dataRow = Provider.GetUserControlAttribute(id);
            InitData(dataRow);
        }

        public void InitData(DataRow dr) {
            if (dr != null) {
                id = Convert.ToInt32(dr["ID"]);
                userControlID = Convert.ToInt32(dr["UserControlID"]);
                type = dr["Type"].ToString();
                name = dr["Name"].ToString();
                explan = dr["Explan"].ToString();
                backup = dr["Backup"].ToString();
            }
            else {
                haveError = true;
            }
        }

        public int ID {
            set {
                id = value;
            }
            get {
                return id;
            }
        }

        /// <summary>
        /// 所属页面控制信息 (UserControl) 的 ID
        /// </summary>
        public int UserControlID {
            set {
                userControlID = value;
            }
            get {
                return userControlID;
            }
        }

        public string Type {
            set {
                type = value;
            }
            get {
                return type;
            }
        }

        public string Name {
            set {
                name = value;
            }
            get {
                return name;
            }
        }

        /// <summary>
        /// 说明
        /// </summary>
        public string Explan {
            set {
                explan = value;
            }
            get {
                return explan;
            }
        }

        /// <summary>
        /// 备注
        /// </summary>
        public string Backup {
            set {
                backup = value;
            }
            get {
                return backup;
            }
        }

        public virtual bool Insert() {
            return Provider.UserControlAttributeInsert(this);
        }

        public virtual bool Update() {
            return Provider.UserControlAttributeUpdate(this);
        }

        public virtual bool Delete(int id) {
            return Provider.UserControlAttributeDelete(id);
        }
    }
}
