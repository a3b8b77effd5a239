/*
 * Exports bank entries created after a last-run timestamp to a JSON file, for one of two kinds of
 * data. The single method opens an ADO connection taken from the logged-in user and runs the SQL
 * query for the requested kind. It streams each result row as one object into a "datalist" array,
 * which it builds by hand through a StreamWriter. Text fields are escaped with
 * JavaScriptStringEncode, dates are written as yyyy-MM-dd and amounts use the invariant culture,
 * and every value is written as a JSON string. If the type is unknown, the timestamp fails to
 * parse or a query fails, the method closes any open connection and rethrows.
 */
using System;
using System.IO;
using UMAPILib;
using Newtonsoft.Json;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        /// <summary>
        /// p_strType must be "PRELEV" or "CREDIT", and p_strLastrun must parse under the invariant
        /// culture. StreamWriter(path) creates the file or overwrites an existing one before any
        /// query runs.
        /// </summary>
        public void OperationGetDataToCtrl(UMAPIUser p_oLoggedUser, string p_strFilePath, string p_strLastrun, string p_strType)
        {
            ADODB.Connection oConn;
            ADODB.Command oCom;
            ADODB.Recordset ors;
            object vAffectedRows = System.Type.Missing;

            oConn = new ADODB.Connection();
            oCom = new ADODB.Command();
            ors = new ADODB.Recordset();

            try
            {
                // The command is bound to this connection, so every Execute below runs on the
                // user's active connection string.
                oConn.Open(p_oLoggedUser.ActiveConnection);
                oCom.ActiveConnection = oConn;
                // nb counts the objects written in the PRELEV branch, and only decides whether a
                // comma goes before the next object.
                int nb = 0;
                // The using block disposes the writer even when an exception escapes, so a failed
                // run leaves a file that holds only the text written up to that point.
                using (StreamWriter w = new StreamWriter(p_strFilePath))
                {
                    // The root object and array opened here are closed only at the end of the
                    // success path; everything in between is comma-separated objects.
                    w.Write("{\"datalist\":[");
                    if (p_strType == "PRELEV")
                    {
                        // The parsed timestamp is reformatted with millisecond precision into an
                        // ODBC {ts '...'} literal, so the strict ">" on DATECREA compares with the
                        // same precision the caller supplied.
                        string strLastrun = DateTime.Parse(p_strLastrun, System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        // Returns one row per entry detail of notification entries whose
                        // BTCINTERNE starts with the given prefix. CNT counts all details of the
                        // row's entry. CNTMDTE counts only the details of that entry that share
                        // this row's MANDATEID and CREDITORID, so two details with the same
                        // mandate and creditor both report 2.
                        oCom.CommandText = "SELECT " +
                            "(SELECT COUNT(*) FROM DTSACCTNTF_ENTRYDETAILS T1 WHERE T1.IDENTRY = DTSACCTNTF_ENTRY.IDENTRY) AS CNT, " +
                            "(SELECT COUNT(*) FROM DTSACCTNTF_ENTRYDETAILS T2 WHERE T2.IDENTRY = DTSACCTNTF_ENTRY.IDENTRY AND T2.MANDATEID = DTSACCTNTF_ENTRYDETAILS.MANDATEID AND T2.CREDITORID = DTSACCTNTF_ENTRYDETAILS.CREDITORID) AS CNTMDTE, " +
                            "DTSACCTNTF_NOTIFICATION.LOCALACCOUNTID," +
                            "DTSACCTNTF_NOTIFICATION.CREATIONDATETIME," +
                            "DTSACCTNTF_NOTIFICATION.NOTIFICATIONID," +
                            "DTSACCTNTF_ENTRYDETAILS.MANDATEID," +
                            "DTSACCTNTF_ENTRYDETAILS.CREDITORID," +
                            "DTSACCTNTF_ENTRYDETAILS.ENDTOENDID," +
                            "DTSACCTNTF_ENTRY.AMOUNT," +
                            "DTSACCTNTF_ENTRYDETAILS.INSTRUCTEDAMOUNT," +
                            "DTSACCTNTF_ENTRY.CURRENCY," +
                            "DTSACCTNTF_ENTRY.ACCOUNTSERVICERREFERENCE AS ENTRYACCOUNTSERVICERREFERENCE," +
                            "DTSACCTNTF_ENTRYDETAILS.ACCOUNTSERVICERREFERENCE AS ENTRYDETAILSACCOUNTSERVICERREFERENCE," +
                            "DTSACCTNTF_ENTRY.BOOKINGDATETIME " +
                            "FROM DTSACCTNTF_NOTIFICATION,DTSACCTNTF_ENTRY,DTSACCTNTF_ENTRYDETAILS " +
                            "where DTSACCTNTF_NOTIFICATION.IDNTF = DTSACCTNTF_ENTRY.IDNTF AND DTSACCTNTF_ENTRY.IDENTRY = DTSACCTNTF_ENTRYDETAILS.IDENTRY " +
                            "AND DTSACCTNTF_ENTRY.BTCINTERNE LIKE '00060009%' " +
                        "AND DTSACCTNTF_ENTRY.DATECREA > {ts '" + strLastrun + "'}";
                        ors = oCom.Execute(out vAffectedRows);

                        while (!(ors.EOF))
                        {
                            // These are direct unboxing casts, so the provider must return the
                            // COUNT values as Int32; any other numeric type throws
                            // InvalidCastException.
                            int iNbDet = (int)ors["CNT"];
                            int iDetValid = (int)ors["CNTMDTE"];
                            // A DBNull column becomes an empty string. Otherwise the value is cast
                            // to string and JavaScript-escaped, so quotes, backslashes and control
                            // characters cannot break the hand-built JSON.
                            string strLocalAccId = (object)ors["LOCALACCOUNTID"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["LOCALACCOUNTID"]);
                            string ConvCreationTime = (object)ors["CREATIONDATETIME"] == DBNull.Value ? "" : Convert.ToDateTime(ors["CREATIONDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                            string NotificationId = (object)ors["NOTIFICATIONID"] == DBNull.Value ? "" : Convert.ToInt64(ors["NOTIFICATIONID"]).ToString();
                            string strManId = (object)ors["MANDATEID"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["MANDATEID"]);
                            string strCreaId = (object)ors["CREDITORID"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["CREDITORID"]);
                            string strEndtoend = (object)ors["ENDTOENDID"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["ENDTOENDID"]);
                            // The invariant culture keeps "." as the decimal separator whatever
                            // the server locale, so a value of 1234.5 is always written as
                            // "1234.5".
                            string svAmountOps = (object)ors["AMOUNT"] == DBNull.Value ? "" : Convert.ToDecimal(ors["AMOUNT"]).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            string svAmountOrg = (object)ors["INSTRUCTEDAMOUNT"] == DBNull.Value ? "" : Convert.ToDecimal(ors["INSTRUCTEDAMOUNT"]).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            string Currency = (object)ors["CURRENCY"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["CURRENCY"]);
                            string strRefOps = (object)ors["ENTRYACCOUNTSERVICERREFERENCE"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["ENTRYACCOUNTSERVICERREFERENCE"]);
                            string strRefOrg = (object)ors["ENTRYDETAILSACCOUNTSERVICERREFERENCE"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["ENTRYDETAILSACCOUNTSERVICERREFERENCE"]);

                            string ConvBookingTime = (object)ors["BOOKINGDATETIME"] == DBNull.Value ? "" : Convert.ToDateTime(ors["BOOKINGDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

                            // Only the first object has no leading comma, which avoids a trailing
                            // comma. With zero rows the file is {"datalist":[]}.
                            if (nb == 0)
                                w.Write("{");
                            else
                                w.Write(",{");

                            // The braces are written by separate calls because a literal brace in
                            // this composite format string would have to be doubled. When the
                            // entry has exactly one detail, the entry-level amount and reference
                            // are used; otherwise each detail row carries its own INSTRUCTEDAMOUNT
                            // and detail reference. For example, an entry split into three details
                            // produces three objects with three different amounts. cntmdte is
                            // written as a quoted number.
                            w.Write("\"localaccountid\":\"{0}\",\"creationdatetime\":\"{1}\",\"notificationid\":\"{2}\",\"mandateid\":\"{3}\",\"creditorid\":\"{4}\",\"endtoendid\":\"{5}\",\"amount\":\"{6}\",\"currency\":\"{7}\",\"accountservicerreference\":\"{8}\",\"cntmdte\":\"{9}\",\"bookingdatetime\":\"{10}\"",
                                strLocalAccId, ConvCreationTime, NotificationId, strManId, strCreaId, strEndtoend,
                                iNbDet == 1 ? (svAmountOps) : (svAmountOrg),
                                Currency,
                                iNbDet == 1 ? (strRefOps) : (strRefOrg),
                                iDetValid,
                                ConvBookingTime
                                );
                            w.Write("}");
                            nb++;

                            // Advancing the cursor is what ends the loop; the loop stops once EOF
                            // is reached.
                            ors.MoveNext();
                        }
                        ors.Close();
                        ors = null;

                    }
                    else if (p_strType == "CREDIT")
                    {
                        // The timestamp is converted the same way as in the PRELEV branch, for the
                        // same ODBC literal.
                        string strLastrun = DateTime.Parse(p_strLastrun, System.Globalization.CultureInfo.InvariantCulture).ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                        // The first half selects statement entries, excluding those whose
                        // REFERENCE is '_NO_MVT_SAGE_'. The second half selects notification
                        // entries whose BTCINTERNE starts with the given prefix, and aliases
                        // NOTIFICATIONID as STATEMENTID so the columns line up. In both halves the
                        // CASE gives an effective credit flag: when the reversal indicator is 1
                        // the credit indicator is inverted, so a reversed debit is kept and a
                        // reversed credit is dropped. Only details that have a debtor name pass.
                        // UNION ALL keeps rows that appear in both sources.
                        oCom.CommandText =
                           "SELECT DTSACCTSTMT_STATEMENT.LOCALACCOUNTID,DTSACCTSTMT_STATEMENT.CREATIONDATETIME,DTSACCTSTMT_STATEMENT.STATEMENTID,DTSACCTSTMT_ENTRYDETAILS.DEBTORNAME,DTSACCTSTMT_ENTRY.AMOUNT,DTSACCTSTMT_ENTRYDETAILS.INSTRUCTEDAMOUNT,DTSACCTSTMT_ENTRY.CURRENCY, DTSACCTSTMT_ENTRY.BOOKINGDATETIME, DTSACCTSTMT_ENTRYDETAILS.ENDTOENDID, (SELECT COUNT(*) FROM DTSACCTSTMT_ENTRYDETAILS DET WHERE DET.IDENTRY = DTSACCTSTMT_ENTRY.IDENTRY) AS NBDETAILS " +
                           "FROM DTSACCTSTMT_STATEMENT,DTSACCTSTMT_ENTRY,DTSACCTSTMT_ENTRYDETAILS WHERE " +
                            " DTSACCTSTMT_STATEMENT.IDSTMT = DTSACCTSTMT_ENTRY.IDSTMT " +
                            " AND DTSACCTSTMT_ENTRY.IDENTRY = DTSACCTSTMT_ENTRYDETAILS.IDENTRY " +
                            " AND DTSACCTSTMT_ENTRY.REFERENCE <> N'_NO_MVT_SAGE_' " +
                            " AND CASE WHEN DTSACCTSTMT_ENTRY.RESERVALINDICATOR = 1 THEN CASE WHEN DTSACCTSTMT_ENTRY.CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE DTSACCTSTMT_ENTRY.CREDITINDICATOR END = 1 AND DTSACCTSTMT_ENTRYDETAILS.DEBTORNAME IS NOT NULL "
                            + "AND DTSACCTSTMT_ENTRY.DATECREA > {ts '" + strLastrun + "'} " +
                           "UNION ALL " +
                           "SELECT DTSACCTNTF_NOTIFICATION.LOCALACCOUNTID,DTSACCTNTF_NOTIFICATION.CREATIONDATETIME,DTSACCTNTF_NOTIFICATION.NOTIFICATIONID AS STATEMENTID,DTSACCTNTF_ENTRYDETAILS.DEBTORNAME,DTSACCTNTF_ENTRY.AMOUNT,DTSACCTNTF_ENTRYDETAILS.INSTRUCTEDAMOUNT,DTSACCTNTF_ENTRY.CURRENCY, DTSACCTNTF_ENTRY.BOOKINGDATETIME, DTSACCTNTF_ENTRYDETAILS.ENDTOENDID, (SELECT COUNT(*) FROM DTSACCTNTF_ENTRYDETAILS DET WHERE DET.IDENTRY = DTSACCTNTF_ENTRY.IDENTRY) AS NBDETAILS " +
                           "FROM DTSACCTNTF_NOTIFICATION,DTSACCTNTF_ENTRY,DTSACCTNTF_ENTRYDETAILS WHERE " +
                            " DTSACCTNTF_NOTIFICATION.IDNTF = DTSACCTNTF_ENTRY.IDNTF " +
                            " AND DTSACCTNTF_ENTRY.BTCINTERNE LIKE '00060006%'  " +
                            " AND DTSACCTNTF_ENTRY.IDENTRY = DTSACCTNTF_ENTRYDETAILS.IDENTRY " +
                            " AND CASE WHEN DTSACCTNTF_ENTRY.REVERSALINDICATOR = 1 THEN CASE WHEN DTSACCTNTF_ENTRY.CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE DTSACCTNTF_ENTRY.CREDITINDICATOR END = 1 AND DTSACCTNTF_ENTRYDETAILS.DEBTORNAME IS NOT NULL "
                            + "AND DTSACCTNTF_ENTRY.DATECREA > {ts '" + strLastrun + "'}";

                        ors = oCom.Execute(out vAffectedRows);

                        // nombre plays the same role as nb, counting the objects this branch
                        // writes.
                        int nombre = 0;
                        while (!(ors.EOF))
                        {
                            // NBDETAILS counts the details of the row's entry and drives the
                            // choice of amount below, just as CNT does in the PRELEV branch.
                            int iNbDet = (int)ors["NBDETAILS"];
                            string strLocalAccId = (object)ors["LOCALACCOUNTID"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["LOCALACCOUNTID"]);
                            string ConvCreationTime = (object)ors["CREATIONDATETIME"] == DBNull.Value ? "" : Convert.ToDateTime(ors["CREATIONDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                            string StatementId = (object)ors["STATEMENTID"] == DBNull.Value ? "" : Convert.ToInt64(ors["STATEMENTID"]).ToString();
                            string strDebitorName = (object)ors["DEBTORNAME"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["DEBTORNAME"]);
                            string strEndtoend = (object)ors["ENDTOENDID"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["ENDTOENDID"]);
                            
                            string svAmountOps = (object)ors["AMOUNT"] == DBNull.Value ? "" : Convert.ToDecimal(ors["AMOUNT"]).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            string svAmountOrg = (object)ors["INSTRUCTEDAMOUNT"] == DBNull.Value ? "" : Convert.ToDecimal(ors["INSTRUCTEDAMOUNT"]).ToString(System.Globalization.CultureInfo.InvariantCulture);
                            
                            string Currency = (object)ors["CURRENCY"] == DBNull.Value ? "" : System.Web.HttpUtility.JavaScriptStringEncode((string)ors["CURRENCY"]);

                            string ConvBookingTime = (object)ors["BOOKINGDATETIME"] == DBNull.Value ? "" : Convert.ToDateTime(ors["BOOKINGDATETIME"]).ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);

                            if (nombre == 0)
                                w.Write("{");
                            else
                                w.Write(",{");

                            // The object has the same shape rules as the PRELEV branch, but with
                            // fewer fields: there is no reference and no cntmdte. The amount is
                            // again the entry amount when there is a single detail, and the
                            // detail's instructed amount otherwise.
                            w.Write("\"localaccountid\":\"{0}\",\"creationdatetime\":\"{1}\",\"statementid\":\"{2}\",\"debtorname\":\"{3}\",\"endtoendid\":\"{4}\",\"amount\":\"{5}\",\"currency\":\"{6}\",\"bookingdatetime\":\"{7}\"",
                                strLocalAccId, ConvCreationTime, StatementId, strDebitorName, strEndtoend,
                                iNbDet == 1 ? (svAmountOps) : (svAmountOrg),
                                Currency,
                                ConvBookingTime
                                );
                            w.Write("}");
                            nombre++;

                            ors.MoveNext();
                        }
                        ors.Close();
                        ors = null;
                    }
                    else
                        throw new Exception("UNKNOWN DATA TYPE.");

                    // By this point all rows have been written, so the connection is closed before
                    // the JSON is terminated. Setting oConn to null stops the catch from closing
                    // it a second time if the final write or the dispose fails.
                    oCom = null;
                    oConn.Close();
                    oConn = null;

                    // This closes the array and the root object. It is reached only when one of
                    // the two branches finished without an exception.
                    w.Write("]}");
                }
            }
            catch (Exception ex)
            {
                // State 1 is ADO's open state, so the close happens only for a connection that was
                // actually opened and not already released. The exception then propagates to the
                // caller.
                if (oConn != null && oConn.State == 1) oConn.Close();
                throw ex;
            }
        }
    }
}
