/*
 * Root page class. On the first init that finds the task timer uninitialised, it sets up tasks and
 * starts a timer that first fires after 5 seconds and then every TaskInterval. At render it wraps
 * the writer so any form action attribute is replaced with the raw request URL.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls; 
using FenbeNor.Components.Business; 
using FenbeNor.Components.Utility;
using System.Threading;

namespace FenbeNor.Components.WebBase
{
	/// <summary>
	/// 基础Page
	/// </summary>
	public class PageBase : System.Web.UI.Page
	{  
		protected override void OnInit(EventArgs e)
		{
			// The timer is started only on the first request that finds CYVORIATimer not yet
			// initialised.
			if(!CYVORIATimer.IsInited)
			{
				{
					Sit.GetWebConfig("InsideTest");
					Sit.SiteRootAndPath.ToString();

					//初始化任务
					CYVORIATimer.InitTasks();

					//在5秒后启动任务线程 
					CYVORIATimer.TaskTimer = new System.Threading.Timer(new System.Threading.TimerCallback(CYVORIATimer.ExecuteTask),null, 5000, CYVORIATimer.TaskInterval); 
				}
			} 
			bool s = Config.IsComplexFont;

			base.OnInit (e);
		}

		protected override void Render(HtmlTextWriter writer)
		{
			// Html32TextWriter is tested first because it derives from HtmlTextWriter; each
			// wrapper keeps the same writer family as the original.
			if (writer is Html32TextWriter)
			{
				writer = new ToHtml32TextWriter(writer);
			}
			else
			{
				writer = new ToHtmlTextWriter(writer);
			}
			base.Render (writer);
		}
	}
}
