/*
 * Represents an article category, and keeps the whole category list in a per-host cache when
 * CacheConfig enables caching for ArticleClass. With caching on, reads go through
 * GetArticleClasses. It loads the list from Provider, orders it with ClassCompositor into
 * top-level classes each followed by their children, and stores that table. Every write calls
 * RemoveCache, so the next read rebuilds the table. With caching off, reads go straight to
 * Provider. The BinderDropDownList methods turn such a table into a tree-shaped DropDownList.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;


namespace FenbeNor.Components.Business {
    public class ArticleClass : DbBaseClass {

        private int classID = 0;
        private string className = String.Empty;
        private int parentID = 0;
        private int amount = 0;
        private int orders = 0;
        private bool isShow = true;
        private int child = 0;
        private string orderState = "";

        /// <summary>
        /// Cache key for the ordered class table, prefixed with the host name.
        /// </summary>
        private string dataArticleClass = Sit.GetHostName() + "_ArticleClass";

        public int ID {
            set {
                classID = value;
            }
            get {
                return this.classID;
            }
        }

        public string Name {
            set {
                className = value;
            }
            get {
                return this.className;
            }
        }

        public int ParentID {
            set {
                parentID = value;
            }
            get {
                return this.parentID;
            }
        }

        public int Amount {
            set {
                amount = value;
            }
            get {
                return this.amount;
            }
        }

        public int Orders {
            set {
                orders = value;
            }
            get {
                return this.orders;
            }
        }
        public bool IsShow {
            set {
                isShow = value;
            }
            get {
                return this.isShow;
            }
        }
        public int Child {
            set {
                child = value;
            }
            get {
                return this.child;
            }
        }

        public string OrderState {
            set {
                orderState = value;
            }
            get {
                return this.orderState;
            }
        }

        public ArticleClass() {
            CheckCache();
        }

        /// <summary>
        /// CheckCache must run first, because it decides whether the row comes from the cached
        /// table or from Provider; a null row leaves the field defaults.
        /// </summary>
        public ArticleClass(int classID) {
            CheckCache();
            if (isCache) {
                dataRow = GetArticleClassFromCache(classID);
            }
            else {
                dataRow = Provider.GetArticleClass(classID);
            }
            InitData(dataRow);
        }

        /// <summary>
        /// Returns the first row in the cached, ordered table whose ClassID matches.
        /// </summary>
        private DataRow GetArticleClassFromCache(int _classID) {
            dataTable = GetArticleClasses();
            if (dataTable != null) {
                dataRows = dataTable.Select("ClassID=" + _classID);
                if (dataRows.Length > 0) {
                    dataRow = dataRows[0];
                }
            }
            return dataRow;
        }
        public void Insert() {

            // Full-width commas become ASCII commas so either separator splits the name. One class
            // is inserted per piece with the same other fields, so "News，Notices" inserts "News"
            // and "Notices". Afterwards className holds the last piece.
            string[] layers = Sit.Split(className.Replace("，", ","), ",");
            foreach (string name in layers) {
                className = name;
                Provider.ArticleClassInsert(this);
            }
            RemoveCache();
        }

        public void Update() {
            Provider.ArticleClassUpdate(this);
            RemoveCache();
        }

        public void Delete() {
            Provider.ArticleClassDelete(this);
            RemoveCache();
        }

        public void Compositor() {
            Provider.ArticleClassCompositor(this);
            RemoveCache();
        }

        private void InitData(DataRow dr) {
            if (dr != null) {
                classID = Convert.ToInt32(dr["ClassID"]);
                className = dr["ClassName"].ToString();
                parentID = Convert.ToInt32(dr["parentID"]);
                amount = Convert.ToInt32(dr["amount"]);
                orders = Convert.ToInt32(dr["orders"]);
                isShow = Convert.ToBoolean(dr["isShow"]);
                child = Convert.ToInt32(dr["Child"]);
            }
        }

        /// <summary>
        /// Returns a table with the same schema. It holds each top-level class (ParentID 0),
        /// highest Orders first, each directly followed by its own children, also highest Orders
        /// first. For example, top A (Orders 2) with child a1 and top B (Orders 5) give B, A, a1.
        /// Rows nested deeper are not copied. The inner Select reassigns dataRows, but the outer
        /// foreach keeps iterating the array it started with.
        /// </summary>
        private DataTable ClassCompositor(DataTable classDataTable) {
            dataRows = classDataTable.Select("ParentID = 0", "Orders Desc");
            DataTable myDataTable = classDataTable.Clone();
            foreach (DataRow dr in dataRows) {
                myDataTable.ImportRow(dr);
                dataRows = classDataTable.Select("ParentID = " + dr["ClassID"], "Orders Desc");
                foreach (DataRow dr2 in dataRows) {
                    myDataTable.ImportRow(dr2);
                }
            }
            return myDataTable;
        }

        public DataTable GetArticleClassForCompositor() {
            if (isCache) {
                dataTable = GetArticleClasses();
            }
            else {
                dataTable = Provider.GetArticleClass();
                if (dataTable != null) {
                    dataTable = ClassCompositor(dataTable);
                }
            }
            return dataTable;
        }

        /// <summary>
        /// On a miss, the Provider table is ordered before it is stored, so cached readers see
        /// parent-then-children order. A null table is neither ordered nor stored.
        /// </summary>
        private DataTable GetArticleClasses() {
            dataCache = Cache.GetCache(dataArticleClass);
            if (dataCache != null) {
                dataTable = (DataTable)dataCache;
            }
            else {
                dataTable = Provider.GetArticleClass();

                if (dataTable != null) {
                    dataTable = ClassCompositor(dataTable);
                    if (dataTable != null) {
                        Cache.AddCache(dataArticleClass, dataTable);
                    }
                }
            }
            return dataTable;

        }

        /// <summary>
        /// With caching on, selects the direct children of the given parent from the cached table
        /// and copies them into a new table through Sit; otherwise Provider answers. Passing 0
        /// yields the top-level classes.
        /// </summary>
        public DataTable GetArticleChildClass(int _parentID) {
            if (isCache) {
                dataTable = GetArticleClasses();
                DataRow[] _dataRows = null;
                if (dataTable != null) {
                    _dataRows = dataTable.Select("ParentID = " + _parentID);
                }
                if (_dataRows != null) {
                    dataTable = Sit.GetConvertDataRowToDataTable(_dataRows);
                }
            }
            else {
                dataTable = Provider.GetArticleChildClasses(_parentID);
            }
            return dataTable;
        }

        /// <summary>
        /// Starts from the single entry "0", which is returned when nothing is found. With caching
        /// on, it matches the class itself or any class whose ParentID is that class, so
        /// grandchildren are left out.
        /// </summary>
        public string[] GetArticleClassID(int _classID) {
            string[] result = new string[] { "0" };
            if (isCache) {
                dataTable = GetArticleClasses();
                if (dataTable != null) {
                    dataRows = dataTable.Select("classID = " + _classID.ToString() + " or ParentID=" + _classID.ToString());
                    if (dataRows.Length > 0) {
                        result = Sit.GetRowsToStr(dataRows, "ClassID");
                    }
                }
            }
            else {
                dataTable = Provider.GetArticleClassList(_classID);
                if (dataTable != null) {
                    result = Sit.GetDataTableToStr(dataTable, "ClassID");
                }
            }
            return result;
        }

        /// <summary>
        /// Adds one item per top-level class: ID as value, name prefixed with └ for the last class
        /// and ├ otherwise. Columns are read by position, so column 0 must be the ID and column 1
        /// the name. With showSmall, children follow their parent, prefixed with │ under a non-last
        /// parent and a full-width space under the last. For example, A with child a1, then B,
        /// gives ├A, │└a1, └B. Each item whose ID equals currentID is marked selected.
        /// </summary>
        public void BinderDropDownList(DropDownList dropDownList, DataTable classList, int currentID, bool showSmall) {
            int count = 0;
            if (classList != null && classList.Rows.Count > 0) {
                dataRows = classList.Select("ParentID = 0");
                foreach (DataRow dr in dataRows) {
                    string space;
                    if (count + 1 == dataRows.Length) {
                        space = "└";
                    }
                    else {
                        space = "├";
                    }
                    ListItem classItem = new ListItem(space + dr[1].ToString(), dr[0].ToString());
                    if (Convert.ToInt32(dr[0]) == currentID)
                        classItem.Selected = true;
                    dropDownList.Items.Add(classItem);
                    if (showSmall) {
                        DataRow[] drc = classList.Select("ParentID = " + dr[0]);
                        int countChild = 0;
                        foreach (DataRow drchild in drc) {
                            if (count + 1 != dataRows.Length) {
                                if (countChild + 1 == drc.Length) {
                                    space = "│└";
                                }
                                else {
                                    space = "│├";
                                }

                            }
                            else {
                                if (countChild + 1 == drc.Length) {
                                    space = "\u3000└";
                                }
                                else {
                                    space = "\u3000├";
                                }
                            }
                            classItem = new ListItem(space + drchild[1].ToString(), drchild[0].ToString());
                            if (Convert.ToInt32(drchild[0]) == currentID)
                                classItem.Selected = true;
                            dropDownList.Items.Add(classItem);
                            countChild++;
                        }
                    }
                    count++;
                }
                dropDownList.DataBind();
            }
        }

        /// <summary>
        /// Binds the top-level classes first and only then inserts the all-categories entry with
        /// value -1 at index 0, because DataBind would otherwise clear it.
        /// </summary>
        public void BinderDropDownListWithFirstLayer(DropDownList drl) {
            ArticleClass ac = new ArticleClass();
            DataTable dt = ac.GetArticleChildClass(0);
            if (dt != null) {
                drl.DataTextField = "ClassName";
                drl.DataValueField = "ClassID";
                drl.DataSource = dt;
                drl.DataBind();
                drl.Items.Insert(0, new ListItem("全部文章类别", "-1"));
            }
        }

        public void BinderDropDownList(DropDownList dl, DataTable dtl, int currentID) {
            BinderDropDownList(dl, dtl, currentID, false);
        }

        /// <summary>
        /// Shows children too and passes 0 as currentID.
        /// </summary>
        public void BinderDropDownList(DropDownList dl, DataTable dtl) {
            BinderDropDownList(dl, dtl, 0, true);
        }

        /// <summary>
        /// Returns an empty string when ID is 0. For a class with a parent, loads the parent's row
        /// into this object's own fields and prepends a link to it, giving parent--&gt;child. Only
        /// one parent level is added, and afterwards the object holds the parent's values.
        /// </summary>
        public string GetArticleClassPath() {
            string articleClassPath = "";
            if (classID != 0) {
                articleClassPath = "<a href='../../" + UrlLink.GetArticleClassLink(classID.ToString(), "1") + "'>" + className + "</a>";
                if (parentID != 0) {
                    dataRow = Provider.GetArticleClass(parentID);
                    InitData(dataRow);
                    articleClassPath = "<a href='../../" + UrlLink.GetArticleClassLink(classID.ToString(), "1") + "'>" + className + "</a>-->" + articleClassPath;
                }
            }
            return articleClassPath;
        }


        private void RemoveCache() {
            if (isCache) {
                Cache.RemoveCache(dataArticleClass);
            }
        }

        /// <summary>
        /// Both constructors call this before any read.
        /// </summary>
        private void CheckCache() {
            CacheConfig cc = new CacheConfig();
            isCache = cc.CheckCache(CacheConfigNames.ArticleClass.ToString());
        }
    }



}
