using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Collections;
using System.Globalization;

namespace FenbeNor.Components.Utility
{
	/// <summary>
	/// SMTP 发信类：直接通过 TcpClient 与 SMTP 服务器对话发送邮件,
	/// 有帐号时用 AUTH LOGIN 验证；标题、发件人与收件人名称及正文按 Sit.CurrentEncoding 作 base64 编码.
	/// </summary>
	public class CyvoriaMail
	{
		public CyvoriaMail(){}

		private string from = string.Empty;
		private string fromName = string.Empty;
		private string recipientName = string.Empty;
		private string subject = string.Empty;
		private string body = string.Empty;
		private string smtpServer = string.Empty;
		private string smtpServerUserName = string.Empty;
		private string smtpServerPassword = string.Empty;
		private string errorMessage = string.Empty;
		private bool isHtml = false;
		private ArrayList recipients = new ArrayList();
		private StringBuilder logs = new StringBuilder();

		private NetworkStream stream = null;
		private StreamReader reader = null;

		/// <summary>
		/// 添加收件地址
		/// </summary>
		public void AddRecipient(string address)
		{
			recipients.Add(address);
		}

		/// <summary>
		/// 发送邮件；失败时返回 false，原因在 ErrorMessage，对话过程在 Logs.
		/// </summary>
		public bool Send()
		{
			logs = new StringBuilder();
			errorMessage = string.Empty;
			try
			{
				// SmtpServer is "host" or "host:port"; the port defaults to 25.
				string host = smtpServer.Trim();
				int port = 25;
				int i = host.LastIndexOf(':');
				if (i > 0)
				{
					port = Convert.ToInt32(host.Substring(i + 1));
					host = host.Substring(0, i);
				}

				using (TcpClient client = new TcpClient())
				{
					client.ReceiveTimeout = 30000;
					client.SendTimeout = 30000;
					client.Connect(host, port);
					stream = client.GetStream();
					reader = new StreamReader(stream, Sit.CurrentEncoding);

					CheckReply(ReadReply(), "220");
					CheckReply(SendCommand("EHLO " + Dns.GetHostName()), "250");

					if (smtpServerUserName != "")
					{
						CheckReply(SendCommand("AUTH LOGIN"), "334");
						CheckReply(SendCommand(ToBase64(smtpServerUserName)), "334");
						// The password line is written to Logs as stars, not in base64.
						CheckReply(SendCommand(ToBase64(smtpServerPassword), "******"), "235");
					}

					CheckReply(SendCommand("MAIL FROM:<" + from + ">"), "250");
					foreach (string address in recipients)
					{
						string reply = SendCommand("RCPT TO:<" + address + ">");
						if (!reply.StartsWith("251"))
						{
							CheckReply(reply, "250");
						}
					}
					CheckReply(SendCommand("DATA"), "354");
					CheckReply(SendCommand(GetMessage() + "\r\n."), "250");
					SendCommand("QUIT");
				}
				return true;
			}
			catch (Exception ex)
			{
				errorMessage = ex.Message;
				logs.Append("错误: " + ex.Message + "\r\n");
				return false;
			}
			finally
			{
				stream = null;
				reader = null;
			}
		}

		/// <summary>
		/// 生成邮件头与 base64 编码的正文.
		/// </summary>
		private string GetMessage()
		{
			string charset = Sit.CurrentEncoding.WebName;
			StringBuilder sb = new StringBuilder();
			sb.Append("From: " + GetAddress(fromName, from) + "\r\n");

			string[] to = new string[recipients.Count];
			for (int i = 0; i < to.Length; i++)
			{
				to[i] = GetAddress(recipientName, recipients[i].ToString());
			}
			sb.Append("To: " + string.Join(", ", to) + "\r\n");
			sb.Append("Subject: " + EncodeHeader(subject) + "\r\n");
			sb.Append("Date: " + DateTime.Now.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + DateTime.Now.ToString("zzz").Replace(":", "") + "\r\n");
			sb.Append("MIME-Version: 1.0\r\n");
			sb.Append("Content-Type: " + (isHtml ? "text/html" : "text/plain") + "; charset=\"" + charset + "\"\r\n");
			sb.Append("Content-Transfer-Encoding: base64\r\n");
			sb.Append("\r\n");

			// base64 lines of 76 characters, so no line of the body can start with ".".
			string text = ToBase64(body);
			for (int i = 0; i < text.Length; i += 76)
			{
				sb.Append(text.Substring(i, Math.Min(76, text.Length - i)) + "\r\n");
			}
			return sb.ToString().TrimEnd('\r', '\n');
		}

		/// <summary>
		/// "名称 &lt;地址&gt;"，名称为空时只有 &lt;地址&gt;.
		/// </summary>
		private string GetAddress(string name, string address)
		{
			if (name == "")
			{
				return "<" + address + ">";
			}
			return EncodeHeader(name) + " <" + address + ">";
		}

		/// <summary>
		/// 邮件头编码: =?gb2312?B?...?=
		/// </summary>
		private string EncodeHeader(string text)
		{
			return "=?" + Sit.CurrentEncoding.WebName + "?B?" + ToBase64(text) + "?=";
		}

		private string ToBase64(string text)
		{
			return Convert.ToBase64String(Sit.CurrentEncoding.GetBytes(text));
		}

		private string SendCommand(string command)
		{
			return SendCommand(command, command);
		}

		/// <summary>
		/// 发送一行命令并读取回复; logText is what Logs shows for the command.
		/// </summary>
		private string SendCommand(string command, string logText)
		{
			logs.Append("C: " + logText.Replace("\r\n", "\r\nC: ") + "\r\n");
			byte[] bytes = Sit.CurrentEncoding.GetBytes(command + "\r\n");
			stream.Write(bytes, 0, bytes.Length);
			return ReadReply();
		}

		/// <summary>
		/// 读取服务器回复，多行回复 (如 "250-...") 读到最后一行.
		/// </summary>
		private string ReadReply()
		{
			string line;
			do
			{
				line = reader.ReadLine();
				if (line == null)
				{
					throw new Exception("SMTP 服务器已断开连接");
				}
				logs.Append("S: " + line + "\r\n");
			}
			while (line.Length > 3 && line[3] == '-');
			return line;
		}

		private void CheckReply(string reply, string code)
		{
			if (!reply.StartsWith(code))
			{
				throw new Exception(reply);
			}
		}

		#region 属性
		/// <summary>
		/// 发件地址
		/// </summary>
		public string From
		{
			get{ return from;}
			set{ from = value;}
		}

		/// <summary>
		/// 发件人名称
		/// </summary>
		public string FromName
		{
			get{ return fromName;}
			set{ fromName = value;}
		}

		/// <summary>
		/// 收件人名称
		/// </summary>
		public string RecipientName
		{
			get{ return recipientName;}
			set{ recipientName = value;}
		}

		/// <summary>
		/// 邮件标题
		/// </summary>
		public string Subject
		{
			get{ return subject;}
			set{ subject = value;}
		}

		/// <summary>
		/// 邮件正文
		/// </summary>
		public string Body
		{
			get{ return body;}
			set{ body = value;}
		}

		/// <summary>
		/// 正文是否为 HTML
		/// </summary>
		public bool IsHtml
		{
			get{ return isHtml;}
			set{ isHtml = value;}
		}

		/// <summary>
		/// SMTP 服务器，"host" 或 "host:port"
		/// </summary>
		public string SmtpServer
		{
			get{ return smtpServer;}
			set{ smtpServer = value;}
		}

		/// <summary>
		/// SMTP 帐号，为空时不验证
		/// </summary>
		public string SmtpServerUserName
		{
			get{ return smtpServerUserName;}
			set{ smtpServerUserName = value;}
		}

		/// <summary>
		/// SMTP 密码
		/// </summary>
		public string SmtpServerPassword
		{
			get{ return smtpServerPassword;}
			set{ smtpServerPassword = value;}
		}

		/// <summary>
		/// 与服务器的对话记录 (C: 发出, S: 收到)
		/// </summary>
		public string Logs
		{
			get{ return logs.ToString();}
		}

		/// <summary>
		/// 发送失败的原因
		/// </summary>
		public string ErrorMessage
		{
			get{ return errorMessage;}
		}
		#endregion
	}
}
