/*
 * Copies one recordset row into an ExportData object. The row's RPTDATANAME decides which member
 * is set, and the value is read from the column that matches its type: TSHORT, TDATETIME or
 * TVARCHAR. Every value is stored as text. Scalar members are overwritten, so if a name repeats,
 * the last row wins. ACCOUNT and FIELD rows add to lists instead, so one ExportData can gather
 * many rows.
 */
using System;
using System.Collections.Generic;


namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        private static void m_FillExportData(ExportData p_oExportData, ADODB.Recordset p_oRs)
        {
            // A name not listed here matches no case and leaves p_oExportData unchanged.
            switch ((string)p_oRs["RPTDATANAME"])
            {
                case "IMPPERTYP":
                    // The short is stored as decimal text, so 3 becomes "3".
                    p_oExportData.imppertyp = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "CURIMPPERVAL":
                    p_oExportData.curimpperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROM":
                    // The invariant culture and fixed pattern keep the text independent of the
                    // machine's culture settings.
                    p_oExportData.fiximpdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETO":
                    p_oExportData.fiximpdateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "CUROPEDATEPERVAL":
                    p_oExportData.curopedateperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "ONLYNOTEXPORTED":
                    p_oExportData.onlynotexported = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXOPEDATEDATEFROM":
                    p_oExportData.fixopedatedatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXOPEDATEDATETO":
                    p_oExportData.fixopedatedateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "ALLACCOUNTS":
                    p_oExportData.allaccounts = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "ACCOUNT":
                    // The list is created on the first ACCOUNT row. Later rows append to it in row
                    // order, and duplicates are kept.
                    if (p_oExportData.accounts == null)
                        p_oExportData.accounts = new List<string>();
                    p_oExportData.accounts.Add((string)p_oRs["TVARCHAR"]);
                    break;
                case "FIELD":
                    if (p_oExportData.fields == null)
                        p_oExportData.fields = new List<string>();
                    p_oExportData.fields.Add((string)p_oRs["TVARCHAR"]);
                    break;
            }
        }
    }
}
