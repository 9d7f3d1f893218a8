using System.Threading;
using System.Web;
using System.Security.Cryptography;

using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.Utility
{
	public class CYVORIATimer
	{
        /// <summary>
        /// CYVORIA - 定时任务使用的计时器
        /// </summary>
        public static Timer TaskTimer = null;

        /// <summary>
        /// CYVORIA - 60秒钟执行一次
        /// </summary>
        public static int TaskInterval = 60000;

        /// <summary>
        /// CYVORIA - 要执行的任务事件
        /// </summary>
        public static CYVORIATasks Tasks = null;

        /// <summary>
        /// CYVORIA - 是否已经初始化了定时任务
        /// </summary>
        public static bool IsInited = false;

        /// <summary>
        /// Assigns the first task rather than appending, so calling this again replaces the task
        /// list instead of adding each job twice.
        /// </summary>
        public static void InitTasks()
        {
            //标记已初始化
            IsInited = true;

            //第一个任务：处理文件大小
            Tasks = new CYVORIATasks(SFile.UpdateFileSize);
            // A multicast delegate runs its targets in the order added, so these jobs run in this
            // order every round.
            Tasks += new CYVORIATasks(Submit.ExecSubmit);
            Tasks += new CYVORIATasks(Business.SiteMap.CreateSiteMaps);
            Tasks += new CYVORIATasks(Mail.ExecuteSendCollectivityEamil);

            //第五个任务：验证信息
            Tasks += new CYVORIATasks(Submit.ExecValid);

        }

        /// <summary>
        /// CYVORIA - 执行一轮定时任务
        /// </summary>
        public static void ExecuteTask(object o)
        {
            //挂起计时器
            if (TaskTimer != null)
            {
                // A due time of -1 stops further ticks, so a slow round cannot overlap the next
                // one.
                TaskTimer.Change(-1, TaskInterval);
            }

            //执行任务集合
            if (Tasks != null)
            {
                // An exception from any task ends the round here, so the later tasks do not run;
                // the restart below still runs.
                try
                {
                    Tasks();
                }
                catch
                {
                }
            }

            //重启计时器
            if (TaskTimer != null)
            {
                TaskTimer.Change(TaskInterval, TaskInterval);
            }
        }
	}
}
