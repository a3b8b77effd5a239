/*
 * Copies report settings out of ADODB recordset rows into report objects. m_FillExpRpt maps the
 * columns of one header row onto an ExpRptCommon. m_FillRptData and m_FillDelData each read one
 * name/value row: RPTDATANAME picks the target field, and the value comes from the typed column
 * that suits it (TSHORT, TDATETIME or TVARCHAR). Each call handles only the recordset's current
 * row, so a whole setting set is built by calling once per row on the same target object.
 */
using System;
using System.Data;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Globalization;
using System.Data.SqlClient;
using System.Net.Http.Headers;
using ADODB;
using UMAPILib;
using DORTAREN;


namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// Reads the recordset's current row only and never moves it. The direct casts expect
        /// non-NULL values of exactly the cast type; anything else throws InvalidCastException.
        /// </summary>
        private void m_FillExpRpt(ref ExpRptCommon p_oExpRptCommon, ref Recordset p_oRs)
        {
            p_oExpRptCommon.rptid = (long)p_oRs["RPTID"];
            p_oExpRptCommon.lastactionuser = p_oRs["RPTUSERCODE"];
            p_oExpRptCommon.origin = p_oRs["RPTVPNAME"].Trim();
            p_oExpRptCommon.foruser = p_oRs["RPTRUNUSERCODE"];
            p_oExpRptCommon.type = (int)p_oRs["RPTTYPE"];
            p_oExpRptCommon.subtype = (int)p_oRs["RPTSUBTYPE"];
            p_oExpRptCommon.name = p_oRs["RPTNAME"];
            p_oExpRptCommon.title = p_oRs["RPTTITLE"];
            p_oExpRptCommon.format = (int)p_oRs["RPTFORMAT"];
            // RPTLCID is the only nullable column handled here: a NULL falls back to 1033, and any
            // other value is cast to int.
            p_oExpRptCommon.lcid = (!(Convert.IsDBNull(p_oRs["RPTLCID"]))) ?
                (int)p_oRs["RPTLCID"] :
                1033;
            // Only a status of exactly 1 counts as active; 0, 2 or any other value gives false.
            p_oExpRptCommon.active = (int)p_oRs["RPTSTATUS"] == 1;
        }

        /// <summary>
        /// Fills at most one field per call from a single name/value row. The short values become
        /// plain digit strings, so 3 is stored as "3".
        /// </summary>
        private void m_FillRptData(RptData p_oRptData, Recordset p_oRs)
        {
            // A name that matches no case is ignored, and the row leaves the object unchanged.
            switch ((string)p_oRs["RPTDATANAME"])
            {
                case "IMPPERTYP":
                    p_oRptData.imppertyp = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "CURIMPPERVAL":
                    p_oRptData.curimpperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROM":
                    // The date is formatted with the invariant culture as four-digit year, month
                    // and day joined by hyphens. The text therefore does not depend on the
                    // thread's regional settings.
                    p_oRptData.fiximpdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETO":
                    p_oRptData.fiximpdateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "ALLACCOUNTS":
                    p_oRptData.allaccounts = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "ACCOUNT":
                    // ACCOUNT is the only name that accumulates. The list is created on the first
                    // ACCOUNT row, and each further row appends to it, so three ACCOUNT rows give
                    // three entries in row order. Duplicate account values are kept.
                    if (p_oRptData.accounts == null)
                        p_oRptData.accounts = new List<string>();
                    p_oRptData.accounts.Add(p_oRs["TVARCHAR"]);
                    break;
                case "GROUP":
                    p_oRptData.group = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SUBGROUP":
                    p_oRptData.subgroup = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SORT1":
                    p_oRptData.sort1 = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SORT2":
                    p_oRptData.sort2 = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "SORT3":
                    p_oRptData.sort3 = ((short)p_oRs["TSHORT"]).ToString();
                    break;
            }
        }

        /// <summary>
        /// Follows the same one-row pattern as m_FillRptData. It adds the OPE-suffixed period and
        /// date names and has no group or sort names.
        /// </summary>
        private void m_FillDelData(DelData p_oDelData, Recordset p_oRs)
        {
            switch ((string)p_oRs["RPTDATANAME"])
            {
                case "IMPPERTYP":
                    p_oDelData.imppertyp = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "CURIMPPERVAL":
                    p_oDelData.curimpperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROM":
                    p_oDelData.fiximpdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETO":
                    p_oDelData.fiximpdateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "CURIMPPERVALOPE":
                    p_oDelData.curimppervalope = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROMOPE":
                    p_oDelData.fiximpdatefromope = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETOOPE":
                    p_oDelData.fiximpdatetoope = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "ALLACCOUNTS":
                    p_oDelData.allaccounts = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "ACCOUNT":
                    if (p_oDelData.accounts == null)
                        p_oDelData.accounts = new List<string>();
                    // Appends to the list created just above, or to the list left by an earlier
                    // call on the same DelData.
                    p_oDelData.accounts.Add(p_oRs["TVARCHAR"]);
                    break;
            }
        }




    }



}
