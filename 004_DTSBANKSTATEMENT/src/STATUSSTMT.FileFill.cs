/*
 * Copies one status-message row of an ADODB recordset into a StatusFile object, trimming text
 * columns and turning database nulls into empty strings, zero or -1, depending on the field.
 */
using System;
using System.Xml.XPath;
using ADODB;
using DORTAREN;
using Sage.SCDTSCommonLib;
using UMAPILib;

namespace DTSBANKSTATEMENT
{
    public partial class STATUSSTMT
    {
        private static void m_FillStatusFile(DTSBANKSTATEMENT.STATUSSTMT.StatusFile p_oStatusFile, Recordset p_oRs, System.Globalization.CultureInfo culture)
        {
            // IDMES, VPNAME and CREATIONDATETIME are cast with no DBNull check, so the row must
            // hold values for them.
            p_oStatusFile.idmes = ((int)p_oRs["IDMES"]).ToString();
            p_oStatusFile.origin = ((string)p_oRs["VPNAME"]).Trim();
            p_oStatusFile.bank = p_oRs["MESSAGEBIC"];
            p_oStatusFile.libbank = (!DBNull.Value.Equals(p_oRs["BANKDESC"])) ? ((string)p_oRs["BANKDESC"]).Trim() : "";
            p_oStatusFile.msgid = p_oRs["MESSAGEIDENTIFICATION"];
            p_oStatusFile.status = (!DBNull.Value.Equals(p_oRs["GROUPSTATUS"])) ? ((string)p_oRs["GROUPSTATUS"]).Trim() : "";
            p_oStatusFile.reference = p_oRs["ORIGINALMESSAGEIDENTIFICATION"];
            // The "d" format gives the short date pattern of the supplied culture, not the
            // thread's culture.
            p_oStatusFile.statusdate = ((DateTime)p_oRs["CREATIONDATETIME"]).ToString("d", culture);
            p_oStatusFile.reffile = p_oRs["ORIGINALMESSAGENAMEIDENTIFICAT"];
            // A null original count becomes -1, which keeps it apart from a real count of zero.
            p_oStatusFile.refnbtrn = !DBNull.Value.Equals(p_oRs["ORIGINALNUMBEROFTRANSACTIONS"]) ? (int)(p_oRs["ORIGINALNUMBEROFTRANSACTIONS"]) : -1;
            p_oStatusFile.statusreasoncode = (!DBNull.Value.Equals(p_oRs["REASONCODE"])) ? ((string)p_oRs["REASONCODE"]).Trim() : "";
            string w_originator = (!DBNull.Value.Equals(p_oRs["ORIGINATORNAME"])) ? ((string)p_oRs["ORIGINATORNAME"]).Trim() : "";
            string w_originatorid = (!DBNull.Value.Equals(p_oRs["ORIGINATORID"])) ? ((string)p_oRs["ORIGINATORID"]).Trim() : "";
            // With both parts present this gives "A / 7"; with one, it gives that part alone; with
            // neither, an empty string.
            p_oStatusFile.statusorigin = (w_originator != "" && w_originatorid != "") ? w_originator + " / " + w_originatorid : w_originator + w_originatorid;
            p_oStatusFile.statusinfos = (!DBNull.Value.Equals(p_oRs["ADDITIONALINFORMATION"])) ? ((string)p_oRs["ADDITIONALINFORMATION"]).Trim() : "";
            // Here a missing count becomes zero.
            p_oStatusFile.nbrem = (!DBNull.Value.Equals(p_oRs["NBREM"])) ? (int)p_oRs["NBREM"] : 0;
            p_oStatusFile.nbtrn = (!DBNull.Value.Equals(p_oRs["NBTRN"])) ? (int)p_oRs["NBTRN"] : 0;
        }

        }
}
