/*
 * Five service operations create, update, delete, activate and deactivate bank statement report
 * definitions on behalf of the logged user. Each one builds a DTSBANKSTATEMENT.REPORTSTMT helper
 * from the "BKREPORT" widget entry of the current web workgroup and checks the user's right. It
 * then copies validated request fields into Report and ReportData objects and passes them to the
 * matching helper call. Failures come back in the reply's Erreur object instead of as exceptions,
 * and each outcome past the first guard is written to StmtRptAudit. Update and the list operations
 * load the stored report before acting, so the audit text can name it and the password policy's
 * four-eyes and active-lock rules can be applied. Create and Activate set the workgroup's entry in
 * ShutdownStmtEventTask3 after a successful change.
 */
using System;
using System.Collections.Generic;
using UMAPILib;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        //-----------------------------------------------------------
        //---------------- BANKSTATEMENT REPORT ---------------------
        //-----------------------------------------------------------

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public ReportingReportCreateRep ReportingReportCreate(ReportingReportCreateReq p_oReq)
        {
            // Console tracing runs only when the class-level Debug flag is set, and the same flag
            // is passed to the helper further down.
            if (Debug) Console.WriteLine("ReportingReportCreate method has been called");

            // The audit text is built before the try from the resource string for m_iAuditLang,
            // filled with the requested name and origin, so every later log line can reuse it. An
            // exception thrown while building it is not handled by this method's catch and reaches
            // the caller.
            string strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Create", m_iAuditLang), p_oReq.name, p_oReq.origin);

            ReportingReportCreateRep objRep = new ReportingReportCreateRep();
            // The reply always carries an Erreur instance. Success paths never write to it, so a
            // caller can tell success from failure by whether number and description were set.
            objRep.error = new Erreur();

            try
            {
                // Check the user's profile
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_CREATE_))
                {
                    // The rights check comes before any widget lookup or helper construction. The
                    // right's constant is reused as the error number, so the caller can see which
                    // right was missing.
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(string.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    objRep.error.number = _RIGHT_REPORT_SETUP_CREATE_;
                    objRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objRep;
                }

                // The BKREPORT widget entry of the current web workgroup supplies both the profile
                // and the initial catalog for the helper. Any exception from this lookup or from
                // the helper's constructor ends in the catch below and is reported through
                // HResult.
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                // A new helper is built on every call and bound to the request's foruser, so
                // nothing from an earlier request is reused.
                DTSBANKSTATEMENT.REPORTSTMT objStmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, p_oReq.foruser);
                objStmt.Debug = Debug;

                // Report holds the identity and presentation fields. ReportData, built further
                // down, holds the perimeter, filters, grouping, sorts and schedule.
                DTSBANKSTATEMENT.REPORTSTMT.Report stmtreport = new DTSBANKSTATEMENT.REPORTSTMT.Report();
                stmtreport.origin = p_oReq.origin;
                stmtreport.foruser = p_oReq.foruser;
                stmtreport.language = p_oReq.language;
                stmtreport.type = p_oReq.type;
                stmtreport.subtype = p_oReq.subtype;
                stmtreport.name = p_oReq.name;
                stmtreport.title = p_oReq.title;
                stmtreport.format = p_oReq.format;

                // Dedicated check
                bool bError = false;

                // Allowed subtypes depend on the type. Type "1" accepts 5, 6 or 7, types "2" and
                // "3" accept 1, 2, 3, 4 or 8, and type "4" accepts only 0. A type outside "1" to
                // "4" matches no case, leaves bError false and passes this check. Example: type
                // "2" with subtype "5" sets bError and the method returns error 1.
                switch (stmtreport.type)
                {
                    case "1":   // GENERAL BANK STATEMENT

                        if (stmtreport.subtype == "5" ||
                            stmtreport.subtype == "6" ||
                            stmtreport.subtype == "7") { /* OK */ }
                        else { bError = true; }
                        break;

                    case "2":   // CUSTOMER BANK STATEMENT
                    case "3":   // DETAILED BANK STATEMENT

                        if (stmtreport.subtype == "1" ||
                            stmtreport.subtype == "2" ||
                            stmtreport.subtype == "3" ||
                            stmtreport.subtype == "4" ||
                            stmtreport.subtype == "8") { /* OK */ }
                        else { bError = true; }
                        break;

                    case "4":   // EBICS TRANSFER
                        if (stmtreport.subtype == "0") { /* OK */ }
                        else { bError = true; }
                        break;
                }

                // Error number 1 marks a type and subtype pair that was refused. The method
                // returns before any ReportData is built.
                if (bError)
                {
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(string.Format("{0} : {1}", strAudit, "Bad subtype"));
                    objRep.error.number = 1;
                    objRep.error.description = "Bad subtype";
                    return objRep;
                }

                // ReportData is filled step by step below. A field is copied only when its branch
                // applies, so fields for unused branches stay as constructed.
                DTSBANKSTATEMENT.REPORTSTMT.ReportData stmtdata = new DTSBANKSTATEMENT.REPORTSTMT.ReportData();

                // PERIMETERS
                if (stmtreport.type != "4")
                {
                    // For every type other than "4", the perimeter type is mandatory and a null
                    // imppertyp is refused. Value "0" also needs curimpperval, and "1" needs both
                    // fiximpdatefrom and fiximpdateto. Any other value passes without copying
                    // extra fields.
                    if (p_oReq.imppertyp != null)
                    {
                        stmtdata.imppertyp = p_oReq.imppertyp;

                        switch (stmtdata.imppertyp)
                        {
                            case "0":
                                if (p_oReq.curimpperval == null)
                                    bError = true;
                                else
                                    stmtdata.curimpperval = p_oReq.curimpperval;
                                break;

                            case "1":
                                if (p_oReq.fiximpdatefrom == null || p_oReq.fiximpdateto == null)
                                    bError = true;
                                else
                                {
                                    stmtdata.fiximpdatefrom = p_oReq.fiximpdatefrom;
                                    stmtdata.fiximpdateto = p_oReq.fiximpdateto;
                                }
                                break;
                        }
                    }
                    else
                        bError = true;

                    // bError can only be true here because of the perimeter block, since a subtype
                    // error has already returned. Error number 2 is reserved for perimeter
                    // problems.
                    if (bError)
                    {
                        m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(string.Format("{0} : {1}", strAudit, "Bad perimeter period value"));
                        objRep.error.number = 2;
                        objRep.error.description = "Bad perimeter period value";
                        return objRep;
                    }

                    // Filters : all accounts or selected accounts
                    if (stmtreport.subtype == "8")
                    {
                        // Subtype "8" filters by banks and every other subtype filters by
                        // accounts. Only the value "0" copies an explicit list. Any other value,
                        // null included, leaves the list unset.
                        stmtdata.allbanks = p_oReq.allbanks;
                        if (stmtdata.allbanks == "0")
                        {
                            // The list constructor throws ArgumentNullException when p_oReq.banks
                            // is null, and the catch turns that into an error reply carrying its
                            // HResult.
                            stmtdata.banks = new List<string>(p_oReq.banks);
                        }
                    }
                    else
                    {
                        stmtdata.allaccounts = p_oReq.allaccounts;
                        if (stmtdata.allaccounts == "0")
                        {
                            // The same rule applies here: allaccounts "0" with a null accounts
                            // array ends in the catch rather than in a validation error.
                            stmtdata.accounts = new List<string>(p_oReq.accounts);
                        }
                    }
                }

                // Grouping and sorting are copied only for types "1" and "2". Types "3" and "4"
                // ignore any group or sort values in the request.
                if (stmtreport.type == "1" || stmtreport.type == "2")
                {
                    // Group 1
                    stmtdata.group = p_oReq.group;

                    // subgroup is taken only when a group is set and is not "0". With group "0" or
                    // null, a subgroup sent by the caller is dropped.
                    if (stmtdata.group != null && stmtdata.group != "0")
                        stmtdata.subgroup = p_oReq.subgroup;

                    // Sorts
                    stmtdata.sort1 = p_oReq.sort1;
                    // The sorts form a chain, each level copied only if the previous stored level
                    // is non-null and not "0". Example: sort1 "2", sort2 "0", sort3 "1" stores
                    // sort1 and sort2, and sort3 is ignored because sort2 is "0".
                    if (stmtdata.sort1 != null && stmtdata.sort1 != "0")
                        stmtdata.sort2 = p_oReq.sort2;
                    if (stmtdata.sort2 != null && stmtdata.sort2 != "0")
                        stmtdata.sort3 = p_oReq.sort3;
                }

                // PERIODS
                stmtdata.execdatefrom = p_oReq.execdatefrom;

                // execdatefrom is copied without any check. execdateto "1" requires execdatetodate
                // and "2" requires execdatetonb. Any other value, null included, requires nothing
                // further. bError is false on entry here because both earlier checks return when
                // it is set.
                stmtdata.execdateto = p_oReq.execdateto;
                if (stmtdata.execdateto == "1")
                {
                    if (p_oReq.execdatetodate == null)
                        bError = true;
                    else
                        stmtdata.execdatetodate = p_oReq.execdatetodate;
                }
                else if (stmtdata.execdateto == "2")
                {
                    if (p_oReq.execdatetonb == null)
                        bError = true;
                    else
                        stmtdata.execdatetonb = p_oReq.execdatetonb;
                }

                // exectime is copied as sent and is never validated.
                stmtdata.exectime = p_oReq.exectime;

                // periodtype "1" selects the day branch and "2" the week branch. Any other value,
                // null included, falls into the month branch, so a request without periodtype must
                // still carry periodmonth or it fails with error 3.
                stmtdata.periodtype = p_oReq.periodtype;

                if (stmtdata.periodtype == "1") // DAY
                {
                    stmtdata.periodday = p_oReq.periodday;
                    // With periodday "0", perioddaynb is required. Other periodday values are
                    // stored alone and need no count.
                    if (stmtdata.periodday == "0")  // EVERY
                    {
                        if (p_oReq.perioddaynb == null)
                            bError = true;
                        else
                            stmtdata.perioddaynb = p_oReq.perioddaynb;
                    }
                }
                else if (stmtdata.periodtype == "2") // WEEK
                {
                    // The week branch requires periodweeknb. The seven weekday flags are then
                    // copied exactly as sent, and none of them is required or cross-checked.
                    if (p_oReq.periodweeknb == null)
                        bError = true;
                    else
                    {
                        stmtdata.periodweeknb = p_oReq.periodweeknb;
                        stmtdata.periodweekmonday = p_oReq.periodweekmonday;
                        stmtdata.periodweektuesday = p_oReq.periodweektuesday;
                        stmtdata.periodweekwednesday = p_oReq.periodweekwednesday;
                        stmtdata.periodweekthursday = p_oReq.periodweekthursday;
                        stmtdata.periodweekfriday = p_oReq.periodweekfriday;
                        stmtdata.periodweeksaturday = p_oReq.periodweeksaturday;
                        stmtdata.periodweeksunday = p_oReq.periodweeksunday;
                    }
                }
                else // MONTH
                {
                    // periodmonth "0" needs both periodmonthnumday and periodmonthnumnb. Any other
                    // non-null value uses the rank form and needs all three of periodmonthrankpos,
                    // periodmonthrankday and periodmonthranknb. Example: periodmonth "1" with
                    // rankpos and ranknb set but rankday null sets bError.
                    if (p_oReq.periodmonth == null)
                        bError = true;
                    else
                    {
                        stmtdata.periodmonth = p_oReq.periodmonth;
                        if (stmtdata.periodmonth == "0")  // DAY NUMBER
                        {
                            if (p_oReq.periodmonthnumday == null || p_oReq.periodmonthnumnb == null)
                                bError = true;
                            else
                            {
                                stmtdata.periodmonthnumday = p_oReq.periodmonthnumday;
                                stmtdata.periodmonthnumnb = p_oReq.periodmonthnumnb;
                            }
                        }
                        else // RANK OF DAY
                        {
                            if (p_oReq.periodmonthrankpos == null || p_oReq.periodmonthrankday == null || p_oReq.periodmonthranknb == null)
                                bError = true;
                            else
                            {
                                stmtdata.periodmonthrankpos = p_oReq.periodmonthrankpos;
                                stmtdata.periodmonthrankday = p_oReq.periodmonthrankday;
                                stmtdata.periodmonthranknb = p_oReq.periodmonthranknb;
                            }
                        }
                    }
                }
                // bError collects failures from both the execdateto block and the period block,
                // and a single error 3 covers them all. The description therefore does not say
                // which field was missing.
                if (bError)
                {
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(string.Format("{0} : {1}", strAudit, "Bad generation period value"));
                    objRep.error.number = 3;
                    objRep.error.description = "Bad generation period value";
                    return objRep;
                }

                // ReportCreate receives the report by ref, and the elmntid copied into the reply
                // is read from it afterwards. Once creation succeeds, the handle for the user's
                // workgroup is set only when the dictionary exists and contains that workgroup.
                // Otherwise nothing is signalled and the create still counts as a success.
                objStmt.ReportCreate(m_oLoggedUser, ref stmtreport, stmtdata);

                // Trigger the EVENT_TRIGGER_TASK3 (launch task send bankstatements)
                if (ShutdownStmtEventTask3 != null && ShutdownStmtEventTask3.ContainsKey(m_oLoggedUser.Workgroup)) ShutdownStmtEventTask3[m_oLoggedUser.Workgroup].Set();

                // The reply's elmntid is the one value a caller needs in order to update, delete
                // or activate this report later.
                objRep.elmntid = stmtreport.elmntid;

                // The success entry is written only after both the create and the signal have
                // finished. An exception from either one logs an error entry instead.
                m_oLoggedUser.StmtRptAudit.AddStmtrptInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                // Every exception becomes a reply: HResult goes into error.number and Message into
                // description. The stack trace is only ever printed to the console in Debug mode.
                m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(string.Format("{0} : {1}", strAudit, ex.Message));
                objRep.error.number = ex.HResult;
                objRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("ReportingReportCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");

                // The early return keeps the reply as filled by the catch, and the final return
                // below is reached only on success.
                return objRep;
            }

            return objRep;
        }

        /// ================================================================================
        /// <summary>
        /// ReportingReportUpdate
        /// </summary>
        /// ---------------------------------------------------------------------------------
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public ReportingReportUpdateRep ReportingReportUpdate(ReportingReportUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("ReportingReportUpdate method has been called");

            ReportingReportUpdateRep objRep = new ReportingReportUpdateRep();
            objRep.error = new Erreur();

            // The first audit text names only the raw elmntid, so failures before the stored
            // report is loaded, such as a parse or widget lookup failure, are logged by id.
            string strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Update.Id", m_iAuditLang), p_oReq.elmntid);

            try
            {
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                DTSBANKSTATEMENT.REPORTSTMT objStmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, p_oReq.foruser);
                objStmt.Debug = Debug;

                DTSBANKSTATEMENT.REPORTSTMT.Report stmtreportfrom = new DTSBANKSTATEMENT.REPORTSTMT.Report();
                // Int64.Parse throws on a null, non-numeric or out-of-range elmntid, and that
                // exception ends in the catch. The helper fills stmtreportfrom with the stored
                // report, which later supplies type, subtype, name, origin, lastactionuser and
                // active.
                objStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.elmntid), ref stmtreportfrom);

                // From this point the audit text names the stored report by name and origin
                // instead of by id.
                strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Update", m_iAuditLang), stmtreportfrom.name, stmtreportfrom.origin);

                // Check the user's profile
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_UPDATE_))
                {
                    // Here the rights check runs after the report is loaded. A user without the
                    // update right still causes the lookup, and a lookup failure is reported
                    // instead of the permission error.
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    objRep.error.number = _RIGHT_REPORT_SETUP_UPDATE_;
                    objRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objRep;
                }

                // Check the password policy
                UMAPILib.PasswordPolicyWeb objPWP = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);

                // When the policy's FourEyesBankreport is on, the user recorded as the report's
                // last actor may not change it again. The comparison is an exact, case-sensitive
                // string equality with m_strWebUser. Example: a report last saved by the current
                // web user is refused while another user can update it.
                if (objPWP.FourEyesBankreport && stmtreportfrom.lastactionuser == m_strWebUser)
                {
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                    objRep.error.number = _4EYES_ERROR_;
                    objRep.error.description = _4EYES_ERROR_MSG_;
                    return objRep;
                }

                // Check for activated stmtrpt and activate ?
                if (objPWP.ActivateBankreport && stmtreportfrom.active)
                {
                    // When ActivateBankreport is on, an active report cannot be updated. The
                    // four-eyes check runs first, so when both rules apply, the four-eyes error is
                    // the one returned.
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _ACTIVATED_ERROR_MSG_));
                    objRep.error.number = _ACTIVATED_ERROR_;
                    objRep.error.description = _ACTIVATED_ERROR_MSG_;
                    return objRep;
                }

                // The target report carries only foruser, language, title and format from the
                // request. Type, subtype, name and origin stay as stored, and the checks below
                // read them from stmtreportfrom, so no subtype check like the one in create
                // appears here.
                DTSBANKSTATEMENT.REPORTSTMT.Report stmtreportto = new DTSBANKSTATEMENT.REPORTSTMT.Report();
                stmtreportto.foruser = p_oReq.foruser;
                stmtreportto.language = p_oReq.language;
                stmtreportto.title = p_oReq.title;
                stmtreportto.format = p_oReq.format;

                DTSBANKSTATEMENT.REPORTSTMT.ReportData stmtdata = new DTSBANKSTATEMENT.REPORTSTMT.ReportData();

                // Dedicated checks
                bool bError = false;

                // PERIMETERS
                if (stmtreportfrom.type != "4")
                {
                    // Unlike create, a null imppertyp is not refused. Null matches no case,
                    // nothing extra is copied and the stored perimeter type is left null.
                    stmtdata.imppertyp = p_oReq.imppertyp;
                    switch (stmtdata.imppertyp)
                    {
                        case "0":
                            if (p_oReq.curimpperval == null)
                                bError = true;
                            else
                                stmtdata.curimpperval = p_oReq.curimpperval;
                            break;

                        case "1":
                            if (p_oReq.fiximpdatefrom == null || p_oReq.fiximpdateto == null)
                                bError = true;
                            else
                            {
                                stmtdata.fiximpdatefrom = p_oReq.fiximpdatefrom;
                                stmtdata.fiximpdateto = p_oReq.fiximpdateto;
                            }
                            break;
                    }
                    // Error number 2 has the same meaning as in create. It is raised only for a
                    // missing value required by perimeter type "0" or "1".
                    if (bError)
                    {
                        m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, "Bad perimeter period value"));
                        objRep.error.number = 2;
                        objRep.error.description = "Bad perimeter period value";
                        return objRep;
                    }

                    // Filters : all accounts or selected accounts
                    if (stmtreportfrom.subtype == "8")
                    {
                        // Whether banks or accounts are filtered depends on the stored subtype,
                        // not on anything in the request. A null list with the "0" flag ends in
                        // the catch, just as in create.
                        stmtdata.allbanks = p_oReq.allbanks;
                        if (stmtdata.allbanks == "0")
                        {
                            stmtdata.banks = new List<string>(p_oReq.banks);
                        }
                    }
                    else
                    {
                        stmtdata.allaccounts = p_oReq.allaccounts;
                        if (stmtdata.allaccounts == "0")
                        {
                            stmtdata.accounts = new List<string>(p_oReq.accounts);
                        }
                    }
                }

                // Grouping and sorting again depend on the stored type: only types "1" and "2"
                // accept group and sort values.
                if (stmtreportfrom.type == "1" || stmtreportfrom.type == "2")
                {
                    // Group 1
                    stmtdata.group = p_oReq.group;

                    if (stmtdata.group != null && stmtdata.group != "0")
                        stmtdata.subgroup = p_oReq.subgroup;

                    // Sorts
                    stmtdata.sort1 = p_oReq.sort1;
                    if (stmtdata.sort1 != null && stmtdata.sort1 != "0")
                        stmtdata.sort2 = p_oReq.sort2;
                    if (stmtdata.sort2 != null && stmtdata.sort2 != "0")
                        stmtdata.sort3 = p_oReq.sort3;
                }

                // PERIODS
                if (p_oReq.execdatefrom != null)
                    stmtdata.execdatefrom = p_oReq.execdatefrom;

                // Each schedule field is optional on update. A null execdatefrom, execdateto,
                // exectime or periodtype is simply not copied, and the matching ReportData field
                // stays as constructed for ReportUpdate to handle.
                if (p_oReq.execdateto != null)
                {
                    stmtdata.execdateto = p_oReq.execdateto;
                    if (stmtdata.execdateto == "1")
                    {
                        if (p_oReq.execdatetodate == null)
                            bError = true;
                        else
                            stmtdata.execdatetodate = p_oReq.execdatetodate;
                    }
                    else if (stmtdata.execdateto == "2")
                    {
                        if (p_oReq.execdatetonb == null)
                            bError = true;
                        else
                            stmtdata.execdatetonb = p_oReq.execdatetonb;
                    }
                }

                if (p_oReq.exectime != null)
                    stmtdata.exectime = p_oReq.exectime;

                // Only a non-null periodtype runs the day, week and month rules, which then match
                // create. Any value other than "1" or "2" is treated as a month.
                if (p_oReq.periodtype != null)
                {
                    stmtdata.periodtype = p_oReq.periodtype;

                    if (stmtdata.periodtype == "1") // DAY
                    {
                        stmtdata.periodday = p_oReq.periodday;
                        if (stmtdata.periodday == "0")  // EVERY
                        {
                            if (p_oReq.perioddaynb == null)
                                bError = true;
                            else
                                stmtdata.perioddaynb = p_oReq.perioddaynb;
                        }
                    }
                    else if (stmtdata.periodtype == "2") // WEEK
                    {
                        if (p_oReq.periodweeknb == null)
                            bError = true;
                        else
                        {
                            stmtdata.periodweeknb = p_oReq.periodweeknb;
                            stmtdata.periodweekmonday = p_oReq.periodweekmonday;
                            stmtdata.periodweektuesday = p_oReq.periodweektuesday;
                            stmtdata.periodweekwednesday = p_oReq.periodweekwednesday;
                            stmtdata.periodweekthursday = p_oReq.periodweekthursday;
                            stmtdata.periodweekfriday = p_oReq.periodweekfriday;
                            stmtdata.periodweeksaturday = p_oReq.periodweeksaturday;
                            stmtdata.periodweeksunday = p_oReq.periodweeksunday;
                        }
                    }
                    else // MONTH
                    {
                        // In the month branch, periodmonth is still required once periodtype is
                        // present, even though a missing periodtype skips the whole block.
                        if (p_oReq.periodmonth == null)
                            bError = true;
                        else
                        {
                            stmtdata.periodmonth = p_oReq.periodmonth;
                            if (stmtdata.periodmonth == "0")  // DAY NUMBER
                            {
                                if (p_oReq.periodmonthnumday == null || p_oReq.periodmonthnumnb == null)
                                    bError = true;
                                else
                                {
                                    stmtdata.periodmonthnumday = p_oReq.periodmonthnumday;
                                    stmtdata.periodmonthnumnb = p_oReq.periodmonthnumnb;
                                }
                            }
                            else // RANK OF DAY
                            {
                                if (p_oReq.periodmonthrankpos == null || p_oReq.periodmonthrankday == null || p_oReq.periodmonthranknb == null)
                                    bError = true;
                                else
                                {
                                    stmtdata.periodmonthrankpos = p_oReq.periodmonthrankpos;
                                    stmtdata.periodmonthrankday = p_oReq.periodmonthrankday;
                                    stmtdata.periodmonthranknb = p_oReq.periodmonthranknb;
                                }
                            }
                        }
                    }
                }
                // One error 3 covers both the execdateto and the period failures, as in create.
                if (bError)
                {
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, "Bad generation period value"));
                    objRep.error.number = 3;
                    objRep.error.description = "Bad generation period value";
                    return objRep;
                }

                // ReportUpdate receives the stored report, the new presentation fields and the new
                // data together. No workgroup event is signalled after an update.
                objStmt.ReportUpdate(m_oLoggedUser, stmtreportfrom, stmtreportto, stmtdata);

                // The success entry uses the name and origin of the stored report, not any value
                // from the request.
                m_oLoggedUser.StmtRptAudit.AddStmtrptInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));
                objRep.error.number = ex.HResult;
                objRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("ReportingReportUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return objRep;
            }

            return objRep;
        }

        /// ================================================================================
        /// <summary>
        /// ReportingReportDelete
        /// </summary>
        /// ---------------------------------------------------------------------------------
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public ReportingReportDeleteRep ReportingReportDelete(ReportingReportDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("ReportingReportDelete method has been called");

            ReportingReportDeleteRep objRep = new ReportingReportDeleteRep();
            objRep.error = new Erreur();

            // A null or empty list returns at once. The reply then has an untouched Erreur, no
            // successlist assigned and no audit entry written.
            if (p_oReq.reportslist == null || p_oReq.reportslist.Length == 0) return objRep;

            // The audit text first names only the first id, which is the only one known before
            // anything is loaded.
            string strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Delete.Id", m_iAuditLang), p_oReq.reportslist[0]);

            objRep.successlist = new List<string>();
            string strElmntId = null;

            try
            {
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                // The helper is built with a null foruser here, while create and update pass the
                // request's foruser.
                DTSBANKSTATEMENT.REPORTSTMT objStmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, null);
                objStmt.Debug = Debug;

                DTSBANKSTATEMENT.REPORTSTMT.Report stmtreport = new DTSBANKSTATEMENT.REPORTSTMT.Report();
                // The first id is loaded only so that the rights check can be logged with a report
                // name. The loop then loads that same id again.
                objStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.reportslist[0]), ref stmtreport);

                strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Delete", m_iAuditLang), stmtreport.name, stmtreport.origin);

                // Check the user's profile
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_DELETE_))
                {
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    objRep.error.number = _RIGHT_REPORT_SETUP_DELETE_;
                    objRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objRep;
                }

                // Check the password policy
                UMAPILib.PasswordPolicyWeb objPWP = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);

                bool hasActivateBkstmt = objPWP.ActivateBankreport;
                bool hasFourEyesBkstmt = objPWP.FourEyesBankreport;
                bool error4eyes = false;
                bool errorActivated = false;

                // Each id is handled on its own, and a refused item does not stop the rest.
                // Example: with four-eyes on and ids a, b, c where b was last touched by the
                // current user, a and c are deleted, successlist holds a and c, and the reply
                // carries the four-eyes error.
                for (int i = 0; i < p_oReq.reportslist.Length; i++)
                {
                    objStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.reportslist[i]), ref stmtreport);

                    strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Delete", m_iAuditLang), stmtreport.name, stmtreport.origin);

                    strElmntId = p_oReq.reportslist[i];

                    // The four-eyes rule is tested before the active rule. An item that breaks
                    // both only sets error4eyes, and its log line names the four-eyes message.
                    if (hasFourEyesBkstmt && stmtreport.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                        error4eyes = true;
                    }
                    else if (hasActivateBkstmt && stmtreport.active)
                    {
                        m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _ACTIVATED_ERROR_MSG_));
                        errorActivated = true;
                    }
                    else
                    {
                        // An id is added to successlist only after ReportDelete returns, so
                        // successlist lists exactly the deletions that completed.
                        objStmt.ReportDelete(m_oLoggedUser, stmtreport);
                        objRep.successlist.Add(strElmntId);
                        m_oLoggedUser.StmtRptAudit.AddStmtrptInfoLog(strAudit);
                    }
                }

                // When both flags are set, the four-eyes error wins and the active-report error is
                // not reported. The per-item details were already logged inside the loop.
                if (error4eyes)
                {
                    objRep.error.number = _4EYES_ERROR_;
                    objRep.error.description = _4EYES_ERROR_MSG_;
                    return objRep;
                }
                if (errorActivated)
                {
                    objRep.error.number = _ACTIVATED_ERROR_;
                    objRep.error.description = _ACTIVATED_ERROR_MSG_;
                    return objRep;
                }
            }
            catch (Exception ex)
            {
                // When a lookup or deletion throws mid-loop, reports deleted earlier stay deleted
                // and remain in successlist, and the remaining ids are not processed. itemerror
                // receives whatever id strElmntId last held.
                m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));
                if (strElmntId != null) objRep.itemerror = strElmntId;
                objRep.error.number = ex.HResult;
                objRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("ReportingReportDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return objRep;
            }

            return objRep;
        }

        /// ================================================================================
        /// <summary>
        /// ReportingReportActivate
        /// </summary>
        /// ---------------------------------------------------------------------------------
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public ReportingReportActivateRep ReportingReportActivate(ReportingReportActivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("ReportingReportActivate method has been called");

            ReportingReportActivateRep objRep = new ReportingReportActivateRep();
            objRep.error = new Erreur();

            // The same empty-list shortcut as in delete applies: no successlist, no audit entry
            // and an untouched Erreur.
            if (p_oReq.reportslist == null || p_oReq.reportslist.Length == 0) return objRep;

            string strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Activate.Id", m_iAuditLang), p_oReq.reportslist[0]);

            objRep.successlist = new List<string>();
            string strElmntId = null;

            try
            {
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                DTSBANKSTATEMENT.REPORTSTMT objStmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, null);
                objStmt.Debug = Debug;

                DTSBANKSTATEMENT.REPORTSTMT.Report stmtreport = new DTSBANKSTATEMENT.REPORTSTMT.Report();
                // As in delete, the first report is loaded only to name it in the rights-check
                // audit line, and the loop loads it again.
                objStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.reportslist[0]), ref stmtreport);

                strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Activate", m_iAuditLang), stmtreport.name, stmtreport.origin);

                // Check the user's profile
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_ACTIVATE_))
                {
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    objRep.error.number = _RIGHT_REPORT_SETUP_ACTIVATE_;
                    objRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objRep;
                }

                // Check the password policy
                UMAPILib.PasswordPolicyWeb objPWP = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);

                // Only the four-eyes rule applies to activation. A report that is already active
                // is not refused here, and what happens to it is left to ReportActivate.
                bool hasFourEyesBkstmt = objPWP.FourEyesBankreport;
                bool error4eyes = false;

                for (int i = 0; i < p_oReq.reportslist.Length; i++)
                {
                    objStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.reportslist[i]), ref stmtreport);
                    strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Activate", m_iAuditLang), stmtreport.name, stmtreport.origin);
                    strElmntId = p_oReq.reportslist[i];
                    if (hasFourEyesBkstmt && stmtreport.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                        error4eyes = true;
                    }
                    else
                    {
                        // The workgroup handle is set once for each successful activation, so
                        // activating three reports in one call sets it up to three times. A
                        // refused item sets nothing.
                        objStmt.ReportActivate(m_oLoggedUser, stmtreport);
                        // Trigger the EVENT_TRIGGER_TASK3 (launch task send bankstatements)
                        if (ShutdownStmtEventTask3 != null && ShutdownStmtEventTask3.ContainsKey(m_oLoggedUser.Workgroup)) ShutdownStmtEventTask3[m_oLoggedUser.Workgroup].Set();
                        objRep.successlist.Add(strElmntId);
                        m_oLoggedUser.StmtRptAudit.AddStmtrptInfoLog(strAudit);
                    }
                }

                // A four-eyes refusal on any item turns the whole reply into that error, even
                // though other items may already be listed in successlist.
                if (error4eyes)
                {
                    objRep.error.number = _4EYES_ERROR_;
                    objRep.error.description = _4EYES_ERROR_MSG_;
                    return objRep;
                }
            }
            catch (Exception ex)
            {
                // The partial-progress rules match delete: earlier activations stand, later ids
                // are skipped and itemerror carries the id last stored.
                m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));
                if (strElmntId != null) objRep.itemerror = strElmntId;
                objRep.error.number = ex.HResult;
                objRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("ReportingReportActivate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return objRep;
            }

            return objRep;
        }

        /// ================================================================================
        /// <summary>
        /// ReportingReportDeactivate
        /// </summary>
        /// ---------------------------------------------------------------------------------
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - BANK STATEMENT", false)]
        public ReportingReportDeactivateRep ReportingReportDeactivate(ReportingReportDeactivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("ReportingReportDeactivate method has been called");

            ReportingReportDeactivateRep objRep = new ReportingReportDeactivateRep();
            objRep.error = new Erreur();

            // An empty or null list returns a bare reply, as in delete and activate.
            if (p_oReq.reportslist == null || p_oReq.reportslist.Length == 0) return objRep;

            string strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Deactivate.Id", m_iAuditLang), p_oReq.reportslist[0]);

            objRep.successlist = new List<string>();
            string strElmntId = null;

            try
            {
                String strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                DTSBANKSTATEMENT.REPORTSTMT objStmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, null);
                objStmt.Debug = Debug;

                DTSBANKSTATEMENT.REPORTSTMT.Report stmtreport = new DTSBANKSTATEMENT.REPORTSTMT.Report();
                // The first id is again loaded only so that the permission audit line can name the
                // report.
                objStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.reportslist[0]), ref stmtreport);

                strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Deactivate", m_iAuditLang), stmtreport.name, stmtreport.origin);

                // Check the user's profile
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_DEACTIVATE_))
                {
                    m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    objRep.error.number = _RIGHT_REPORT_SETUP_DEACTIVATE_;
                    objRep.error.description = _PERMISSION_ERROR_MSG_;
                    return objRep;
                }

                // Check the password policy
                UMAPILib.PasswordPolicyWeb objPWP = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);

                // Only the four-eyes rule applies to deactivation. There is no check on the
                // report's current active state.
                bool hasFourEyesBkstmt = objPWP.FourEyesBankreport;
                bool error4eyes = false;

                for (int i = 0; i < p_oReq.reportslist.Length; i++)
                {
                    objStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.reportslist[i]), ref stmtreport);

                    strAudit = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtrpt.Deactivate", m_iAuditLang), stmtreport.name, stmtreport.origin);

                    strElmntId = p_oReq.reportslist[i];

                    if (hasFourEyesBkstmt && stmtreport.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, _4EYES_ERROR_MSG_));
                        error4eyes = true;
                    }
                    else
                    {
                        // No workgroup event is signalled after a deactivation. Only create and
                        // activate set it.
                        objStmt.ReportDeactivate(m_oLoggedUser, stmtreport);
                        objRep.successlist.Add(strElmntId);
                        m_oLoggedUser.StmtRptAudit.AddStmtrptInfoLog(strAudit);
                    }
                }

                // Items that passed the rule are already deactivated and listed in successlist
                // when this error is returned.
                if (error4eyes)
                {
                    objRep.error.number = _4EYES_ERROR_;
                    objRep.error.description = _4EYES_ERROR_MSG_;
                    return objRep;
                }
            }
            catch (Exception ex)
            {
                // A failure part way through leaves the earlier deactivations in place, and
                // itemerror carries the id last stored in strElmntId.
                m_oLoggedUser.StmtRptAudit.AddStmtrptErrorLog(String.Format("{0} : {1}", strAudit, ex.Message));
                if (strElmntId != null) objRep.itemerror = strElmntId;
                objRep.error.number = ex.HResult;
                objRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("ReportingReportDeactivate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return objRep;
            }

            return objRep;
        }

    }
}
