// Stand-in for UMAPIAudit of the UMAPILib COM library: the audit log of a workgroup, rows of UM_AUDIT
// (with the details of database events in UM_AUDIT_EVENT_DATA). Each row has an audit type, the
// number the Traces service lists by (0 system, 5 application and functional, 10-19 statements,
// 20-26 signature and payments, 30-34 anti-fraud).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UMAPILib
{
    public class UMAPIAudit : BaseObject
    {
        internal const int AUDIT_SYSTEM = 0;
        internal const int AUDIT_APPLICATION = 5;

        /// <summary>Functional audit categories; the number is the audit type the rows are listed under.</summary>
        public enum eAuditCategory
        {
            FUNC_AUDIT_CAT_SIGN = 22,
            FUNC_AUDIT_CAT_EXPORT = 24,
            FUNC_AUDIT_CAT_MULTIPLE = 25,
            FUNC_AUDIT_CAT_LOTDISTRIB = 26,
            Audit_Category_Thdpartlist = 30,
            CATEGORY_ANTIFRAUDBLACKLIST = 31,
            Audit_Category_Antifraude_blacklist = 31,
            CATEGORY_ANTIFRAUDWHITELIST = 32,
            Audit_Category_Antifraude_whitelist = 32,
            CATEGORY_ANTIFRAUDMANDATE = 34,
        }

        /// <summary>Event status: 0 error, 1 information (UM_AUDIT.EVENTSTATUS).</summary>
        public enum eAuditState
        {
            STATE_ERROR = 0,
            Audit_State_Error = 0,
            FUNC_AUDIT_ERROR = 0,
            STATE_INFO = 1,
            Audit_State_Info = 1,
            FUNC_AUDIT_INF = 1,
        }

        public class Filter
        {
            public string name { get; set; }
            public string value { get; set; }
        }

        private static readonly string[] s_arrColumns = { "ID", "DATETIME", "CATEGORY", "EVENTSTATUS", "WORKGROUP", "SOURCE", "COMPONENT", "UMAPI_USER", "USERNAME", "COMPUTER", "DESCRIPTION" };

        internal int m_iType = AUDIT_SYSTEM;
        internal string m_strCategory = "System";

        public UMAPIAudit(UMAPIUser p_oUser)
        {
            CopyWorkgroupInfos(p_oUser);
            m_oActingUser = p_oUser;
        }

        private void Write(int p_iType, string p_strCategory, int p_iStatus, string p_strSource, string p_strComponent, string p_strDescription)
        {
            string l_strUser = ActingUserCode;
            UmDb.Exec(ActiveConnection,
                "INSERT INTO UM_AUDIT (DATETIME, AUDIT_TYPE, CATEGORY, EVENTSTATUS, WORKGROUP, SOURCE, COMPONENT, UMAPI_USER, USERNAME, COMPUTER, DESCRIPTION) VALUES (?, ?, ?, ?, ?, ?, ?, ?, ?, ?, ?)",
                DateTime.Now, p_iType, p_strCategory, p_iStatus, Workgroup, p_strSource ?? "", p_strComponent ?? "", l_strUser, Environment.UserName, Environment.MachineName, p_strDescription ?? "");
        }

        private void Log(int p_iStatus, string p_strMessage)
        {
            Write(m_iType, m_strCategory, p_iStatus, "UMAPI", "", p_strMessage);
        }

        public void AddSystemErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddSystemInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtaccErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtaccInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtintraErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtintraInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtopeErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtopeInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtimpErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtimpInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtmonErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtmonInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtexpErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtexpInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtrptErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtrptInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtdelErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtdelInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtgrpErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtgrpInfoLog(string p_strMessage) { Log(1, p_strMessage); }
        public void AddStmtstatusErrorLog(string p_strMessage) { Log(0, p_strMessage); }
        public void AddStmtstatusInfoLog(string p_strMessage) { Log(1, p_strMessage); }

        /// <summary>Functional audit: the category gives the audit type.</summary>
        public void AddLog(eAuditCategory p_eCategory, eAuditState p_eState, string p_strMessage)
        {
            Write((int)p_eCategory, p_eCategory.ToString(), (int)p_eState, "UMAPI", "", p_strMessage);
        }

        /// <summary>Information written by an application (product, component).</summary>
        public void AddApplicationInfoLog(string p_strProduct, string p_strComponent, string p_strMessage)
        {
            Write(AUDIT_APPLICATION, "Application", 1, p_strProduct, p_strComponent, p_strMessage);
        }

        /// <summary>WHERE clause (with its values) of the rows of an audit type matching the filters.</summary>
        private string Where(int p_iType, List<Filter> p_lstFilters, List<object> p_lstArgs)
        {
            StringBuilder l_sb = new StringBuilder(" WHERE AUDIT_TYPE = ?");
            p_lstArgs.Add(p_iType);
            foreach (Filter l_oFilter in p_lstFilters ?? new List<Filter>())
            {
                if (l_oFilter == null || string.IsNullOrEmpty(l_oFilter.name) || l_oFilter.value == null) continue;
                string l_strName = l_oFilter.name.ToUpperInvariant();
                switch (l_strName)
                {
                    case "DATEFROM":
                        l_sb.Append(" AND DATETIME >= ?");
                        p_lstArgs.Add(DateTime.ParseExact(l_oFilter.value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    case "DATETO":
                        l_sb.Append(" AND DATETIME < ?");
                        p_lstArgs.Add(DateTime.ParseExact(l_oFilter.value, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture).AddDays(1));
                        break;
                    case "EVENTSTATUS":
                        l_sb.Append(" AND EVENTSTATUS = ?");
                        p_lstArgs.Add(int.Parse(l_oFilter.value));
                        break;
                    case "DESCRIPTION":
                        l_sb.Append(" AND DESCRIPTION LIKE ?");
                        p_lstArgs.Add("%" + l_oFilter.value + "%");
                        break;
                    default:
                        if (Array.IndexOf(s_arrColumns, l_strName) < 0)
                            throw new UMAPIException(string.Format("Unknown audit filter '{0}'.", l_oFilter.name));
                        l_sb.Append(" AND " + l_strName + " = ?");
                        p_lstArgs.Add(l_oFilter.value);
                        break;
                }
            }
            return l_sb.ToString();
        }

        /// <summary>
        /// One page of the audit rows of a type matching the filters, sorted; returns the number of
        /// matching rows. With p_bSearchData the distinct values of the search lists are given too.
        /// </summary>
        public int ReadAudit(int p_iType, List<Filter> p_lstFilters, bool p_bSearchData, string p_strSortedColumn, string p_strSortOrder, int p_iPage, int p_iPageSize,
            ref List<string> p_lstColumns, ref List<object[]> p_lstAudits, ref List<string> p_lstCategory, ref List<string> p_lstWorkgroup, ref List<string> p_lstSource,
            ref List<string> p_lstComponent, ref List<string> p_lstUmapiUser, ref List<string> p_lstUserName, ref List<string> p_lstComputer)
        {
            List<object> l_lstArgs = new List<object>();
            string l_strWhere = Where(p_iType, p_lstFilters, l_lstArgs);
            string l_strSort = (p_strSortedColumn ?? "DATETIME").ToUpperInvariant();
            if (Array.IndexOf(s_arrColumns, l_strSort) < 0) l_strSort = "DATETIME";
            string l_strOrder = string.Equals(p_strSortOrder, "ASC", StringComparison.OrdinalIgnoreCase) ? "ASC" : "DESC";
            int l_iSize = p_iPageSize > 0 ? p_iPageSize : 1000;
            int l_iOffset = Math.Max(0, p_iPage - 1) * l_iSize;

            p_lstColumns.AddRange(s_arrColumns);
            foreach (Dictionary<string, object> l_oRow in UmDb.Query(ActiveConnection,
                "SELECT " + string.Join(", ", s_arrColumns) + " FROM UM_AUDIT" + l_strWhere + " ORDER BY " + l_strSort + " " + l_strOrder + ", ID " + l_strOrder + " LIMIT " + l_iSize + " OFFSET " + l_iOffset, l_lstArgs.ToArray()))
                p_lstAudits.Add(s_arrColumns.Select(c => l_oRow[c]).ToArray());

            if (p_bSearchData)
            {
                List<string>[] l_arrLists = { p_lstCategory, p_lstWorkgroup, p_lstSource, p_lstComponent, p_lstUmapiUser, p_lstUserName, p_lstComputer };
                string[] l_arrCols = { "CATEGORY", "WORKGROUP", "SOURCE", "COMPONENT", "UMAPI_USER", "USERNAME", "COMPUTER" };
                for (int i = 0; i < l_arrCols.Length; i++)
                    foreach (Dictionary<string, object> l_oRow in UmDb.Query(ActiveConnection, "SELECT DISTINCT " + l_arrCols[i] + " AS V FROM UM_AUDIT WHERE AUDIT_TYPE = ? ORDER BY 1", p_iType))
                        l_arrLists[i].Add(UmDb.Str(l_oRow, "V"));
            }
            return EventsCount(p_iType, p_lstFilters);
        }

        public int EventsCount(int p_iType, List<Filter> p_lstFilters)
        {
            List<object> l_lstArgs = new List<object>();
            string l_strWhere = Where(p_iType, p_lstFilters, l_lstArgs);
            return Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_AUDIT" + l_strWhere, l_lstArgs.ToArray()));
        }

        public void EventsDelete(int p_iType, List<Filter> p_lstFilters)
        {
            List<object> l_lstArgs = new List<object>();
            string l_strWhere = Where(p_iType, p_lstFilters, l_lstArgs);
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_AUDIT_EVENT_DATA WHERE AUDIT_ID IN (SELECT ID FROM UM_AUDIT" + l_strWhere + ")", l_lstArgs.ToArray());
            UmDb.Exec(ActiveConnection, "DELETE FROM UM_AUDIT" + l_strWhere, l_lstArgs.ToArray());
        }

        /// <summary>The matching rows as CSV (UTF-8, ';' separated, header line first).</summary>
        public void EventsExport(int p_iType, List<Filter> p_lstFilters, ref MemoryStream p_oStream)
        {
            List<object> l_lstArgs = new List<object>();
            string l_strWhere = Where(p_iType, p_lstFilters, l_lstArgs);
            StringBuilder l_sb = new StringBuilder(string.Join(";", s_arrColumns)).Append("\r\n");
            foreach (Dictionary<string, object> l_oRow in UmDb.Query(ActiveConnection, "SELECT " + string.Join(", ", s_arrColumns) + " FROM UM_AUDIT" + l_strWhere + " ORDER BY DATETIME, ID", l_lstArgs.ToArray()))
                l_sb.Append(string.Join(";", s_arrColumns.Select(c => "\"" + UmDb.Str(l_oRow, c).Replace("\"", "\"\"") + "\""))).Append("\r\n");
            if (p_oStream == null) p_oStream = new MemoryStream();
            byte[] l_arrBytes = Encoding.UTF8.GetBytes(l_sb.ToString());
            p_oStream.Write(l_arrBytes, 0, l_arrBytes.Length);
            p_oStream.Position = 0;
        }

        /// <summary>Details of a database event (script run): the UM_AUDIT_EVENT_DATA values of the row.</summary>
        public void ReadAuditDetails(long p_lId, ref string p_strName, ref string p_strSize, ref string p_strInterpreter, ref string p_strProvider, ref string p_strVersion,
            ref string p_strSource, ref string p_strLog, ref string p_strScript)
        {
            if (Convert.ToInt32(UmDb.Scalar(ActiveConnection, "SELECT COUNT(*) FROM UM_AUDIT WHERE ID = ?", p_lId)) == 0)
                throw new UMAPIException(string.Format("No audit event {0}.", p_lId));
            Dictionary<string, string> l_dic = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Dictionary<string, object> l_oRow in UmDb.Query(ActiveConnection, "SELECT DATA_NAME, DATA_VALUE FROM UM_AUDIT_EVENT_DATA WHERE AUDIT_ID = ?", p_lId))
                l_dic[UmDb.Str(l_oRow, "DATA_NAME")] = UmDb.Str(l_oRow, "DATA_VALUE");
            Func<string, string> l_fGet = n => { string v; return l_dic.TryGetValue(n, out v) ? v : ""; };
            p_strName = l_fGet("NAME");
            p_strSize = l_fGet("SIZE");
            p_strInterpreter = l_fGet("INTERPRETER");
            p_strProvider = l_fGet("PROVIDER");
            p_strVersion = l_fGet("VERSION");
            p_strSource = l_fGet("SOURCE");
            p_strLog = l_fGet("LOG");
            p_strScript = l_fGet("SCRIPT");
        }
    }
}
