/*
 * Same substitution as ToHtml32TextWriter for the standard HtmlTextWriter: an action attribute,
 * matched without regard to case, is written as the request's raw URL.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI; 

namespace FenbeNor.Components.WebBase
{
	internal class ToHtmlTextWriter : HtmlTextWriter
	{
		private string url;

		public ToHtmlTextWriter(TextWriter writer) : base(writer)
		{
			url = HttpContext.Current.Request.RawUrl;
		}

		public override void WriteAttribute(string name, string value, bool fEncode)
		{
			if (url != null && String.Compare(name, "action", true) == 0 )
			{
				value = url;
			}
			base.WriteAttribute (name, value, fEncode);
		}
	}
}
