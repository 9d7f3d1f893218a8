namespace FenbeNor.Web.Skin
{
	/// <summary>
	/// Positions in the user cookie for User.GetUserCookie, in the order User.InitCookie stores them.
	/// </summary>
	public class UserCookie
	{
		/// <summary>
		/// 用户ID, 0.
		/// </summary>
		public const int ID=0;
		/// <summary>
		/// 用户名(Email), 1.
		/// </summary>
		public const int Name=1;
	}
}
