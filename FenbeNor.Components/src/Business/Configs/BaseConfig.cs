/*
 * Gives typed access to groups of settings held in Config.Current.BasicInfo. Each derived class
 * reads its keys in its constructor, exposes them as properties, and writes them back in Update,
 * which then calls config.Update. UpdateConfig and BuildMapConfig compute a remaining day count
 * from a period and a last-run time through GetDaysByPeriods. QQConfig turns a '#'-separated list
 * of name|number pairs into QQ objects and back.
 */
using System;
using FenbeNor.Components.Configs;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business.Configs
{
	public class BaseConfig : DbBaseClass
	{
        protected void InitConfig(){
            config = Config.Current;
        }

        protected Config config = null;

        /// <summary>
        /// Adds the day count from Submit.GetRandomOfPeriods(periods) to lastDate and returns the
        /// whole days from now until then, never below 0. For example, lastDate three days ago plus
        /// 5 days gives 2, and plus 2 days gives 0. TimeSpan.Days truncates, so 1.9 days counts as
        /// 1.
        /// </summary>
        protected int GetDaysByPeriods(int periods, DateTime lastDate){
            int randDay = Submit.GetRandomOfPeriods(periods);
            TimeSpan ts = lastDate.AddDays(randDay) - DateTime.Now;
            int days = (ts.Days > 0) ? ts.Days : 0;
            return days;
        }
    }

    //更新类
    public class UpdateConfig : BaseConfig {
        int haveNewVertion = 0;
        int checkNewVertionPeriods = 4;
        DateTime lastCheckNewVersionTime = DateTime.Now;
        string version = "1.0.0.0";

        /// <summary>
        /// The BasicInfo values are converted without checks, so a value that cannot be converted
        /// makes the constructor throw.
        /// </summary>
        public UpdateConfig() {
            InitConfig();

            HaveNewVertion = Convert.ToInt32(config.BasicInfo[BasicConfigNames.HaveNewVertion]);
            CheckNewVertionPeriods = Convert.ToInt32(config.BasicInfo[BasicConfigNames.CheckNewVertionPeriods]);
            LastCheckNewVersionTime = Convert.ToDateTime(config.BasicInfo[BasicConfigNames.LastCheckNewVersionTime]);
            Version=config.BasicInfo[BasicConfigNames.Version].ToString();
        }

        public void Update() {
            // InitConfig runs again, so the four values go into whatever Config.Current returns at
            // this point.
            InitConfig();

            config.BasicInfo[BasicConfigNames.HaveNewVertion] = HaveNewVertion;
            config.BasicInfo[BasicConfigNames.CheckNewVertionPeriods] = CheckNewVertionPeriods;
            config.BasicInfo[BasicConfigNames.LastCheckNewVersionTime] = LastCheckNewVersionTime;
            config.BasicInfo[BasicConfigNames.Version] = Version;
            config.Update();
        }


        /// <summary>
        /// 是否有新版本
        /// </summary>
        public int HaveNewVertion
        {
            set { haveNewVertion=value;}
            get { return haveNewVertion; }
        }
        /// <summary>
        /// 检查新版本的间隔时间
        /// </summary>
        public int CheckNewVertionPeriods{
            set { checkNewVertionPeriods = value; }
            get { return checkNewVertionPeriods; }
        }
        /// <summary>
        /// 最后检查新版本的时间
        /// </summary>
        public DateTime LastCheckNewVersionTime
        {
            set { lastCheckNewVersionTime = value; }
            get { return lastCheckNewVersionTime; }
        }

        public int CheckUpdate() {
            return GetDaysByPeriods(CheckNewVertionPeriods, LastCheckNewVersionTime);
        }

        public string Version {
            set { version = value; }
            get { return version; }
        }
    }

    //生成Map类
    public class BuildMapConfig : BaseConfig {
        DateTime lastBuildMapTime = DateTime.Now;
        int buildMapPeriods = 7;

        public BuildMapConfig() {
            InitConfig();
            BuildMapPeriods = Convert.ToInt32(config.BasicInfo[BasicConfigNames.BuildMapPeriods]);
            LastBuildMapTime = Convert.ToDateTime(config.BasicInfo[BasicConfigNames.LastBuildMapTime]);
        }

        public int CheckBuild() {
            return GetDaysByPeriods(BuildMapPeriods, LastBuildMapTime);
        }

        /// <summary>
        /// Unlike UpdateConfig.Update, this does not call InitConfig, so it writes into the Config
        /// obtained in the constructor.
        /// </summary>
        public void Update() {
            config.BasicInfo[BasicConfigNames.BuildMapPeriods] = BuildMapPeriods;
            config.BasicInfo[BasicConfigNames.LastBuildMapTime] = LastBuildMapTime;
            config.Update();
        }

        /// <summary>
        /// 生成Map的频率间隔
        /// </summary>
        public int BuildMapPeriods
        {
            set { buildMapPeriods=value;}
            get { return buildMapPeriods;}
        }
        /// <summary>
        /// 最后生成Map的时间
        /// </summary>
        public DateTime LastBuildMapTime
        {
            set { lastBuildMapTime=value;}
            get { return lastBuildMapTime;}
        }
    }

    public class QQConfig : BaseConfig {
        string qqListString;

        public QQConfig() {
            InitConfig();
            qqListString = config.BasicInfo[BasicConfigNames.QQListString].ToString();
        }

        public void Update() {
            config.BasicInfo[BasicConfigNames.QQListString] = qqListString;
            config.Update();
        }
        public string QQListString {
            get {
                return qqListString;
            }
            set {
                qqListString = value;
            }
        }

        /// <summary>
        /// Entries are separated by '#' and each holds name|number. An entry without '|' uses its
        /// name as the number, so "Sales|123#Help" gives (Sales, 123) and (Help, Help).
        /// </summary>
        private void InitQQs(string qqstring) {
            string[] _qqs = qqstring.Split('#');
            // A blank first entry gives an empty array, so an empty list reads as no entries.
            if (_qqs[0].Trim() == "") {
                qqs = new QQ[0];
            }
            else {
                qqs = new QQ[_qqs.Length];
                for (int i = 0; i < _qqs.Length; i++) {
                    string[] _qq = _qqs[i].Split('|');
                    qqs[i] = new QQ();
                    qqs[i].Name = _qq[0];
                    if (_qq.Length > 1) {
                        qqs[i].Number = _qq[1];
                    }
                    else {
                        qqs[i].Number = qqs[i].Name;
                    }
                }
            }
        }
        QQ[] qqs;
        /// <summary>
        /// Built from QQListString on first access. AddQQ and DeleteQQ rebuild it after changing
        /// the string, but setting QQListString directly does not.
        /// </summary>
        public QQ[] QQs {
            get {
                if (qqs == null) {
                    InitQQs(QQListString);
                }
                return qqs;
            }
        }

        /// <summary>
        /// Adds a '#' separator only when the list is non-empty and does not already end with one,
        /// so "A|1" plus (B, 2) becomes "A|1#B|2".
        /// </summary>
        public void AddQQ(QQ qq) {
            if (QQListString.Length > 0 && QQListString.Substring(QQListString.Length - 1) != "#") {
                QQListString += "#";
            }
            QQListString += qq.Name + "|" + qq.Number;

            InitQQs(QQListString);

        }

        public void AddQQ(string name, string number) {
            AddQQ(new QQ(name, number));
        }

        /// <summary>
        /// An index at or beyond the end is ignored, and a negative index throws. The slot is set
        /// to null so GetQQListString skips it, then the string and array are rebuilt, shifting
        /// later entries down by one.
        /// </summary>
        public void DeleteQQ(int index) {
            if (index < QQs.Length) {
                QQs[index] = null;
            }
            QQListString = GetQQListString(QQs);
            InitQQs(QQListString);
        }

        public string GetQQListString() {
            return GetQQListString(QQs);
        }

        /// <summary>
        /// Null entries are skipped and the trailing '#' is cut, so two entries give "A|1#B|2";
        /// with no entries the result is empty.
        /// </summary>
        public string GetQQListString(QQ[] _qqs) {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < _qqs.Length; i++) {
                if (_qqs[i] != null) {
                    sb.Append(_qqs[i].Name + "|" + _qqs[i].Number + "#");
                }
            }
            string listString = sb.ToString();
            if (listString.Length > 1) {
                listString = listString.Substring(0, listString.Length - 1);
            }
            return listString;
        }
    }

    public class QQ {
        public string Number;
        public string Name;

        public QQ() {
        }

        public QQ(string name, string number) {
            Name = name;
            Number = number;
        }
    }
}
