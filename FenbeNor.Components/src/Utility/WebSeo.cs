/*
 * Estimates how many pages of a site several public search services list. Each GetXxxCount builds
 * its query with the matching GetXxxUrl, fetches the result page as text through
 * TWeb.GetUrlContent, and cuts the number out with regular expressions. Counts come back as
 * strings, and "0" covers both a page without a match and a failed fetch, since the fetch then
 * yields an error message that the patterns do not match. One method reports a page count times
 * ten, and one reads a rank value instead of a count.
 */
using System;
using System.Text.RegularExpressions;
using FenbeNor.Components.Utility;
namespace FenbeNor.Components.Utility{
    
	/// <summary>
	/// 利用WebRequeset获取访问链接信息
	/// 利用搜索引擎获取访问接口进行获得相关内容
	/// </summary>
	public class WebSeo
	{

		/// <summary>
		/// 根据域名取得百度收录情况
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static string GetBaiDuCount(string site)
		{
			string url=GetBaiDuUrl(site);
			string content=TWeb.GetUrlContent(url);
			// The bracketed part is a character class, so the middle run may contain any
			// characters except parentheses and the unit character, digits and commas included.
			Regex reg=new Regex(@"(找到相关网页约|找到相关网页)[^(篇)]{1,}篇");
			Match matuch=reg.Match(content);
			// Removes the phrase words, thousands separators and unit, so a match whose number
			// reads 1,234 yields "1234".
			content=matuch.Value.Replace("找到相关网页约","").Replace(",","").Replace("篇","").Replace("找到相关网页","");
			// A failed Match has an empty Value, so a missing phrase ends as "0" rather than an
			// empty string.
			if("".Equals(content))
				content="0";
			return content;
		}
		/// <summary>
		/// 用来访问百度搜索引擎的地址
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static  string GetBaiDuUrl(string site)
		{
			// The domain is appended as given, without URL encoding; %3A is the encoded colon of
			// the site: search operator.
			return "http://www.baidu.com/s?wd=site%3A"+site+"&cl=3";
		}
        /// <summary>
        /// 一搜Url
        /// </summary>
        /// <param name="site">查询的域名</param>
        /// <param name="isOutLink">查询的外部链接还是网站权限</param>
        /// <returns></returns>
        public static string GetYahooUrl(string site, bool isOutLink)
        {
            string url;
            // The flag selects a reverse-link query or a site-listing query; site is inserted
            // unencoded in both.
            if (isOutLink)//反向链接
            {
                url = "http://www.yisou.com/searchx?source=&p=link%3Ahttp%3A%2F%2F"+site+"&lastkey=link%3Ahttp%3A%2F%2F"+site+"&pid=yisou&lang=All";
            }
            else
            {
                url = "http://cn.websearch.yahoo.com/search?p=site%3A"+site+"&ei=UTF-8&fl=0&vc=&x=wrt&meta=vl%3Dlang_zh-CN%26vl%3Dlang_zh-TW";
            }
                return url;
        }

        /// <summary>
		/// 得到一搜收录情况
		/// </summary>
		/// <returns></returns>
		public static string GetYahooCount(string site)
		{

            // Defaults to the site-listing count, not the link count.
            return GetYahooCount(site, false);

		}
		
		/// <summary>
		/// yahoo 得到搜索收录情况
		/// </summary>
		/// <param name="site"></param>
		/// <param name="isOutLink"></param>
		/// <returns></returns>
		public static string GetYahooCount(string site, bool isOutLink)
		{
			string url=GetYahooUrl(site, isOutLink);
			string content=TWeb.GetUrlContent(url);
			Regex reg=new Regex(@"约[^(项)]{1,}项");
			Match matuch=reg.Match(content);
			// This second pattern is a set of single characters: every space, comma, angle
			// bracket, slash, letter b and the two marker characters is deleted, stripping bold
			// tags around the number.
			reg=new Regex(@"[ ,\<\>b约项/]",RegexOptions.IgnoreCase);
			// Lower-casing first lets the plain Replace calls remove leftover tag words whose
			// letters the character set does not cover.
			content=reg.Replace(matuch.Value,"").ToLower().Replace("strong","").Replace("&nsp;","");
			if("".Equals(content))
				content="0";
			return content;
		}
        /// <summary>
        /// MSN Url
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string GetMSNUrl(string site)
        {
            return "http://search.msn.com/results.aspx?q=linkdomain%3A"+site;
        }

        /// <summary>
		/// 得到MSN收录情况
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static string GetMSNCount(string site)
		{
			string url=GetMSNUrl(site);
			string content=TWeb.GetUrlContent(url);
			Regex reg=new Regex(@"of[^(results)]{1,}results");
			Match matuch=reg.Match(content);
			// The brackets make this a set of single characters, so each listed letter, space and
			// comma is removed anywhere in the match, leaving the digits.
			reg=new Regex(@"[results of ,]", RegexOptions.IgnoreCase);
			content=reg.Replace(matuch.Value ,"");
			if("".Equals(content))
				content="0";
			return content;
		}
        /// <summary>
        /// 中搜Url
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string GetZhongSouUrl(string site)
        {
            return "http://page.zhongsou.com/p?k=&aid=&w=site%3A"+site;
        }
        /// <summary>
		/// 得到中搜收录情况
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static string GetZhongSouCount(string site)
		{
			string url=GetZhongSouUrl(site);
			string content=TWeb.GetUrlContent(url);
			// Uses a named group instead of stripping characters. Only a digit run directly
			// between the two phrase parts is captured, and a failed match leaves the group empty,
			// giving "0".
			Regex reg=new Regex(@"找到(?<re>[0-9]*)条结果");
			Match matuch=reg.Match(content);
			content=matuch.Groups["re"].ToString();
			if("".Equals(content))
				content="0";
			return content;
		}
        /// <summary>
        /// 新浪Url
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string GetSinaUrl(string site)
        {
            return "http://iask.com/s?k=site%3A"+site;
        }
        /// <summary>
		/// 得到新浪收录情况
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static string GetSinaCount(string site)
		{
			string url=GetSinaUrl(site);
			string content=TWeb.GetUrlContent(url);
			Regex reg=new Regex(@"找到[^(个相关)]{1,}个相关");
			Match matuch=reg.Match(content);
			// Deletes each listed character individually, so the phrase characters and commas
			// disappear from around the number.
			reg=new Regex(@"[找到 ,个相关,]", RegexOptions.IgnoreCase);
			content=reg.Replace(matuch.Value,"");
			if("".Equals(content))
				content="0";
			return content;
		}
        /// <summary>
        /// 网易Url
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string Get163Url(string site)
        {
            return "http://page.so.163.com/psearch.php?q=site%3A"+site;
        }
        /// <summary>
		/// 得到网易收录情况
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static string Get163Count(string site)
		{
			string url=Get163Url(site);
			string content=TWeb.GetUrlContent(url);
			// Reads the number of result pages, not a result count.
			Regex reg=new Regex(@"共[^(页)]{1,}页");
			Match matuch=reg.Match(content);
			reg=new Regex(@"[ 页共,]", RegexOptions.IgnoreCase);
			content=reg.Replace(matuch.Value,"");
			// The stripped text is passed through Sit.DeHtml before parsing.
			content=Sit.DeHtml(content);
			int page=0;
			if(content!="")
			{
				try
				{
					// A leftover that is not a whole number leaves page at 0, because the
					// exception is swallowed.
					page=Convert.ToInt32(content);
				}
				catch {}
				// Turns pages into an estimate at ten results per page: 5 pages gives "50", and
				// nothing found gives "0".
				page=page*10;
			}
			return page.ToString();
		}
        /// <summary>
        /// QQUrl
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string GetQQUrl(string site)
        {
            return "http://so.qq.com/q?w=site%3A"+site;
        }
        /// <summary>
		/// 得到QQ收录情况
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static string GetQQCount(string site)
		{
			string url=GetQQUrl(site);
			string content=TWeb.GetUrlContent(url);
			Regex reg=new Regex(@"网页约[^(篇)]{1,}篇");
			Match matuch=reg.Match(content);
			// Removes the phrase characters, spaces and commas one by one, leaving the digits.
			reg=new Regex(@"[网页约 ,篇,]", RegexOptions.IgnoreCase);
			content=reg.Replace(matuch.Value,"");
			if("".Equals(content))
				content="0";
			return content;
		}
        /// <summary>
        /// Pr值
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string GetPROfGoogleUrl(string site)
        {
            return "http://rankwhere.com/google-page-rank.php?url="+site;
        }
        /// <summary>
		/// 得到谷歌权重Pr值
		/// </summary>
		/// <param name="site"></param>
		/// <returns></returns>
		public static string GetPROfGoogle(string site)
		{
			string url=GetPROfGoogleUrl(site);
			string content=TWeb.GetUrlContent(url);
			// Case-insensitive, so any casing of the label matches, up to the following "out".
			Regex reg=new Regex(@"PageRank[^(out)]{1,}out", RegexOptions .IgnoreCase);
			Match matuch=reg.Match(content);
			// Deletes every letter of "pagerank" and "out" plus spaces and commas in any case, so
			// "PageRank 5 out" becomes "5".
			reg=new Regex(@"[pagerankout ,]", RegexOptions.IgnoreCase);
			content=reg.Replace(matuch.Value,"");
			if("".Equals(content))
				content="0";
			return content;
		}
        /// <summary>
        /// GoogleUrl
        /// </summary>
        /// <param name="site"></param>
        /// <returns></returns>
        public static string GetGoogleUrl(string site)
        {
            return "http://www.google.com.cn/search?hl=zh-CN&newwindow=1&q=site%3A"+site+"&lr=";
        }
        /// <summary>
        /// 得到Google收录情况
        /// 根据全部语言进行获取谷歌情况，需要联网访问
        /// </summary>
        /// <returns></returns>
        public static string GetGoogleCount(string site)
        {
            string url = GetGoogleUrl(site);
            //根据URL得到目标网页内容
            string content = TWeb.GetUrlContent(url);
            // A null result takes the else branch and also gives "0", so callers see the same
            // value whether the page was missing or simply had no count.
            if(content!=null){
                // Accepts either of the two wording variants that can precede the number.
                Regex reg = new Regex(@"上(约|共)有[^(项符合)]{1,}项符合");
                Match matuch = reg.Match(content);
                // Strips the phrase characters, bold-tag characters, spaces and commas one at a
                // time, leaving the digits.
                reg = new Regex(@"[项符合 ,上约有共b/><]", RegexOptions.IgnoreCase);
                content = reg.Replace(matuch.Value, "");
                if ("".Equals(content))
                    content = "0";
            }else{
                content="0";
            }
            return content;
        }
	}
}
