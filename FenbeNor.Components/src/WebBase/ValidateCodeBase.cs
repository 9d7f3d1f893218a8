using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// 验证码图片页: 每次请求生成一个4位数字验证码, 存入 Session 并输出为图片.
	/// </summary>
	public class ValidateCodeBase : System.Web.UI.Page
	{
		private const string SessionKey = "ValidateCode";

		protected override void OnLoad(EventArgs e)
		{
			string code = Sit.CYVORIARan.Next(1000, 10000).ToString();
			Session[SessionKey] = code;

			using (Bitmap image = new Bitmap(60, 22))
			using (Graphics g = Graphics.FromImage(image))
			using (Font font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
			using (MemoryStream ms = new MemoryStream())
			{
				g.Clear(Color.White);
				//干扰线
				for (int i = 0; i < 6; i++)
				{
					g.DrawLine(Pens.Silver, Sit.CYVORIARan.Next(60), Sit.CYVORIARan.Next(22), Sit.CYVORIARan.Next(60), Sit.CYVORIARan.Next(22));
				}
				for (int i = 0; i < code.Length; i++)
				{
					g.DrawString(code[i].ToString(), font, Brushes.DarkBlue, 4 + i * 13, 2);
				}
				g.DrawRectangle(Pens.Gray, 0, 0, 59, 21);
				image.Save(ms, ImageFormat.Png);

				Response.Clear();
				Response.Cache.SetCacheability(HttpCacheability.NoCache);
				Response.ContentType = "image/png";
				Response.BinaryWrite(ms.ToArray());
				Response.End();
			}
		}

		/// <summary>
		/// 输入的验证码与本会话最后一次生成的是否一致
		/// </summary>
		public static bool CheckCode(string code)
		{
			object saved = HttpContext.Current.Session[SessionKey];
			return saved != null && code != null && saved.ToString() == code.Trim();
		}
	}
}
