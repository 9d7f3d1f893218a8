using System;
using System.Collections;
using System.Data;

namespace FenbeNor.Components.Business.UserHabits {
    /// <summary>
    /// 管理员的操作习惯 (CYVORIA_UserHabit, 行的 ID 即管理员 ID)。
    /// LastCommData holds one "Name=value" line per item: GoodsUnitLast and GoodsClassLast as
    /// values joined by "|" (latest first), and LastImageFolderLocation.
    /// </summary>
    public class UserHabit : DbBaseClass {
        int id = 0;
        HabitValues goodsUnitLast = new HabitValues("");
        HabitValues goodsClassLast = new HabitValues("");
        string lastImageFolderLocation = string.Empty;

        /// <summary>
        /// 取管理员的习惯；没有记录时 HaveError 为 true，Update 时插入。
        /// </summary>
        public UserHabit(int adminId) {
            id = adminId;
            dataRow = Provider.GetUserHabit(adminId);
            if (dataRow != null) {
                InitLastCommData(dataRow["LastCommData"].ToString());
            }
            else {
                haveError = true;
            }
        }

        private void InitLastCommData(string data) {
            string[] lines = data.Split('\n');
            for (int i = 0; i < lines.Length; i++) {
                string line = lines[i].TrimEnd('\r');
                int p = line.IndexOf('=');
                if (p < 0) {
                    continue;
                }
                string value = line.Substring(p + 1);
                switch (line.Substring(0, p)) {
                    case "GoodsUnitLast":
                        goodsUnitLast = new HabitValues(value);
                        break;
                    case "GoodsClassLast":
                        goodsClassLast = new HabitValues(value);
                        break;
                    case "LastImageFolderLocation":
                        lastImageFolderLocation = value;
                        break;
                }
            }
        }

        public static UserHabit GetCurrent(int adminId) {
            return new UserHabit(adminId);
        }

        /// <summary>
        /// 删除图片目录后，若管理员上次所在的图库目录在其中，则清空它
        /// </summary>
        public static void RefreshLastImageFolderLocation(string deletedFolder, int adminId) {
            UserHabit uh = new UserHabit(adminId);
            if (uh.LastImageFolderLocation != "" && uh.LastImageFolderLocation.ToLower().IndexOf(deletedFolder.ToLower()) >= 0) {
                uh.LastImageFolderLocation = "";
                uh.Update();
            }
        }

        public int ID {
            get {
                return id;
            }
        }

        /// <summary>
        /// 上次使用的商品单位
        /// </summary>
        public HabitValues GoodsUnitLast {
            get {
                return goodsUnitLast;
            }
        }

        /// <summary>
        /// 上次使用的商品类别ID
        /// </summary>
        public HabitValues GoodsClassLast {
            get {
                return goodsClassLast;
            }
        }

        /// <summary>
        /// 上次所在的图库目录
        /// </summary>
        public string LastImageFolderLocation {
            set {
                lastImageFolderLocation = value;
            }
            get {
                return lastImageFolderLocation;
            }
        }

        /// <summary>
        /// 保存到表中的文本
        /// </summary>
        public string LastCommData {
            get {
                return "GoodsUnitLast=" + goodsUnitLast.ToString() + "\n"
                    + "GoodsClassLast=" + goodsClassLast.ToString() + "\n"
                    + "LastImageFolderLocation=" + lastImageFolderLocation;
            }
        }

        /// <summary>
        /// 保存；没有记录时插入
        /// </summary>
        public void Update() {
            if (haveError) {
                Provider.UserHabitInsert(this);
                haveError = false;
            }
            else {
                Provider.UserHabitUpdate(this);
            }
        }
    }

    /// <summary>
    /// 最近使用的值，最新的在前
    /// </summary>
    public class HabitValues {
        ArrayList values = new ArrayList();

        public HabitValues(string valueStr) {
            string[] parts = valueStr.Split('|');
            for (int i = 0; i < parts.Length; i++) {
                if (parts[i] != "") {
                    values.Add(parts[i]);
                }
            }
        }

        public string[] Values {
            get {
                return (string[])values.ToArray(typeof(string));
            }
        }

        /// <summary>
        /// 把值放到最前面，已有的同值移除
        /// </summary>
        public void AddValue(string value) {
            values.Remove(value);
            values.Insert(0, value);
        }

        public override string ToString() {
            return String.Join("|", Values);
        }
    }
}
