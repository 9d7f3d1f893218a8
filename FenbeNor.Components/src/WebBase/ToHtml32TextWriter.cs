/*
 * Html32TextWriter that replaces any attribute named action, matched without regard to case, with
 * the raw URL captured at construction, so forms post to the address the client requested.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// Summary description for ToHtml32TextWriter.
	/// </summary>
	internal class ToHtml32TextWriter : Html32TextWriter
	{
		private string url;

		public ToHtml32TextWriter(TextWriter writer) : base(writer)
		{
			// Needs a current HttpContext; RawUrl includes the query string.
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
