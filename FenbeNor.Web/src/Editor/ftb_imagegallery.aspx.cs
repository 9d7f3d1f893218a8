/*
 * Serves the editor's image picker for folders below the upload root. It shows a location label,
 * an up tile, subfolder tiles and one page of thumbnails, and each tile is wired to client click
 * and double-click calls. Page_Load resolves the root and current folder from rif and cif, or from
 * the admin's remembered folder, keeps them in hidden fields and renders through DisplayImages. On
 * postback the upload, delete and create-folder handlers run after Page_Load, change files and
 * records through SFile, then render again over the cleared panels. Text placed in script goes
 * through ToScriptString or ToScriptValue.
 */
namespace FenbeNor.Web.Editor
{
	using System;
	using System.IO;
	using System.Text;
	using System.Globalization;
	using System.Drawing;
	using FenbeNor.Components;
	using FenbeNor.Components.Utility;
	using FenbeNor.Components.Business;
	using FenbeNor.Components.Business.UserHabits;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using System.Data;
	using System.Web.UI;
	using System.Web;
	using FenbeNor.Components.Configs;
	using FenbeNor.Components.WebBase;

	public class ftb_imagegallery : CalveLiaAdminPage
	{
		private string InvalidFileTypeMessage = "您无法上传这种类型的文件。";
		private string[] AcceptedFileTypes = new string[] {"jpg","jpeg","jpe","gif","png"};

		/// <summary>
		/// Filled in DisplayImages before any tile is built and prefixed to every image URL; it is
		/// empty when the site runs at the root.
		/// </summary>
		private string AppUrl = "";
		private bool UploadIsEnabled = true;
		private bool DeleteIsEnabled = true;

		/// <summary>
		/// Used as the root when rif is -1, for both folders when rif or cif is missing, and as the
		/// current folder whenever the listing reports NoDate.
		/// </summary>
		private string DefaultImageFolder = "UploadFile/";
		protected System.Web.UI.WebControls.Panel MainPage;
        protected System.Web.UI.WebControls.Panel iframePanel;
        protected System.Web.UI.WebControls.Panel UploadPanel;
        protected System.Web.UI.WebControls.Panel GalleryPanel;
        protected System.Web.UI.WebControls.Panel location;
        protected System.Web.UI.WebControls.Button DeleteImage;
		/// <summary>
		/// The hidden folder fields carry state across postbacks; Page_Load rewrites them only when
		/// a frame value is present, otherwise the posted values stay.
		/// </summary>
		protected System.Web.UI.HtmlControls.HtmlInputHidden RootImagesFolder;
		protected System.Web.UI.HtmlControls.HtmlInputHidden FileToDelete;
		protected System.Web.UI.HtmlControls.HtmlInputHidden CurrentImagesFolder;
        protected System.Web.UI.HtmlControls.HtmlInputHidden isFile;
        protected System.Web.UI.WebControls.Label gallerymessage;
        protected System.Web.UI.HtmlControls.HtmlInputFile UploadFile;
        protected System.Web.UI.WebControls.Literal ResultsMessage;
        protected System.Web.UI.WebControls.Literal Footer;
        protected System.Web.UI.WebControls.Button UploadImage;
        protected System.Web.UI.WebControls.TextBox dirName;
        protected System.Web.UI.WebControls.Button createName;
        protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		
		/// <summary>
		/// 初始化脚本
		/// </summary>
		private void InitScript()
		{
			UploadImage.Attributes["onclick"] = "FileTypeCheck();";
			string str = "<script>var isEditor = ";
			// isEditor is true only when isOp is absent; any value, even an empty one, makes it
			// false.
			if (Request.QueryString["isOp"] == null)
				str+="true";
			else
				str+="false";
			str+=";\n var uploadFile = '"+UploadFile.ClientID+"'";
			str+=";\n</script>";
			RegisterStartupScript("isEditor",str);
		}

		private void Page_Load(object sender, System.EventArgs e)
		{
			InitScript();

			// parm defaults to 0; ToScriptValue writes numbers bare and anything else as an
			// escaped string, so 12 gives var parm = 12 and abc gives var parm = "abc".
			string parm = Request.QueryString["parm"];
			if (parm == null)
				parm = "0";
			this.Page.RegisterStartupScript("parm", "<script>var parm = " + ToScriptValue(parm) + "</script>");
						
			this.Page.SmartNavigation = false;

			string frame = string.Empty + Request["frame"];

			DeleteImage.Attributes["onclick"] = "return checkDelete();"; 

			if (frame != "")
			{
				MainPage.Visible = true;
				iframePanel.Visible = false;
				string root = string.Empty + Request["rif"];
				string currentPath = string.Empty + Request["cif"];
				UserHabit userHabit = UserHabit.GetCurrent(CurrentAdmin.ID);
				// rif of -1 means the default root plus the folder stored in the current admin's
				// UserHabit, with the default stored first when nothing is there yet.
				if (root == "-1") 
				{
					if (userHabit.LastImageFolderLocation == "")
					{
						userHabit.LastImageFolderLocation=  DefaultImageFolder;
						userHabit.Update();
					}
					RootImagesFolder.Value = DefaultImageFolder;
					CurrentImagesFolder.Value = (userHabit.LastImageFolderLocation.Replace("|",""));
				}
				else
				{
					// rif and cif are taken only as a pair; if either is empty, both folders
					// become the default.
					if (currentPath != "" && root != "")
					{
						RootImagesFolder.Value = root;
						CurrentImagesFolder.Value = currentPath;
					}
					else
					{
						RootImagesFolder.Value = DefaultImageFolder;
						CurrentImagesFolder.Value = DefaultImageFolder;
					}
					//记忆操作过的图库目录
					string targetFolder = CurrentImagesFolder.Value;
					if (userHabit.LastImageFolderLocation != targetFolder)
					{
						userHabit.LastImageFolderLocation = targetFolder;
						userHabit.Update();
					}
				} 
				UploadPanel.Visible = UploadIsEnabled;
				DeleteImage.Visible = DeleteIsEnabled;
			}

			// Runs on every request before any click handler; the handlers call it again after
			// their changes.
			DisplayImages();
			ResultsMessage.Text = "";

			// Only on first load is the new-folder box prefilled with today's short date in the
			// server culture, so a typed name survives postbacks.
			if (!IsPostBack)
				dirName.Text = DateTime.Now.ToShortDateString();
		}


		public void DeleteImage_OnClick(object sender, System.EventArgs e) 
		{
			string absSaveImageDir = SFile.UploadFilePathForAbsolute.ToLower() + "/";
			// The path is lowercased, every upload-prefix occurrence is removed and backslashes
			// become /. With prefix /up, /up/pics/a.jpg becomes pics/a.jpg, and deleteFile is site
			// root + /up/ + pics/a.jpg.
			string deleteFullPath = FileToDelete.Value.ToLower().Replace(absSaveImageDir,"").Replace(@"\","/");
			string deleteFile = Sit.SiteRootFolder + absSaveImageDir + deleteFullPath;
			// A path that resolves outside the upload folder, for example through .. segments, is
			// left alone and the gallery is just redrawn.
			if (!IsInsideUploadFolder(deleteFile))
			{
				DisplayImages();
				return;
			}
            string deleteResult;
			// isFile of "false" selects folder deletion; any other value deletes a single file and
			// its record.
			if (isFile.Value == "false")
			{
				// DeleteDir gets the relative path and returns a code: 0 removed, 1 has
				// subfolders, 2 has files; other codes are shown as returned.
				deleteResult = SFile.DeleteDir(deleteFullPath);
                switch (deleteResult)
                {
                    case "0":
                        deleteResult = "删除成功。";
                        break;
                    case "1":
                        deleteResult = "不能删除非空目录(有子目录)。";
                        break;
                    case "2":
                        deleteResult = "不能删除非空目录(有文件)。";
                        break;
                }
                ResultsMessage.Text = deleteResult;
			}
			else
			{
				FileInfo fi = new FileInfo(deleteFile);
				// A missing file skips the delete and the message but not the record step below;
				// an exception from Delete is ignored and the message is still set.
				if (fi.Exists) 
				{
					try
					{
						fi.Delete();
					}
					catch
					{
					}
					ResultsMessage.Text = "删除成功。";
				}

				//删除数据库
				if (deleteFullPath.Length > 1 && deleteFullPath[0] == '/')
					deleteFullPath = deleteFullPath.Substring(1);
				// After a leading / is dropped, the split falls after the last /: pics/a.jpg gives
				// folder pics/ and name a.jpg, while a bare a.jpg gives no folder and name a.jpg.
				int pos = deleteFullPath.LastIndexOf('/') ;
				string fold;
				string fileN;
				if (pos != -1)
				{
					pos++;
					fold = deleteFullPath.Substring(0,pos);
					fileN = deleteFullPath.Substring(pos);
				}
				else
				{
					fold = "";
					fileN = deleteFullPath;
				}
				SFile sfile = new SFile(fold,fileN);
				PageDataSource pds =sfile.GetFileListForDB("", fold, 2, 1);
				DataTable dt = pds.DataSource;
				if (dt == null) dt = new DataTable();
				// With exactly one row from the folder query, the record is kept and its file
				// fields are blanked; with none or several rows, it is deleted.
				if (dt.Rows.Count==1)
				{
					sfile.FileName = "";
					sfile.FileSize = 0;
					sfile.Backup = "";
					sfile.FileType = "";
					sfile.SmallFileName = "";
					sfile.SmallFileSize = 0;
					sfile.Width = 0;
					sfile.Height = 0;
					sfile.BaseFileName = "";
					sfile.Update();
				}
				else
					sfile.Delete();
			}

			DisplayImages();		
		}


		private bool IsInsideUploadFolder(string path)
		{
			// GetFullPath collapses . and .. on both sides, and the base keeps its trailing
			// separator, so /upload2 does not pass for /upload. Case is ignored because the caller
			// lowercased its part.
			string baseDir = Path.GetFullPath(Sit.SiteRootFolder + SFile.UploadFilePathForAbsolute + "/");
			string full = Path.GetFullPath(path);
			return full.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
		}

		private static string ToScriptValue(string value)
		{
			double d;
			// Invariant float parsing lets values such as 12, -3.5 or 1e3 through bare; anything
			// else is quoted.
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
				return value;
			return "\"" + ToScriptString(value) + "\"";
		}

		private static string ToScriptString(string value)
		{
			StringBuilder sb = new StringBuilder();
			foreach (char c in value)
			{
				if (c < 0x20 || c == '"' || c == '\'' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
					sb.Append("\\u").Append(((int)c).ToString("x4"));
				else
					sb.Append(c);
			}
			return sb.ToString();
		}

		public void UploadImage_OnClick(object sender, System.EventArgs e) 
		{
			// IsValid reflects the page validators; if any fails, nothing is saved and the type
			// message is shown.
			if (Page.IsValid)
			{
				string absSaveImageDir = SFile.UploadFilePathForAbsolute.ToLower() + "/";
				// The folder is made relative by lowercasing it and removing the upload prefix
				// before SFile.AddFile stores the posted file there.
				string targetFolder = CurrentImagesFolder.Value.ToLower().Replace(absSaveImageDir,"");
				WaterMarkConfig wat = new WaterMarkConfig();
				SFile.AddFile(UploadFile.PostedFile,targetFolder,true,wat);
			}
			else
			{
				ResultsMessage.Text = InvalidFileTypeMessage;
			}
			DisplayImages();
		}

		private int PageSize
		{
			get
			{
				return 50;
			}
		}

		private int CurrentPage 
		{
			get 
			{
				return Sit.GetPageIndex();
			}
		}

		/// <summary>
		/// 显示图片
		/// </summary>
		public void DisplayImages()
		{
			PageDataSource pds = SFile.ReturnFilesByPaged("1",CurrentImagesFolder.Value,PageSize, CurrentPage);
			// On NoDate the current folder resets to the default, which the subfolder list and
			// every link below then use.
			if (pds.NoDate)
			{
				CurrentImagesFolder.Value = DefaultImageFolder;
			}
			string[] SubDirectories = SFile.ReturnDirectoriesArray(CurrentImagesFolder.Value);
			string root = System.Web.HttpContext.Current.Request.PhysicalApplicationPath;

			if (CurrentImagesFolder.Value == "/")
				CurrentImagesFolder.Value = SFile.UploadFilePathForAbsolute + "/";

			// Both panels are cleared first, so a second call in the same request replaces the
			// tiles rather than duplicating them.
			location.Controls.Clear();
			location.Controls.Add(new LiteralControl("当前目录：" + HttpUtility.HtmlEncode(SFile.UploadFilePathForAbsolute +"/"+ CurrentImagesFolder.Value.ToLower().Replace(SFile.UploadFilePathForAbsolute.ToLower()+"/",""))));
            AppUrl = "";
            if (Sit.CurrentRunFolder != RunFolder.Root)
            {
                AppUrl = "/" + Sit.RunFolderName;
            }
            string jubo_AppUrl = "<script> var AppUrl = \"" + AppUrl + "\"</script>";
            RegisterStartupScript("AppUrl", jubo_AppUrl);
			GalleryPanel.Controls.Clear();
			// With no files and no subfolders the method stops here, leaving the gallery empty and
			// the footer untouched.
			if ((pds.DataSource == null || pds.DataSource.Rows.Count == 0)  && (SubDirectories == null || SubDirectories.Length == 0))
			{
				return;
			}
			
			if (!(CurrentImagesFolder.Value.ToLower().Replace(SFile.UploadFilePathForAbsolute.ToLower()+"/","") == "" || CurrentImagesFolder.Value == "/" || CurrentImagesFolder.Value == ""))
			{
				HtmlImage img = new HtmlImage();
				img.Src = AppUrl+"/editor/images/folder.up.gif";
				img.Attributes["unselectable"] = "on";
				img.Attributes["align"] = "absmiddle";
				img.Attributes["vspace"] = "36";

				string up="";
				try
				{
					// up drops the last two / segments: pics/sub/ gives pics/, and pics/ gives the
					// upload prefix plus /. Replace keeps the length, so the index from the
					// normalized copy fits the original.
					int pos = CurrentImagesFolder.Value.Replace(@"\","/").LastIndexOf("/");
					if (pos != -1)
					{
						up = CurrentImagesFolder.Value.Substring(0,CurrentImagesFolder.Value.Replace(@"\","/").LastIndexOf("/") );
						pos = up.Replace(@"\","/").LastIndexOf("/");
						if (pos != -1)
							up = up.Substring(0,up.LastIndexOf("/"));
						else
							up = SFile.UploadFilePathForAbsolute;
					}
					up+="/";
				}
				catch {}
				
				Panel holderPanel = new Panel();
				holderPanel.CssClass = "imageholder";
				holderPanel.Attributes["unselectable"] = "on";
				holderPanel.Attributes["onclick"] = "divClick(this,'');";
				holderPanel.Attributes["ondblclick"] = "gotoFolder('"+ToScriptString(RootImagesFolder.Value)+"','"+ToScriptString(up)+"');";
				holderPanel.Controls.Add(img);
						
				Panel spacerPanel = new Panel();
				spacerPanel.CssClass = "imagespacer";
				spacerPanel.Controls.Add(holderPanel);

				Panel titleHolder = new Panel();
				titleHolder.CssClass = "titleHolder";
				titleHolder.Controls.Add(new LiteralControl("向上"));
				spacerPanel.Controls.Add(titleHolder);
				spacerPanel.ToolTip = "双击到上一层目录！";
				GalleryPanel.Controls.Add(spacerPanel);
			}

			foreach( string s in SubDirectories)
			{
				try
				{ 
					string directory= s.ToString();

				
					HtmlImage img = new HtmlImage();
					img.Src = AppUrl+"/editor/Images/folder.big.gif";
					img.Attributes["unselectable"] = "on";
					img.Attributes["align"] = "absmiddle";
					img.Attributes["vspace"] = "29";

					Panel holderPanel = new Panel();
					holderPanel.CssClass = "imageholder";
					holderPanel.Attributes["unselectable"] = "on";
					holderPanel.Attributes["onclick"] = "divClick(this,'"+ToScriptString(CurrentImagesFolder.Value+directory)+"');";
					// Double-click passes the folder relative to the upload prefix, plus the
					// directory without the physical application path.
					holderPanel.Attributes["ondblclick"] = "gotoFolder('"+ToScriptString(RootImagesFolder.Value)+"','"+ToScriptString(CurrentImagesFolder.Value.ToLower().Replace(SFile.UploadFilePathForAbsolute.ToLower()+"/","")+directory.Replace(root,""))+"');";
					holderPanel.Controls.Add(img);
					
					Panel spacerPanel = new Panel();
					spacerPanel.CssClass = "imagespacer";
					spacerPanel.Controls.Add(holderPanel);

					Panel titleHolder = new Panel();
					titleHolder.CssClass = "titleHolder";
					titleHolder.Controls.Add(new LiteralControl((directory).Replace(root,"").Replace("/","")));
					spacerPanel.Controls.Add(titleHolder);
					spacerPanel.ToolTip = "双击进入此目录！";
					GalleryPanel.Controls.Add(spacerPanel);
				}
				catch{}
			}
			// The pager uses the totals of the page fetched at the start; its links come from
			// GetLocation and open in the parent frame.
			Pagin pa = new Pagin(true,pds.PageCount,pds.CurrentPage,pds.RecordCount,pds.PageSize);
			string loc = GetLocation();

			Footer.Text = pa.GetFooter(loc,"","_parent");

			if (pds.DataSource != null)
				foreach(DataRow dr in pds.DataSource.Rows)
				{
					AddImage(new SFile(dr));
				}
			gallerymessage.Text = "";
		}

		private SFile[] GetSFileListFromArray(object[] sou)
		{
			SFile[] ss=new SFile[sou.Length];
			for(int i = 0; i < ss.Length; i++)
			{
				ss[i] = (SFile)sou[i];
			}
			return ss;
		}

		/// <summary>
		/// 获得当前访问的url参数
		/// </summary>
		/// <returns></returns>
		private string GetLocation()
		{
			// Missing rif, cif and ftb become empty and a missing isOp becomes 0; rif and cif are
			// escaped with ToScriptString while ftb goes in raw.
			string rif = Request.QueryString["rif"];
			string cif = Request.QueryString["cif"];
			string ftb = Request.QueryString["ftb"];
			if (rif == null)
				rif = "";
			if (cif == null)
				cif = "";
			if (ftb == null)
				ftb = "";

			string loc;
			string isOp = Request.QueryString["isOp"];
			if (isOp == null)
				isOp = "0";
			loc = "ftb.imagegallery.aspx?rif="+ToScriptString(rif)+"&cif="+ToScriptString(cif)+"&ftb="+ftb+"&isOp="+isOp+"&page=$CPage$";
			return loc;
		}

		/// <summary>
		/// 创建图片地址的容器
		/// </summary>
		private void AddImage(SFile sf)
		{
			if (sf.FileName == "")
				return;
			try
			{
				HtmlImage img = new HtmlImage();

				img.Src = AppUrl+sf.SmallFullAbsoluteUrlPathAndName;
				// Only the Width that SFile.GetSizeForMax returns for 95 is applied; no height is
				// set on the image.
				Size thumbSize = SFile.GetSizeForMax(sf.Width,sf.Height,95);
				img.Width = thumbSize.Width;
				img.Attributes["unselectable"] = "on";
				img.Attributes["align"] = "absmiddle";

			
				Panel holderPanel = new Panel();
				holderPanel.CssClass = "imageholder";
				holderPanel.Attributes["onclick"] = "divClick(this,'"+sf.FullAbsoluteUrlPathAndName+"',true,"+sf.Width+","+sf.Height+");";
				holderPanel.Attributes["ondblclick"] = "returnImage('"+sf.FullAbsoluteUrlPathAndName+"','"+sf.Width+"','"+sf.Height+"');";
				holderPanel.Controls.Add(img);

				Panel spacerPanel = new Panel();
				spacerPanel.CssClass = "imagespacer";
				spacerPanel.Controls.Add(holderPanel);
	
				Panel titleHolder = new Panel();
				titleHolder.CssClass = "titleHolder";
				titleHolder.Controls.Add(new LiteralControl(sf.FileName + "<BR>" + sf.Width + "x" + sf.Height));
				spacerPanel.Controls.Add(titleHolder);
			
				spacerPanel.ToolTip = "双击选择图片！";
				GalleryPanel.Controls.Add(spacerPanel);
			}
			catch{}
		}

	

		#region Web Form Designer generated code
		protected override void OnInit(EventArgs e)
		{
			// Set before the base OnInit, so it already holds during Load and the click handlers.
			FenbeNor.Components.Sit.CurrentFolderLayer = 1;
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
            this.UploadImage.Click += new System.EventHandler(this.UploadImage_OnClick);
			this.DeleteImage.Click += new System.EventHandler(this.DeleteImage_OnClick);
            this.createName.Click += new System.EventHandler(this.createName_Click);
            this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

        private void createName_Click(object sender, System.EventArgs e)
        {
            string absSaveImageDir = SFile.UploadFilePathForAbsolute.ToLower() + "/";
            string targetFolder = CurrentImagesFolder.Value.ToLower().Replace(absSaveImageDir, "");
            string fileName = dirName.Text.Trim();
            string ret;
            bool isReload = false;
            if (fileName == "")
            {
                ResultsMessage.Text = "请输入要创建目录的名称。";
                return;
            }
            // The relative folder switches to backslashes and the name is appended: pics/ with new
            // gives pics\new.
            targetFolder = targetFolder.Replace('/', '\\') + fileName;
            ret = SFile.CreateDirForImage(targetFolder);
            // Code 0 means created and triggers a redraw so the new folder shows; 1 means it
            // already exists; other codes are shown as returned.
            switch (ret)
            {
                case "0":
                    ret = "新建成功。";
                    isReload = true;
                    break;
                case "1":
                    ret = "此目录已经存在。";
                    break;
            }
            ResultsMessage.Text = ret;
            if (isReload)
                DisplayImages();
        }
	}
}
