/*
 * Exposes the bank statement export and report setup operations as service methods on the partial
 * BKSTMT class. Each method creates a reply whose error object is ready before any work starts,
 * checks one user right through m_oLoggedUser.IsAllowedTo, and builds an EXPORTSTMT or REPORTSTMT
 * worker from the current workgroup's widget profile and init catalog, looked up in
 * m_dicWidgetInfo under m_strWebWorkgroup. The method then hands the request to that worker.
 * Exceptions are caught and turned into an error number and description on the reply, so callers
 * read failures from the reply rather than from a fault. The static m_objNavXmlWidget XML
 * navigator is shared by all methods, both for building workers and for reading per-profile
 * display options.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using SwaggerWcf.Attributes;                    // for swagger doc
using DevTrends.WCFDataAnnotations;             // for input validation
using System.ComponentModel.DataAnnotations;    // for input validation

using System.IO.Compression;
using UMAPILib;
using DTSBANKSTATEMENT;
using System.IO;
using UmapiEnums = UMAPILib.UmapiEnums;
using System.Xml.XPath;
using System.Text;
using static UMAPILib.UmapiEnums;

namespace TorsaTo
{

    public partial class BKSTMT : IBKSTMT
    {
        /// <summary>
        /// Activates every export setup whose element id is in exportslist and returns the ids that
        /// succeeded in successlist. The right check is done once for the whole list, after the
        /// first item is looked up. Under the four-eyes policy, items are skipped one by one rather
        /// than failing the whole request. An empty or null list returns at once with a blank error
        /// and no successlist.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportActivateRep ExportingExportActivate(ExportingExportActivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("ExportingExportActivate method has been called");

            ExportingExportActivateRep oRep = new ExportingExportActivateRep();
            oRep.error = new Erreur();

            if (p_oReq.exportslist == null || p_oReq.exportslist.Length == 0)
                return oRep;

            // By default we pass the ID, we set after the object name and origin
            var strAuditStmtexpname = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Activate.Id", m_iAuditLang), p_oReq.exportslist[0]);

            // The list is created only after the empty-input return, so an empty request gets a
            // null successlist, not an empty one.
            oRep.successlist = new List<String>();

            // Holds the id the loop has most recently reached; the catch copies it to itemerror so
            // the caller can see where processing stopped.
            String strLastItem = null;
            try
            {
                // Looking up the workgroup or the BKEXPORT widget throws KeyNotFoundException if
                // either is missing; the catch below turns that into an error reply.
                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT objExportStmt = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, m_oLoggedUser, null);
                objExportStmt.Debug = Debug;

                EXPORTSTMT.Export objExport = new EXPORTSTMT.Export();
                // The first item is read before the right check so that a refusal can be audited
                // with the export's name and origin instead of its bare id. Int64.Parse throws on
                // a non-numeric id, which also ends in the catch.
                objExportStmt.GetExportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.exportslist[0]), ref objExport);
                strAuditStmtexpname = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Activate", m_iAuditLang), objExport.name, objExport.origin);

                // One right covers the whole list; a refusal logs an audit error and returns with
                // the right's own code as the error number, before any item is touched.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_EXPORT_SETUP_ACTIVATE_))
                {
                    m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(String.Format("{0} : {1}", strAuditStmtexpname, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_EXPORT_SETUP_ACTIVATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // 4 eyes checking
                Boolean bUse4Eyes = new PasswordPolicyWeb(m_oLoggedUser).FourEyesBankexport;
                // Set when at least one item is skipped by the four-eyes rule; the loop goes on
                // with the remaining items, and the flag is checked only after the loop.
                Boolean b4EyesError = false;

                for (int i = 0; i < p_oReq.exportslist.Length; ++i)
                {
                    // The same Export instance is refilled by reference for each id, so its fields
                    // always describe the current item.
                    objExportStmt.GetExportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.exportslist[i]), ref objExport);
                    strAuditStmtexpname = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Activate", m_iAuditLang), objExport.name, objExport.origin);

                    strLastItem = p_oReq.exportslist[i];
                    // Example: list ["10","11"] with four-eyes on, where export 10 was last
                    // changed by the current web user. Item 10 is logged and skipped, item 11 is
                    // activated, successlist is ["11"], and the reply still carries _4EYES_ERROR_.
                    if (bUse4Eyes && objExport.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(String.Format("{0} : {1}", strAuditStmtexpname, _4EYES_ERROR_MSG_));
                        b4EyesError = true;
                        continue;
                    }

                    // Any exception here stops the loop. Earlier items stay activated and remain
                    // in successlist, and later items are not processed.
                    objExportStmt.ExportActivate(m_oLoggedUser, objExport);

                    // Interrupt sleep of a thread
                    if (ShutdownStmtEventTask3 != null && ShutdownStmtEventTask3.ContainsKey(m_oLoggedUser.Workgroup))
                    {
                        // The workgroup's event is signalled once per activated item; skipped
                        // items do not signal, and the deactivation path never signals it.
                        ShutdownStmtEventTask3[m_oLoggedUser.Workgroup].Set();
                    }

                    // The id is added only after ExportActivate has returned, so successlist never
                    // names an item whose activation threw.
                    oRep.successlist.Add(strLastItem);
                    m_oLoggedUser.StmtExpAudit.AddStmtexpInfoLog(strAuditStmtexpname);
                }

                // Reported even when other items succeeded, so callers must read successlist
                // together with the error to know what changed.
                if (b4EyesError)
                {
                    oRep.error.number = _4EYES_ERROR_;
                    oRep.error.description = _4EYES_ERROR_MSG_;
                    return oRep;
                }
            }
            catch (Exception e)
            {
                // The audit text is the last one formatted: the id-based text if the first lookup
                // failed, otherwise the name and origin of the last item that was looked up.
                m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(String.Format("{0} : {1}", strAuditStmtexpname, e.Message));

                if (strLastItem != null)
                {
                    oRep.itemerror = strLastItem;
                }
                // The exception's HResult becomes the error number, so these values come from a
                // different range than the right codes used for refusals.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ExportingExportActivate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }


        /// <summary>
        /// Deactivates each export setup in exportslist. It follows the same steps as
        /// ExportingExportActivate: look up the first item for the audit text, check the deactivate
        /// right once, apply the four-eyes skip, collect successes and report the last item on
        /// failure. It calls ExportDeactivate and never signals the workgroup event.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportingExportDeactivateRep ExportingExportDeactivate(ExportingExportDeactivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("ExportingExportDeactivate method has been called");

            ExportingExportDeactivateRep oRep = new ExportingExportDeactivateRep();
            oRep.error = new Erreur();

            if (p_oReq.exportslist == null || p_oReq.exportslist.Length == 0)
                return oRep;

            // By default we pass the ID, we set after the object name and origin
            var strAuditStmtexpname = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Deactivate.Id", m_iAuditLang), p_oReq.exportslist[0]);

            // Created after the empty-input check, so an empty request returns a null successlist.
            oRep.successlist = new List<String>();

            String strLastItem = null;
            try
            {
                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT objExportStmt = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, m_oLoggedUser, null);
                objExportStmt.Debug = Debug;

                EXPORTSTMT.Export objExport = new EXPORTSTMT.Export();
                // Read before the right check so a refusal is audited with the export's name and
                // origin; a non-numeric id throws here and is caught.
                objExportStmt.GetExportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.exportslist[0]), ref objExport);
                strAuditStmtexpname = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Deactivate", m_iAuditLang), objExport.name, objExport.origin);

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_EXPORT_SETUP_DEACTIVATE_))
                {
                    m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(String.Format("{0} : {1}", strAuditStmtexpname, _PERMISSION_ERROR_MSG_));
                    oRep.error.number = _RIGHT_EXPORT_SETUP_DEACTIVATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // 4 eyes checking
                Boolean bUse4Eyes = new PasswordPolicyWeb(m_oLoggedUser).FourEyesBankexport;
                // Records a four-eyes skip so the error can be set after the whole list has been
                // processed.
                Boolean b4EyesError = false;

                for (int i = 0; i < p_oReq.exportslist.Length; ++i)
                {
                    objExportStmt.GetExportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.exportslist[i]), ref objExport);
                    strAuditStmtexpname = String.Format(UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtexp.Deactivate", m_iAuditLang), objExport.name, objExport.origin);

                    strLastItem = p_oReq.exportslist[i];
                    // An item whose last action was made by the current web user is logged and
                    // skipped when the policy is on; the other items are still deactivated.
                    if (bUse4Eyes && objExport.lastactionuser == m_strWebUser)
                    {
                        m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(String.Format("{0} : {1}", strAuditStmtexpname, _4EYES_ERROR_MSG_));
                        b4EyesError = true;
                        continue;
                    }

                    // An exception here ends the loop and leaves the earlier deactivations in
                    // place; itemerror then names this item.
                    objExportStmt.ExportDeactivate(m_oLoggedUser, objExport);
                    oRep.successlist.Add(strLastItem);
                    m_oLoggedUser.StmtExpAudit.AddStmtexpInfoLog(strAuditStmtexpname);
                }

                // Set even if some items succeeded; successlist says which ones did.
                if (b4EyesError)
                {
                    oRep.error.number = _4EYES_ERROR_;
                    oRep.error.description = _4EYES_ERROR_MSG_;
                    return oRep;
                }
            }
            catch (Exception e)
            {
                m_oLoggedUser.StmtExpAudit.AddStmtexpErrorLog(String.Format("{0} : {1}", strAuditStmtexpname, e.Message));

                if (strLastItem != null)
                {
                    oRep.itemerror = strLastItem;
                }
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ExportingExportDeactivate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }


        /// <summary>
        /// Returns one page of generated export jobs, with sorting, paging and an optional filter
        /// taken from the request. The total record count is filled alongside the page. When
        /// bGetFiltersList is set, it also fills the list of origins for the filter UI, depending
        /// on the widget profile.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExpGenListRep ExpGenList(ExpGenListReq p_oReq)
        {
            if (Debug) Console.WriteLine("ExpGenList method has been called");

            ExpGenListRep oRep = new ExpGenListRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_EXPORT_DOC_LIST_))
                {
                    oRep.error.number = _RIGHT_EXPORT_DOC_LIST_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT objExportStmt = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, m_oLoggedUser, null);
                objExportStmt.Debug = Debug;
                // Only the generated-export methods (list, delete, get file) give the worker the
                // user's active connection; the setup methods in this class do not set DsnFi.
                objExportStmt.DsnFi = m_oLoggedUser.ActiveConnection;

                EXPORTSTMT.ExpGenListParams objExpGenListParam = new EXPORTSTMT.ExpGenListParams();
                // Maps client column names to stored column names, ignoring case. For example
                // "exptype" becomes "RPTTYPE" and "EXPORI" becomes "VPNAME". Any other value, null
                // included, is passed through unchanged because none of the comparisons return 0
                // for it.
                objExpGenListParam.sortedcolumn = String.Compare(p_oReq.sortedColumn, "EXPSUBTYPE", true) == 0 ? "RPTSUBTYPE" :
                                          String.Compare(p_oReq.sortedColumn, "EXPTYPE", true) == 0 ? "RPTTYPE" :
                                          String.Compare(p_oReq.sortedColumn, "EXPORI", true) == 0 ? "VPNAME" :
                                          String.Compare(p_oReq.sortedColumn, "EXPLABEL", true) == 0 ? "RPTNAME" :
                                          String.Compare(p_oReq.sortedColumn, "EXPENDJOB", true) == 0 ? "ENDJOB" :
                                          p_oReq.sortedColumn;
                objExpGenListParam.sortorder = p_oReq.sortOrder;
                objExpGenListParam.pagesize = p_oReq.pageSize;
                objExpGenListParam.currentpage = p_oReq.currentPage;
                objExpGenListParam.usercode = m_oLoggedUser.Code;
                // Passed as text, since the params object holds it as a string.
                objExpGenListParam.securitylevel = m_oLoggedUser.SecurityLevel.ToString();

                // A filter object is always supplied, so with no request filter the worker
                // receives one whose fields are all unset rather than a null filter.
                objExpGenListParam.filter = new EXPORTSTMT.ExpGenListFilter();
                if (p_oReq.filter != null)
                {
                    objExpGenListParam.filter.expori = p_oReq.filter.expori;
                    objExpGenListParam.filter.exptype = p_oReq.filter.exptype;
                    objExpGenListParam.filter.expsubtype = p_oReq.filter.expsubtype;
                    objExpGenListParam.filter.explabel = p_oReq.filter.explabel;
                    objExpGenListParam.filter.expstatus = p_oReq.filter.expstatus;
                    objExpGenListParam.filter.expdatecreabegin = p_oReq.filter.expdatecreabegin;
                    objExpGenListParam.filter.expdatecreaend = p_oReq.filter.expdatecreaend;
                    objExpGenListParam.filter.expstartjobbegin = p_oReq.filter.expstartjobbegin;
                    objExpGenListParam.filter.expstartjobend = p_oReq.filter.expstartjobend;
                    objExpGenListParam.filter.expendjobbegin = p_oReq.filter.expendjobbegin;
                    objExpGenListParam.filter.expendjobend = p_oReq.filter.expendjobend;
                }

                // totalRecords is filled by reference while the page of rows is returned.
                oRep.expgenlist = objExportStmt.ExpGeneratedList(objExpGenListParam, ref oRep.totalRecords);

                // The profile name is placed into the XPath expression to pick that profile's
                // model node under the BKEXPORT widget; the result is null when no such model
                // exists.
                XPathNavigator nav_widget_Profile = BKSTMT.m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKEXPORT']/model[@m = '" + strWidgetProfile + "']");

                // Origin lists are built only on request. The SELFWORKING profile always gets the
                // computed list; other profiles depend on their display/origin setting; and with
                // no model node, originlist is not assigned at all.
                if (p_oReq.bGetFiltersList)
                {
                    if (strWidgetProfile == "SELFWORKING")
                    {
                        oRep.originlist = objExportStmt.OriginList(m_oLoggedUser);
                    }
                    else if (nav_widget_Profile != null)
                    {
                        // XPathNavigator.ToString returns the node's text value, so only the exact
                        // text "false" hides the origin list; any other value returns the full
                        // origin list.
                        if (nav_widget_Profile.SelectSingleNode("display/origin").ToString() == "false")
                        {
                            oRep.originlist = null;
                        }
                        else
                        {
                            oRep.originlist = objExportStmt.OriginList(m_oLoggedUser);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("RptGenList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }
            return oRep;
        }

        /// <summary>
        /// Deletes the generated export jobs named in listexpjob, guarded by the export document
        /// manage right; the reply carries only the error.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExpGenDeleteRep ExpGenDelete(ExpGenDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("ExpGenDelete method has been called");

            ExpGenDeleteRep oRep = new ExpGenDeleteRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_EXPORT_DOC_MANAGE_))
                {
                    oRep.error.number = _RIGHT_EXPORT_DOC_MANAGE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT objExportStmt = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, m_oLoggedUser, null);
                objExportStmt.Debug = Debug;
                objExportStmt.DsnFi = m_oLoggedUser.ActiveConnection;

                objExportStmt.ExpGeneratedDelete(p_oReq.listexpjob);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ExpGenDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }
            return oRep;
        }

        /// <summary>
        /// Returns the stored file of one generated export job through ExpGeneratedGetFile. It
        /// needs the same manage right as deletion and carries errors in the reply like the other
        /// methods.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExpGenGetFileRep ExpGenGetFile(ExpGenGetFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("ExpGenGetFile method has been called");

            ExpGenGetFileRep oRep = new ExpGenGetFileRep();
            oRep.error = new Erreur();

            try
            {

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_EXPORT_DOC_MANAGE_))
                {
                    oRep.error.number = _RIGHT_EXPORT_DOC_MANAGE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT objExportStmt = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, m_oLoggedUser, null);
                objExportStmt.Debug = Debug;
                objExportStmt.DsnFi = m_oLoggedUser.ActiveConnection;

                oRep.expfile = objExportStmt.ExpGeneratedGetFile(p_oReq.expjob);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ExpGenGetFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }
            return oRep;
        }

        /// <summary>
        /// Serialises export setups to JSON, compresses the text and returns it Base64 encoded in
        /// file. The result has the shape that ExportParamImport takes back. On an exception the
        /// reply is returned with file unset and the error filled.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportParamExportRep ExportParamExport(ExportParamExportReq p_oReq)
        {
            if (Debug) Console.WriteLine("ExportParamExport method has been called");

            ExportParamExportRep oRep = new ExportParamExportRep();
            oRep.error = new Erreur();

            // Declared outside the try and started empty, so the text is built only after the
            // right check passes.
            String strJsonExportParam = "";

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_EXPORT_SETUP_CREATE_))
                {
                    oRep.error.number = _RIGHT_EXPORT_SETUP_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT objExportStmt = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, m_oLoggedUser, null);
                objExportStmt.Debug = Debug;

                // The text is one JSON array holding a single object whose "Exports" array
                // receives the entries appended below.
                strJsonExportParam = "[\r\n";
                strJsonExportParam += "\t{\r\n";
                strJsonExportParam += "\t\t\"Exports\": [\r\n";

                if (p_oReq.exportslist == null || p_oReq.exportslist.Length == 0)
                {
                    // With no ids, ExpParamExport is called once with null, and whatever it
                    // returns becomes the entire content of the "Exports" array.
                    strJsonExportParam += objExportStmt.ExpParamExport(m_oLoggedUser, null);
                }
                else
                {
                    for (int i = 0; i < p_oReq.exportslist.Length; ++i)
                    {
                        // The separator goes before every entry except the first, so there is
                        // never a trailing comma. For two ids A and B the array content is A, then
                        // ",\r\n", then B.
                        if (i > 0) strJsonExportParam += ",\r\n";
                        strJsonExportParam += objExportStmt.ExpParamExport(m_oLoggedUser, p_oReq.exportslist[i]);
                    }
                }

                strJsonExportParam += "\r\n\t\t]\r\n";
                strJsonExportParam += "\t}\r\n";
                strJsonExportParam += "]\r\n";

                // The string is compressed by JsonHelpers.Zip and the bytes are Base64 encoded;
                // ExportParamImport undoes this with FromBase64String and JsonHelpers.UnzipInFile.
                oRep.file = Convert.ToBase64String(JsonHelpers.Zip(strJsonExportParam));
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ExportParamExport error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Adds to p_iCount the number of case-insensitive matches of the pattern p_strToSearch in
        /// p_strSearch; the counter accumulates across calls because it is passed by reference.
        /// Example: text "abcABC" with pattern "abc" adds 2. The pattern is read as a regular
        /// expression, so its metacharacters are not matched literally.
        /// </summary>
        private void m_SearchPattern(ref Int32 p_iCount, String p_strSearch, String p_strToSearch)
        {
            // A fresh Regex is built on each call; an invalid pattern throws ArgumentException
            // from this constructor.
            System.Text.RegularExpressions.Regex regEx = new System.Text.RegularExpressions.Regex(p_strToSearch, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.MatchCollection matchCol = regEx.Matches(p_strSearch);
            if (matchCol.Count > 0)
            {
                p_iCount += matchCol.Count;
            }
        }

        /// <summary>
        /// Imports export setups from a Base64, zipped file in the ExportParamExport format. It
        /// decodes and unzips to a file on disk, passes that path to ExpParamImport, and removes
        /// the file in the finally block. The reply carries only the error.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ExportParamImportRep ExportParamImport(ExportParamImportReq p_oReq)
        {
            if (Debug) Console.WriteLine("ExportParamImport method has been called");

            ExportParamImportRep oRep = new ExportParamImportRep();
            oRep.error = new Erreur();

            // Declared outside the try so the finally block can see it; it stays empty if the
            // right check fails or decoding throws, and File.Exists returns false for an empty
            // path, so nothing is deleted then.
            String strFileName = "";
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_EXPORT_SETUP_CREATE_))
                {
                    oRep.error.number = _RIGHT_EXPORT_SETUP_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Convert.FromBase64String throws FormatException on malformed input, which the
                // catch turns into an error reply before any file exists.
                strFileName = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.file));

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].Profile;
                EXPORTSTMT objExportStmt = new EXPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKEXPORT"].InitCatalog, m_oLoggedUser, null);
                objExportStmt.Debug = Debug;

                objExportStmt.ExpParamImport(m_oLoggedUser, strFileName);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ExportParamImport error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // Runs on success, on failure and after the early return for a missing right; when
                // Debug is true the unzipped file is left on disk.
                if (!Debug && System.IO.File.Exists(strFileName))
                    System.IO.File.Delete(strFileName);
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ReportingReportListRep ReportingReportList(ReportingReportListReq p_oReq)
        {
            if (Debug) Console.WriteLine("ReportingReportList method has been called");

            ReportingReportListRep oRep = new ReportingReportListRep();
            oRep.error = new Erreur();
            // Starts as an empty list, so a refused or failed request still returns a non-null
            // reports list.
            oRep.reports = new List<REPORTSTMT.Report>();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_ACCESS_))
                {
                    oRep.error.number = _RIGHT_REPORT_SETUP_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                REPORTSTMT objReportStmt = new REPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, null);
                objReportStmt.Debug = Debug;

                oRep.reports = objReportStmt.ReportList(m_oLoggedUser, p_oReq.accountnumber);
                // The profile name is returned so the client knows which widget model applies.
                oRep.widgetprofile = strWidgetProfile;

                // Exact string comparison: only "1" turns on the extra lists; "true", null or any
                // other value leaves them unset.
                if (p_oReq.getlist == "1")
                {
                    oRep.userlist = objReportStmt.UserList(m_oLoggedUser);

                    if (strWidgetProfile == "SELFWORKING")
                    {
                        oRep.originlist = objReportStmt.OriginList(m_oLoggedUser);
                    }
                    else
                    {
                        XPathNavigator nav_widget_profile = BKSTMT.m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKREPORT']/model[@m = '" + strWidgetProfile + "']");
                        if (nav_widget_profile != null && nav_widget_profile.SelectSingleNode("display/copyrights").ToString() == "false")
                        {
                            oRep.copyrights = false;
                        }
                        // If no model node exists for the profile, the null test sends control to
                        // the else branch, so the origin list becomes the profile name.
                        if (nav_widget_profile != null && nav_widget_profile.SelectSingleNode("display/origin").ToString() == "false")
                        {
                            oRep.originlist = null;
                        }
                        else
                        {
                            // Example: profile "XYZ" with display/origin not "false" yields
                            // originlist ["XYZ"].
                            oRep.originlist = new List<String>();
                            oRep.originlist.Add(strWidgetProfile);
                        }
                    }

                    oRep.accountlist = objReportStmt.AccountList(m_oLoggedUser);
                    oRep.banklist = objReportStmt.BankList(m_oLoggedUser);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ReportingReportList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }
            return oRep;
        }

        /// <summary>
        /// Returns the data of one report setup, chosen by elmntid, together with the origin,
        /// account and bank lists needed to edit it; this needs the report setup edit right.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ReportingReportDataRep ReportingReportData(ReportingReportDataReq p_oReq)
        {
            if (Debug) Console.WriteLine("ReportingReportData method has been called");

            ReportingReportDataRep oRep = new ReportingReportDataRep();
            oRep.error = new Erreur();
            // The data object and its account and bank lists exist before the try, so a refused or
            // failed request still returns non-null collections.
            oRep.data = new REPORTSTMT.ReportData();
            oRep.data.accounts = new List<String>();
            oRep.data.banks = new List<String>();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_EDIT_))
                {
                    oRep.error.number = _RIGHT_REPORT_SETUP_EDIT_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                REPORTSTMT objReportStmt = new REPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, null);
                objReportStmt.Debug = Debug;

                // Same origin rule as ReportingReportList: SELFWORKING gets the computed list, a
                // "false" display/origin gives null, and otherwise the list holds only the profile
                // name.
                if (strWidgetProfile == "SELFWORKING")
                {
                    oRep.originlist = objReportStmt.OriginList(m_oLoggedUser);
                }
                else
                {
                    XPathNavigator nav_widget_profile = BKSTMT.m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKREPORT']/model[@m = '" + strWidgetProfile + "']");
                    if (nav_widget_profile != null && nav_widget_profile.SelectSingleNode("display/origin").ToString() == "false")
                    {
                        oRep.originlist = null;
                    }
                    else
                    {
                        oRep.originlist = new List<String>();
                        oRep.originlist.Add(strWidgetProfile);
                    }
                }

                // The lists are built before the report is looked up, so an invalid elmntid still
                // leaves these lists filled when the error is returned.
                oRep.accountlist = objReportStmt.AccountList(m_oLoggedUser);
                oRep.banklist = objReportStmt.BankList(m_oLoggedUser);

                REPORTSTMT.Report objReport = new REPORTSTMT.Report();
                // Int64.Parse throws on a non-numeric elmntid; the lookup fills objReport by
                // reference.
                objReportStmt.GetReportFromElmntid(m_oLoggedUser, Int64.Parse(p_oReq.elmntid), ref objReport);

                // oRep.data is passed by reference for ReportGetData to fill with the report's
                // contents.
                objReportStmt.ReportGetData(m_oLoggedUser, objReport, ref oRep.data);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ReportingReportData error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }
            return oRep;
        }

        /// <summary>
        /// Returns the origin and account lists for a report setup being made for the user named in
        /// foruser, such as when creating or updating a report for that user.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public ReportingReportForUserListRep ReportingReportForUserList(ReportingReportForUserListReq p_oReq)
        {
            if (Debug) Console.WriteLine("ReportingReportForUserList method has been called");

            ReportingReportForUserListRep oRep = new ReportingReportForUserListRep();
            oRep.error = new Erreur();

            try
            {
                // Either the create or the update right is enough; a refusal always reports the
                // create right's code as the error number.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_CREATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_SETUP_UPDATE_))
                {
                    oRep.error.number = _RIGHT_REPORT_SETUP_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                String strWidgetProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                // Unlike the other methods, the worker gets foruser as its last argument instead
                // of null, so the lists built below can depend on that user.
                REPORTSTMT objReportStmt = new REPORTSTMT(BKSTMT.m_objNavXmlWidget, strWidgetProfile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser, p_oReq.foruser);
                objReportStmt.Debug = Debug;

                if (strWidgetProfile == "SELFWORKING")
                {
                    oRep.originlist = objReportStmt.OriginList(m_oLoggedUser);
                }
                else
                {
                    // If no model node exists for the profile, the origin list falls back to a
                    // one-element list holding the profile name.
                    XPathNavigator nav_widget_profile = BKSTMT.m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKREPORT']/model[@m = '" + strWidgetProfile + "']");
                    if (nav_widget_profile != null && nav_widget_profile.SelectSingleNode("display/origin").ToString() == "false")
                    {
                        oRep.originlist = null;
                    }
                    else
                    {
                        oRep.originlist = new List<String>();
                        oRep.originlist.Add(strWidgetProfile);
                    }
                }

                // Only accounts are returned here; bank and user lists are not part of this reply.
                oRep.accountlist = objReportStmt.AccountList(m_oLoggedUser);
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;

                if (Debug) Console.WriteLine("ReportingReportForUserList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }
            return oRep;
        }

    }
}
