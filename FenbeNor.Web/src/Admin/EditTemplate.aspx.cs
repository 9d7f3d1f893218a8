using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Web.UI.WebControls;
using FenbeNor.Components;
using FenbeNor.Components.Utility;
using FenbeNor.Components.Business;

namespace FenbeNor.Web.Admin
{
	/// <summary>
	/// 编辑模板文件：AdminTemplate 列表中的“编辑”链接 (EditTemplate.aspx?TemplateClassID=)。
	/// 只列出并改写该模板目录下已有的文本文件；.config 文件保存前检查 XML，出错时不保存并显示错误。
	/// </summary>
	public class EditTemplate : FenbeNor.Components.WebBase.CalveLiaAdminPage
	{
		protected System.Web.UI.WebControls.Literal templateName;
		protected System.Web.UI.WebControls.DropDownList files;
		protected System.Web.UI.WebControls.TextBox content;
		protected System.Web.UI.WebControls.Button save;
		protected System.Web.UI.WebControls.Label message;

		private static readonly string[] TextFileTypes = new string[] { ".ascx", ".config", ".css", ".js", ".htm", ".html", ".txt" };
		private string folder = "";

		#region 初始化页面
		private void Page_Load(object sender, System.EventArgs e)
		{
			TemplateClass template = new TemplateClass(Sit.GetID(Request.QueryString["TemplateClassID"]));
			if (template.HaveError || template.Name == "")
			{
				message.Text = "模板不存在！";
				save.Enabled = false;
				return;
			}
			folder = Path.Combine(Sit.SiteRootAndPath + CYVORIASkin.TemplateFolderName, template.Name);
			templateName.Text = CYVORIASkin.TemplateFolderName + "/" + template.Name;
			if (!IsPostBack)
			{
				InitFiles();
				LoadFile();
			}
		}

		private void InitFiles()
		{
			files.Items.Clear();
			if (Directory.Exists(folder))
			{
				string[] names = Directory.GetFiles(folder);
				Array.Sort(names, StringComparer.OrdinalIgnoreCase);
				foreach (string name in names)
				{
					if (Array.IndexOf(TextFileTypes, Path.GetExtension(name).ToLower()) >= 0)
					{
						files.Items.Add(Path.GetFileName(name));
					}
				}
			}
			save.Enabled = files.Items.Count > 0;
		}

		/// <summary>
		/// 选中的文件的物理路径；只接受模板目录下列表中的文件名
		/// </summary>
		private string SelectedPath
		{
			get
			{
				if (files.SelectedItem == null)
				{
					return null;
				}
				return Path.Combine(folder, Path.GetFileName(files.SelectedValue));
			}
		}

		private void LoadFile()
		{
			string path = SelectedPath;
			content.Text = (path != null && File.Exists(path)) ? File.ReadAllText(path) : "";
		}
		#endregion

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
			this.CheckAuth(AuthorityName.AdminTemplate);
		}

		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.files.SelectedIndexChanged += new System.EventHandler(this.files_SelectedIndexChanged);
			this.save.Click += new System.EventHandler(this.save_Click);
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion

		private void files_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadFile();
			message.Text = "";
		}

		private void save_Click(object sender, System.EventArgs e)
		{
			string path = SelectedPath;
			if (path == null || !File.Exists(path))
			{
				message.Text = "文件不存在！";
				return;
			}
			if (Path.GetExtension(path).ToLower() == ".config")
			{
				try
				{
					XmlDocument xd = new XmlDocument();
					xd.XmlResolver = null;
					xd.LoadXml(content.Text);
				}
				catch (XmlException ex)
				{
					message.Text = files.SelectedValue + " 文件出错，未保存：" + Server.HtmlEncode(ex.Message);
					return;
				}
			}
			File.WriteAllText(path, content.Text, new UTF8Encoding(false));
			// 模板设置和语言包在下次请求时重新读取
			Sit.Language = null;
			CYVORIASkin.Current = null;
			message.Text = "保存成功！";
		}
	}
}
