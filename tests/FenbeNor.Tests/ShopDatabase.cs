using System;
using System.Diagnostics;
using System.IO;
using FenbeNor.Components;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// Builds the shop and stat databases afresh from the schemas that ship with the web root
    /// (Data\*.sql), where Sit's default paths find them, once for every test that uses them.
    /// </summary>
    public class ShopDatabase
    {
        public ShopDatabase()
        {
            Build(Sit.DataBasePath, "Shop.sql");
            Build(Sit.StatDataBasePath, "Stat.sql");
        }

        static void Build(string file, string schema)
        {
            if (File.Exists(file))
                File.Delete(file);
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + file + "\"");
            psi.UseShellExecute = false;
            psi.RedirectStandardInput = true;
            psi.RedirectStandardError = true;
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Write(File.ReadAllText(Path.Combine(Path.GetDirectoryName(file), schema)));
                p.StandardInput.Close();
                string error = p.StandardError.ReadToEnd();
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, error);
            }
        }
    }

    [CollectionDefinition("shop database")]
    public class ShopDatabaseCollection : ICollectionFixture<ShopDatabase>
    {
    }
}
