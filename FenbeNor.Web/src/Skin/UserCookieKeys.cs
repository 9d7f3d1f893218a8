namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// The fields of the user cookie, in the order User.InitCookie stores them.
	/// </summary>
	public enum UserCookieKeys
	{
		/// <summary>
		/// 用户ID
		/// </summary>
		UserID=0,
		/// <summary>
		/// 用户名(Email)
		/// </summary>
		UserName=1,
		/// <summary>
		/// 联系Email (BEmail)
		/// </summary>
		Email=2,
		JoinDate=3,
		/// <summary>
		/// 用户组设置串
		/// </summary>
		AuthSetting=4,
		SpecialPermission=5,
		GroupID=6,
		Jifen=7
	}
}
