/*
 * Copies the current recordset row into a Report, turning numeric columns into strings and the
 * status into a flag, and reads the last generation date only on request.
 */
using System;

namespace DTSBANKSTATEMENT
{
    public partial class REPORTSTMT  // Bank Stmt
    {

        #region "CRE"
        /// <summary>
        /// Only RPTLCID and RPTLASTGENDATE are checked for DBNull; every other column is cast
        /// directly to its expected type.
        /// </summary>
        private static void m_FillReport(Report p_oReport, ADODB.Recordset p_oRs, bool bGetLastGenDate = false)
        {
            p_oReport.elmntid = (long)p_oRs["RPTID"];
            p_oReport.lastactionuser = (string)p_oRs["RPTUSERCODE"];
            p_oReport.origin = ((string)p_oRs["RPTVPNAME"]).Trim();
            p_oReport.foruser = (string)p_oRs["RPTRUNUSERCODE"];
            // A missing locale id falls back to "1033".
            p_oReport.language = ((object)p_oRs["RPTLCID"] != System.DBNull.Value ? ((int)p_oRs["RPTLCID"]).ToString() : "1033");
            p_oReport.type = ((int)p_oRs["RPTTYPE"]).ToString();
            p_oReport.subtype = ((int)p_oRs["RPTSUBTYPE"]).ToString();
            p_oReport.name = (string)p_oRs["RPTNAME"];
            p_oReport.title = (string)p_oRs["RPTTITLE"];
            p_oReport.format = ((int)p_oRs["RPTFORMAT"]).ToString();
            // Only status 1 counts as active; any other value gives false.
            p_oReport.active = ((int)p_oRs["RPTSTATUS"]) == 1;
            // When the flag is false, lastgendate keeps whatever value it had; a DBNull date sets
            // it to null.
            if (bGetLastGenDate)
                p_oReport.lastgendate = ((object)p_oRs["RPTLASTGENDATE"] != System.DBNull.Value ? DateTime.Parse((p_oRs["RPTLASTGENDATE"]).ToString()).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture) : null);
        }
        #endregion
    }
}
