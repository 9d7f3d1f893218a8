/*
 * Handles the shop's exchanges with a remote server. Submit instances carry three persisted
 * settings from Config.SystemConfigs: the last submission time, the interval in days and the user
 * key. ExecSubmitStart uses them on a background thread to decide whether to send UserData, then
 * stores the returned key and the new time. RespondData answers a query-string request with goods
 * rows as XML. ExecValidStart and ExecActiveStart call the server's key-check and activation
 * actions and record the outcome in Sit.IsValid, Sit.NoValidResion and the warrant settings.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Text.RegularExpressions;
using FenbeNor.Components.Business;
using FenbeNor.Components.Business.Configs;

namespace FenbeNor.Components.Utility
{
    /// <summary>
    /// 提冗余数据类
    /// </summary>
   public  class Submit
    {
        #region 属性
       /// <summary>
       /// 商店代码,如果多个商店使用同一个计算机ID，接收端将用此代码来识别
       /// </summary>
        private string userKey = null;

        /// <summary>
        /// 上一次提冗余数据的时间
        /// </summary>
       private DateTime lastSubmitDate=DateTime.Now;

       /// <summary>
       /// 提冗法余数据时间间隔
       /// </summary>
       private int periods = 5;
       /// <summary>
       /// Holds the configuration the instance was read from; Update replaces it with a new Config
       /// before writing.
       /// </summary>
       Config c = null;

       public Submit()
       {
           c = Config.Current;
           // Values that are not a date or a number leave the defaults of now and 5 days; the user
           // key is taken as is.
           if (Sit.IsDate(c.SystemConfigs[SysConfName.LastSubmitDate].ToString()))
           {
               lastSubmitDate = Convert.ToDateTime(c.SystemConfigs[SysConfName.LastSubmitDate]);
           }
           if (Sit.IsNumeric(c.SystemConfigs[SysConfName.Periods].ToString()))
           {
               periods = Convert.ToInt32(c.SystemConfigs[SysConfName.Periods]);
           }
           userKey = c.SystemConfigs[SysConfName.UserKey].ToString();
       }
        #endregion
       /// <summary>
       /// 更新数据
       /// </summary>
       public void Update()
       {
           // Writes all three settings together, so any Submit saved here overwrites the stored
           // values with its own copies.
           c = new Config();
           c.SystemConfigs[SysConfName.LastSubmitDate] = LastSubmitDate;
           c.SystemConfigs[SysConfName.Periods] = Periods;
           c.SystemConfigs[SysConfName.UserKey] = UserKey;
           c.Update();
       }


       /// <summary>
       /// 取得
       /// </summary>
       /// <returns></returns>
       public static Submit CurrentSubmitSet()
       {

           return new Submit();
       }

       /// <summary>
       /// Returns at once. The check and any upload run on a new thread, which always passes false,
       /// so the interval is honoured.
       /// </summary>
       public static void ExecSubmit()
       {
           System.Threading.ThreadStart ts = new System.Threading.ThreadStart(ExecSubmitStart);
           System.Threading.Thread t = new System.Threading.Thread(ts);
           t.Start();
       }


       /// <summary>
       /// 提交数据异步
       /// </summary>
       /// <param name="isUser">是否由用户执行，如果由的话，不考虑上次执行的时间间隔</param>
       public static void ExecSubmitStart(bool isUser)
       {

           Submit submit = CurrentSubmitSet();
           bool isrun = false;
           // Randomised on every call, so the due date shifts by up to a quarter of Periods.
           int periods = GetRandomOfPeriods(submit.Periods);
           if (submit.LastSubmitDate.AddDays(periods) < System.DateTime.Now)
           {
               isrun = true;
           }
           string dir = "ExecStart";
           // TimeSpan.Days truncates toward zero, so a due time less than a day ahead also counts
           // as due. Example: with a 5-day interval and the last submission 4.5 days ago, day is 0
           // and the upload runs.
           int day = (submit.LastSubmitDate.AddDays(periods) - System.DateTime.Now).Days;
           if (isUser||day==0)
           {
               isrun = true;
               day = 0;
           }
         
           // When nothing runs, the log shows the whole days left and the configured Periods.
           SFile.AppendLog((isrun ? "正在启动提交数据程序..." : ",还有" + day+"天更新数据"+submit.Periods+","), dir, true);
           if (isrun)
           {

               // Keys[0] is the status and Keys[1] an optional new user key.
               Incept incept = new Incept(TWeb.SubmitData(UserData.GetUserData()));
               bool isSuccess = false;
               string result = "失败";
               if (incept.Keys[0] == "OK")
               {
                   isSuccess = true;
                   result = "成功";
               }
               else
               {
                   result=incept.Keys[0];
               }
               SFile.AppendLog("提交数据结果:" + result+string.Join("|||", incept.Keys), dir, true);
               if (isSuccess)
               {
                   // A new key is saved through a freshly read Submit, so only the key differs
                   // from what is stored.
                   if (incept.Keys[1]!=null&&incept.Keys[1]!="")
                   {
                       Submit s = Submit.CurrentSubmitSet();
                       s.UserKey = incept.Keys[1];
                       s.Update();
                   }
                  
                   // The submission time is stamped only on success, so after a failure the next
                   // call is still due and tries again. The settings are reread before stamping
                   // instead of reusing the instance loaded at the start.
                   submit = new Submit();
                   submit.LastSubmitDate = DateTime.Now;
                   submit.Update();

               }
               

           }

       }



       private static void ExecSubmitStart()
       {
           ExecSubmitStart(false);
       }
        #region 属性
       public string UserKey
       {
           get { return userKey; }
           set { userKey = value; }
       }
      
       public int Periods
       {
           get { return periods; }
           set { periods = value; }
       }

       /// <summary>
       /// 获得一个范围类的天数  num+num的25%
       /// </summary>
       /// <param name="num"></param>
       /// <returns></returns>
       public static int GetRandomOfPeriods(int num)
       {
           // Integer division: num 20 gives 5, so the result is drawn around 20 within 15 to 25.
           // Any num below 4 gives 0, leaving no spread around num.
           int periodscount = num / 4;
           return Sit.CYVORIARan.Next(-periodscount, periodscount) + num;
       }
       
       /// <summary>
       /// 上次提交数据的信息
       /// </summary>
       public DateTime LastSubmitDate
       {
           get { return lastSubmitDate; }
           set { lastSubmitDate = value; }
       }
        #endregion
       /// <summary>
       /// 检查URL参数，如果是提交信息参数
       /// </summary>
       public static void RespondData()
       {
           // Only ty=goods is answered; top defaults to 100 when it is missing or not an integer.
           if (Sit.Current.Request.QueryString["ty"] == "goods")
           {
                    int top = 100;
                    string s = Sit.Current.Request.QueryString["top"];
                    if (Sit.IsInt(s))
                    {
                        top =Convert.ToInt32(s);
                    }
                    RespondGoods(top);
           }
       }



       /// <summary>
       /// 响应现在数据的对方请求
       /// </summary>
       /// <param name="top"></param>
       private static void RespondGoods(int top)
       {
           // Internal columns are removed before the table is sent; names missing from the table
           // are skipped.
           string[] dropFieldName = new string[] { "ClassID1", "ClassID2", "ClassID3", "ClassID4", "ClassID5", "GoodsTop", "GoodsTopTime", "GoodsAlert", "AlertCount", "Updated", "LastUpdateDate" };
               
           Goods goods = new Goods();
           DataSet ds = new DataSet("root");
           DataTable dt = goods.GetNoUpdatedGoods(top);
           dt.TableName = "goodsList";
           foreach (string s in dropFieldName)
           {
               if (dt.Columns[s] != null)
               {
                   dt.Columns.Remove(s);
               }
           }
          
           // Every returned row's GoodsID is passed to UpdateGoodsUpdated before the XML is
           // written; with no rows the update call is skipped.
           int[] goodsids=new int[dt.Rows.Count];
           for (int i=0;i<dt.Rows.Count;i++)
           {
               goodsids[i] = Convert.ToInt32(dt.Rows[i]["GoodsID"]);
           }
           if (goodsids.Length!=0)
           {
               goods.UpdateGoodsUpdated(goodsids);

           }
           ds.Tables.Add(dt);
           // The declaration is written by hand because GetXml emits none. The DataSet and table
           // names make the output a root element holding one goodsList element per row.
           Sit.Current.Response.Write("<?xml version=\"1.0\" encoding=\"gb2312\" ?>");
           Sit.Write(ds.GetXml());

       }


        /// <summary>
        /// 进行验证，如果需要
        /// </summary>
       public static void ExecValid()
       {
           if (!Sit.MustBeValid)
           {
               return;
           }
           // LastCheckValid starts at DateTime.MinValue and ValidPeriod at 0, so the first call
           // always runs and each later call runs once any time has passed. The check runs on a
           // new thread, and the time stamp is taken right after that thread starts.
           if (LastCheckValid.AddMinutes(ValidPeriod) < System.DateTime.Now)
           {
               System.Threading.ThreadStart ts = new System.Threading.ThreadStart(ExecValidStart);
               System.Threading.Thread t = new System.Threading.Thread(ts);
               t.Start();
               LastCheckValid = System.DateTime.Now;
           }
       }


     

       /// <summary>
       /// 最后进行验证的时间
       /// </summary>
       static DateTime LastCheckValid = new DateTime();

       /// <summary>
       /// 进行验证的间隔时间，分钟
       /// </summary>
       static int ValidPeriod = 0;

       /// <summary>
       /// 验证
       /// </summary>
       public static void ExecValidStart()
       {
           try
           {
               Config c = Config.Current;
               SFile.AppendLog("开始验证商品有效", true);
              
               //第一步：构造验证地址
               string postURL = "InceptCDKey.aspx?action=CheckUser&domain=" + Sit.Domain + "&enCDKey="
                    + Config.Current.SystemConfigs[SysConfName.EncryKey] + "&Version=" + SFile.GetCurrentVersion();
               // The pattern also matches inside enCDKey=, so the logged URL reads enCDKey=*** and
               // the stored key value is not written to the log.
               SFile.AppendLog("验证商品URL:" + Regex.Replace(postURL, "CDKey=[^&]*", "CDKey=***"), true);
               postURL = Sit.CheckUpdateServer + postURL;

               // 获得验证者返回来的内容
               string postResult = TWeb.SendData(postURL, "");
               //第二步，解析验证者返回来的参数，如果成功，解析加密码的有效问题
               string[] sp = Sit.Split(postResult, "|||");
               // The reply is split on "|||": part 0 is the status code, part 1 the warrant type
               // and part 2 the warrant end date. The warrant values are saved only when all three
               // parts exist, and the date only when it parses.
               postResult = sp[0];
               if (sp.Length >= 3)
               {
                   c.SystemConfigs[SysConfName.WarrantType] = sp[1];
                   if (Sit.IsDate(sp[2]))
                   {
                       c.SystemConfigs[SysConfName.WarrantOverDate] = Convert.ToDateTime(sp[2]).ToShortDateString();
                   }
                   c.Update();
               }
               // Codes 0 to 2 set IsValid to 1 and code 3 sets it to 2; any other reply leaves
               // both the state and the reason unchanged.
               switch (postResult)
               {
                   case "0":
                       Sit.NoValidResion = "未知错误";
                       Sit.IsValid = 1;
                       break;
                   case "1":
                      
                           Sit.NoValidResion = "商品不合法";
                           Sit.IsValid = 1;
                           break;
                   case "2":
                       Sit.NoValidResion = "域名不正确";
                       Sit.IsValid = 1;
                       break;
                   case "3":
                       Sit.NoValidResion = "合法用户";
                       Sit.IsValid =2;
                       break;
               }
               SFile.AppendLog("验证商品结果:" + postResult + ";" + Sit.NoValidResion, true);
           }
           catch (Exception err)
           {
               // Errors are written out with Sit.Write rather than rethrown; Sit.IsValid keeps
               // whatever value it had when the error occurred.
               Sit.Write(err.GetBaseException() + err.Message);
           }
       }

       /// <summary>
       /// 作商品激活
       /// </summary>
       public static void ExecActiveStart(string cdkey)
       {
           SFile.AppendLog("开始激活商品", true);

           //第一步：构造验证地址
           string postURL = "InceptCDKey.aspx?action=newuser&domain=" + Sit.Domain + "&enCDKey=" + Config.Current.SystemConfigs[SysConfName.EncryKey]
                       + "&CDKey=" + cdkey + "&Version=" + SFile.GetCurrentVersion();
           // The values of both enCDKey and CDKey are masked in the log, because the pattern
           // matches each of them.
           SFile.AppendLog("开始激活商品URL:" + Regex.Replace(postURL, "CDKey=[^&]*", "CDKey=***"), true);
           postURL = Sit.CheckUpdateServer + postURL;

           // 获得验证者返回来的内容
           string postResult = TWeb.SendData(postURL, "");
           //第二步，解析验证者返回来的参数，如果成功，解析加密码的有效问题
           string[] sp = Sit.Split(postResult, "|||");
           postResult = sp[0];
           Config c = Config.Current;
           if (sp.Length >=3)
           {
               c.SystemConfigs[SysConfName.WarrantType] = sp[1];
               if (Sit.IsDate(sp[2]))
               {
                   c.SystemConfigs[SysConfName.WarrantOverDate] = Convert.ToDateTime(sp[2]).ToShortDateString();
               }
               c.Update();
           }
           switch (postResult)
           {
               case "0":
                   Sit.NoValidResion = "未知错误";
                   // An already valid state (2) is not downgraded by a failed activation.
                   if (Sit.IsValid != 2)
                   {
                       Sit.IsValid = 1;
                   }
                   break;
               case "4":

                   Sit.NoValidResion = "CD-Key不正确";
                   if (Sit.IsValid != 2)
                   {
                       Sit.IsValid = 1;
                   }
                   break;

           }

           // A ten-character reply is taken as the new key and stored as EncryKey, with validity
           // set to 2. Replies 0 and 4 are one character long, so they never reach this branch.
           if (postResult.Length == 10)
           {

               Sit.NoValidResion = "CD-Key有效，您的产品已激活！";
               Sit.IsValid = 2;
               Config cnew = Config.Current;
               cnew.SystemConfigs[SysConfName.EncryKey] = postResult;
               cnew.SystemConfigs[SysConfName.WarrantType] =sp[1];
               if (Sit.IsDate(sp[2]))
               {
                   cnew.SystemConfigs[SysConfName.WarrantOverDate] = Convert.ToDateTime(sp[2]).ToShortDateString();
               }
               cnew.Update();
           }
           SFile.AppendLog("激活商品结果:" + postResult + ";" + Sit.NoValidResion, true);

       }




    }
}
