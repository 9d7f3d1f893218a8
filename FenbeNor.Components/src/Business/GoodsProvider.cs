/*
 * Holds one supplier record and moves the whole supplier table between plain and encrypted
 * storage. Its contact fields are stored as filtered plain text when IsEncrypt is 0, and as
 * Sit.Encrypt output when it is not. Rows pass through InitData, which reads IsEncrypt before
 * anything else because every contact getter and setter branches on it. The key is the
 * thread-static Key or, when that is null, one derived from the host's MAC address and the site
 * domain. A key file written by OutputEncyrptFile can be loaded with SetTemplateEncryptKey, after
 * which rows are read with that key instead.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business.Configs;
using System.Text;


namespace FenbeNor.Components.Business {
	/// <summary>
	/// 供应商
	/// </summary>
	public class GoodsProvider:DbBaseClass {
			private int iD;
			/// <summary>
			/// 真实姓名
			/// </summary>
			private string realName;
			/// <summary>
			/// 电话
			/// </summary>
			private string tel;
			/// <summary>
			/// 地址
			/// </summary>
			private string address;
			/// <summary>
			/// QQ
			/// </summary>
			private string qQ;
			/// <summary>
			/// MSN
			/// </summary>
			private string mSN;
			/// <summary>
			/// Email
			/// </summary>
			private string eMail;
			/// <summary>
			/// 个人主页
			/// </summary>
			private string homePage;
			/// <summary>
			/// 备注
			/// </summary>
			private string backup;

			/// <summary>
			/// 加密KEY
			/// </summary>
			[ThreadStatic]
			public static string Key=null;

			/// <summary>
			/// Returns this thread's Key if one is set, otherwise the derived local key. Because
			/// Key is thread-static, a value that InitData sets on one thread is not seen on
			/// another.
			/// </summary>
			public static string GetKey(int version) {
			if(Key==null) {
				return getCurrentComKey(version);
			} else {
				return Key;
			}
		} 

		/// <summary>
		/// Builds the key from a fixed salt, LocalHost.GetMacAddress() and Sit.Domain, then appends
		/// Sit.GetMD5 of that whole string. Changing the adapter address or the site domain
		/// therefore changes the key.
		/// </summary>
		public static string getCurrentComKey(int version) {
			String tmpComBaseCode;
			int curVersion=version;
			tmpComBaseCode="<component-key-salt>";
			tmpComBaseCode+=LocalHost.GetMacAddress() + Sit.Domain;
			tmpComBaseCode+= Sit.GetMD5(tmpComBaseCode);
			return tmpComBaseCode.ToString();
		}
		/// <summary>
		/// Encryption version of this record. At 0 the fields hold plain text; any other value
		/// means they hold encrypted text, and the value is also what GetKey receives.
		/// </summary>
		private int isEncrypt=0;

		/// <summary>
		/// Cache entry for the full provider table. Insert, Update and Delete clear it before
		/// writing, so GetGoodsProviders reloads from Provider afterwards.
		/// </summary>
		private string[] cacheNames=new string[] {"AllGoodsProvider"};
			
		public GoodsProvider() {
			Key=null;
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="id">编号</param>
		public GoodsProvider(int id) {
			Key=null;
			// A null row, or one without a usable IsEncrypt value, leaves haveError set.
			dataRow=Provider.GetGoodsProvider(id);
			InitData(dataRow);
		}
		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="dataRow">DataRow</param>
		public GoodsProvider(DataRow dataRow):this(dataRow,0){
		}

		/// <summary>
		/// type picks the key for this row and for the whole thread. 0 clears Key so the local key
		/// is derived, 1 installs TemplateEncryptKey, and any other value leaves Key unchanged.
		/// </summary>
		public GoodsProvider(DataRow dataRow,int type) {
		InitData(dataRow, type);
		}

		/// <summary>
		/// 构造函数
		/// </summary>
		/// <param name="userName">用户名</param>
		public GoodsProvider(string userName) {
			// The row comes from Provider.GetAdmin(userName) and is read with type 0.
			dataRow=Provider.GetAdmin(userName);
			InitData(dataRow);
		}

		/// <summary>
		/// Call this before assigning contact properties on a new record, since each setter
		/// encrypts only when IsEncrypt is already nonzero.
		/// </summary>
		public void SetEncrypt() {
			IsEncrypt=GetDefaultEncryptVersion();
		}

		/// <summary>
		/// 初始化DataRow
		/// </summary>
		/// <param name="dr">DataRow</param>
	
		private void InitData(DataRow dr) {
		InitData(dr, 0);
	}

		/// <summary>
		/// 初始化DataRow
		/// </summary>
		/// <param name="dr">DataRow</param>
	
		private void InitData(DataRow dr,int type) {
			if(dr!=null) {
				// A missing or DBNull IsEncrypt stops loading with haveError set, which leaves ID
				// at 0 and every contact field null.
				if(dr.Table.Columns["IsEncrypt"]==null || dr["IsEncrypt"].GetType().ToString()=="System.DBNull") {
					haveError=true;
					return;
				} else {
					// IsEncrypt must be assigned before any field, because the property setters
					// below use it to choose plain or encrypted storage.
					IsEncrypt=Convert.ToInt32(dr["IsEncrypt"]);
				}
				
				iD=Convert.ToInt32(dr["ID"]);
				// TemplateEncryptKey is an ordinary static shared by all threads, so a key loaded
				// on a request thread reaches the thread-static Key of a background thread here.
				// Without that key the row cannot be read, and GoodsProviderNoKeyExcpetion is
				// thrown.
				if(type==1) {
					if(TemplateEncryptKey==null) 
						throw new GoodsProviderNoKeyExcpetion("noKey");
					Key=TemplateEncryptKey;
				} 
				if(type==0) {
				Key=null;
				}

				// Encrypted values are copied in as stored, without decrypting; the getters
				// decrypt them on every read with the key current at that moment.
				if(IsEncrypt!=0) {
					realName=dr["realName"].ToString();
					tel=dr["tel"].ToString();
					address=dr["address"].ToString();
					qQ=dr["qQ"].ToString();
					mSN=dr["mSN"].ToString();
					eMail=dr["eMail"].ToString();
					homePage=dr["homePage"].ToString();
					backup=dr["backup"].ToString();
				} else {
					// Plain rows go through the setters, which with IsEncrypt 0 store the
					// Sit.GetFilterSql result rather than the raw column text.
					RealName=(string)dr["realName"].ToString();
					Tel=(string)dr["tel"].ToString();
					Address=(string)dr["address"].ToString();
					QQ=(string)dr["qQ"].ToString();
					MSN=(string)dr["mSN"].ToString();
					EMail=(string)dr["eMail"].ToString();
					HomePage=(string)dr["homePage"].ToString();
					Backup=(string)dr["backup"].ToString();
				}

						} else {
							haveError=true;
						}
					}
			/// <summary>
			/// 新增GoodsProvider
			/// </summary>
			/// <returns>bool</returns>
			public bool Insert(){
				// The cache is cleared before the write whatever its outcome; the return value is
				// Provider's.
				RemoveCache(cacheNames[0]);
				return Provider.GoodsProviderInsert(this);
			}
			/// <summary>
			/// 更新GoodsProvider
			/// </summary>
			/// <returns>bool变量</returns>
			public bool Update(){
				RemoveCache(cacheNames[0]);
				return Provider.GoodsProviderUpdate(this);
			}
			/// <summary>
			/// 删除GoodsProvider
			/// </summary>
			/// <returns>bool变量</returns>
			public bool Delete(){
				return Delete(iD);
			}
			/// <summary>
			/// 删除GoodsProvider
			/// </summary>
			/// <param name="id">编号</param>
			/// <returns>bool变量</returns>
			public bool Delete(int id){
				RemoveCache(cacheNames[0]);
				return Provider.GoodsProviderDelete(id);
			}

			/// <summary>
			/// Progress counters for UnEncryptAll and EncryptAll. They are ordinary statics, so any
			/// thread can poll them during a background run. Each run sets them to the row count
			/// and 0 at the start, and to -1 when it finishes.
			/// </summary>
			public static int UnEncryptIndex=0;
			public static int UnEncryptCount=0;
			public static int EncryptIndex=0;
			public static int EncryptCount=0;
			
			public int GetEncryptCount() {
				return Provider.GoodsProviderGetEncryptCount();
			}

			public DataTable GetEncryptDataTable() {
				return Provider.GoodsProviderGetEncrypt();
			}

		public GoodsProvider[] GetEncryptList(int type) {
		return ConvertGoodsProviderFromTable(GetEncryptDataTable(), type);
		}

		public GoodsProvider[] GetEncryptList() {
			return GetEncryptList(0);
		}

		private GoodsProvider[] ConvertGoodsProviderFromTable(DataTable dt) {
			return ConvertGoodsProviderFromTable(dt, 0);
		}

		/// <summary>
		/// A null table gives an empty array; otherwise there is one instance per row, in order.
		/// Each constructor also resets this thread's Key according to type.
		/// </summary>
		private GoodsProvider[] ConvertGoodsProviderFromTable(DataTable dt, int type) {
			GoodsProvider[] ps;
			ps=new GoodsProvider[0];
			if (dt!=null) 
			            {
			    ps=new GoodsProvider[dt.Rows.Count];
				for (int i=0;i<dt.Rows.Count;i++) 
				{
				  ps[i]=new GoodsProvider(dt.Rows[i],type);
				}
			}
			return ps;
}


			/// <summary>
			/// Each value is read through its getter while IsEncrypt still holds the old version,
			/// so it comes back decrypted. IsEncrypt is then set to 0 and the values are assigned
			/// again, which stores them filtered but unencrypted, before Update writes the row.
			/// Doing these two steps in the other order would store the encrypted text as if it
			/// were plain.
			/// </summary>
			public void UnEncryptAll(int type) {
				GoodsProvider[] gps=GetEncryptList(type);
				UnEncryptIndex=0;
				UnEncryptCount=gps.Length;
				for(int i=0;i<gps.Length;i++) {
					string realName=gps[i].RealName;
					string tel=gps[i].Tel;
					string address=gps[i].Address;
					string qq=gps[i].QQ;
					string msn=gps[i].MSN;
					string email=gps[i].EMail;
					string homepage=gps[i].HomePage;
					string backup=gps[i].Backup;
					gps[i].IsEncrypt=0;
					gps[i].RealName=realName;
					gps[i].Tel=tel;
					gps[i].Address=address;
					gps[i].QQ=qq;
					gps[i].MSN=msn;
					gps[i].EMail=email;
					gps[i].HomePage=homepage;	
					gps[i].Backup=backup;
					gps[i].Update();
					UnEncryptIndex++;
				}
				UnEncryptCount=-1;
				UnEncryptIndex=-1;
		}

		/// <summary>
		/// Starts EncryptAll(0) on a new thread and returns at once; EncryptIndex and EncryptCount
		/// show its progress.
		/// </summary>
		public static void EncryptAllBack() {
            System.Threading.ThreadStart ts = new System.Threading.ThreadStart(EncryptAllBackStart);
            System.Threading.Thread t = new System.Threading.Thread(ts);
            t.Start();
			}

        /// <summary>
        /// The new thread begins with Key null, and the constructor clears it as well, so rows are
        /// encrypted with the locally derived key.
        /// </summary>
        private static void EncryptAllBackStart() {
            GoodsProvider gp = new GoodsProvider();
            gp.EncryptAll(0);
        }


		/// <summary>
		/// Starts UnEncryptAll(1) on a new thread, so rows are read with TemplateEncryptKey.
		/// SetTemplateEncryptKey must have loaded that key first, or the first row throws.
		/// </summary>
		public static void UnEncryptAllBack() {
            System.Threading.ThreadStart ts = new System.Threading.ThreadStart(UnEncryptAllBackStart);
            System.Threading.Thread t = new System.Threading.Thread(ts);
            t.Start();
		}

        private static void UnEncryptAllBackStart() {
            GoodsProvider gp = new GoodsProvider();
            gp.UnEncryptAll(1);
        }


		/// <summary>
		/// Re-encrypts every row, plain or already encrypted, under the configured version. Values
		/// are read with the row's current IsEncrypt, the new version is set, and reassigning them
		/// encrypts them before Update. Example: a row at version 0 with the config at 2 is written
		/// back with IsEncrypt 2 and each field passed through Encrypt with GetKey(2).
		/// </summary>
		public void EncryptAll(int type) {
			GoodsProvider[] gps=ConvertGoodsProviderFromTable(GetGoodsProviders(),type);
			int newVersion=GetDefaultEncryptVersion();
			EncryptIndex=0;
			EncryptCount=gps.Length;
			for(int i=0;i<gps.Length;i++) {
				string realName=gps[i].RealName;
				string tel=gps[i].Tel;
				string address=gps[i].Address;
				string qq=gps[i].QQ;
				string msn=gps[i].MSN;
				string email=gps[i].EMail;
				string homepage=gps[i].HomePage;
				string backup=gps[i].Backup;
				gps[i].IsEncrypt=newVersion;
				gps[i].RealName=realName;
				gps[i].Tel=tel;
				gps[i].Address=address;
				gps[i].QQ=qq;
				gps[i].MSN=msn;
				gps[i].EMail=email;
				gps[i].HomePage=homepage;	
				gps[i].Backup=backup;
				gps[i].Update();
				EncryptIndex++;
			}
			EncryptCount=-1;
			EncryptIndex=-1;
		}

		/// <summary>
		/// Reads SystemConfigs[CurrentEneryptVersion] through Sit.IsNumericForTry with 1 as its
		/// default argument, then converts the result to int.
		/// </summary>
		private int GetDefaultEncryptVersion() {
			return Convert.ToInt32(Sit.IsNumericForTry(Config.Current.SystemConfigs[SysConfName.CurrentEneryptVersion].ToString(), 1));
		}

		/// <summary>
		/// 移除缓存
		/// </summary>
		/// <param name="cacheName">缓存名称</param>
		private void RemoveCache(string cacheName) {
			Cache.RemoveCache(cacheName);
		}

		/// <summary>
		/// A null result from Provider is replaced by an empty DataTable, so neither the cache nor
		/// callers get null. The table returned is the cached instance itself.
		/// </summary>
		public DataTable GetGoodsProviders() {
			object cache=Cache.GetCache(cacheNames[0]);
			DataTable dt;
			if(cache==null) {
				dt=Provider.GetGoodsProvider();
				if(dt==null) {
					dt=new DataTable();
				}
				Cache.AddCache(cacheNames[0], dt);
			} else {
				dt=(DataTable)cache;
			}
			return dt;
		}

		/// <summary>
		/// Key decoded from an uploaded key file. Unlike Key it is shared across threads, and
		/// InitData uses it when type is 1.
		/// </summary>
		public static string TemplateEncryptKey=null;

		public string UnEncrypt(string encryStr) {
			return Sit.UnEncrypt(encryStr, GetKey(isEncrypt));
		}

		public string Encrypt(string encryStr) {
			if(GetKey(isEncrypt)!=null) {
			return Sit.Encrypt(encryStr, GetKey(isEncrypt));
			} else {
				throw new Exception("");
			}
		}

		/// <summary>
		/// These *Enc properties return the stored field, encrypted or not, with each single quote
		/// doubled, so O'Neil becomes O''Neil. A field that was never assigned is null and makes
		/// them throw NullReferenceException.
		/// </summary>
		public string RealNameEnc {
			get { return realName.Replace("'","''"); }
		}
		public string TelEnc {
			get { return tel.Replace("'","''"); }
		}
		public string AddressEnc {
			get { return address.Replace("'","''"); }
		}
		public string QQEnc {
			get { return qQ.Replace("'","''"); }
		}
		public string MSNEnc {
			get { return mSN.Replace("'","''"); }
		}
		public string EMailEnc {
			get { return eMail.Replace("'","''"); }
		}
		public string HomePageEnc {
			get { return homePage.Replace("'","''"); }
		}
		public string BackupEnc {
			get { return backup.Replace("'","''"); }
		}

		/// <summary>
		/// ID
		/// </summary>
		public int ID{
			get{return iD;}
			set{iD=value;}
		}
		/// <summary>
		/// 真实姓名
		/// </summary>
		public string RealName{
			// With IsEncrypt 0 the stored text is returned as is; otherwise it is decrypted on
			// each read.
			get {
				return IsEncrypt==0?realName:UnEncrypt(realName);
			} 
			set {
				// Input goes through Sit.GetFilterSql first and is then encrypted when IsEncrypt
				// is nonzero; the contact properties below all follow this rule.
				realName=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		/// 电话
		/// </summary>
		public string Tel{
			get {
				return IsEncrypt==0?tel:UnEncrypt(tel);
			} 
			set {
				tel=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		///  地址
		/// </summary>
		public string Address{
			get {
				return IsEncrypt==0?address:UnEncrypt(address);
			}
			set {
				address=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		/// QQ
		/// </summary>
		public string QQ{
			get {
				return IsEncrypt==0?qQ:UnEncrypt(qQ);
			}
			set {
				qQ=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		/// MSN
		/// </summary>
		public string MSN{
			get {
				return IsEncrypt==0?mSN:UnEncrypt(mSN);
			}
			set {
				mSN=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		/// Email
		/// </summary>
		public string EMail{
			get {
				return IsEncrypt==0?eMail:UnEncrypt(eMail);
			}
			set {
				eMail=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		/// 个人主页
		/// </summary>
		public string HomePage{
			get {
				return  IsEncrypt==0?homePage:UnEncrypt(homePage);
			}
			set {
				homePage=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		/// 备注
		/// </summary>
		public string Backup{
			get {
				return IsEncrypt==0?backup:UnEncrypt(backup);
			}
			set {
				backup=IsEncrypt==0?Sit.GetFilterSql(value):Encrypt(Sit.GetFilterSql(value));
			}
		}
		/// <summary>
		/// 加密版本
		/// </summary>
		public int IsEncrypt{
			get{return isEncrypt;}
			set{isEncrypt=value;}
		}

		/// <summary>
		/// Sends the key file as a download attachment, and Response.End stops the rest of the
		/// request.
		/// </summary>
		public static void OutputEncyrptFile() {
			Sit.Response.Clear();
			Sit.Response.AddHeader("Content-Disposition", "attachment; filename=CyvoriaEncryptKey.ecp");
			Sit.Response.ContentType = "application/octet-stream";
			Sit.Response.BinaryWrite(GetEncryptFileBytes());
			Sit.Response.End();
		}

		/// <summary>
		/// Clears Key so that the local key, not a template key, is exported for the configured
		/// version. That key is encrypted with a fixed secret and encoded as UTF-16 bytes, and five
		/// fixed marker bytes are appended for SetTemplateEncryptKey to check.
		/// </summary>
		private static byte[] GetEncryptFileBytes() {
			GoodsProvider gp=new GoodsProvider();
			Key=null;
			string key=Sit.Encrypt(GetKey(gp.GetDefaultEncryptVersion()), "<key-file-secret>");
			byte[] origineBytes=Encoding.Unicode.GetBytes(key);
			byte[] bytes=new byte[origineBytes.Length+5];
			origineBytes.CopyTo(bytes,0);
			bytes[bytes.Length-1]=19;
			bytes[bytes.Length-2]=87;
			bytes[bytes.Length-3]=65;
			bytes[bytes.Length-4]=14;
			bytes[bytes.Length-5]=75;
			return bytes;
		}

		/// <summary>
		/// Accepts the bytes only when the last five match the markers from GetEncryptFileBytes.
		/// The rest is decoded as UTF-16, decrypted with the same fixed secret and stored in
		/// TemplateEncryptKey. A mismatch returns false and leaves the key unchanged; an array
		/// shorter than five bytes throws IndexOutOfRangeException.
		/// </summary>
		public static bool SetTemplateEncryptKey(byte[] bytes) {
			bool isOK=false;
			if(bytes[bytes.Length-1]==19 && bytes[bytes.Length-2]==87 && bytes[bytes.Length-3]==65
			&& bytes[bytes.Length-4]==14 && bytes[bytes.Length-5]==75) {
				byte[] clearBytes=new byte[bytes.Length-5];
				for(int i=0;i<clearBytes.Length;i++) {
					clearBytes[i]=bytes[i];
				}
				string key=Encoding.Unicode.GetString(clearBytes);
				key=Sit.UnEncrypt(key, "<key-file-secret>");
				TemplateEncryptKey=key;
				isOK=true;
 			} 
			return isOK;
		} 
			
	}

	/// <summary>
	/// Thrown by InitData when a row is to be read with type 1 but no TemplateEncryptKey has been
	/// loaded.
	/// </summary>
	public class GoodsProviderNoKeyExcpetion:System.Exception {
		public GoodsProviderNoKeyExcpetion(string message):base(message) {

		}
	}
}
