/*
 * Serves the payment file-management operations of the PAY service. Most methods follow the same
 * path: create a reply with a fresh Erreur, check the logged user's right for the operation,
 * configure a DTSPAYMENT.MANAGEFILE with the user's connection, database type and code, then call
 * it through the ImplMANAGEFILE cast. Exceptions never leave these methods; they are copied into
 * the reply's error, so callers must read error to detect failure. The list methods turn paging,
 * sort and filter fields into DORTAREN parameter objects and optional SQL fragments from
 * DbFilterClause. Class state such as m_oLoggedUser, m_dicWidgetInfo, m_strWebWorkgroup,
 * m_objNavXmlWidget and Debug is read here but set elsewhere.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Configuration;
using System.Web.SessionState;
using System.Xml;
using System.Xml.XPath;
using UMAPILib;
using DevTrends.WCFDataAnnotations;

using SwaggerWcf.Attributes;
using System.Linq;

using Sage.SCDTSCommonLib;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayCopyrightsGetRep PayCopyrightsGet(PayCopyrightsGetReq p_oReq)
        {
            // Same trace pattern as every method below: a console line only when Debug is true.
            if (Debug == true) { Console.WriteLine("PayCopyrightsGet method has been called"); }

            PayCopyrightsGetRep oRep = new PayCopyrightsGetRep();
            // The error object is created before the try, so every return path, including the
            // catch, hands back a non-null error.
            oRep.error = new Erreur();

            try
            {
                // Both dictionary lookups throw KeyNotFoundException when the workgroup or the
                // requested widget is unknown. The catch then returns the reply with widgetprofile
                // still unset.
                oRep.widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;

                if (oRep.widgetprofile == "SELFWORKING")
                {
                    oRep.products = m_OriginList(m_OriginRights(oRep.widgetprofile));
                }
                else
                {
                    System.Xml.XPath.XPathNavigator oNavWidget = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + p_oReq.widget + "']/model[@m = '" + oRep.widgetprofile + "']");
                    if (oNavWidget != null)
                    {
                        System.Xml.XPath.XPathNavigator oNavCopyrights = oNavWidget.SelectSingleNode("display/copyrights");
                        if (oNavCopyrights != null && oNavCopyrights.Value.ToString() == "false")
                        {
                            oRep.copyrights = false;
                        }
                        System.Xml.XPath.XPathNavigator oNavOrigin = oNavWidget.SelectSingleNode("display/origin");
                        if (oNavOrigin != null)
                        {
                            // "false" removes the product list entirely. Any other value gives a
                            // one-entry list holding the profile itself: profile "ABC" yields
                            // ["ABC"]. A missing origin node leaves products unchanged.
                            if (oNavOrigin.Value.ToString() == "false")
                            {
                                oRep.products = null;
                            }
                            else
                            {
                                oRep.products = new List<string>();
                                oRep.products.Add(oRep.widgetprofile);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failure numbers share the error field. A permission refusal elsewhere carries
                // the right's code, while an exception carries its HResult.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayCopyrightsGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }


            return oRep;
        }


        /// <summary>
        /// Returns one page of parent payment files, with the total count and a currency list.
        /// Requires the access-list right. The widget profile and initial catalog always come from
        /// the PAYMANAGEFILE entry of the current web workgroup, whatever the request says.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageFileParentListRep PayManageFileParentList(PayManageFileParentListReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileParentList method has been called"); }

            PayManageFileParentListRep oRep = new PayManageFileParentListRep();
            oRep.error = new Erreur();

            try
            {
                // On refusal, the reply returns with error.number set to the right's own code and
                // nothing else filled. No database object is created.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_ACCESSLIST_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_ACCESSLIST_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // A missing PAYMANAGEFILE entry throws KeyNotFoundException, which surfaces as the
                // reply error.
                string widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYMANAGEFILE"].Profile;

                // This constructor takes the widget XML, profile, catalog and user code. The later
                // methods use the parameterless constructor and set only the connection
                // properties.
                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE(m_objNavXmlWidget, widgetprofile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYMANAGEFILE"].InitCatalog, m_oLoggedUser.Code);
                oDTSPayment.DebugMode = Debug;
                // The same mapping appears in every method: 2 when the user's connection is
                // Oracle, 1 otherwise.
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                oDTSPayment.UserName = m_oLoggedUser.Code;

                DORTAREN.MANAGEFILE.ParentFileParams pfParams = new DORTAREN.MANAGEFILE.ParentFileParams();
                // ToUpper throws when sortedColumn or sortOrder is null, so both must be sent. For
                // example, "status" becomes "STATUS" before it reaches ParentList.
                pfParams.sortedColumn = p_oReq.sortedColumn.ToUpper();                                              // par défaut "STATUS" 
                pfParams.sortOrder = p_oReq.sortOrder.ToUpper();                                                    // par défaut "DESC" 
                pfParams.pageSize = p_oReq.pageSize;                                                                // par défaut 20 selon IAM
                pfParams.currentPage = p_oReq.currentPage;                                                          // par défaut 1
                // The filter and its transaction sub-filter are always created, so ParentList gets
                // non-null objects even when the request has no filter. In that case the search
                // fields keep their defaults.
                pfParams.filter = new DORTAREN.MANAGEFILE.ParentFileFilter();
                pfParams.filter.filterTransaction = new DORTAREN.MANAGEFILE.FilterTransaction();
                if (p_oReq.filter != null)
                {
                    pfParams.filter.searchdescription = p_oReq.filter.searchdescription;
                    pfParams.filter.searchpayor = p_oReq.filter.searchpayor;                        // Donneur d'Ordre SC AP / AH
                    pfParams.filter.searchpayoraccount = p_oReq.filter.searchpayoraccount;          // Compte Débité
                    pfParams.filter.searchpaye = p_oReq.filter.searchpaye;                          // Bénéficiaire SC AP / AH
                    pfParams.filter.searchpayeaccount = p_oReq.filter.searchpayeaccount;            // Compte Crédité
                    pfParams.filter.searchfileano = p_oReq.filter.searchfileano;
                    pfParams.filter.searchstatus = p_oReq.filter.searchstatus;
                    pfParams.filter.searchexecdatefrom = p_oReq.filter.searchexecdatefrom;
                    pfParams.filter.searchexecdateto = p_oReq.filter.searchexecdateto;
                    pfParams.filter.searchamount1type = p_oReq.filter.searchamount1type;
                    pfParams.filter.searchamount1 = p_oReq.filter.searchamount1;
                    pfParams.filter.searchamount2type = p_oReq.filter.searchamount2type;
                    pfParams.filter.searchamount2 = p_oReq.filter.searchamount2;

                    pfParams.filter.filterTransaction.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
                    pfParams.filter.filterTransaction.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
                    pfParams.filter.filterTransaction.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
                    pfParams.filter.filterTransaction.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
                    pfParams.filter.filterTransaction.searchdebbic = p_oReq.filter.searchdebbic;
                    pfParams.filter.filterTransaction.searchtrnid = p_oReq.filter.searchtrnid;
                    pfParams.filter.filterTransaction.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
                    pfParams.filter.filterTransaction.searchurgent = p_oReq.filter.searchurgent;
                    pfParams.filter.filterTransaction.searchmotif = p_oReq.filter.searchmotif;
                    pfParams.filter.filterTransaction.searchmotifeco = p_oReq.filter.searchmotifeco;

                    // Splits the generic filter entries into two fragments. label, status, afano
                    // and amount go into where; payor, acctdeb, paye, acctpaye and dateexec go
                    // into whereCP. Entries with any other field name are dropped.
                    if (p_oReq.filter.value != null)
                    {
                        bool bIsOracle = m_oLoggedUser.IsOracleConnection();
                        PayManageFileParent_Filter flt_SXSAChild = new PayManageFileParent_Filter();
                        // withWhere is false and dsnType is ORACLE for an Oracle connection, else
                        // MYSQL, which matches the DsnFiType choice above. The same settings
                        // object is reused for both fragments.
                        flt_SXSAChild.withWhere = false;
                        flt_SXSAChild.dsnType = bIsOracle ? DsnType.ORACLE : DsnType.MYSQL;

                        System.Collections.Generic.HashSet<string> whereFilterFields = new System.Collections.Generic.HashSet<string>() {
                            "label", "status", "afano", "amount"
                        };
                        // FindAll runs the lambda immediately, so reassigning whereFilterFields
                        // afterwards does not change this first selection. The lambda captures the
                        // variable, not the set.
                        string filterCondition = DbFilterClause.ToString(p_oReq.filter.value.FindAll(fc => whereFilterFields.Contains(fc.field)), flt_SXSAChild);
                        // A fragment is stored only when it is non-empty, so a selection that
                        // produces nothing leaves where at its default.
                        if (filterCondition.Length > 0) pfParams.filter.where = filterCondition;

                        whereFilterFields = new System.Collections.Generic.HashSet<string>() {
                            "payor", "acctdeb", "paye", "acctpaye", "dateexec"
                        };
                        filterCondition = DbFilterClause.ToString(p_oReq.filter.value.FindAll(fc => whereFilterFields.Contains(fc.field)), flt_SXSAChild);
                        // Goes to whereCP, a field separate from where, so the two field groups
                        // reach ParentList apart.
                        if (filterCondition.Length > 0) pfParams.filter.whereCP = filterCondition;
                    }

                }

                oRep.parentlist = new List<DORTAREN.MANAGEFILE.ParentFile>();
                // Picks the currency list's locale code from the user language: "0C" gives 1036,
                // "0A" gives 1034, and anything else gives 1033.
                oRep.currencylist = new DORTAREN.SERVEROBRLib.Currency().GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033));
                // ParentList fills both the list and the count through ref arguments. The count is
                // then copied into the reply.
                int totalRecords = 0;
                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).ParentList(ref totalRecords, ref oRep.parentlist, pfParams);
                oRep.totalRecords = totalRecords;

            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileParentList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Returns one page of the transactions inside one parent file, identified by the separate
        /// fileid argument. Requires the access-detail right. It also reports through geddatalink
        /// whether the external document link is active on the same connection, before loading the
        /// transactions.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageFileParentDataListRep PayManageFileParentDataList(string fileid, PayManageFileParentDataListReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileParentDataList method has been called"); }

            PayManageFileParentDataListRep oRep = new PayManageFileParentDataListRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_ACCESSDET_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_ACCESSDET_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // A separate DTSGED.EXTERNAL object gets the same debug flag and connection
                // settings as the payment object.
                DTSGED.EXTERNAL extSed = new DTSGED.EXTERNAL();
                extSed.Debug = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    extSed.DsnFiType = 2;       // Oracle
                }
                else
                {
                    extSed.DsnFiType = 1;       // MSSql & MySql
                }
                extSed.DsnFi = m_oLoggedUser.ActiveConnection;
                // Called with an empty string; true maps to 1 and false to 0.
                oRep.geddatalink = extSed.IsExtGedActivate("") == true ? 1 : 0;

                string widgetprofile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYMANAGEFILE"].Profile;

                // Same profile and catalog source as PayManageFileParentList.
                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE(m_objNavXmlWidget, widgetprofile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYMANAGEFILE"].InitCatalog, m_oLoggedUser.Code);
                oDTSPayment.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                oDTSPayment.UserName = m_oLoggedUser.Code;

                DORTAREN.MANAGEFILE.ParentFileDataParams pfdParams = new DORTAREN.MANAGEFILE.ParentFileDataParams();
                // Same null rule as the parent list: a missing sortedColumn or sortOrder ends in
                // the catch.
                pfdParams.sortedColumn = p_oReq.sortedColumn.ToUpper();                                              // par défaut "STATUS" 
                pfdParams.sortOrder = p_oReq.sortOrder.ToUpper();                                                    // par défaut "DESC" 
                pfdParams.pageSize = p_oReq.pageSize;                                                                // par défaut 20 selon IAM
                pfdParams.currentPage = p_oReq.currentPage;                                                          // par défaut 1
                // The file identifier comes from the method argument, not the request body.
                pfdParams.fileid = fileid;
                pfdParams.filter = new DORTAREN.MANAGEFILE.ParentFileDataFilter();
                pfdParams.filter.filterTransaction = new DORTAREN.MANAGEFILE.FilterTransaction();
                if (p_oReq.filter != null)
                {
                    pfdParams.filter.searchtrn = p_oReq.filter.searchtrn;
                    pfdParams.filter.searchpayor = p_oReq.filter.searchpayor;                                       // Donneur d'Ordre
                    pfdParams.filter.searchaccount = p_oReq.filter.searchaccount;                                   // Compte Débité
                    pfdParams.filter.searchexecdatefrom = p_oReq.filter.searchexecdatefrom;
                    pfdParams.filter.searchexecdateto = p_oReq.filter.searchexecdateto;
                    pfdParams.filter.searchlinkfile = p_oReq.filter.searchlinkfile;
                    pfdParams.filter.searchpaye = p_oReq.filter.searchpaye;
                    pfdParams.filter.searchpayeaccount = p_oReq.filter.searchpayeaccount;

                    pfdParams.filter.filterTransaction.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
                    pfdParams.filter.filterTransaction.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
                    pfdParams.filter.filterTransaction.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
                    pfdParams.filter.filterTransaction.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
                    pfdParams.filter.filterTransaction.searchdebbic = p_oReq.filter.searchdebbic;
                    pfdParams.filter.filterTransaction.searchtrnid = p_oReq.filter.searchtrnid;
                    pfdParams.filter.filterTransaction.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
                    pfdParams.filter.filterTransaction.searchurgent = p_oReq.filter.searchurgent;
                    pfdParams.filter.filterTransaction.searchmotif = p_oReq.filter.searchmotif;
                    pfdParams.filter.filterTransaction.searchmotifeco = p_oReq.filter.searchmotifeco;

                    // Unlike the parent list, every filter entry goes into one where fragment with
                    // no field split. The block is skipped when the list is null or empty.
                    if (p_oReq.filter.value != null && p_oReq.filter.value.Count > 0)
                    {
                        bool bIsOracle = m_oLoggedUser.IsOracleConnection();
                        PayManageFileParentData_Filter flt_SXSAChild = new PayManageFileParentData_Filter();
                        flt_SXSAChild.withWhere = false;
                        flt_SXSAChild.dsnType = bIsOracle ? DsnType.ORACLE : DsnType.MYSQL;

                        string xsaFilterString = DbFilterClause.ToString(p_oReq.filter.value, flt_SXSAChild);
                        if (xsaFilterString.Length > 0) pfdParams.filter.where = xsaFilterString;

                    }

                }

                oRep.parentdatalist = new List<DORTAREN.MANAGEFILE.ParentFileData>();
                // Same language-to-code choice as the parent list: "0C" gives 1036, "0A" gives
                // 1034, and anything else gives 1033.
                oRep.currencylist = new DORTAREN.SERVEROBRLib.Currency().GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033));
                // ParentDataList writes back the list and count by ref. The count is then copied
                // into the reply.
                int totalRecords = 0;
                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).ParentDataList(ref totalRecords, ref oRep.parentdatalist, pfdParams);
                oRep.totalRecords = totalRecords;

            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileParentDataList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Produces the edition PDF of a file and returns it zipped and Base64-encoded in
        /// filecontent. Requires the edition right. The PDF path from Edition is removed in the
        /// finally block unless Debug is on.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageFileEditionRep PayManageFileEdition(PayManageFileEditionReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileEdition method has been called"); }

            PayManageFileEditionRep oRep = new PayManageFileEditionRep();
            oRep.error = new Erreur();
            // Declared outside the try so the finally block can see it. Starting from an empty
            // string means File.Exists is false when Edition never ran, for example after a
            // permission refusal.
            string fileaspdf = "";
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_EDITION_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_EDITION_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE();
                oDTSPayment.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                oDTSPayment.UserName = m_oLoggedUser.Code;


                // Edition receives the file id and the logged user's workgroup, and returns a file
                // path.
                fileaspdf = ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).Edition(p_oReq.fileid, m_oLoggedUser.Workgroup);
                // When the returned path does not exist, filecontent stays unset and no error is
                // reported.
                if (File.Exists(fileaspdf))
                {
                    // ZipInFile gets a one-element list with the PDF path. The archive at the path
                    // it returns is read whole into memory before encoding.
                    byte[] fileContent = File.ReadAllBytes(JsonHelpers.ZipInFile(new List<string>() { fileaspdf }));
                    oRep.filecontent = Convert.ToBase64String(fileContent);
                }

            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileEdition error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }
            finally
            {
                // Runs after success, after the catch return and after the early permission
                // return. With Debug on, the PDF stays on disk.
                if (Debug == false && File.Exists(fileaspdf)) File.Delete(fileaspdf);
            }

            return oRep;
        }

        /// <summary>
        /// Drops a payment file, passing the file id and the caller's cause to DropOut. Requires
        /// the drop-out right. The reply carries only error, so an error with no number or
        /// description set means DropOut returned without throwing.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageFileDropOutRep PayManageFileDropOut(PayManageFileDropOutReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileDropOut method has been called"); }

            PayManageFileDropOutRep oRep = new PayManageFileDropOutRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_DROPOUTFILE_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_DROPOUTFILE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The parameterless constructor is used, so only connection, debug and user name
                // are configured.
                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE();
                oDTSPayment.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                oDTSPayment.UserName = m_oLoggedUser.Code;

                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).DropOut(
                             p_oReq.fileid,
                             p_oReq.cause
                       );

            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileDropOut error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Ends the workflow of a file and requires the end-workflow right. Before EndWorkFlow is
        /// called, the implementation also gets HashSendFileCmd and transport settings. The file
        /// id, the user's workgroup and AfBkfileRoot are then passed to it.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageFileEndWorkFlowRep PayManageFileEndWorkFlow(PayManageFileEndWorkFlowReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileEndWorkFlow method has been called"); }

            PayManageFileEndWorkFlowRep oRep = new PayManageFileEndWorkFlowRep();
            oRep.error = new Erreur();
            try
            {
                // A refusal returns before any transport value is computed.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_ENDWORKFLOW_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_ENDWORKFLOW_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE();
                oDTSPayment.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                // Transport settings are set next and must be in place before EndWorkFlow.
                // TransportWorkgroup is looked up with the logged user's Workgroup, not
                // m_strWebWorkgroup, so an unknown workgroup throws KeyNotFoundException.
                // TransportUser is the federated user's code, or empty when none. TransportToken
                // is the web session only when both workgroups match: user "A" with transport "A"
                // gets the session, while transport "B" gets "".
                oDTSPayment.UserName = m_oLoggedUser.Code;
                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).HashSendFileCmd = HashSendFileCmd;
                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).TransportWorkgroup = m_dicWidgetInfo[m_oLoggedUser.Workgroup].TransportWorkgroup;
                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).TransportUser = m_oFederatedUser != null ? m_oFederatedUser.Code : "";
                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).TransportToken = (m_oLoggedUser.Workgroup == ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).TransportWorkgroup ? m_strWebsession : "");

                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).EndWorkFlow(
                             p_oReq.fileid,
                             m_oLoggedUser.Workgroup,
                             AfBkfileRoot
                       );
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileEndWorkFlow error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Builds a link file from selected transactions and returns its id in linkfileid. It is
        /// gated by the same DELLINKFILE right as PayManageFileDelLinkFile.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageGenLinkFileRep PayManageGenLinkFile(PayManageGenLinkFileReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageGenLinkFile method has been called"); }

            PayManageGenLinkFileRep oRep = new PayManageGenLinkFileRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_DELLINKFILE_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_DELLINKFILE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE();
                oDTSPayment.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                oDTSPayment.UserName = m_oLoggedUser.Code;


                // Each request entry is copied into a ParentFileDataId, then the list is ordered
                // by hpnum and then position before GenLinkFile. For example, (B,1),(A,2),(A,1)
                // become (A,1),(A,2),(B,1).
                List<DORTAREN.MANAGEFILE.ParentFileDataId> trnlist = new List<DORTAREN.MANAGEFILE.ParentFileDataId>();
                // A null trnlist throws here and the catch reports it, so no link file is
                // generated.
                for (int i = 0; i < p_oReq.trnlist.Count; i++)
                {
                    DORTAREN.MANAGEFILE.ParentFileDataId oGood = new DORTAREN.MANAGEFILE.ParentFileDataId();
                    oGood.fileid = p_oReq.trnlist[i].fileid;
                    // pos is text parsed as an integer. "3" becomes 3, while a non-numeric or null
                    // value throws and fails the whole request before GenLinkFile runs.
                    oGood.position = int.Parse(p_oReq.trnlist[i].pos);
                    oGood.hpnum = p_oReq.trnlist[i].hpnum;
                    trnlist.Add(oGood);
                }

                // ... on trie la liste 
                trnlist = trnlist.OrderBy(o => o.hpnum).ThenBy(o => o.position).ToList<DORTAREN.MANAGEFILE.ParentFileDataId>();

                // ... On génère le dossier
                oRep.linkfileid = ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).GenLinkFile(trnlist);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageGenLinkFile error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }

            return oRep;
        }

        /// <summary>
        /// Returns one page of child files for the given fileid. Requires the same access-list
        /// right as the parent list. It uses the parameterless payment object, so no widget profile
        /// or catalog is involved. The child filter has no transaction sub-filter.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageFileChildListRep PayManageFileChildList(string fileid, PayManageFileChildListReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileChildList method has been called"); }

            PayManageFileChildListRep oRep = new PayManageFileChildListRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_ACCESSLIST_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_ACCESSLIST_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE();
                oDTSPayment.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                oDTSPayment.UserName = m_oLoggedUser.Code;

                DORTAREN.MANAGEFILE.ChildFileParams cfParams = new DORTAREN.MANAGEFILE.ChildFileParams();
                // A null sortedColumn or sortOrder throws and ends in the catch, as in the parent
                // lists.
                cfParams.sortedColumn = p_oReq.sortedColumn.ToUpper();                                              // par défaut "REFERENCE" 
                cfParams.sortOrder = p_oReq.sortOrder.ToUpper();                                                    // par défaut "ASC" 
                cfParams.pageSize = p_oReq.pageSize;                                                                // par défaut 20 selon IAM
                cfParams.currentPage = p_oReq.currentPage;                                                          // par défaut 1
                // Created even without a request filter, so ChildList always gets a non-null
                // filter.
                cfParams.filter = new DORTAREN.MANAGEFILE.ChildFileFilter();
                if (p_oReq.filter != null)
                {
                    cfParams.filter.searchpayor = p_oReq.filter.searchpayor;                                        // Donneur d'Ordre SC AP / AH
                    cfParams.filter.searchaccount = p_oReq.filter.searchaccount;                                    // Compte Débité
                    cfParams.filter.searchexecdatefrom = p_oReq.filter.searchexecdatefrom;
                    cfParams.filter.searchexecdateto = p_oReq.filter.searchexecdateto;

                    // All entries become one where fragment. The block is skipped for a null or
                    // empty list, and an empty fragment leaves where unchanged.
                    if (p_oReq.filter.value != null && p_oReq.filter.value.Count > 0)
                    {
                        bool bIsOracle = m_oLoggedUser.IsOracleConnection();
                        PayManageFileChild_Filter flt_SXSAChild = new PayManageFileChild_Filter();
                        flt_SXSAChild.withWhere = false;
                        flt_SXSAChild.dsnType = bIsOracle ? DsnType.ORACLE : DsnType.MYSQL;

                        string xsaFilterString = DbFilterClause.ToString(p_oReq.filter.value, flt_SXSAChild);
                        if (xsaFilterString.Length > 0) cfParams.filter.where = xsaFilterString;
                    }
                }
                oRep.childlist = new List<DORTAREN.MANAGEFILE.ChildFile>();
                // ChildList fills the list and count by ref and also takes fileid as a separate
                // argument.
                int totalRecords = 0;
                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).ChildList(ref totalRecords, ref oRep.childlist, cfParams, fileid);
                oRep.totalRecords = totalRecords;
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileChildList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }
            return oRep;
        }


        /// <summary>
        /// Deletes the link file named by the request's fileid and requires the DELLINKFILE right.
        /// The reply carries only error. An error with nothing set means DelLinkFile returned
        /// without throwing.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayManageFileDelLinkFileRep PayManageFileDelLinkFile(PayManageFileDelLinkFileReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileDelLinkFile method has been called"); }

            PayManageFileDelLinkFileRep oRep = new PayManageFileDelLinkFileRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MANAGEFILE_DELLINKFILE_))
                {
                    oRep.error.number = _RIGHT_MANAGEFILE_DELLINKFILE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                // Configured like the other parameterless instances: debug flag, database type,
                // connection and user code only.
                DTSPAYMENT.MANAGEFILE oDTSPayment = new DTSPAYMENT.MANAGEFILE();
                oDTSPayment.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection() == true)
                {
                    oDTSPayment.DsnFiType = 2;       // Oracle
                }
                else
                {
                    oDTSPayment.DsnFiType = 1;      // MSSql & MySql
                }
                oDTSPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                oDTSPayment.UserName = m_oLoggedUser.Code;

                ((DTSPAYMENT.ImplMANAGEFILE)oDTSPayment).DelLinkFile(p_oReq.fileid);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileDelLinkFile error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return oRep;
            }

            return oRep;
        }

    }

}
