/*
 * Handles application lifecycle events: at startup it prepares the CYVORIATimer task list and
 * starts a timer that runs CYVORIATimer.ExecuteTask repeatedly, unhandled request errors are
 * passed to Error.ExecuteError, and at shutdown Sit.CloseShopDataBase is called. The session and
 * request handlers are empty.
 */
using System;


namespace FenbeNor.Web
{
    public class Global : System.Web.HttpApplication
    {
        public Global()
        {
            InitializeComponent();
        }

        #region 应用程序、会话、请求事件

        protected void Application_Start(object sender, EventArgs e)
        {
            // Tasks are initialized before the timer exists because a due time of 0 makes the
            // first ExecuteTask call start on a thread-pool thread at once.
            Components.Utility.CYVORIATimer.InitTasks();
            // Assigning the timer to TaskTimer keeps a reference alive, so it keeps firing every
            // TaskInterval milliseconds with a null state object.
            Components.Utility.CYVORIATimer.TaskTimer = new System.Threading.Timer(new System.Threading.TimerCallback(Components.Utility.CYVORIATimer.ExecuteTask), null, 0, Components.Utility.CYVORIATimer.TaskInterval);
        }

        protected void Session_Start(object sender, EventArgs e)
        {

        }

        protected void Application_BeginRequest(Object sender, EventArgs e)
        {

        }

        protected void Application_EndRequest(object sender, EventArgs e)
        {

        }

        protected void Application_AuthenticateRequest(object sender, EventArgs e)
        {
        }

        protected void Application_Error(object sender, EventArgs e)
        {
            Components.Utility.Error.ExecuteError();
        }

        #endregion

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        protected void Session_End(object sender, EventArgs e)
        {

        }

        protected void Application_End(object sender, EventArgs e)
        {
            Components.Sit.CloseShopDataBase();
        }
    }
}
