/*
 * Browses uploaded images folder by folder, with sorting, paging, thumbnail creation, folder
 * creation and rescanning. The key query value is split at '_' into keys: keys[0] is a sort code
 * and keys[1] a folder path, and every link the control builds writes both back. On first load,
 * Page_Load fills the folder dropdown, resolves the page number and calls InitData. InitData binds
 * a 30-item page of files, collecting each file ID into sb for a client script, then updates the
 * sort headers and, on page 1, the subfolder list. The button handlers change folder contents and
 * then call InitData again.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Web;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;

using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;
using FenbeNor.Components.WebBase;

using FenbeNor.WebControlLibrary;

namespace FenbeNor.Web.Admin.Ascx
{
    /// <summary>
    ///		ImageList 的摘要说明。
    /// </summary>
    public partial class ImageList : CalveLiaControl
    {
        protected global::System.Web.UI.WebControls.Repeater DLImageList;
        protected global::System.Web.UI.WebControls.Repeater FolderList;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor width;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor path;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor date;
        protected global::System.Web.UI.HtmlControls.HtmlAnchor size;
        protected SFile sf;
        protected string[] outer;
        /// <summary>
        /// The defaults keep both parts empty when the query has no key or only one part, which
        /// means no sort code and the root folder.
        /// </summary>
        protected string[] keys = new string[] { "", "" };
        /// <summary>
        /// Set only in the first-load branch of Page_Load. On a postback it keeps its default of 0,
        /// which GetOrderID then writes into the sort links.
        /// </summary>
        protected int CurrentPage;
        protected int PageSize;
        protected int PageCount;
        protected int ReocrdCount;
        protected FenbeNor.WebControlLibrary.Pagination p;
        protected FenbeNor.Components.Utility.Pagin pa1;
        protected global::System.Web.UI.WebControls.Literal Pager;
        /// <summary>
        /// Created by InitSize at the start of each InitData and filled during DLImageList binding,
        /// so it must exist before DataBind runs.
        /// </summary>
        private StringBuilder sb;
        protected global::System.Web.UI.WebControls.TextBox dirName;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator2;
        protected global::System.Web.UI.WebControls.Button createDiv;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Button refresh;
        /// <summary>
        /// Thumbnail size used for square images, recomputed in each InitData from 90 by 90.
        /// </summary>
        private System.Drawing.Size nSize;
        protected global::System.Web.UI.WebControls.Literal location;
        protected global::System.Web.UI.WebControls.DropDownList dirs;

        private void Page_Load(object sender, System.EventArgs e)
        {
            // A request carrying both CreateImage and path makes a thumbnail for that file before
            // anything else in the load.
            if (Request.QueryString["CreateImage"] != null && Request.QueryString["path"] != null)
            {
                CreateSmallImage(Request.QueryString["path"]);
            }
            string query = Request.QueryString["key"];
            if (query == null) query = "";
            // Example: key=3_photos/ gives keys {"3","photos/"}, and no key gives {"",""}. keys
            // has two slots, so a value with more than one underscore makes CopyTo throw
            // ArgumentException.
            query.Split('_').CopyTo(keys, 0);

            if (!IsPostBack)
            {
                dirs = SFile.GetDirDropDownList(dirs);
                dirs.Attributes["onchange"] = "goToFolder('',this)";
                // Each dropdown value loses everything up to its first '/' and gains a trailing
                // '/', then is compared case-insensitively with keys[1]. For example,
                // "root/photos" becomes "photos/" and is selected for key=3_photos/. A value with
                // no '/' keeps its whole text.
                for (int i = 0; i < dirs.Items.Count;i++ )
                {
                    string after = dirs.Items[i].Value;
                    after = after.Substring(after.IndexOf('/') + 1) + "/";
                    if (String.Compare(keys[1], after,true) == 0)
                    {
                        dirs.SelectedIndex = i;
                    }
                }
                // A missing or zero page number falls back to page 1.
                CurrentPage = (int)Sit.GetID(Request.QueryString["page"]);
                if (CurrentPage == 0)
                {
                    CurrentPage = 1;

                }
                // The new-folder box is prefilled with today's date in the server culture's short
                // date format.
                dirName.Text = DateTime.Now.ToShortDateString();
                InitData();
            }
            // Runs on postbacks too, so the displayed location always follows the current key.
            location.Text = HttpUtility.HtmlEncode(SFile.UploadFilePathForAbsolute + "/" + keys[1]);
            InitScript();
        }

        /// <summary>
        /// The query path is appended to SFile.UploadFilePath, every '/' becomes '\' and doubled
        /// backslashes are collapsed, so a root ending in '/' joined to "/a/b.jpg" gets single
        /// separators. GetThumbnailImage then runs, and "Over" is sent back.
        /// </summary>
        private void CreateSmallImage(string _path)
        {
            SFile chageSize = new SFile();
            _path = SFile.UploadFilePath + _path;
            _path = _path.Replace("/", "\\").Replace("\\\\", "\\");
            chageSize.GetThumbnailImage(_path);
            Sit.Write("Over");
        }
        private void InitScript()
        {
            // Exposes keys to client script as k and as key (k split at '_'), along with the
            // current page. Registering under the name "key" keeps a single copy per page.
            string date = "<script>var k = \"" + HttpUtility.JavaScriptStringEncode(string.Join("_", keys)) + "\";\n";
            date += "page = \"" + Sit.GetPageIndex() + "\";\nvar key = k.split(\"_\");</script>";
            this.Page.RegisterStartupScript("key", date);

        }
        /// <summary>
        /// Casts each element to SFile; an element of any other type throws InvalidCastException.
        /// </summary>
        private SFile[] GetList(object[] o)
        {
            SFile[] sf = new SFile[o.Length];
            for (int i = 0; i < sf.Length; i++)
            {
                sf[i] = (SFile)o[i];
            }
            return sf;
        }
        /// <summary>
        /// Order matters. InitSize must run before DLImageList.DataBind because the item handler
        /// appends to sb and reads nSize. The imgList script is registered after binding so it
        /// holds every bound ID, for example "list12/list15/".
        /// </summary>
        private void InitData()
        {
            InitSize();
            int index = Sit.GetPageIndex();
            PageDataSource pg = SFile.ReturnFilesByPaged(keys[0], keys[1], 30, index);
            // Pager links go to ImagesManage.aspx with $CPage$ standing for the page number plus
            // the attribute-encoded key, so paging keeps the current sort and folder.
            Pager.Text = new Pagin(true,pg.PageCount,pg.CurrentPage,pg.RecordCount,pg.PageSize).GetFooter("ImagesManage.aspx?page=$CPage$&key=" + HttpUtility.HtmlAttributeEncode(string.Join("_", keys)), "");
            DLImageList.DataSource = pg.DataSource;
            DLImageList.DataBind();
           
            InitOrder();
            string[] folder = SFile.ReturnDirectoriesArray(keys[1]);
            // Subfolders are listed only on page 1; later pages leave FolderList unbound.
            if (Sit.GetPageIndex() == 1)
            {
                folder = InitFolder(folder);
                FolderList.DataSource = folder;
                FolderList.DataBind();
            }
            this.Page.RegisterClientScriptBlock("imageList", ("<script>var imgList = \"" + sb.ToString() + "\"</script>"));

        }
        /// <summary>
        /// Inside a subfolder, an empty entry is put first: {"a","b"} becomes {"","a","b"}.
        /// GetName, GetDeleteButton and GetImgUrl treat that empty entry as the up link, with no
        /// delete button. At the root the array is returned unchanged.
        /// </summary>
        private string[] InitFolder(string[] fs)
        {
            if (keys[1] != "")
            {
                string[] str = new string[fs.Length + 1];
                fs.CopyTo(str, 1);
                str[0] = "";
                fs = str;
            }
            return fs;
        }
        protected string GetName(object o)
        {
            return o.ToString() != "" ? o.ToString() : "向上...";
        }
        protected string GetDeleteButton(object o)
        {
            string del = @"删除:<a href=""#1"" onmousedown=""return deleteOne1('" + o.ToString() + @"')""><img alt=""删除此目录"" src=""Images/del.gif""></a>";
            if (o.ToString() == "")
            {
                del = "";
            }
            return del;
        }
        protected string GetImgUrl(object o)
        {
            if (o.ToString() == "")
            {
                return "../editor/images/folder.up.gif";
            }
            return "../editor/Images/folder.big.gif";
        }
        /// <summary>
        /// Fits the given size through SFile.GetSizeForMax with a limit of 90.
        /// </summary>
        private Size getSize(int _width, int height)
        {
            Size size = new Size(_width, height);
            size = SFile.GetSizeForMax(size, 90);
            return size;
        }
        private void InitSize()
        {
            sb = new StringBuilder();
            nSize = getSize(90, 90);
        }
        /// <summary>
        /// Each header toggles within its own pair of codes: date 0/1, size 2/3, name 4/5,
        /// dimensions 6/7. If the column's odd code is active, the link offers the even code and
        /// the text gets ↑. If the even code is active, the text gets ↓. Otherwise the text is left
        /// unchanged and the link offers the odd code. Example: keys {"3","pics/"} shows 大小↑
        /// linking to key=2_pics/, while date, name and dimensions link to 1_pics/, 5_pics/ and
        /// 7_pics/.
        /// </summary>
        private void InitOrder()
        {
            // A copy is edited so keys stays unchanged. Only slot 0 changes, so every link keeps
            // the current folder.
            string[] reques = new string[keys.Length];
            keys.CopyTo(reques, 0);
            if (keys[0] == "1")
            {


                reques[0] = "0";
                date.InnerText = "时间↑";
            }
            else
            {
                if (keys[0] == "0")
                {
                    date.InnerText = "时间↓";
                }
                reques[0] = "1";
            }
            date.HRef = GetOrderID(reques);
            if (keys[0] == "3")
            {


                reques[0] = "2";
                size.InnerText = "大小↑";
            }
            else
            {
                if (keys[0] == "2")
                {
                    size.InnerText = "大小↓";
                }
                reques[0] = "3";
            }
            size.HRef = GetOrderID(reques);
            if (keys[0] == "5")
            {
                reques[0] = "4";
                path.InnerText = "名称↑";
            }
            else
            {
                if (keys[0] == "4")
                {
                    path.InnerText = "名称↓";
                }
                reques[0] = "5";
            }
            path.HRef = GetOrderID(reques);
            if (keys[0] == "7")
            {
                reques[0] = "6";
                width.InnerText = "尺寸↑";
            }
            else
            {
                if (keys[0] == "6")
                {
                    width.InnerText = "尺寸↓";
                }
                reques[0] = "7";
            }
            width.HRef = GetOrderID(reques);
        }
        /// <summary>
        /// Returns the FileID of the row behind a data item; o must be a DataRowView.
        /// </summary>
        protected string GetID(object o)
        {
            SFile sf = new SFile(((DataRowView)o).Row);
            return sf.FileID.ToString();
        }
        private string GetOrderID(string[] re)
        {
            return "../ImagesManage.aspx?page=" + CurrentPage.ToString() + "&key=" + string.Join("_", re);
        }
        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.createDiv.Click += new System.EventHandler(this.createDiv_Click);
            this.refresh.Click += new System.EventHandler(this.refresh_Click);
            this.DLImageList.ItemDataBound += new System.Web.UI.WebControls.RepeaterItemEventHandler(this.DLImageList_ItemDataBound);
            this.Load += new System.EventHandler(this.Page_Load);
        }
        #endregion

        /// <summary>
        /// Rows whose FileName is empty are cleared and skipped, so they neither render nor appear
        /// in imgList.
        /// </summary>
        private void DLImageList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                SFile sf = new SFile(((DataRowView)e.Item.DataItem).Row);
                if (sf.FileName == "")
                {
                    e.Item.Controls.Clear();
                    return;
                }
                // Each shown file adds "list" plus its ID and a '/', which InitData later emits as
                // imgList.
                sb.Append("list" + sf.FileID + "/");
                Literal Name = (Literal)e.Item.FindControl("name");
                if (Name != null)
                {
                    // The full base name goes in the span's title, while the visible text is
                    // shortened by Sit.GetShortString with 10.
                    string shortName = sf.BaseFileName.ToString();
                    Name.Text = ("<span title=\"" + shortName + "\">" + Sit.GetShortString(shortName, 10) + "</span>");
                }
                Name = (Literal)e.Item.FindControl("size");
                if (Name != null)
                {
                    string shortName = SFile.GetFileSizeForString(sf.FileSize);
                    Name.Text = shortName;
                }
                HtmlAnchor a = (HtmlAnchor)e.Item.FindControl("imgSrc");
                if (Name != null)
                {
                    // The link opens the full image. The info and abPath attributes carry the file
                    // ID and the path plus file name for client-side handlers, and the
                    // context-menu and drag behavior are replaced.
                    a.HRef = SFile.GetUrlPath(sf.FilePath.ToString(), sf.FileName.ToString());
                    a.Attributes["oncontextmenu"] = "imageMouseUp(this);";
                    a.Attributes["ondrag"] = "event.returnValue = false;";
                    a.Attributes["info"] = sf.FileID.ToString();
                    a.Attributes["abPath"] = sf.FilePath.ToString() + sf.FileName.ToString();

                }
                HtmlImage image = (HtmlImage)e.Item.FindControl("img");
                if (Name != null)
                {
                    Size size = new Size(Convert.ToInt32(sf.Width), Convert.ToInt32(sf.Height));
                    Name = (Literal)e.Item.FindControl("width");
                    Name.Text = size.Width.ToString();
                    Name = (Literal)e.Item.FindControl("height");
                    Name.Text = size.Height.ToString();
                    string date = "尺寸: " + size.Width + " X " + size.Height + "\n大小: " + SFile.GetFileSizeForString(sf.FileSize) + "\n类型: " + sf.FileType + " 图像";
                    a.Title = date;
                    // Square images share this.nSize, derived from 90 by 90. Other images are
                    // fitted one by one through getSize, and the local nSize here shadows the
                    // field.
                    Size nSize = getSize(Convert.ToInt32(sf.Width), Convert.ToInt32(sf.Height));
                    if (sf.Width != sf.Height)
                    {
                        image.Width = nSize.Width;
                        image.Height = nSize.Height;
                    }
                    else
                    {
                        image.Width = this.nSize.Width;
                        image.Height = this.nSize.Height;
                    }
                    // The image element shows the thumbnail named by SmallFileName, not the full
                    // file.
                    image.Src = SFile.GetUrlPathForSmall(sf.FilePath.ToString(), sf.SmallFileName.ToString());
                }
                Name = (Literal)e.Item.FindControl("joinDate");
                if (Name != null)
                {
                    Name.Text = Convert.ToDateTime(sf.JoinDate).ToShortDateString();
                }
                a = (HtmlAnchor)e.Item.FindControl("del");
                if (a != null)
                {
                    a.Attributes["style"] = "cursor:hand;";
                    // Delete calls the client-side deleteOne with the file ID. The mousedown
                    // handler first clears window.startSelect and window.selectCheckBox.
                    a.Attributes["onclick"] = "return deleteOne(" + sf.FileID + ")";
                    a.Attributes["onmousedown"] = "window.startSelect=false;window.selectCheckBox = false;";

                }
            }

        }

        /// <summary>
        /// Creates keys[1] followed by the typed name, so "pics/" and "new" give "pics/new". A
        /// result of "1" alerts that the folder already exists and "2" that there is no permission
        /// to create it; any other result shows nothing. The list is rebound either way.
        /// </summary>
        private void createDiv_Click(object sender, System.EventArgs e)
        {
            string id = SFile.CreateDirForImage(keys[1] + dirName.Text);
            switch (id)
            {
                case "1":
                    {
                        Response.Write("<script>var exist = true;alert('目录已经存在!')</script>");
                        break;
                    }
                case "2":
                    {
                        Response.Write("<script>var exist = true;alert('没有权限建立目录，请与主机提供商联系!')</script>");
                        break;
                    }
            }
            InitData();
        }

        private void refresh_Click(object sender, System.EventArgs e)
        {
            sf = new SFile();
            string path = keys[1];
            // One trailing '/' or '\' is trimmed only when the path is longer than two characters:
            // "pics/" becomes "pics", but "a/" stays. The folder is then passed to SFile.AddFiles
            // and the list is rebound.
            if (path.Length > 2)
            {
                if (path[path.Length - 1] == '/' || path[path.Length - 1] == '\\')
                {
                    path = path.Substring(0, path.Length - 1);
                }
            }
            sf.AddFiles(path);
            InitData();
        }
    }
}
