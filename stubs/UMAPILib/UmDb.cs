// Stand-in for the data access inside the UMAPILib COM library: the UM_* tables are read and written
// through the ADODB stand-in. The UM database (UM_WORKGROUP: workgroup code -> connection string of
// the workgroup's database) is reached through the appSettings key "umapiconnection" or the
// environment variable UMAPI_CONNECTION; the other UM_* tables live in each workgroup's database.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace UMAPILib
{
    internal static class UmDb
    {
        internal const string DefaultConnection = "Provider=SQLOLEDB;Data Source=127.0.0.1;Initial Catalog=backend;User ID=backend;Password=backend";

        internal static string UmConnection
        {
            get
            {
                string l_str = null;
                try { l_str = ConfigurationManager.AppSettings["umapiconnection"]; } catch (ConfigurationErrorsException) { }
                if (string.IsNullOrEmpty(l_str)) l_str = Environment.GetEnvironmentVariable("UMAPI_CONNECTION");
                return string.IsNullOrEmpty(l_str) ? DefaultConnection : l_str;
            }
        }

        /// <summary>Connection string of the workgroup's database, as UM_WORKGROUP holds it.</summary>
        internal static string WorkgroupConnection(string p_strWorkgroup)
        {
            if (string.IsNullOrEmpty(p_strWorkgroup))
                throw new UMAPIException("Workgroup is not defined.");
            object l_o = Scalar(UmConnection, "SELECT CONNECTION FROM UM_WORKGROUP WHERE WORKGROUP = ?", p_strWorkgroup);
            if (l_o == null)
                throw new UMAPIException(string.Format("Unknown workgroup '{0}'.", p_strWorkgroup));
            return (string)l_o;
        }

        internal static List<Dictionary<string, object>> Query(string p_strCnx, string p_strSql, params object[] p_arrArgs)
        {
            List<Dictionary<string, object>> l_lst = new List<Dictionary<string, object>>();
            ADODB.Connection l_oCnx = new ADODB.Connection();
            l_oCnx.Open(p_strCnx, "", "", -1);
            try
            {
                ADODB.Command l_oCmd = new ADODB.Command();
                l_oCmd.ActiveConnection = l_oCnx;
                l_oCmd.CommandText = p_strSql;
                object l_oAffected;
                ADODB.Recordset l_oRs = l_oCmd.Execute(out l_oAffected, p_arrArgs ?? new object[0]);
                while (l_oRs != null && !l_oRs.EOF)
                {
                    Dictionary<string, object> l_oRow = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < l_oRs.Fields.Count; i++)
                    {
                        object l_oValue = l_oRs.Fields[i].Value;
                        l_oRow[l_oRs.Fields[i].Name] = l_oValue is DBNull ? null : l_oValue;
                    }
                    l_lst.Add(l_oRow);
                    l_oRs.MoveNext();
                }
            }
            finally
            {
                l_oCnx.Close();
            }
            return l_lst;
        }

        internal static object Scalar(string p_strCnx, string p_strSql, params object[] p_arrArgs)
        {
            List<Dictionary<string, object>> l_lst = Query(p_strCnx, p_strSql, p_arrArgs);
            if (l_lst.Count == 0) return null;
            foreach (object l_o in l_lst[0].Values) return l_o;
            return null;
        }

        internal static int Exec(string p_strCnx, string p_strSql, params object[] p_arrArgs)
        {
            ADODB.Connection l_oCnx = new ADODB.Connection();
            l_oCnx.Open(p_strCnx, "", "", -1);
            try
            {
                ADODB.Command l_oCmd = new ADODB.Command();
                l_oCmd.ActiveConnection = l_oCnx;
                l_oCmd.CommandText = p_strSql;
                object l_oAffected;
                l_oCmd.Execute(out l_oAffected, p_arrArgs ?? new object[0], (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                return Convert.ToInt32(l_oAffected);
            }
            finally
            {
                l_oCnx.Close();
            }
        }

        internal static string Str(Dictionary<string, object> p_oRow, string p_strCol)
        {
            object l_o;
            return p_oRow.TryGetValue(p_strCol, out l_o) && l_o != null ? Convert.ToString(l_o, System.Globalization.CultureInfo.InvariantCulture) : "";
        }

        internal static int Int(Dictionary<string, object> p_oRow, string p_strCol)
        {
            object l_o;
            return p_oRow.TryGetValue(p_strCol, out l_o) && l_o != null ? Convert.ToInt32(l_o) : 0;
        }

        internal static DateTime Date(Dictionary<string, object> p_oRow, string p_strCol)
        {
            object l_o;
            return p_oRow.TryGetValue(p_strCol, out l_o) && l_o is DateTime ? (DateTime)l_o : DateTime.MinValue;
        }

        internal static object DbDate(DateTime p_d)
        {
            return p_d == DateTime.MinValue ? null : (object)p_d;
        }

        /// <summary>Value of a UM_PARAMS row of the workgroup's database, or null.</summary>
        internal static string GetParam(string p_strCnx, string p_strName)
        {
            object l_o = Scalar(p_strCnx, "SELECT PARAM_VALUE FROM UM_PARAMS WHERE PARAM_NAME = ?", p_strName);
            return l_o == null ? null : Convert.ToString(l_o);
        }

        internal static void SetParam(string p_strCnx, string p_strName, string p_strValue)
        {
            if (Exec(p_strCnx, "UPDATE UM_PARAMS SET PARAM_VALUE = ? WHERE PARAM_NAME = ?", p_strValue, p_strName) == 0
                && GetParam(p_strCnx, p_strName) == null)
                Exec(p_strCnx, "INSERT INTO UM_PARAMS (PARAM_NAME, PARAM_VALUE) VALUES (?, ?)", p_strName, p_strValue);
        }

        /// <summary>Raises the data version read by the rights caches after a change of users, profiles, sites or rights.</summary>
        internal static void BumpDataVersion(string p_strCnx)
        {
            int l_i;
            int.TryParse(GetParam(p_strCnx, "DATAVERSION"), out l_i);
            SetParam(p_strCnx, "DATAVERSION", (l_i + 1).ToString());
        }
    }
}
