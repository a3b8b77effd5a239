/*
 * Serves the bank statement calls of the partial BKSTMT class: a paged list of operation details,
 * a compressed export of operation data to control, paged lists of status files, remittances and
 * transactions, and get and save of the display options for operations and for statuses. The
 * methods share one path: create a reply whose error object exists from the start, check the
 * logged user's right in every method but the two options getters, read the BKOPERATION or
 * BKSTATUS widget entry of m_dicWidgetInfo under m_strWebWorkgroup, build a DTSBANKSTATEMENT
 * worker from the widget XML navigator, that entry's Profile and InitCatalog and the user, hand it
 * the request values, and copy its results into the reply. Any exception becomes error.number and
 * error.description, so callers read the error fields instead of catching faults. Both options
 * getters also read dts_cibdesc.json from a folder found through the registry. Both save methods
 * write audit entries.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Diagnostics;
using System.IO;
using Belmemex.client;
using UMAPILib;
using Microsoft.Win32;
using System.Xml.XPath;
using System.Xml.Schema;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using SwaggerWcf.Attributes;


namespace TorsaTo
{
    public partial class BKSTMT : IBKSTMT
    {
        #region Méthodes publiques

        /// <summary>
        /// Operation details list
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public OperationDetailsListRep OperationDetailsList(OperationDetailsListReq p_oReq)
        {
            // The console trace runs only when Debug is set. The same flag is passed to the worker
            // object further down, so its tracing follows this call.
            if (Debug)
            {
                Console.WriteLine("OperationDetailsList method has been called");
            }

            // The reply and its Erreur are created before the try block, so every exit (refused
            // right, exception or success) returns a reply with a non-null error object. On
            // success the error fields keep the values the Erreur constructor gave them.
            OperationDetailsListRep oResult = new OperationDetailsListRep();
            // Gestion des erreurs
            oResult.error = new Erreur();

            try
            {
                // Vérification des droits applicatifs
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_DETAILS_))
                {
                    // When the right is missing, the error number is the right's own code
                    // (_RIGHT_OPERATION_DETAILS_) and not an HResult, so the caller can tell which
                    // permission failed. The worker is never built on this path.
                    oResult.error.number = _RIGHT_OPERATION_DETAILS_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                // Récupération du profil en cours
                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].Profile;

                // The worker gets the BKOPERATION entry of the current workgroup, read a second
                // time here for its InitCatalog, plus the shared widget XML navigator and the
                // logged user.
                DTSBANKSTATEMENT.OPESTMT oObj = new DTSBANKSTATEMENT.OPESTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                // Request fields are copied one by one into the worker's own parameter type.
                // Sorting and paging values (pageSize, currentPage) pass through unchanged, with
                // no range check at this level.
                DTSBANKSTATEMENT.OPESTMT.sqlparamsdet oParams = new DTSBANKSTATEMENT.OPESTMT.sqlparamsdet();
                oParams.sortedColumn = p_oReq.sortedColumn;
                oParams.sortOrder = p_oReq.sortOrder;
                oParams.pageSize = p_oReq.pageSize;
                oParams.currentPage = p_oReq.currentPage;
                // The filter object is always allocated, even when the request sends none, so the
                // worker receives an empty filter rather than null.
                oParams.filter = new DTSBANKSTATEMENT.OPESTMT.sqlfilterdet();
                // A null request filter leaves every filter field at its default, so no search
                // criterion reaches the worker.
                if (p_oReq.filter != null)
                {
                    oParams.filter.identry = p_oReq.filter.identry;
                    oParams.filter.type = p_oReq.filter.type;
                    oParams.filter.searchdescription = p_oReq.filter.searchdescription;
                    oParams.filter.searchreference = p_oReq.filter.searchreference;
                    oParams.filter.searchchecknum = p_oReq.filter.searchchecknum;
                    oParams.filter.searchinstrid = p_oReq.filter.searchinstrid;
                    oParams.filter.searchendid = p_oReq.filter.searchendid;
                    oParams.filter.searchtrnid = p_oReq.filter.searchtrnid;
                    oParams.filter.searchpayinfoid = p_oReq.filter.searchpayinfoid;
                    oParams.filter.searchaccsrvref = p_oReq.filter.searchaccsrvref;
                    oParams.filter.searchmdteid = p_oReq.filter.searchmdteid;
                    oParams.filter.searchdebname = p_oReq.filter.searchdebname;
                    oParams.filter.searchcredname = p_oReq.filter.searchcredname;
                    // Each amount criterion comes as a type plus a value. There are two such pairs
                    // for each of the trn, instr and contr amounts, and a separate currency field
                    // for each of the three follows the pairs.
                    oParams.filter.searchtrnamount1type = p_oReq.filter.searchtrnamount1type;
                    oParams.filter.searchtrnamount1 = p_oReq.filter.searchtrnamount1;
                    oParams.filter.searchtrnamount2type = p_oReq.filter.searchtrnamount2type;
                    oParams.filter.searchtrnamount2 = p_oReq.filter.searchtrnamount2;
                    oParams.filter.searchinstramount1type = p_oReq.filter.searchinstramount1type;
                    oParams.filter.searchinstramount1 = p_oReq.filter.searchinstramount1;
                    oParams.filter.searchinstramount2type = p_oReq.filter.searchinstramount2type;
                    oParams.filter.searchinstramount2 = p_oReq.filter.searchinstramount2;
                    oParams.filter.searchcontramount1type = p_oReq.filter.searchcontramount1type;
                    oParams.filter.searchcontramount1 = p_oReq.filter.searchcontramount1;
                    oParams.filter.searchcontramount2type = p_oReq.filter.searchcontramount2type;
                    oParams.filter.searchcontramount2 = p_oReq.filter.searchcontramount2;
                    oParams.filter.searchtrnamountcurr = p_oReq.filter.searchtrnamountcurr;
                    oParams.filter.searchinstramountcurr = p_oReq.filter.searchinstramountcurr;
                    oParams.filter.searchcontramountcurr = p_oReq.filter.searchcontramountcurr;
                }
                // bGetCount is copied outside the null check, so the count flag reaches the worker
                // whether or not a filter was sent. totalRecords is then passed by ref to
                // OperationDetailList, so the worker writes the count straight into the reply
                // field.
                oParams.bGetCount = p_oReq.bGetCount;

                // Liste des détails d'opérations de l'utilisateur
                oResult.accountdetaillist = oObj.OperationDetailList(m_oLoggedUser, oParams
                    , ref oResult.totalRecords);
            }
            catch (Exception ex)
            {
                // Every failure inside the try, from the dictionary lookups to the worker call, is
                // reported through the exception's HResult and Message. The stack trace goes only
                // to the console, in Debug mode, and never into the reply.
                oResult.error.number = ex.HResult;
                oResult.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationDetailsList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                // Reply fields that were filled before the exception stay in the reply alongside
                // the error details.
                return oResult;
            }

            return oResult;
        }

        /// <summary>
        /// Operation get data to control
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public OperationGetDataToCtrlRep OperationGetDataToCtrl(OperationGetDataToCtrlReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationGetDataToCtrl method has been called");
            }

            // The path is declared outside the try so the cleanup after the try block can test it.
            // It stays empty if the method leaves before the name is built.
            string strFileName = "";
            OperationGetDataToCtrlRep oResult = new OperationGetDataToCtrlRep();
            // Gestion des erreurs
            oResult.error = new Erreur();

            try
            {
                // Vérification des droits applicatifs
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_NOTIFICATIONS_))
                {
                    // This export is gated by the notifications right, not the details right used
                    // by the list above, and that right's code is returned on refusal.
                    oResult.error.number = _RIGHT_OPERATION_NOTIFICATIONS_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                string profile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].Profile;

                DTSBANKSTATEMENT.OPESTMT oObj = new DTSBANKSTATEMENT.OPESTMT(m_objNavXmlWidget, profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                // Two GUIDs make the name unique per call inside the shared temp folder, in the
                // form <temp>\<guid>_<guid>_opectrl.json, so concurrent requests do not share a
                // file.
                strFileName = Path.GetTempPath() + Guid.NewGuid().ToString() + "_" + Guid.NewGuid().ToString() + @"_opectrl.json";
                // The worker is given only the path, lastrun and type. The file must be complete
                // when the worker returns, because it is read back on the next line.
                oObj.OperationGetDataToCtrl(m_oLoggedUser, strFileName, p_oReq.lastrun, p_oReq.type);
                // The file's text is zipped by JsonHelpers.Zip, and the resulting bytes are
                // Base64-encoded so the archive travels as a plain string field of the reply.
                oResult.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(strFileName)));
            }
            catch (Exception ex)
            {
                oResult.error.number = ex.HResult;
                oResult.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationGetDataToCtrl error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oResult;

            }

            // Nettoyer le fichier temporaire
            if (strFileName != "" && File.Exists(strFileName) && !Debug)
                File.Delete(strFileName);

            // After a successful export, the temporary file has been deleted just above unless
            // Debug is set. In Debug mode it is left in the temp folder.
            return oResult;
        }

        /// <summary>
        /// Operation options get
        /// </summary>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public OperationOptionsGetRep OperationOptionsGet()
        {
            if (Debug)
            {
                Console.WriteLine("OperationOptionsGet method has been called");
            }

            // This getter makes no IsAllowedTo check. It reads the user's operation options and
            // then fills the search panel lists and the types text.
            OperationOptionsGetRep oResult = new OperationOptionsGetRep();
            // Gestion des erreurs
            oResult.error = new Erreur();

            try
            {
                string profile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].Profile;

                DTSBANKSTATEMENT.OPESTMT oObj = new DTSBANKSTATEMENT.OPESTMT(m_objNavXmlWidget, profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                // The worker fills the options straight into the reply field through the ref
                // argument.
                oObj.OperationOptionsGet(m_oLoggedUser, ref oResult.options);

                if (profile == "SELFWORKING")
                {
                    // Listes du panel recherche
                    oResult.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);  // DAC_ORIGINE_TRANSACTION = 1000
                }
                else
                {
                    XPathNavigator widgetNav = m_objNavXmlWidget.SelectSingleNode(@"/widgets/widget[@n = 'BKOPERATION']/model[@m = '" + profile + "']");
                    if (widgetNav != null)
                    {
                        if (widgetNav.SelectSingleNode(@"display/copyrights").ToString() == "false")
                        {
                            oResult.copyrights = false;
                        }
                        // The origin list follows the same rule: "false" explicitly clears it, and
                        // any other text loads it from the worker.
                        if (widgetNav.SelectSingleNode(@"display/origin").ToString() == "false")
                        {
                            oResult.originlist = null;
                        }
                        else
                        {
                            // Listes du panel recherche
                            oResult.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);  // DAC_ORIGINE_TRANSACTION = 1000
                        }
                    }
                }

                // Listes du panel recherche
                oResult.entitylist = oObj.AdditionalList(m_oLoggedUser, 2); // DAC_BIC_ENTITE = 2
                // The entity and bank lists are loaded for every profile, after the origin
                // decision, each with its own list code passed to AdditionalList.
                oResult.banklist = oObj.AdditionalList(m_oLoggedUser, 1);   // DAC_CODE_BANQUE = 1

                // Get types list
                // Recovery of the path (via the registry) to the DTSCOMMON folder 
                string strDtsCommonPath = "";
                // The common install folder is read from HKLM under this key. When the key is
                // absent the path stays empty.
                RegistryKey oRegKDtsCommon = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALDEVIO\\Common");
                if (oRegKDtsCommon != null)
                {
                    // GetValue returns an object, which is turned into text with ToString. The key
                    // is closed once the value has been read.
                    strDtsCommonPath = oRegKDtsCommon.GetValue("INSTALLPATH").ToString();
                    oRegKDtsCommon.Close();
                }
                // The last character is compared with a backslash, and one is appended only if it
                // differs. For example, C:\Common becomes C:\Common\, while C:\Common\ is left as
                // it is.
                if (String.Compare(strDtsCommonPath.Substring(strDtsCommonPath.Length - 1, 1), @"\") != 0)
                {
                    strDtsCommonPath += @"\";
                }
                // The file's whole text goes into types as it is, with no parsing or validation
                // here.
                oResult.types = File.ReadAllText(strDtsCommonPath + @"\dts_cibdesc.json");
            }
            catch (Exception ex)
            {
                oResult.error.number = ex.HResult;
                oResult.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationOptionsGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oResult;
            }

            return oResult;
        }

        /// <summary>
        /// Operation options save
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public OperationOptionsSaveRep OperationOptionsSave(OperationOptionsSaveReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("OperationOptionsSave method has been called");
            }

            OperationOptionsSaveRep oResult = new OperationOptionsSaveRep();
            // Gestion des erreurs
            oResult.error = new Erreur();

            // The audit label is resolved from the UMAPIException resource manager in m_iAuditLang
            // before the try, so the refusal entry and the success entry both use it.
            string strAudit = UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtacc.OptionsSave", m_iAuditLang);

            try
            {
                // Vérification des droits applicatifs
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_OPERATION_OPTIONS_))
                {
                    // A refused save is written to the operation audit as "<label> : <permission
                    // message>" before the reply returns.
                    m_oLoggedUser.StmtOpeAudit.AddStmtopeErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oResult.error.number = _RIGHT_OPERATION_OPTIONS_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                string profile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].Profile;

                DTSBANKSTATEMENT.OPESTMT oObj = new DTSBANKSTATEMENT.OPESTMT(m_objNavXmlWidget, profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKOPERATION"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                // Each incoming option is copied into the worker's OperationOption type, keeping
                // its name, its value and its position in the request list.
                List<DTSBANKSTATEMENT.OPESTMT.OperationOption> opesoptions = new List<DTSBANKSTATEMENT.OPESTMT.OperationOption>();
                p_oReq.options.ForEach(opt =>
                {
                    DTSBANKSTATEMENT.OPESTMT.OperationOption tmp = new DTSBANKSTATEMENT.OPESTMT.OperationOption();
                    tmp.name = opt.name;
                    tmp.value = opt.value;
                    opesoptions.Add(tmp);

                });

                // The info audit entry is written only after OperationOptionsSave returns, so a
                // save that throws never logs success.
                oObj.OperationOptionsSave(m_oLoggedUser, opesoptions);
                m_oLoggedUser.StmtOpeAudit.AddStmtopeInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                // Failures are audited with the bare exception message, without the label used by
                // the other two audit entries.
                m_oLoggedUser.StmtOpeAudit.AddStmtopeErrorLog(ex.Message);
                oResult.error.number = ex.HResult;
                oResult.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("OperationOptionsSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oResult;
            }

            return oResult;
        }

        /// <summary>
        /// Status files list
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public StatusFilesListRep StatusFilesList(StatusFilesListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("StatusFilesList method has been called");
            }

            // The status files are listed the same way as the operation details (right check,
            // paging, sorting, filter copy, count by ref), but from the BKSTATUS widget through a
            // STATUSSTMT worker.
            StatusFilesListRep oStatusFilesList = new StatusFilesListRep();
            // Gestion des erreurs
            oStatusFilesList.error = new Erreur();

            try
            {
                // Vérification des droits applicatifs
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_STATUS_FILES_))
                {
                    // A refused call returns the _RIGHT_STATUS_FILES_ code, and neither the worker
                    // nor the search lists are touched.
                    oStatusFilesList.error.number = _RIGHT_STATUS_FILES_;
                    oStatusFilesList.error.description = _PERMISSION_ERROR_MSG_;
                    return oStatusFilesList;
                }

                // Récupération du profil en cours
                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].Profile;

                DTSBANKSTATEMENT.STATUSSTMT oObj = new DTSBANKSTATEMENT.STATUSSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                DTSBANKSTATEMENT.STATUSSTMT.sqlparamsfile oParams = new DTSBANKSTATEMENT.STATUSSTMT.sqlparamsfile();
                oParams.sortedColumn = p_oReq.sortedColumn;
                oParams.sortOrder = p_oReq.sortOrder;
                oParams.pageSize = p_oReq.pageSize;
                oParams.currentPage = p_oReq.currentPage;
                // As in the operation list, the filter is allocated even when the request has
                // none.
                oParams.filter = new DTSBANKSTATEMENT.STATUSSTMT.sqlfilterfile();
                if (p_oReq.filter != null)
                {
                    oParams.filter.origin = p_oReq.filter.origin;
                    oParams.filter.banks = p_oReq.filter.banks;
                    oParams.filter.libbank = p_oReq.filter.libbank;
                    oParams.filter.status = p_oReq.filter.status;
                    oParams.filter.reference = p_oReq.filter.reference;
                    oParams.filter.statusdatefrom = p_oReq.filter.statusdatefrom;
                    oParams.filter.statusdateto = p_oReq.filter.statusdateto;
                    oParams.filter.statusorigin = p_oReq.filter.statusorigin;
                    oParams.filter.laststatus = p_oReq.filter.laststatus;
                }
                // The count flag is set outside the null check, and totalRecords is filled by
                // StatusFilesList through its ref argument.
                oParams.bGetCount = p_oReq.bGetCount;

                // Liste des fichiers de statut de l'utilisateur
                oStatusFilesList.statusfilelist = oObj.StatusFilesList(m_oLoggedUser, oParams
                    , ref oStatusFilesList.totalRecords);

                // The model node is looked up before it is known whether filter lists are wanted.
                // It is used only when bGetFiltersList is set and the profile is not SELFWORKING.
                XPathNavigator widgetNav = m_objNavXmlWidget.SelectSingleNode(@"/widgets/widget[@n = 'BKSTATUS']/model[@m = '" + strProfil + "']");

                // Search panel lists are loaded only when bGetFiltersList is set, so calls without
                // the flag make no extra worker queries and leave originlist and banklist unset.
                if (p_oReq.bGetFiltersList)
                {
                    // Unlike the options getters, a non-SELFWORKING profile with no matching model
                    // node gets no origin list here, while the bank list below is still loaded.
                    if (strProfil == "SELFWORKING")
                    {
                        // Listes du panel recherche
                        oStatusFilesList.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);    // DAC_ORIGINE_TRANSACTION = 1000
                    }
                    else if (widgetNav != null)
                    {
                        if (widgetNav.SelectSingleNode(@"display/origin").ToString() == "false")
                        {
                            oStatusFilesList.originlist = null;
                        }
                        else
                        {
                            // Listes du panel recherche
                            oStatusFilesList.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);    // DAC_ORIGINE_TRANSACTION = 1000
                        }
                    }

                    // Listes du panel recherche
                    oStatusFilesList.banklist = oObj.AdditionalList(m_oLoggedUser, 1);  // DAC_CODE_BANQUE = 1
                }
            }
            catch (Exception ex)
            {
                oStatusFilesList.error.number = ex.HResult;
                oStatusFilesList.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("StatusFilesList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oStatusFilesList;
            }

            return oStatusFilesList;
        }

        /// <summary>
        /// Status remittances list
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public StatusRemittancesListRep StatusRemittancesList(StatusRemittancesListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("StatusRemittancesList method has been called");
            }

            // The same flow as StatusFilesList, using the remittances right and parameter types.
            // Besides the status fields, the filter adds account, remid, two amount pairs and an
            // execution date range.
            StatusRemittancesListRep oStatusRemittancesList = new StatusRemittancesListRep();
            // Gestion des erreurs
            oStatusRemittancesList.error = new Erreur();

            try
            {
                // Vérification des droits applicatifs
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_STATUS_REMITTANCES_))
                {
                    // Refusal returns the _RIGHT_STATUS_REMITTANCES_ code before any worker is
                    // created.
                    oStatusRemittancesList.error.number = _RIGHT_STATUS_REMITTANCES_;
                    oStatusRemittancesList.error.description = _PERMISSION_ERROR_MSG_;
                    return oStatusRemittancesList;
                }

                // Récupération du profil en cours
                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].Profile;

                DTSBANKSTATEMENT.STATUSSTMT oObj = new DTSBANKSTATEMENT.STATUSSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                DTSBANKSTATEMENT.STATUSSTMT.sqlparamsremittance oParams = new DTSBANKSTATEMENT.STATUSSTMT.sqlparamsremittance();
                oParams.sortedColumn = p_oReq.sortedColumn;
                oParams.sortOrder = p_oReq.sortOrder;
                oParams.pageSize = p_oReq.pageSize;
                oParams.currentPage = p_oReq.currentPage;
                // The filter is always allocated, and stays empty when the request sends none.
                oParams.filter = new DTSBANKSTATEMENT.STATUSSTMT.sqlfilterremittance();
                if (p_oReq.filter != null)
                {
                    oParams.filter.idmes = p_oReq.filter.idmes;
                    oParams.filter.origin = p_oReq.filter.origin;
                    oParams.filter.banks = p_oReq.filter.banks;
                    oParams.filter.libbank = p_oReq.filter.libbank;
                    oParams.filter.account = p_oReq.filter.account;
                    oParams.filter.status = p_oReq.filter.status;
                    oParams.filter.remid = p_oReq.filter.remid;
                    // There are two amount criteria, each a type with a value, as in the operation
                    // filter. This filter has no currency field.
                    oParams.filter.amount1type = p_oReq.filter.amount1type;
                    oParams.filter.amount1 = p_oReq.filter.amount1;
                    oParams.filter.amount2type = p_oReq.filter.amount2type;
                    oParams.filter.amount2 = p_oReq.filter.amount2;
                    // The from and to dates for status and execution are copied as sent. Their
                    // order is not checked at this level.
                    oParams.filter.statusdatefrom = p_oReq.filter.statusdatefrom;
                    oParams.filter.statusdateto = p_oReq.filter.statusdateto;
                    oParams.filter.execdatefrom = p_oReq.filter.execdatefrom;
                    oParams.filter.execdateto = p_oReq.filter.execdateto;
                    oParams.filter.idultimate = p_oReq.filter.idultimate;
                    oParams.filter.accountowner = p_oReq.filter.accountowner;
                    oParams.filter.statusorigin = p_oReq.filter.statusorigin;
                    oParams.filter.statusinfos = p_oReq.filter.statusinfos;
                    oParams.filter.laststatus = p_oReq.filter.laststatus;
                }
                // The count flag is copied whatever the filter, and StatusRemittancesList fills
                // totalRecords through the ref argument.
                oParams.bGetCount = p_oReq.bGetCount;

                // Liste des remises de statut de l'utilisateur
                oStatusRemittancesList.statusremittancelist = oObj.StatusRemittancesList(m_oLoggedUser, oParams
                    , ref oStatusRemittancesList.totalRecords);

                // The navigator is matched on the BKSTATUS widget and the current profile. It is
                // read only in the non-SELFWORKING branch below.
                XPathNavigator widgetNav = m_objNavXmlWidget.SelectSingleNode(@"/widgets/widget[@n = 'BKSTATUS']/model[@m = '" + strProfil + "']");

                // Without bGetFiltersList, the reply carries only the remittances, the count and
                // the error object.
                if (p_oReq.bGetFiltersList)
                {
                    if (strProfil == "SELFWORKING")
                    {
                        // Listes du panel recherche
                        oStatusRemittancesList.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);    // DAC_ORIGINE_TRANSACTION = 1000
                    }
                    else if (widgetNav != null)
                    {
                        // Only the exact text "false" suppresses the origin list, and any other
                        // value loads it.
                        if (widgetNav.SelectSingleNode(@"display/origin").ToString() == "false")
                        {
                            oStatusRemittancesList.originlist = null;
                        }
                        else
                        {
                            // Listes du panel recherche
                            oStatusRemittancesList.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);    // DAC_ORIGINE_TRANSACTION = 1000
                        }
                    }

                    // Listes du panel recherche
                    oStatusRemittancesList.banklist = oObj.AdditionalList(m_oLoggedUser, 1);  // DAC_CODE_BANQUE = 1
                }
            }
            catch (Exception ex)
            {
                oStatusRemittancesList.error.number = ex.HResult;
                oStatusRemittancesList.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("StatusRemittancesList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oStatusRemittancesList;
            }

            return oStatusRemittancesList;
        }

        /// <summary>
        /// Status transactions list
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public StatusTransactionsListRep StatusTransactionsList(StatusTransactionsListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("StatusTransactionsList method has been called");
            }

            // The same flow as the other status lists, using the transactions right. The filter
            // adds transaction, mandate, scheme and party fields on top of the remittance
            // criteria.
            StatusTransactionsListRep oStatusTransactionsList = new StatusTransactionsListRep();
            // Gestion des erreurs
            oStatusTransactionsList.error = new Erreur();

            try
            {
                // Vérification des droits applicatifs
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_STATUS_TRANSACTIONS_))
                {
                    // Refusal returns the _RIGHT_STATUS_TRANSACTIONS_ code and skips all worker
                    // calls.
                    oStatusTransactionsList.error.number = _RIGHT_STATUS_TRANSACTIONS_;
                    oStatusTransactionsList.error.description = _PERMISSION_ERROR_MSG_;
                    return oStatusTransactionsList;
                }

                // Récupération du profil en cours
                string strProfil = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].Profile;

                DTSBANKSTATEMENT.STATUSSTMT oObj = new DTSBANKSTATEMENT.STATUSSTMT(m_objNavXmlWidget, strProfil, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                DTSBANKSTATEMENT.STATUSSTMT.sqlparamstransaction oParams = new DTSBANKSTATEMENT.STATUSSTMT.sqlparamstransaction();
                oParams.sortedColumn = p_oReq.sortedColumn;
                oParams.sortOrder = p_oReq.sortOrder;
                oParams.pageSize = p_oReq.pageSize;
                oParams.currentPage = p_oReq.currentPage;
                // The filter is created even when the request has none, so the worker never gets a
                // null filter.
                oParams.filter = new DTSBANKSTATEMENT.STATUSSTMT.sqlfiltertransaction();
                if (p_oReq.filter != null)
                {
                    oParams.filter.idmes = p_oReq.filter.idmes;
                    oParams.filter.idrem = p_oReq.filter.idrem;
                    oParams.filter.origin = p_oReq.filter.origin;
                    // This filter takes a single bank, where the file and remittance filters take
                    // banks.
                    oParams.filter.bank = p_oReq.filter.bank;
                    oParams.filter.libbank = p_oReq.filter.libbank;
                    oParams.filter.account = p_oReq.filter.account;
                    oParams.filter.status = p_oReq.filter.status;
                    oParams.filter.remid = p_oReq.filter.remid;
                    oParams.filter.trnid = p_oReq.filter.trnid;
                    oParams.filter.description = p_oReq.filter.description;
                    oParams.filter.amount1type = p_oReq.filter.amount1type;
                    oParams.filter.amount1 = p_oReq.filter.amount1;
                    oParams.filter.amount2type = p_oReq.filter.amount2type;
                    oParams.filter.amount2 = p_oReq.filter.amount2;
                    oParams.filter.statusdatefrom = p_oReq.filter.statusdatefrom;
                    oParams.filter.statusdateto = p_oReq.filter.statusdateto;
                    oParams.filter.execdatefrom = p_oReq.filter.execdatefrom;
                    oParams.filter.execdateto = p_oReq.filter.execdateto;
                    oParams.filter.accsrvref = p_oReq.filter.accsrvref;
                    oParams.filter.credschid = p_oReq.filter.credschid;
                    oParams.filter.mdteid = p_oReq.filter.mdteid;
                    oParams.filter.statusid = p_oReq.filter.statusid;
                    oParams.filter.origcredschid = p_oReq.filter.origcredschid;
                    oParams.filter.origmdteid = p_oReq.filter.origmdteid;
                    // Debtor and creditor criteria come in matching sets of name, ultimate name,
                    // IBAN and agent id, each copied as sent.
                    oParams.filter.ultdebname = p_oReq.filter.ultdebname;
                    oParams.filter.debname = p_oReq.filter.debname;
                    oParams.filter.debiban = p_oReq.filter.debiban;
                    oParams.filter.debagid = p_oReq.filter.debagid;
                    oParams.filter.ultcredname = p_oReq.filter.ultcredname;
                    oParams.filter.credname = p_oReq.filter.credname;
                    oParams.filter.crediban = p_oReq.filter.crediban;
                    oParams.filter.credagid = p_oReq.filter.credagid;
                    oParams.filter.statusorigin = p_oReq.filter.statusorigin;
                }
                // The count flag is copied outside the filter block, and StatusTransactionsList
                // writes totalRecords through the ref argument.
                oParams.bGetCount = p_oReq.bGetCount;

                // Liste des transactions de statut de l'utilisateur
                oStatusTransactionsList.statustransactionlist = oObj.StatusTransactionsList(m_oLoggedUser, oParams
                    , ref oStatusTransactionsList.totalRecords);

                // The model node is looked up under BKSTATUS, and is needed only when filter lists
                // are requested for a profile other than SELFWORKING.
                XPathNavigator widgetNav = m_objNavXmlWidget.SelectSingleNode(@"/widgets/widget[@n = 'BKSTATUS']/model[@m = '" + strProfil + "']");

                // The search lists are loaded only on request. With the flag off, originlist and
                // banklist stay unset.
                if (p_oReq.bGetFiltersList)
                {
                    if (strProfil == "SELFWORKING")
                    {
                        // Listes du panel recherche
                        oStatusTransactionsList.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);    // DAC_ORIGINE_TRANSACTION = 1000
                    }
                    else if (widgetNav != null)
                    {
                        // "false" clears the origin list, and anything else loads it with the
                        // origin list code.
                        if (widgetNav.SelectSingleNode(@"display/origin").ToString() == "false")
                        {
                            oStatusTransactionsList.originlist = null;
                        }
                        else
                        {
                            // Listes du panel recherche
                            oStatusTransactionsList.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);    // DAC_ORIGINE_TRANSACTION = 1000
                        }
                    }

                    // Listes du panel recherche
                    oStatusTransactionsList.banklist = oObj.AdditionalList(m_oLoggedUser, 1);  // DAC_CODE_BANQUE = 1
                }
            }
            catch (Exception ex)
            {
                oStatusTransactionsList.error.number = ex.HResult;
                oStatusTransactionsList.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("StatusTransactionsList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oStatusTransactionsList;
            }

            return oStatusTransactionsList;
        }

        /// <summary>
        /// Status options get
        /// </summary>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public StatusOptionsGetRep StatusOptionsGet()
        {
            if (Debug)
            {
                Console.WriteLine("StatusOptionsGet method has been called");
            }

            // Mirrors OperationOptionsGet for the BKSTATUS widget, without an entity list and
            // without an IsAllowedTo check.
            StatusOptionsGetRep oResult = new StatusOptionsGetRep();
            // Gestion des erreurs
            oResult.error = new Erreur();

            try
            {
                string profile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].Profile;

                DTSBANKSTATEMENT.STATUSSTMT oObj = new DTSBANKSTATEMENT.STATUSSTMT(m_objNavXmlWidget, profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                // The worker writes the status options into the reply field through the ref
                // argument.
                oObj.StatusOptionsGet(m_oLoggedUser, ref oResult.options);

                if (profile == "SELFWORKING")
                {
                    // Listes du panel recherche
                    oResult.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);  // DAC_ORIGINE_TRANSACTION = 1000
                }
                else
                {
                    XPathNavigator widgetNav = m_objNavXmlWidget.SelectSingleNode(@"/widgets/widget[@n = 'BKSTATUS']/model[@m = '" + profile + "']");
                    if (widgetNav != null)
                    {
                        if (widgetNav.SelectSingleNode(@"display/copyrights").ToString() == "false")
                        {
                            oResult.copyrights = false;
                        }
                        if (widgetNav.SelectSingleNode(@"display/origin").ToString() == "false")
                        {
                            oResult.originlist = null;
                        }
                        else
                        {
                            // Listes du panel recherche
                            oResult.originlist = oObj.AdditionalList(m_oLoggedUser, 1000);  // DAC_ORIGINE_TRANSACTION = 1000
                        }
                    }
                }

                // Listes du panel recherche
                oResult.banklist = oObj.AdditionalList(m_oLoggedUser, 1);   // DAC_CODE_BANQUE = 1

                // Get types list
                // Recovery of the path (via the registry) to the DTSCOMMON folder 
                string strDtsCommonPath = "";
                // The install folder comes from the same HKLM key as in OperationOptionsGet, and
                // the path stays empty when the key is missing.
                RegistryKey oRegKDtsCommon = Registry.LocalMachine.OpenSubKey("SOFTWARE\\RALDEVIO\\Common");
                if (oRegKDtsCommon != null)
                {
                    strDtsCommonPath = oRegKDtsCommon.GetValue("INSTALLPATH").ToString();
                    oRegKDtsCommon.Close();
                }
                // A backslash is appended only when the path does not already end with one, for
                // example C:\Common becomes C:\Common\.
                if (String.Compare(strDtsCommonPath.Substring(strDtsCommonPath.Length - 1, 1), @"\") != 0)
                {
                    strDtsCommonPath += @"\";
                }
                // The types text is returned raw, without parsing.
                oResult.types = File.ReadAllText(strDtsCommonPath + @"\dts_cibdesc.json");
            }
            catch (Exception ex)
            {
                oResult.error.number = ex.HResult;
                oResult.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("StatusOptionsGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oResult;
            }

            return oResult;
        }

        /// <summary>
        /// Status options save
        /// </summary>
        /// <param name="p_oReq"></param>
        /// <returns></returns>
        [SwaggerWcfTagAttribute("DTS - BANK STATEMENT", false)]
        public StatusOptionsSaveRep StatusOptionsSave(StatusOptionsSaveReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("StatusOptionsSave method has been called");
            }

            // Saves the status options, recording refusal, success and failure on the status audit
            // trail.
            StatusOptionsSaveRep oResult = new StatusOptionsSaveRep();
            // Gestion des erreurs
            oResult.error = new Erreur();

            // The audit label is read before the try, in m_iAuditLang, so the refusal entry and
            // the success entry can both use it.
            string strAudit = UMAPIException.resourceManager.GetString("Audit.Bkstmt.Stmtacc.OptionsSave", m_iAuditLang);

            try
            {
                // Vérification des droits applicatifs
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_STATUS_OPTIONS_))
                {
                    // A refusal is logged to StmtStatusAudit as "<label> : <permission message>",
                    // not to the operation audit used by OperationOptionsSave.
                    m_oLoggedUser.StmtStatusAudit.AddStmtstatusErrorLog(String.Format("{0} : {1}", strAudit, _PERMISSION_ERROR_MSG_));
                    oResult.error.number = _RIGHT_STATUS_OPTIONS_;
                    oResult.error.description = _PERMISSION_ERROR_MSG_;
                    return oResult;
                }

                string profile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].Profile;

                DTSBANKSTATEMENT.STATUSSTMT oObj = new DTSBANKSTATEMENT.STATUSSTMT(m_objNavXmlWidget, profile, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[@"BKSTATUS"].InitCatalog, m_oLoggedUser);
                oObj.Debug = Debug;

                // Each request option is copied into a STATUSSTMT.StatusOption with its name and
                // value, in the request's order.
                List<DTSBANKSTATEMENT.STATUSSTMT.StatusOption> opesoptions = new List<DTSBANKSTATEMENT.STATUSSTMT.StatusOption>();
                p_oReq.options.ForEach(opt =>
                {
                    DTSBANKSTATEMENT.STATUSSTMT.StatusOption tmp = new DTSBANKSTATEMENT.STATUSSTMT.StatusOption();
                    tmp.name = opt.name;
                    tmp.value = opt.value;
                    opesoptions.Add(tmp);

                });

                oObj.StatusOptionsSave(m_oLoggedUser, opesoptions);
                // The success entry is written only after StatusOptionsSave returns without
                // throwing.
                m_oLoggedUser.StmtStatusAudit.AddStmtstatusInfoLog(strAudit);
            }
            catch (Exception ex)
            {
                // A failed save is audited with the bare exception message before the error fields
                // are filled.
                m_oLoggedUser.StmtStatusAudit.AddStmtstatusErrorLog(ex.Message);
                oResult.error.number = ex.HResult;
                oResult.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("StatusOptionsSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                return oResult;
            }

            return oResult;
        }
        #endregion
    }

}
