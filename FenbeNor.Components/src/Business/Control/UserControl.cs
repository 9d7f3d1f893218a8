using System;
using System.Data;

namespace FenbeNor.Components.Business.Control {
    /// <summary>
    /// 页面控制信息 (CYVORIA_UserControl)，带有属性 (Attribute) 和控件 (BasicControl)
    /// </summary>
    public class UserControl : DbBaseClass {
        int id = 0;
        string name = string.Empty;
        string pageCommand = string.Empty;
        string explan = string.Empty;
        string reference = string.Empty;
        string instance = string.Empty;
        string backup = string.Empty;

        public UserControl() {
        }

        public UserControl(int id) {
            dataRow = Provider.GetUserControl(id);
            InitData(dataRow);
        }

        public void InitData(DataRow dr) {
            if (dr != null) {
                id = Convert.ToInt32(dr["ID"]);
                name = dr["Name"].ToString();
                pageCommand = dr["PageCommand"].ToString();
                explan = dr["Explan"].ToString();
                reference = dr["Reference"].ToString();
                instance = dr["Instance"].ToString();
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

        public string Name {
            set {
                name = value;
            }
            get {
                return name;
            }
        }

        public string PageCommand {
            set {
                pageCommand = value;
            }
            get {
                return pageCommand;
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

        public string Reference {
            set {
                reference = value;
            }
            get {
                return reference;
            }
        }

        public string Instance {
            set {
                instance = value;
            }
            get {
                return instance;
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

        public bool Insert() {
            return Provider.UserControlInsert(this);
        }

        public bool Update() {
            return Provider.UserControlUpdate(this);
        }

        /// <summary>
        /// 全部页面控制信息
        /// </summary>
        public DataTable GetControlList() {
            return Provider.GetUserControls();
        }

        /// <summary>
        /// 本项的属性
        /// </summary>
        public DataTable GetAttributesTable() {
            return Provider.GetUserControlAttributes(id);
        }

        /// <summary>
        /// 本项的控件
        /// </summary>
        public DataTable GetControlsTable() {
            return Provider.GetControlsOfUserControl(id);
        }
    }
}
