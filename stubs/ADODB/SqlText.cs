// Stand-in for the ODBC escape handling an OLE DB/ODBC provider does before the SQL reaches the
// server: {fn f(...)} becomes f(...), {ts '...'} {d '...'} {t '...'} become MariaDB literals.
// A backslash in a quoted literal is a plain character on SQL Server: it is doubled for MariaDB.
// Everything else is passed as written.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace ADODB
{
    internal static class SqlText
    {
        private static readonly Regex s_rgxEscape = new Regex(@"\G\{\s*(fn|ts|d|t|oj)\s+", RegexOptions.IgnoreCase);

        internal static string Translate(string p_strSql)
        {
            if (string.IsNullOrEmpty(p_strSql) || (p_strSql.IndexOf('{') < 0 && p_strSql.IndexOf('\\') < 0)) return p_strSql;
            StringBuilder l_sb = new StringBuilder(p_strSql.Length);
            // true: the brace opened an escape and its closing brace is dropped.
            Stack<bool> l_stkEscapes = new Stack<bool>();
            int l_i = 0;
            while (l_i < p_strSql.Length)
            {
                char l_c = p_strSql[l_i];
                if (l_c == '\'' || l_c == '"' || l_c == '`')
                {
                    int l_iEnd = l_i + 1;
                    while (l_iEnd < p_strSql.Length)
                    {
                        if (p_strSql[l_iEnd] == l_c)
                        {
                            if (l_iEnd + 1 < p_strSql.Length && p_strSql[l_iEnd + 1] == l_c) { l_iEnd += 2; continue; }
                            break;
                        }
                        l_iEnd++;
                    }
                    l_iEnd = Math.Min(l_iEnd, p_strSql.Length - 1);
                    string l_strQuoted = p_strSql.Substring(l_i, l_iEnd - l_i + 1);
                    l_sb.Append(l_c == '`' ? l_strQuoted : l_strQuoted.Replace("\\", "\\\\"));
                    l_i = l_iEnd + 1;
                    continue;
                }
                if (l_c == '{')
                {
                    Match l_oMatch = s_rgxEscape.Match(p_strSql, l_i);
                    if (l_oMatch.Success)
                    {
                        switch (l_oMatch.Groups[1].Value.ToLowerInvariant())
                        {
                            case "ts": l_sb.Append("TIMESTAMP "); break;
                            case "d": l_sb.Append("DATE "); break;
                            case "t": l_sb.Append("TIME "); break;
                        }
                        l_stkEscapes.Push(true);
                        l_i += l_oMatch.Length;
                        continue;
                    }
                    l_stkEscapes.Push(false);
                }
                else if (l_c == '}' && l_stkEscapes.Count > 0 && l_stkEscapes.Pop())
                {
                    l_i++;
                    continue;
                }
                l_sb.Append(l_c);
                l_i++;
            }
            return l_sb.ToString();
        }
    }
}
