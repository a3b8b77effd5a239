/*
 * Implements the signature-file operations of the SIGN service and the helpers they rely on. Each
 * public operation picks a UMAPI right from the request's list type and returns a permission error
 * if the logged user lacks it. Only when the SIGNFILE widget's profile is FRPCOM does it fill the
 * request's widget parameters, serialize the request to JSON, send it through SendSignRequest and
 * deserialize the reply. Widget parameters are read from the widget XML and AES-encrypted per
 * functional profile, and the list operation can add filter lists read through ADODB queries.
 * Exceptions become the reply's error number and message instead of propagating.
 */
using ADODB;
using DevTrends.WCFDataAnnotations;
using DORTAREN.SERVEROBRLib;
using Newtonsoft.Json;
using TorsaTo;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using System.Web.Script.Serialization;
using System.Xml.XPath;
using UMAPILib;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        #region Methods

        /// <summary>
        /// Builds the client filter list from one client-side ADODB query on the logged user's
        /// connection. Only clients with a nonzero SEC_PROT are kept: either clients with no
        /// VPS_CLIENTUSER row at all, or clients linked to the user code (TYPE 0) or to one of the
        /// profiles (TYPE 1).
        /// </summary>
        private List<Client> m_ClientList(UMAPILib.UMAPIUser p_oLoggedUser, string p_sProfileList, string p_strInitcatalogBCP)
        {
            List<Client>  objRes = new List<Client>();

            ADODB.Connection objADOLink = new ADODB.Connection();
            ADODB.Command objCmd = new ADODB.Command();
            ADODB.Recordset rstData = new ADODB.Recordset();

            try
            {
                // A client-side cursor is set before opening so the recordset can be walked
                // independently of the server cursor; read-uncommitted isolation is applied only
                // to non-Oracle connections.
                objADOLink.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                if (!p_oLoggedUser.IsOracleConnection())
                {
                    objADOLink.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                }

                objADOLink.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                objCmd.ActiveConnection = objADOLink;
                // The catalog prefix and the profile list are inserted verbatim, so p_sProfileList
                // must already be a ready SQL value list for IN (...). The user code is taken from
                // the instance's logged user, with a null code treated as empty and single quotes
                // doubled. GROUP BY removes duplicate rows produced by the join.
                objCmd.CommandText = String.Format("SELECT CLI.CODCLIENT, CLI.RAISON " +
                                                                "FROM {0}.VPS_PARAMPROTO PARAM " +
                                                                ",{0}.VPS_CLIENT CLI " +
                                                                "WHERE CLI.CODCLIENT = PARAM.CODCLIENT " +
                                                                "AND SEC_PROT <> 0 " +
                                                                "AND (CLI.CODCLIENT NOT IN (SELECT CLIENT FROM {0}.VPS_CLIENTUSER) " +
                                                                "OR CLI.CODCLIENT IN (SELECT CLIENT FROM {0}.VPS_CLIENTUSER " +
                                                                "WHERE (TYPE = 0 AND USER_OR_PROFILE = '{1}') " +
                                                                "OR (TYPE = 1 AND USER_OR_PROFILE IN ({2})))) " +
                                                                "GROUP BY CLI.CODCLIENT, CLI.RAISON"
                                                                , p_strInitcatalogBCP
                                                                , (m_oLoggedUser.Code ?? "").Replace("'", "''")
                                                                , p_sProfileList);

                rstData = objCmd.Execute();
                // Each row becomes one Client; the code column is trimmed directly, while a DBNull
                // or null name maps to an empty description.
                while (!rstData.EOF)
                {
                    Client objClient = new Client();
                    objClient.name = rstData.Fields[0].Value.Trim();
                    objClient.description = ((object)rstData.Fields[1].Value == System.DBNull.Value || rstData.Fields[1].Value == null) ? "" :  rstData.Fields[1].Value.Trim();
                    objRes.Add(objClient);
                    rstData.MoveNext();
                }

                objCmd = null;
                objADOLink.Close();
                objADOLink = null;
            }
            catch (Exception err)
            {
                // On any failure the connection is closed only if it reached the open state, then
                // the original exception is rethrown to the caller.
                if ((objADOLink != null) && (objADOLink.State == (int)ObjectStateEnum.adStateOpen))
                {
                    objADOLink.Close();
                }
                throw (err);
            }

            return objRes;
        }
        /// <summary>
        /// Same access filter and connection handling as m_ClientList, but it returns services:
        /// VPS_PARAMPROTO rows are joined to VFS_VFS on CODSERVICE = VFILE_NAME, and the filter is
        /// applied to the row's CODCLIENT. The description comes from the VFS label.
        /// </summary>
        private List<Service> m_ServiceList(UMAPILib.UMAPIUser p_oLoggedUser, string p_sProfileList, string p_strInitcatalogBCP)
        {
            List<Service> objRes = new List<Service>();

            ADODB.Connection objADOLink = new ADODB.Connection();
            ADODB.Command objCmd = new ADODB.Command();
            ADODB.Recordset rstData = new ADODB.Recordset();

            try
            {
                objADOLink.CursorLocation = ADODB.CursorLocationEnum.adUseClient;
                if (!p_oLoggedUser.IsOracleConnection())
                {
                    objADOLink.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                }

                objADOLink.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                objCmd.ActiveConnection = objADOLink;
                // As in the client query, the profile list is injected as raw SQL and the user
                // code is quote-doubled; GROUP BY keeps one row per service and label.
                objCmd.CommandText = String.Format("SELECT CODSERVICE, V.LIBELLE " +
                                                   "FROM {0}.VPS_PARAMPROTO " +
                                                   ",{0}.VFS_VFS V " +
                                                   "WHERE CODSERVICE = VFILE_NAME " +
                                                   "AND SEC_PROT <> 0 " +
                                                   "AND (CODCLIENT NOT IN (SELECT CLIENT FROM {0}.VPS_CLIENTUSER) " +
                                                   "OR CODCLIENT IN (SELECT CLIENT FROM {0}.VPS_CLIENTUSER " +
                                                   "WHERE (TYPE = 0 AND USER_OR_PROFILE = '{1}') " +
                                                   "OR (TYPE = 1 AND USER_OR_PROFILE IN ({2})))) " +
                                                   "GROUP BY CODSERVICE, V.LIBELLE"
                                                  , p_strInitcatalogBCP
                                                  , (m_oLoggedUser.Code ?? "").Replace("'", "''")
                                                  , p_sProfileList);

                rstData = objCmd.Execute();
                while (!rstData.EOF)
                {
                    Service objService = new Service();
                    objService.name = rstData.Fields[0].Value.Trim();
                    objService.description = ((object)rstData.Fields[1].Value == System.DBNull.Value || rstData.Fields[1].Value == null) ? "" : rstData.Fields[1].Value.Trim();
                    objRes.Add(objService);
                    rstData.MoveNext();
                }

                objCmd = null;
                objADOLink.Close();
                objADOLink = null;
            }
            catch (Exception err)
            {
                if ((objADOLink != null) && (objADOLink.State == (int)ObjectStateEnum.adStateOpen))
                {
                    objADOLink.Close();
                }
                throw (err);
            }

            return objRes;
        }

        /// <summary>
        /// Strips one leading character, plus one trailing character on Oracle or five trailing
        /// characters otherwise. For example, a non-Oracle value "[ABC].dbo" (9 characters) gives
        /// Substring(1, 3) = "ABC", and an Oracle value of 5 characters gives Substring(1, 3).
        /// Input shorter than the trimmed length throws ArgumentOutOfRangeException.
        /// </summary>
        private string m_FormatInitCatalog(string p_sInitCatalog, bool bIsOracle)
        {
            return p_sInitCatalog.Substring(1, p_sInitCatalog.Length - (bIsOracle ? 2 : 6));
        }

        /// <summary>
        /// Replaces the caller's widget parameters with a fresh object. For SELFWORKING and
        /// FRPTREASURY profiles only the two user flags are set. Every other profile also gets
        /// three encrypted security values read from the SIGNFILE/FRPCOM widget node.
        /// </summary>
        private void m_GetWidgetParams(ref SIGN.WidgetParams p_oWidgetParams)
        {
            string sFuncProfile = m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile;
            WidgetParams wParams = new WidgetParams();

            if (sFuncProfile != "SELFWORKING" && sFuncProfile != "FRPTREASURY")
            {
                bool bIsOracle = m_oLoggedUser.IsOracleConnection();

                // Without this widget model node the method throws "unknown widget model.", which
                // the public operations turn into a reply error.
                XPathNavigator SecurityXML = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'SIGNFILE']/model[@m = 'FRPCOM']");
                if (SecurityXML != null)
                {
                    // One AES-CBC/PKCS7 encryptor with a fixed key and IV encrypts all three
                    // values. Each value follows the same path: Base64 text from the XML is
                    // decoded as UTF-8, placeholders are substituted, it is re-encoded with
                    // Encoding.Default, encrypted and Base64-encoded again.
                    using (Aes myAes = Aes.Create())
                    {
                        myAes.Key = Encoding.Default.GetBytes("<AES_KEY_16_CHR>");
                        myAes.IV = Encoding.Default.GetBytes("<AES_IV__16_CHR>");
                        myAes.Mode = CipherMode.CBC;
                        myAes.Padding = PaddingMode.PKCS7;

                        //encrypt
                        using (ICryptoTransform encryptor = myAes.CreateEncryptor())
                        {
                            byte[] encrypted = null;

                            string sAccountSecurity = bIsOracle ? "ora" : "sql";

                            // The node is selected by the functional profile name; a missing node
                            // makes .Value throw NullReferenceException, which the callers catch.
                            // $UMUSER$ and $FEDUSER$ are substituted only in this value.
                            wParams.authorizedaccounts = Encoding.UTF8.GetString(Convert.FromBase64String(SecurityXML.SelectSingleNode("security[@s = '" + sFuncProfile + "']/authoraccount").Value.ToString()));
                            wParams.authorizedaccounts = wParams.authorizedaccounts.Replace("$FUNCTIONALCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog);
                            wParams.authorizedaccounts = wParams.authorizedaccounts.Replace("$UMUSER$", m_oLoggedUser.Code);
                            wParams.authorizedaccounts = wParams.authorizedaccounts.Replace("$FEDUSER$", m_strFedUser);
                            encrypted = Encoding.Default.GetBytes(wParams.authorizedaccounts);
                            wParams.authorizedaccounts = Convert.ToBase64String(encryptor.TransformFinalBlock(encrypted, 0, encrypted.Length));

                            // The account node is chosen by the connection type: the "ora" child
                            // on Oracle, otherwise "sql". Only $FUNCTIONALCATALOG$ is substituted.
                            wParams.accountvalue = Encoding.UTF8.GetString(Convert.FromBase64String(SecurityXML.SelectSingleNode("security[@s = '" + sFuncProfile + "']/account/" + sAccountSecurity).Value.ToString()));
                            wParams.accountvalue = wParams.accountvalue.Replace("$FUNCTIONALCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog);
                            encrypted = Encoding.Default.GetBytes(wParams.accountvalue);
                            wParams.accountvalue = Convert.ToBase64String(encryptor.TransformFinalBlock(encrypted, 0, encrypted.Length));

                            wParams.bicvalue = Encoding.UTF8.GetString(Convert.FromBase64String(SecurityXML.SelectSingleNode("security[@s = '" + sFuncProfile + "']/bic").Value.ToString()));
                            wParams.bicvalue = wParams.bicvalue.Replace("$FUNCTIONALCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog);
                            encrypted = Encoding.Default.GetBytes(wParams.bicvalue);
                            wParams.bicvalue = Convert.ToBase64String(encryptor.TransformFinalBlock(encrypted, 0, encrypted.Length));
                        }
                    }


                    // The user counts as ferate whenever the UMAPI user code differs from the web
                    // user of the session; admin means the UMAPI admin security level.
                    wParams.isuserferate = false;
                    if (m_oLoggedUser.Code != m_strWebUser)
                    {
                        wParams.isuserferate = true;
                    }

                    wParams.isuseradmin = (m_oLoggedUser.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.UMAPI_SECURITY_ADMIN);
                }
                else
                {
                    throw new Exception("unknown widget model.");
                }
            }
            else
            {
                // Same user flags as the secured branch, set without any security values.
                wParams.isuserferate = false;
                if (m_oLoggedUser.Code != m_strWebUser)
                {
                    wParams.isuserferate = true;
                }

                wParams.isuseradmin = (m_oLoggedUser.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.UMAPI_SECURITY_ADMIN);
            }

            p_oWidgetParams = wParams;
        }

        /// <summary>
        /// Returns the signature-file list for the filter's list type. When bGetFiltersList is set,
        /// it also returns bank, service and currency lists for filtering.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileListRep SignFileList(SignFileListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileList method has been called");
            }

            SignFileListRep oRep = new SignFileListRep();
            oRep.error = new Erreur();

            try
            {
                // "TOSIGN" and "SIGNED" map to their access rights; any other value, null
                // included, falls back to the archived-access right.
                int iRight = p_oReq.filter.typlist == "TOSIGN" ? _RIGHT_SIGNATURE_FILE_TOSIGN_ACCESS_
                           : (p_oReq.filter.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_ACCESS_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_ACCESS_);

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iRight))
                {
                    // On refusal the reply carries the right's number as the error code and
                    // nothing is sent to the signing back end.
                    oRep.error.number = iRight;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // For any other profile the reply stays empty, with only the default error object.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM")
                {
                    // Widget parameters must be filled before serialization so that they travel
                    // inside the JSON request.
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string sJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                    string sJsonRep = SendSignRequest("filelist", sJsonReq, "/PDSPROD/");
                    // The deserialized reply replaces oRep entirely, so the filter lists below are
                    // added to the back end's reply.
                    oRep = m_oJsonSerializer.Deserialize<SignFileListRep>(sJsonRep);

                    if (p_oReq.bGetFiltersList)
                    {
                        // Banks and services are both computed from the same profile list and the
                        // SIGNFILE widget's init catalog.
                        string sProfileList = GetProfilesList(m_oLoggedUser);
                        oRep.banks = m_BankList(m_oLoggedUser, sProfileList, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].InitCatalog);
                        oRep.services = m_ServiceList(m_oLoggedUser, sProfileList, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].InitCatalog);
                        DORTAREN.SERVEROBRLib.Currency oCcy = new DORTAREN.SERVEROBRLib.Currency();
                        // Maps the user's language code to a Windows locale id: "0C" to 1036
                        // (French), "0A" to 1034 (Spanish), anything else to 1033 (US English).
                        oRep.currencies = oCcy.GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033));
                    }
                }
            }
            catch (Exception err)
            {
                // Every failure, including permission-unrelated database or transport errors, is
                // reported through the reply with the exception's HResult and message.
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileList error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        /// <summary>
        /// Asks the signing back end to create an edition for one file. After the call it writes an
        /// audit entry with the file reference.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileEditionCreateRep SignFileEditionCreate(SignFileEditionCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileEditionCreate method has been called");
            }

            SignFileEditionCreateRep oRep = new SignFileEditionCreateRep();
            oRep.error = new Erreur();

            try
            {
                // Edit rights are chosen like the access rights in SignFileList: "TOSIGN",
                // "SIGNED", otherwise archived.
                int iRight = p_oReq.typlist == "TOSIGN" ? _RIGHT_SIGNATURE_FILE_TOSIGN_EDIT_
                           : (p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_EDIT_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_EDIT_);

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iRight))
                {
                    oRep.error.number = iRight;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string sJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                    string sJsonRep = SendSignRequest("fileeditioncreate", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileEditionCreateRep>(sJsonRep);

                    // The audit entry is written only after the back-end call returns, so a
                    // failing call leaves no audit record.
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.Edit", m_iAuditLang), p_oReq.fileref.reference);
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileEditionCreate error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        /// <summary>
        /// Fetches an edition from the signing back end under the same edit rights as creation;
        /// unlike creation, it writes no audit entry.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileEditionGetRep SignFileEditionGet(SignFileEditionGetReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileEditionGet method has been called");
            }

            SignFileEditionGetRep oRep = new SignFileEditionGetRep();
            oRep.error = new Erreur();

            try
            {
                // Any list type other than "TOSIGN" or "SIGNED" requires the archived edit right.
                int iRight = p_oReq.typlist == "TOSIGN" ? _RIGHT_SIGNATURE_FILE_TOSIGN_EDIT_
                           : (p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_EDIT_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_EDIT_);

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iRight))
                {
                    oRep.error.number = iRight;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string sJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                    string sJsonRep = SendSignRequest("fileeditionget", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileEditionGetRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileEditionGet error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        /// <summary>
        /// Requests a detailed ticket for several file references and audits all of them in one
        /// message; it reuses the edition-create reply type.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileEditionCreateRep SignFileDetailedTicketCreate(SignFileTicketCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileDetailedTicketCreate method has been called");
            }

            SignFileEditionCreateRep oRep = new SignFileEditionCreateRep();
            oRep.error = new Erreur();

            try
            {
                // Only "SIGNED" has its own detailed-ticket right; every other list type, "TOSIGN"
                // included, requires the archived one.
                int iRight = p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_TICKET_DETAILED_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_TICKET_DETAILED_;

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)iRight))
                {
                    oRep.error.number = iRight;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string sJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                    string sJsonRep = SendSignRequest("filedetailedticketcreate", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileEditionCreateRep>(sJsonRep);

                    string sAuditMsg;
                    string sReferences = "";
                    // References are joined as "ref, " pairs. For example, A and B give "A, B, ",
                    // and the trailing separator is cut below to give "A, B". A null references
                    // list throws here and is reported as a reply error.
                    foreach (FileRef oFileRef in p_oReq.references)
                    {
                        sReferences = sReferences + oFileRef.reference.ToString() + ", ";
                    }

                    // With no references the message is formatted with an empty string, since
                    // there is no trailing separator to remove.
                    if (sReferences == "")
                    {
                        sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.FullTicket.Edit", m_iAuditLang), sReferences);
                    }
                    else
                    {
                        sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.FullTicket.Edit", m_iAuditLang), sReferences.Substring(0, sReferences.Length - 2));
                    }
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileDetailedTicketCreate error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        #endregion
    }
}
