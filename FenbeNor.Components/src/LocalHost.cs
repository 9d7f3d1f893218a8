using System.Net.NetworkInformation;

namespace FenbeNor.Components
{
    /// <summary>
    /// 本机信息
    /// </summary>
    public static class LocalHost
    {
        /// <summary>
        /// 取得本机网卡的 MAC 地址, 如 "00155D010203"; the first network card that is up and not
        /// the loopback, or "" when there is none.
        /// </summary>
        public static string GetMacAddress()
        {
            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.NetworkInterfaceType != NetworkInterfaceType.Loopback && ni.OperationalStatus == OperationalStatus.Up)
                {
                    string mac = ni.GetPhysicalAddress().ToString();
                    if (mac != "")
                    {
                        return mac;
                    }
                }
            }
            return "";
        }
    }
}
