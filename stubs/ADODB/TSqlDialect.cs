// Stand-in for the SQL Server side of the provider: MariaDB stands in for SQL Server here, so the few
// Transact-SQL forms the code sends are written the way MariaDB takes them before they run:
// - INSERT ... OUTPUT INSERTED.c VALUES (...)            -> INSERT ... VALUES (...) RETURNING c
// - INSERT ... OUTPUT INSERTED.c INTO @t VALUES (...)    -> the insert, then the new identity into @t
// - DECLARE @t table (...)                                -> a session temporary table named `@t`
// - a batch wrapped in BEGIN ... END;                     -> the statements it holds
// - CAST(x AS NVARCHAR(n))                                -> CAST(x AS VARCHAR(n))
// - table hint WITH (NOLOCK)                              -> dropped (MariaDB has no table hints of that form)
// - STUFF((SELECT sep + a + b FROM ... FOR XML PATH('')), 1, n, '') -> GROUP_CONCAT(CONCAT(a, b) SEPARATOR sep)
// Quoted literals are never touched. Everything else is passed as written.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace ADODB
{
    internal static class TSqlDialect
    {
        private static readonly Regex s_rgxLiteral = new Regex(@"'(?:[^']|'')*'");
        private static readonly Regex s_rgxDeclareTable = new Regex(@"\bDECLARE\s+@(\w+)\s+table\s*\(((?:[^()]|\([^()]*\))*)\)\s*;", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxBlock = new Regex(@"(^|;)\s*BEGIN\s*\r?\n(.*?);?\s*\r?\n\s*END\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_rgxOutput = new Regex(@"\bOUTPUT\s+INSERTED\.(\w+)(?:\s+INTO\s+@(\w+))?\s*", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxTableVar = new Regex(@"\b(FROM|JOIN|INTO)\s+@(\w+)", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxCastNVarChar = new Regex(@"\bAS\s+NVARCHAR\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxNoLock = new Regex(@"\bWITH\s*\(\s*NOLOCK\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxStuff = new Regex(@"\bSTUFF\s*\(\s*\(\s*SELECT\s", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxForXml = new Regex(@"\s+FOR\s+XML\s+PATH\s*\(\s*N?\u0001\d+\u0001\s*\)\s*$", RegexOptions.IgnoreCase);

        internal static string ToMariaDb(string p_strSql)
        {
            if (string.IsNullOrEmpty(p_strSql) || (p_strSql.IndexOf('@') < 0 && p_strSql.IndexOf("OUTPUT", StringComparison.OrdinalIgnoreCase) < 0
                && p_strSql.IndexOf("NVARCHAR", StringComparison.OrdinalIgnoreCase) < 0 && p_strSql.IndexOf("FOR XML", StringComparison.OrdinalIgnoreCase) < 0 && p_strSql.IndexOf("NOLOCK", StringComparison.OrdinalIgnoreCase) < 0))
                return p_strSql;

            List<string> l_lstLiterals = new List<string>();
            string l_str = s_rgxLiteral.Replace(p_strSql, m => { l_lstLiterals.Add(m.Value); return "\u0001" + (l_lstLiterals.Count - 1) + "\u0001"; });

            l_str = s_rgxDeclareTable.Replace(l_str, "CREATE OR REPLACE TEMPORARY TABLE `@$1` ($2);");
            l_str = s_rgxBlock.Replace(l_str, "$1\r\n$2");
            if (s_rgxOutput.IsMatch(l_str))
            {
                StringBuilder l_sb = new StringBuilder(l_str.Length + 64);
                foreach (string l_strStmt in l_str.Split(';'))
                {
                    if (l_sb.Length > 0) l_sb.Append(';');
                    Match l_oMatch = s_rgxOutput.Match(l_strStmt);
                    if (!l_oMatch.Success) { l_sb.Append(l_strStmt); continue; }
                    string l_strInsert = l_strStmt.Remove(l_oMatch.Index, l_oMatch.Length).Insert(l_oMatch.Index, " ").TrimEnd();
                    l_sb.Append(l_strInsert);
                    if (l_oMatch.Groups[2].Success)
                        l_sb.Append(";\r\nINSERT INTO `@").Append(l_oMatch.Groups[2].Value).Append("` VALUES (LAST_INSERT_ID())");
                    else
                        l_sb.Append(" RETURNING ").Append(l_oMatch.Groups[1].Value);
                    l_sb.Append("\r\n");
                }
                l_str = l_sb.ToString();
            }
            l_str = s_rgxTableVar.Replace(l_str, "$1 `@$2`");
            l_str = s_rgxCastNVarChar.Replace(l_str, "AS VARCHAR(");
            l_str = s_rgxNoLock.Replace(l_str, "");
            l_str = ReplaceStuff(l_str);

            return Regex.Replace(l_str, "\u0001(\\d+)\u0001", m => l_lstLiterals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>STUFF((SELECT sep + a + ... FROM ... FOR XML PATH('')), 1, n, '') joins the rows with sep.</summary>
        private static string ReplaceStuff(string p_str)
        {
            Match l_oMatch;
            int l_iFrom = 0;
            while ((l_oMatch = s_rgxStuff.Match(p_str, l_iFrom)).Success)
            {
                int l_iStuff = p_str.IndexOf('(', l_oMatch.Index);
                int l_iSubquery = p_str.IndexOf('(', l_iStuff + 1);
                int l_iSubqueryEnd = Closing(p_str, l_iSubquery);
                int l_iStuffEnd = Closing(p_str, l_iStuff);
                if (l_iSubqueryEnd < 0 || l_iStuffEnd < 0) break;
                string l_strQuery = p_str.Substring(l_iSubquery + 1, l_iSubqueryEnd - l_iSubquery - 1).Trim();
                string l_strBody = l_strQuery.Substring(6);
                int l_iFromKw = TopLevel(l_strBody, " FROM ");
                Match l_oXml = s_rgxForXml.Match(l_strBody);
                if (l_iFromKw < 0 || !l_oXml.Success) { l_iFrom = l_oMatch.Index + 5; continue; }
                List<string> l_lstTerms = SplitTopLevel(l_strBody.Substring(0, l_iFromKw), '+');
                string l_strSeparator = l_lstTerms[0].Trim().TrimStart('N', 'n');
                l_lstTerms.RemoveAt(0);
                string l_strJoined = "(SELECT GROUP_CONCAT(CONCAT(" + string.Join(",", l_lstTerms) + ") SEPARATOR " + l_strSeparator + ")"
                    + l_strBody.Substring(l_iFromKw, l_oXml.Index - l_iFromKw) + ")";
                p_str = p_str.Substring(0, l_oMatch.Index) + l_strJoined + p_str.Substring(l_iStuffEnd + 1);
                l_iFrom = l_oMatch.Index + l_strJoined.Length;
            }
            return p_str;
        }

        private static int Closing(string p_str, int p_iOpen)
        {
            if (p_iOpen < 0) return -1;
            int l_iDepth = 0;
            for (int l_i = p_iOpen; l_i < p_str.Length; l_i++)
            {
                if (p_str[l_i] == '(') l_iDepth++;
                else if (p_str[l_i] == ')' && --l_iDepth == 0) return l_i;
            }
            return -1;
        }

        private static int TopLevel(string p_str, string p_strWord)
        {
            int l_iDepth = 0;
            for (int l_i = 0; l_i < p_str.Length; l_i++)
            {
                if (p_str[l_i] == '(') l_iDepth++;
                else if (p_str[l_i] == ')') l_iDepth--;
                else if (l_iDepth == 0 && string.Compare(p_str, l_i, p_strWord, 0, p_strWord.Length, StringComparison.OrdinalIgnoreCase) == 0) return l_i;
            }
            return -1;
        }

        private static List<string> SplitTopLevel(string p_str, char p_cSeparator)
        {
            List<string> l_lst = new List<string>();
            int l_iDepth = 0, l_iStart = 0;
            for (int l_i = 0; l_i < p_str.Length; l_i++)
            {
                if (p_str[l_i] == '(') l_iDepth++;
                else if (p_str[l_i] == ')') l_iDepth--;
                else if (l_iDepth == 0 && p_str[l_i] == p_cSeparator)
                {
                    l_lst.Add(p_str.Substring(l_iStart, l_i - l_iStart));
                    l_iStart = l_i + 1;
                }
            }
            l_lst.Add(p_str.Substring(l_iStart));
            return l_lst;
        }
    }
}
