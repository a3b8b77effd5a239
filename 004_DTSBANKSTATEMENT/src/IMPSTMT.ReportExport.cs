/*
 * Runs one stored report, export or purge job for the RPTID in p_hashParams. It reads the
 * DTSREPORT header and loads every DTSREPORTDATA row into one of three settings objects. The
 * report type then picks one of three paths. Types 1 and 2 build a WHERE clause, an ORDER BY
 * clause and a period label and have the CFFMTMODLib formatter render STMT_REPORT to PDF. Types
 * 101, 103 and 104 build a condition and a column list and run a format-specific formatter job.
 * Types 201 to 204 build a condition, run a DELETE and write the count to a small JSON file. All
 * paths share the period codes, the three-way account restriction and the one ADO connection
 * opened at the start, and m_FormatSqlDate checks each fixed date before it goes into SQL.
 */
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Web.Script.Serialization;
using Microsoft.Win32;
using System.Globalization;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// Reads the configuration of p_hashParams["RPTID"] and runs it, returning values through
        /// the ref parameters. p_hashParams must hold RPTID as a boxed int, because the cast below
        /// unboxes it, and STMTOUTFILE, which every path uses as its output name. The widget XML,
        /// profile and catalog arguments are only read when the settings carry no explicit account
        /// list. A non-zero formatter return code does not throw; it only fills p_strError, so
        /// callers have to check that string. Any thrown failure closes the connection and reaches
        /// the caller as a plain Exception.
        /// </summary>
        public void RunRptExpStmt(XPathNavigator p_objNavXmlWidget, bool bIsOracleConnexion, string p_strWidgetProfile, string p_strWidgetInitCatalog, Hashtable p_hashParams
            , ref string p_strTrace, ref string p_strError, ref int p_iRptFormat, ref int p_iRptLcid, ref int p_iType, ref int p_iNbrDel, ref int p_iFormatTransport)
        {
            // One ADO connection and one command serve every query in the method, and the
            // formatter runs are handed this same connection object.
            ADODB.Connection cnDtsImpConfig = new ADODB.Connection();
            ADODB.Command cmdDtsImpConfig = new ADODB.Command();
            // The recordset variable is reused for each read and set back to null after each
            // Close, so it never points at a closed recordset between steps.
            ADODB.Recordset rstDtsImpConfig = null;
            // Type.Missing fills the optional ADO Execute arguments; objAffected is also read back
            // after the DELETE to get the number of removed rows.
            object objAffected = Type.Missing;
            object objParameters = Type.Missing;
            // _expRptCommon receives the DTSREPORT header. Only one of _rptData, _exportData or
            // _delData receives DTSREPORTDATA rows, chosen by the report type; the other two keep
            // their constructed values.
            ExpRptCommon _expRptCommon = new ExpRptCommon();
            RptData _rptData = new RptData();
            ExportData _exportData = new ExportData();
            DelData _delData = new DelData();
            // Visualisation name passed to the formatter on the type 1 and 2 path only; the export
            // path uses sMessageIdentification instead.
            String strLocalAccountsVisualisation = String.Empty;
            // Formatter return code: 0 is treated as success, and any other value triggers the
            // error-string read.
            long rc = 0;

            try
            {
                // DsnFi opens the configuration connection, and the same string is later passed,
                // with its double quotes escaped, inside the formatter argument strings.
                cnDtsImpConfig.Open(DsnFi, "", "", -1);
                cmdDtsImpConfig.ActiveConnection = cnDtsImpConfig;
                // The (int) cast unboxes the hashtable value, so a missing key or a value stored
                // as another numeric type throws here and ends in the catch block.
                if ((int)p_hashParams["RPTID"] > 0)
                {
                    cmdDtsImpConfig.CommandText = String.Format("SELECT * FROM DTSREPORT WHERE RPTID = {0}", p_hashParams["RPTID"]);
                    // RPTID is formatted straight into the SQL text as a number.
                    rstDtsImpConfig = cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                    // If no header row matches, _expRptCommon is not filled and p_iRptFormat,
                    // p_iRptLcid and p_iType keep the values the caller passed in.
                    if (!rstDtsImpConfig.EOF)
                    {
                        m_FillExpRpt(ref _expRptCommon, ref rstDtsImpConfig);
                        p_iRptFormat = _expRptCommon.format;
                        p_iRptLcid = _expRptCommon.lcid;
                        p_iType = _expRptCommon.type;
                    }
                    // The header recordset is closed before the detail query, because the same
                    // variable and command are reused for it.
                    rstDtsImpConfig.Close();
                    rstDtsImpConfig = null;

                    // Types 1 to 4 feed report settings, 101, 103 and 104 feed export settings,
                    // and 201 to 204 feed delete settings. Every DTSREPORTDATA row of the report
                    // goes to the same filler with the same object, one after another. Any other
                    // type stops the run with "Data Type Not Implemented."
                    if (_expRptCommon.type == 1 || _expRptCommon.type == 2 || _expRptCommon.type == 3 || _expRptCommon.type == 4)
                    {
                        cmdDtsImpConfig.CommandText = String.Format("SELECT * FROM DTSREPORTDATA WHERE RPTID = {0}", p_hashParams["RPTID"]);
                        rstDtsImpConfig = cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                        while (!rstDtsImpConfig.EOF)
                        {
                            // The filler receives the recordset positioned on the current row, and
                            // MoveNext advances it until EOF.
                            m_FillRptData(_rptData, rstDtsImpConfig);
                            rstDtsImpConfig.MoveNext();
                        }
                        rstDtsImpConfig.Close();
                        rstDtsImpConfig = null;
                    }
                    else if (_expRptCommon.type == 101 || _expRptCommon.type == 103 || _expRptCommon.type == 104)
                    {
                        cmdDtsImpConfig.CommandText = String.Format("SELECT * FROM DTSREPORTDATA WHERE RPTID = {0}", p_hashParams["RPTID"]);
                        rstDtsImpConfig = cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                        while (!rstDtsImpConfig.EOF)
                        {
                            m_FillExportData(_exportData, rstDtsImpConfig);
                            rstDtsImpConfig.MoveNext();
                        }
                        rstDtsImpConfig.Close();
                        rstDtsImpConfig = null;
                    }
                    else if (_expRptCommon.type == 201 || _expRptCommon.type == 202 || _expRptCommon.type == 203 || _expRptCommon.type == 204)
                    {
                        cmdDtsImpConfig.CommandText = String.Format("SELECT * FROM DTSREPORTDATA WHERE RPTID = {0}", p_hashParams["RPTID"]);
                        rstDtsImpConfig = cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                        while (!rstDtsImpConfig.EOF)
                        {
                            m_FillDelData(_delData, rstDtsImpConfig);
                            rstDtsImpConfig.MoveNext();
                        }
                        rstDtsImpConfig.Close();
                        rstDtsImpConfig = null;
                    }
                    else
                        throw new Exception("Data Type Not Implemented.");
                }
                else if (!String.IsNullOrEmpty((string)p_hashParams["STMTINFILE"]))
                    throw new Exception("Request Is Incorrect.");

                // Report path: builds a filter, an ORDER BY clause and a period label, then asks
                // the formatter to render STMT_REPORT into a PDF named after STMTOUTFILE.
                if (_expRptCommon.type == 1 || _expRptCommon.type == 2 || _expRptCommon.type == 3 || _expRptCommon.type == 4)
                {
                    // sWhereCondition, sSortCondition and sDateFromFormula each become one
                    // double-quoted field of the formatter argument string built further down.
                    String sWhereCondition = "";
                    String sReportQueryParameter = "";
                    string sReportName = "";
                    String sSortCondition = " ORDER BY ";
                    // Fixed second field of the report argument string and the extension appended
                    // to STMTOUTFILE; neither comes from the configuration.
                    String sDecSeparator = "P";
                    String sDateFromFormula = "";
                    String sExportFile = ".pdf";

                    // The WHERE clause starts with a not-null test on the key column of the
                    // document kind, so every later filter can simply append " AND ...". Type 2
                    // picks the column by subtype: 2 gives REPORTID, 3 gives NOTIFICATIONID, and
                    // anything else gives STATEMENTID. Types 3 and 4 leave it empty and are
                    // stopped by an exception further down.
                    if (_expRptCommon.type == 1)
                    {
                        sWhereCondition = " WHERE STATEMENTID IS NOT NULL ";
                    }
                    else if (_expRptCommon.type == 2)
                    {
                        if (_expRptCommon.subtype == 2)
                            sWhereCondition = " WHERE REPORTID IS NOT NULL ";
                        else if (_expRptCommon.subtype == 3)
                            sWhereCondition = " WHERE NOTIFICATIONID IS NOT NULL ";
                        else
                            sWhereCondition = " WHERE STATEMENTID IS NOT NULL ";
                    }

                    #region Definition du groupe et sous-groupe de tri
                    // Grouping only affects types 1 and 2, and only group codes "2" (CPTECOMPANY)
                    // and "3" (BICBANK). The subgroup is appended after the group with a comma,
                    // and a subgroup is ignored when the group is not valid. Example: group "2"
                    // with subgroup "3" gives " ORDER BY  CPTECOMPANY ASC , BICBANK ASC ".
                    if (!String.IsNullOrWhiteSpace(_rptData.group))
                    {
                        if ((_expRptCommon.type == 1 || _expRptCommon.type == 2) && (_rptData.group == "2" || _rptData.group == "3"))
                        {
                            if (_rptData.group == "2")
                                sSortCondition += " CPTECOMPANY ASC ";
                            else if (_rptData.group == "3")
                                sSortCondition += " BICBANK ASC ";

                            if (!String.IsNullOrWhiteSpace(_rptData.subgroup))
                            {
                                if (_rptData.subgroup == "2")
                                    sSortCondition += ", CPTECOMPANY ASC ";
                                else if (_rptData.subgroup == "3")
                                    sSortCondition += ", BICBANK ASC ";
                            }
                        }
                    }
                    #endregion

                    #region Definition du premier tri
                    // Type 1 accepts sort codes 1 to 3 and type 2 accepts 1, 4 and 5. Code 1 is
                    // creation date ascending, the middle code is error text ascending and the
                    // last code is error text descending. A code from the other type's set is
                    // ignored, so a type 2 report with sort1 "2" gets no ordering from this
                    // region.
                    if (!String.IsNullOrWhiteSpace(_rptData.sort1))
                    {
                        if (_expRptCommon.type == 1 && (_rptData.sort1 == "1" || _rptData.sort1 == "2" || _rptData.sort1 == "3"))
                        {
                            if (_rptData.sort1 == "1")
                            {
                                // If the clause is still the bare " ORDER BY ", nothing was
                                // grouped and no comma is needed; otherwise the sort key follows
                                // the grouping columns after a comma.
                                if (sSortCondition == " ORDER BY ")
                                    sSortCondition += " CREADATE ASC ";
                                else
                                    sSortCondition += ", CREADATE ASC ";
                                // After a date-first sort, sort2 alone picks an optional
                                // error-text order as the second key; sort3 is not read on this
                                // branch.
                                if (_rptData.sort2 == "2")
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END ASC ";
                                if (_rptData.sort2 == "3")
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END DESC ";

                            }
                            if (_rptData.sort1 == "2")
                            {
                                // The CASE turns a null ERROR into a single space and casts other
                                // values to VARCHAR(1024), so rows without error text share one
                                // sort key.
                                if (sSortCondition == " ORDER BY ")
                                    sSortCondition += " CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END ASC ";
                                else
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END ASC ";
                                // When error text is the first key, creation date is added as a
                                // tie-breaker if either sort2 or sort3 is "1".
                                if (_rptData.sort2 == "1" || _rptData.sort3 == "1")
                                    sSortCondition += ", CREADATE ASC ";
                            }
                            if (_rptData.sort1 == "3")
                            {
                                if (sSortCondition == " ORDER BY ")
                                    sSortCondition += " CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END DESC ";
                                else
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END DESC ";
                                if (_rptData.sort2 == "1" || _rptData.sort3 == "1")
                                    sSortCondition += ", CREADATE ASC ";
                            }

                        }
                        if (_expRptCommon.type == 2 && (_rptData.sort1 == "1" || _rptData.sort1 == "4" || _rptData.sort1 == "5"))
                        {
                            if (_rptData.sort1 == "1")
                            {
                                if (sSortCondition == " ORDER BY ")
                                    sSortCondition += " CREADATE ASC ";
                                else
                                    sSortCondition += ", CREADATE ASC ";
                                // Same as the type 1 date-first branch, with codes 4 and 5
                                // standing for ascending and descending error text.
                                if (_rptData.sort2 == "4")
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END ASC ";
                                if (_rptData.sort2 == "5")
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END DESC ";

                            }
                            if (_rptData.sort1 == "4")
                            {
                                if (sSortCondition == " ORDER BY ")
                                    sSortCondition += " CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END ASC ";
                                else
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END ASC ";
                                if (_rptData.sort2 == "1" || _rptData.sort3 == "1")
                                    sSortCondition += ", CREADATE ASC ";
                            }
                            if (_rptData.sort1 == "5")
                            {
                                if (sSortCondition == " ORDER BY ")
                                    sSortCondition += " CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END DESC ";
                                else
                                    sSortCondition += ", CASE WHEN ERROR IS NULL THEN ' ' ELSE CAST (ERROR AS VARCHAR(1024)) END DESC ";
                                if (_rptData.sort2 == "1" || _rptData.sort3 == "1")
                                    sSortCondition += ", CREADATE ASC ";
                            }
                        }
                    }
                    #endregion

                    // If neither grouping nor sorting added anything, the keyword is dropped, so
                    // the formatter receives an empty sort field instead of a dangling ORDER BY.
                    if (sSortCondition == " ORDER BY ") sSortCondition = "";

                    // Fixed import dates go through m_FormatSqlDate, which throws on anything but
                    // yyyy-MM-dd, and are written as ODBC {ts ...} literals at midnight.
                    if (!String.IsNullOrWhiteSpace(_rptData.fiximpdatefrom))
                    {
                        String sFixDateFrom = m_FormatSqlDate(_rptData.fiximpdatefrom);
                        sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sFixDateFrom + " 00:00:00'} ";
                        // The period label is the from date alone, "from-to" when both bounds are
                        // set, or "-to" when only the upper bound exists.
                        sDateFromFormula = sFixDateFrom;
                    }

                    if (!String.IsNullOrWhiteSpace(_rptData.fiximpdateto))
                    {
                        String sFixDateTo = m_FormatSqlDate(_rptData.fiximpdateto);
                        sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sFixDateTo + " 00:00:00'} ";
                        sDateFromFormula = sDateFromFormula + "-" + sFixDateTo;
                    }

                    // Relative period codes add a second pair of bounds on CREADATE and replace
                    // the label with "start 00:00:00 - end 23:59:59". They are ANDed with any
                    // fixed dates above, so both ranges must hold. Code 1 is today, 2 the last
                    // seven days, 3 the last thirty, 4 the last twelve months, 5 this week, 6 this
                    // month and 7 this year. Any other code adds nothing.
                    if (!String.IsNullOrWhiteSpace(_rptData.curimpperval))
                    {
                        if (_rptData.curimpperval == "1")
                        {
                            // Dates are formatted with the invariant culture, so the yyyy-MM-dd
                            // text does not depend on the server's regional settings.
                            String sDate_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sDate_Today + " 23:59:59'} ";
                            sDateFromFormula = sDate_Today + " 00:00:00 - " + sDate_Today + " 23:59:59";
                        }
                        else if (_rptData.curimpperval == "2")
                        {
                            // The lower bound is seven calendar days before today at 00:00:00, and
                            // the upper bound is the end of today, so eight calendar days are
                            // covered in all.
                            String sDate_Today = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                            sDateFromFormula = sDate_Today + " 00:00:00 - " + sDateNow_Today + " 23:59:59";
                        }
                        else if (_rptData.curimpperval == "3")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                            sDateFromFormula = sDate_Today + " 00:00:00 - " + sDateNow_Today + " 23:59:59";
                        }
                        else if (_rptData.curimpperval == "4")
                        {
                            // AddMonths(-12) keeps the day of month where it exists and clamps to
                            // the month's last day otherwise.
                            String sDate_Today = DateTime.Now.AddMonths(-12).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                            sDateFromFormula = sDate_Today + " 00:00:00 - " + sDateNow_Today + " 23:59:59";
                        }
                        else if (_rptData.curimpperval == "5")
                        {
                            // Subtracting the numeric DayOfWeek, where Sunday is 0, walks back to
                            // the Sunday of the current week. On a Wednesday (3) the start is
                            // three days earlier; on a Sunday it is today.
                            String sDate_Today = DateTime.Now.Date.AddDays(-1 * (int)DateTime.Now.DayOfWeek).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                            sDateFromFormula = sDate_Today + " 00:00:00 - " + sDateNow_Today + " 23:59:59";
                        }
                        else if (_rptData.curimpperval == "6")
                        {
                            // date is the first day of the current month, and adding a month then
                            // removing a day gives that month's last day, for example day 30 in a
                            // thirty-day month. The lower bound is the same first day, produced by
                            // the literal 01 in the format string.
                            DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                            String sPreviousMonthFirstDay = DateTime.Now.Date.ToString("yyyy-MM-01", CultureInfo.InvariantCulture);
                            String sPreviousMonthLastDay = date.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sPreviousMonthFirstDay + " 00:00:00'} ";
                            sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sPreviousMonthLastDay + " 23:59:59'} ";
                            sDateFromFormula = sPreviousMonthFirstDay + " 00:00:00 - " + sPreviousMonthLastDay + " 23:59:59";
                        }
                        else if (_rptData.curimpperval == "7")
                        {
                            // The literal 01-01 and 12-31 in the format strings pin the first and
                            // last day of the current year.
                            String sPreviousYearFirstDay = DateTime.Now.Date.ToString("yyyy-01-01", CultureInfo.InvariantCulture);
                            String sPreviousYearLastDay = DateTime.Now.ToString("yyyy-12-31", CultureInfo.InvariantCulture);
                            sWhereCondition = sWhereCondition + " AND CREADATE >= {ts '" + sPreviousYearFirstDay + " 00:00:00'} ";
                            sWhereCondition = sWhereCondition + " AND CREADATE <= {ts '" + sPreviousYearLastDay + " 23:59:59'} ";
                            sDateFromFormula = sPreviousYearFirstDay + " 00:00:00 - " + sPreviousYearLastDay + " 23:59:59";
                        }
                    }

                    // An explicit account list takes precedence over any profile-based
                    // restriction. Each entry has single quotes doubled and is wrapped in quotes,
                    // and a null entry becomes ''. A non-null but empty list adds no account
                    // filter at all, unlike a null list.
                    if (_rptData.accounts != null)
                    {
                        String sAccounts = "";
                        for (int idx = 0; idx < _rptData.accounts.Count; idx++)
                        {
                            if (String.IsNullOrEmpty(sAccounts))
                                sAccounts = "'" + _rptData.accounts[idx]?.Replace("'", "''") + "'";
                            else
                                sAccounts = sAccounts + ",'" + _rptData.accounts[idx]?.Replace("'", "''") + "'";
                        }
                        if (!String.IsNullOrEmpty(sAccounts))
                            sWhereCondition = sWhereCondition + " AND LOCALACCOUNTID in (" + sAccounts + ")";
                    }
                    else
                    {
                        // Without an explicit list, the SELFWORKING profile excludes every account
                        // linked to the report's user through UM_USER_PROFILES and
                        // UM_PROFILES_ACCOUNT. The user code has its quotes doubled.
                        if (p_strWidgetProfile == "SELFWORKING")
                        {
                            sWhereCondition = sWhereCondition + String.Format(" AND LOCALACCOUNTID NOT IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT A, UM_USER_PROFILES U WHERE A.PROFILE_CODE = U.PROFILE_CODE AND U.USER_CODE = '{0}' GROUP BY COMPTE)", _expRptCommon.foruser?.Replace("'", "''"));
                        }
                        else
                        {
                            // Other profiles look up a BKEXPORT model in the widget XML; when no
                            // model matches p_strWidgetProfile, no account filter is added at all.
                            XPathNavigator nodeModel = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKEXPORT']/model[@m = '" + p_strWidgetProfile + "']");
                            if (nodeModel != null)
                            {
                                string sTmpConnectionType = bIsOracleConnexion ? "ora" : "sql";
                                // bIsOracleConnexion picks the ora or sql child of
                                // security/account. Its text is Base64 of a UTF-8 SQL query. If
                                // that child is absent, SelectSingleNode yields null, reading
                                // Value throws, and the catch rethrows.
                                string sTmpSQLSource = Encoding.UTF8.GetString(Convert.FromBase64String(nodeModel.SelectSingleNode(String.Concat("security/account/", sTmpConnectionType)).Value.ToString()));
                                // The placeholders $INITCATALOG$ and $UMUSER$ are replaced before
                                // the query runs; the user code has its quotes doubled, the
                                // catalog is inserted as given.
                                sTmpSQLSource = sTmpSQLSource.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                                sTmpSQLSource = sTmpSQLSource.Replace("$UMUSER$", _expRptCommon.foruser?.Replace("'", "''"));
                                String sAccounts = "";
                                cmdDtsImpConfig.CommandText = sTmpSQLSource;
                                rstDtsImpConfig = cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                                // The first column of each returned row becomes one quoted id in
                                // the IN list, in the order the query returns them.
                                while (!rstDtsImpConfig.EOF)
                                {
                                    if (String.IsNullOrEmpty(sAccounts))
                                        sAccounts = "'" + rstDtsImpConfig[0] + "'";
                                    else
                                        sAccounts += ",'" + rstDtsImpConfig[0] + "'";

                                    rstDtsImpConfig.MoveNext();
                                }
                                rstDtsImpConfig.Close();
                                rstDtsImpConfig = null;

                                // If the query returns no rows, the filter compares against the
                                // literal '_#NO_RIGHTS#_' instead of being dropped, so the report
                                // stays restricted rather than covering every account.
                                if (!String.IsNullOrEmpty(sAccounts))
                                    sWhereCondition = sWhereCondition + " AND LOCALACCOUNTID in (" + sAccounts + ")";
                                else
                                    sWhereCondition = sWhereCondition + " AND LOCALACCOUNTID = '_#NO_RIGHTS#_'";
                            }
                        }
                    }

                    #region Definition du controlseur de visualisation

                    // Subtype 8 is rejected only after all filters have been built, for either
                    // report type.
                    if (_expRptCommon.subtype == 8)
                    {
                        throw new Exception("Report Type " + _expRptCommon.type + " with Sub Type 8 (status statements) not implemented");
                    }

                    // The visualisation name chosen here is the third argument of FMTWorkExecute.
                    // Group "2" or "3" with a blank or "0" subgroup gives the COMP or BIC variant.
                    // Group 2 with subgroup 3 gives COMPBIC, and group 3 with subgroup 2 gives
                    // BICCOMP. Anything else, including no group, falls back to the per-account
                    // variant.
                    if (_expRptCommon.type == 1)
                    {
                        if (_rptData.group == "2" && (String.IsNullOrWhiteSpace(_rptData.subgroup) || _rptData.subgroup == "0"))
                        {
                            strLocalAccountsVisualisation = "COMP_VISU_CTRL";
                        }
                        else if (_rptData.group == "3" && (String.IsNullOrWhiteSpace(_rptData.subgroup) || _rptData.subgroup == "0"))
                        {
                            strLocalAccountsVisualisation = "BIC_VISU_CTRL";
                        }
                        else if (_rptData.group == "2" && _rptData.subgroup == "3")
                        {
                            strLocalAccountsVisualisation = "COMPBIC_VISU_CTRL";
                        }
                        else if (_rptData.group == "3" && _rptData.subgroup == "2")
                        {
                            strLocalAccountsVisualisation = "BICCOMP_VISU_CTRL";
                        }
                        else
                        {
                            strLocalAccountsVisualisation = "ACCOUNT_VISU_CTRL";
                        }

                        sReportName = "STMT_REPORT";
                        // The argument string is a run of double-quoted fields: an empty field,
                        // the fixed P, the output path with .pdf, the DSN with quotes escaped as
                        // \", the WHERE clause, the period label and the ORDER BY clause, then
                        // LANG:. LCID 1036 gives 0C and 1034 gives 0A, each being the value minus
                        // 1024 in hexadecimal. Every other LCID becomes 09.
                        sReportQueryParameter = String.Concat("\"\" ", sDecSeparator, " \"", p_hashParams["STMTOUTFILE"].ToString(), sExportFile, "\" \"", DsnFi.Replace("\"", "\\\""),
                            "\" \"", sWhereCondition, "\" \"", sDateFromFormula, "\" \"", sSortCondition, "\" LANG:", _expRptCommon.lcid == 1036 ? "0C" : _expRptCommon.lcid == 1034 ? "0A" : "09");
                    }
                    else if (_expRptCommon.type == 2)
                    {
                        // Subtype 3 of type 2 uses the RELOP_ names with the same group and
                        // subgroup rules; other subtypes use the *_VISU_DET names.
                        if (_expRptCommon.subtype == 3)
                        {
                            if (_rptData.group == "2" && (String.IsNullOrWhiteSpace(_rptData.subgroup) || _rptData.subgroup == "0"))
                            {
                                strLocalAccountsVisualisation = "RELOP_COMP_VISU_DET";
                            }
                            else if (_rptData.group == "3" && (String.IsNullOrWhiteSpace(_rptData.subgroup) || _rptData.subgroup == "0"))
                            {
                                strLocalAccountsVisualisation = "RELOP_BIC_VISU_DET";
                            }
                            else if (_rptData.group == "2" && _rptData.subgroup == "3")
                            {
                                strLocalAccountsVisualisation = "RELOP_COMPBIC_VISU_DET";
                            }
                            else if (_rptData.group == "3" && _rptData.subgroup == "2")
                            {
                                strLocalAccountsVisualisation = "RELOP_BICCOMP_VISU_DET";
                            }
                            else
                            {
                                strLocalAccountsVisualisation = "RELOP_VISU_DET";
                            }
                        }
                        else
                        {
                            if (_rptData.group == "2" && (String.IsNullOrWhiteSpace(_rptData.subgroup) || _rptData.subgroup == "0"))
                            {
                                strLocalAccountsVisualisation = "COMP_VISU_DET";
                            }
                            else if (_rptData.group == "3" && (String.IsNullOrWhiteSpace(_rptData.subgroup) || _rptData.subgroup == "0"))
                            {
                                strLocalAccountsVisualisation = "BIC_VISU_DET";
                            }
                            else if (_rptData.group == "2" && _rptData.subgroup == "3")
                            {
                                strLocalAccountsVisualisation = "COMPBIC_VISU_DET";
                            }
                            else if (_rptData.group == "3" && _rptData.subgroup == "2")
                            {
                                strLocalAccountsVisualisation = "BICCOMP_VISU_DET";
                            }
                            else
                            {
                                strLocalAccountsVisualisation = "ACCOUNT_VISU_DET";
                            }
                        }
                        // The argument string has the same shape as for type 1; only the
                        // visualisation name differs between the two types.
                        sReportName = "STMT_REPORT";
                        sReportQueryParameter = String.Concat("\"\" ", sDecSeparator, " \"", p_hashParams["STMTOUTFILE"].ToString(), sExportFile, "\" \"", DsnFi.Replace("\"", "\\\""),
                            "\" \"", sWhereCondition, "\" \"", sDateFromFormula, "\" \"", sSortCondition, "\" LANG:", _expRptCommon.lcid == 1036 ? "0C" : _expRptCommon.lcid == 1034 ? "0A" : "09");
                    }
                    else
                        throw new Exception("RunRptExpStmt error : Report Type [" + _expRptCommon.type + "] not implemented");

                    #endregion

                    #region Lancement du report

                    // The formatter gets the method's open connection before FMTConnect, and the
                    // handle returned by FMTConnect is released by FMTDisconnect once the trace
                    // has been read.
                    CFFMTMODLib.CFFmtRun _cFFmtRun = new CFFMTMODLib.CFFmtRun();
                    _cFFmtRun.ActiveConnection = cnDtsImpConfig;
                    int iCon = _cFFmtRun.FMTConnect("DTS");
                    // iFlags is passed unchanged as 10. iWorkType starts at 0 and goes through
                    // m_UpdateWorkType with 1 and then 3 before the run.
                    int iFlags = 10;
                    int iWorkType = 0;
                    m_UpdateWorkType(ref iWorkType, 1, false);
                    m_UpdateWorkType(ref iWorkType, 3, false);

                    // The formatter receives "DTS", the report name, the visualisation name and
                    // the argument string, with an empty fifth argument and false.
                    rc = _cFFmtRun.FMTWorkExecute("DTS", sReportName, strLocalAccountsVisualisation, sReportQueryParameter, "", false, iFlags, iWorkType);

                    // A non-zero return is not turned into an exception: the formatter's error
                    // text goes to p_strError, and the method still reads the trace and closes the
                    // connection.
                    if (rc != 0)
                    {
                        _cFFmtRun.FMTGetErrorString(out p_strError, out int iErrorPos);
                    }

                    // The trace is read whether the run succeeded or not, so callers get
                    // diagnostics in both cases.
                    p_strTrace = _cFFmtRun.FMTReadTraceEx();
                    _cFFmtRun.FMTDisconnect(iCon);
                    #endregion
                }
                else if (_expRptCommon.type == 101 || _expRptCommon.type == 103 || _expRptCommon.type == 104)
                {
                    // Export path: the base table follows the type (104 notifications, 103
                    // reports, otherwise 101 statements), and the columns in the condition are
                    // qualified with it.
                    String sTable = _expRptCommon.type == 104 ? "dtsacctntf_notification" : _expRptCommon.type == 103 ? "dtsacctrpt_report" : "dtsacctstmt_statement";
                    String sMessageIdentification = "";
                    String sReportQueryParameter = "";
                    string sReportName = "";

                    // The condition starts with the origin name matched against VPNAME, with
                    // quotes doubled, so every later filter appends with AND.
                    String sCondition = " WHERE " + sTable + ".VPNAME = '" + _expRptCommon.origin?.Replace("'", "''") + "' ";
                    // sSqlSelect is a ';'-separated column list. The fixed prefix has no
                    // S_CLOSINGBALANCEDATETIME for 103 and 104 and includes it for 101, and for
                    // 101 in format 12 the list starts empty. Configured fields are appended
                    // below. When no fields are configured at all, the whole list, prefix
                    // included, is cleared.
                    string sSqlSelect = _expRptCommon.type == 103 || _expRptCommon.type == 104 ? "S_IDSTMT;E_IDENTRY;IDENTRYDETAILS;S_IBANACCOUNTID;S_ACCOUNTCURRENCY;E_CHGS_ID;E_INTEREST_ID;ED_CHGS_ID;ED_INTEREST_ID" :
                        _expRptCommon.format != 12 ? "S_IDSTMT;E_IDENTRY;IDENTRYDETAILS;S_IBANACCOUNTID;S_CLOSINGBALANCEDATETIME;S_ACCOUNTCURRENCY;E_CHGS_ID;E_INTEREST_ID;ED_CHGS_ID;ED_INTEREST_ID" : "";

                    // Fixed import dates bound CREATIONDATETIME at midnight of each given day,
                    // after m_FormatSqlDate has validated them.
                    if (!String.IsNullOrWhiteSpace(_exportData.fiximpdatefrom))
                    {
                        sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + m_FormatSqlDate(_exportData.fiximpdatefrom) + " 00:00:00'} ";
                    }
                    if (!String.IsNullOrWhiteSpace(_exportData.fiximpdateto))
                    {
                        sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + m_FormatSqlDate(_exportData.fiximpdateto) + " 00:00:00'} ";
                    }

                    // Statement exports (101) can also bound CLOSINGBALANCEDATETIME through the
                    // fixopedatedate pair; the other types ignore those settings.
                    if (_expRptCommon.type == 101)
                    {
                        if (!String.IsNullOrWhiteSpace(_exportData.fixopedatedatefrom))
                        {
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + m_FormatSqlDate(_exportData.fixopedatedatefrom) + " 00:00:00'} ";
                        }
                        if (!String.IsNullOrWhiteSpace(_exportData.fixopedatedateto))
                        {
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + m_FormatSqlDate(_exportData.fixopedatedateto) + " 00:00:00'} ";
                        }
                    }
                    // The only-not-exported option keeps rows created at or after the latest
                    // ENDJOB in DTSSTMTRPTJOB for this RPTID. With no job rows MAX(ENDJOB) is
                    // null, and the CASE returns the row's own CREATIONDATETIME minus 100, which
                    // lies below that row's value, so rows pass on the first run.
                    if (!String.IsNullOrWhiteSpace(_exportData.onlynotexported) && _exportData.onlynotexported == "1")
                    {
                        sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= (SELECT CASE WHEN MAX(ENDJOB) IS NULL THEN " + sTable + ".CREATIONDATETIME - 100 ELSE MAX(ENDJOB) END FROM DTSSTMTRPTJOB WHERE RPTID = " + p_hashParams["RPTID"]?.ToString() + ") ";
                    }

                    #region Definition des champs exportes
                    // Each configured field name is mapped by its prefix to a column name for the
                    // formatter. For 101, STMT. becomes S_, NTRY. becomes E_ and DET. is dropped.
                    // For 103 the prefixes are RPTENTRY. and RPTDET., and for 104 they are
                    // OPEENTRY. and OPEDET.
                    if (_exportData.fields != null)
                    {
                        for (int idx = 0; idx < _exportData.fields.Count; idx++)
                        {
                            String sField = "";
                            String sCurrentField = _exportData.fields[idx];
                            if (_expRptCommon.type == 101)
                            {
                                if (sCurrentField.StartsWith("STMT."))
                                {
                                    sField = sCurrentField.Replace("STMT.", "S_");
                                    // Mapped names longer than 30 characters are cut to their
                                    // first 30. Example: STMT.ACCOUNTNAME becomes S_ACCOUNTNAME,
                                    // which is short enough to keep whole.
                                    if (sField.Length > 30) sField = sField.Substring(0, 30);
                                }
                                else if (sCurrentField.StartsWith("NTRY."))
                                {
                                    // The CHRGS and INTEREST entries are groups: they expand to
                                    // twelve charge columns and four interest columns instead of
                                    // one.
                                    if (sCurrentField == "NTRY.CHRGS")
                                        sField = "E_CHGS_TYPE;E_CHGS_AMOUNT;E_CHGS_CURRENCY;E_CHGS_CREDITINDICATOR;E_CHGS_TAXRATE;E_CHGS_TAXAMOUNT;E_CHGS_TAXCURRENCY;E_CHGS_TOTALCHGANDTAXAMOUNT;E_CHGS_TOTALCHGANDTAXCURRENCY;E_CHGS_RATE;E_CHGS_BEARER;E_CHGS_TAXID";
                                    else if (sCurrentField == "NTRY.INTEREST")
                                        sField = "E_INTEREST_TYPE;E_INTEREST_AMOUNT;E_INTEREST_CURRENCY;E_INTEREST_CREDITINDICATOR";
                                    else
                                    {
                                        sField = sCurrentField.Replace("NTRY.", "E_");
                                        if (sField.Length > 30) sField = sField.Substring(0, 30);
                                    }
                                }
                                else if (sCurrentField.StartsWith("DET."))
                                {
                                    sField = sCurrentField.Replace("DET.", "");
                                    if (sField.Length > 30) sField = sField.Substring(0, 30);
                                }
                                // A field whose prefix is not recognised leaves sField empty, so
                                // only a separator is appended for it.
                                sSqlSelect = sSqlSelect + ";" + sField;
                            }
                            else if (_expRptCommon.type == 103)
                            {
                                if (sCurrentField.StartsWith("RPTENTRY."))
                                {
                                    if (sCurrentField == "RPTENTRY.CHRGS")
                                        sField = "E_CHGS_TYPE;E_CHGS_AMOUNT;E_CHGS_CURRENCY;E_CHGS_CREDITINDICATOR;E_CHGS_TAXRATE;E_CHGS_TAXAMOUNT;E_CHGS_TAXCURRENCY;E_CHGS_TOTALCHGANDTAXAMOUNT;E_CHGS_TOTALCHGANDTAXCURRENCY;E_CHGS_RATE;E_CHGS_BEARER;E_CHGS_TAXID";
                                    else if (sCurrentField == "RPTENTRY.INTEREST")
                                        sField = "E_INTEREST_TYPE;E_INTEREST_AMOUNT;E_INTEREST_CURRENCY;E_INTEREST_CREDITINDICATOR";
                                    else
                                    {
                                        sField = sCurrentField.Replace("RPTENTRY.", "E_");
                                        if (sField.Length > 30) sField = sField.Substring(0, 30);
                                    }
                                }
                                else if (sCurrentField.StartsWith("RPTDET."))
                                {
                                    sField = sCurrentField.Replace("RPTDET.", "");
                                    if (sField.Length > 30) sField = sField.Substring(0, 30);
                                }
                                sSqlSelect = sSqlSelect + ";" + sField;
                            }
                            else if (_expRptCommon.type == 104)
                            {
                                if (sCurrentField.StartsWith("OPEENTRY."))
                                {
                                    if (sCurrentField == "OPEENTRY.CHRGS")
                                        sField = "E_CHGS_TYPE;E_CHGS_AMOUNT;E_CHGS_CURRENCY;E_CHGS_CREDITINDICATOR;E_CHGS_TAXRATE;E_CHGS_TAXAMOUNT;E_CHGS_TAXCURRENCY;E_CHGS_TOTALCHGANDTAXAMOUNT;E_CHGS_TOTALCHGANDTAXCURRENCY;E_CHGS_RATE;E_CHGS_BEARER;E_CHGS_TAXID";
                                    else if (sCurrentField == "OPEENTRY.INTEREST")
                                        sField = "E_INTEREST_TYPE;E_INTEREST_AMOUNT;E_INTEREST_CURRENCY;E_INTEREST_CREDITINDICATOR";
                                    else
                                    {
                                        sField = sCurrentField.Replace("OPEENTRY.", "E_");
                                        if (sField.Length > 30) sField = sField.Substring(0, 30);
                                    }
                                }
                                else if (sCurrentField.StartsWith("OPEDET."))
                                {
                                    sField = sCurrentField.Replace("OPEDET.", "");
                                    if (sField.Length > 30) sField = sField.Substring(0, 30);
                                }
                                sSqlSelect = sSqlSelect + ";" + sField;
                            }
                        }
                    }
                    else
                        sSqlSelect = "";
                    #endregion

                    // Relative import periods bound CREATIONDATETIME with the same codes 1 to 7 as
                    // the report path, plus code 8 for the whole of yesterday. They are ANDed with
                    // fixed dates and with the not-exported filter, and no period label is built
                    // on this path.
                    if (!String.IsNullOrWhiteSpace(_exportData.curimpperval))
                    {
                        if (_exportData.curimpperval == "1")
                        {
                            String sDate_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sDate_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curimpperval == "2")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curimpperval == "3")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curimpperval == "4")
                        {
                            String sDate_Today = DateTime.Now.AddMonths(-12).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curimpperval == "5")
                        {
                            // As on the report path, the week starts on Sunday: DayOfWeek 0 to 6
                            // is subtracted from today's date.
                            String sDate_Today = DateTime.Now.Date.AddDays(-1 * (int)DateTime.Now.DayOfWeek).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curimpperval == "6")
                        {
                            DateTime date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                            String sPreviousMonthFirstDay = DateTime.Now.Date.ToString("yyyy-MM-01", CultureInfo.InvariantCulture);
                            String sPreviousMonthLastDay = date.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sPreviousMonthFirstDay + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sPreviousMonthLastDay + " 23:59:59'} ";
                        }
                        else if (_exportData.curimpperval == "7")
                        {
                            String sPreviousYearFirstDay = DateTime.Now.Date.ToString("yyyy-01-01", CultureInfo.InvariantCulture);
                            String sPreviousYearLastDay = DateTime.Now.ToString("yyyy-12-31", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sPreviousYearFirstDay + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sPreviousYearLastDay + " 23:59:59'} ";
                        }
                        else if (_exportData.curimpperval == "8")
                        {
                            // Code 8 goes one day back from now and covers that single day from
                            // 00:00:00 to 23:59:59.
                            String sDate_Today = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND " + sTable + ".CREATIONDATETIME <= {ts '" + sDate_Today + " 23:59:59'} ";
                        }
                    }
                    // Operation-date periods use the same codes on CLOSINGBALANCEDATETIME and
                    // apply only to statement exports (101); for 103 and 104 the setting is
                    // ignored.
                    if (!String.IsNullOrWhiteSpace(_exportData.curopedateperval) && _expRptCommon.type == 101)
                    {
                        if (_exportData.curopedateperval == "1")
                        {
                            String sDate_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sDate_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curopedateperval == "2")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curopedateperval == "3")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curopedateperval == "4")
                        {
                            String sDate_Today = DateTime.Now.AddMonths(-12).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curopedateperval == "5")
                        {
                            String sDate_Today = DateTime.Now.Date.AddDays(-1 * (int)DateTime.Now.DayOfWeek).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            String sDateNow_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sDateNow_Today + " 23:59:59'} ";
                        }
                        else if (_exportData.curopedateperval == "6")
                        {
                            DateTime dateOpe = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
                            String sSPreviousMonthFirstDay = DateTime.Now.Date.ToString("yyyy-MM-01", CultureInfo.InvariantCulture);
                            String sSPreviousMonthLastDay = dateOpe.AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sSPreviousMonthFirstDay + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sSPreviousMonthLastDay + " 23:59:59'} ";
                        }
                        else if (_exportData.curopedateperval == "7")
                        {
                            String sSPreviousYearFirstDay = DateTime.Now.Date.ToString("yyyy-01-01", CultureInfo.InvariantCulture);
                            String sSPreviousYearLastDay = DateTime.Now.ToString("yyyy-12-31", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sSPreviousYearFirstDay + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sSPreviousYearLastDay + " 23:59:59'} ";
                        }
                        else if (_exportData.curopedateperval == "8")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME >= {ts '" + sDate_Today + " 00:00:00'} ";
                            sCondition = sCondition + " AND dtsacctstmt_statement.CLOSINGBALANCEDATETIME <= {ts '" + sDate_Today + " 23:59:59'} ";
                        }
                    }

                    // The account restriction follows the same three cases as the report path, but
                    // each LOCALACCOUNTID is qualified with the export table name.
                    if (_exportData.accounts != null)
                    {
                        String sAccounts = "";
                        for (int idx = 0; idx < _exportData.accounts.Count; idx++)
                        {
                            if (String.IsNullOrEmpty(sAccounts))
                                sAccounts = "'" + _exportData.accounts[idx]?.Replace("'", "''") + "'";
                            else
                                sAccounts = sAccounts + ",'" + _exportData.accounts[idx]?.Replace("'", "''") + "'";
                        }
                        if (!String.IsNullOrEmpty(sAccounts))
                            sCondition = sCondition + " AND " + sTable + ".LOCALACCOUNTID in (" + sAccounts + ")";
                    }
                    else
                    {
                        if (p_strWidgetProfile == "SELFWORKING")
                        {
                            sCondition = sCondition + String.Format(" AND " + sTable + ".LOCALACCOUNTID NOT IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT A, UM_USER_PROFILES U WHERE A.PROFILE_CODE = U.PROFILE_CODE AND U.USER_CODE = '{0}' GROUP BY COMPTE)", _expRptCommon.foruser?.Replace("'", "''"));
                        }
                        else
                        {
                            // Same profile lookup as the report path: the model is found by
                            // profile name, and its decoded query supplies the allowed accounts.
                            XPathNavigator nodeModel = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKEXPORT']/model[@m = '" + p_strWidgetProfile + "']");
                            if (nodeModel != null)
                            {
                                string sTmpConnectionType = bIsOracleConnexion ? "ora" : "sql";
                                string sTmpSQLSource = Encoding.UTF8.GetString(Convert.FromBase64String(nodeModel.SelectSingleNode(String.Concat("security/account/", sTmpConnectionType)).Value.ToString()));
                                sTmpSQLSource = sTmpSQLSource.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                                sTmpSQLSource = sTmpSQLSource.Replace("$UMUSER$", _expRptCommon.foruser?.Replace("'", "''"));
                                String sAccounts = "";
                                cmdDtsImpConfig.CommandText = sTmpSQLSource;
                                rstDtsImpConfig = cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                                while (!rstDtsImpConfig.EOF)
                                {
                                    if (String.IsNullOrEmpty(sAccounts))
                                        sAccounts = "'" + rstDtsImpConfig[0] + "'";
                                    else
                                        sAccounts += ",'" + rstDtsImpConfig[0] + "'";

                                    rstDtsImpConfig.MoveNext();
                                }
                                rstDtsImpConfig.Close();
                                rstDtsImpConfig = null;

                                if (!String.IsNullOrEmpty(sAccounts))
                                    sCondition = sCondition + " AND " + sTable + ".LOCALACCOUNTID in (" + sAccounts + ")";
                                else
                                    sCondition = sCondition + " AND " + sTable + ".LOCALACCOUNTID = '_#NO_RIGHTS#_'";
                            }
                        }
                    }

                    // The format picks the formatter report name and the message identification.
                    // Formats 20, 21, 22, 23 and 25 share one argument shape: the escaped DSN, the
                    // condition and the output path, each in double quotes. Any format not listed
                    // throws, after all filters have been built.
                    if (_expRptCommon.format == 20)
                    {
                        sReportName = "E_REL120"; sMessageIdentification = "DBDTSACCTSTMT_TO_AFB120";
                        sReportQueryParameter = "\"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + sCondition + "\" \"" + p_hashParams["STMTOUTFILE"].ToString() + "\"";
                    }
                    else if (_expRptCommon.format == 21)
                    {
                        sReportName = "MT940"; sMessageIdentification = "DBDTSACCTSTMT_TO_MT940";
                        sReportQueryParameter = "\"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + sCondition + "\" \"" + p_hashParams["STMTOUTFILE"].ToString() + "\"";
                    }
                    else if (_expRptCommon.format == 22)
                    {
                        sReportName = "XML_CAMT053"; sMessageIdentification = "DBDTSACCTSTMT_TO_CAMT053";
                        sReportQueryParameter = "\"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + sCondition + "\" \"" + p_hashParams["STMTOUTFILE"].ToString() + "\"";
                    }
                    else if (_expRptCommon.format == 23)
                    {
                        sReportName = "AEB43"; sMessageIdentification = "DBDTSACCTSTMT_TO_AEB43";
                        sReportQueryParameter = "\"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + sCondition + "\" \"" + p_hashParams["STMTOUTFILE"].ToString() + "\"";
                    }
                    else if (_expRptCommon.format == 25)
                    {
                        sReportName = "XML_CAMT054"; sMessageIdentification = "DBDTSACCTNTF_TO_CAMT054";
                        sReportQueryParameter = "\"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + sCondition + "\" \"" + p_hashParams["STMTOUTFILE"].ToString() + "\"";
                    }
                    else if (_expRptCommon.format == 24)
                    {
                        if (_expRptCommon.type == 101)
                        {
                            sReportName = "RDC_EDITION"; sMessageIdentification = "RDC_STATEMENT_EDITION_V2";
                            // Format 24 uses the report-style shape: an empty field, P, the output
                            // path, the DSN and the condition, then a lowercase lang: code equal
                            // to the LCID minus 1024 as two hex digits. For example, 1036 - 1024 =
                            // 12 is written 0C. Only types 101 and 104 set names on this format.
                            sReportQueryParameter = String.Concat(" \"\" P \"", p_hashParams["STMTOUTFILE"].ToString(), "\" \"", DsnFi.Replace("\"", "\\\""), "\" \"", sCondition, "\" lang:", (_expRptCommon.lcid - 1024).ToString("X2"));
                        }
                        else if (_expRptCommon.type == 104)
                        {
                            sReportName = "RDC_EDITION"; sMessageIdentification = "RELOP_STATEMENT_EDITION_V2";
                            sReportQueryParameter = String.Concat(" \"\" P \"", p_hashParams["STMTOUTFILE"].ToString(), "\" \"", DsnFi.Replace("\"", "\\\""), "\" \"", sCondition, "\" lang:", (_expRptCommon.lcid - 1024).ToString("X2"));
                        }
                    }
                    else if (_expRptCommon.format == 11)
                    {
                        // Format 11 chooses the XML message identification by type. It appends
                        // .xml to the output path and passes sSqlSelect as a fourth quoted field.
                        if (_expRptCommon.type == 101)
                        {
                            sMessageIdentification = "DBDTSACCTSTMT_TO_XML";
                        }
                        else if (_expRptCommon.type == 103)
                        {
                            sMessageIdentification = "DBDTSACCTRPT_TO_XML";
                        }
                        else if (_expRptCommon.type == 104)
                        {
                            sMessageIdentification = "DBDTSACCTNTF_TO_XML";
                        }
                        sReportName = "XML";
                        sReportQueryParameter = "\"" + DsnFi.Replace("\"", "\\\"") + "\" \"" + sCondition + "\" \"" + p_hashParams["STMTOUTFILE"].ToString() + ".xml\" \"" + sSqlSelect + "\"";
                    }
                    else if (_expRptCommon.format == 12)
                    {
                        if (_expRptCommon.type == 101)
                        {
                            sMessageIdentification = "DBDTSACCTSTMT_TO_CSV";
                        }
                        else if (_expRptCommon.type == 103)
                        {
                            sMessageIdentification = "DBDTSACCTRPT_TO_CSV";
                        }
                        else if (_expRptCommon.type == 104)
                        {
                            sMessageIdentification = "DBDTSACCTNTF_TO_CSV";
                        }
                        sReportName = "CSV";
                        // Format 12 does the same with .csv and adds the lang: code, LCID minus
                        // 1024 in hex, after the column list.
                        sReportQueryParameter = String.Concat("\"", DsnFi.Replace("\"", "\\\""), "\" \"", sCondition, "\" \"", p_hashParams["STMTOUTFILE"].ToString(), ".csv\" \"", sSqlSelect, "\" lang:", (_expRptCommon.lcid - 1024).ToString("X2"));
                    }
                    else
                        throw new Exception("RunRptExpStmt error : Format [" + _expRptCommon.format + "] not implemented");


                    #region Lancement du report

                    // Same launch sequence as the report path, except that the third argument is
                    // the format's message identification rather than a visualisation name.
                    CFFMTMODLib.CFFmtRun _cFFmtRun = new CFFMTMODLib.CFFmtRun();
                    _cFFmtRun.ActiveConnection = cnDtsImpConfig;
                    int iCon = _cFFmtRun.FMTConnect("DTS");
                    int iFlags = 10;
                    int iWorkType = 0;
                    m_UpdateWorkType(ref iWorkType, 1, false);
                    m_UpdateWorkType(ref iWorkType, 3, false);

                    rc = _cFFmtRun.FMTWorkExecute("DTS", sReportName, sMessageIdentification, sReportQueryParameter, "", false, iFlags, iWorkType);

                    if (rc != 0)
                    {
                        _cFFmtRun.FMTGetErrorString(out p_strError, out int iErrorPos);
                    }

                    p_strTrace = _cFFmtRun.FMTReadTraceEx();
                    _cFFmtRun.FMTDisconnect(iCon);
                    #endregion
                }
                else if (_expRptCommon.type == 201 || _expRptCommon.type == 202 || _expRptCommon.type == 203 || _expRptCommon.type == 204)
                {
                    // Delete path: the condition begins with a not-null test on the key column of
                    // the chosen table, so every later filter appends with AND. The table and key
                    // follow the type: 201 statements with STATEMENTID, 202 reports with REPORTID,
                    // 203 notifications with NOTIFICATIONID, and 204 status messages with
                    // MESSAGEIDENTIFICATION.
                    String sCondition = (_expRptCommon.type == 201 ? "STATEMENTID" : _expRptCommon.type == 202 ? "REPORTID" : _expRptCommon.type == 203 ? "NOTIFICATIONID" : _expRptCommon.type == 204 ? "MESSAGEIDENTIFICATION" : "FIELD_ERROR1") + " IS NOT NULL ";
                    String sTable = _expRptCommon.type == 201 ? "DTSACCTSTMT_STATEMENT" : _expRptCommon.type == 202 ? "DTSACCTRPT_REPORT" : _expRptCommon.type == 203 ? "DTSACCTNTF_NOTIFICATION" : _expRptCommon.type == 204 ? "DTSACCTSTATUS_MESSAGE" : "TABLE_ERROR";
                    // sAcctTable holds the column name CREATIONDATETIME, which the import-date
                    // filters below compare.
                    String sAcctTable = "CREATIONDATETIME";
                    if (_expRptCommon.type == 201)
                    {
                        // For statements (201), operation dates describe the range to keep. With
                        // both bounds, rows whose CLOSINGBALANCEDATETIME is before the from date
                        // or after the to date are deleted. With one bound, only the side beyond
                        // that bound is deleted. Both comparisons use midnight of the given day.
                        if (!String.IsNullOrWhiteSpace(_delData.fiximpdatefromope) && !String.IsNullOrWhiteSpace(_delData.fiximpdatetoope))
                        {
                            sCondition = sCondition + " AND (CLOSINGBALANCEDATETIME < {ts '" + m_FormatSqlDate(_delData.fiximpdatefromope) + " 00:00:00'} ";
                            sCondition = sCondition + " OR CLOSINGBALANCEDATETIME > {ts '" + m_FormatSqlDate(_delData.fiximpdatetoope) + " 00:00:00'}) ";
                        }
                        else
                        {
                            if (!String.IsNullOrWhiteSpace(_delData.fiximpdatefromope))
                            {
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + m_FormatSqlDate(_delData.fiximpdatefromope) + " 00:00:00'} ";
                            }
                            if (!String.IsNullOrWhiteSpace(_delData.fiximpdatetoope))
                            {
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME > {ts '" + m_FormatSqlDate(_delData.fiximpdatetoope) + " 00:00:00'} ";
                            }
                        }
                        // Relative operation codes set a cut-off and delete everything older than
                        // it: 1 is midnight today, 2 seven days ago, 3 thirty days ago, 4 twelve
                        // months ago, 5 the Sunday of this week, 6 the first of this month and 7
                        // the first of this year. No code 8 exists on this path.
                        if (!String.IsNullOrWhiteSpace(_delData.curimppervalope))
                        {
                            if (_delData.curimppervalope == "1")
                            {
                                String sDate_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + sDate_Today + " 00:00:00'} ";
                            }
                            else if (_delData.curimppervalope == "2")
                            {
                                String sDate_Today = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + sDate_Today + " 00:00:00'} ";
                            }
                            else if (_delData.curimppervalope == "3")
                            {
                                String sDate_Today = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + sDate_Today + " 00:00:00'} ";
                            }
                            else if (_delData.curimppervalope == "4")
                            {
                                String sDate_Today = DateTime.Now.AddMonths(-12).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + sDate_Today + " 00:00:00'} ";
                            }
                            else if (_delData.curimppervalope == "5")
                            {
                                String sDate_Today = DateTime.Now.Date.AddDays(-1 * (int)DateTime.Now.DayOfWeek).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + sDate_Today + " 00:00:00'} ";
                            }
                            else if (_delData.curimppervalope == "6")
                            {
                                String sPreviousMonthFirstDay = DateTime.Now.Date.ToString("yyyy-MM-01", CultureInfo.InvariantCulture);
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + sPreviousMonthFirstDay + " 00:00:00'} ";
                            }
                            else if (_delData.curimppervalope == "7")
                            {
                                String sPreviousYearFirstDay = DateTime.Now.Date.ToString("yyyy-01-01", CultureInfo.InvariantCulture);
                                sCondition = sCondition + " AND CLOSINGBALANCEDATETIME < {ts '" + sPreviousYearFirstDay + " 00:00:00'} ";
                            }
                        }
                    }
                    // The same keep-range and cut-off logic is applied to CREATIONDATETIME for
                    // every delete type. Because all filters are ANDed, a row is deleted only if
                    // it lies outside every configured range and before every configured cut-off.
                    if (!String.IsNullOrWhiteSpace(_delData.fiximpdatefrom) && !String.IsNullOrWhiteSpace(_delData.fiximpdateto))
                    {
                        sCondition = sCondition + " AND (" + sAcctTable + " < {ts '" + m_FormatSqlDate(_delData.fiximpdatefrom) + " 00:00:00'} ";
                        sCondition = sCondition + " OR " + sAcctTable + " > {ts '" + m_FormatSqlDate(_delData.fiximpdateto) + " 00:00:00'}) ";
                    }
                    else
                    {
                        if (!String.IsNullOrWhiteSpace(_delData.fiximpdatefrom))
                        {
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + m_FormatSqlDate(_delData.fiximpdatefrom) + " 00:00:00'} ";
                        }
                        if (!String.IsNullOrWhiteSpace(_delData.fiximpdateto))
                        {
                            sCondition = sCondition + " AND " + sAcctTable + " > {ts '" + m_FormatSqlDate(_delData.fiximpdateto) + " 00:00:00'} ";
                        }
                    }
                    if (!String.IsNullOrWhiteSpace(_delData.curimpperval))
                    {
                        if (_delData.curimpperval == "1")
                        {
                            String sDate_Today = DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + sDate_Today + " 00:00:00'} ";
                        }
                        else if (_delData.curimpperval == "2")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-7).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + sDate_Today + " 00:00:00'} ";
                        }
                        else if (_delData.curimpperval == "3")
                        {
                            String sDate_Today = DateTime.Now.AddDays(-30).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + sDate_Today + " 00:00:00'} ";
                        }
                        else if (_delData.curimpperval == "4")
                        {
                            String sDate_Today = DateTime.Now.AddMonths(-12).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + sDate_Today + " 00:00:00'} ";
                        }
                        else if (_delData.curimpperval == "5")
                        {
                            String sDate_Today = DateTime.Now.Date.AddDays(-1 * (int)DateTime.Now.DayOfWeek).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + sDate_Today + " 00:00:00'} ";
                        }
                        else if (_delData.curimpperval == "6")
                        {
                            String sPreviousMonthFirstDay = DateTime.Now.Date.ToString("yyyy-MM-01", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + sPreviousMonthFirstDay + " 00:00:00'} ";
                        }
                        else if (_delData.curimpperval == "7")
                        {
                            String sPreviousYearFirstDay = DateTime.Now.Date.ToString("yyyy-01-01", CultureInfo.InvariantCulture);
                            sCondition = sCondition + " AND " + sAcctTable + " < {ts '" + sPreviousYearFirstDay + " 00:00:00'} ";
                        }
                    }

                    // Account restriction works as on the other paths. A non-null but empty list
                    // adds no account filter, so on this path the DELETE is then not limited by
                    // account.
                    if (_delData.accounts != null)
                    {
                        String sAccounts = "";
                        for (int idx = 0; idx < _delData.accounts.Count; idx++)
                        {
                            if (String.IsNullOrEmpty(sAccounts))
                                sAccounts = "'" + _delData.accounts[idx]?.Replace("'", "''") + "'";
                            else
                                sAccounts = sAccounts + ",'" + _delData.accounts[idx]?.Replace("'", "''") + "'";
                        }
                        if (!String.IsNullOrEmpty(sAccounts))
                            sCondition = sCondition + " AND LOCALACCOUNTID in (" + sAccounts + ")";
                    }
                    else
                    {
                        if (p_strWidgetProfile == "SELFWORKING")
                        {
                            sCondition = sCondition + String.Format(" AND LOCALACCOUNTID NOT IN (SELECT COMPTE FROM UM_PROFILES_ACCOUNT A, UM_USER_PROFILES U WHERE A.PROFILE_CODE = U.PROFILE_CODE AND U.USER_CODE = '{0}' GROUP BY COMPTE)", _expRptCommon.foruser?.Replace("'", "''"));
                        }
                        else
                        {
                            // The profile query's accounts limit which rows may be deleted; with
                            // no rows returned, the '_#NO_RIGHTS#_' comparison keeps the DELETE
                            // restricted instead of dropping the account filter.
                            XPathNavigator nodeModel = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKEXPORT']/model[@m = '" + p_strWidgetProfile + "']");
                            if (nodeModel != null)
                            {
                                string sTmpConnectionType = bIsOracleConnexion ? "ora" : "sql";
                                string sTmpSQLSource = Encoding.UTF8.GetString(Convert.FromBase64String(nodeModel.SelectSingleNode(String.Concat("security/account/", sTmpConnectionType)).Value.ToString()));
                                sTmpSQLSource = sTmpSQLSource.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                                sTmpSQLSource = sTmpSQLSource.Replace("$UMUSER$", _expRptCommon.foruser?.Replace("'", "''"));
                                String sAccounts = "";
                                cmdDtsImpConfig.CommandText = sTmpSQLSource;
                                rstDtsImpConfig = cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                                while (!rstDtsImpConfig.EOF)
                                {
                                    if (String.IsNullOrEmpty(sAccounts))
                                        sAccounts = "'" + rstDtsImpConfig[0] + "'";
                                    else
                                        sAccounts += ",'" + rstDtsImpConfig[0] + "'";

                                    rstDtsImpConfig.MoveNext();
                                }
                                rstDtsImpConfig.Close();
                                rstDtsImpConfig = null;

                                if (!String.IsNullOrEmpty(sAccounts))
                                    sCondition = sCondition + " AND LOCALACCOUNTID in (" + sAccounts + ")";
                                else
                                    sCondition = sCondition + " AND LOCALACCOUNTID = '_#NO_RIGHTS#_'";
                            }
                        }
                    }
                    // The DELETE runs with adExecuteNoRecords, and ADO reports the number of
                    // removed rows through objAffected, which is unboxed into p_iNbrDel.
                    cmdDtsImpConfig.CommandText = String.Format("DELETE FROM {0} WHERE {1} ", sTable, sCondition);
                    cmdDtsImpConfig.Execute(out objAffected, ref objParameters, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                    p_iNbrDel = (int)objAffected;

                    // STMTOUTFILE receives a one-line JSON object with the count, the table and
                    // the RPTID as strings, for example {"nbrdel":"12", "tabdel":
                    // "DTSACCTSTMT_STATEMENT", "rptiddel":"5"}. An existing file is overwritten.
                    File.WriteAllText(p_hashParams["STMTOUTFILE"].ToString(), String.Concat("{\"nbrdel\":\"", objAffected.ToString(), "\", \"tabdel\": \"", sTable, "\", \"rptiddel\":\"", p_hashParams["RPTID"]?.ToString(), "\"}"));
                }
                // On normal exit the shared connection is closed here; the formatter paths have
                // already released their own handle with FMTDisconnect.
                cmdDtsImpConfig = null;
                cnDtsImpConfig.Close();
                cnDtsImpConfig = null;

            }
            catch (Exception ex)
            {
                // The full exception, with HResult and stack trace, goes to the console only when
                // Debug is set.
                if (Debug) Console.WriteLine("RecordJob error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                if (cnDtsImpConfig != null)
                {
                    // The shared connection is closed if it is still open, so a failure at any
                    // step does not leave it open.
                    if (cnDtsImpConfig.State == (int)ADODB.ObjectStateEnum.adStateOpen) cnDtsImpConfig.Close();
                }
                // Only the message text is carried forward; the original exception type, inner
                // exception and stack trace are not attached to the new Exception.
                throw new Exception(ex.Message);
            }
        }

        /// <summary>
        /// Checks that a date is written as yyyy-MM-dd and returns it in the same form, ready for
        /// an ODBC {ts ...} literal. Surrounding whitespace is trimmed first. Any other layout,
        /// such as a missing leading zero or slashes, throws FormatException, and a null argument
        /// throws on Trim. Parsing and formatting both use the invariant culture, so the result
        /// does not depend on server settings.
        /// </summary>
        private static string m_FormatSqlDate(string p_strDate)
        {
            return DateTime.ParseExact(p_strDate.Trim(), "yyyy-MM-dd", CultureInfo.InvariantCulture).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }
    }
}
