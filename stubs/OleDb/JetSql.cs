// Stand-in for the Jet OLE DB provider: rewrites the Jet (Access) SQL of this code for SQLite.
using System.Collections.Generic;
using System.Globalization;

namespace System.Data.OleDb
{
	/// <summary>
	/// 把本系统 SQL 里 Jet 的写法改成 SQLite 的写法：@参数按位置编号为 @p0、@p1…，SELECT TOP n 改为 LIMIT n，
	/// #日期# 改为 ISO 文本，DELETE * FROM 去掉 *，单独的 Now 改为 now()，文本常量旁的 + 改为 ||，True/False 改为 Jet 的 -1/0，
	/// UNION 前第一个 SELECT 的 ORDER BY 移到语句末尾，ALTER COLUMN 改为加列、复制、删列、改名，DROP COLUMN 去掉类型。
	/// Year/Month/Day/Now/Len 是注册给 SQLite 的函数（JetFunctions.cs）。
	/// </summary>
	internal static class JetSql
	{
		/// <summary>
		/// 改写一条 Jet 语句，返回要依次执行的 SQLite 语句和参数个数。
		/// </summary>
		public static string[] Translate(string sql, out int parameterCount)
		{
			List<string> t = Tokenize(sql);
			parameterCount = 0;
			for (int i = 0; i < t.Count; i++)
			{
				string s = t[i];
				if (s[0] == '#')
					t[i] = "'" + ToIso(DateTime.Parse(s.Trim('#'), CultureInfo.CurrentCulture)) + "'";
				else if (s[0] == '@')
					t[i] = "@p" + parameterCount++;
				else if (s == "+" && (Word(t, Prev(t, i)).StartsWith("'", StringComparison.Ordinal) || Word(t, Next(t, i)).StartsWith("'", StringComparison.Ordinal)))
					t[i] = "||";
				else if (Is(s, "now") && Word(t, Next(t, i)) != "(" && Word(t, Prev(t, i)) != ".")
					t[i] = "now()";
				else if (Is(s, "true") || Is(s, "false"))
					t[i] = Is(s, "true") ? "-1" : "0";
				else if (Is(s, "delete") && Word(t, Next(t, i)) == "*")
					t.RemoveAt(Next(t, i));
				else if (Is(s, "select"))
					MoveTop(t, i);
			}
			MoveUnionOrderBy(t);

			List<string> w = t.FindAll(x => !char.IsWhiteSpace(x[0]));
			if (w.Count > 6 && Is(w[0], "alter") && Is(w[1], "table") && Is(w[4], "column"))
			{
				if (Is(w[3], "drop"))
					return new string[] { "ALTER TABLE " + w[2] + " DROP COLUMN " + w[5] };
				if (Is(w[3], "alter"))
					return AlterColumn(w[2], w[5], string.Join(" ", w.GetRange(6, w.Count - 6).ToArray()));
			}
			return new string[] { string.Concat(t.ToArray()) };
		}

		/// <summary>
		/// 库里的日期是 'yyyy-MM-dd HH:mm:ss' 文本。
		/// </summary>
		public static string ToIso(DateTime date)
		{
			return date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 读库里的日期文本（Year/Month/Day 用）。
		/// </summary>
		public static DateTime ToDate(object value)
		{
			return DateTime.Parse(Convert.ToString(value, CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// 参数值：DateTime 和服务器区域格式的日期文本（DateTime.ToString() 的结果）存为 ISO 文本，
		/// Boolean 和 Jet 一样为 -1/0，其余照原样。
		/// </summary>
		public static object ToSqlite(object value)
		{
			DateTime date;
			if (value is bool)
				return (bool)value ? -1 : 0;
			if (value is DateTime)
				return ToIso((DateTime)value);
			if (value is string && DateTime.TryParseExact((string)value, CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns('G'),
				CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
				return ToIso(date);
			return value;
		}

		/// <summary>
		/// INSERT INTO 表 … 和 UPDATE 表 … 写的表名，别的语句为 null。
		/// </summary>
		public static string WrittenTable(string sql)
		{
			List<string> w = Tokenize(sql).FindAll(x => !char.IsWhiteSpace(x[0]));
			if (w.Count > 2 && Is(w[0], "update"))
				return w[1].Trim('[', ']');
			if (w.Count > 2 && Is(w[0], "insert") && Is(w[1], "into"))
				return w[2].Trim('[', ']');
			return null;
		}

		/// <summary>
		/// SELECT [DISTINCT] TOP n … 改为 SELECT [DISTINCT] … LIMIT n，LIMIT 加在这一层 SELECT 的末尾。
		/// Jet 的 TOP 还会带上并列的行，这里不带。
		/// </summary>
		private static void MoveTop(List<string> t, int select)
		{
			int top = Next(t, select);
			if (Is(Word(t, top), "distinct"))
				top = Next(t, top);
			if (!Is(Word(t, top), "top"))
				return;
			int count = Next(t, top);
			if (count < 0)
				return;

			string n = t[count];
			t.RemoveRange(top, count - top + 1);
			t.InsertRange(End(t, select), new string[] { " ", "LIMIT", " ", n, " " });
		}

		/// <summary>
		/// 这一层 SELECT 的结束位置：同一层的右括号、UNION 或语句末尾。
		/// </summary>
		private static int End(List<string> t, int start)
		{
			int depth = 0;
			for (int i = start; i < t.Count; i++)
			{
				if (t[i] == "(")
					depth++;
				else if (t[i] == ")")
				{
					if (depth == 0)
						return i;
					depth--;
				}
				else if (depth == 0 && Is(t[i], "union"))
					return i;
			}
			return t.Count;
		}

		/// <summary>
		/// Jet 接受 UNION 前第一个 SELECT 里的 ORDER BY，SQLite 只接受整个语句末尾的：移到末尾。
		/// </summary>
		private static void MoveUnionOrderBy(List<string> t)
		{
			int depth = 0, order = -1;
			for (int i = 0; i < t.Count; i++)
			{
				if (t[i] == "(")
					depth++;
				else if (t[i] == ")")
					depth--;
				else if (depth == 0 && order < 0 && Is(t[i], "order"))
					order = i;
				else if (depth == 0 && order >= 0 && Is(t[i], "union"))
				{
					List<string> clause = t.GetRange(order, i - order);
					t.RemoveRange(order, i - order);
					t.Add(" ");
					t.AddRange(clause);
					return;
				}
			}
		}

		/// <summary>
		/// SQLite 改不了列的类型：加一个新类型的列，复制能转成新类型的值（不能转的为空），删去旧列，再把新列改名。
		/// </summary>
		private static string[] AlterColumn(string table, string column, string type)
		{
			string temp = column + "_jet";
			string value;
			string lower = type.ToLowerInvariant();
			if (lower.StartsWith("date"))
				value = "CASE WHEN " + column + " GLOB '[0-9][0-9][0-9][0-9]-*' THEN datetime(" + column + ") END";
			else if (lower.StartsWith("text") || lower.StartsWith("memo") || lower.Contains("char"))
				value = column;
			else
				value = "CASE WHEN CAST(" + column + " AS REAL) = " + column + " THEN " + column + " END";

			return new string[] {
				"ALTER TABLE " + table + " ADD COLUMN " + temp + " " + type,
				"UPDATE " + table + " SET " + temp + " = " + value,
				"ALTER TABLE " + table + " DROP COLUMN " + column,
				"ALTER TABLE " + table + " RENAME COLUMN " + temp + " TO " + column };
		}

		/// <summary>
		/// 切成记号：'字符串'、[名称]、#日期#、空白、词（含 @参数）和单个符号。
		/// </summary>
		private static List<string> Tokenize(string sql)
		{
			List<string> t = new List<string>();
			int i = 0;
			while (i < sql.Length)
			{
				char c = sql[i];
				int j = i + 1;
				if (c == '\'')
				{
					// 字符串里的 '' 是一个单引号
					while (j < sql.Length)
					{
						if (sql[j] == '\'' && j + 1 < sql.Length && sql[j + 1] == '\'')
							j += 2;
						else if (sql[j++] == '\'')
							break;
					}
				}
				else if (c == '[' || c == '#')
				{
					j = sql.IndexOf(c == '[' ? ']' : '#', j) + 1;
					if (j == 0)
						j = sql.Length;
				}
				else if (char.IsWhiteSpace(c))
				{
					while (j < sql.Length && char.IsWhiteSpace(sql[j]))
						j++;
				}
				else if (c == '@' || IsWordChar(c))
				{
					while (j < sql.Length && IsWordChar(sql[j]))
						j++;
				}
				t.Add(sql.Substring(i, j - i));
				i = j;
			}
			return t;
		}

		private static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}

		private static bool Is(string token, string word)
		{
			return string.Equals(token, word, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// 下一个不是空白的记号的位置，没有时为 -1。
		/// </summary>
		private static int Next(List<string> t, int i)
		{
			for (int k = i + 1; k < t.Count; k++)
			{
				if (!char.IsWhiteSpace(t[k][0]))
					return k;
			}
			return -1;
		}

		/// <summary>
		/// 上一个不是空白的记号的位置，没有时为 -1。
		/// </summary>
		private static int Prev(List<string> t, int i)
		{
			for (int k = i - 1; k >= 0; k--)
			{
				if (!char.IsWhiteSpace(t[k][0]))
					return k;
			}
			return -1;
		}

		private static string Word(List<string> t, int i)
		{
			return i < 0 ? "" : t[i];
		}
	}
}
