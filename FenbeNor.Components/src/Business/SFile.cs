/*
 * Manages image files under the site's UploadFile folder and mirrors each one as a database record
 * through the data provider. An upload enters through the static AddFile and goes through these
 * steps in order: the posted name is filtered, optionally replaced by a generated name and made
 * unique on disk. The file is then saved, watermarked in place, given a thumbnail in a 'small'
 * subfolder and recorded, and a failed record removes the saved file again. AddFiles runs the
 * other way, scanning the disk for allowed files the database does not know and registering them
 * together with their ancestor folders. Other helpers page and sort records, draw folder trees for
 * drop-down lists, create and delete folders with string result codes, and wrap plain file and log
 * operations, with IsInsideUploadFolder rejecting targets outside the upload root.
 */
using System;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Web.UI.WebControls;
using Image = System.Drawing.Image;
using System.IO;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Business.Configs;
using FenbeNor.Components.DBProvider;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// Summary description for SFile.
	/// </summary>
	public class SFile : DbBaseClass
	{
		/// <summary>
		/// Leaves every field at its declared default; used for new records that are filled through
		/// properties and for calls that only need Provider.
		/// </summary>
		public SFile()
		{
		}		

		/// <summary>
		/// Longest name kept as uploaded; longer names get a generated name in AddFile, and
		/// AddFiles applies the same 45 as a literal.
		/// </summary>
		static int maxFileNameLength = 45;

		/// <summary>
		/// Pixel size of the original; GetNewFile fills it only for ImageType files whose bytes
		/// load as an image, otherwise it stays 0.
		/// </summary>
		private int width;
		private int height;
		/// <summary>
		/// Byte size of the thumbnail, set by InitSmallFileInfo only when the thumbnail file exists
		/// on disk.
		/// </summary>
		private int smSize;
		private int fID = 0;
		private int fSize = 0;
		/// <summary>
		/// Folder part relative to UploadFilePath, written with a trailing '/' by the code here, so
		/// FilePath + FileName forms the relative file path.
		/// </summary>
		private string fPath = "";
		private string fType = "";
		/// <summary>
		/// Name before any renaming; CheckNewFiles also matches disk files against FilePath +
		/// BaseFileName so a renamed file is not registered twice.
		/// </summary>
		private string baseFileName = "";
		private string backup = "";
		private string fName = "";
		private string smName = "";
		/// <summary>
		/// Defaults to construction time; InitData overwrites it from the row and GetNewFile sets
		/// it again.
		/// </summary>
		private DateTime fJoinDate = DateTime.Now;
		/// <summary>
		/// Each instance asks Sit.DbProvider() for its own provider; the constructors and Update
		/// use this field, while the other methods go through the inherited Provider.
		/// </summary>
		private IDataProvider provider = Sit.DbProvider();

		#region AddFile Method

		/// <summary>
		/// 添加一个图片文件。
		/// </summary>
		/// <param name="hpf">要添加图片的控件</param>
		public static void AddFile(System.Web.HttpPostedFile hpf)
		{
			// Uploads into the upload root with no subfolder and discards the success flag.
			AddFile(hpf,"");
		}

		public static bool AddFile(System.Web.HttpPostedFile hpf ,string path)
		{
			int c;
			// c receives the target folder's record count, which this overload drops.
			return AddFile(hpf,path,false,out c);
		}

		public static bool AddFile(System.Web.HttpPostedFile hpf ,string path ,bool isCheck,out int currentFolderImageCount)
		{
			// A fresh WaterMarkConfig is built for each call and passed on to the full overload.
			return AddFile(hpf,path,isCheck,new WaterMarkConfig(),out currentFolderImageCount);
		}

		public static bool AddFile(System.Web.HttpPostedFile hpf ,string path,bool isCheck,WaterMarkConfig wmc )
		{
			int c;
			return AddFile(hpf,path,isCheck,wmc,out c);
		}

		/// <summary>
		/// Builds a replacement name: for type 1 the current year, month, day, hour, minute and
		/// second are concatenated without zero padding and followed by the shared uploadFileIndex
		/// counter; any other type yields only the extension.
		/// </summary>
		private static string GetReNamedFileName(int type,string name)
		{
			string result = "";
			if(type == 1)
			{
				DateTime date = DateTime.Now;
				result = date.Year.ToString()+date.Month.ToString()+date.Day.ToString()+date.Hour.ToString()+date.Minute.ToString()+date.Second.ToString()+(uploadFileIndex ++);
				// Counter values 0 through 500 are used before it wraps back to 0; the counter is
				// static and shared by all callers.
				if( uploadFileIndex > 500) uploadFileIndex = 0;
			}
			// The extension is taken from the last dot, so 'photo.large.png' keeps '.png', while a
			// name without a dot such as 'readme' gets '.jpg'.
			int p = name.LastIndexOf(".");
			if( p!= -1)
			{
				result += name.Substring(p);
			}else{
				result += ".jpg";
			}
			return result;
		}

        /// <summary>
        /// Full upload path; returns true only when the file is saved, watermarked and recorded.
        /// path is a folder relative to UploadFilePath and is concatenated directly with the file
        /// name, so it needs a trailing separator unless empty.
        /// </summary>
        public static bool AddFile(System.Web.HttpPostedFile hpf, string path, bool isCheck, WaterMarkConfig wmc, out int currentFolderImageCount)
        {
            bool result = false;
            //取得图片名称        
            string filename = hpf.FileName;

            //创建实体        
            SFile sf = new SFile();
			// Counts existing records of the target folder by requesting a single page of up to
			// 99999999 rows; the count is reported even when the upload is then rejected.
			currentFolderImageCount = SFile.ReturnFiles("",path,99999999,1).Length;
            // Only AcceptedFileTypes extensions pass; anything else returns false before anything
            // touches the disk.
            if (IsValidFileType(filename))
            {
				// Keeps the last segment after '/' or '\' and passes it through Sit.GetFilterSql
				// before any other naming step.
				string shortName = Sit.GetFilterSql(SFile.GetFileNameFromPath(filename));
				//不允许文件名只用黑线组成(.根柏成).
				if(shortName.IndexOf(".") == 0) shortName = "cyvoriaFile" + shortName;
				// A name over 45 characters is replaced here already, so the baseFileName taken
				// below is the generated name rather than the original one.
				if(shortName.Length > maxFileNameLength)
				{
					shortName = GetReNamedFileName(1,shortName);
				}
				string baseFileName = shortName;
				// With the rename setting at '1' every upload gets a generated name, while
				// baseFileName still holds the filtered original.
				if(Config.Current.BasicInfo[BasicConfigNames.UploadFileRename].ToString() == "1" || shortName.Length > maxFileNameLength)
				{
					shortName = GetReNamedFileName(1,shortName);
				}

                //处理是否已经存在图片        
				shortName = CheckHaveFileForDisk(UploadFilePath + path,shortName);
                // CheckHaveFileForDisk returns a free name; the resolved full path must still lie
                // under the upload root, otherwise nothing is written and false is returned.
                if ( shortName != "" && IsInsideUploadFolder(UploadFilePath + path + shortName))
                {
					// Gets UploadFilePath, which ends with a backslash, so the folder created is
					// the upload root itself; subfolders named in path are not created here.
					CreateDirectoryByPathAndFileName(UploadFilePath);
					if(SaveFile(hpf,UploadFilePath + path + shortName))
					{
						// Reads size, type and dimensions back from the saved file; baseFileName
						// becomes the record's BaseFileName.
						sf = sf.GetNewFile(path + shortName,baseFileName);
                    
						result= sf.AddFile(sf,isCheck,wmc);
						// Keeps disk and database in step: a failed watermark or insert deletes
						// the file that was just saved.
						if(!result)DeleteFile(UploadFilePath + path + shortName);
					}else result = false;
                }
			}
			
            return result;
		}

		/// <summary>
		/// 检查指定的物理路径是否位于文件管理目录之内
		/// </summary>
		/// <param name="fullPath">物理路径</param>
		/// <returns></returns>
		private static bool IsInsideUploadFolder(string fullPath)
		{
			try
			{
				// Both paths go through Path.GetFullPath, so '..' segments are collapsed before
				// comparing; the root gets a trailing separator so a sibling such as 'UploadFile2'
				// does not pass as inside 'UploadFile'.
				string root = Path.GetFullPath(UploadFilePath);
				string sep = Path.DirectorySeparatorChar.ToString();
				if(!root.EndsWith(sep)) root += sep;
				string target = Path.GetFullPath(fullPath);
				// The root folder itself, given without a trailing separator, counts as inside.
				if(!target.EndsWith(sep) && string.Compare(target + sep,root,true) == 0) return true;
				// Prefix comparison ignores case.
				return target.StartsWith(root,StringComparison.OrdinalIgnoreCase);
			}
			catch
			{
				// Any path GetFullPath rejects, for example one with invalid characters or an
				// empty string, is treated as outside.
				return false;
			}
		}

		public static bool SaveFile(System.Web.HttpPostedFile phf,string path)
		{
			// Errors while saving are written to run.log through AppendLog and reported as false
			// instead of being thrown.
			try
			{
				phf.SaveAs(path);
				return true;
			}
			catch(Exception exp_)
			{
				AppendLog(exp_.GetBaseException().Message + exp_.Message);
				return false;
			}
		}

		/// <summary>
		/// 检查磁盘上有没有重名,没有返回原名,如果有重名自动在文件名后用数字区分(如:芭比Q.jpg-->芭比Q1.jpg-->芭比Q2.jpg.再有就是芭比Q2.1.jpg.芭比Q2.2.jpg)
		/// </summary>
		/// <param name="fullDir">含服完整目录的物理路径(格式如:c:\file\\)很结尾的地方带上单个斜线.</param>
		/// <param name="fileName">检查的名</param>
		/// <returns></returns>
		private static string CheckHaveFileForDisk(string fullDir ,string fileName)
		{
			string result = fileName;
			string f = fullDir + fileName;
			// Example with 'a.jpg' taken: 'a.1.jpg' is tried next; if that is taken too, the part
			// after the inner dot is '1', so 'a.2.jpg' follows, and so on.
			if(ExistsFile(f))
			{
				//文件存在
				string suffix,nameAndIndex;
				int d = fileName.LastIndexOf(".");
				if(d != -1)
				{
					suffix = fileName.Substring(d);
					string prename = fileName.Substring(0,d);
					d = prename.LastIndexOf(".");
					if( d != -1)
					{
						nameAndIndex = prename.Substring(0,d);
						prename = prename.Substring(d + 1);
						// The text after the inner dot goes through Sit.IsNumericForTry with '0'
						// as the second argument, then is converted and incremented; for 'a.7.jpg'
						// this gives 'a.8.jpg'.
						d = Convert.ToInt32(Sit.IsNumericForTry( prename ,"0"));
						d++;
						result = nameAndIndex + "." + d + suffix;
					}else{
						result = prename + ".1" + suffix;
					}
				}else
				{
					// A name without any dot gets '.1.jpg' appended, so 'readme' becomes
					// 'readme.1.jpg'.
					result = fileName + ".1.jpg" ;
				}
				// Recursion continues until ExistsFile reports the candidate missing.
				result = CheckHaveFileForDisk(fullDir,result);
			}

			return result;
		}
		/// <summary>
		/// 添加自身数据到数据库中.
		/// </summary>
		/// <returns></returns>
		public bool AddFile()
		{
			// Runs the full file path of watermark, thumbnail and insert, with isCheck set to
			// true.
			return AddFile(this,true);
		}

        /// <summary>
        /// 添加自身数据到数据库中.
        /// </summary>
        /// <returns></returns>
        public bool AddFile(bool isCheck)
        {
            return this.AddFile(this, isCheck);
        }

		public bool AddFile(SFile sf,bool isCheck)
		{
			return AddFile(sf,isCheck,new WaterMarkConfig());
		}

        public bool AddFile(SFile sf, bool isCheck, WaterMarkConfig wmc)
        {
            return AddFile(sf, isCheck, true, wmc);
        }

		public bool AddFile(SFile sf,bool isCheck ,bool isFile,WaterMarkConfig wmc)
		{
            bool result;
			// isFile true means a real image on disk: it is watermarked in place, then
			// thumbnailed, then recorded; false records a bare entry such as a folder.
			if(isFile)
			{
				// GetWaterImage also returns true when the file is missing or watermarking is off,
				// so only an exception while loading, drawing or saving stops the insert.
				if(GetWaterImage(sf.FullPhysicalPath,wmc))
				{
					GetThumbnailImage(sf.FullPhysicalPath);
					// Works on this instance, so the thumbnail name and size land on sf only when
					// sf is this object; each call in this type uses sf.AddFile(sf, ...) or this.
					InitSmallFileInfo();
					result = Provider.AddFile(sf,isCheck);
				}else
				{
					result = false;
					// Outside a request nothing is written; inside one, a script alert naming the
					// file's path and name is sent to the response.
					if(Sit.Current != null)Sit.Current.Response.Write("<script>alert('图片格式不正确("+sf.FilePath+"/"+sf.FileName+")!');window.close();</script>");
				}
			}else
			{
				result = Provider.AddFile(sf,isCheck);
			}
            return result;
		}

		public bool AddFile(SFile sf,bool isCheck ,bool isFile)
		{
			return AddFile(sf,isCheck,isFile,new WaterMarkConfig());
		}

		/// <summary>
		/// 检查文件是否属于AcceptedFileTypes类型数组中的一种。
		/// </summary>
		/// <param name="FileName"></param>
		/// <returns></returns>
		private static bool IsValidFileType(string FileName)
		{
			// Takes the text after the last dot; with no dot LastIndexOf is -1 and the whole name
			// counts as the extension. Comparison ignores case, so 'PHOTO.JPG' passes.
			string ext = FileName.Substring(FileName.LastIndexOf(".") + 1, FileName.Length - FileName.LastIndexOf(".") - 1);        
			for (int i = 0; i < AcceptedFileTypes.Length; i++)
			{            
				if (string.Compare(ext, AcceptedFileTypes[i], true) == 0)
				{                
					return true;            
				}        
			}        
			return false;    
		}
		#endregion

		public static string GetFileNameFromPath(string path)
		{
			// Turns slashes into backslashes and keeps what follows the last one; a name with no
			// separator comes back whole because Substring(0) returns it unchanged.
			path = path.Replace("/","\\");
			int sIndex = path.LastIndexOf("\\");
			if(sIndex != 0) path = path.Substring(sIndex + 1);
			return path;
		}

		#region fields
		/// <summary>
		/// 常规文件夹下张图片大小
		/// </summary>
		public static int ConfigWidth
		{
			get
			{
				// A configured width outside 50..500 falls back to 100; Convert.ToInt32 throws on
				// text that is not a number.
				int n = Convert.ToInt32(Components.Business.Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.GoodsPhotoWidth]);
				if(n >= 50 && n <= 500) return n;
				return 100;
			}
		}
		public static int ConfigHeight
		{
			get
			{
				int n = Convert.ToInt32(Components.Business.Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.GoodsPhotoHeight]);
				// Same 50..500 range with 100 as fallback as the width.
				if(n >= 50 && n <= 500) return n;
				return 100;
			}
		}

		/// <summary>
		/// 查询配置文件是否启用图片补充
		/// </summary>
		public static bool ConfigIsfillPhoto
		{
			get
			{
				// Read on each access; ResizeImage consults it to decide whether thumbnails are
				// padded to the exact box size.
				return Convert.ToBoolean(Components.Business.Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.IsFillPhoto]);
			}
		}

		/// <summary>
		/// 查配置文件中的图片补充的颜色
		/// </summary>
		public static System.Drawing.Color ConfigFillPhotoColor
		{
			get
			{
				System.Drawing.Color color=System.Drawing.Color.White;
				string colortext=Components.Business.Config.Current.BasicInfo[Components.Business.Configs.BasicConfigNames.FillPhotoColor].ToString();
				// Only 4 to 7 characters are parsed as an HTML colour, for example '#FFF' or
				// '#FF0000'; anything else keeps white.
				if(colortext.Length>3&&colortext.Length<8)
					color=System.Drawing.ColorTranslator.FromHtml(colortext);
				return color;
			}
		}
		/// <summary>
		/// 上传文件设置.
		/// </summary>
		public static string SmallImageDirectory = "small";
		/// <summary>
		/// 允许的文件上传类型
		/// </summary>
		static string[] AllowType = {"jpg","bmp","png","gif","swf"};
		/// <summary>
		/// 检查是否为图片类型
		/// </summary>
		static string[] ImageType = {"jpg","bmp","png","gif"};

		#endregion

		/// <summary>
		/// Static, so one flag for the whole application: AddFiles sets it true for the length of a
		/// scan and back to false when it ends.
		/// </summary>
		public static bool IsAddingFile = false;

		#region add speicific file
		/// <summary>
		/// Shared suffix counter for generated names, advanced by GetReNamedFileName.
		/// </summary>
		private static int uploadFileIndex = 0;
		/// <summary>
		/// An array containing the file types that are considered acceptable for uplaod.
		/// </summary>
		private static string[] AcceptedFileTypes = { "jpg", "jpeg", "jpe", "gif", "png" };    

		#endregion

		#region Constructor & InitData

		/// <summary>
		/// Loads the record by id; a missing row leaves the defaults and sets haveError.
		/// </summary>
		public SFile(int id)
		{
			dataRow = provider.GetFileForRow(id);
			InitData(dataRow);
		}

		public SFile(System.Data.DataRow dr)
		{
			dataRow = dr;
			InitData(dataRow);
		}

		/// <summary>
		/// Looks the record up by its relative path alone, the form DeleteDir uses for folder
		/// entries.
		/// </summary>
		public SFile(string filePath)
		{
			dataRow = provider.GetFileForRow(filePath);
			InitData(dataRow);
		}	

		public SFile(string filePath,string fileName)
		{
			dataRow = provider.GetFileForRow(filePath,fileName);
			InitData(dataRow);
		}

		public void InitData(System.Data.DataRow dr)
		{
			// Expects every column named below in the row; a null row only sets haveError and
			// leaves all fields at their defaults.
			if(dr != null)
			{

				fID	= Convert.ToInt32(dr["fID"]);				
				fSize = Convert.ToInt32(dr["fSize"]);
				fPath = dr["fPath"].ToString();
				fType = dr["fType"].ToString();							
				Backup = dr["Backup"].ToString();
				baseFileName = dr["baseFileName"].ToString();
				fJoinDate = Convert.ToDateTime(dr["fJoinDate"]);	
				width = Convert.ToInt32(dr["width"]);
				height = Convert.ToInt32(dr["height"]);
				fName = dr["fName"].ToString();	
				smSize = Convert.ToInt32(dr["smSize"]);		
				smName = dr["smName"].ToString();
			}else
			{				
				haveError = true;
			}					
		}
		#endregion

		#region 公用方法
		/// <summary>
		/// 有水印树相关的覆盖方法
		/// </summary>
		/// <returns></returns>
		public bool GetWaterImage(string path)
		{
			return GetWaterImage(path,new WaterMarkConfig());
		}
		public bool GetWaterImage(string path,WaterMarkConfig wmc)
		{

			// Unpacks each WaterMarkConfig setting into the long overload.
			return GetWaterImage(path,wmc.IsOpenWaterMark,wmc.WaterType,wmc.WaterTransparence,wmc.WaterImage,wmc.WaterString,wmc.WaterColor,wmc.WaterFont,wmc.WaterSize,wmc.ImagePositionAnign,wmc.ImagePositionVAnign,wmc.StringPositionAnign,wmc.StringPositionVAnign);
		}
		/// <summary>
		/// 实现图片加水印的方法.
		/// </summary>
		/// <param name="path">图片路径</param>
		/// <param name="WaterMark">是否开启水印功能,为true开启,为false关闭</param>
		/// <param name="WaterType">加什么类型水印</param>
		/// <param name="WaterTransparence">水印透明度:0-10</param>
		/// <param name="WaterImage">水印"图片"路径,如果没有路径自动使用默认路径</param>
		/// <param name="WaterString">水印的文字内容</param>
		/// <param name="WaterColor">水印文字颜色</param>
		/// <param name="WaterFont">水印字体名称</param>
		/// <param name="WaterSize">水印字体大小值</param>
		/// <param name="ImagePositionAnign">水印为图片时排列方式 @(3)居左/@居右/@中心 三种</param>
		/// <param name="ImagePositionVAnign">水印为图片时竖排列方式 @上/@(1)下/@中</param>
		/// <param name="StringPositionAnign">水印文字水平排列方式 @居左/@(0)中心/@居右</param>
		/// <param name="StringPositionVAnign">水印文字垂直排列方式 @上/@(1)下/@居中</param>
		/// <returns>执行的结果,true为成功,false为失败</returns>
		/// <example>
		/// 请参照 GetWaterImage(string path,WaterMarkConfig wmc)方法.
		/// </example>
		public bool GetWaterImage(string path,bool WaterMark,Components.Configs.WaterType WaterType,int WaterTransparence,string WaterImage,string WaterString,System.Drawing.Color WaterColor,string WaterFont,int WaterSize,Components.Utility.Align ImagePositionAnign,Components.Utility.VAlign ImagePositionVAnign,Components.Utility.Align StringPositionAnign,Components.Utility.VAlign StringPositionVAnign)
		{
			// Starts as true, so a missing file or a disabled watermark counts as success without
			// any change.
			bool result = true;
			try
			{
				if(File.Exists(path))
				{
					if(WaterMark)
					{
						// The watermark image path is relative to Sit.SiteRootAndPath; slashes
						// become backslashes and doubled backslashes are collapsed before the
						// existence check.
						string imgResource=Sit.SiteRootAndPath+WaterImage;
						//解决路径形式冲突问题
						imgResource=imgResource.Replace(@"/",@"\").Replace(@"\\",@"\");
						Components.Utility.CYVORIAImage imgOut=new Components.Utility.CYVORIAImage();
						// Bytes are read into memory first so the source file is not held open
						// when Save writes back to the same path.
						System.Drawing.Image img=System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
						if(WaterType == Components.Configs.WaterType.PicWater)
						{
							// A missing watermark image skips drawing and saving but still reports
							// success.
							if(File.Exists(imgResource))
							{
								System.Drawing.Image imgWaterMark=System.Drawing.Image.FromStream(new MemoryStream(File.ReadAllBytes(imgResource)));
								img = imgOut.DrawingImage(img,imgWaterMark,WaterTransparence,ImagePositionAnign,ImagePositionVAnign,20,20);
								//保存图片并覆盖源图，返回值表明是否覆盖源图,ref img为调用图像对象的引用
								imgOut.Save(path,ref img);
								imgWaterMark.Dispose();
							}
							img.Dispose();
						}
						else
						{
							// Text watermark: font family and size come from the config, colour
							// from WaterColor, placement from the string alignment settings.
							img = imgOut.DrawingString(img,WaterString,WaterTransparence,new Font(WaterFont,WaterSize),new SolidBrush(WaterColor),null,StringPositionAnign,StringPositionVAnign,30);
							imgOut.Save(path,ref img);
							img.Dispose();
						}
					}
				}
			}
			catch
			{
				// Any failure in loading, drawing or saving, such as bytes that are not an image,
				// becomes false; AddFile then reports a wrong image format.
				result = false;
			}
			return result;
		}
		/// <summary>
		/// 为图片添加水印的方法,返回操作成功或失败标识,false失败,true成功
		/// </summary>
		/// <param name="w">水印对象</param>
		/// <returns>返回操作成功或失败标识,false失败,true成功</returns>
		public bool ExecWater(Components.Utility.Water w)
		{
			bool result = false;
			if(w.IsWaterMark )
			{
				switch(w.WaterType ? Components.Configs.WaterType.PicWater : Components.Configs.WaterType.StringWater)
				{
					case Components.Configs.WaterType.PicWater:
						break;
					case Components.Configs.WaterType.StringWater:
						break;
					default:
						break;
				}
			}
			return result;
		}
		public SFile[] AddFiles(string path)
		{
			// Syncs disk and database for a folder under UploadFilePath: folders first, then files
			// not yet stored; returns only the newly found files.
			IsAddingFile = true;
			// Paths are relative to the upload root, skip 'small' folders and keep only AllowType
			// extensions, a list that differs from the AcceptedFileTypes used for uploads.
			string[] fls = GetFileList(path);
			#region add empty directory
			// Must run before CheckNewFiles, which lowercases fls in place and sets the entries it
			// already knows to null.
			string[] emptyFilePath = GetEmptyDir(fls);
			for(int i = 0;i < emptyFilePath.Length; i++)
			{
				SFile sf = new SFile();
				sf.FilePath = emptyFilePath[i];
				// isFile false inserts the folder record without watermark or thumbnail; FilePath
				// ends with '/' and FileName stays empty.
				sf.AddFile(sf,true,false);
			}
			#endregion

			SFile[] sfs = CheckNewFiles(fls);
			for(int n = 0; n < sfs.Length;n++)
			{
				SFile sf = sfs[n];
                //取得无问题名字(过滤掉可能存在的sql注入攻击)        
				string shortName = GetFileNameForFilterSql(sf.FileName);
				if(shortName != sf.FileName)
				{
					// The filtered name is first made unique within the same folder.
					shortName = CheckHaveFileForDisk(sf.FullPhysicalPathNoFileName,shortName);
					#region 处理有问题的文件名
					string srcName = UploadFilePath + sf.FilePath + "/" + shortName;
					srcName = srcName.Replace("\\","/").Replace("//","/");
					// Copy followed by delete acts as a rename; File.Copy without the overwrite
					// flag throws if the target already exists.
					System.IO.File.Copy(sf.FullPhysicalPath,srcName);
					SFile.DeleteFile(sf.FullPhysicalPath);
					#endregion
					sf.FileName = shortName;
					sf.BaseFileName = shortName;
				}

				// Same rule as uploads: the rename setting or a base name over 45 characters moves
				// the file to a generated name.
				if(Config.Current.BasicInfo[BasicConfigNames.UploadFileRename].ToString() == "1" || sf.BaseFileName.Length > 45)
				{
					#region 重命名文件
					string t = GetReNamedFileName(1,shortName);
					string srcName = UploadFilePath + sf.FilePath + "/" + t;
					srcName = srcName.Replace("\\","/").Replace("//","/");
					System.IO.File.Copy(sf.FullPhysicalPath,srcName);
					SFile.DeleteFile(sf.FullPhysicalPath);
					#endregion
					sf.FileName = t;
					sf.BaseFileName = shortName;
					// A base name still over the limit is replaced by the generated name so both
					// stored names stay short.
					if(sf.BaseFileName.Length > maxFileNameLength)sf.BaseFileName = sf.FileName;
				}
				// Watermark, thumbnail and insert on the same instance, with isCheck false.
				sf.AddFile(false);
			}
			IsAddingFile = false;
			return sfs;
		}
		public static string GetFileNameForFilterSql(string fileName)
		{
			// Applies Sit.GetFilterSql; only when that changed the name and the result starts with
			// a dot is the fixed prefix added, so an untouched '.x' stays as it is.
			string result = Sit.GetFilterSql(fileName);
			if(result != fileName)
				if(result.IndexOf(".") == 0) result = "cyvoriaFile" + result;
			return result;
		}
		private string[] GetEmptyDir(string[] filePath)
		{
			// Collects each ancestor folder of each listed file, deduplicated through the
			// Hashtable keys; a Hashtable enumerates in no set order, so the result has none
			// either.
			Hashtable file = new Hashtable();
			for(int i = 0;i < filePath.Length; i++)
			{
				string[] fs = GetEmptyDir(filePath[i]);
				for(int j = 0; j < fs.Length; j++)
				{
					file[fs[j]] = fs[j];
				}
			}
			string[] result = new string[file.Keys.Count];
			int n = 0;
			foreach (string s in file.Keys)
			{
				// Each folder becomes forward-slashed with a trailing '/', so 'a\b' turns into
				// 'a/b/'.
				result[n] = file[s].ToString().Replace("\\","/") + "/";
				n++;
			} 
			return result;
		}

		private string[] GetEmptyDir(string fPath1)
		{
			int i = fPath1.LastIndexOf(Path.DirectorySeparatorChar);
			string[] result = new string[0];
			if(i != -1)
			{
				// For 'a\b\c.jpg' the folder part 'a\b' is split and accumulated into ['a',
				// 'a\b']; a file with no separator yields an empty array.
				string[] f = fPath1.Substring(0,i).Split(Path.DirectorySeparatorChar);
				string pre = f[0];
				for(int n = 1; n < f.Length; n++)
				{
					pre += Path.DirectorySeparatorChar + f[n];
					f[n] =pre;
				}				
				return f;
			}
			return result;
		}

		public SFile[] AddFiles()
		{
			return AddFiles("");
		}
		private SFile[] CheckNewFiles(string[] fls)
		{
			// Loads every stored record as one page of up to 999999999 rows to compare against.
			SFile[] sfs = GetFileListForCl(999999999,1);

			int count = fls.Length;
			for(int j = 0; j < fls.Length;j ++)
			{

				// Disk paths are lowercased and forward-slashed, and the comparison ignores case,
				// so they match stored FilePath + FileName or FilePath + BaseFileName.
				fls[j] = fls[j].Replace("\\","/").ToLower();
				foreach (SFile i in sfs)
				{
					if(string.Compare(i.AbsolutePathAndName,fls[j],true) == 0 || string.Compare(i.AbsolutePathAndBaseFileName,fls[j],true) == 0 )
					{
						// Known files are set to null and the count reduced so the result array is
						// sized exactly.
						fls[j] = null;
						count --;
						break;
					}
				} 
			}
			sfs = new SFile[count];
			int n = 0;
			foreach(string file1 in fls)
			{
				if(file1 != null)
				{
					// GetNewFile gets the lowercased path, so FilePath and FileName of new records
					// are lowercase and BaseFileName equals FileName.
					sfs[n] = GetNewFile(file1);
					n++;
				}
			}
			return sfs;
		}

		public SFile GetNewFile(string path)
		{
			return GetNewFile(path,null);
		}

		public SFile GetNewFile(string path,string _baseFileName)
		{
			// path is relative to UploadFilePath; the file must exist, because FileInfo.Length
			// throws otherwise.
			FileInfo fileInfo = new FileInfo(UploadFilePath + path);
			SFile sf = new SFile();
			sf.Backup = "";
			sf.FileSize = (int)fileInfo.Length;
			// Removing the file name text leaves the folder part with its trailing separator.
			sf.FilePath = path.Replace(fileInfo.Name,"");
			sf.FileName = fileInfo.Name;
			if(_baseFileName == null)
			{
				sf.BaseFileName = fileInfo.Name;			
			}
			else
			{
				sf.BaseFileName = _baseFileName;
			}
			// FileType is the extension without the dot, such as 'jpg'.
			sf.FileType = fileInfo.Extension.Replace(".","");
			sf.JoinDate = DateTime .Now;				
			// Dimensions are read only for ImageType extensions and only when the bytes load as an
			// image; otherwise Width and Height stay 0.
			if(CheckImageType(fileInfo.FullName))
			{
				Image img = GetImageFromPath(fileInfo.FullName);
				if(img != null)
				{
					sf.Width = img.Width;
					sf.Height = img.Height;	
					img.Dispose();
				}
			}
			return sf;
		}

		private void InitSmallFileInfo()
		{
			// Thumbnail name is FileName with 's' before the extension; the size is only set when
			// the thumbnail was written, otherwise smSize keeps its earlier value.
			SmallFileName = GetThumbnailImageName();
			FileInfo fileInfo = SFile.GetFileInfo(FullPhysicalPathForSmallImage);
			if(fileInfo.Exists)SmallFileSize = (int)fileInfo.Length;
		}

		private Image GetImageFromPath(string path)
		{
			Image img = null;
			try
			{
				// Reading through a MemoryStream keeps no lock on the file; any failure yields
				// null.
				img = Image.FromStream(new MemoryStream(File.ReadAllBytes(path)));
			}
			catch
			{
			}
			return img;
		}

		public bool Delete()
		{
			return Delete(this);
		}		

		public bool Delete(SFile sf)
		{
			// Thumbnail first, then original, then the record; DeleteFile treats files already
			// gone as deleted and its results are ignored, so the record is removed either way.
			DeleteFile(sf.FullPhysicalPathForSmallImage);
			DeleteFile(sf.FullPhysicalPath);
			return Delete(sf.FileID);
		}

		public bool Delete(int fileID)
		{
			// Removes only the database row; files on disk are untouched.
			return Provider.FileDelete(fileID);
		}

		public bool Exists(string filePath ,string fileName)
		{
			return Provider.ExistFile(filePath ,fileName);
		}

		public bool Exists()
		{
			return Exists(this);
		}

		public bool Exists(SFile sf)
		{
			return Exists(sf.FilePath,sf.FileName);
		}

		/// <summary>
		/// 取得当前上传目录下所有容许的文件
		/// </summary>
		/// <returns></returns>
		public string[] GetFileList()
		{
			return GetFileList("");
		}

		public string[] GetFileList(string path)
		{
			// The relative folder is appended to the root, doubled backslashes collapsed and the
			// path resolved; a folder outside the root gives an empty list.
			string fP = Path.GetFullPath((UploadFilePath + path        + "\\").Replace("\\\\","\\"));		
			if(!IsInsideUploadFolder(fP)) return new string[0];
			// The resolved root is stripped from each result, so entries look like 'sub\pic.jpg';
			// folders named 'small' are skipped at any depth.
			return GetGetDirectoryFilesListStringForRelative((fP),Path.GetFullPath(UploadFilePath),new string[]{SmallImageDirectory},AllowType);
		}

		public PageDataSource GetFileListForDB(int pageSize ,int currentPage)
		{
			// Code '1' sorts newest first by FID.
			return GetFileListForDB("1",pageSize,currentPage);
		}

		public PageDataSource GetFileListForDB(string orderBy, int pageSize ,int currentPage)
		{
			// Passes a null folder with isSplitNull true straight to the provider.
			return GetFileListForDB(orderBy,null,true,pageSize,currentPage);
		}

		public PageDataSource GetFileListForDB(string orderBy,string folder, int pageSize ,int currentPage)
		{
			return GetFileListForDB(orderBy,folder,false,pageSize,currentPage);
		}

		public PageDataSource GetFileListForDB(string orderBy,string folder,bool isSplitNull, int pageSize ,int currentPage)
		{
			// Only these fixed ORDER BY fragments reach the provider; any other code, null
			// included, becomes ' FID Desc'.
			switch(orderBy)
			{
				case "0":
					orderBy = " FID ";
					break;
				case "1":
					orderBy = " FID Desc";
					break;
				case "2":
					orderBy = " FSize ";
					break;
				case "3":
					orderBy = " FSize Desc";
					break;
				case "4":
					orderBy = " FPath + fName";
					break;
				case "5":
					orderBy = " FPath + fName Desc";
					break;
				case "6":
					orderBy = " Width + Height";
					break;
				case "7":
					orderBy = " Width + Height Desc";
					break;
				default:
					orderBy = " FID Desc";
					break;
			}
			return Provider.GetFileList(orderBy,folder,isSplitNull,pageSize,currentPage);
		}

		public SFile[] GetFileListForCl(int pageSize ,int currentPage)
		{
			// Uses the default order code '1', FID descending.
			PageDataSource pds = GetFileListForDB(pageSize,currentPage);
			SFile[] result = new SFile[0];
			// The table is also kept in the inherited dataTable field.
			dataTable = pds.DataSource;
			// A null table from the provider gives an empty array.
			if(dataTable != null)
			{
				result = new SFile[dataTable.Rows.Count];
				int i = 0;
				foreach(System.Data.DataRow dr in dataTable.Rows)
				{
					result[i] = new SFile(dr);
					i++;
				}			
			}
			return result;
		}

		public string[] GetFolders()
		{
			// Takes the first column of each directory row, the relative folder paths stored for
			// folder records.
			dataTable = Provider.GetImgDirectorys();
			string[] result = new string[0];
			if(dataTable != null)
			{
				result = new string[dataTable.Rows.Count];
				for(int i = 0;i < result.Length; i ++)
				{
					result[i] = dataTable.Rows[i][0].ToString();
				}
			}
			return result;
		}

		/// <summary>
		/// 更新数据库中的数据，返回值为true为执行正确，＝false为不正确。
		/// </summary>
		/// <returns>返回值为true为执行正确，＝false为不正确</returns>       
		public bool Update()
		{
			// Goes through this instance's own provider field rather than Provider.
			return provider.FileUpdate(this);
		}
		#endregion

		#region thunbnail image part
		/// <summary>
		/// 生成缩略图
		/// </summary>
		/// <param name="img">原图图像</param>
		/// <param name="imgWidth">缩略图的宽</param>
		/// <param name="heigth">缩略图的高</param>
		/// <param name="savePath">缩略图保存的物理路径</param>
		public void GetThumbnailImage(Image img ,int imgWidth ,int heigth,string savePath)
		{
			//调用本方法对图像进行缩放处理
			img=ResizeImage(img,imgWidth,heigth);
			Utility.CYVORIAImage imgOut=new Utility.CYVORIAImage();
			
			//保存图片并覆盖源图，返回值表明是否覆盖源图,ref img为调用图像对象的引用
			imgOut.Save(savePath,ref img);
			// Disposes only the resized copy; the image passed in stays with the caller, and the
			// path overload disposes its own after this returns.
			img.Dispose();
		}

		/// <summary>
		/// 用文件路径生成图像缩略图
		/// </summary>
		/// <param name="imgWidth">缩略图的宽</param>
		/// <param name="heigth">缩略图的高</param>
		/// <param name="sourcePath">原图的物理路径</param>
		/// <param name="savePath">缩略图保存的物理路径</param>
		public void GetThumbnailImage(string sourcePath ,int imgWidth ,int heigth ,string savePath)
		{
			// Non-image extensions and unreadable files produce no thumbnail and no error.
			if(CheckImageType(sourcePath))
			{
				Image img = GetImageFromPath(sourcePath);
				if(img != null)
				{
					//调用方法生成缩略图
					GetThumbnailImage(img , imgWidth , heigth , savePath);
					img.Dispose();
				}
			}
		}

		/// <summary>
		/// 用原图图像生成缩略图
		/// </summary>
		/// <param name="img">原图图像</param>
		/// <param name="savePath">缩略图的物理路径</param>
		public void GetThumbnailImage(Image img , string savePath)
		{
			//运用重载的GetThumbnailImage方法生成图像缩略图
			GetThumbnailImage(img , ConfigWidth, ConfigHeight,savePath);
		}

		/// <summary>
		/// 用原图的文件路径生成缩略图
		/// </summary>
		/// <param name="sourcePath">原图的物理路径</param>
		/// <param name="savePath">缩略图保存的物理路径</param>
		public void GetThumbnailImage(string sourcePath,string savePath)
		{
			// Uses ConfigWidth and ConfigHeight, each clamped to 50..500 with 100 as fallback.
			GetThumbnailImage(sourcePath ,ConfigWidth ,ConfigHeight ,savePath);
		}

		/// <summary>
		/// 在原图的目录下生成相应的缩略图
		/// </summary>
		/// <param name="sourcePath">原图的物理路径</param>
		public void GetThumbnailImage(string sourcePath)
		{
			// The thumbnail goes to the 'small' subfolder next to the source, named with an 's'
			// suffix, at the configured size.
			GetThumbnailImage(sourcePath , GetThumbnailImagePath(sourcePath));
		}

		/// <summary>
		/// 得到缩略图的物理路径
		/// </summary>
		/// <param name="sourcePath">原图的物理路径</param>
		/// <returns>缩略图的物理路径</returns>
		public string GetThumbnailImagePath(string sourcePath)
		{
			// Example: 'C:\site\UploadFile\a\pic.jpg' becomes
			// 'C:\site\UploadFile\a\small\pics.jpg'. The path needs a backslash and a later dot,
			// or Substring throws.
			sourcePath=sourcePath.Replace("/","\\");
			int point=sourcePath.LastIndexOf(".");
			int index=sourcePath.LastIndexOf("\\");
			string finalString=sourcePath.Substring(0,index)+@"\"+SmallImageDirectory+sourcePath.Substring(index,point-index)+@"s"+sourcePath.Substring(point);
			return finalString;
		}

		/// <summary>
		/// 取得自身文件的缩略图文件名字
		/// </summary>
		/// <returns></returns>
		public string GetThumbnailImageName()
		{
			return GetThumbnailImageName(this.FileName);
		}
		/// <summary>
		/// 取得指定文件缩略图的名称
		/// </summary>
		/// <param name="sourcePath"></param>
		/// <returns></returns>
		public static string GetSmallImageNameForUrl(string sourcePath)
		{
			// Example: 'a/b/pic.jpg' gives 'a/b/small/pics.jpg', 'pic.jpg' gives
			// '/small/pics.jpg', and a name without a dot gives null.
			sourcePath = sourcePath.Replace("\\","/");
			int point=sourcePath.LastIndexOf(".");
			int index=sourcePath.LastIndexOf("/");
			string finalString=null;
            if (index != -1 && point != -1)
            {
                finalString = sourcePath.Substring(0, index) + @"/" + SmallImageDirectory + sourcePath.Substring(index, point - index) + @"s" + sourcePath.Substring(point);
            }
            else if (point != -1)
            {
                finalString = @"/" + SmallImageDirectory + @"/" + sourcePath.Substring(0, point) + @"s" + sourcePath.Substring(point);
            }
			return finalString;
		}
		/// <summary>
		/// 取得指定文件缩略图的名称
		/// </summary>
		/// <param name="fileName"></param>
		/// <returns></returns>
		public static string GetThumbnailImageName(string fileName)
		{
			// 'pic.jpg' gives 'pics.jpg'; a name without a dot gives an empty string.
			int point=fileName.LastIndexOf(".");
			string finalString="";
            if (point != -1)
            {
                finalString = fileName.Substring(0, point) + @"s" + fileName.Substring(point);
            }
			return finalString;
		}
		/// <summary>
		/// 用图像对象和想要的图像大小生成新的图像
		/// </summary>
		/// <param name="img">图像对象</param>
		/// <param name="width">宽度</param>
		/// <param name="height">高度</param>
		/// <returns>新的图像</returns>
		public static Image ResizeImage(Image img,int width,int height)
		{
			//计算比例
			float zoom=(float)img.Width/width>(float)img.Height/height?(float)img.Width/width:(float)img.Height/height;
			// zoom is the larger of the two shrink ratios, so the result fits the box: 800x600
			// into 100x100 gives zoom 8 and 100x75. A smaller image gets a zoom below 1 and is
			// enlarged.
			int newWidth=(int)(img.Width/zoom);
			int newHeight=(int)(img.Height/zoom);
			Bitmap map=null;
			Graphics g=null ;

			if(ConfigIsfillPhoto)
			{
				// With filling on, a width x height canvas is painted in the configured colour, so
				// padded thumbnails come out at exactly the box size.
				map = new Bitmap(width,height);
				g=Graphics.FromImage(map);
				g.FillRectangle(new SolidBrush(ConfigFillPhotoColor) ,0 ,0 ,width , height);
				g.Dispose();
			}
			// One pixel is added to each side, so 100x75 is requested as 101x76.
			img=img.GetThumbnailImage((int)(img.Width/zoom)+1, (int)(img.Height/zoom)+1,null,IntPtr.Zero);
			Components.Utility.CYVORIAImage imgOut=new Components.Utility.CYVORIAImage();
			if(ConfigIsfillPhoto)
				img = imgOut.DrawingImage(map ,img ,10 ,Align.Center ,VAlign.Center ,0);
			return img;
		}

		//计算图片比例
		public static Size GetSizeForMax(Size s,int max)
		{
			// Scales so the longer side equals max: 800x600 with max 200 gives per 4 and 200x150;
			// a smaller size is enlarged the same way.
			float per = (s.Width) > s.Height ? s.Width : s.Height;
			per /= max;
			s.Height = (int)(s.Height / per);
			s.Width = (int)(s.Width / per);
			return s;
		}
		public static Size GetSizeForMax (Size s,int width,int height)
		{
			// Divides by the smaller ratio, so the result covers the box and one side may exceed
			// it: 800x600 into 200x100 gives ratios 4 and 6, per 4, and 200x150.
			float per = (float)s.Width / (float)width < (float)s.Height / (float)height ? (float)s.Width / (float)width : ((float)s.Height / (float)height) ;
			s.Width = (int)(s.Width / per);
			s.Height = (int)(s.Height / per);
			return s;
		}
		public static Size GetSizeForMax (int width,int height,int max)
		{
			return GetSizeForMax(new System.Drawing.Size(width,height),max);
		}
		#endregion

		#region file size and dir size
		/// <summary>
		/// 取得图片所使用的磁盘容量(包括缩略图)
		/// </summary>
		/// <returns></returns>
		public static double GetImagesFileSize()
		{
			SFile sf = new SFile();
			// The total comes from the sizes the provider has stored, not from the disk.
			double result = sf.Provider.GetFilesSize();
			return result;
		}

		/// <summary>
		/// 取得数据日志文件夹下所有文件的大小
		/// </summary>
		/// <returns></returns>
		public static double GetDataFileSize()
		{
			// The path is built by plain concatenation with Sit.SiteRootFolder.
			return GetDirectorySize(Sit.SiteRootFolder + "Data");
		}

		/// <summary>
		/// 取得指定目录下所有文件的大小
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static double GetDirectorySize(string path)
		{
			// Lists files recursively with no excluded folders and no type filter; a missing
			// folder gives 0, and files gone before FileInfo reads them are skipped.
			ArrayList filesList = GetDirectoryFilesList(path,new string[]{},null);
			double size = 0;
			FileInfo fileInfo;
			foreach(object fileName in filesList)
			{
				fileInfo = new FileInfo(fileName.ToString());
				if(fileInfo.Exists)size += fileInfo.Length;
			}
			return size;
		}

		/// <summary>
		/// 取得在根目录下所有文件的大小
		/// </summary>
		/// <returns></returns>
		public static double GetAllFileSize()
		{
			return GetDirectorySize(Sit.SiteRootFolder);
		}

		/// <summary>
		/// 更新文件大小
		/// </summary>
		/// <param name="isUpdateData"></param>
		public static void UpdateFileSize(bool isUpdateData,bool isUser)
		{
			CheckFileSize cfs = new CheckFileSize(true);
			cfs.UpdateFileSize(isUpdateData,isUser);
		}
		/// <summary>
		/// 更新文件大小
		/// </summary>
		public static void UpdateFileSize(bool isUser)
		{
			UpdateFileSize(true,isUser);
		}

		/// <summary>
		/// 更新文件大小
		/// </summary>
		public static void UpdateFileSize()
		{
			UpdateFileSize(true,false);
		}

		#endregion

		#region current function
		/// <summary>
		/// 用于主记录的files生成函數
		/// </summary>
		/// <returns></returns>
		public static SFile[] ReturnFiles(string order,string currentImagesFolder,int pageSize ,int currentPage)
		{
			// Brings a folder into the stored form: lowercased, the 'uploadfile' text removed,
			// backslashes turned to '/'; a bare '/' means the root and becomes ''.
			string path = currentImagesFolder.ToLower().Replace(UploadFilePathForAbsolute.ToLower(),"").Replace("\\","/");
			SFile sf = new SFile();
			if(path== "/") path = "";
			// order is a GetFileListForDB code; anything unknown sorts by FID descending.
			PageDataSource pfs = sf.GetFileListForDB(order,path,pageSize,currentPage);
			DataTable dt = pfs.DataSource;
			if(dt != null)
			{
				SFile[] sfs = new SFile[dt.Rows.Count];
				int i = 0;
				foreach(DataRow dr in dt.Rows)
				{
					sfs[i] = new SFile(dr);
					i ++;
				}
				return sfs;
			}
			else return new SFile[0];
		}
		public static PageDataSource ReturnFilesByPaged(string order,string currentImagesFolder,int pageSize ,int currentPage)
		{
			string path = currentImagesFolder.ToLower().Replace(UploadFilePathForAbsolute.ToLower(),"").Replace("\\","/");
			SFile sf = new SFile();
			if(path== "/") path = "";
			return sf.GetFileListForDB(order,path,pageSize,currentPage);
		}
		/// <summary>
		/// 返回当前目录下的所有子目录
		/// </summary>
		/// <returns></returns>
		public static string[] ReturnDirectoriesArray(string currentImagesFolder)
		{
			string[] newFolder = GetCurrentFolderNewFolder(currentImagesFolder);
			if(newFolder.Length > 0)
			{
				return newFolder;
			}
			else return new string[]{};
		}
		
		private static string[] GetCurrentFolderNewFolder(string currentImagesFolder)
		{
			// Keeps the stored folders exactly one level below the current folder.
			SFile sf = new SFile();
			string[] dir = sf.GetFolders();
			//返回结果数组
			string[] result;
			ArrayList al = new ArrayList();
			//取得与站点资源目录的字符差
			string path = currentImagesFolder.ToLower().Replace(UploadFilePathForAbsolute.ToLower(),"").Replace("\\","/");
			if(path== "/") path = "";
			for(int i = 0; i < dir.Length; i++)
			{
				dir[i] = dir[i].ToLower();
				//第一步;检查有没有//（多于1个斜杆与字母结合）并去掉.(原字符串为:../../uploadfile/image/*/68/08/06/11/14/37/2.gif)
				string tempFileName = dir[i];
				if(path != "")
				{
					// If path occurs more than once in a folder name, Replace removes too much, so
					// the text after the path's length is used instead.
					string temp = dir[i].Replace(path,"");
					if(temp.Length != dir[i].Length - path.Length && temp.Length != dir[i].Length)
					{
						int tempIndex = path.Length;
						if(dir[i].Length >= tempIndex) temp = dir[i].Substring(tempIndex);
					}
					tempFileName = temp;
				}
				//第一步;满足必要的条件
				if(tempFileName.IndexOf('/') == tempFileName.LastIndexOf('/') && tempFileName != "" && dir[i].Length > path.Length && (dir[i].Substring(0,path.Length).ToLower() == path.ToLower()))
				{
					//第二步;因为要取得的是当前目录的下一级特属目录,所以要减去其它的
					//考虑以个目录含有相同名字的可能性
					bool isAdd = false;
					// For path 'a/', the entry 'a/b/' leaves 'b/' with one slash and is added,
					// while 'a/b/c/' leaves 'b/c/' and fails above; at the root 'a/' is added and
					// 'a/b/' is not. A non-root path also needs a slash count that differs from
					// its own.
					if(path != "")
					{
						if(GetCountFromString(dir[i],'/') != GetCountFromString(path,'/'))
						{
							isAdd = true;
						}
					}else
					{
						isAdd = true;
					}
					if(isAdd)al.Add(tempFileName);
				}
			}
			result = new string[al.Count];
			for(int i = 0; i < result.Length; i++)
			{
				result[i] = al[i].ToString();
			}
			return result;
		}
		/// <summary>
		/// 计算字符串中指字字的个数种
		/// </summary>
		/// <param name="str"></param>
		/// <param name="sp"></param>
		/// <returns></returns>
		private static int GetCountFromString(string str ,char sp)
		{
			// Counts occurrences of sp, used to compare folder depth.
			int i = 0;
			foreach(char c in str.ToCharArray())
			{
				if(c == sp)i++;
			}
			return i;
		}

		/// <summary>
		/// 返回操作结果 0正确。1当前目录不为空。2当前目录下有文件。（把文件夹下不是small的文件夹清除。即可删除）
		/// </summary>
		/// <param name="absolutePath"></param>
		/// <returns></returns>
		public static string DeleteDir(string absolutePath)
		{
			string result;
			// absolutePath is relative to the upload folder; a directory resolving outside it
			// returns '1'.
			string tfolder = UploadFilePathForAbsolute + "/";
			string tFile = Sit.SiteRootAndPath + tfolder + absolutePath;
			if(!IsInsideUploadFolder(tFile)) return "1";
			DirectoryInfo di = new DirectoryInfo(tFile);
			if(di.Exists)
			{
				// Files directly in the folder give '2'; subfolders other than a lone 'small' give
				// '1'; otherwise the folder is deleted recursively, thumbnails included, along
				// with its record, and '0' is returned.
				if(di.GetFiles().Length == 0 )
				{
					DirectoryInfo[] ds = di.GetDirectories();
					bool flag = false;
					if(ds.Length == 0)
					{	
						flag = true;
					}
					if(ds.Length == 1 && ds[0].Name.ToLower() == SmallImageDirectory.ToLower())
					{
						flag = true;
					}
					if(flag)
					{
						di.Delete(true);
						SFile temp = new SFile(absolutePath);
						temp.Delete();
						result = "0";					
					}else
					{
						result = "1";
					}
				}else
				{
					result = "2";
				}
			}
			else
			{
				// A folder missing on disk still has its record removed and counts as success.
				SFile temp = new SFile(absolutePath);
				temp.Delete();
				result = "0";
			}
			return result;
		}

		/// <summary>
		/// 创建指定路径文件夹
		/// </summary>
		/// <param name="cu">文件夹相对路径</param>
		/// <returns>返回操作结果 0正确。1当前目录已存在 2创建失败</returns>
		public static string CreateDirForImage(string cu)
		{
			string result;
			// cu is lowercased and turned into backslashes before being placed under the upload
			// folder; a target outside it returns '2'.
			string tFile = Sit.SiteRootAndPath + UploadFilePathForAbsolute + "/" + cu.ToLower().Replace('/','\\');
			if(!IsInsideUploadFolder(tFile)) return "2";
			if(!System.IO.Directory.Exists(tFile))
			{
				//创建文件夹
				SFile sf = new SFile();
				if(CreateDirectory(tFile))
				{
					// The record's FilePath is cu lowercased and forward-slashed, a leading
					// 'uploadfile/' removed and '/' appended, so 'News\2' becomes 'news/2/'.
					sf.FilePath = cu.ToLower().Replace("\\","/").Replace(UploadFilePathForAbsolute.ToLower() + "/" ,"")+ "/";
					// Inserted through Provider directly, with no watermark or thumbnail work.
					sf.Provider.AddFile(sf,true);
					result = "0";
				}else
					result = "2";
			}else
			{
				result ="1";
			}
			return result;
		}
		#endregion

		#region Create file selectiong combo list .

		public static Dir[] GetAllImgDirectorys()
		{
			SFile sf = new SFile();
			DataTable dt = sf.Provider.GetImgDirectorys();
			Dir[] d = new Dir[0];
			if(dt != null)
			{
				d = new Dir[dt.Rows.Count];
				for(int i = 0; i < d.Length ;i ++)
				{
					// Each stored folder gets the 'UploadFile/' prefix, so the tree built in
					// GetDir is rooted there.
					d[i] = new Dir(SFile.UploadFilePathForAbsolute + "/" + dt.Rows[i][0].ToString());
				}
			}
			return d;
		}

		public static System.Web.UI.WebControls.DropDownList GetDirDropDownList(DropDownList dirs)
		{
			//得到目录
			Dir[] d = SFile.GetDir();
			//创建目录框
			if(d.Length > 0)
			{
				for(int i = 0; i < d.Length; i++)
				{
					// Item text is the tree-drawn PathString; the value comes from GetPath.
					ListItem li = new ListItem(d[i].PathString,d[i].GetPath() );
					dirs.Items.Add(li);
				}
			}
			else
			{
				// With no stored folders a single item for the upload root is offered.
				string t = SFile.UploadFilePathForAbsolute + "/";
				ListItem li = new ListItem(t,t);
				dirs.Items.Add(li);
			}
			return dirs;
		}

		private static string[][] GetChild(string[][] dtl ,string[] dr)
		{
			// Returns the folders one segment deeper than dr whose joined path starts with dr's
			// joined path, ignoring case; dr ['UploadFile','a'] picks ['UploadFile','a','b'].
			// Order follows dtl.
			string[] exit = new string[dtl.Length];
			string top = String.Join("/",dr);
			ArrayList a = new ArrayList();
			for(int i = 0; i < exit.Length;i++)
			{
				//找到与路径相符的
				string dd = "";
				if(dtl[i].Length - 1== dr.Length)
				{			
					dd = String.Join("/",dtl[i]);
					if(dd.Length > top.Length && string.Compare(dd.Substring(0,top.Length),top,true) == 0)
					{
						a.Add(dd);
					}				
				}
			}
			string[][] result = new string[a.Count][];
			for(int k = 0; k < a.Count;k++)
			{
				result[k] = a[k].ToString().Split('/');
			}
			return result;
		}

		/// <summary>
		/// 返回处理后的目录字符.
		/// </summary>
		/// <returns></returns>
		public static Dir[] GetDir()
		{	
			Dir[] dirsPath = SFile.GetAllImgDirectorys();
			string[][] dtl = new string[dirsPath.Length][];
			// Each path loses one trailing '/' and is split into segments, so 'UploadFile/a/b/'
			// becomes ['UploadFile','a','b'].
			for(int i = 0; i < dtl.Length ; i++)
			{
				//如果是最后一个是"/"
				if(dirsPath[i].Path.Length > 1 && dirsPath[i].Path[dirsPath[i].Path.Length - 1] == '/') dirsPath[i].Path = dirsPath[i].Path.Substring(0,dirsPath[i].Path.Length - 1);
				//文件目录结束
				dtl[i] = dirsPath[i].Path.Split('/');
			}
			Dir[] dis = new Dir[dtl.Length];
			for(int k = 0; k < dtl.Length;k ++)
			{
				// ListClass1 gives the branch prefix; its first character is dropped and the last
				// segment plus '/' appended to form the display text.
				string tt = ListClass1(dtl,dtl[k]);
				tt = tt.Substring(1);//把空白去掉
				dis[k] = new Dir(dtl[k],tt + dtl[k][dtl[k].Length - 1] + "/");
			}
			return dis;
		}
		/// <summary>
		/// 检查dr是不是dtl这一组路径里的最后一个路径.
		/// </summary>
		/// <param name="dtl"></param>
		/// <param name="dr"></param>
		/// <returns></returns>
		private static bool IsLastDir(string[][] dtl,string[] dr)
		{
			// Looks at dr's siblings under the same parent; dr counts as last when there is at
			// most one sibling or it is the final one in dtl order, so the stored order decides
			// which branch gets the corner glyph.
			string[] temp = GetParent(dr);
			string[][] idr = GetChild(dtl,temp);
			bool isLast = true;
			if(idr.Length > 1 && string.Compare(String.Join("/",idr[idr.Length-1]),String.Join("/",dr),false) != 0 )
			{
				isLast = false;
			}
			return isLast;

		}
		/// <summary>
		/// 返回当前路径的父路径
		/// </summary>
		/// <param name="dir"></param>
		/// <returns></returns>
		private static string[] GetParent(string[] dir)
		{
			// Drops the last segment; a single segment yields an empty array.
			string[] result = new string[0];
			if(dir.Length>1)
			{
				result = new string[dir.Length - 1];
				for(int i = 0; i < result.Length;i++)
				{
					result[i] = dir[i];
				}
			}
			return result;
		}
		public static string ListClass1(string[][] dtl,string[] dr)
		{
			return ListClass1(dtl,dr,false);
		}

		public static string ListClass1(string[][] dtl,string[] dr,bool isCenter)
		{
			//递归基础:如果是最顶层的目录
			string str1 = "";
			// Builds the prefix right to left: a glyph for dr's own level, then, through recursion
			// with isCenter, one glyph per ancestor, a blank for an ancestor that is last and a
			// vertical bar for any other.
			string t = "";
			// t is the parent segment; it is empty for a single-segment path, which is where the
			// recursion stops.
			if(dr.Length > 1) t = dr[dr.Length - 2];
			bool isLast = IsLastDir(dtl,dr);
			int childCount = GetChild(dtl,dr).Length;
			string[] temp = GetParent(dr);
			//如果有子目录
			if(childCount > 0)
			{
				//个体符号
				if(isLast)
				{
					if(t != "")
					{
						str1 = "└" + str1;
					}else
					{
						str1 = "　" + str1;
					}
				}else
				{
					str1 = "├" + str1;
				}
			}else
			{
				if(isLast)
				{
					str1 = "└" + str1;
				}else
				{
					str1 = "├";
				}
			}
			if(isCenter)
			{
				if(childCount > 0)
				{
					if(isLast)
					{
						str1 = "　";
					}else
					{
						str1 = "│";
					}
				}else
				{
					str1 = "└";
				}
			}
			// At the top level a folder without children is shown with a blank.
			if(t == "")
			{
				if(childCount <= 0)
				{	
					str1 = "　";
				}				
			}else
			{
				str1 = ListClass1(dtl,temp,true) + str1;
			}
			return str1;
		}

		

		#endregion

		#region  file method
		public static FileInfo GetFileInfo(string fullPath)
		{
			FileInfo fileInfo = new FileInfo(fullPath);
			return fileInfo;
		}
		public static bool CreateDirectory(string path)
		{
			// True when the folder already exists or was created; a failure is rethrown in debug
			// mode and becomes false otherwise.
			bool result=true;
			if(!Directory.Exists(path))
			{
				try
				{
					Directory.CreateDirectory(path);
					result=true;
				}
				catch
				{
					if(Sit.IsDebug)throw;
					result=false;
				}
			}
			return result;
		}

		/// <summary>
		/// 执行复制文件操作
		/// </summary>
		/// <param name="sourcePath"></param>
		/// <param name="targetPath"></param>
		/// <returns></returns>
		public static string CopyFile(string sourcePath,string targetPath)
		{
			string result = null;
			// Creates the target's folder first and then overwrites any existing target; returns
			// null on success or the base exception text.
			CreateDirectoryByPathAndFileName(targetPath);
			try
			{
				File.Copy(sourcePath,targetPath,true);
			}
			catch(Exception exp_)
			{
				result = exp_.GetBaseException().ToString();
			}
			return result;
		}

		public static void CreateDirectoryByPathAndFileName(string path)
		{
			path = path.Replace("/","\\");
			int end = path.LastIndexOf("\\");
			if(end != -1)
			{
				CreateDirectory(path.Substring(0,end));
			}
		}

		public static string MoveFile(string sourcePath,string targetPath)
		{
			// No overwrite and no folder creation; returns null on success or the exception
			// message.
			string result = null;
			try
			{
				File.Move(sourcePath,targetPath);
			}
			catch(Exception exp_)
			{
				result = exp_.Message;
			}
			return result;
		}

		public static bool ExistsFile(string path)
		{
			return File.Exists(path);
		}

		public static bool ExistsDirectory(string path)
		{
			return System.IO.Directory.Exists(path);
		}

		/// <summary>
		/// 删除文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static bool DeleteFile(string path)
		{
			// Missing files count as deleted; only a failing delete returns false, after the error
			// is logged.
			bool result = true;
			if(ExistsFile(path))
			{
				try
				{
					File.Delete(path);
				}
				catch(Exception exp_)
				{
					result = false;
					AppendLog(exp_.GetBaseException().ToString());
				}
			}
			return result;
		}

		public static void AppendFileContent(string filePath,string content)
		{
			AppendFileContent(filePath,content,true);
		}

		public static void AppendFileContent(string filePath,string content,bool append)
		{
			// append false replaces the file: it is deleted first with errors ignored, because the
			// writer below always opens in append mode.
			if(!append && File.Exists(filePath))
			{
				try
				{
					File.Delete(filePath);
				}catch
				{
				}
			}
			// Sit.CurrentEncoding is used for writing here and for reading in GetFileContent.
			StreamWriter sw = new StreamWriter(filePath,true,Sit.CurrentEncoding);
			sw.Write(content);
			sw.Close();
		}

		/// <summary>
		/// 取得指定路径下文件的内容
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string GetFileContent(string path)
		{
			string result = null;
			// A missing file returns null rather than an empty string.
			if(ExistsFile(path))
			{
				StreamReader sr = new StreamReader(path,Sit.CurrentEncoding);
				result = sr.ReadToEnd();
				sr.Close();
			}
			return result;
		}

		/// <summary>
		/// 取得指定目录下所有文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string[] GetFilesForDirectory(string path)
		{
			string[] result;
			// Returns null for a missing directory and for a listing error alike; only direct
			// files, no subfolders.
			if(ExistsDirectory(path))
			{
				try
				{
					result = Directory.GetFiles(path);
				}catch
				{
					result = null;
				}
			}
			else result = null;
			return result;
		}

		/// <summary>
		/// 返回目录下的所有文件和子目录
		/// </summary>
		/// <param name="path"></param>
		/// <param name="removes">排除不要的子目录</param>
		/// <param name="fileType">只取得的文件类型</param>
		/// <returns></returns>
		public static ArrayList GetDirectoryFilesList(string path,string[] removes,string[] fileType)
		{
			ArrayList result = new ArrayList();
			string[] fs = GetFilesForDirectory(path);
            // A missing or unreadable folder gives an empty list, which also ends the recursion at
            // that branch.
            if (fs == null) return new ArrayList();
			foreach(string file in fs)
			{
				//处理取得指定类型文件的情况
				if(CheckFileType(file,fileType))result.Add(file);
			}
				
			//处理排除类型文件的情况
			string t = string.Join(":",removes).ToLower();
			// Exclusions are compared with lowercased folder names, so they are lowercased once
			// here; fileType is lowercased only after this folder's own files were checked, so
			// callers should pass lowercase types.
			removes = t.Split(':');
			if(fileType != null)
			{
				t = string.Join(":",fileType).ToLower();
				fileType = t.Split(':');
			}
			string[] dirs = Directory.GetDirectories(path);
			bool isAdd;
			string tempDirName;
			int index;
			foreach(string dirName in dirs)
			{
				isAdd = true;
				tempDirName = "";
				// Only the last path segment is compared, so an excluded name is skipped at any
				// depth.
				index = dirName.LastIndexOf(Path.DirectorySeparatorChar);
				if(index != -1)
				{
					tempDirName = dirName.Substring( index + 1).ToLower();
				}
				for(int i = 0; i < removes.Length;i ++)
				{
					if(removes[i] == tempDirName)
					{
						isAdd = false;
						break;
					}
				}
				if(isAdd)
				{
					// The recursion returns full paths, which are checked against the types again
					// before being added.
					ArrayList a = GetDirectoryFilesList(dirName,removes,fileType);
					foreach(object file1 in a)
					{
						//处理取得指定类型文件的情况
						isAdd = CheckFileType(file1.ToString(),fileType);
						if(isAdd)result.Add(file1);
					}
				}
			}
			return result;
		}

		private static bool CheckFileType(string filePath,string[] types)
		{
			// The extension is the lowercased text after the last dot, and a path without a dot is
			// compared whole. A null types list accepts every file; otherwise the match against
			// the entries is exact and case-sensitive.
			bool result = false;
			string fileType = filePath;
			int index = fileType.LastIndexOf(".");
			if(index != -1)
			{
				fileType = fileType.Substring(index + 1).ToLower();
			}
			if(types == null)
			{
				result = true;
			}else
			{
				for(int index1 = 0; index1<types.Length;index1++)
				{
					if(types[index1] == fileType)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}
		#region static private funcion
		/// <summary>
		/// 执行检查是不是常见的图片文件.
		/// </summary>
		/// <param name="filePath">文件名.如果是完整路径,那么应该是".xxx"结尾,不然就会出错.</param>
		/// <returns></returns>
		public static bool CheckImageType(string filePath)
		{
			// ImageType leaves out 'swf', so flash files are listed by the disk scan but never
			// measured or thumbnailed.
			return CheckFileType(filePath,ImageType);
		}
		#endregion
		public static ArrayList GetDirectoryFilesList(string path)
		{
			return GetDirectoryFilesList(path,new string[]{},null);
		}

		/// <summary>
		/// 取得指定目录下所有符合条件的文件
		/// </summary>
		/// <param name="path"></param>
		/// <param name="removes"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public static string[] GetDirectoryFilesListString(string path,string[] removes,string[] fileType)
		{
			ArrayList list = GetDirectoryFilesList(path,removes,fileType);
			string[] result = new string[list.Count];
			int i = 0;
			foreach(object file in list)
			{
				result[i]= file.ToString();
				i ++;
			}
			return result;
		}

		/// <summary>
		/// 取得指定目录下所有符合条件的文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string[] GetDirectoryFilesListString(string path)
		{
			return GetDirectoryFilesListString(path,new string[]{},null);
		}

		/// <summary>
		/// 取得指定目录下所有符合条件的文件
		/// </summary>
		/// <param name="path"></param>
		/// <param name="absoPath"></param>
		/// <param name="removes"></param>
		/// <param name="fileType"></param>
		/// <returns></returns>
		public static string[] GetGetDirectoryFilesListStringForRelative(string path,string absoPath ,string[] removes,string[] fileType)
		{
			// absoPath is removed wherever it occurs in each path, turning full paths into
			// relative ones.
			string[] fs = GetDirectoryFilesListString(path,removes,fileType);
			for(int i = 0;i < fs.Length;i ++)
			{
				fs[i] = fs[i].Replace(absoPath ,"");
			}
			return fs;
		}

		/// <summary>
		/// 取得指定目录下所有符合条件的文件
		/// </summary>
		/// <param name="path"></param>
		/// <param name="absoPath"></param>
		/// <returns></returns>
		public static string[] GetGetDirectoryFilesListStringForRelative(string path,string absoPath)
		{
			return GetGetDirectoryFilesListStringForRelative(path,absoPath,new string[]{},null);
		}
		/// <summary>
		/// 取得指定目录下所有符合条件的文件
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static string[] GetGetDirectoryFilesListStringForRelative(string path)
		{
			return GetGetDirectoryFilesListStringForRelative(path,Sit.SiteRootFolder);
		}
		public static string GetCurrentVersion()
		{
			System.Diagnostics.FileVersionInfo fileInfo = GetCurrentFileInfo();
			return fileInfo.FileVersion;
		}
		public static System.Diagnostics.FileVersionInfo GetCurrentFileInfo()
		{
			// Reads the version resource of the web assembly in the site's bin folder;
			// GetCurrentVersion returns its FileVersion.
			System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(Sit.SiteRootFolder + "bin/FenbeNor.Web.dll");
			return info;
		}
		#endregion

		#region file path and name method

		/// <summary>
		/// 直接写入LOG
		/// </summary>
		/// <param name="re"></param>
		public static void AppendLog(object re,string name, bool isCheckDebug)
		{
			// With isCheckDebug set, nothing is written unless debug mode is on and a current
			// request exists.
			if(isCheckDebug && (!Sit.IsDebug || Sit.Current == null)) return;
			name = name == null?"":(name + ",");
			// Entries go to run.log under Sit.SiteRootAndPath; past 500000 bytes the file is
			// deleted and started again, and if that check fails the entry is dropped.
			string logFileName = Sit.SiteRootAndPath + "run.log";
			if(File.Exists(logFileName))
			{
				try
				{
					FileInfo fileInfo = new FileInfo(logFileName);
					if(fileInfo.Length > 500000)
					{
						File.Delete(logFileName);
					}
				}catch
				{
					return;
				}
			}

			// Each line holds the time, ' : ', an optional 'name,' and the text.
			AppendLog(logFileName,name + re.ToString());
		}

		public static void AppendLog(object re)
		{
			AppendLog(re,null,false);
		}

		public static void AppendLog(object re,bool isCheckDebug)
		{
			AppendLog(re,null,isCheckDebug);
		}

		public static void AppendLog(string path ,string re)
		{
			// Appends a CRLF-terminated line stamped with DateTime.Now in the current culture's
			// format.
			AppendFileContent(path,DateTime.Now.ToString() + " : " + re + "\r\n");
		}

		#endregion
		/// <summary>
		/// 检查是不是该开第二目录存储
		/// </summary>
		/// <param name="count"></param>
		/// <returns></returns>
		public static bool CheckOneFolderImages(int count)
		{
			bool result = false;
			// More than 50 means the folder counts as full: 51 returns true, 50 returns false.
			if(count > 50)result = true;
			return result;
		}
		#region properties

		#region File Property

		/// <summary>
		/// 文件ID值
		/// </summary>
		public int FileID
		{
			get
			{
				return fID;
			}
			set
			{
				fID=value;
			}
		}	

		/// <summary>
		/// 图片文件大小(字节单位)
		/// </summary>
		public int FileSize
		{
			get
			{
				return fSize;
			}
			set
			{
				fSize=value;
			}
		}

		/// <summary>
		/// 缩略试文件大小
		/// </summary>
		public int SmallFileSize
		{
			get
			{
				return smSize;
			}
			set
			{
				smSize = value;
			}
		}

		/// <summary>
		/// 取得上传文件在站点中的路径部分-相对路径.如:\news\*\08\12\13\15\57\58\2.gif
		/// </summary>
		public string FilePath
		{
			get
			{
				return fPath;
			}
			set
			{
				fPath=value;
			}
		}

		/// <summary>
		/// 取得上传文件缩略图文件名
		/// </summary>
		public string SmallFileName
		{
			get
			{
				return smName;
			}
			set
			{
				smName = value;
			}
		}

		/// <summary>
		/// 取得上传文件在站点中的名称
		/// </summary>
		public string FileName
		{
			get
			{
				return fName;
			}
			set
			{
				fName=value;
			}
		}

		/// <summary>
		/// 取得或设置文件类型
		/// </summary>
		public string FileType
		{
			get
			{
				return fType;
			}
			set
			{
				fType=value;
			}
		}	

		/// <summary>
		/// 图片宽度
		/// </summary>
		public int Width
		{
			get
			{
				return width;
			}
			set
			{
				width=value;
			}
		}

		/// <summary>
		/// 图片高度
		/// </summary>
		public int Height
		{
			get
			{
				return height;
			}
			set
			{
				height=value;
			}
		}

		/// <summary>
		/// 文件初次命名时使用的名称
		/// </summary>
		public string BaseFileName
		{
			get
			{
				return baseFileName;
			}
			set
			{
				baseFileName = value;
			}
		}

		/// <summary>
		/// 取得或设详此文件相对路径和初次名称的字符串表示
		/// </summary>
		public string AbsolutePathAndBaseFileName
		{
			get
			{
				// Relies on FilePath ending with '/', as in 'news/' + 'a.jpg'.
				return FilePath+BaseFileName;
			}
		}

		/// <summary>
		/// 取得或设定此文件相对路径和名称的字符串表示
		/// </summary>
		public string AbsolutePathAndName
		{
			get
			{
				return FilePath + FileName;
			}
		}

		/// <summary>
		/// 依据相对路径表示返回此文件小图的全物理路径
		/// </summary>
		public string SmallFullAbsoluteUrlPathAndName
		{
			get
			{
				// Root-relative URL of the thumbnail without any run folder; GetUrlPathForSmall
				// adds the run folder.
				return "/" + UploadFilePathForAbsolute + "/" + FilePath + SmallImageDirectory + "/" + SmallFileName;
			}
		}

		/// <summary>
		/// 依据相对路径表示返回此文件的全部物理路径
		/// </summary>
		public string FullAbsoluteUrlPathAndName
		{
			get
			{
				// Root-relative URL without any run folder; GetUrlPath adds it.
				return "/" + UploadFilePathForAbsolute + "/" + AbsolutePathAndName;
			}
		}

		/// <summary>
		/// 取得此文件的全部物理路径.
		/// </summary>
		public string FullPhysicalPath
		{
			get
			{
				// FilePath keeps forward slashes, which Windows file APIs accept next to the
				// backslash ending UploadFilePath.
				return FullPhysicalPathNoFileName + FileName;
			}
		}

		/// <summary>
		/// 取得此文件结束到文件夹的物理路径
		/// </summary>
		public string FullPhysicalPathNoFileName
		{
			get
			{
				return UploadFilePath + FilePath;
			}
		}

		/// <summary>
		/// 取得图片缩略图物理路径
		/// </summary>
		public string FullPhysicalPathForSmallImage
		{
			get
			{
				// The thumbnail path is built from FileName, not from the stored SmallFileName.
				return FullPhysicalPathNoFileName + SmallImageDirectory + "\\" + GetThumbnailImageName();
			}
		}

		/// <summary>
		/// 取得或设定所属管贤库
		/// </summary>
		public string Backup
		{
			get
			{
				return backup;
			}
			set
			{
				backup = value;
			}
		}

		/// <summary>
		/// 取得或设定上传日期
		/// </summary>
		public DateTime JoinDate
		{
			get
			{
				return fJoinDate;
			}
			set
			{
				fJoinDate = value;
			}
		}

		/// <summary>
		/// 文件管理目录的物理路径
		/// </summary>
		public static string UploadFilePath
		{
			get
			{
				// Ends with a backslash, so relative folders and names are appended directly.
				return Sit.SiteRootAndPath + UploadFilePathForAbsolute + "\\";
			}
		}
		/// <summary>
		/// 文件管理目录对外的相对路径部分.如:uploadfile
		/// </summary>
		public static string UploadFilePathForAbsolute
		{
			get
			{
				// Fixed folder name; other methods lowercase it when stripping it from paths.
				return "UploadFile";
			}
		}
		public static string GetUrlPath(string filePath ,string fileName)
		{
			// An empty Sit.RunFolderName leaves '/', which is dropped, so URLs start with
			// '/UploadFile/'.
			string baseDir = "/" + Sit.RunFolderName;
            if (baseDir == "/") baseDir = "";
			return baseDir  + "/" + UploadFilePathForAbsolute + "/" + filePath + fileName;
		}

		public static string GetUrlPathForSmall(string filePath ,string fileName)
		{
			string baseDir = "/" + Sit.RunFolderName;
            if (baseDir == "/") baseDir = "";
			return baseDir + "/" + UploadFilePathForAbsolute +  "/" + filePath + SmallImageDirectory + "/" + fileName;
		}
		#endregion

		#region additional property

		/// <summary>
		/// 文件大小的字符串表示
		/// </summary>
		public string FileSizeStr
		{
			get
			{
				return GetFileSizeForString(FileSize.ToString());
			}
		}

		public static string GetFileSizeForString(object size)
		{
			// Divides by 1024 while the value is above 1024: 1536 bytes gives '1.5 K', and 1048576
			// gives '1024 K' because the loop stops at exactly 1024.
			int fileSize = Convert.ToInt32(size);
			string result;
			float i = fileSize;
			int k = 0;
			while(i > 1024)
			{
				i /= 1024.0f;
				k++;
			}
			result = Math.Round(i, 2) + " ";
			switch(k)
			{
				case 0:
					result += "Byte";
					break;
				case 1:
					result += "K";
					break;
				case 2:
					result += "M";
					break;
				case 3:
					result += "G";
					break;
			}
			return result;
		}
		#endregion
		#endregion

		public static Water Water
		{
			get
			{
				// A new Water is built from Config.Current on every access.
				return new Components.Utility.Water(Config.Current);
			}
		}
	}
}
