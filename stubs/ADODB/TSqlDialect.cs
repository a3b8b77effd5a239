// Stand-in for the SQL Server side of the provider: MariaDB stands in for SQL Server here, so the few
// Transact-SQL forms the code sends are written the way MariaDB takes them before they run:
// - INSERT ... OUTPUT INSERTED.c VALUES (...)            -> INSERT ... VALUES (...) RETURNING c
// - INSERT ... OUTPUT INSERTED.c INTO @t VALUES (...)    -> the insert, then the new identity into @t
// - DECLARE @t table (...)                                -> a session temporary table named `@t`
// - a batch wrapped in BEGIN ... END;                     -> the statements it holds
// - CAST(x AS NVARCHAR(n)), CAST(x AS NVARCHAR)          -> CAST(x AS VARCHAR(n)), CAST(x AS CHAR(30))
// - CAST (x AS ...) (a blank before the parenthesis)      -> CAST(x AS ...)
// - table hint WITH (NOLOCK)                              -> dropped (MariaDB has no table hints of that form)
// - STUFF((SELECT sep + a + b FROM ... [ORDER BY o] FOR XML PATH('')), 1, n, '')
//                                                         -> GROUP_CONCAT(CONCAT(a, b) [ORDER BY o] SEPARATOR sep)
//   (also with FOR XML PATH(''), TYPE).value('.', 'varchar(max)')); nested ones innermost first)
// - (SELECT COUNT(*) FROM (SELECT c FROM ... GROUP BY c) t) -> (SELECT COUNT(DISTINCT c) + (COUNT(*) > COUNT(c)) FROM ...)
// - (SELECT COUNT(*) FROM (SELECT t1.a, t2.b FROM ... [WHERE w]) t [WHERE v]) -> (SELECT COUNT(*) FROM ... WHERE (w) AND (v))
//   with t.a, t.b in v read as t1.a, t2.b (plain column lists only)
//   (MariaDB does not see the outer query's columns inside a derived table)
// - (SELECT MIN(f(c)) FROM (SELECT e1 AS c FROM ... UNION ALL SELECT e2 FROM ...) t)
//                                                         -> LEAST(COALESCE(m1, m2), COALESCE(m2, m1)), mi = (SELECT MIN(f(ei)) FROM ...)
//   ((SELECT f(ei) FROM ...) when ei is itself an aggregate; MAX: GREATEST; for the same reason)
// - 'a' + ? + 'b' (quoted literals and ? markers)         -> CONCAT('a', ?, 'b')
//   Wherever + becomes CONCAT (here and in STUFF above), a NULL term gives NULL, as SQL Server's +
//   does (CONCAT_NULL_YIELDS_NULL, on for OLE DB sessions); a NULL row of a FOR XML PATH list is left
//   out as GROUP_CONCAT leaves it out, so CONCAT gives SQL Server's result in every form the code uses.
// - [name]                                                -> `name`
// - catalog.dbo.table, [catalog].dbo.table, dbo.table     -> catalog.table, `catalog`.table, table
// - SELECT TOP n ... / SELECT TOP (n) ...                 -> SELECT ... LIMIT n (to the end of the statement
//                                                            or of the subquery's parentheses)
// - {fn now()} - n, GETDATE() + n (n a number of days)    -> {fn now()} - INTERVAL n DAY, GETDATE() + INTERVAL n DAY
// - GETDATE(), LEN(x), ISNULL(a, b)                       -> NOW(), CHAR_LENGTH(x), IFNULL(a, b)
// - CONCAT(a, b, ...)                                     -> CONCAT_WS('', a, b, ...) (the code's own calls: SQL Server's CONCAT reads NULL as '')
// - CONVERT(VARCHAR(n), d, 20|120)                        -> LEFT(DATE_FORMAT(d, '%Y-%m-%d %H:%i:%s'), n)
// - CONVERT(DATETIME|DATE, x[, 20|102|120|121])           -> CAST(x AS DATETIME|DATE)
// Quoted literals are never touched. Everything else is passed as written.
using System;
using System.Collections.Generic;
using System.Linq;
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
        private static readonly Regex s_rgxCastBlank = new Regex(@"\bCAST\s+\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxCastNVarChar = new Regex(@"\bAS\s+NVARCHAR\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxCastNVarCharNoLength = new Regex(@"\bAS\s+NVARCHAR(?=\s*\))", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxDateDays = new Regex(@"(\{\s*fn\s+now\s*\(\s*\)\s*\}|\bGETDATE\s*\(\s*\))\s*([-+])\s*(\d+)(?![\w.]|\s*[*/])", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxAny = new Regex(@"@|\bBEGIN\b|now\s*\(\s*\)\s*\}\s*[-+]|OUTPUT|NVARCHAR|CAST\s+\(|FOR\s+XML|COUNT\(\*\)\s+FROM\s+\(|NOLOCK|\[|\bdbo\.|\bTOP\b|GETDATE|ISNULL|\bLEN\s*\(|CONVERT|\bCONCAT\s*\(|UNION\s+ALL|\?\s*\+|\+\s*\?", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxConcat = new Regex(@"\bCONCAT\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxBracket = new Regex(@"\[([^\[\]\r\n\u0001`]+)\]");
        private static readonly Regex s_rgxDbo = new Regex(@"(?<![\w$#@.`])(?:(`[^`]+`|\w+)\.)?(?:`dbo`|dbo)\.(?=[\w`])", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxTop = new Regex(@"\bSELECT(\s+DISTINCT)?\s+TOP\s*(?:\(\s*(\d+)\s*\)|(\d+))\s+(?!PERCENT\b|WITH\s+TIES\b)", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxGetDate = new Regex(@"\bGETDATE\s*\(\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxLen = new Regex(@"\bLEN\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxFunction = new Regex(@"\b(ISNULL|CONVERT)\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxConvertString = new Regex(@"^\s*N?VARCHAR\s*\(\s*(\d+)\s*\)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxConvertDate = new Regex(@"^\s*(DATETIME|DATE)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxIsoStyle = new Regex(@"^\s*(20|102|120|121)\s*$");
        private static readonly Regex s_rgxNoLock = new Regex(@"\bWITH\s*\(\s*NOLOCK\s*\)", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxStuff = new Regex(@"\bSTUFF\s*\(\s*\(\s*SELECT\s", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxForXml = new Regex(@"\s+FOR\s+XML\s+PATH\s*\(\s*N?\u0001\d+\u0001\s*\)(\s*,\s*TYPE)?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxCountDerived = new Regex(@"\(\s*SELECT\s+COUNT\(\*\)\s+FROM\s+\(\s*SELECT\s", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxPlainDerived = new Regex(@"^SELECT\s+((?:[\w.]+\s*,\s*)*[\w.]+)\s+(FROM\s(?:(?!\b(?:GROUP|HAVING|ORDER|LIMIT|UNION)\b)[^()])*?)(?:\s+WHERE\s+((?:(?!\b(?:GROUP|HAVING|ORDER|LIMIT|UNION)\b).)*))?$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_rgxDerivedRest = new Regex(@"^\s*(?:AS\s+)?(\w+)\s*(?:WHERE\s+((?:(?!\b(?:GROUP|HAVING)\b).)*?))?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly Regex s_rgxMinUnion = new Regex(@"\(\s*SELECT\s+(MIN|MAX)\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxAggregate = new Regex(@"^(MIN|MAX|SUM|COUNT|AVG)\s*\(", RegexOptions.IgnoreCase);
        private static readonly Regex s_rgxPlusMarker = new Regex(@"(?:N?\u0001\d+\u0001|\?)(?:\s*\+\s*(?:N?\u0001\d+\u0001|\?))+");
        private static readonly Regex s_rgxCountGroups = new Regex(@"\(\s*SELECT\s+COUNT\(\*\)\s+FROM\s+\(\s*SELECT\s+([\w.]+)\s+FROM\s+((?:[^()]|\((?<d>)|\)(?<-d>))*?(?(d)(?!)))\s+GROUP\s+BY\s+\1\s*\)\s*\w+\s*\)", RegexOptions.IgnoreCase);

        internal static string ToMariaDb(string p_strSql)
        {
            if (string.IsNullOrEmpty(p_strSql) || !s_rgxAny.IsMatch(p_strSql))
                return p_strSql;

            List<string> l_lstLiterals = new List<string>();
            string l_str = s_rgxLiteral.Replace(p_strSql, m => { l_lstLiterals.Add(m.Value); return "\u0001" + (l_lstLiterals.Count - 1) + "\u0001"; });

            l_str = s_rgxConcat.Replace(l_str, "CONCAT_WS('', ");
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
            l_str = s_rgxCastBlank.Replace(l_str, "CAST(");
            l_str = s_rgxCastNVarChar.Replace(l_str, "AS VARCHAR(");
            l_str = s_rgxCastNVarCharNoLength.Replace(l_str, "AS CHAR(30)");
            l_str = s_rgxNoLock.Replace(l_str, "");
            l_str = ReplaceStuff(l_str);
            l_str = s_rgxCountGroups.Replace(l_str, "(SELECT COUNT(DISTINCT $1) + (COUNT(*) > COUNT($1)) FROM $2)");
            l_str = ReplaceCountDerived(l_str);
            l_str = ReplaceMinUnion(l_str);
            l_str = s_rgxPlusMarker.Replace(l_str, m => m.Value.Contains("?") && m.Value.Contains("\u0001") ? "CONCAT(" + string.Join(",", m.Value.Split('+')) + ")" : m.Value);
            l_str = s_rgxBracket.Replace(l_str, "`$1`");
            l_str = s_rgxDbo.Replace(l_str, m => m.Groups[1].Success ? m.Groups[1].Value + "." : "");
            l_str = ReplaceTop(l_str);
            l_str = s_rgxDateDays.Replace(l_str, "$1 $2 INTERVAL $3 DAY");
            l_str = s_rgxGetDate.Replace(l_str, "NOW()");
            l_str = s_rgxLen.Replace(l_str, "CHAR_LENGTH(");
            l_str = ReplaceFunctions(l_str);

            return Regex.Replace(l_str, "\u0001(\\d+)\u0001", m => l_lstLiterals[int.Parse(m.Groups[1].Value)]);
        }

        /// <summary>STUFF((SELECT sep + a + ... FROM ... FOR XML PATH('')), 1, n, '') joins the rows with sep.</summary>
        private static string ReplaceStuff(string p_str)
        {
            MatchCollection l_oMatches = s_rgxStuff.Matches(p_str);
            for (int l_iMatch = l_oMatches.Count - 1; l_iMatch >= 0; l_iMatch--)
            {
                Match l_oMatch = l_oMatches[l_iMatch];
                int l_iStuff = p_str.IndexOf('(', l_oMatch.Index);
                int l_iSubquery = p_str.IndexOf('(', l_iStuff + 1);
                int l_iSubqueryEnd = Closing(p_str, l_iSubquery);
                int l_iStuffEnd = Closing(p_str, l_iStuff);
                if (l_iSubqueryEnd < 0 || l_iStuffEnd < 0) continue;
                string l_strQuery = p_str.Substring(l_iSubquery + 1, l_iSubqueryEnd - l_iSubquery - 1).Trim();
                string l_strBody = l_strQuery.Substring(6);
                int l_iFromKw = TopLevel(l_strBody, " FROM ");
                Match l_oXml = s_rgxForXml.Match(l_strBody);
                if (l_iFromKw < 0 || !l_oXml.Success) continue;
                List<string> l_lstTerms = SplitTopLevel(l_strBody.Substring(0, l_iFromKw), '+');
                string l_strSeparator = l_lstTerms[0].Trim().TrimStart('N', 'n');
                l_lstTerms.RemoveAt(0);
                string l_strFrom = l_strBody.Substring(l_iFromKw, l_oXml.Index - l_iFromKw);
                int l_iOrderBy = TopLevel(l_strFrom, " ORDER BY ");
                string l_strOrderBy = l_iOrderBy < 0 ? "" : l_strFrom.Substring(l_iOrderBy);
                if (l_iOrderBy >= 0) l_strFrom = l_strFrom.Substring(0, l_iOrderBy);
                string l_strJoined = "(SELECT GROUP_CONCAT(CONCAT(" + string.Join(",", l_lstTerms) + ")" + l_strOrderBy + " SEPARATOR " + l_strSeparator + ")"
                    + l_strFrom + ")";
                p_str = p_str.Substring(0, l_oMatch.Index) + l_strJoined + p_str.Substring(l_iStuffEnd + 1);
            }
            return p_str;
        }

        /// <summary>COUNT(*) over a derived table of plain columns counts the rows of its FROM and both WHEREs.</summary>
        private static string ReplaceCountDerived(string p_str)
        {
            MatchCollection l_oMatches = s_rgxCountDerived.Matches(p_str);
            for (int l_iMatch = l_oMatches.Count - 1; l_iMatch >= 0; l_iMatch--)
            {
                Match l_oMatch = l_oMatches[l_iMatch];
                int l_iEnd = Closing(p_str, l_oMatch.Index);
                int l_iDerived = p_str.LastIndexOf('(', l_oMatch.Index + l_oMatch.Length - 1);
                int l_iDerivedEnd = Closing(p_str, l_iDerived);
                if (l_iEnd < 0 || l_iDerivedEnd < 0) continue;
                Match l_oInner = s_rgxPlainDerived.Match(p_str.Substring(l_iDerived + 1, l_iDerivedEnd - l_iDerived - 1).Trim());
                Match l_oRest = s_rgxDerivedRest.Match(p_str.Substring(l_iDerivedEnd + 1, l_iEnd - l_iDerivedEnd - 1));
                if (!l_oInner.Success || !l_oRest.Success) continue;
                Dictionary<string, string> l_dicColumns = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string l_strColumn in l_oInner.Groups[1].Value.Split(','))
                    l_dicColumns[l_strColumn.Trim().Substring(l_strColumn.Trim().LastIndexOf('.') + 1)] = l_strColumn.Trim();
                bool l_bKnown = true;
                string l_strOuter = Regex.Replace(l_oRest.Groups[2].Value, @"\b" + l_oRest.Groups[1].Value + @"\.(\w+)", m =>
                {
                    string l_strSource;
                    if (l_dicColumns.TryGetValue(m.Groups[1].Value, out l_strSource)) return l_strSource;
                    l_bKnown = false;
                    return m.Value;
                }, RegexOptions.IgnoreCase);
                if (!l_bKnown) continue;
                List<string> l_lstWhere = new List<string>();
                if (l_oInner.Groups[3].Success) l_lstWhere.Add("(" + l_oInner.Groups[3].Value.Trim() + ")");
                if (l_oRest.Groups[2].Success) l_lstWhere.Add("(" + l_strOuter.Trim() + ")");
                string l_strCount = "(SELECT COUNT(*) " + l_oInner.Groups[2].Value.Trim() + (l_lstWhere.Count > 0 ? " WHERE " + string.Join(" AND ", l_lstWhere) : "") + ")";
                p_str = p_str.Substring(0, l_oMatch.Index) + l_strCount + p_str.Substring(l_iEnd + 1);
            }
            return p_str;
        }

        /// <summary>MIN/MAX over a UNION ALL derived table is the least/greatest of each branch's MIN/MAX
        /// (a branch that is itself an aggregate gives its one value).</summary>
        private static string ReplaceMinUnion(string p_str)
        {
            MatchCollection l_oMatches = s_rgxMinUnion.Matches(p_str);
            for (int l_iMatch = l_oMatches.Count - 1; l_iMatch >= 0; l_iMatch--)
            {
                Match l_oMatch = l_oMatches[l_iMatch];
                int l_iEnd = Closing(p_str, l_oMatch.Index);
                int l_iArgEnd = Closing(p_str, l_oMatch.Index + l_oMatch.Length - 1);
                if (l_iEnd < 0 || l_iArgEnd < 0 || !Regex.IsMatch(p_str.Substring(l_iArgEnd + 1, l_iEnd - l_iArgEnd - 1), @"^\s*FROM\s*\(\s*SELECT\s", RegexOptions.IgnoreCase)) continue;
                int l_iDerived = p_str.IndexOf('(', l_iArgEnd + 1);
                int l_iDerivedEnd = Closing(p_str, l_iDerived);
                if (l_iDerivedEnd < 0 || !Regex.IsMatch(p_str.Substring(l_iDerivedEnd + 1, l_iEnd - l_iDerivedEnd - 1), @"^\s*\w+\s*$")) continue;
                string l_strBody = Regex.Replace(p_str.Substring(l_iDerived + 1, l_iDerivedEnd - l_iDerived - 1), @"\s+", " ").Trim();
                List<string> l_lstBranches = new List<string>();
                for (int l_iUnion; (l_iUnion = TopLevel(l_strBody, " UNION ALL ")) >= 0; l_strBody = l_strBody.Substring(l_iUnion + 11))
                    l_lstBranches.Add(l_strBody.Substring(0, l_iUnion));
                l_lstBranches.Add(l_strBody);
                if (l_lstBranches.Count < 2) continue;
                string l_strFunction = l_oMatch.Groups[1].Value.ToUpperInvariant();
                string l_strArg = p_str.Substring(l_oMatch.Index + l_oMatch.Length, l_iArgEnd - l_oMatch.Index - l_oMatch.Length);
                string l_strColumn = null;
                List<string> l_lstValues = new List<string>();
                foreach (string l_strBranch in l_lstBranches)
                {
                    int l_iFrom = TopLevel(l_strBranch, " FROM ");
                    if (!l_strBranch.StartsWith("SELECT ", StringComparison.OrdinalIgnoreCase) || l_iFrom < 0) break;
                    string l_strExpr = l_strBranch.Substring(7, l_iFrom - 7).Trim();
                    Match l_oAlias = Regex.Match(l_strExpr, @"^(.*?)\s+AS\s+(\w+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (l_oAlias.Success) l_strExpr = l_oAlias.Groups[1].Value;
                    if (l_strColumn == null) l_strColumn = l_oAlias.Success ? l_oAlias.Groups[2].Value : l_strExpr;
                    string l_strValue = Regex.Replace(l_strArg, @"(?<![\w.])" + Regex.Escape(l_strColumn) + @"\b", m => "(" + l_strExpr + ")", RegexOptions.IgnoreCase);
                    l_lstValues.Add("(SELECT " + (s_rgxAggregate.IsMatch(l_strExpr) ? l_strValue : l_strFunction + "(" + l_strValue + ")") + l_strBranch.Substring(l_iFrom) + ")");
                }
                if (l_lstValues.Count < l_lstBranches.Count) continue;
                List<string> l_lstFirsts = new List<string>();
                for (int l_i = 0; l_i < l_lstValues.Count; l_i++)
                    l_lstFirsts.Add("COALESCE(" + string.Join(", ", l_lstValues.Skip(l_i).Concat(l_lstValues.Take(l_i))) + ")");
                p_str = p_str.Substring(0, l_oMatch.Index) + (l_strFunction == "MIN" ? "LEAST(" : "GREATEST(") + string.Join(", ", l_lstFirsts) + ")" + p_str.Substring(l_iEnd + 1);
            }
            return p_str;
        }

        /// <summary>SELECT TOP n limits the statement it opens, or the subquery when it stands in parentheses.</summary>
        private static string ReplaceTop(string p_str)
        {
            MatchCollection l_oMatches = s_rgxTop.Matches(p_str);
            for (int l_iMatch = l_oMatches.Count - 1; l_iMatch >= 0; l_iMatch--)
            {
                Match l_oMatch = l_oMatches[l_iMatch];
                string l_strCount = l_oMatch.Groups[2].Success ? l_oMatch.Groups[2].Value : l_oMatch.Groups[3].Value;
                int l_iOpen = l_oMatch.Index - 1;
                while (l_iOpen >= 0 && char.IsWhiteSpace(p_str[l_iOpen])) l_iOpen--;
                int l_iEnd = l_iOpen >= 0 && p_str[l_iOpen] == '(' ? Closing(p_str, l_iOpen) : -1;
                if (l_iEnd < 0)
                {
                    int l_iDepth = 0;
                    for (l_iEnd = l_oMatch.Index; l_iEnd < p_str.Length; l_iEnd++)
                    {
                        if (p_str[l_iEnd] == '(') l_iDepth++;
                        else if (p_str[l_iEnd] == ')') l_iDepth--;
                        else if (p_str[l_iEnd] == ';' && l_iDepth == 0) break;
                    }
                }
                while (l_iEnd > l_oMatch.Index && char.IsWhiteSpace(p_str[l_iEnd - 1])) l_iEnd--;
                p_str = p_str.Insert(l_iEnd, " LIMIT " + l_strCount);
                p_str = p_str.Remove(l_oMatch.Index, l_oMatch.Length).Insert(l_oMatch.Index, "SELECT" + l_oMatch.Groups[1].Value + " ");
            }
            return p_str;
        }

        /// <summary>ISNULL(a, b) and the CONVERT forms that have a MariaDB equivalent (see the head of the file).</summary>
        private static string ReplaceFunctions(string p_str)
        {
            MatchCollection l_oMatches = s_rgxFunction.Matches(p_str);
            for (int l_iMatch = l_oMatches.Count - 1; l_iMatch >= 0; l_iMatch--)
            {
                Match l_oMatch = l_oMatches[l_iMatch];
                int l_iOpen = l_oMatch.Index + l_oMatch.Length - 1;
                int l_iClose = Closing(p_str, l_iOpen);
                if (l_iClose < 0) continue;
                List<string> l_lstArgs = SplitTopLevel(p_str.Substring(l_iOpen + 1, l_iClose - l_iOpen - 1), ',');
                string l_strNew = null;
                if (l_oMatch.Groups[1].Value.Equals("ISNULL", StringComparison.OrdinalIgnoreCase))
                {
                    if (l_lstArgs.Count == 2) l_strNew = "IFNULL(" + l_lstArgs[0] + "," + l_lstArgs[1] + ")";
                }
                else if (l_lstArgs.Count >= 2 && (l_lstArgs.Count == 2 || s_rgxIsoStyle.IsMatch(l_lstArgs[2])))
                {
                    Match l_oType = s_rgxConvertString.Match(l_lstArgs[0]);
                    if (l_oType.Success && l_lstArgs.Count == 3 && l_lstArgs[2].Trim().EndsWith("20"))
                        l_strNew = "LEFT(DATE_FORMAT(" + l_lstArgs[1].Trim() + ", '%Y-%m-%d %H:%i:%s'), " + l_oType.Groups[1].Value + ")";
                    else if ((l_oType = s_rgxConvertDate.Match(l_lstArgs[0])).Success)
                        l_strNew = "CAST(" + l_lstArgs[1].Trim() + " AS " + l_oType.Groups[1].Value.ToUpperInvariant() + ")";
                }
                if (l_strNew != null)
                    p_str = p_str.Substring(0, l_oMatch.Index) + l_strNew + p_str.Substring(l_iClose + 1);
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
