/*
 * Exposes the bank statement service operations: listing, deleting and fetching generated reports,
 * managing statement groups (list, create, update, read, delete, batch import) and listing
 * deletion data. Every operation follows one path: create a reply holding a fresh Erreur, check
 * one right of m_oLoggedUser, read the profile (strMode) of a widget entry for m_strWebWorkgroup,
 * build a DTSBANKSTATEMENT helper from m_objNavXmlWidget, that profile, the widget's InitCatalog
 * and the user, copy settings onto it, call it and copy its output into the reply. Exceptions
 * raised inside each try block are not rethrown; they become the reply's error number (HResult)
 * and description. Group operations also write info and error entries to the user's StmtGrpAudit
 * log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Text;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Resources;
using System.ServiceModel.Channels;
using System.IO;
using System.IO.Compression;
using System.Xml.XPath;

namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region Contracts ........

        #region REPORT ..........
        /// <summary>
        /// Returns one page of generated reports plus a total count, and optionally the list of
        /// origins for the filter UI. Permission failures and exceptions both come back in
        /// result.error, never as faults, so callers must inspect error.number.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public RptGenListRep RptGenList(RptGenListReq p_oReq)
        {
            if (Debug) Console.WriteLine("RptGenList method has been called");
            RptGenListRep result = new RptGenListRep();
            // The error object is created up front so every reply carries one, including
            // successful ones, where it keeps its default values.
            result.error = new Erreur();
            try
            {
                // A denied user gets the right constant itself as the error number, which
                // separates permission failures from exception HResults.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_DOC_LIST_))
                {
                    result.error.number = _RIGHT_REPORT_DOC_LIST_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                // Throws KeyNotFoundException if the workgroup or its "BKREPORT" entry is missing;
                // the catch below turns that into an error reply.
                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                DTSBANKSTATEMENT.REPORTSTMT metReptstmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser);
                metReptstmt.Debug = Debug;
                // The helper works on the logged user's active connection, so it must be assigned
                // before any helper call below.
                metReptstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                DTSBANKSTATEMENT.REPORTSTMT.RptGenListParams objParams = new DTSBANKSTATEMENT.REPORTSTMT.RptGenListParams();
                // Client column names are mapped to the helper's column names with a
                // case-insensitive compare, e.g. "rptlabel" becomes "RPTNAME" and "RptEndJob"
                // becomes "ENDJOB"; any other value, null included, passes through unchanged.
                objParams.sortedcolumn = String.Compare(p_oReq.sortedColumn, "RPTORI", true) == 0 ? "VPNAME" :
                                         String.Compare(p_oReq.sortedColumn, "RPTLABEL", true) == 0 ? "RPTNAME" :
                                         String.Compare(p_oReq.sortedColumn, "RPTENDJOB", true) == 0 ? "ENDJOB" :
                                         p_oReq.sortedColumn;
                objParams.sortorder = p_oReq.sortOrder;
                objParams.pagesize = p_oReq.pageSize;
                objParams.currentpage = p_oReq.currentPage;
                objParams.usercode = m_oLoggedUser.Code;
                // The filter is always non-null for the helper; when the request has no filter it
                // stays empty.
                objParams.filter = new DTSBANKSTATEMENT.REPORTSTMT.RptGenListFilter();
                if (p_oReq.filter != null)
                {
                    objParams.filter.rptori = p_oReq.filter.rptori;
                    objParams.filter.rpttype = p_oReq.filter.rpttype;
                    objParams.filter.rptsubtype = p_oReq.filter.rptsubtype;
                    objParams.filter.rptlabel = p_oReq.filter.rptlabel;
                    objParams.filter.rptendjobbegin = p_oReq.filter.rptendjobbegin;
                    objParams.filter.rptendjobend = p_oReq.filter.rptendjobend;
                }

                // totalRecords is passed by ref so the helper fills the full match count while
                // returning only the requested page.
                result.rptgenlist = metReptstmt.RptGeneratedList(objParams, ref result.totalRecords);

                // Selects the model node of the BKREPORT widget whose m attribute equals the
                // profile; the profile text is placed straight into the XPath expression.
                XPathNavigator tmpNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKREPORT']/model[@m = '" + strMode + "']");
                // The origin list is only built on request, so plain paging calls skip the extra
                // lookup.
                if (p_oReq.bGetFiltersList == true)
                {
                    // The SELFWORKING profile always loads origins from the helper without
                    // consulting the widget XML.
                    if (strMode == "SELFWORKING")
                        result.originlist = metReptstmt.AdditionalList(m_oLoggedUser);
                    else
                    {
                        // When no model node matches the profile, originlist is left unset in the
                        // reply.
                        if (tmpNav != null)
                        {
                            // A display/origin value of exactly "false" hides the filter by
                            // sending null; any other value loads the list.
                            if (tmpNav.SelectSingleNode("display/origin").ToString() == "false") result.originlist = null;
                            else result.originlist = metReptstmt.AdditionalList(m_oLoggedUser);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // HResult of the caught exception becomes the error number, so it cannot collide
                // with a right constant only if the two ranges differ.
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("RptGenList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return result;
            }
            return result;
        }

        /// <summary>
        /// Deletes generated report jobs; it needs the manage right, not the list right, and
        /// returns only an error object.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public RptGenDeleteRep RptGenDelete(RptGenDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("RptGenDelete method has been called");
            RptGenDeleteRep result = new RptGenDeleteRep();
            result.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_DOC_MANAGE_))
                {
                    result.error.number = _RIGHT_REPORT_DOC_MANAGE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                DTSBANKSTATEMENT.REPORTSTMT metReptstmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser);
                metReptstmt.Debug = Debug;
                metReptstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                // The job list is handed to the helper unchanged; an exception from any job
                // surfaces as one error for the whole request.
                metReptstmt.RptGeneratedDelete(p_oReq.listrptjob);
            }
            catch (Exception ex)
            {
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("RptGenDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return result;
            }
            return result;
        }
        /// <summary>
        /// Returns the content of one generated report; it is guarded by the manage right like
        /// deletion, so list-only users cannot download.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public RptGenGetFileRep RptGenGetFile(RptGenGetFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("RptGenGetFile method has been called");
            RptGenGetFileRep result = new RptGenGetFileRep();
            result.error = new Erreur();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REPORT_DOC_MANAGE_))
                {
                    result.error.number = _RIGHT_REPORT_DOC_MANAGE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].Profile;
                DTSBANKSTATEMENT.REPORTSTMT metReptstmt = new DTSBANKSTATEMENT.REPORTSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKREPORT"].InitCatalog, m_oLoggedUser);
                metReptstmt.Debug = Debug;
                metReptstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                // rptfile holds whatever the helper returns for the given job; on error it stays
                // unset.
                result.rptfile = metReptstmt.RptGeneratedGetFile(p_oReq.rptjob);
            }
            catch (Exception ex)
            {
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("RptGenGetFile error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return result;
            }
            return result;
        }
        #endregion........

        #region GROUP ..........

        /// <summary>
        /// Returns one page of statement groups using the "BKGROUP" widget profile; unlike the
        /// report list, the sort column is passed through without mapping.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public GroupListRep GroupList(GroupListReq p_oReq)
        {
            if (Debug) Console.WriteLine("GroupList method has been called");
            GroupListRep result = new GroupListRep();
            result.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_LIST_))
                {
                    result.error.number = _RIGHT_GROUP_LIST_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;

                DTSBANKSTATEMENT.GRPSTMT metGrpstmt = new DTSBANKSTATEMENT.GRPSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].InitCatalog, m_oLoggedUser);
                metGrpstmt.Debug = Debug;
                metGrpstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                DTSBANKSTATEMENT.GRPSTMT.GrpListParams objParams = new DTSBANKSTATEMENT.GRPSTMT.GrpListParams();
                objParams.sortedcolumn = p_oReq.sortedColumn;
                objParams.sortorder = p_oReq.sortOrder;
                objParams.pagesize = p_oReq.pageSize;
                objParams.currentpage = p_oReq.currentPage;
                // The user code lets the helper restrict results to what this user may see.
                objParams.usercode = m_oLoggedUser.Code;
                objParams.filter = new DTSBANKSTATEMENT.GRPSTMT.GrpListFilter();

                // Without a request filter the helper receives an empty filter object rather than
                // null.
                if (p_oReq.filter != null)
                {
                    objParams.filter.grpname = p_oReq.filter.grpname;
                    objParams.filter.grpprivate = p_oReq.filter.grpprivate;
                    objParams.filter.grppublic = p_oReq.filter.grppublic;
                    objParams.filter.grptype = p_oReq.filter.grptype;
                }

                // totalRecords is filled by ref alongside the page, as in RptGenList.
                result.grouplist = metGrpstmt.GroupList(objParams, ref result.totalRecords);
            }
            catch (Exception ex)
            {
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("GroupList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return result;
            }

            return result;
        }

        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public WidgetGroupParamRep WidgetGroupParam()
        {
            if (Debug) Console.WriteLine("WidgetGroupParam method has been called");
            WidgetGroupParamRep result = new WidgetGroupParamRep();
            result.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_LIST_))
                {
                    result.error.number = _RIGHT_GROUP_LIST_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;
                if (strMode != "SELFWORKING")
                {
                    XPathNavigator tmpNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKGROUP']/model[@m = '" + strMode + "']");
                    if (tmpNav.SelectSingleNode("display/copyrights").ToString() == "false") result.copyrights = false;

                    result.widgetprofile = strMode;
                }
                return result;
            }
            catch (Exception ex)
            {
                // Unlike the report operations, group operations also record the exception message
                // in the group audit log before replying.
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(ex.Message);
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("WidgetGroupParam error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return result;
            }
        }

        /// <summary>
        /// Returns the selectable data items for one group type, such as companies, banks or
        /// accounts, together with the filter the helper reports back.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public GroupDataListRep GroupDataList(GroupDataListReq p_oReq)
        {
            if (Debug) Console.WriteLine("GroupDataList method has been called");
            GroupDataListRep result = new GroupDataListRep();
            result.error = new Erreur();

            try
            {
                //RIGHT CHECKING
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_DETAILS_))
                {
                    result.error.number = _RIGHT_GROUP_DETAILS_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                // A missing type is turned into an exception so it follows the same catch path as
                // other failures and is audited.
                if (p_oReq.grptype == null) throw new Exception("GROUP DATA TYPE UNKNOWN.");

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;

                DTSBANKSTATEMENT.GRPSTMT objStmtgrp = new DTSBANKSTATEMENT.GRPSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].InitCatalog, m_oLoggedUser);
                objStmtgrp.Debug = Debug;
                objStmtgrp.DsnFi = m_oLoggedUser.ActiveConnection;
                // datafilter is created before the call and passed by ref, so the helper can fill
                // it or replace it.
                result.datafilter = new DTSBANKSTATEMENT.GRPSTMT.GrpListTypeDataFilter();
                // grptype travels as a string; int.Parse throws FormatException for text such as
                // "abc", which the catch reports; the user's language is passed to the helper.
                result.grplisttypedata = objStmtgrp.GroupListTypeData(int.Parse(p_oReq.grptype), p_oReq.grpname, ref result.datafilter, m_oLoggedUser.Lang);
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(ex.Message);
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("GroupDataList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return result;
        }

        /// <summary>
        /// Creates one statement group with its data items and audits the attempt under the group
        /// creation right.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public GroupCreateRep GroupCreate(GroupCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("GroupCreate method has been called");

            // The audit text is built before the try from a localized resource in the audit
            // language with the group name inserted; it serves both the denial log and the success
            // log.
            string strAuditMsg = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtgrp.Create", m_iAuditLang), p_oReq.grpname);

            GroupCreateRep result = new GroupCreateRep();
            result.error = new Erreur();

            try
            {
                //RIGHT CHECKING
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_CREATE_))
                {
                    // Denied creations are logged as errors combining the audit text and the
                    // permission message.
                    m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(string.Format("{0} : {1}", strAuditMsg, _PERMISSION_ERROR_MSG_));

                    result.error.number = _RIGHT_GROUP_CREATE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;
                DTSBANKSTATEMENT.GRPSTMT metGrpstmt = new DTSBANKSTATEMENT.GRPSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].InitCatalog, m_oLoggedUser);
                metGrpstmt.Debug = Debug;
                metGrpstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                DTSBANKSTATEMENT.GRPSTMT.Group tmpObj = new DTSBANKSTATEMENT.GRPSTMT.Group();
                tmpObj.grpname = p_oReq.grpname;
                tmpObj.grpdesc = p_oReq.grpdesc;
                // Type, subtype and public flag are parsed as integers; a null or non-numeric
                // value throws here, before the helper writes anything.
                tmpObj.grptype = int.Parse(p_oReq.grptype);
                tmpObj.grpsubtype = int.Parse(p_oReq.grpsubtype);
                tmpObj.grppublic = int.Parse(p_oReq.grppublic);

                tmpObj.listgroupdata = new List<DTSBANKSTATEMENT.GRPSTMT.GroupData>();
                // Only typedata and valdata are copied for each item; any other field of GroupData
                // keeps its default.
                for (int i = 0; i < p_oReq.listgroupdata.Count; i++)
                {
                    DTSBANKSTATEMENT.GRPSTMT.GroupData oGrpData = new DTSBANKSTATEMENT.GRPSTMT.GroupData();
                    oGrpData.typedata = p_oReq.listgroupdata[i].typedata;
                    oGrpData.valdata = p_oReq.listgroupdata[i].valdata;
                    tmpObj.listgroupdata.Add(oGrpData);
                }

                // The creating user's code is passed so the helper can record ownership.
                metGrpstmt.GroupCreate(tmpObj, m_oLoggedUser.Code);
                // The success entry is logged only after GroupCreate returns without an exception.
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpInfoLog(strAuditMsg);
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(ex.Message);
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("GroupCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return result;
        }
        /// <summary>
        /// Updates an existing group by name; type and subtype are not sent, so only description,
        /// public flag and data items are provided to the helper.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public GroupUpdateRep GroupUpdate(GroupUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("GroupUpdate method has been called");

            string strAuditMsg = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtgrp.Update", m_iAuditLang), p_oReq.grpname);

            GroupUpdateRep result = new GroupUpdateRep();
            result.error = new Erreur();

            try
            {
                //RIGHT CHECKING
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_UPDATE_))
                {
                    m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(string.Format("{0} : {1}", strAuditMsg, _PERMISSION_ERROR_MSG_));

                    result.error.number = _RIGHT_GROUP_UPDATE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;
                DTSBANKSTATEMENT.GRPSTMT metGrpstmt = new DTSBANKSTATEMENT.GRPSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].InitCatalog, m_oLoggedUser);
                metGrpstmt.Debug = Debug;
                metGrpstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                DTSBANKSTATEMENT.GRPSTMT.Group tmpObj = new DTSBANKSTATEMENT.GRPSTMT.Group();
                tmpObj.grpname = p_oReq.grpname;
                tmpObj.grpdesc = p_oReq.grpdesc;
                // grppublic must be numeric text; otherwise int.Parse throws and the update is not
                // attempted.
                tmpObj.grppublic = int.Parse(p_oReq.grppublic);

                tmpObj.listgroupdata = new List<DTSBANKSTATEMENT.GRPSTMT.GroupData>();
                for (int i = 0; i < p_oReq.listgroupdata.Count; i++)
                {
                    DTSBANKSTATEMENT.GRPSTMT.GroupData oGrpData = new DTSBANKSTATEMENT.GRPSTMT.GroupData();
                    oGrpData.typedata = p_oReq.listgroupdata[i].typedata;
                    oGrpData.valdata = p_oReq.listgroupdata[i].valdata;
                    tmpObj.listgroupdata.Add(oGrpData);
                }

                // The full item list is sent each time; how existing items are replaced is decided
                // by the helper.
                metGrpstmt.GroupUpdate(tmpObj, m_oLoggedUser.Code);
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpInfoLog(strAuditMsg);
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(ex.Message);
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("GroupUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return result;
        }
        /// <summary>
        /// Reads one group by name and reshapes its items into the per-type fields the client
        /// expects.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public GroupGetDataRep GroupGetData(GroupGetDataReq p_oReq)
        {
            if (Debug) Console.WriteLine("GroupGetData method has been called");
            GroupGetDataRep result = new GroupGetDataRep();
            result.error = new Erreur();

            try
            {
                //RIGHT CHECKING
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_DETAILS_))
                {
                    result.error.number = _RIGHT_GROUP_DETAILS_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;
                DTSBANKSTATEMENT.GRPSTMT metGrpstmt = new DTSBANKSTATEMENT.GRPSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].InitCatalog, m_oLoggedUser);
                metGrpstmt.Debug = Debug;
                metGrpstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                DTSBANKSTATEMENT.GRPSTMT.Group tmpObj = new DTSBANKSTATEMENT.GRPSTMT.Group();
                // Only the name is set; the helper fills the remaining fields through the ref
                // argument.
                tmpObj.grpname = p_oReq.grpname;

                metGrpstmt.GroupGetData(ref tmpObj, m_oLoggedUser.Code);

                result.grpname = tmpObj.grpname;
                // Integer fields are sent back as strings to match the request types used by
                // create and update.
                result.grpsubtype = tmpObj.grpsubtype.ToString();
                result.grpdesc = tmpObj.grpdesc;
                result.grppublic = tmpObj.grppublic.ToString();
                // The list is always non-null, even when the helper returns no items.
                result.listgroupdata = new List<DTSBANKSTATEMENT.GRPSTMT.GrpListTypeData>();
                if (tmpObj.listgroupdata != null)
                { 
                    for (int i = 0; i < tmpObj.listgroupdata.Count; i++)
                    {
                        DTSBANKSTATEMENT.GRPSTMT.GrpListTypeData oGrpData = new DTSBANKSTATEMENT.GRPSTMT.GrpListTypeData();

                        // The subtype decides which fields each item fills: 0 sets company key and
                        // name, 1 sets the bank key only, 2 sets account key and BIC; e.g. subtype
                        // 2 with valdata X and descdata Y gives cpte_key X and cpte_bic Y. Any
                        // other subtype still adds an entry with no field set.
                        if (tmpObj.grpsubtype == 0)
                        {
                            oGrpData.company_key = tmpObj.listgroupdata[i].valdata;
                            oGrpData.company_name = tmpObj.listgroupdata[i].descdata;
                        }
                        else if (tmpObj.grpsubtype == 1)
                        {
                            oGrpData.bank_key = tmpObj.listgroupdata[i].valdata;
                        }
                        else if (tmpObj.grpsubtype == 2)
                        {
                            oGrpData.cpte_key = tmpObj.listgroupdata[i].valdata;
                            oGrpData.cpte_bic = tmpObj.listgroupdata[i].descdata;
                        }
                        result.listgroupdata.Add(oGrpData);
                    }
                }
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(ex.Message);
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("GroupGetData error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return result;
        }
        /// <summary>
        /// Deletes several groups in one helper call and writes one audit entry per deleted name.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public GroupDeleteRep GroupDelete(GroupDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("GroupDelete method has been called");
            GroupDeleteRep result = new GroupDeleteRep();
            result.error = new Erreur();

            // A null or empty list returns success at once, with no right check and no audit
            // entry.
            if (p_oReq.listgrpname == null || p_oReq.listgrpname.Length == 0) return result;

            // The denial audit entry names only the first group of the list.
            string strAuditMsg = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtgrp.Delete", m_iAuditLang), p_oReq.listgrpname[0]);

            try
            {
                //RIGHT CHECKING
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_DELETE_))
                {
                    m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(string.Format("{0} : {1}", strAuditMsg, _PERMISSION_ERROR_MSG_));

                    result.error.number = _RIGHT_GROUP_DELETE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                if (p_oReq.listgrpname.Length == 0) throw new Exception("NO GROUP HAS BEEN PASSED.");

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;
                DTSBANKSTATEMENT.GRPSTMT metGrpstmt = new DTSBANKSTATEMENT.GRPSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].InitCatalog, m_oLoggedUser);
                metGrpstmt.Debug = Debug;
                metGrpstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                List<DTSBANKSTATEMENT.GRPSTMT.Group> tmpList = new List<DTSBANKSTATEMENT.GRPSTMT.Group>();

                // Each name is wrapped in a Group holding only grpname, which is all the helper
                // gets to identify it.
                for (int i = 0; i < p_oReq.listgrpname.Length; i++)
                {
                    DTSBANKSTATEMENT.GRPSTMT.Group tmpObj = new DTSBANKSTATEMENT.GRPSTMT.Group();
                    tmpObj.grpname = p_oReq.listgrpname[i];
                    tmpList.Add(tmpObj);
                }

                // One call covers all groups; if it throws, no per-group success entry is written.
                metGrpstmt.GroupDelete(tmpList, m_oLoggedUser.Code);

                // The audit text is rebuilt per name so each deleted group gets its own info
                // entry.
                for (int i = 0; i < p_oReq.listgrpname.Length; i++)
                {
                    strAuditMsg = string.Format(UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtgrp.Delete", m_iAuditLang), p_oReq.listgrpname[i]);
                    m_oLoggedUser.StmtGrpAudit.AddStmtgrpInfoLog(strAuditMsg);
                }
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(ex.Message);
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("GroupDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return result;
            }
            return result;
        }
        /// <summary>
        /// Imports groups in bulk from a compressed file and returns a compressed result report; it
        /// reuses the group creation right.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public GroupImportBatchRep GroupImportBatch(GroupImportBatchReq p_oReq)
        {
            if (Debug) Console.WriteLine("GroupImportBatch method has been called");

            // This audit text has no placeholder, so one generic entry covers the whole batch.
            string strAuditMsg = UMAPILib.UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtgrp.Import", m_iAuditLang);

            GroupImportBatchRep result = new GroupImportBatchRep();
            result.error = new Erreur();

            try
            {
                //RIGHT CHECKING
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_GROUP_CREATE_))
                {
                    m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(string.Format("{0} : {1}", strAuditMsg, _PERMISSION_ERROR_MSG_));

                    result.error.number = _RIGHT_GROUP_CREATE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                // An empty payload is refused; the check dereferences file, so a null payload ends
                // in the catch as well.
                if (p_oReq.file.Length == 0) throw new Exception("NO DATA HAS BEEN PASSED.");

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].Profile;
                DTSBANKSTATEMENT.GRPSTMT metGrpstmt = new DTSBANKSTATEMENT.GRPSTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKGROUP"].InitCatalog, m_oLoggedUser);
                metGrpstmt.Debug = Debug;
                metGrpstmt.DsnFi = m_oLoggedUser.ActiveConnection;

                string strFileSource = "";
                // tmpFile is an uppercase GUID used as the extraction name; the report path in the
                // temp folder combines a second GUID, tmpFile and "_rptgrp.json" so parallel
                // imports do not share a file.
                string tmpFile = System.Guid.NewGuid().ToString().ToUpper();
                string tmpReportPathZipped = Path.GetTempPath() + System.Guid.NewGuid().ToString() + "_" + tmpFile + "_rptgrp.json";
                //unzip and save in tmp folder
                strFileSource = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.file), tmpFile, "grp", false);

                // The helper reads the extracted source and writes its result report to
                // tmpReportPathZipped, which must exist before the next line reads it.
                metGrpstmt.GroupImportBatch(strFileSource, tmpReportPathZipped);
                // The report is zipped and base64-encoded, the same encoding the request payload
                // uses.
                result.rptfile = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(tmpReportPathZipped)));

                m_oLoggedUser.StmtGrpAudit.AddStmtgrpInfoLog(strAuditMsg);
            }
            catch (Exception ex)
            {
                m_oLoggedUser.StmtGrpAudit.AddStmtgrpErrorLog(ex.Message);
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("GroupImportBatch error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return result;
        }

        #endregion........

        #region DELETE ..........
        /// <summary>
        /// Returns the deletion entries for an account and, on request, the user, origin and
        /// account lists plus display settings of the "BKDELETE" widget.
        /// </summary>
        [SwaggerWcfTag("DTS - BANK STATEMENT")]
        public DeleteListRep DeleteList(DeleteListReq p_oReq)
        {
            if (Debug) Console.WriteLine("DeleteList method has been called");
            DeleteListRep result = new DeleteListRep();
            result.error = new Erreur();
            // deletes starts as an empty list so denied or failed replies still carry a list
            // rather than null.
            result.deletes = new List<DTSBANKSTATEMENT.DELETESTMT.Delete>();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_DELETE_SETUP_ACCESS_))
                {
                    result.error.number = _RIGHT_DELETE_SETUP_ACCESS_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return result;
                }

                string strMode = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].Profile;
                DTSBANKSTATEMENT.DELETESTMT metDeletestmt = new DTSBANKSTATEMENT.DELETESTMT(m_objNavXmlWidget, strMode, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["BKDELETE"].InitCatalog, m_oLoggedUser);
                // Only Debug is copied to this helper; no connection is assigned to it here.
                metDeletestmt.Debug = Debug;

                //USER FILTERING
                result.deletes = metDeletestmt.DeleteList(m_oLoggedUser, p_oReq.accountnumber);

                // The profile is returned whether or not the extra lists are requested.
                result.widgetprofile = strMode;
                // The extra lists are only built when getlist is exactly the string "1".
                if (p_oReq.getlist == "1")
                {
                    //USER LIST
                    result.userlist = metDeletestmt.UserList(m_oLoggedUser);

                    // SELFWORKING asks the helper for real origins; other profiles derive the
                    // origin list from the widget XML.
                    if (strMode == "SELFWORKING")
                    {
                        //ORIGIN LIST
                        result.originlist = metDeletestmt.OriginList(m_oLoggedUser);
                    }
                    else
                    {
                        XPathNavigator tmpNav = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKDELETE']/model[@m = '" + strMode + "']");
                        if (tmpNav != null && tmpNav.SelectSingleNode("display/copyrights").ToString() == "false") result.copyrights = false;

                        //ORIGIN FILTERING
                        if (tmpNav != null && tmpNav.SelectSingleNode("display/origin").ToString() == "false") result.originlist = null;
                        else
                        {
                            // Outside SELFWORKING the origin list holds a single entry, the
                            // profile name itself; a profile named P yields a list holding just P.
                            result.originlist = new List<string>();
                            result.originlist.Add(strMode);
                        }
                    }

                    //ACCOUNT LIST
                    result.accountlist = metDeletestmt.AccountList(m_oLoggedUser);

                }
            }
            catch (Exception ex)
            {
                // This operation reports failures only in the reply; nothing is written to an
                // audit log.
                result.error.number = ex.HResult;
                result.error.description = ex.Message;
                if (Debug) Console.WriteLine("DeleteList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                return result;
            }
            return result;
        }
        #endregion........
        #endregion
    }
}
