/*
 * Loads one page of operation notification history for a single origin, account and currency, and
 * turns each row into a display record whose date and amounts are formatted for the user's
 * culture. OperationNotificationsHisto builds a derived table from m_GetHistoSQL and binds the
 * three filter values through m_AppendHistoFilterParameters. It then adds optional date bounds and
 * wraps the table in ROW_NUMBER paging. m_FillOperationNotificationHisto maps each row. When a
 * total is requested, the same table text runs again on a fresh command, with the parameters
 * appended again.
 */
using DORTAREN.SERVEROBRLib;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Web;
using UMAPILib;
using ADODB;
using DTSBANKSTATEMENT;
using System.Globalization;
using CultureInfo = System.Globalization.CultureInfo;

namespace DTSBANKSTATEMENT
{
    public partial class OPESTMT
    {
        /// <summary>
        /// Amounts take their decimal count from the account currency, looked up in the preloaded
        /// currency list, so each row needs no further database call. DBNull counts and totals
        /// become 0.
        /// </summary>
        private static void m_FillOperationNotificationHisto(OperationNotificationHisto p_oOperationNotificationHisto, Recordset p_oRs, CultureInfo culture, List<Ccy> l_lstCcy)
        {
            p_oOperationNotificationHisto.creationdate = ((DateTime)p_oRs["CREATIONDATE"]).ToString("d", culture);
            p_oOperationNotificationHisto.accountcurr = p_oRs["ACCOUNTCURRENCY"];
            short sDecimal = m_GetCurrencynbDec(l_lstCcy, p_oOperationNotificationHisto.accountcurr);
            p_oOperationNotificationHisto.nbtype = p_oRs["NBTYPE"] is DBNull ? 0 : (int)p_oRs["NBTYPE"];
            // For example, a currency with 2 decimals gives format "N2", so 1234.5 shows as
            // "1,234.50" under en-US.
            p_oOperationNotificationHisto.totdebit = (p_oRs["TOTDEB"] is DBNull ? 0 : (decimal)p_oRs["TOTDEB"]).ToString("N" + sDecimal, culture);
            p_oOperationNotificationHisto.totcredit = (p_oRs["TOTCRED"] is DBNull ? 0 : (decimal)p_oRs["TOTCRED"]).ToString("N" + sDecimal, culture);
            p_oOperationNotificationHisto.nbope = p_oRs["NBOPE"] is DBNull ? 0 : (int)p_oRs["NBOPE"];
            p_oOperationNotificationHisto.corrdom = p_oRs["CORRDOM"] is DBNull ? 0 : (int)p_oRs["CORRDOM"];
        }

        /// <summary>
        /// Appends three unnamed input parameters in the order origin, account, currency. This
        /// order must match the three ? placeholders in the WHERE clause. The size is at least 1,
        /// so an empty value still gets a nonzero length.
        /// </summary>
        private static void m_AppendHistoFilterParameters(ADODB.Command p_oCmd, sqlparamsnotif p_oParams)
        {
            foreach (string l_sValue in new string[] { p_oParams.filter.origin, p_oParams.filter.account, p_oParams.filter.accountcurr })
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, Math.Max(1, l_sValue.Length), l_sValue));
        }

        public List<OperationNotificationHisto> OperationNotificationsHisto(UMAPIUser p_oLoggedUser, sqlparamsnotif p_oParams, ref int p_iCount)
        {
            List<OperationNotificationHisto> retour = new List<OperationNotificationHisto>();

            Connection l_oConn = null;
            ADODB.Command l_oCmd = null;
            Recordset l_oRs = null;

            try
            {
                Currency objCur = new Currency();
                // Maps the user language code to an LCID for currency names: "0C" gives 1036, "0A"
                // gives 1034, and anything else gives 1033.
                List<Ccy> l_lstCcy = objCur.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 : p_oLoggedUser.Lang == "0A" ? 1034 : 1033);

                l_oConn = new Connection();
                l_oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCmd = new ADODB.Command();
                l_oCmd.ActiveConnection = l_oConn;

                bool bOracleC = p_oLoggedUser.IsOracleConnection();
                // The placeholders here are bound positionally by the call on the next line.
                string l_sTable = "(" + m_GetHistoSQL(false, p_oParams.filter.withpendingstatus, p_oParams.filter.withinfostatus, bOracleC) + ") T WHERE ORIGIN = ? AND LOCALACCOUNTID = ? AND ACCOUNTCURRENCY = ?";
                m_AppendHistoFilterParameters(l_oCmd, p_oParams);
                // Date filters arrive as yyyy-MM-dd. The lower bound is inclusive and the upper
                // bound exclusive. They are written into the SQL text through Schema.SQLDate for
                // the user's workgroup rather than bound as parameters.
                if (p_oParams.filter.searchdatefrom != null)
                    l_sTable += " AND CREATIONDATE >= " + Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdatefrom, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup);
                if (p_oParams.filter.searchdateto != null)
                    l_sTable += " AND CREATIONDATE < " + Schema.SQLDate(DateTime.ParseExact(p_oParams.filter.searchdateto, "yyyy-MM-dd", CultureInfo.InvariantCulture), p_oLoggedUser.Workgroup);

                // Rows are numbered newest first. Page 3 with page size 20 selects rows 41 through
                // 60.
                l_oCmd.CommandText = "SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY CREATIONDATE DESC) SQLROWNUM, T.* FROM " + l_sTable + ") TAB WHERE TAB.SQLROWNUM BETWEEN " + ((p_oParams.currentPage - 1) * p_oParams.pageSize + 1).ToString() + " AND " + (p_oParams.currentPage * p_oParams.pageSize).ToString();
                object l_oRecordsAffected;
                object l_oParameters = Type.Missing;
                l_oRs = l_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);
                while (!l_oRs.EOF)
                {
                    OperationNotificationHisto schemaRecord = new OperationNotificationHisto();
                    m_FillOperationNotificationHisto(schemaRecord, l_oRs, p_oLoggedUser.GetUserLanguageCulture(), l_lstCcy);

                    retour.Add(schemaRecord);
                    l_oRs.MoveNext();
                }
                l_oRs.Close();
                l_oCmd = null;

                // A new command is used because parameters stay attached to a command. If no count
                // is requested, p_iCount keeps the caller's value.
                if (p_oParams.bGetCount)
                {
                    l_oCmd = new Command();
                    l_oCmd.ActiveConnection = l_oConn;
                    l_oCmd.CommandText = "SELECT COUNT(*) FROM " + l_sTable;
                    m_AppendHistoFilterParameters(l_oCmd, p_oParams);
                    l_oParameters = Type.Missing;
                    l_oRs = l_oCmd.Execute(out l_oRecordsAffected, ref l_oParameters, -1);
                    if (!l_oRs.EOF)
                        p_iCount = Convert.ToInt32(l_oRs.Fields[0].Value);
                }
                l_oConn.Close();
                l_oConn = null;
            }
            catch (System.Exception e)
            {
                // Closes the connection only if it was opened, then rethrows the error to the
                // caller.
                if ((l_oConn != null) && (l_oConn.State == (int)ObjectStateEnum.adStateOpen))
                    l_oConn.Close();
                throw e;
            }
            return retour;
        }
    }
}
