/*
 * Exposes administration operations as WCF operations tagged for Swagger: contract scripts and
 * EBICS trace viewing, plus the transport configurator's parameters, service control,
 * communication protocols and networks. Each operation relays its request to a remote component as
 * JSON. Every method takes the same path: build a reply with a fresh Erreur, run
 * m_CheckUserRightForAdmRef, test specific rights of m_oLoggedUser, then, only when the
 * workgroup's widget for that area has profile "FRPCOM", serialize the request, send it through
 * SendComRequest under a fixed command name and deserialize the answer into the reply. State read
 * here is m_oLoggedUser, m_dicWidgetInfo, m_strWebWorkgroup, m_oJsonSerializer and Debug. Denials
 * and exceptions raised inside the try block are written into the reply's error instead of being
 * thrown to the caller.
 */
using System;
using System.ServiceModel.Activation;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using UMAPILib;
using System.ServiceModel;
using System.IO.Compression;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using Sage.SCDTSCommonLib;
using System.Security.Cryptography;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region Contract Wizard for Ref

        /// <summary>
        /// Fetches contract script data by relaying the request under the "contractscriptdata"
        /// command. Access is granted when the user holds either the contract update right or the
        /// contract create right, so a user with only the create right passes as well.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractScriptDataRep TrsprtAdmRefContractScriptData(TrsprtAdmRefContractScriptDataReq p_oReq)
        {
            // Console tracing runs only when Debug is set, so with it off this method writes
            // nothing to the console.
            if (Debug)
                Console.WriteLine("TrsprtAdmRefContractScriptData method has been called");

            // The reply is built before the try block so the catch can still fill its error. A new
            // Erreur is attached at once because both the denial path and the catch write into
            // oRep.error.
            TrsprtAdmRefContractScriptDataRep oRep = new TrsprtAdmRefContractScriptDataRep();
            oRep.error = new Erreur();

            try
            {
                // Runs before the finer contract rights. If it throws, the catch below turns the
                // exception into the reply's error, and the contract rights are never tested.
                m_CheckUserRightForAdmRef();

                // The call is denied only when both rights are missing. Example: update missing
                // and create present gives true && false, which is false, so the method goes on to
                // the remote call.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    // The denial always reports the update right's code, even though the create
                    // right was also checked and missing. The number alone therefore does not tell
                    // which of the two the user lacked.
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Reads the "TRSPRTADMCNTR" widget of the current workgroup, and only the "FRPCOM"
                // profile triggers the remote call. For any other profile, nothing is sent and the
                // reply goes back holding only its fresh Erreur. A lookup that throws for a
                // missing workgroup or widget lands in the catch.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    // The whole request object is serialized with the shared serializer, so the
                    // field names of the request type form the JSON keys sent.
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // The command name selects the remote operation. The second argument is passed
                    // as true by every method in this file.
                    string strRep = SendComRequest("contractscriptdata", true, strInput);

                    // The deserialized answer replaces oRep entirely, so the Erreur created above
                    // is dropped. The error the caller sees on this path is whatever the remote
                    // answer carried.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractScriptDataRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number. Callers therefore receive
                // numbers from a different range than the right codes used for denials.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                // The stack trace goes only to the console when Debug is on; the reply carries
                // just the HResult and the message.
                if (Debug)
                    Console.WriteLine("TrsprtAdmRefContractScriptData error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // Single exit for the remote answer, for non-FRPCOM profiles and for caught exceptions
            // alike.
            return oRep;
        }

        /// <summary>
        /// Saves a contract script through the "contractscriptsave" command. It uses the same
        /// update-or-create gate as the data fetch, so a user holding only the create right may
        /// also save.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractScriptSaveRep TrsprtAdmRefContractScriptSave(TrsprtAdmRefContractScriptSaveReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmRefContractScriptSave method has been called");

            TrsprtAdmRefContractScriptSaveRep oRep = new TrsprtAdmRefContractScriptSaveRep();
            oRep.error = new Erreur();

            try
            {
                // The admin-reference check comes first here as in every method of this file, so
                // the contract rights below are only reached once it returns normally.
                m_CheckUserRightForAdmRef();

                // Same pair of rights as the other contract methods; any change to the gate has to
                // be repeated in each of them to keep the area consistent.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // All contract methods read the same "TRSPRTADMCNTR" widget, so one profile
                // setting switches the whole contract area between relaying and returning an empty
                // reply.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // The save is only as complete as the serialized request; this method adds
                    // nothing to the payload.
                    string strRep = SendComRequest("contractscriptsave", true, strInput);

                    // A save result is whatever the remote side reports; this method performs no
                    // check of its own on the answer.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractScriptSaveRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                // A serialization failure, a send failure or a malformed answer all end here with
                // the same kind of error number.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmRefContractScriptSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        /// <summary>
        /// Deletes a contract script through "contractscriptdelete". No separate delete right is
        /// tested: the same update-or-create rights used for saving also allow deletion.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractScriptDeleteRep TrsprtAdmRefContractScriptDelete(TrsprtAdmRefContractScriptDeleteReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmRefContractScriptDelete method has been called");

            TrsprtAdmRefContractScriptDeleteRep oRep = new TrsprtAdmRefContractScriptDeleteRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                // A user holding only the create right passes this test and can therefore delete.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // With a profile other than "FRPCOM", the delete returns without error even though
                // nothing was sent, so the caller cannot tell it apart from an accepted delete by
                // the error alone.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // The request travels as JSON under the delete command; identifying the script
                    // to remove is left to the request fields and the remote side.
                    string strRep = SendComRequest("contractscriptdelete", true, strInput);

                    // The remote answer, including its error member, becomes the caller's reply.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractScriptDeleteRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmRefContractScriptDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        /// <summary>
        /// Returns the EBICS trace of a contract through "contractebicsviewtrace". Although it only
        /// reads, it requires the contract update or create right rather than a read-only right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsViewTraceRep TrsprtAdmRefContractEbicsViewTrace(TrsprtAdmRefContractEbicsViewTraceReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmRefContractEbicsViewTrace method has been called");

            TrsprtAdmRefContractEbicsViewTraceRep oRep = new TrsprtAdmRefContractEbicsViewTraceRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                // Viewing traces is gated exactly like writing scripts, so a user without either
                // contract right cannot view them.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The trace is available only under the "FRPCOM" profile; otherwise the reply
                // comes back empty apart from its Erreur.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // Sent with the request serialized above, so any filter the caller sets in the
                    // request reaches the remote side unchanged.
                    string strRep = SendComRequest("contractebicsviewtrace", true, strInput);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsViewTraceRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                // Unlike the denial path, this number comes from the exception, not from a right
                // constant.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmRefContractEbicsViewTrace error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }
        #endregion
        #region Configurateur
        /// <summary>
        /// Lists configurator parameters through "admconfparamslist". In this region, read
        /// operations require only the configurator access right, while saves, deletes and service
        /// start or stop require the configurator update right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfParamsListRep TrsprtAdmConfParamsList()
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfParamsList method has been called");

            TrsprtAdmConfParamsListRep oRep = new TrsprtAdmConfParamsListRep();
            oRep.error = new Erreur();

            try
            {
                // Configurator calls also pass through the admin-reference check, so access
                // requires that check to return normally as well as the access right below.
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_ACCESS_))
                {
                    // Reporting the access right's code lets a caller tell a denied read apart
                    // from a denied update, which reports the update right's code.
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Configurator methods read the "TRSPRTADMCONF" widget rather than the contract
                // one, so the two areas can be set to different profiles independently.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // The method takes no request, so an empty string is sent as the input.
                    string strRep = SendComRequest("admconfparamslist", true, "");

                    // The whole parameter list comes from the remote answer; this method neither
                    // filters nor reorders it.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfParamsListRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                // A failure in the lookup, the send or the deserialization is reported with the
                // exception's HResult and message.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfParamsList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Saves general configurator parameters through "admconfparamsgeneralsave", gated by the
        /// configurator update right alone.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfParamsGeneralSaveRep TrsprtAdmConfParamsGeneralSave(TrsprtAdmConfParamsGeneralSaveReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfParamsGeneralSave method has been called");

            TrsprtAdmConfParamsGeneralSaveRep oRep = new TrsprtAdmConfParamsGeneralSaveRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                // Only the update right is tested; holding the access right alone is not enough to
                // save.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // The request is serialized whole, so every field it holds is sent.
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // Relayed under the general-save command.
                    string strRep = SendComRequest("admconfparamsgeneralsave", true, strInput);

                    // The deserialized answer replaces the reply.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfParamsGeneralSaveRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                // The reply keeps the empty Erreur created above, with the exception's number and
                // message written into it.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfParamsGeneralSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Saves authentication parameters through "admconfparamsauthenticationsave", under the
        /// same update-right gate as the general save.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfParamsAuthenticationSaveRep TrsprtAdmConfParamsAuthenticationSave(TrsprtAdmConfParamsAuthenticationSaveReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfParamsAuthenticationSave method has been called");

            TrsprtAdmConfParamsAuthenticationSaveRep oRep = new TrsprtAdmConfParamsAuthenticationSaveRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Same configurator widget check as the other configurator methods; only "FRPCOM"
                // leads to a send.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // The serialized request is passed unchanged to the authentication-save
                    // command.
                    string strRep = SendComRequest("admconfparamsauthenticationsave", true, strInput);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfParamsAuthenticationSaveRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                // Only the exception's HResult, message and stack trace are printed here, not the
                // request content.
                if (Debug)
                    Console.WriteLine("TrsprtAdmConfParamsAuthenticationSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Lists configured services through "admconfservicelist"; being a read, it needs only the
        /// access right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfServiceListRep TrsprtAdmConfServiceList()
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfServiceList method has been called");

            TrsprtAdmConfServiceListRep oRep = new TrsprtAdmConfServiceListRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_ACCESS_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // No request object exists, so the input is an empty string.
                    string strRep = SendComRequest("admconfservicelist", true, "");

                    // The service list in the reply is exactly what the remote side returned.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfServiceListRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfServiceList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Saves a service definition through "admconfservicesave" and requires the update right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfServiceSaveRep TrsprtAdmConfServiceSave(TrsprtAdmConfServiceSaveReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfServiceSave method has been called");

            TrsprtAdmConfServiceSaveRep oRep = new TrsprtAdmConfServiceSaveRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // The request is serialized as JSON before being handed to SendComRequest.
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    string strRep = SendComRequest("admconfservicesave", true, strInput);

                    // The remote answer, error included, becomes the reply.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfServiceSaveRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfServiceSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Reads the service status through "admconfservicestatus", a read that needs only the
        /// access right and sends an empty input.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfServiceStatusRep TrsprtAdmConfServiceStatus()
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfServiceStatus method has been called");

            TrsprtAdmConfServiceStatusRep oRep = new TrsprtAdmConfServiceStatusRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_ACCESS_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // Status is queried each time; nothing is cached between calls.
                    string strRep = SendComRequest("admconfservicestatus", true, "");

                    // The status in the reply is what the remote side reported at the time of the
                    // call.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfServiceStatusRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfServiceStatus error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Asks the remote side to start the service through "admconfservicestart". The reply type
        /// is the shared ErrorRep from the BCPADMIN namespace, whose error member is the only part
        /// this method sets.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TorsaTo.BCPADMIN.ErrorRep TrsprtAdmConfServiceStart()
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfServiceStart method has been called");

            TorsaTo.BCPADMIN.ErrorRep oRep = new TorsaTo.BCPADMIN.ErrorRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                // Starting changes state, so it needs the update right rather than the access
                // right used for the status read.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // No request object is taken, so an empty string is sent.
                    string strRep = SendComRequest("admconfservicestart", true, "");

                    // Whether the start succeeded is known only from the error carried back in the
                    // remote answer.
                    oRep = m_oJsonSerializer.Deserialize<TorsaTo.BCPADMIN.ErrorRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfServiceStart error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Mirror of the start operation, using "admconfservicestop" with the same ErrorRep reply
        /// and the same update-right gate.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TorsaTo.BCPADMIN.ErrorRep TrsprtAdmConfServiceStop()
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfServiceStop method has been called");

            TorsaTo.BCPADMIN.ErrorRep oRep = new TorsaTo.BCPADMIN.ErrorRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                // Stopping needs the update right, like starting.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // An empty input is sent with the stop command.
                    string strRep = SendComRequest("admconfservicestop", true, "");

                    // The error in the deserialized answer tells the caller whether the stop was
                    // accepted.
                    oRep = m_oJsonSerializer.Deserialize<TorsaTo.BCPADMIN.ErrorRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfServiceStop error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Lists communication settings through "admconfcommlist"; a read gated by the access
        /// right, with an empty input.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfCommListRep TrsprtAdmConfCommList()
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfCommList method has been called");

            TrsprtAdmConfCommListRep oRep = new TrsprtAdmConfCommListRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_ACCESS_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // The list is built on the remote side from the empty input.
                    string strRep = SendComRequest("admconfcommlist", true, "");

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommListRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfCommList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Saves a communication protocol through "admconfcommprotocolsave", gated by the update
        /// right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfCommProtocolSaveRep TrsprtAdmConfCommProtocolSave(TrsprtAdmConfCommProtocolSaveReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfCommProtocolSave method has been called");

            TrsprtAdmConfCommProtocolSaveRep oRep = new TrsprtAdmConfCommProtocolSaveRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // The serialized protocol request goes out under the protocol-save command.
                    string strRep = SendComRequest("admconfcommprotocolsave", true, strInput);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommProtocolSaveRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfCommProtocolSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Deletes a communication protocol through "admconfcommprotocoldelete". It uses the same
        /// update right as saving, with no separate delete right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfCommProtocolDeleteRep TrsprtAdmConfCommProtocolDelete(TrsprtAdmConfCommProtocolDeleteReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfCommProtocolDelete method has been called");

            TrsprtAdmConfCommProtocolDeleteRep oRep = new TrsprtAdmConfCommProtocolDeleteRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // Which protocol is removed is decided by the request fields and the remote
                    // side.
                    string strRep = SendComRequest("admconfcommprotocoldelete", true, strInput);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommProtocolDeleteRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfCommProtocolDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Saves communication network settings through "admconfcommnetworksave", gated by the
        /// update right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfCommNetworkSaveRep TrsprtAdmConfCommNetworkSave(TrsprtAdmConfCommNetworkSaveReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfCommNetworkSave method has been called");

            TrsprtAdmConfCommNetworkSaveRep oRep = new TrsprtAdmConfCommNetworkSaveRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // The serialized network request goes out under the network-save command.
                    string strRep = SendComRequest("admconfcommnetworksave", true, strInput);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommNetworkSaveRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfCommNetworkSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }



        /// <summary>
        /// Deletes a communication network through "admconfcommnetworkdelete", gated by the update
        /// right like the other changes in this region.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmConfCommNetworkDeleteRep TrsprtAdmConfCommNetworkDelete(TrsprtAdmConfCommNetworkDeleteReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("TrsprtAdmConfCommNetworkDelete method has been called");

            TrsprtAdmConfCommNetworkDeleteRep oRep = new TrsprtAdmConfCommNetworkDeleteRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strInput = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is relayed unchanged; this method adds no check on what is being
                    // deleted.
                    string strRep = SendComRequest("admconfcommnetworkdelete", true, strInput);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmConfCommNetworkDeleteRep>(strRep);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                    Console.WriteLine("TrsprtAdmConfCommNetworkDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // Returns the remote answer, a denial, a caught failure, or the untouched reply when
            // the profile is not "FRPCOM".
            return oRep;
        }
        #endregion
    }
}
