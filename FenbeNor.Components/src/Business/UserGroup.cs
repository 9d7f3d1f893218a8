using System;
using System.Data;
using System.Web.UI.WebControls;

namespace FenbeNor.Components.Business {
    /// <summary>
    /// 会员分组 (CYVORIA_UserGroup)
    /// </summary>
    public class UserGroup : DbBaseClass {
        int groupID = 0;
        string groupName = string.Empty;
        string groupInfo = string.Empty;
        int jifenLimit = 0;
        int shoppingMoney = 0;
        GroupSetting setting = new GroupSetting();

        public UserGroup() {
        }

        public UserGroup(int id) {
            dataRow = Provider.InitUserGroup(id);
            InitData(dataRow);
        }

        public void InitData(DataRow dr) {
            if (dr != null) {
                groupID = Convert.ToInt32(dr["GroupID"]);
                groupName = dr["GroupName"].ToString();
                groupInfo = dr["GroupInfo"].ToString();
                jifenLimit = Convert.ToInt32(dr["GroupJifenLimit"]);
                shoppingMoney = Convert.ToInt32(dr["ShoppingMoney"]);
                setting = new GroupSetting(dr["GroupSetting"].ToString());
            }
            else {
                haveError = true;
            }
        }

        public int ID {
            set {
                groupID = value;
            }
            get {
                return groupID;
            }
        }

        /// <summary>
        /// 组名
        /// </summary>
        public string Name {
            set {
                groupName = value;
            }
            get {
                return groupName;
            }
        }

        /// <summary>
        /// 说明 (GroupInfo)
        /// </summary>
        public string Description {
            set {
                groupInfo = value;
            }
            get {
                return groupInfo;
            }
        }

        /// <summary>
        /// 升级到本组所需积分，-1 为不按积分升级
        /// </summary>
        public int JifenLimit {
            set {
                jifenLimit = value;
            }
            get {
                return jifenLimit;
            }
        }

        /// <summary>
        /// 升级到本组所需的购物金额
        /// </summary>
        public int ShoppingMoney {
            set {
                shoppingMoney = value;
            }
            get {
                return shoppingMoney;
            }
        }

        /// <summary>
        /// 组设置（折扣、积分规则）
        /// </summary>
        public GroupSetting Setting {
            set {
                setting = value;
            }
            get {
                return setting;
            }
        }

        /// <summary>
        /// 本组会员
        /// </summary>
        public DataTable Users {
            get {
                return Provider.GetGroupMembers(this);
            }
        }

        public DataTable GetAllUserGroupsInfo() {
            return Provider.GetAllUserGroups();
        }

        /// <summary>
        /// 组名是否已存在
        /// </summary>
        public bool CheckUserGroup(string name) {
            return Provider.InitUserGroup(name) != null;
        }

        public int GetUsersCount(int groupID) {
            return Provider.GetUsersCount(groupID);
        }

        public bool Insert() {
            return Provider.UserGroupInsert(this);
        }

        public bool Update() {
            return Provider.UserGroupUpdate(this);
        }

        /// <summary>
        /// 删除本组。checkUsers 为 true 时组内还有会员则不删除；否则其会员移到组 1。
        /// </summary>
        public bool Delete(bool checkUsers) {
            if (checkUsers && GetUsersCount(groupID) > 0) {
                return false;
            }
            return Provider.DeleteUserGroup(groupID);
        }

        /// <summary>
        /// 填充会员组下拉框，第一项"所有会员"的值为 -1
        /// </summary>
        public void InitUserGroupDDL(DropDownList ddl) {
            ddl.Items.Clear();
            ddl.Items.Add(new ListItem("所有会员", "-1"));
            DataTable dt = GetAllUserGroupsInfo();
            if (dt != null) {
                foreach (DataRow dr in dt.Rows) {
                    ddl.Items.Add(new ListItem(dr["GroupName"].ToString(), dr["GroupID"].ToString()));
                }
            }
        }
    }
}
