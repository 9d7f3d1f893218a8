using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using FenbeNor.Components.Business;
using FenbeNor.Components.DBProvider;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace FenbeNor.Tests
{
    /// <summary>
    /// The SQL Server path, without a server: the setup scripts parse as T-SQL, mirror the shop
    /// schema and declare every procedure, parameter and @Action value that MSSqlProvider passes;
    /// with a SQL Server connection string in DataProvider the wizard takes the SQL Server steps and
    /// an unreachable server shows its error and writes no settings.
    /// </summary>
    [Collection("site")]
    public class SqlServerTests
    {
        readonly Site site;

        public SqlServerTests(Site site)
        {
            this.site = site;
        }

        static string Web(string path)
        {
            return Path.Combine(Site.Root, "FenbeNor.Web", path);
        }

        /// <summary>The batches setup2 runs: the file read and split as setup2.ascx.cs does.</summary>
        static List<TSqlBatch> Batches(string file)
        {
            string s = SFile.GetFileContent(Web("Setup/" + file));
            Assert.NotNull(s);
            List<TSqlBatch> batches = new List<TSqlBatch>();
            foreach (string str in Regex.Split(s, "[\n ]{1,}go[\n ]{1,}", RegexOptions.IgnoreCase).Where(b => b.Length > 10))
            {
                IList<ParseError> errors;
                TSqlScript script = (TSqlScript)new TSql150Parser(true).Parse(new StringReader(str), out errors);
                Assert.True(errors.Count == 0, file + ": " + string.Join("; ", errors.Select(e => e.Line + ": " + e.Message)) + "\n" + str);
                Assert.Single(script.Batches);
                batches.Add(script.Batches[0]);
            }
            return batches;
        }

        [Fact]
        public void CreateTableMirrorsTheShopSchemaInTSql()
        {
            Dictionary<string, CreateTableStatement> tables = Batches("create_table.sql").SelectMany(b => b.Statements)
                .OfType<CreateTableStatement>().ToDictionary(t => t.SchemaObjectName.BaseIdentifier.Value);
            string shop = File.ReadAllText(Web("Data/Shop.sql"));
            MatchCollection expected = Regex.Matches(shop, @"CREATE TABLE (\w+) \((.*?)\n\);", RegexOptions.Singleline);
            Assert.Equal(expected.Count, tables.Count);
            Dictionary<string, string> types = new Dictionary<string, string> {
                { "INTEGER", "int" }, { "int", "int" }, { "varchar", "nvarchar" }, { "memo", "ntext" },
                { "float", "float" }, { "money", "money" }, { "datetime", "datetime" }, { "bit", "bit" } };
            foreach (Match table in expected)
            {
                Assert.True(tables.ContainsKey(table.Groups[1].Value), table.Groups[1].Value);
                List<ColumnDefinition> columns = tables[table.Groups[1].Value].Definition.ColumnDefinitions.ToList();
                string[] lines = table.Groups[2].Value.Trim().Split('\n');
                Assert.Equal(lines.Length, columns.Count);
                for (int i = 0; i < lines.Length; i++)
                {
                    Match column = Regex.Match(lines[i], @"^\s*\[?(\w+)\]?\s+(\w+)");
                    Assert.Equal(column.Groups[1].Value, columns[i].ColumnIdentifier.Value);
                    Assert.Equal(types[column.Groups[2].Value], columns[i].DataType.Name.BaseIdentifier.Value, StringComparer.OrdinalIgnoreCase);
                    Assert.Equal(lines[i].Contains("AUTOINCREMENT"), columns[i].IdentityOptions != null);
                }
            }
        }

        /// <summary>
        /// The procedures MSSqlProvider calls, read from its code: each procedure name, with the
        /// parameter names passed to it and the @Action values. A parameter belongs to the nearest
        /// procedure name or SQL text before it in the same method (after it when there is none
        /// before); those that go with SQL text are not procedure parameters.
        /// </summary>
        static Dictionary<string, Dictionary<string, HashSet<string>>> ProviderCalls()
        {
            var calls = new Dictionary<string, Dictionary<string, HashSet<string>>>(StringComparer.OrdinalIgnoreCase);
            Regex anchor = new Regex("\"(?:((?:cyvoria)_\\w+)|\\s*(?:select|insert|update|delete)\\b[^\"]*)\"", RegexOptions.IgnoreCase);
            foreach (string file in Directory.GetFiles(Path.Combine(Site.Root, "FenbeNor.Components/src/DBProvider"), "MSSqlProvider*.cs"))
            {
                string code = Regex.Replace(File.ReadAllText(file), "\"(?:[^\"\\\\\\n]|\\\\.)*\"|//[^\\n]*", m => m.Value.StartsWith("\"") ? m.Value : "");
                foreach (string method in Regex.Split(code, @"\n[ \t]*(?=(?:public|private|protected|internal)\b[^;=\n]*\()"))
                {
                    List<Match> anchors = anchor.Matches(method).Cast<Match>().ToList();
                    foreach (Match m in anchors.Where(a => a.Groups[1].Success))
                        if (!calls.ContainsKey(m.Groups[1].Value))
                            calls[m.Groups[1].Value] = new Dictionary<string, HashSet<string>>(StringComparer.OrdinalIgnoreCase);
                    foreach (Match p in Regex.Matches(method, "new SqlParameter\\(\\s*\"@?(\\w+)\"([^;]*?)\\)"))
                    {
                        Match owner = anchors.LastOrDefault(a => a.Index < p.Index) ?? anchors.FirstOrDefault(a => a.Index > p.Index);
                        if (owner == null || !owner.Groups[1].Success)
                            continue;
                        var parameters = calls[owner.Groups[1].Value];
                        string name = "@" + p.Groups[1].Value;
                        if (!parameters.ContainsKey(name))
                            parameters[name] = new HashSet<string>();
                        if (name == "@Action")
                            foreach (Match value in Regex.Matches(p.Groups[2].Value, "\"(\\w+)\""))
                                parameters[name].Add(value.Groups[1].Value);
                    }
                }
            }
            return calls;
        }

        class Literals : TSqlFragmentVisitor
        {
            public readonly HashSet<string> Values = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            public override void Visit(StringLiteral node)
            {
                Values.Add(node.Value);
            }
        }

        [Fact]
        public void EveryProcedureParameterAndActionOfTheProviderIsDeclared()
        {
            var procedures = Batches("create_StoredProcedure.sql").SelectMany(b => b.Statements).OfType<CreateProcedureStatement>()
                .ToDictionary(p => p.ProcedureReference.Name.BaseIdentifier.Value, StringComparer.OrdinalIgnoreCase);
            var calls = ProviderCalls();
            Assert.Equal(136, calls.Count);
            Assert.Contains("@GoodsName", calls["CYVORIA_Goods_Insert"].Keys);
            Assert.Contains("GetShowedIM", calls["CYVORIA_CustomerServiceIM_Select"]["@Action"]);
            List<string> missing = new List<string>();
            foreach (var call in calls)
            {
                CreateProcedureStatement procedure;
                if (!procedures.TryGetValue(call.Key, out procedure))
                {
                    missing.Add(call.Key);
                    continue;
                }
                HashSet<string> declared = new HashSet<string>(procedure.Parameters.Select(p => p.VariableName.Value), StringComparer.OrdinalIgnoreCase);
                Literals literals = new Literals();
                procedure.StatementList.Accept(literals);
                foreach (var parameter in call.Value)
                {
                    if (!declared.Contains(parameter.Key))
                        missing.Add(call.Key + " " + parameter.Key);
                    missing.AddRange(parameter.Value.Where(v => !literals.Values.Contains(v)).Select(v => call.Key + " @Action='" + v + "'"));
                }
            }
            Assert.Empty(missing);
        }

        [Fact]
        public void UnreachableServerShowsTheConnectionErrorAndWritesNoSettings()
        {
            string webConfig = Web("Web.config");
            string original = File.ReadAllText(webConfig);
            string server = "127.0.0.1,1;Timeout=3";
            string sqlServer = original.Replace("<add key=\"DataProvider\" value=\"\" />", "<add key=\"DataProvider\" value=\"Server=" + server + ";uid=sa;pwd=x;database=shop\" />")
                .Replace("<add key=\"Inited\" value=\"1\" />", "<add key=\"Inited\" value=\"0\" />");
            Assert.NotEqual(original, sqlServer);
            Browser browser = new Browser(site);
            try
            {
                File.WriteAllText(webConfig, sqlServer);
                // The SQL Server path of the wizard: setup1, then setup2.
                Assert.True(WaitFor(browser, true), "the wizard did not take the SQL Server path");
                browser.Get("/setup/?step=2");
                Assert.Contains("SQL Server 数据库", browser.Text);
                browser.Post("/setup/?step=2", new NameValueCollection {
                    { "ctl00$dataBaseIp", server }, { "ctl00$dataBaseName", "shop" },
                    { "ctl00$dataBaseUserName", "sa" }, { "ctl00$dataBasePassword", "x" },
                    { "ctl00$adminName", "owner" }, { "ctl00$adminPassword", "s3cret" }, { "ctl00$Button1", "x" } });

                MSSqlAccess access = new MSSqlAccess();
                Assert.False(access.Open("Server=" + server + ";uid=sa;pwd=x;database=shop"));
                Assert.NotEqual("", access.ErrorString);
                Assert.Equal(System.Net.HttpStatusCode.OK, browser.Status);
                Assert.Contains(access.ErrorString, browser.Text);
                Assert.Equal(sqlServer, File.ReadAllText(webConfig));
            }
            finally
            {
                File.WriteAllText(webConfig, original);
                WaitFor(browser, false);
            }
        }

        /// <summary>Waits until the site has read the settings: the SQL Server wizard shown or not.</summary>
        static bool WaitFor(Browser browser, bool sqlServer)
        {
            for (int i = 0; i < 60; i++)
            {
                browser.Get("/setup/");
                if (browser.Text.Contains("SQL Server") == sqlServer)
                    return true;
                Thread.Sleep(250);
            }
            return false;
        }

        [Fact]
        public void UnreachableServerBeforeSetupSendsTheVisitorToTheWizard()
        {
            string webConfig = Web("Web.config");
            string original = File.ReadAllText(webConfig);
            Browser browser = new Browser(site);
            try
            {
                File.WriteAllText(webConfig, original.Replace("<add key=\"DataProvider\" value=\"\" />", "<add key=\"DataProvider\" value=\"Server=127.0.0.1,1;Timeout=3;uid=sa;pwd=x;database=shop\" />")
                    .Replace("<add key=\"Inited\" value=\"1\" />", "<add key=\"Inited\" value=\"0\" />"));
                Assert.True(WaitFor(browser, true), "the site did not read the SQL Server setting");
                browser.Get("/");
                Assert.Equal(System.Net.HttpStatusCode.Found, browser.Status);
                Assert.EndsWith("/setup/", browser.Location);
            }
            finally
            {
                File.WriteAllText(webConfig, original);
                WaitFor(browser, false);
            }
        }
    }
}
