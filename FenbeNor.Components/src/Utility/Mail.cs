/*
 * Builds and sends one HTML mail per Mail instance, and drains a database mail queue in timed
 * batches. Callers set the sender, recipient, subject and body properties and then call SendMail,
 * which reads SMTP settings from OtherConfig and writes a log entry whether it succeeds or fails.
 * SendEmail runs that call on a new thread. SendCollectivityEamil loads queued rows, sends each
 * one through a single reused Mail instance and writes the attempt count and time back to each
 * row. It then stores the batch time in the system config, and the next batch waits on that time.
 */
using System;
using System.Web;
using System.Net.Sockets;
using System.Collections;
using System.Net.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.Utility
{
	/// <summary>
	/// EMail 的摘要说明。
	/// </summary>
	public class Mail
	{
		/// <summary>
		/// EMail 构造函数
		/// </summary>
		public Mail(){}

		private string sendName = string.Empty;
		private string sendAddress = string.Empty;
		private string receiveName = string.Empty;
		private string receiveAddress = string.Empty;
		private string subject = string.Empty;
		private string body = string.Empty;
		/// <summary>
		/// Holds the success text until a failed SendMail replaces it with the exception message; a
		/// later success does not restore it.
		/// </summary>
		private string mailErrorMessage = "邮件发送成功,请到测试收件地址收取!";

		/// <summary>
		/// 发送邮件
		/// </summary>
		public bool SendMail()
		{
			try
			{
				// SMTP account, password and server are read fresh from OtherConfig on every send.
				OtherConfig otherConfig = new OtherConfig();
				
				CyvoriaMail myMail = new CyvoriaMail();
				
				myMail.From = sendAddress;
    		    myMail.FromName = sendName;
				myMail.AddRecipient(receiveAddress);
				myMail.RecipientName = receiveName;
				myMail.Subject = subject;

				myMail.Body = body;
				// The body is always sent as HTML, so plain text with line breaks is not
				// reformatted.
				myMail.IsHtml = true;
				myMail.SmtpServerUserName = otherConfig.SmtpAccount;
				myMail.SmtpServerPassword = otherConfig.SmtpPassword;
				myMail.SmtpServer = otherConfig.SmtpServer;
				// A failed Send is turned into an exception so both failure paths share the catch
				// below, which records the message and logs it.
				if (!myMail.Send())
					throw new Exception(myMail.ErrorMessage);

				FenbeNor.Components.Business.SFile.AppendLog("发送邮件 " + sendName + "<" + sendAddress + "> to " + receiveName + "<" + receiveAddress + "> 成功!<BR>" + myMail.Logs,true);

				return true;
			}
			catch (Exception ex)
			{
				mailErrorMessage = ex.Message;
				FenbeNor.Components.Business.SFile.AppendLog("发送邮件 " + sendName + "<" + sendAddress + "> to " + receiveName + "<" + receiveAddress + "> 失败!" + ex.GetBaseException().ToString());
				return false;
			}
		}
		
		/// <summary>
		/// 发件人名称
		/// </summary>
		public string SendName
		{
			set
			{
				// Every setter passes its value through Sit.GetReplacedSqlString, so the getters
				// return the replaced text, not the raw input.
				sendName = FenbeNor.Components.Sit.GetReplacedSqlString(value);
			}
			get
			{
				return sendName; 
			}
		}

		/// <summary>
		/// 发件人地址
		/// </summary>
		public string SendAddress
		{
			set
			{
				sendAddress = FenbeNor.Components.Sit.GetReplacedSqlString(value);
			}
			get
			{
				return sendAddress; 
			}
		}


		/// <summary>
		/// 接收人名称
		/// </summary>
		public string ReceiveName
		{
			set
			{
				receiveName = FenbeNor.Components.Sit.GetReplacedSqlString(value);
			}
			get
			{
				return receiveName; 
			}
		}

		/// <summary>
		/// 邮件接收地址
		/// </summary>
		public string ReceiveAddress
		{
			set
			{
				receiveAddress = FenbeNor.Components.Sit.GetReplacedSqlString(value);
			}
			get
			{
				return receiveAddress; 
			}
		}


		/// <summary>
		/// 邮件标题
		/// </summary>
		public string Subject
		{
			set
			{
				subject = FenbeNor.Components.Sit.GetReplacedSqlString(value);
			}
			get
			{
				return subject; 
			}
		}

		/// <summary>
		/// 邮件体
		/// </summary>
		public string Body
		{
			set
			{
				body = FenbeNor.Components.Sit.GetReplacedSqlString(value);
			}
			get
			{
				return body; 
			}
		}

		/// <summary>
		/// “邮件发送成功”或是错误信息 
		/// </summary>
		public string MailErrorMessage
		{
			get
			{ 
				return mailErrorMessage;
			}
		}

		
		/// <summary>
		/// Keeps references to mails handed to SendEmail; once it holds more than 50 it is replaced
		/// by an empty list, so it never exceeds 51 entries.
		/// </summary>
		private static ArrayList cuMail = new ArrayList();		//缓存邮件对象
		
		/// <summary>
		/// 发送邮件
		/// </summary>
		/// <param name="m"></param>
		public static void SendEmail(Mail m)
		{
			if(cuMail.Count > 50)
			{
				cuMail = new ArrayList();
			}
			
			cuMail.Add(m);

			// Each call starts its own thread and returns at once; the bool result is discarded in
			// ToSend, so the outcome is only visible later through m.MailErrorMessage or the log.
			System.Threading.Thread t=new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(ToSend));
			t.Start(m);
		}
		
		/// <summary>
		/// 发送邮件线程
		/// </summary>
		private static void ToSend(object state)
		{
			Mail m = (Mail) state;
			m.SendMail();
		}

		/// <summary>
		/// 开始集合发送邮件功能
		/// </summary>
		public static void ExecuteSendCollectivityEamil()
		{
			// Runs the timed batch off the calling thread; the parameterless overload keeps the
			// interval check.
			System.Threading.Thread t=new System.Threading.Thread(new System.Threading.ThreadStart(SendCollectivityEamil));
			t.Start();
		}

		/// <summary>
		/// 集合发送邮件
		/// </summary>
		public static void SendCollectivityEamil()
		{
			SendCollectivityEamil(false);
		}

		/// <summary>
		/// 集合发送邮件
		/// </summary>
		public static void SendCollectivityEamil(bool isUser)
		{

			try
			{
				// If the stored last-send date is not a valid date this stays at now, and since
				// now plus at least one minute is in the future, the batch below only runs when
				// isUser is true.
				DateTime lastSendEmailDate = System.DateTime.Now;
				// Interval in minutes; stays 1 when the config value is not numeric.
				int sendEmailPeriods = 1; 
				FenbeNor.Components.Business.Config config = FenbeNor.Components.Business.Config.Current;
				//判断最后发送时间
				if(FenbeNor.Components.Sit.IsDate(config.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.LastSendEmailDate].ToString()))
				{
					lastSendEmailDate = Convert.ToDateTime(config.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.LastSendEmailDate]); 
				}
				if(FenbeNor.Components.Sit.IsNumeric(config.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.SendEmailPeriods].ToString()))
				{
					sendEmailPeriods = Convert.ToInt32(config.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.SendEmailPeriods]);
				}
				bool isSuccess = false;


				// There is no numeric check here, so a non-numeric batch size throws and the catch
				// only logs it.
				int count = Convert.ToInt32(config.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.SendEmailCount]);
				

				// Example: last send 10:00 with a period of 1 gives a batch at or after 10:01;
				// isUser skips the wait.
				if(isUser || lastSendEmailDate.AddMinutes(sendEmailPeriods) <= System.DateTime.Now)
				{
					FenbeNor.Components.Business.MailQueue otherBll = new FenbeNor.Components.Business.MailQueue();
                    DataTable configs = otherBll.GetMailQueues(count);
					if(configs!=null)
					{
						// One instance serves the whole batch, and each row overwrites every field
						// before SendMail.
						Mail myMail = new Mail();
						for (int i=0;i<configs.Rows.Count;i++)
						{
							otherBll = new FenbeNor.Components.Business.MailQueue(configs.Rows[i]);
                            // A row at count 4 gets one last try and reaches 5; the count grows
                            // after a success as well.
                            if (otherBll.SendCount <= 4) // 失败5次后不再发送
                            {
                                myMail.SendAddress = otherBll.FromAddress;
                                myMail.SendName = otherBll.FromName;
                                myMail.ReceiveAddress = otherBll.ToAddress;
                                myMail.ReceiveName = otherBll.ToName;
                                myMail.Subject = otherBll.Subject;
                                myMail.Body = otherBll.Body;
                                isSuccess = myMail.SendMail();
                                if (isSuccess)
                                {
                                    otherBll.IsSuccess = isSuccess;
                                }
                                // The count advances on failure too, so every attempt
                                // counts toward the five.
                                otherBll.SendCount++;
                            }
                            // Skipped rows get the time too (not the count), so they go behind the others next round.
                            otherBll.LastSendTime = System.DateTime.Now;
                            otherBll.Update();
						}
						//上次发送邮件时间
						config.SystemConfigs[FenbeNor.Components.Business.Configs.SysConfName.LastSendEmailDate] = System.DateTime.Now;
						config.Update();
					}				
				}
			}
			catch(Exception ex)
			{
				SFile.AppendLog(ex.GetBaseException().ToString());
			}
			
		}
	}
}
