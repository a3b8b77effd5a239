/*
 * Implements the service-reference administration operations of the TRANSPORT service: listing,
 * editing and deleting service files, and listing, creating, updating and deleting services. Each
 * public operation runs m_CheckUserRightForAdmRef, then checks one or two UMAPI function rights on
 * m_oLoggedUser; when the check fails, the reply's error carries that right's number and
 * _PERMISSION_ERROR_MSG_. When the TRSPRTADMSRVC widget of the current web workgroup has the
 * "FRPCOM" profile, the request is serialized to JSON, sent through SendComRequest with an
 * operation keyword, and the JSON answer is deserialized as the reply. Exceptions are caught and
 * turned into the reply's error fields. The service-file listing can also add partner and client
 * filter lists, read from the widget's catalog through ADODB.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using SwaggerWcf.Attributes;
using UMAPILib;
using System.IO;
using System.IO.Compression;
using Newtonsoft.Json;
using Belmemex.client;

namespace TorsaTo
{
    using ADODB;
    using System.ServiceModel;
    using XRTLogin;
    using DevTrends.WCFDataAnnotations;
    using System.Linq;
    using System.Web.Script.Serialization;
    using CompressionLevel = System.IO.Compression.CompressionLevel;
    using File = System.IO.File;

    /// <summary>
    /// INTERFACE Implementation des services XRT dans THE CLOUD
    /// </summary>
    public partial class TRANSPORT : TorsaTo.ITRANSPORT
    {
        #region Private Methods
        /// <summary>
        /// Vérifie qu'un nom de base de données ne contient que des caractères d'identifiant SQL
        /// </summary>
        /// <param name="p_strIdentifier">Nom à vérifier</param>
        /// <returns>true si le nom est sûr</returns>
        private static bool m_IsSafeSqlIdentifier(string p_strIdentifier)
        {
            // A null or empty name passes the check, and the query is then built with it as it is.
            if (string.IsNullOrEmpty(p_strIdentifier))
            {
                return true;
            }

            // Every character must be a letter, a digit or one of _ . [ ] " $ #. For example,
            // "BCP.dbo" passes, while "BCP; DROP" fails at the semicolon and at the space.
            return p_strIdentifier.All(c => char.IsLetterOrDigit(c) || c == '_' || c == '.' || c == '[' || c == ']' || c == '"' || c == '$' || c == '#');
        }

        /// <summary>
        /// Liste des partenaires
        /// </summary>
        /// <param name="p_oLoggedUser">Object User logué</param>
        /// <param name="p_strInitcatalogBCP">Base de données utilisée pour la requête</param>
        /// <returns>Liste de partenaires</returns>
        private List<Partner> m_PartnerList(UMAPILib.UMAPIUser p_oLoggedUser, string p_strInitcatalogBCP)
        {
            // Rows are added in the order the recordset returns them, so the list is empty when
            // the query finds no row.
            List<Partner> strPartnerList = new List<Partner>();

            // The ADODB objects are created before the try so that the catch can still reach cnADO
            // and close it.
            ADODB.Connection cnADO = new ADODB.Connection();
            ADODB.Command cmdCmd = new ADODB.Command();
            ADODB.Recordset rsRec = new ADODB.Recordset();

            try
            {
                // The catalog name is placed into the SQL text by string.Format rather than passed
                // as a parameter, so it is checked before any connection is opened. The
                // ArgumentException goes through the catch below, where the connection is not yet
                // open, and then reaches the caller.
                if (!m_IsSafeSqlIdentifier(p_strInitcatalogBCP))
                {
                    throw new ArgumentException("Invalid catalog name", "p_strInitcatalogBCP");
                }

                // A client-side cursor has the recordset fetched to the client before the rows are
                // read.
                cnADO.CursorLocation = ADODB.CursorLocationEnum.adUseClient;

                // Read-uncommitted isolation is requested only for non-Oracle connections; Oracle
                // connections keep the provider's default level.
                if (!p_oLoggedUser.IsOracleConnection())
                {
                    cnADO.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                }

                // The connection string comes from the logged user, so the query runs with that
                // user's database connection.
                cnADO.Open(p_oLoggedUser.ActiveConnection);
                cmdCmd.ActiveConnection = cnADO;
                // Both {0} placeholders receive the catalog. For example, "BCP" gives "FROM
                // BCP.VPS_PARAMPROTO PARAM, BCP.VPS_PARTENAIRE PART". The join keeps only the
                // partners referenced in VPS_PARAMPROTO, and the GROUP BY yields one row per code
                // and name pair even when a partner appears in several parameter rows.
                cmdCmd.CommandText = string.Format("SELECT PART.CODPARTNER, PART.RAISON FROM {0}.VPS_PARAMPROTO PARAM, {0}.VPS_PARTENAIRE PART WHERE PART.CODPARTNER = PARAM.CODPARTNER GROUP BY PART.CODPARTNER, PART.RAISON", p_strInitcatalogBCP);

                // REQUETE SQL
                rsRec = cmdCmd.Execute(out object oRecordsAffected);

                // Each pass reads the current row. The MoveNext at the end of the body is what
                // moves the loop toward EOF.
                while (!rsRec.EOF)
                {
                    // The trimmed partner code from column 0 becomes name, and the trimmed company
                    // name from column 1 becomes description.
                    Partner partner = new Partner
                    {
                        name = rsRec.Fields[0].Value.ToString().Trim(),
                        description = Convert.ToString(rsRec.Fields[1].Value).Equals(System.DBNull.Value) ? "" : rsRec.Fields[1].Value.ToString().Trim(),
                    };

                    strPartnerList.Add(partner);

                    rsRec.MoveNext();
                }

                // On success the connection is closed here; on failure the catch closes it
                // instead.
                cmdCmd = null;
                cnADO.Close();
                cnADO = null;
            }
            catch (Exception ex)
            {
                // Close is called only when the connection is open, because the failure may have
                // happened before or during Open.
                if (cnADO != null && cnADO.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    cnADO.Close();
                }

                // The exception is rethrown, so the calling operation's catch turns it into the
                // reply's error number and message.
                throw ex;
            }

            return strPartnerList;
        }

        /// <summary>
        /// Liste des clients
        /// </summary>
        /// <param name="p_oLoggedUser">Object User logué</param>
        /// <param name="p_strInitcatalogBCP">Base de données utilisée pour la requête</param>
        /// <returns>Liste de clients</returns>
        private List<Client> m_ClientList(UMAPILib.UMAPIUser p_oLoggedUser, string p_strInitcatalogBCP)
        {
            // Same flow as m_PartnerList, but it reads VPS_CLIENT joined on CODCLIENT and returns
            // Client objects.
            List<Client> strClientList = new List<Client>();

            ADODB.Connection cnADO = new ADODB.Connection();
            ADODB.Command cmdCmd = new ADODB.Command();
            ADODB.Recordset rsRec = new ADODB.Recordset();

            try
            {
                // The catalog is checked before anything is opened, because it is formatted into
                // the SQL text.
                if (!m_IsSafeSqlIdentifier(p_strInitcatalogBCP))
                {
                    throw new ArgumentException("Invalid catalog name", "p_strInitcatalogBCP");
                }

                // Client-side cursor, as in the partner query.
                cnADO.CursorLocation = ADODB.CursorLocationEnum.adUseClient;

                // Read-uncommitted isolation is applied only to non-Oracle connections.
                if (!p_oLoggedUser.IsOracleConnection())
                {
                    cnADO.IsolationLevel = ADODB.IsolationLevelEnum.adXactReadUncommitted;
                }

                cnADO.Open(p_oLoggedUser.ActiveConnection);
                cmdCmd.ActiveConnection = cnADO;
                // For catalog "BCP", this reads BCP.VPS_PARAMPROTO and BCP.VPS_CLIENT and keeps
                // one row per client code and name that the parameter table references.
                cmdCmd.CommandText = string.Format("SELECT CLI.CODCLIENT, CLI.RAISON FROM {0}.VPS_PARAMPROTO PARAM, {0}.VPS_CLIENT CLI WHERE CLI.CODCLIENT = PARAM.CODCLIENT GROUP BY CLI.CODCLIENT, CLI.RAISON", p_strInitcatalogBCP);

                // REQUETE SQL
                rsRec = cmdCmd.Execute(out object oRecordsAffected);

                // MoveNext at the end of each pass advances the recordset until EOF.
                while (!rsRec.EOF)
                {
                    // The trimmed client code becomes name, and the trimmed company name becomes
                    // description.
                    Client client = new Client
                    {
                        name = rsRec.Fields[0].Value.ToString().Trim(),
                        description = Convert.ToString(rsRec.Fields[1].Value).Equals(System.DBNull.Value) ? "" : rsRec.Fields[1].Value.ToString().Trim(),
                    };

                    strClientList.Add(client);

                    rsRec.MoveNext();
                }

                // The connection is closed on the success path; the catch below handles the
                // failure path.
                cmdCmd = null;
                cnADO.Close();
                cnADO = null;
            }
            catch (Exception ex)
            {
                // Close only an open connection, since the error may have come before Open
                // succeeded.
                if (cnADO != null && cnADO.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    cnADO.Close();
                }

                // The error is passed up to the public operation, which reports it in its reply.
                throw ex;
            }

            return strClientList;
        }
        #endregion

        #region Service : List
        /// <summary>
        /// Rubrique Service - Liste
        /// </summary>
        /// <param name="p_oReq">Object liste d'enreg</param>
        /// <returns>Liste d'enreg</returns>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefServiceFilesRep TrsprtAdmRefServiceFiles(TrsprtAdmRefServiceFilesReq p_oReq)
        {
            // When Debug is set, each call is traced on the console.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefServiceFiles method has been called");
            }

            // The reply and its error object exist before the try, so every return path, including
            // the catch, has an error to fill.
            TrsprtAdmRefServiceFilesRep loRep = new TrsprtAdmRefServiceFilesRep();
            loRep.error = new Erreur();

            try
            {
                // The general admin-reference check runs first. If it throws, the catch below
                // reports the exception in the reply.
                m_CheckUserRightForAdmRef();

                // Listing service files requires the service-details right; without it, that
                // right's number is returned as the error.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_DETAILS_))
                {
                    loRep.error.number = _RIGHT_TRANSPORT_ADMREF_SERVICE_DETAILS_;
                    loRep.error.description = _PERMISSION_ERROR_MSG_;

                    return loRep;
                }

                // The widget information is looked up by the current workgroup and then by the
                // TRSPRTADMSRVC key. A missing key throws and lands in the catch. With any profile
                // other than "FRPCOM", the freshly built reply is returned unchanged.
                if(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].Profile == "FRPCOM")
                {
                    string lostrJSon = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is forwarded under the "servicefiles" keyword.
                    string reponseJSon = SendComRequest("servicefiles", true, lostrJSon);

                    // loRep is replaced by the deserialized answer, so its error field now comes
                    // from the remote JSON rather than from the object built above.
                    loRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefServiceFilesRep>(reponseJSon);
                    
                    // Filter lists are built only on request. Because they are assigned after
                    // deserialization, they replace any partners or clients the remote answer
                    // contained.
                    if(p_oReq.bGetFiltersList)
                    {
                        // Partners and clients are read from the widget's InitCatalog with two
                        // separate queries, each opening and closing its own connection.
                        loRep.partners = m_PartnerList(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].InitCatalog);
                        loRep.clients = m_ClientList(m_oLoggedUser, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].InitCatalog);
                    }      
                }
            }
            catch (Exception ex)
            {
                // The exception's HResult and Message become the reply's error, so callers get a
                // reply instead of a fault.
                loRep.error.number = ex.HResult;
                loRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefServiceFiles error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return loRep;
        }
        #endregion

        #region Service : Edit
        /// <summary>
        /// Rubrique Service - Edition
        /// </summary>
        /// <param name="p_oReq">Object edition</param>
        /// <returns>Edition true ou false</returns>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefServiceFileEditRep TrsprtAdmRefServiceFileEdit(TrsprtAdmRefServiceFileEditReq p_oReq)
        {
            // Debug trace of the call.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefServiceFileEdit method has been called");
            }

            // Built before the try so that permission failures and exceptions both have an error
            // object to fill.
            TrsprtAdmRefServiceFileEditRep loRep = new TrsprtAdmRefServiceFileEditRep();
            loRep.error = new Erreur();

            try
            {
                // The general admin-reference check comes before the operation-specific rights.
                m_CheckUserRightForAdmRef();

                // Editing is allowed when the user holds either the update right or the create
                // right. When both are missing, the update right's number is reported.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_CREATE_))
                {
                    loRep.error.number = _RIGHT_TRANSPORT_ADMREF_SERVICE_UPDATE_;
                    loRep.error.description = _PERMISSION_ERROR_MSG_;

                    return loRep;
                }
         
                // Only the "FRPCOM" profile forwards the request; any other profile returns the
                // empty reply.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].Profile == "FRPCOM")
                {
                    string lostrJSon = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is forwarded under the "servicefileedit" keyword.
                    string reponseJSon = SendComRequest("servicefileedit", true, lostrJSon);

                    // This answer is read with a separate JavaScriptSerializer. Its MaxJsonLength
                    // is set to the answer's length so that the whole answer is within the limit.
                    JavaScriptSerializer oPKIJsonSerializer = new JavaScriptSerializer();
                    oPKIJsonSerializer.MaxJsonLength = reponseJSon.Length;

                    // The deserialized answer, including its error, becomes the reply.
                    loRep = oPKIJsonSerializer.Deserialize<TrsprtAdmRefServiceFileEditRep>(reponseJSon);
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the rights check, the forwarding or the deserialization are
                // reported through the reply's error.
                loRep.error.number = ex.HResult;
                loRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefServiceFileEdit error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return loRep;
        }
        #endregion

        #region Service : Delete
        /// <summary>
        /// Rubrique Service - Suppression
        /// </summary>
        /// <param name="p_oReq">Object Suppression</param>
        /// <returns>Suppression true ou false</returns>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefServiceFileDeleteRep TrsprtAdmRefServiceFileDelete(TrsprtAdmRefServiceFileDeleteReq p_oReq)
        {
            // Debug trace of the call.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefServiceFileDelete method has been called");
            }

            // The reply exists before the try so that each return path carries an error object.
            TrsprtAdmRefServiceFileDeleteRep loRep = new TrsprtAdmRefServiceFileDeleteRep();
            loRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                // Deleting a service file uses the same rule as editing: the update right or the
                // create right is enough, not the delete right checked by
                // TrsprtAdmRefServiceDelete.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_CREATE_))
                {
                    loRep.error.number = _RIGHT_TRANSPORT_ADMREF_SERVICE_UPDATE_;
                    loRep.error.description = _PERMISSION_ERROR_MSG_;

                    return loRep;
                }

                // Forwarding happens only for the "FRPCOM" profile.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].Profile == "FRPCOM")
                {
                    string lostrJSon = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is forwarded under the "servicefiledelete" keyword.
                    string reponseJSon = SendComRequest("servicefiledelete", true, lostrJSon);

                    // The answer replaces the reply entirely.
                    loRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefServiceFileDeleteRep>(reponseJSon);
                }
            }
            catch (Exception ex)
            {
                // The exception is turned into the reply's error number and message.
                loRep.error.number = ex.HResult;
                loRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefServiceFileEdit error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return loRep;
        }
        #endregion

        #region Service : List services
        /// <summary>
        /// Rubrique Service - Liste des services
        /// </summary>
        /// <param name="p_oReq">Object liste des services</param>
        /// <returns>Liste des services</returns>
        [SwaggerWcfTag("DTS - TRANSPORT", false)]
        public TrsprtAdmRefServiceListRep TrsprtAdmRefServiceList(TrsprtAdmRefServiceListReq p_oReq)
        {
            // Debug trace of the call.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefServiceList method has been called");
            }

            // The reply is created first so that the permission and exception paths can fill its
            // error.
            TrsprtAdmRefServiceListRep loRep = new TrsprtAdmRefServiceListRep();
            loRep.error = new Erreur();

            try
            {
                // The general admin-reference check runs before the access right.
                m_CheckUserRightForAdmRef();

                // Listing services needs only the service-access right.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_ACCESS_))
                {
                    loRep.error.number = _RIGHT_TRANSPORT_ADMREF_SERVICE_ACCESS_;
                    loRep.error.description = _PERMISSION_ERROR_MSG_;

                    return loRep;
                }

                // Only the "FRPCOM" profile forwards the request; otherwise the empty reply is
                // returned.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].Profile == "FRPCOM")
                {
                    string lostrJSon = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is forwarded under the "servicelist" keyword.
                    string reponseJSon = SendComRequest("servicelist", true, lostrJSon);

                    // The deserialized answer becomes the reply.
                    loRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefServiceListRep>(reponseJSon);
                }
            }
            catch (Exception ex)
            {
                // Failures are reported through HResult and Message rather than rethrown.
                loRep.error.number = ex.HResult;
                loRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefServiceList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return loRep;
        }
        #endregion

        #region Service : Create
        /// <summary>
        /// Rubrique Service - Création
        /// </summary>
        /// <param name="p_oReq">Object création service</param>
        /// <returns>Création true ou false</returns>
        [SwaggerWcfTag("DTS - TRANSPORT", false)]
        public TrsprtAdmRefServiceCreateRep TrsprtAdmRefServiceCreate(TrsprtAdmRefServiceCreateReq p_oReq)
        {
            // Debug trace of the call.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefServiceCreate method has been called");
            }

            // The reply is prepared before the try so that every exit has an error object.
            TrsprtAdmRefServiceCreateRep loRep = new TrsprtAdmRefServiceCreateRep();
            loRep.error = new Erreur();

            try
            {
                // The general admin-reference check runs first.
                m_CheckUserRightForAdmRef();

                // Creating a service requires the create right alone.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_CREATE_))
                {
                    loRep.error.number = _RIGHT_TRANSPORT_ADMREF_SERVICE_CREATE_;
                    loRep.error.description = _PERMISSION_ERROR_MSG_;

                    return loRep;
                }

                // Only the "FRPCOM" profile sends the request onward.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].Profile == "FRPCOM")
                {
                    string lostrJSon = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is forwarded under the "servicecreate" keyword.
                    string reponseJSon = SendComRequest("servicecreate", true, lostrJSon);

                    // The remote answer replaces the local reply.
                    loRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefServiceCreateRep>(reponseJSon);
                }
            }
            catch (Exception ex)
            {
                // The exception becomes the reply's error.
                loRep.error.number = ex.HResult;
                loRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefServiceCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return loRep;
        }
        #endregion

        #region Service : Update
        /// <summary>
        /// Rubrique Service - Modification
        /// </summary>
        /// <param name="p_oReq">Object modification service</param>
        /// <returns>Modification true ou false</returns>
        [SwaggerWcfTag("DTS - TRANSPORT", false)]
        public TrsprtAdmRefServiceUpdateRep TrsprtAdmRefServiceUpdate(TrsprtAdmRefServiceUpdateReq p_oReq)
        {
            // Debug trace of the call.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefServiceUpdate method has been called");
            }

            // The reply is prepared before the try so that the permission and exception paths can
            // use its error.
            TrsprtAdmRefServiceUpdateRep loRep = new TrsprtAdmRefServiceUpdateRep();
            loRep.error = new Erreur();

            try
            {
                // The general admin-reference check runs first.
                m_CheckUserRightForAdmRef();

                // Updating a service requires the update right alone.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_UPDATE_))
                {
                    loRep.error.number = _RIGHT_TRANSPORT_ADMREF_SERVICE_UPDATE_;
                    loRep.error.description = _PERMISSION_ERROR_MSG_;

                    return loRep;
                }

                // Only the "FRPCOM" profile forwards the request.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].Profile == "FRPCOM")
                {
                    string lostrJSon = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is forwarded under the "serviceupdate" keyword.
                    string reponseJSon = SendComRequest("serviceupdate", true, lostrJSon);

                    // The remote answer replaces the local reply.
                    loRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefServiceUpdateRep>(reponseJSon);
                }
            }
            catch (Exception ex)
            {
                // The exception becomes the reply's error number and message.
                loRep.error.number = ex.HResult;
                loRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefServiceUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return loRep;
        }
        #endregion

        #region Service : Delete service
        /// <summary>
        /// Rubrique Service - Suppression
        /// </summary>
        /// <param name="p_oReq">Object Suppression service</param>
        /// <returns>Suppression true ou false</returns>
        [SwaggerWcfTag("DTS - TRANSPORT", false)]
        public TrsprtAdmRefServiceDeleteRep TrsprtAdmRefServiceDelete(TrsprtAdmRefServiceDeleteReq p_oReq)
        {
            // Debug trace of the call.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefServiceDelete method has been called");
            }

            // The reply is built before the try so that every exit path has an error object.
            TrsprtAdmRefServiceDeleteRep loRep = new TrsprtAdmRefServiceDeleteRep();
            loRep.error = new Erreur();

            try
            {
                // The general admin-reference check runs first.
                m_CheckUserRightForAdmRef();

                // Deleting a service requires the dedicated delete right, unlike the service-file
                // deletion above.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_SERVICE_DELETE_))
                {
                    loRep.error.number = _RIGHT_TRANSPORT_ADMREF_SERVICE_DELETE_;
                    loRep.error.description = _PERMISSION_ERROR_MSG_;

                    return loRep;
                }

                // Only the "FRPCOM" profile forwards the request.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMSRVC"].Profile == "FRPCOM")
                {
                    string lostrJSon = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is forwarded under the "servicedelete" keyword.
                    string reponseJSon = SendComRequest("servicedelete", true, lostrJSon);

                    // The deserialized answer becomes the reply.
                    loRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefServiceDeleteRep>(reponseJSon);
                }
            }
            catch (Exception ex)
            {
                // The exception is reported through the reply's error instead of propagating.
                loRep.error.number = ex.HResult;
                loRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefServiceDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }

            return loRep;
        }
		#endregion
	}
}
