/*
 * Serves the service operations that list, read, create, update and delete bank-statement export
 * definitions for the logged user. Each operation reads the workgroup's BKEXPORT profile and
 * catalog from the shared static widget configuration. It builds an EXPORTSTMT helper from them
 * and the logged user, checks the caller's rights, then hands the real work to that helper.
 * Exceptions never leave an operation: they are caught and returned in the reply's error as the
 * exception's HResult and message. Create, update and delete also write info or error entries to
 * the user's StmtExpAudit log, and create signals the workgroup's event once the export is saved.
 */
using DevTrends.WCFDataAnnotations;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO.Compression;
using System.Runtime;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Configuration;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Xml.XPath;
using System.Xml.Xsl;
using CYVOVO;
using SELLATOR;
using DTSBANKSTATEMENT;
using SwaggerWcf.Attributes;
using UMAPILib;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region Bkstmt BkstmtExport
        /// <summary>
        /// Returns the export definitions the logged user can see, plus the duplicate list and the
        /// widget profile; with getlist "1" it also fills the user, origin, account, bank and
        /// company lists used to fill the setup screen.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportListRep ExportingExportList(ExportingExportListReq p_oReq)
        {
            if (Debug)
            {
                System.Console.WriteLine("ExportingExportList method has been called");
            }

            // The reply, its error and its export list are created before any check, so every
            // early return and the catch hand back non-null objects.
            ExportingExportListRep oRep = new ExportingExportListRep();
            oRep.error = new Erreur();
            oRep.exports = new System.Collections.Generic.List<DTSBANKSTATEMENT.EXPORTSTMT.Export>();

            try
            {
                // Without the setup-access right the reply carries the right's constant as the
                // error number, and no list is fetched.
                if (!this.m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)BKSTMT._RIGHT_EXPORT_SETUP_ACCESS_))
                {
                    oRep.error.number = BKSTMT._RIGHT_EXPORT_SETUP_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // A workgroup or "BKEXPORT" key missing from m_dicWidgetInfo throws
                // KeyNotFoundException here, which the catch below turns into an error reply.
                string strWidgetProfile = BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;

                // The last constructor argument is null here, where the for-user and create/update
                // operations pass p_oReq.foruser.
                EXPORTSTMT o = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, this.m_oLoggedUser, null);
                o.Debug = BKSTMT.Debug;
                // An empty accounts list is sent on as null, so ExportList gets the same argument
                // for a missing list and an empty one.
                oRep.exports = o.ExportList(this.m_oLoggedUser, p_oReq.accountnumber, (p_oReq.accounts == null || p_oReq.accounts.Count == 0) ? null : p_oReq.accounts);

                oRep.exportsduplicate = o.ExportDuplicateList(this.m_oLoggedUser);
                oRep.widgetprofile = strWidgetProfile;

                // Only the exact string "1" asks for the extra lists; any other value, null
                // included, leaves them unset in the reply.
                if (p_oReq.getlist == "1")
                {
                    oRep.userlist = o.UserList(this.m_oLoggedUser);
                    // The "SELFWORKING" profile asks the helper for the origin list; every other
                    // profile reads its display settings from the BKEXPORT model node named after
                    // the profile.
                    if (strWidgetProfile == "SELFWORKING")
                    {
                        oRep.originlist = o.OriginList(this.m_oLoggedUser);
                    }
                    else
                    {
                        // check if the model's display/copyrights node is set to false
                        XPathNavigator objModelNav = BKSTMT.m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKEXPORT']/model[@m = '" + strWidgetProfile + "']");
                        if ((objModelNav != null) && (objModelNav.SelectSingleNode("display/copyrights").ToString() == "false"))
                        {
                            oRep.copyrights = false;
                        }
                        // check if the model's display/origin node is set to false
                        if ((objModelNav != null) && (objModelNav.SelectSingleNode("display/origin").ToString() == "false"))
                        {
                            // A model whose display/origin node reads "false" gets no origin list
                            // at all, rather than an empty one.
                            oRep.originlist = null;
                        }
                        else
                        {
                            // Otherwise the only origin offered is the profile name itself; this
                            // is also the path taken when no model node matches the profile.
                            oRep.originlist = new List<string>();
                            oRep.originlist.Add(strWidgetProfile);
                        }
                    }

                    // These three lists are filled for every profile, after the origin handling.
                    oRep.accountlist = o.AccountList(this.m_oLoggedUser);
                    oRep.banklist = o.BankList(this.m_oLoggedUser);
                    oRep.companylist = o.CompanyList(this.m_oLoggedUser);
                }
            }
            catch (Exception e)
            {
                // Any failure, such as a bad configuration key or an error inside the helper,
                // becomes HResult and message in the reply instead of a fault sent to the client.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug)
                {
                    System.Console.WriteLine("ExportingExportList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return (oRep);
            }

            return (oRep);
        }

        /// <summary>
        /// Reads the stored settings (perimeter, accounts, banks, fields, schedule) of one export,
        /// identified by the numeric elmntid string in the request.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportDataRep ExportingExportData(ExportingExportDataReq p_oReq)
        {
            if (Debug)
            {
                System.Console.WriteLine("ExportingExportData method has been called");
            }

            ExportingExportDataRep oRep = new ExportingExportDataRep();
            oRep.error = new Erreur();
            // The data object and its three lists start empty, so a caller that is refused or
            // fails still gets non-null lists to read.
            oRep.data = new DTSBANKSTATEMENT.EXPORTSTMT.ExportData();
            oRep.data.accounts = new System.Collections.Generic.List<string>();
            oRep.data.banks = new System.Collections.Generic.List<string>();
            oRep.data.fields = new System.Collections.Generic.List<string>();

            try
            {
                string strWidgetProfile = BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT o = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, this.m_oLoggedUser, null);
                o.Debug = BKSTMT.Debug;
                DTSBANKSTATEMENT.EXPORTSTMT.Export oExport = new DTSBANKSTATEMENT.EXPORTSTMT.Export();
                // long.Parse throws on a non-numeric or out-of-range elmntid; the lookup runs
                // before the right check, so such a request reports the parse error whatever the
                // caller's rights.
                o.GetExportFromElmntid(m_oLoggedUser, long.Parse(p_oReq.elmntid), ref oExport);

                // Reading the data needs the edit right, not the access right that the list
                // operation checks.
                if (!this.m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)BKSTMT._RIGHT_EXPORT_SETUP_EDIT_))
                {
                    oRep.error.number = BKSTMT._RIGHT_EXPORT_SETUP_EDIT_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                else
                {
                    // ExportGetData fills the reply's data object through the ref argument;
                    // nothing else is copied into the reply.
                    o.ExportGetData(this.m_oLoggedUser, oExport, ref oRep.data);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug)
                {
                    System.Console.WriteLine("ExportingExportData error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return (oRep);
            }

            return (oRep);
        }

        /// <summary>
        /// Returns the origin, account, bank and company lists for building an export on behalf of
        /// p_oReq.foruser.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportForUserListRep ExportingExportForUserList(ExportingExportForUserListReq p_oReq)
        {
            if (Debug)
            {
                System.Console.WriteLine("ExportingExportForUserList method has been called");
            }

            ExportingExportForUserListRep oRep = new ExportingExportForUserListRep();
            oRep.error = new Erreur();

            try
            {
                // Either the create right or the update right is enough; when both are missing the
                // error number is the create right's constant.
                if (!this.m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)BKSTMT._RIGHT_EXPORT_SETUP_CREATE_) && !this.m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)BKSTMT._RIGHT_EXPORT_SETUP_UPDATE_))
                {
                    oRep.error.number = BKSTMT._RIGHT_EXPORT_SETUP_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                string strWidgetProfile = BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;

                // Unlike the list operation, the foruser value from the request is passed to the
                // helper, and the lists below come from that helper.
                EXPORTSTMT o = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, this.m_oLoggedUser, p_oReq.foruser);
                o.Debug = BKSTMT.Debug;

                if (strWidgetProfile == "SELFWORKING")
                {
                    oRep.originlist = o.OriginList(this.m_oLoggedUser);
                }
                else
                {
                    // check if the model's display/origin node is set to false
                    XPathNavigator objModelNav = BKSTMT.m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKEXPORT']/model[@m = '" + strWidgetProfile + "']");
                    // A model node whose display/origin value is "false" yields a null origin
                    // list; any other value, or no matching model node, yields the profile name
                    // alone.
                    if ((objModelNav != null) && (objModelNav.SelectSingleNode("display/origin").ToString() == "false"))
                    {
                        oRep.originlist = null;
                    }
                    else
                    {
                        oRep.originlist = new List<string>();
                        oRep.originlist.Add(strWidgetProfile);
                    }
                }

                // The three lists are asked for with the logged user even though the helper was
                // built with foruser.
                oRep.accountlist = o.AccountList(this.m_oLoggedUser);
                oRep.banklist = o.BankList(this.m_oLoggedUser);
                oRep.companylist = o.CompanyList(this.m_oLoggedUser);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug)
                {
                    System.Console.WriteLine("ExportingExportForUserList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return (oRep);
            }

            return (oRep);
        }

        /// <summary>
        /// Builds a new export definition from the request, checks its type, subtype, perimeter
        /// period and generation schedule, saves it and returns its elmntid.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportCreateRep ExportingExportCreate(ExportingExportCreateReq p_oReq)
        {
            if (Debug)
            {
                System.Console.WriteLine("ExportingExportCreate method has been called");
            }

            // The audit text is built before the try so the catch and every rejection can log it;
            // a format string missing from the resource manager would make this line throw outside
            // the try.
            string sAuditInfoMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Create", this.m_iAuditLang), p_oReq.name, p_oReq.origin);
            ExportingExportCreateRep oRep = new ExportingExportCreateRep();
            oRep.error = new Erreur();

            try
            {
                // A refused create is written to the audit error log before returning, unlike the
                // read-only operations above.
                if (!this.m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)BKSTMT._RIGHT_EXPORT_SETUP_CREATE_))
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = BKSTMT._RIGHT_EXPORT_SETUP_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                string strWidgetProfile = BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;

                EXPORTSTMT o = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, this.m_oLoggedUser, p_oReq.foruser);
                o.Debug = BKSTMT.Debug;

                // Only these identity fields come from the request; elmntid is filled in by
                // ExportCreate through the ref argument.
                DTSBANKSTATEMENT.EXPORTSTMT.Export oExport = new DTSBANKSTATEMENT.EXPORTSTMT.Export();
                oExport.origin = p_oReq.origin;
                oExport.foruser = p_oReq.foruser;
                oExport.language = p_oReq.language;
                oExport.type = p_oReq.type;
                oExport.subtype = p_oReq.subtype;
                oExport.name = p_oReq.name;
                oExport.title = p_oReq.title;
                oExport.format = p_oReq.format;

                bool bMandatoryIsMissing = false;

                // Type "101" needs subtype "1", "2" or "3" and type "102" needs "4", "5" or "6";
                // for example type "102" with subtype "2" is rejected. Any other type skips this
                // check.
                switch (oExport.type)
                {
                    case "101":
                        if ((oExport.subtype != "1") && (oExport.subtype != "2") && (oExport.subtype != "3"))
                        {
                            bMandatoryIsMissing = true;
                        }
                        break;
                    case "102":
                        if ((oExport.subtype != "4") && (oExport.subtype != "5") && (oExport.subtype != "6"))
                        {
                            bMandatoryIsMissing = true;
                        }
                        break;
                }
                // Subtype errors use error number 1; perimeter errors use 2 and schedule errors 3,
                // so a client can tell the three apart.
                if (bMandatoryIsMissing)
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, "Bad subtype"));
                    oRep.error.number = 1;
                    oRep.error.description = "Bad subtype";
                    return (oRep);
                }
                DTSBANKSTATEMENT.EXPORTSTMT.ExportData oExportData = new DTSBANKSTATEMENT.EXPORTSTMT.ExportData();
                // A null imppertyp is itself a perimeter error; a value outside "0" to "3" passes
                // the switch with no field copied and no error.
                if (p_oReq.imppertyp != null)
                {
                    oExportData.imppertyp = p_oReq.imppertyp;
                    // "0" needs curimpperval, "1" needs both fiximpdate bounds, "2" needs
                    // curopedateperval, and "3" needs both fixopedatedate bounds; for example "1"
                    // with only fiximpdatefrom set is rejected.
                    switch (oExportData.imppertyp)
                    {
                        case "0":
                            if (p_oReq.curimpperval != null)
                            {
                                oExportData.curimpperval = p_oReq.curimpperval;
                            }
                            else
                            {
                                bMandatoryIsMissing = true;
                            }
                            break;
                        case "1":
                            if ((p_oReq.fiximpdatefrom != null) && (p_oReq.fiximpdateto != null))
                            {
                                oExportData.fiximpdatefrom = p_oReq.fiximpdatefrom;
                                oExportData.fiximpdateto = p_oReq.fiximpdateto;
                            }
                            else
                            {
                                bMandatoryIsMissing = true;
                            }
                            break;
                        case "2":
                            if (p_oReq.curopedateperval != null)
                            {
                                oExportData.curopedateperval = p_oReq.curopedateperval;
                            }
                            else
                            {
                                bMandatoryIsMissing = true;
                            }
                            break;
                        case "3":
                            if ((p_oReq.fixopedatedatefrom != null) && (p_oReq.fixopedatedateto != null))
                            {
                                oExportData.fixopedatedatefrom = p_oReq.fixopedatedatefrom;
                                oExportData.fixopedatedateto = p_oReq.fixopedatedateto;
                            }
                            else
                            {
                                bMandatoryIsMissing = true;
                            }
                            break;
                    }
                }
                else
                {
                    bMandatoryIsMissing = true;
                }

                // The flag is known to be false after this check, so the schedule checks below
                // start from a clean state while sharing the same variable.
                if (bMandatoryIsMissing)
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, "Bad perimeter period value"));
                    oRep.error.number = 2;
                    oRep.error.description = "Bad perimeter period value";
                    return (oRep);
                }

                // These two values are copied without a null check.
                oExportData.onlynotexported = p_oReq.onlynotexported;
                oExportData.exppubpriv = p_oReq.exppubpriv;

                // Type "102" takes a bank list and every other type takes an account list; the
                // explicit list is copied only when the matching "all" flag is "0".
                if (oExport.type == "102")
                {
                    oExportData.allbanks = p_oReq.allbanks;
                    if (oExportData.allbanks == "0")
                    {
                        // A null banks array with allbanks "0" makes the List constructor throw
                        // ArgumentNullException, which ends up in the catch as an error reply; the
                        // same holds for accounts below.
                        oExportData.banks = new List<string>(p_oReq.banks);
                    }
                }
                else
                {
                    oExportData.allaccounts = p_oReq.allaccounts;
                    if (oExportData.allaccounts == "0")
                    {
                        oExportData.accounts = new List<string>(p_oReq.accounts);
                    }
                }

                // The field list is always copied, so a null fields array also fails through the
                // catch.
                oExportData.fields = new List<string>(p_oReq.fields);

                // execdateto "1" needs an end date and "2" needs a count; any other value needs
                // neither.
                oExportData.execdatefrom = p_oReq.execdatefrom;
                oExportData.execdateto = p_oReq.execdateto;
                if (oExportData.execdateto == "1")
                {
                    if (p_oReq.execdatetodate != null)
                    {
                        oExportData.execdatetodate = p_oReq.execdatetodate;
                    }
                    else
                    {
                        bMandatoryIsMissing = true;
                    }
                }
                else if (oExportData.execdateto == "2")
                {
                    if (p_oReq.execdatetonb != null)
                    {
                        oExportData.execdatetonb = p_oReq.execdatetonb;
                    }
                    else
                    {
                        bMandatoryIsMissing = true;
                    }
                }

                // The execution time is copied as given, null included.
                oExportData.exectime = p_oReq.exectime;

                // periodtype "1" is the day branch, "2" the week branch, and any other value, null
                // included, falls into the month branch.
                oExportData.periodtype = p_oReq.periodtype;
                if (oExportData.periodtype == "1")
                {
                    // In the day branch only periodday "0" needs perioddaynb; other periodday
                    // values are saved without it.
                    oExportData.periodday = p_oReq.periodday;
                    if (oExportData.periodday == "0")
                    {
                        if (p_oReq.perioddaynb != null)
                        {
                            oExportData.perioddaynb = p_oReq.perioddaynb;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                    }
                }
                else if (oExportData.periodtype == "2")
                {
                    // The week branch needs only periodweeknb; the seven day flags are copied as
                    // given, with no check that any day is chosen.
                    if (p_oReq.periodweeknb != null)
                    {
                        oExportData.periodweeknb = p_oReq.periodweeknb;
                        oExportData.periodweekmonday = p_oReq.periodweekmonday;
                        oExportData.periodweektuesday = p_oReq.periodweektuesday;
                        oExportData.periodweekwednesday = p_oReq.periodweekwednesday;
                        oExportData.periodweekthursday = p_oReq.periodweekthursday;
                        oExportData.periodweekfriday = p_oReq.periodweekfriday;
                        oExportData.periodweeksaturday = p_oReq.periodweeksaturday;
                        oExportData.periodweeksunday = p_oReq.periodweeksunday;
                    }
                    else
                    {
                        bMandatoryIsMissing = true;
                    }
                }
                else
                {
                    // In the month branch periodmonth is required; "0" selects the numbered-day
                    // form and any other value the ranked-day form.
                    if (p_oReq.periodmonth == null)
                    {
                        bMandatoryIsMissing = true;
                    }
                    else
                    {
                        oExportData.periodmonth = p_oReq.periodmonth;
                        if (oExportData.periodmonth == "0")
                        {
                            // Numbered-day form: both the day number and the interval count must
                            // be present.
                            if ((p_oReq.periodmonthnumday != null) && (p_oReq.periodmonthnumnb != null))
                            {
                                oExportData.periodmonthnumday = p_oReq.periodmonthnumday;
                                oExportData.periodmonthnumnb = p_oReq.periodmonthnumnb;
                            }
                            else
                            {
                                bMandatoryIsMissing = true;
                            }
                        }
                        else
                        {
                            // Ranked-day form: position, weekday and interval count must all be
                            // present; for example a missing periodmonthranknb rejects the request
                            // with error number 3.
                            if ((p_oReq.periodmonthrankpos != null) && (p_oReq.periodmonthrankday != null) && (p_oReq.periodmonthranknb != null))
                            {
                                oExportData.periodmonthrankpos = p_oReq.periodmonthrankpos;
                                oExportData.periodmonthrankday = p_oReq.periodmonthrankday;
                                oExportData.periodmonthranknb = p_oReq.periodmonthranknb;
                            }
                            else
                            {
                                bMandatoryIsMissing = true;
                            }
                        }
                    }
                }
                // One schedule error message covers every branch, so the reply does not say which
                // field was missing.
                if (bMandatoryIsMissing)
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, "Bad generation period value"));
                    oRep.error.number = 3;
                    oRep.error.description = "Bad generation period value";
                    return (oRep);
                }

                // ExportCreate saves the export and sets oExport.elmntid through the ref argument,
                // which is read back below.
                o.ExportCreate(this.m_oLoggedUser, ref oExport, oExportData);

                // The dictionary and the key are checked first so a workgroup with no registered
                // event does not throw after the export has already been saved.
                if ((BKSTMT.ShutdownStmtEventTask3 != null) && (BKSTMT.ShutdownStmtEventTask3.ContainsKey(this.m_oLoggedUser.Workgroup)))
                {
                    BKSTMT.ShutdownStmtEventTask3[this.m_oLoggedUser.Workgroup].Set(); //Unblock Thread3
                }

                // The new elmntid is returned only on success; every rejection path leaves it
                // unset.
                oRep.elmntid = oExport.elmntid;

                // The info audit entry is written only after the save and the event signal have
                // both succeeded.
                this.m_oLoggedUser.StmtExpAudit.AddStmtexpInfoLog(sAuditInfoMessage);

            }
            catch (Exception e)
            {
                // Failures from the helper, the List constructors or the event are logged with the
                // audit text and returned as HResult and message.
                this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, e.Message));
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug)
                {
                    System.Console.WriteLine("ExportingExportCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return (oRep);
            }

            return (oRep);
        }

        /// <summary>
        /// Replaces the settings of an existing export, after the rights, four-eyes and activation
        /// checks, with the same perimeter and schedule rules as create but with optional schedule
        /// fields.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportUpdateRep ExportingExportUpdate(ExportingExportUpdateReq p_oReq)
        {
            if (Debug)
            {
                System.Console.WriteLine("ExportingExportUpdate method has been called");
            }

            ExportingExportUpdateRep oRep = new ExportingExportUpdateRep();
            oRep.error = new Erreur();
            // Until the export is loaded, the audit text names only the requested elmntid, so a
            // failed lookup is still logged under that id.
            string sAuditInfoMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Update.Id", this.m_iAuditLang), p_oReq.elmntid);

            try
            {
                string strWidgetProfile = BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;

                EXPORTSTMT o = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, this.m_oLoggedUser, p_oReq.foruser);
                o.Debug = BKSTMT.Debug;

                DTSBANKSTATEMENT.EXPORTSTMT.Export oExport = new DTSBANKSTATEMENT.EXPORTSTMT.Export();
                // The stored export is loaded first; its type, last action user and active state
                // drive the checks below.
                o.GetExportFromElmntid(m_oLoggedUser, long.Parse(p_oReq.elmntid), ref oExport);
                // Once loaded, the audit text switches to the export's stored name and origin.
                sAuditInfoMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Update", this.m_iAuditLang), oExport.name, oExport.origin);
                if (!this.m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)BKSTMT._RIGHT_EXPORT_SETUP_UPDATE_))
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = BKSTMT._RIGHT_EXPORT_SETUP_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                PasswordPolicyWeb o4Eyes = new PasswordPolicyWeb(this.m_oLoggedUser);

                // With four-eyes enabled, the user who made the last action on this export may not
                // update it; another user has to.
                if ((o4Eyes.FourEyesBankexport) && (oExport.lastactionuser == this.m_strWebUser))
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, _4EYES_ERROR_MSG_));
                    oRep.error.number = BKSTMT._4EYES_ERROR_;
                    oRep.error.description = _4EYES_ERROR_MSG_;
                    return (oRep);
                }
                // With activation control enabled, an active export is refused; the four-eyes
                // check runs first, so an export failing both reports the four-eyes error.
                if (o4Eyes.ActivateBankexport && oExport.active)
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, _ACTIVATED_ERROR_MSG_));
                    oRep.error.number = BKSTMT._ACTIVATED_ERROR_;
                    oRep.error.description = _ACTIVATED_ERROR_MSG_;
                    return (oRep);
                }

                // Only these five fields take new values from the request; origin, type and
                // subtype stay as stored in oExport, which is passed alongside.
                DTSBANKSTATEMENT.EXPORTSTMT.Export oExportNew = new DTSBANKSTATEMENT.EXPORTSTMT.Export();
                oExportNew.foruser = p_oReq.foruser;
                oExportNew.language = p_oReq.language;
                oExportNew.name = p_oReq.name;
                oExportNew.title = p_oReq.title;
                oExportNew.format = p_oReq.format;

                DTSBANKSTATEMENT.EXPORTSTMT.ExportData oExportData = new DTSBANKSTATEMENT.EXPORTSTMT.ExportData();

                bool bMandatoryIsMissing = false;

            	// Unlike create, a null imppertyp is not rejected here: it matches no case and the
            	// flag stays false.
            	oExportData.imppertyp = p_oReq.imppertyp;
                switch (oExportData.imppertyp)
                {
                    case "0":
                        if (p_oReq.curimpperval != null)
                        {
                            oExportData.curimpperval = p_oReq.curimpperval;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                        break;
                    case "1":
                        if ((p_oReq.fiximpdatefrom != null) && (p_oReq.fiximpdateto != null))
                        {
                            oExportData.fiximpdatefrom = p_oReq.fiximpdatefrom;
                            oExportData.fiximpdateto = p_oReq.fiximpdateto;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                        break;
                    case "2":
                        if (p_oReq.curopedateperval != null)
                        {
                            oExportData.curopedateperval = p_oReq.curopedateperval;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                        break;
                    case "3":
                        if ((p_oReq.fixopedatedatefrom != null) && (p_oReq.fixopedatedateto != null))
                        {
                            oExportData.fixopedatedatefrom = p_oReq.fixopedatedatefrom;
                            oExportData.fixopedatedateto = p_oReq.fixopedatedateto;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                        break;
                }
                // This path writes a perimeter error with error number 2 to the audit log and the
                // reply.
                if (bMandatoryIsMissing)
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, "Bad perimeter period value"));
                    oRep.error.number = 2;
                    oRep.error.description = "Bad perimeter import period value";
                    return (oRep);
                }

                oExportData.onlynotexported = p_oReq.onlynotexported;
                oExportData.exppubpriv = p_oReq.exppubpriv;

                // The bank-or-account choice uses the stored type, since the request cannot change
                // the type.
                if (oExport.type == "102")
                {
                    oExportData.allbanks = p_oReq.allbanks;
                    if (oExportData.allbanks == "0")
                    {
                        oExportData.banks = new List<string>(p_oReq.banks);
                    }
                }
                else
                {
                    oExportData.allaccounts = p_oReq.allaccounts;
                    if (oExportData.allaccounts == "0")
                    {
                        oExportData.accounts = new List<string>(p_oReq.accounts);
                    }
                }

                oExportData.fields = new List<string>(p_oReq.fields);

                // Each schedule value below is copied only when the request supplies it; omitted
                // values stay unset in oExportData when it is passed to ExportUpdate.
                if (p_oReq.execdatefrom != null)
                {
                    oExportData.execdatefrom = p_oReq.execdatefrom;
                }
                // The end-date rule is applied only when execdateto is sent: "1" then needs
                // execdatetodate and "2" needs execdatetonb.
                if (p_oReq.execdateto != null)
                {
                    oExportData.execdateto = p_oReq.execdateto;
                    if (oExportData.execdateto == "1")
                    {
                        if (p_oReq.execdatetodate != null)
                        {
                            oExportData.execdatetodate = p_oReq.execdatetodate;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                    }
                    else if (oExportData.execdateto == "2")
                    {
                        if (p_oReq.execdatetonb != null)
                        {
                            oExportData.execdatetonb = p_oReq.execdatetonb;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                    }
                }
                if (p_oReq.exectime != null)
                {
                    oExportData.exectime = p_oReq.exectime;
                }

                // A null periodtype skips the whole schedule block, whereas create would send it
                // to the month branch and require periodmonth.
                if (p_oReq.periodtype != null)
                {
                    oExportData.periodtype = p_oReq.periodtype;
                    if (oExportData.periodtype == "1")
                    {
                        oExportData.periodday = p_oReq.periodday;
                        if (oExportData.periodday == "0")
                        {
                            if (p_oReq.perioddaynb != null)
                            {
                                oExportData.perioddaynb = p_oReq.perioddaynb;
                            }
                            else
                            {
                                bMandatoryIsMissing = true;
                            }
                        }
                    }
                    else if (oExportData.periodtype == "2")
                    {
                        if (p_oReq.periodweeknb != null)
                        {
                            oExportData.periodweeknb = p_oReq.periodweeknb;
                            oExportData.periodweekmonday = p_oReq.periodweekmonday;
                            oExportData.periodweektuesday = p_oReq.periodweektuesday;
                            oExportData.periodweekwednesday = p_oReq.periodweekwednesday;
                            oExportData.periodweekthursday = p_oReq.periodweekthursday;
                            oExportData.periodweekfriday = p_oReq.periodweekfriday;
                            oExportData.periodweeksaturday = p_oReq.periodweeksaturday;
                            oExportData.periodweeksunday = p_oReq.periodweeksunday;
                        }
                        else
                        {
                            bMandatoryIsMissing = true;
                        }
                    }
                    else
                    {
                        if (p_oReq.periodmonth == null)
                        {
                            bMandatoryIsMissing = true;
                        }
                        else
                        {
                            oExportData.periodmonth = p_oReq.periodmonth;
                            if (oExportData.periodmonth == "0")
                            {
                                if ((p_oReq.periodmonthnumday != null) && (p_oReq.periodmonthnumnb != null))
                                {
                                    oExportData.periodmonthnumday = p_oReq.periodmonthnumday;
                                    oExportData.periodmonthnumnb = p_oReq.periodmonthnumnb;
                                }
                                else
                                {
                                    bMandatoryIsMissing = true;
                                }
                            }
                            else
                            {
                                if ((p_oReq.periodmonthrankpos != null) && (p_oReq.periodmonthrankday != null) && (p_oReq.periodmonthranknb != null))
                                {
                                    oExportData.periodmonthrankpos = p_oReq.periodmonthrankpos;
                                    oExportData.periodmonthrankday = p_oReq.periodmonthrankday;
                                    oExportData.periodmonthranknb = p_oReq.periodmonthranknb;
                                }
                                else
                                {
                                    bMandatoryIsMissing = true;
                                }
                            }
                        }
                    }
                }
                if (bMandatoryIsMissing)
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, "Bad generation period value"));
                    oRep.error.number = 3;
                    oRep.error.description = "Bad generation period value";
                    return (oRep);
                }

                // ExportUpdate receives the stored export, the new identity fields and the new
                // data together.
                o.ExportUpdate(this.m_oLoggedUser, oExport, oExportNew, oExportData);
                this.m_oLoggedUser.StmtExpAudit.AddStmtexpInfoLog(sAuditInfoMessage);

            }
            catch (Exception e)
            {
                // The audit text holds the export's name and origin when the lookup succeeded,
                // otherwise the requested id.
                this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, e.Message));
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug)
                {
                    System.Console.WriteLine("ExportingExportUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return (oRep);
            }

            return (oRep);
        }

        /// <summary>
        /// Deletes each export whose elmntid is listed, skipping those blocked by four-eyes or
        /// activation rules, and reports the ids actually deleted in successlist.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportDeleteRep ExportingExportDelete(ExportingExportDeleteReq p_oReq)
        {
            if (Debug)
            {
                System.Console.WriteLine("ExportingExportDelete method has been called");
            }

            ExportingExportDeleteRep oRep = new ExportingExportDeleteRep();
            oRep.error = new Erreur();

            // A null or empty list returns at once with no error and a null successlist; nothing
            // is logged.
            if ((p_oReq.exportslist == null) || (p_oReq.exportslist.Length == 0))
            {
                return (oRep);
            }

            // The first id stands in the audit text until that export is loaded, so a failed first
            // lookup is logged under its id.
            string sAuditInfoMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Delete.Id", this.m_iAuditLang), p_oReq.exportslist[0]);
            oRep.successlist = new List<string>();
            string strDeleteError = null;

            try
            {
                string strWidgetProfile = BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;

                EXPORTSTMT o = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, BKSTMT.m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, this.m_oLoggedUser, null);
                o.Debug = BKSTMT.Debug;

                DTSBANKSTATEMENT.EXPORTSTMT.Export oExport = new DTSBANKSTATEMENT.EXPORTSTMT.Export();
                // The first export is loaded before the right check only to name it in the audit
                // entry of a refusal.
                o.GetExportFromElmntid(this.m_oLoggedUser, long.Parse(p_oReq.exportslist[0]), ref oExport);
                sAuditInfoMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Delete", this.m_iAuditLang), oExport.name, oExport.origin);
                // One right check covers the whole batch, based on the caller alone.
                if (!this.m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)BKSTMT._RIGHT_EXPORT_SETUP_DELETE_))
                {
                    this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = BKSTMT._RIGHT_EXPORT_SETUP_DELETE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The two policy settings are read once for the whole loop; the two result flags
                // record whether any item was blocked by each rule.
                PasswordPolicyWeb o4Eyes = new PasswordPolicyWeb(this.m_oLoggedUser);
                bool bIsFourEyesError = o4Eyes.FourEyesBankexport;
                bool bFourEyesError = false;
                bool bIsActivateError = o4Eyes.ActivateBankexport;
                bool bActivateError = false;

                // Items are processed in request order and a blocked item does not stop the loop;
                // for example with ids A, B, C where only B is active under activation control, A
                // and C are deleted and B is skipped.
                for (int i = 0; i < p_oReq.exportslist.Length; i++)
                {
                    // The same oExport object is refilled for every id, so its fields always
                    // describe the current item.
                    o.GetExportFromElmntid(this.m_oLoggedUser, long.Parse(p_oReq.exportslist[i]), ref oExport);
                    sAuditInfoMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Delete", this.m_iAuditLang), oExport.name, oExport.origin);
                    // The current id is kept so the catch can report which item failed.
                    strDeleteError = p_oReq.exportslist[i];
                    // As in update, four-eyes is tested before activation, so an item failing both
                    // counts only as a four-eyes error.
                    if (bIsFourEyesError && (oExport.lastactionuser == this.m_strWebUser))
                    {
                        this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, _4EYES_ERROR_MSG_));
                        bFourEyesError = true;
                    }
                    else if (bIsActivateError && oExport.active)
                    {
                        this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, _ACTIVATED_ERROR_MSG_));
                        bActivateError = true;
                    }
                    else
                    {
                        o.ExportDelete(this.m_oLoggedUser, oExport);

                        // An id is added to successlist only after ExportDelete returns without
                        // throwing.
                        oRep.successlist.Add(strDeleteError);
                        this.m_oLoggedUser.StmtExpAudit.AddStmtexpInfoLog(sAuditInfoMessage);
                    }
                }
                // When items were blocked by both rules, only the four-eyes error is reported;
                // successlist still lists the ids that were deleted.
                if (bFourEyesError)
                {
                    oRep.error.number = BKSTMT._4EYES_ERROR_;
                    oRep.error.description = _4EYES_ERROR_MSG_;
                    return (oRep);
                }
                if (bActivateError)
                {
                    oRep.error.number = BKSTMT._ACTIVATED_ERROR_;
                    oRep.error.description = _ACTIVATED_ERROR_MSG_;
                    return (oRep);

                }

            }
            catch (Exception e)
            {
                this.m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(string.Format("{0} : {1}", sAuditInfoMessage, e.Message));
                // strDeleteError is still null if the failure came before the loop, such as in the
                // first lookup, so itemerror is set only for a failure inside the loop; deletions
                // made before the failure are kept in successlist.
                if (strDeleteError != null)
                {
                    oRep.itemerror = strDeleteError;
                }

                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug)
                {
                    System.Console.WriteLine("ExportingExportDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
                return (oRep);
            }

            return (oRep);
        }
        #endregion
    }
}
