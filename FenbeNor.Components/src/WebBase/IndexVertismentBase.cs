/*
 * Control that renders one advertisement as an inline script chosen by its ADMode: 0 a block
 * bouncing around the visible window, 1 a popup window, 2 and 3 blocks pinned near the bottom-left
 * and bottom-right. The caller sets Advertisement, calls InitData, and adds the control to a page;
 * nothing renders if the ad is null, not shown, or has another mode. Image ads (ADType 0) become a
 * linked image through GetADString, and other types use Content escaped for a double-quoted
 * JavaScript string. Each Init method replaces $Name$ placeholders in a script template and adds
 * the result as a LiteralControl.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls; 
using System.Web.UI.HtmlControls;  

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// IndexVertismentBase 的摘要说明。
	/// </summary>
	public class IndexVertismentBase : FenbeNor.Components.WebBase.CalveLiaControl
	{
		
		private FenbeNor.Components.Business.Advertisement advertisement;

		public FenbeNor.Components.Business.Advertisement Advertisement
		{
			get
			{
				return advertisement;
			}
			set
			{
				advertisement = value;
			}
		}

		public void InitData()
		{
			// Modes outside 0 to 3 fall through the switch and add nothing.
			if(Advertisement != null && Advertisement.IsShow)
			{
				switch(Advertisement.ADMode)
				{
					case 0:
						InitFloatAD(Advertisement);
						break;
					case 1:
						InitPopupAD(Advertisement);
						break;
					case 2:
						InitFloatLeftAD(Advertisement);
						break;
					case 3:
						InitFloatRightAD(Advertisement);
						break;

				}
			}
		}

		/// <summary>
		/// The script writes an absolutely positioned div, adDiv, then every 60 ms moves it by a
		/// step on each axis, reversing at the scrolled window edges. For example, once left plus
		/// width reaches scrollLeft plus clientWidth, the x step becomes -2.
		/// </summary>
		private void InitFloatAD(FenbeNor.Components.Business.Advertisement ad)
		{
			string script = @"var divLeft=0;//设置广告块初始顶部位置
var divTop=0;//设置广告块初始顶部位置 
var divWidth=90;//设置广告块宽度 
var divHeight=120;//设置广告块高度 
document.write(""<div style='position: absolute;width:$Width$;height:$Height$;top:$Top$;left:$Left$;' id='adDiv'>$Content$</div>"");
var _stepx=1;_stepy=1;//初始化每次偏离的象素 
var moveSpeed=60;//速度 
var varId;//获取setInterval的ID 
var adDiv = document.getElementById('adDiv');
function moveAd()
{//飘浮广告主函数 
//alert(1);
var adLeft=parseInt(adDiv.style.left); 
if(adLeft.toString() == 'NaN')adLeft = 0;
var adTop=parseInt(adDiv.style.top); 
if(adTop.toString() == 'NaN')adTop = 0;
var adWidth=parseInt(adDiv.style.width); 
if(adWidth.toString() == 'NaN')adWidth = 100;
var adHeight=parseInt(adDiv.style.height) 
if(adHeight.toString() == 'NaN')adHeight = 100;
var _bodyLeft=document.body.scrollLeft; 
var _bodyTop=document.body.scrollTop; 
var _bodyHeight=document.body.clientHeight+_bodyTop; 
var _bodyWidth=document.body.clientWidth+_bodyLeft; 
if(adLeft<=_bodyLeft){_stepx=2; } 
if(adTop<=_bodyTop){ _stepy=2; } 
if((adLeft+adWidth)>=_bodyWidth){ _stepx=-2;} 
if((adTop+adHeight)>=_bodyHeight){_stepy=-2;} 
adDiv.style.left=adLeft+_stepx; 
adDiv.style.top=adTop+_stepy; 
//alert(adDiv.style.left);
//alert(adDiv.style.top);
}
function beginMoveAd()
{//启动飘浮 
varId=window.setInterval(""moveAd()"",moveSpeed) 
} 
beginMoveAd();";
			// Escaping double quotes, CR and LF keeps the content valid inside the document.write
			// string; GetADString's markup uses single-quoted attributes and is inserted
			// unescaped.
			string content = ad.ADType == 0 ? GetADString(ad) : ad.Content.Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
			// Sizes and positions go in as bare numbers, so Width 90 becomes width:90 in the
			// style.
			script = script.Replace("$Content$", content).Replace("$Width$", ad.Width.ToString()).Replace("$Height$", ad.Height.ToString()).Replace("$Top$", ad.Top.ToString()).Replace("$Left$", ad.Left.ToString());
			LiteralControl l = new LiteralControl();
			StringBuilder builder = new StringBuilder();
			builder.Append("<script>");
			builder.Append(script);
			builder.Append("</script>");
			l.Text = builder.ToString();
			this.Controls.Add(l);
		}

		/// <summary>
		/// The template picks imgheight 400, and imgleft 2 on screens wider than 800 px or 120
		/// otherwise. leftmove then repositions myleft every 50 ms to scrollTop plus clientHeight
		/// minus 400, keeping it 400 px above the window bottom.
		/// </summary>
		private void InitFloatLeftAD(FenbeNor.Components.Business.Advertisement ad)
		{
			StringBuilder script = new StringBuilder();
			script.Append(@"var imgheight;var imgleft;document.ns = document.layers != null;window.screen.width>800 ? imgheight=400:imgheight=400;window.screen.width>800 ? imgleft=2:imgleft=120;
			function myload(){if (document.ns){document.myleft.pageY=pageYOffset+window.innerHeight-imgheight;document.myleft.pageX=imgleft;leftmove();}else{myleft.style.top=document.body.scrollTop+document.body.clientHeight-imgheight;myleft.style.left=imgleft;leftmove();}}
			function leftmove(){if(document.ns){document.myleft.top=pageYOffset+window.innerHeight-imgheight;document.myleft.left=imgleft;setTimeout(""leftmove();"",50);}else{myleft.style.top=document.body.scrollTop+document.body.clientHeight-imgheight;myleft.style.left=imgleft;setTimeout(""leftmove();"",50)}}
			function MM_reloadPage(init) {if (init==true) with (navigator) {if ((appName==""Netscape"")&&(parseInt(appVersion)==4)) {document.MM_pgW=innerWidth; document.MM_pgH=innerHeight; onresize=MM_reloadPage; }}else if (innerWidth!=document.MM_pgW || innerHeight!=document.MM_pgH) location.reload();}MM_reloadPage(true);if (document.ns){document.write(""$ContentNS$"");myload()}else{document.write(""$ContentIE$"");myload()}");

			string script1 = script.ToString();
			string content;
			if(ad.ADType == 0)
			{
				content = GetADString(ad);
			}
			else
			{
				content = ad.Content.Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
			}
			// Two wrappers are built, a layer for browsers exposing document.layers and a div for
			// others; the script writes whichever matches.
			string contentNS = "<layer id=myleft top=300 width=80 height=88>" + content + "</layer>";
			string contentIE = "<div id=myleft style='position: absolute;width:80;top:300;left:5;visibility: visible;z-index: 1'>" + content + "</div>";
			script1 = script1.Replace("$ContentNS$", contentNS).Replace("$ContentIE$", contentIE);
			LiteralControl l = new LiteralControl();
			script = new StringBuilder();
			script.Append("<script>");
			script.Append(script1);
			script.Append("</script>");
			l.Text = script.ToString();
			this.Controls.Add(l);
		}

		/// <summary>
		/// Same pattern as the left version, but with element threenine, 420 px above the bottom, a
		/// right offset of 5 or 120, and an 80 ms refresh.
		/// </summary>
		private void InitFloatRightAD(FenbeNor.Components.Business.Advertisement ad)
		{
			StringBuilder script = new StringBuilder();
			script.Append(@"document.ns = document.layers != null;window.screen.width > 800 ? imgheight=420:imgheight=420;window.screen.width > 800 ? imgright=5:imgright=120;");
			script.Append(@"function threenineload(){if (document.ns){document.threenine.pageY=pageYOffset+window.innerHeight-imgheight;document.threenine.pageX=imgright;threeninemove();}else{threenine.style.top=document.body.scrollTop+document.body.clientHeight-imgheight;threenine.style.right=imgright;threeninemove();}}");
			script.Append(@"function threeninemove(){if(document.ns){document.threenine.top=pageYOffset+window.innerHeight-imgheight;document.threenine.right=imgright;setTimeout(""threeninemove();"",80)}else{threenine.style.top=document.body.scrollTop+document.body.clientHeight-imgheight;threenine.style.right=imgright;setTimeout(""threeninemove();"",80)}}");
			script.Append(@"function MM_reloadPage(init) {if (init==true) with (navigator) {if ((appName==""Netscape"")&&(parseInt(appVersion)==4)) {document.MM_pgW=innerWidth; document.MM_pgH=innerHeight; onresize=MM_reloadPage; }}else if (innerWidth!=document.MM_pgW || innerHeight!=document.MM_pgH) location.reload();}");
			script.Append(@"MM_reloadPage(true);");
			script.Append(@"if (document.ns){document.write(""$ContentNS$"");threenineload()}else{document.write(""$ContentIE$"");threenineload();}");

			string script1 = script.ToString();
			string content;
			if(ad.ADType == 0)
			{
				content = GetADString(ad);
			}
			else
			{
				content = ad.Content.Replace("\"", "\\\"").Replace("\r", "\\r").Replace("\n", "\\n");
			}

			string contentNS = "<layer id=threenine top=300 width=64 height=80>" + content + "</layer>";
			string contentIE = "<div id=threenine style='position: absolute;width:64;top:300;visibility: visible;z-index: 1'>" + content + "</div>";
			script1 = script1.Replace("$ContentNS$", contentNS).Replace("$ContentIE$", contentIE);
			LiteralControl l = new LiteralControl();
			script = new StringBuilder();
			script.Append("<script>");
			script.Append(script1);
			script.Append("</script>");
			l.Text = script.ToString();
			this.Controls.Add(l);
		}

		/// <summary>
		/// Returns an empty string unless ADType is 0; otherwise it returns an anchor to LinkUrl
		/// wrapping an image of ImgUrl, both titled with Title.
		/// </summary>
		private string GetADString(FenbeNor.Components.Business.Advertisement ad)
		{
			StringBuilder content = new StringBuilder();
			if(ad.ADType == 0)
			{
				content.Append("<a href='" + ad.LinkUrl + "' title='" + ad.Title + "'>");
				content.Append("<img src='" + ad.ImgUrl + "' title='" + ad.Title + "'/>");
				content.Append("</a>");
			}
			return content.ToString();
		}

		private void InitPopupAD(FenbeNor.Components.Business.Advertisement ad)
		{
			LiteralControl ltl = new LiteralControl();
			StringBuilder builder = new StringBuilder();
			builder.Append("<script>");
			// Opens ShowD.aspx with the ad ID in a window sized and placed from the ad; for
			// example, Width 300 and Height 200 give width=300,height=200.
			builder.Append("window.open('ShowD.aspx?id=" + ad.ID + "',null,'width=" + ad.Width.ToString() + ",height=" + ad.Height.ToString() + ",top=" + ad.Top.ToString() + ",left=" + ad.Left.ToString() + "')");
			builder.Append("</script>");
			ltl.Text = builder.ToString();
			this.Controls.Add(ltl);
		}

	}
}
