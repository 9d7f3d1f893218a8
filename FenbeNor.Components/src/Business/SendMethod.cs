/*
 * Holds one shipping method and computes its freight for the current cart. Reads come either from
 * the provider or from a table of all methods kept in the shared cache under a host-specific key,
 * depending on a cache setting that each constructor reads. Each write clears that cache entry
 * before calling the provider, so the next read reloads the table. SendMethodSum combines the
 * method's flat price or its weight-based custom pricing with the cart total and weight from the
 * Consignee cookie, then applies the free-shipping tiers. A failed lookup sets the inherited
 * haveError flag instead of throwing.
 */
using System;
using System.Data;
using FenbeNor.Components;
using FenbeNor.Components.Utility;

namespace FenbeNor.Components.Business
{
    /// <summary>
    /// 配送方式设置
    /// </summary>
    public class SendMethod : DbBaseClass
    {
        private int pid = 0;
        private string pName = String.Empty;
        private decimal pPrice = 0;
        private string pArea = String.Empty;
        private int pType = 1;
        private bool isDefault = false;
        /// <summary>
        /// An instance that fails to load keeps these defaults, so it stays disabled and not
        /// default, and its type of 1 routes SendMethodSum to custom pricing.
        /// </summary>
        private bool isDisabled = true;
        private int orders = 0;

        /// <summary>
        /// Free-shipping settings, read only when releaseType is true: minOrderMoney1 pairs with
        /// releaseCharge, minOrderMoney2 pairs with maxCharge, and minOrderMoney3 stands alone.
        /// </summary>
        private bool releaseType = false;
        private decimal minOrderMoney1 = 0;
        private decimal releaseCharge = 0;

        private decimal minOrderMoney2 = 0;
        private decimal maxCharge = 0;

        private decimal minOrderMoney3 = 0;

        private string cookieName = "Consignee";

      	/// <summary>
      	/// Prefixing the host name gives each host name its own cache entry for the method table.
      	/// </summary>
      	private readonly string dataSendMethod = Sit.GetHostName()+ "_dataSendMethod";


        public SendMethod()
        {
            CheckCache();
        }

        /// <summary>
        /// With caching on, the method is picked by SendMethodID from the full cached table instead
        /// of being queried alone. No match, or no table at all, leaves dataRow null, and InitData
        /// turns that into haveError.
        /// </summary>
        public SendMethod(int id)
        {
            CheckCache();

            pid = id;

            if (isCache)
            {
                dataTable = GetSendMethodFromCache();

                if (dataTable != null)
                {
                    // Builds the Select filter from the integer id, for example SendMethodID=5,
                    // and keeps only the first match.
                    dataRows = dataTable.Select("SendMethodID=" + id);
                    if (dataRows.Length > 0)
                    {
                        dataRow = dataRows[0];
                    }
                    else
                    {
                        dataRow = null;
                    }
                }
                else
                {
                    dataRow = null;
                }
            }
            else
            {
                dataRow = Provider.GetSendMethod(id);
            }
            InitData(dataRow);
        }

        /// <summary>
        /// 初始化数据
        /// </summary>
        /// <param name="dr"></param>
        private void InitData(DataRow dr)
        {
            if (dr != null)
            {
                pid = Convert.ToInt32(dr["sendMethodid"]);
                pName = dr["sendMethodName"].ToString();
                pPrice = Convert.ToDecimal(dr["sendMethodMoney"]);
                pArea = dr["sendMethodArea"].ToString();
                pType = Convert.ToInt32(dr["sendMethodType"]);
                isDefault = Convert.ToBoolean(dr["isDefault"]);
                isDisabled = Convert.ToBoolean(dr["isDisabled"]);
                orders = Convert.ToInt32(dr["orders"]);
                releaseType = Convert.ToBoolean(dr["releaseType"]);
                minOrderMoney1 = Convert.ToDecimal(dr["minOrderMoney1"]);
                releaseCharge = Convert.ToDecimal(dr["releaseCharge"]);
                minOrderMoney2 = Convert.ToDecimal(dr["minOrderMoney2"]);
                maxCharge = Convert.ToDecimal(dr["maxCharge"]);
                minOrderMoney3 = Convert.ToDecimal(dr["minOrderMoney3"]);
            }
            else
            {
                haveError = true;
            }
        }

        /// <summary>
        /// 按购物车总金额和总重量计算运费
        /// </summary>
        public decimal SendMethodSum(int id)
        {
            // Always reloads from the provider by id, even when caching is on, and overwrites any
            // fields already set on this instance.
            InitData(Provider.GetSendMethod(id));

            decimal sendMethodMoney = 0;

            // The cart total comes from the SumTotal value of the Consignee cookie, so the result
            // depends on the cookies of the current request.
            decimal cookieMoney = Convert.ToDecimal(FenbeNor.Components.Utility.Cookie.GetCookie(cookieName, "SumTotal"));
            
            //统一配送
            if (pType == 0)
            {
                // Type 0 charges the flat Money regardless of weight; any other type uses the
                // custom pricing row.
                sendMethodMoney = Money;
            }
            //自定义方式
            else
            {
                // The custom pricing row is looked up with this method's own id.
                SendMethodCustom smc = new SendMethodCustom(pid);
                float cookieWeight = Convert.ToSingle(FenbeNor.Components.Utility.Cookie.GetCookie(cookieName, "SumWeight"));
                //首重后计算
                if (cookieWeight > smc.Weight)
                {
                    // Extra weight is divided into units and rounded to the nearest whole unit by
                    // adding 0.5 and truncating. For example, Money 10, Weight 1, Unit 0.5,
                    // PerUnit 2 and a cart weight of 2.2 give 1.2 / 0.5 + 0.5 = 2.9, truncated to
                    // 2, so the charge is 10 + 2 × 2 = 14.
                    sendMethodMoney = smc.Money + ((int)((cookieWeight - smc.Weight) / smc.Unit + 0.5) * smc.PerUnit);
                }
                else
                {
                    sendMethodMoney = smc.Money;
                }
                //最高运费的情况
                if (sendMethodMoney > smc.MaxMoney)
                {
                    // The cap applies after the per-unit charge and only to custom pricing; with
                    // MaxMoney 12, the 14 above becomes 12.
                    sendMethodMoney = smc.MaxMoney;
                }
            }
            //判断是否满足包邮条件
            if (ReleaseType)
            {
                // Tiers are checked from the highest threshold down, and only the first match
                // applies. With MinOrderMoney1 100, ReleaseCharge 5, MinOrderMoney2 200, MaxCharge
                // 20 and MinOrderMoney3 500: a total of 600 gives 0; a total of 250 with freight
                // 14 gives 0; a total of 250 with freight 25 falls to the first tier and gives 20;
                // a total of 150 with freight 14 gives 9.
                if (cookieMoney >= minOrderMoney3)
                {
                    sendMethodMoney = 0;
                }
                else if (cookieMoney >= minOrderMoney2 && sendMethodMoney <= maxCharge)
                {
                    sendMethodMoney = 0;
                }
                else if (cookieMoney >= minOrderMoney1)
                {
                    // The reduction never takes the charge below zero; freight at or under
                    // ReleaseCharge becomes free.
                    if (sendMethodMoney <= releaseCharge)
                    {
                        sendMethodMoney = 0;
                    }
                    else
                    {
                        sendMethodMoney -= releaseCharge;
                    }
                }
            }
            return sendMethodMoney;
        }

        /// <summary>
        /// 切换配送方式状态
        /// </summary>
        /// <param name="commandName">Delete/Disabled/Enabled</param>
        public void SwitchSendMethod(string commandName)
        {
            // Clearing the cache before the provider call makes the next read reload the table
            // from the provider; Insert, Update and Delete follow the same order.
            MoveCache();
            Provider.SwitchSendMethod(this, commandName);
        }

        /// <summary>
        /// 添加
        /// </summary>
        /// <returns></returns>
        public bool Insert(SendMethodCustom smc)
        {
            MoveCache();
            return Provider.SendMethodInsert(this, smc);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <returns></returns>
        public bool Update(SendMethodCustom smc)
        {
            MoveCache();
            return Provider.SendMethodUpdate(this, smc);
        }

        public bool Update()
        {
            MoveCache();
            return Provider.SendMethodUpdate(this);
        }

        public bool Delete()
        {
            MoveCache();
            return Provider.SendMethodDelete(this);
        }

        public DataTable GetSendMethod()
        {
            if (isCache)
            {
                dataTable = GetSendMethodFromCache();
            }
            else
            {
                dataTable = Provider.GetSendMethod();
            }

            //排序
            if (dataTable != null)
            {
                // The sort acts on DefaultView only, so callers must read through the view to get
                // rows in Orders order. When caching is on, this sets the view of the shared
                // cached table itself.
                dataTable.DefaultView.Sort = "Orders Asc";
            }

            return dataTable;
        }

        /// <summary>
        /// 得到启用/禁用的配送方式
        /// </summary>
        /// <param name="state">true禁用的，false启用</param>
        /// <returns></returns>
        public DataTable GetSendMethod(bool state)
        {
                dataTable = isCache ? GetSendMethodFromCache() : Provider.GetSendMethod();

            //排序
            if (dataTable != null)
            {
                // Works on a copy so that the row filter and sort do not change the DefaultView of
                // the cached table that other callers share.
                dataTable = dataTable.Copy();
                if (state)
                {
                    // true selects disabled methods, false selects enabled ones.
                    dataTable.DefaultView.RowFilter = "IsDisabled = true";
                }
                else
                {
                    dataTable.DefaultView.RowFilter = "IsDisabled = false";
                }
                dataTable.DefaultView.Sort = "Orders Asc";
            }
            return dataTable;
        }

        /// <summary>
        /// 从缓存中得到配送方式
        /// </summary>
        /// <returns></returns>
        private DataTable GetSendMethodFromCache()
        {
            dataCache = Cache.GetCache(dataSendMethod);
            if (dataCache == null)
            {
                // Only a non-null table is cached, so a null result is requested again on the next
                // call.
                dataTable = Provider.GetSendMethod();
                if (dataTable != null)
                {
                   Cache.AddCache(dataSendMethod, dataTable);
                }
            }
            else
            {
                dataTable = (DataTable)dataCache;
            }
            return dataTable;
        }

        /// <summary>
        /// 移除缓存,一定要放在数据库操作的前面, new方式的话就要注意先移除缓存
        /// </summary>
        private void MoveCache()
        {
            if (isCache)
            {
                Cache.RemoveCache(dataSendMethod);
            }
        }

        /// <summary>
        /// 检查是否启用缓存
        /// </summary>
        private void CheckCache()
        {
            FenbeNor.Components.Configs.CacheConfig cacheConfig = new FenbeNor.Components.Configs.CacheConfig();
            // Decides from the cache configuration whether this instance reads and clears the
            // shared cache; both constructors call it before any data access.
            isCache = cacheConfig.CheckCache(FenbeNor.Components.Configs.CacheConfigNames.SendMethod.ToString());
        }

        #region 属性

        public int ID
        {
            get { return pid; }
            set { pid = value; }
        }

        /// <summary>
        /// sendMethodName
        /// </summary>
        public string Name
        {
            get { return pName; }
            set { pName = value; }
        }

        /// <summary>
        /// sendMethodMoney
        /// </summary>
        public decimal Money
        {
            get { return pPrice; }
            set { pPrice = value; }
        }

        /// <summary>
        /// 配送方式支持的区域
        /// </summary>
        public string Area
        {
            get { return pArea; }
            set { pArea = value; }
        }

        /// <summary>
        /// 配送类型
        /// </summary>
        public int Type
        {
            get { return pType; }
            set { pType = value; }
        }

        /// <summary>
        /// 支持全国
        /// </summary>
        public bool IsDefault
        {
            get { return isDefault; }
            set { isDefault = value; }
        }
			
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisabled
        {
            get { return isDisabled; }
            set { isDisabled = value; }
        }
			
        /// <summary>
        /// 排序
        /// </summary>
        public int Orders
        {
            get { return orders; }
            set { orders = value; }
        }

        /// <summary>
        /// 是否包邮
        /// </summary>
        public bool ReleaseType
        {
            get { return releaseType; }
            set { releaseType = value; }
        }

        /// <summary>
        /// 减免最低订单金额1
        /// </summary>
        public decimal MinOrderMoney1
        {
            get { return minOrderMoney1; }
            set { minOrderMoney1 = value; }
        }

        /// <summary>
        /// 减免运费金额
        /// </summary>
        public decimal ReleaseCharge
        {
            get { return releaseCharge; }
            set { releaseCharge = value; }
        }

        /// <summary>
        /// 包邮最低订单金额
        /// </summary>
        public decimal MinOrderMoney2
        {
            get { return minOrderMoney2; }
            set { minOrderMoney2 = value; }
        }

        /// <summary>
        /// 包邮时最大运送金额
        /// </summary>
        public decimal MaxCharge
        {
            get { return maxCharge; }
            set { maxCharge = value; }
        }

        /// <summary>
        /// 无条件包邮
        /// </summary>
        public decimal MinOrderMoney3
        {
            get { return minOrderMoney3; }
            set { minOrderMoney3 = value; }
        }
        #endregion
    }
}
