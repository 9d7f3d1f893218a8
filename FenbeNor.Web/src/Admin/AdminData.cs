/*
 * Lets an administrator copy the shop database into the backup folder and compact it in place. The
 * first load suggests a backup name and shows the current file size. BackUp_Click copies the file,
 * while Reduce_Click compacts it through the JRO COM engine into a temporary file and swaps that
 * file in. Both report errors in a label instead of throwing, and OnInit requires the
 * AdminDataBase permission.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.OleDb;
using System.Reflection;
using System.IO;
using System.Runtime.InteropServices ;
using FenbeNor.Components;
using FenbeNor.Components.Business;
using FenbeNor.Components.Utility;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// AdminData 的摘要说明。
	/// </summary>
	public class AdminData : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.TextBox BackUpUrl; 
		protected System.Web.UI.WebControls.Label error;
		protected System.Web.UI.WebControls.Button Reduce;
 		protected System.Web.UI.WebControls.Label Success;
		protected System.Web.UI.WebControls.Label Data1;
		protected System.Web.UI.WebControls.Label Data2;
		protected System.Web.UI.WebControls.Button BackUp;
 
		private void Page_Load(object sender, System.EventArgs e)
		{
	 
			if(!this.IsPostBack)
			{
				BackUpUrl.Text =  DateTime.Now.Date.ToShortDateString () + ".cs"; 
				
				//获得原数据库的大小
				FileInfo file = new FileInfo(Sit.DataBasePath);
	
				Data1.Text = SFile.GetFileSizeForString (file.Length);
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			IsHaveAuth();
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    
			this.BackUp.Click += new System.EventHandler(this.BackUp_Click);
			this.Reduce.Click += new System.EventHandler(this.Reduce_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
		
		private void IsHaveAuth()
		{
			CheckAuth(AuthorityName.AdminDataBase);

		}

		/// <summary>
		/// Slashes and backslashes are stripped from the typed name and ".config" is appended, so a
		/// name like a/b.cs becomes ab.cs.config in the backup folder; an existing file with that
		/// name is overwritten.
		/// </summary>
		private void BackUp_Click(object sender, System.EventArgs e)
		{
			try
			{
				//读取原数据库
				string filePathName = Sit.DataBasePath;
				
				string dbFileFolder =  Sit.DataBaseBackUpPath;
				if(!Directory.Exists(dbFileFolder))
				{
					SFile.CreateDirectory(dbFileFolder);
				}
				//生成备份的文件名
				dbFileFolder = dbFileFolder + BackUpUrl.Text.Replace("/","").Replace("\\","") + ".config" ;
 				//执行备份操作
				File.Copy(filePathName,dbFileFolder ,true);
				
				
				//修改备份文件的修改时间
				FileInfo backFile = new FileInfo(dbFileFolder);
				// File.Copy keeps the source's last write time, so it is reset to show when the
				// backup was taken.
				backFile.LastWriteTime = DateTime.Now ;
				
				error.Text = "数据库备份成功！";

			}
			catch(Exception ex)
			{
				error.Text = ex.Message;
			}
		}

		private void Reduce_Click(object sender, System.EventArgs e)
		{
			try
			{
 				// Clears a temporary file left by an earlier run, so the compact step can create
 				// tempdb.mdb afresh.
 				File.Delete(Sit.DataBasePathFolder + "tempdb.mdb"); //删除旧的临时数据库
				
				string dbFile = Sit.DataBasePath;
				string dbFileFolder = Sit.DataBasePathFolder;

				object[] pam;
				object oJRO = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine"));
				pam= new object[]{Sit.MasterConnectionString ,
									 "Provider=Microsoft.Jet.OLEDB.4.0;" +
									 "Data Source=" + Sit.DataBasePathFolder + "tempdb.mdb;" +
									 "Jet OLEDB:Engine Type=5"};

				// The live database is released before compacting; the engine reads the file named
				// by MasterConnectionString and writes the compacted copy to tempdb.mdb.
				Sit.CloseShopDataBase(); //关闭数据库连接,释放数据库

				oJRO.GetType().InvokeMember("CompactDatabase",
					BindingFlags.InvokeMethod, null, oJRO,
					pam);

				// The original is moved aside to olddb.mdb and the compacted file takes its place.
				// If that second move fails, the original is moved back before the error is
				// rethrown.
				string bakFile = dbFileFolder + "olddb.mdb";
				File.Delete(bakFile);
				File.Move(dbFile, bakFile); //暂存原数据库
				try
				{
					File.Move(dbFileFolder + "tempdb.mdb", dbFile); //移动数据库文件
				}
				catch
				{
					File.Move(bakFile, dbFile); //还原原数据库
					throw;
				}
				File.Delete(bakFile); //删除原数据库

				Marshal.ReleaseComObject(oJRO);

				Success.Text = "数据库压缩成功！";
 
				//获得原数据库的大小
				FileInfo file = new FileInfo(Sit.DataBasePath);
	
				Data2.Text = SFile.GetFileSizeForString (file.Length);
				
			}
			catch(Exception ex)
			{
 
				// Releases the database again after any failure, before the message is shown.
				Sit.CloseShopDataBase();

				
				Success.Text = "请稍候重试!" + ex.Message;
			}
			
 
		}
	}
}
