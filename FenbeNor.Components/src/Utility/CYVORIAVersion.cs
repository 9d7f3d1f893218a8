/*
 * Maps version strings to display names through a table built on first use. It resolves the
 * running version's name by looking up the string that SFile.GetCurrentVersion returns, falling
 * back to a generic name when that version has no entry.
 */
using System.Collections;
using System.Web;
using System.Security.Cryptography;

using FenbeNor.Components;
using FenbeNor.Components.Business;

namespace FenbeNor.Components.Utility
{
	public class CYVORIAVersion
	{
        /// <summary>
        /// Stays null until VersionNamedList is first read, so other code should reach the table
        /// through that property.
        /// </summary>
        private static Hashtable versionNamedList = null;
        private static void InitVersionNamedList()
        {
            versionNamedList = new Hashtable();
            versionNamedList["1.0.0.0"] = "极速网店系统1.0(Beta)";
            versionNamedList["1.0.0.1"] = "极速网店系统1.0(Beta 2)";
            versionNamedList["1.0.0.2"] = "极速网店系统1.0(Beta 3)";
            versionNamedList["1.0.0.3"] = "极速网店系统1.0(Beta 3)";
            versionNamedList["1.0.0.4"] = "极速网店系统(Build 1.0)";
            versionNamedList["1.0.0.5"] = "极速网店系统1.0正式版";
            versionNamedList["1.1.0.0"] = "极速网店系统1.1正式版";
            versionNamedList["1.1.0.1"] = "极速网店系统1.1正式版";
            versionNamedList["1.2.0.0"] = "极速网店系统1.2正式版";
            versionNamedList["1.2.0.2"] = "极速网店系统1.2(SP1)";
            versionNamedList["1.2.0.3"] = "极速网店系统1.3正式版";
            versionNamedList["1.4.0.0"] = "极速网店系统1.4(Beta)";
            versionNamedList["1.4.0.1"] = "极速网店系统1.4正式版";
            versionNamedList["1.5.0.0"] = "极速网店系统1.5(Beta)";
            versionNamedList["1.5.0.1"] = "极速网店系统1.5(Beta)";
            versionNamedList["1.5.0.2"] = "极速网店系统1.5(Beta 2)";
            versionNamedList["1.5.0.3"] = "极速网店系统1.5(Beta 3)";
            versionNamedList["1.6.0.1"] = "极速网店系统-bbs服装专版(CYVORIA 1.6 内核)";
            versionNamedList["1.6.2.0"] = "极速网店系统1.6正式版";
            versionNamedList["2.0.0.1"] = "极速网店系统2.0(Beta)";
            versionNamedList["2.1.0.2"] = "极速网店系统2.0 RC";
            versionNamedList["2.1.0.3"] = "极速网店系统2.0 RC2";
            versionNamedList["2.1.0.4"] = "极速网店系统2.0 RC(MSSQL)";
            versionNamedList["2.1.0.5"] = "极速网店系统2.0 正式版";
            
        }

        public static Hashtable VersionNamedList
        {
            get
            {
                // The table is built on the first read, and later reads return that same instance.
                if (versionNamedList == null)
                {
                    InitVersionNamedList();
                }
                return versionNamedList;
            }
        }

        public static string CurrentVersionName
        {
            get
            {
                string vc = SFile.GetCurrentVersion();
                object vn = VersionNamedList[vc];
                string vs = "极速网店系统";
                // Only a listed version replaces the default; otherwise the generic name set above
                // is returned.
                if (vn != null)
                {
                    vs = vn.ToString();
                }
                return vs;
            }
        }
	}
}
