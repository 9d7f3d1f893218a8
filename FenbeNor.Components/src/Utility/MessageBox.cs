/*
 * Emits JavaScript alerts and confirm dialogs into ASP.NET pages, either as startup scripts or as
 * onclick attributes on controls. Message text and URLs go through JsEncode before they are placed
 * inside single-quoted script strings. Show, ShowAndRedirect and ResponseScript share the startup
 * key "message", and ShowConfirmRedirect and ShowConfirmAndRedirect share "confirm". Because
 * ASP.NET emits only the first script registered under a key, a second call with the same key in
 * one request has no effect.
 */
using System;
using System.Web.UI;
using System.Text;
using System.Web.UI.WebControls;


namespace FenbeNor.Components.Utility
{
	/// <summary>
	/// MessageBox¿Ì≤ ªπø…‘⁄Control…œÃÌº”system.web.UI.pairµƒ Attribute£¨≤˙…˙<OnClick="javascript;return confirm(‘ı√¥‘ı√¥)"

	/// </summary>
	public class MessageBox
	{
		/// <summary>
		/// µØ≥ˆ»∑»œ¿∏°£
		/// </summary>
		/// <param name="page">µ±«∞“≥√Ê∂‘œÛ</param>
		/// <param name="message">∂‘“≥√Ê∂‘œÛ</param>
		/// <param name="link">Ã¯◊™µÿ÷∑</param>
        public static void Show(System.Web.UI.Page page,string msg)
		{
			// Registered under "message", so it is dropped if ShowAndRedirect or ResponseScript
			// already ran during this request.
			page.RegisterStartupScript("message","<script language='javascript'>alert('"+JsEncode(msg)+"');</script>");
	
		}

		/// <summary>
		/// µØ≥ˆ»∑»œ¿∏°£
        /// 
        /// ***************************
        ///  ÷ª ”  Ã¯◊™µÿ÷∑
        /// ***************************
		/// </summary>
		/// <param name="page">µ±«∞“≥√Ê∂‘œÛ</param>
		/// <param name="message">∂‘“≥√Ê∂‘œÛ</param>
		/// <param name="link">Ã¯◊™µÿ÷∑</param>
		public static void ShowConfirm(System.Web.UI.WebControls.WebControl Control,string msg,string url)
		{
			// OK returns true, so the control's normal click or postback goes ahead; Cancel leaves
			// it and navigates to url.
			Control.Attributes.Add("onclick","if(confirm('"+JsEncode(msg)+"')){return true}else{window.location='"+JsEncode(url)+"'}");
			
		}

		/// <summary>
		/// µØ≥ˆ»∑»œ¿∏°£
		/// ***************************
		/// “≥√Ê   Ã¯◊™µÿ÷∑
		/// ***************************
		/// </summary>
		/// <param name="page">µ±«∞“≥√Ê∂‘œÛ</param>
		/// <param name="message">∂‘“≥√Ê∂‘œÛ</param>
		/// <param name="link">Ã¯◊™µÿ÷∑</param>
		public static void ShowConfirmRedirect(System.Web.UI.Page page,string msg,string url)
		{
			// Cancel goes to url; OK reloads the current page by assigning window.location to
			// itself.
			page.RegisterStartupScript("confirm","<script>if(!confirm('"+JsEncode(msg)+"')){window.location='"+JsEncode(url)+"'}else{window.location = window.location;}</script>");
			
		}

		/// <summary>
		/// µØ≥ˆ»∑»œ¿∏°£
		/// **********************************
		/// “≥√Ê  ◊‘º∫µØ≥ˆ¥∞ø⁄ÕÀ≥ˆ
		/// “≥√Ê  Ã¯◊™µÿ÷∑
		/// *********************************
		/// </summary>
		/// <param name="page">µ±«∞“≥√Ê∂‘œÛ</param>
		/// <param name="message">∂‘“≥√Ê∂‘œÛ</param>
		/// <param name="link">Ã¯◊™µÿ÷∑</param>
		public static void ShowConfirmAndRedirect(System.Web.UI.Page page,string msg,string selfUrl,string redirectUrl)
		{
			// OK navigates to selfUrl and Cancel to redirectUrl; the dialog runs as soon as the
			// startup script executes.
			page.RegisterStartupScript("confirm","<script>if(confirm('"+JsEncode(msg)+"')){window.location='"+JsEncode(selfUrl)+"'}else{window.location='"+JsEncode(redirectUrl)+"'}</script>");
			
		}

		/// <summary>
		/// µØ≥ˆ»∑»œ¿∏°££ª ◊‘º∫“≥√Ê ∑µªÿ
		/// </summary>
		/// <param name="page">µ±«∞“≥√Ê∂‘œÛ</param>
		/// <param name="message">∂‘“≥√Ê∂‘œÛ</param>
		/// <param name="link">Ã¯◊™µÿ÷∑</param>
        public static void ShowAndRedirect(System.Web.UI.Page page, string msg, string url)
		{
			System.Text.StringBuilder str=new System.Text.StringBuilder();
			str.Append("<script language='javascript' defer>");
            str.AppendFormat("alert('{0}');", JsEncode(msg));
			// The navigation runs only after the alert is closed, because alert blocks until
			// dismissed.
			str.AppendFormat("window.location.href='{0}'",JsEncode(url));
			str.Append("</script>");

			page.RegisterStartupScript("message",str.ToString()); 
		}

		/// <summary>
		/// 输出JS
		/// </summary>
        public static void ResponseScript(System.Web.UI.Page page, string script)
        {
            // The script is inserted verbatim without JsEncode, so the caller must pass valid
            // JavaScript.
            page.RegisterStartupScript("message", "<script language='javascript' defer>" + script + "</script>");
        }

        /// <summary>
        /// Returns an empty string for null, so callers can pass null messages or URLs.
        /// </summary>
        private static string JsEncode(string s)
        {
            if (s == null) return string.Empty;
            StringBuilder sb = new StringBuilder(s.Length);
            foreach (char c in s)
            {
                if (c < 0x20 || c == '\'' || c == '"' || c == '\\' || c == '<' || c == '>' || c == '&' || c == '\u2028' || c == '\u2029')
                    sb.AppendFormat("\\u{0:x4}", (int)c);
                else
                    sb.Append(c);
            }
            return sb.ToString();
        }
	}
}
