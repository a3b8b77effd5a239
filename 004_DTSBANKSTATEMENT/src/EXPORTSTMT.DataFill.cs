/*
 * Copies one stored setting row into the matching field of an ExportData object. The row's
 * RPTDATANAME value picks the target field and which typed column (TSHORT, TDATETIME or TVARCHAR)
 * holds its value. Numbers and dates are turned into culture-independent strings, and repeating
 * keys add to lists. Rows with a key that no case matches are ignored.
 */
using System;
using System.Xml.Serialization;
using DORTAREN;
using Newtonsoft.Json;
using Sage.SCDTSCommonLib;
using System.Web;

namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {



        /// <summary>
        /// Fills at most one field per call, so a caller must call it once for each row to build
        /// the full object. For scalar keys, a second row with the same key overwrites the earlier
        /// value, so the last row read wins.
        /// </summary>
        private static void m_FillExportData(ExportData p_oExportData, ADODB.Recordset p_oRs)
        {
            // The key match is exact and case-sensitive, so a name differing only in case or
            // spacing falls through without changing anything.
            switch ((string)p_oRs["RPTDATANAME"])
            {
                case "IMPPERTYP":
                    // The (short) cast unboxes the column value, which must be exactly a boxed
                    // Int16; a null, DBNull or differently typed value throws instead of producing
                    // a string. A stored 7 becomes "7" and -1 becomes "-1".
                    p_oExportData.imppertyp = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "CURIMPPERVAL":
                    p_oExportData.curimpperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXIMPDATEFROM":
                    // The invariant culture with "yyyy-MM-dd" gives a four-digit year and
                    // zero-padded month and day, whatever the machine's regional settings. The
                    // time of day is dropped.
                    p_oExportData.fiximpdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXIMPDATETO":
                    p_oExportData.fiximpdateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "CUROPEDATEPERVAL":
                    p_oExportData.curopedateperval = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "FIXOPEDATEDATEFROM":
                    p_oExportData.fixopedatedatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "FIXOPEDATEDATETO":
                    p_oExportData.fixopedatedateto = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "ONLYNOTEXPORTED":
                    p_oExportData.onlynotexported = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXPPUBPRIV":
                    p_oExportData.exppubpriv = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "ALLACCOUNTS":
                    p_oExportData.allaccounts = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "ACCOUNT":
                    // Each ACCOUNT row appends one entry instead of replacing the list, so several
                    // rows build up a multi-account selection. The raw column value is added
                    // unconverted, and duplicates are not filtered here.
                    p_oExportData.accounts.Add(p_oRs["TVARCHAR"]);
                    break;
                case "ALLBANKS":
                    p_oExportData.allbanks = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "BANK":
                    // BANK rows accumulate the same way as ACCOUNT rows.
                    p_oExportData.banks.Add(p_oRs["TVARCHAR"]);
                    break;
                case "FIELD":
                    // FIELD rows also accumulate, and entries keep the order in which rows are
                    // read.
                    p_oExportData.fields.Add(p_oRs["TVARCHAR"]);
                    break;
                case "EXECDATEFROM":
                    p_oExportData.execdatefrom = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "EXECDATETO":
                    // This key reads the short column and stores a number string, unlike
                    // EXECDATETODATE below, which reads the date column.
                    p_oExportData.execdateto = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXECDATETODATE":
                    p_oExportData.execdatetodate = ((DateTime)p_oRs["TDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    break;
                case "EXECDATETONB":
                    p_oExportData.execdatetonb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "EXECTIME":
                    // The text value is assigned as read, with no conversion or trimming.
                    p_oExportData.exectime = p_oRs["TVARCHAR"];
                    break;
                case "PERIODTYPE":
                    p_oExportData.periodtype = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODDAY":
                    p_oExportData.periodday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODDAYNB":
                    p_oExportData.perioddaynb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKNB":
                    p_oExportData.periodweeknb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                // Each weekday has its own key and field, so every day flag is set independently
                // from its own row. A day with no row leaves its field unchanged.
                case "PERIODWEEKMONDAY":
                    p_oExportData.periodweekmonday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKTUESDAY":
                    p_oExportData.periodweektuesday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKWEDNESDAY":
                    p_oExportData.periodweekwednesday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKTHURSDAY":
                    p_oExportData.periodweekthursday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKFRIDAY":
                    p_oExportData.periodweekfriday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKSATURDAY":
                    p_oExportData.periodweeksaturday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODWEEKSUNDAY":
                    p_oExportData.periodweeksunday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                // The PERIODMONTH keys below follow the same short-to-string conversion.
                case "PERIODMONTH":
                    p_oExportData.periodmonth = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHNUMDAY":
                    p_oExportData.periodmonthnumday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHNUMNB":
                    p_oExportData.periodmonthnumnb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKPOS":
                    p_oExportData.periodmonthrankpos = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKDAY":
                    p_oExportData.periodmonthrankday = ((short)p_oRs["TSHORT"]).ToString();
                    break;
                case "PERIODMONTHRANKNB":
                    p_oExportData.periodmonthranknb = ((short)p_oRs["TSHORT"]).ToString();
                    break;
            }
        }
    }
}
