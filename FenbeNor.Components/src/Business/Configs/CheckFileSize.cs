/*
 * Tracks the stored image, data and total file sizes and the time they were last measured, all
 * kept as entries in Config.BasicInfo. InitData copies those entries into fields and keeps the
 * field defaults for values that do not parse. UpdateFileSize decides whether to measure again
 * through SFile. Update writes the fields back into the Config that InitData stored and saves it
 * with Config.Update.
 */
using System;

namespace FenbeNor.Components.Business.Configs
{
	/// <summary>
	/// 保存计算数据库占用总大小;
	/// 判断更新时间限制;
	/// 记录上次计算数据库占用大小时间信息.
	/// </summary>
	public class CheckFileSize : BaseConfig
	{
		#region 私有变量

		/// <summary>
		/// Defaults to construction time, so without InitData a timer request waits a full period
		/// before measuring.
		/// </summary>
		private DateTime lastUpdateFileSizeTime = DateTime.Now;
		/// <summary>
		/// Period, in days, between measurements triggered by the timer.
		/// </summary>
		private int updateFileSizePeriods = 2;

		private double filesSize = 0;
		private double dataFilesSize = 0;
		private double imageFilesSize = 0;

		#endregion

		#region 构造函数

		/// <summary>
		/// 不初始化，需要初始化的话调用 InitData 方法.
		/// </summary>
		public CheckFileSize()
		{
		}

		/// <summary>
		/// 根据变量值判断是否初始化，通常情况下是不初始化的.
		/// </summary>
		public CheckFileSize(bool isInitData)
		{
			if (isInitData)
			{
				InitData();
			}
		}

		#endregion

		#region 动作方法

		public void InitData()
		{
			Config c = Config.Current;
			InitData(c);
		}

		public void InitData(Config c)
		{
			config = c;

			string strLastUpdateFileSizeTime = c.BasicInfo[BasicConfigNames.LastUpdateFileSizeTime].ToString();
			if (Sit.IsDate(strLastUpdateFileSizeTime))
			{
				lastUpdateFileSizeTime = Convert.ToDateTime(strLastUpdateFileSizeTime);
			}

			string strFilesSize = c.BasicInfo[BasicConfigNames.ImageFilesSize].ToString();
			if (Sit.IsNumeric(strFilesSize))
			{
				imageFilesSize = Convert.ToDouble(strFilesSize);
			}
			strFilesSize = c.BasicInfo[BasicConfigNames.DataFilesSize].ToString();
			if (Sit.IsNumeric(strFilesSize))
			{
				dataFilesSize = Convert.ToDouble(strFilesSize);
			}
			strFilesSize = c.BasicInfo[BasicConfigNames.AllFilesSize].ToString();
			if (Sit.IsNumeric(strFilesSize))
			{
				filesSize = Convert.ToDouble(strFilesSize);
			}

			strFilesSize = c.BasicInfo[BasicConfigNames.UpdateFileSizePeriods].ToString();
			if (Sit.IsNumeric(strFilesSize))
			{
				// Parsed as a double and truncated, so a stored 2.5 gives 2.
				updateFileSizePeriods = (int)Convert.ToDouble(strFilesSize);
			}
		}

		public void Update()
		{
			// Entries are stored as DateTime, double and int objects; GetBasicConfigString
			// converts each one with ToString.
			config.BasicInfo[BasicConfigNames.LastUpdateFileSizeTime] = LastUpdateFileSizeTime;

			config.BasicInfo[BasicConfigNames.ImageFilesSize] = ImageFilesSize;
			config.BasicInfo[BasicConfigNames.DataFilesSize] = DataFilesSize;
			config.BasicInfo[BasicConfigNames.AllFilesSize] = FilesSize;

			config.BasicInfo[BasicConfigNames.UpdateFileSizePeriods] = UpdateFileSizePeriods;

			config.Update();
		}

		public void UpdateFileSize(bool isUpdateData, bool isUser)
		{
			bool success = false;
			// A user request is always allowed; a timer request only once the period has passed.
			// Example: last measured on the 1st at 10:00 with a period of 2, a timer call is
			// allowed only after the 3rd at 10:00.
			if (isUser)
			{
				success = true;
			}
			else if (lastUpdateFileSizeTime.AddDays(UpdateFileSizePeriods) < DateTime.Now)
			{
				success = true;
			}

			string operateName = isUser ? "用户" : "定时器";
			string sourceName = "UpdateFileSize";
			// The log line records the decision; a refusal includes the last time, the whole days
			// since then and the period.
			SFile.AppendLog(operateName + " 请求更新文件占用空间信息:" + (success ? "允许更新" : "没有更新(" + lastUpdateFileSizeTime + " / " + (DateTime.Now - lastUpdateFileSizeTime).Days + " / " + UpdateFileSizePeriods + ")"));

			if (success)
			{
				// With isUpdateData false, the new time and sizes stay in this object only and are
				// not written into the Config.
				lastUpdateFileSizeTime = DateTime.Now;
				ImageFilesSize = SFile.GetImagesFileSize();
				DataFilesSize = SFile.GetDataFileSize();
				FilesSize = SFile.GetAllFileSize();
				if (isUpdateData)
				{
					Update();
				}

				SFile.AppendLog("更新文件完成", sourceName, true);
			}
		}

		#endregion

		#region 有关属性

		/// <summary>
		/// 最近一次更新文件大小时间.
		/// </summary>
		public DateTime LastUpdateFileSizeTime
		{
			get
			{
				return lastUpdateFileSizeTime;
			}
			set
			{
				lastUpdateFileSizeTime = value;
			}
		}

		/// <summary>
		/// 所有文件占用总空间大小.
		/// </summary>
		public double FilesSize
		{
			get
			{
				return filesSize;
			}
			set
			{
				filesSize = value;
			}
		}

		/// <summary>
		/// 数据文件占用总空间大小.
		/// </summary>
		public double DataFilesSize
		{
			get
			{
				return dataFilesSize;
			}
			set
			{
				dataFilesSize = value;
			}
		}

		/// <summary>
		/// 商品图片库占用总空间大小.
		/// </summary>
		public double ImageFilesSize
		{
			get
			{
				return imageFilesSize;
			}
			set
			{
				imageFilesSize = value;
			}
		}

		/// <summary>
		/// 更新文件占用大小周期（天）.
		/// </summary>
		public int UpdateFileSizePeriods
		{
			get
			{
				return updateFileSizePeriods;
			}
			set
			{
				updateFileSizePeriods = value;
			}
		}

		#endregion
	}
}
