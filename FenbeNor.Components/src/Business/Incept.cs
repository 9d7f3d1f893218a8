/*
 * Splits text restored by Sit.RestoreConfig at "|||" into a fixed ten-slot array exposed by Keys.
 * More than ten parts make CopyTo throw ArgumentException; fewer parts leave the remaining slots
 * null.
 */
using System;
using System.Security.Cryptography;
using System.Web;
using FenbeNor.Components;

namespace FenbeNor.Components.Business
{
	/// <summary>
	/// 收件 摘要说明。
	/// </summary>
	public class Incept : DbBaseClass
	{
		private HttpRequest req;
		private string[] strInfo=new string[10];
		public Incept(HttpRequest r)
		{
			req=r;
		}


		public Incept(string text) {
			InitData(text);
		}

		private void InitData(string text) {
			string[] STemp=Sit.Split(Sit.RestoreConfig(text),"|||");
			STemp.CopyTo(strInfo,0);
		}
		public string[] Keys {
			get {	return strInfo;}
		}

	}
}
