/*
 * Exposes EBICS alias, contract calendar and EBICS BTF administration operations of the TRANSPORT
 * service, all built on one pattern. Each method first checks the caller's rights. Only when the
 * workgroup's TRSPRTADMCNTR widget profile equals "FRPCOM" does it serialize the request to JSON,
 * forward it through SendComRequest under a fixed lowercase command name, and deserialize the JSON
 * answer into the typed reply. All fourteen methods share the Debug flag, m_oLoggedUser, the
 * widget dictionary keyed by m_strWebWorkgroup, and m_oJsonSerializer. Refusals and exceptions
 * raised inside the try block come back in the reply's error object rather than as faults.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using UMAPILib;
using Sage.SCDTSCommonLib;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;


namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT

    {
        /// <summary>
        /// Obtention la version AliasGet
        /// </summary>
        /// <param name="p_oReq"> La requète</param>
        /// <returns>La réponse</returns>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasGetVersionRep TrsprtAdmRefContractEbicsAliasGetVersion(TrsprtAdmRefContractEbicsAliasGetVersionReq p_oReq)
        {
            // Tracing goes to the console only when Debug is set, and it runs before the try
            // block, so the call is reported even when the rights check later refuses it.
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasGetVersion method has been called");
            }

            // The reply and its error object are built before the try block so the catch block can
            // always write into oRep.error, even when the failure happens before any remote call.
            TrsprtAdmRefContractEbicsAliasGetVersionRep oRep = new TrsprtAdmRefContractEbicsAliasGetVersionRep();
            oRep.error = new Erreur();
            try
            {
                // Runs first inside the try, so any exception it raises is caught below and
                // surfaces as error.number and error.description instead of a fault to the WCF
                // client.
                m_CheckUserRightForAdmRef();

                // Refuses only when the user holds neither the contract update right nor the
                // contract create right; a user with just the create right, for example, passes on
                // to the profile check.
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    // The refusal uses the update right constant as the error number whichever
                    // right was missing. The early return skips the remote call and the debug
                    // error trace, since no exception occurs.
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Both indexers run on every call, and any exception they raise is caught and
                // reported like any other. Only the exact, case-sensitive string "FRPCOM" triggers
                // forwarding; any other profile returns the default reply with an unfilled error
                // object.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    // The request is serialized as it stands; nothing in p_oReq is validated or
                    // altered here before it is sent.
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // The first argument names the operation for SendComRequest, and each method
                    // in this file passes its own command name. The remote answer comes back as a
                    // JSON string.
                    string strJsonReturned = SendComRequest("contractebicsaliasgetversion", true, strJSON); //widget name = TRSPRTADMCNTR
                    // oRep is replaced only after deserialization returns. If SendComRequest or
                    // Deserialize throws, the catch block fills the error object created above
                    // rather than a half-built reply. On success, the reply, including its error
                    // field, is whatever the remote JSON contained.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasGetVersionRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number and its message the
                // description; the stack trace is only written to the console when Debug is set.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasGetVersion error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            // Every path that does not return early reaches here: profile matched, profile not
            // matched, or exception caught.
            return oRep;
        }



        /// <summary>
        /// Forwards the alias certificate initialisation request under the command
        /// "contractebicsaliascertinit" and returns the deserialized
        /// TrsprtAdmRefContractEbicsAliasCertInitRep, guarded by the same contract update or create
        /// rights as the version query.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasCertInitRep TrsprtAdmRefContractEbicsAliasCertInit(TrsprtAdmRefContractEbicsAliasCertInitReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasCertInit method has been called");

            }
            TrsprtAdmRefContractEbicsAliasCertInitRep oRep = new TrsprtAdmRefContractEbicsAliasCertInitRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                // The same two-right test as every method here; changing which rights apply to
                // this operation means editing this line, since no shared helper holds it.
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    string strJsonReturned = SendComRequest("contractebicsaliascertinit", true, strJSON); //widget name = TRSPRTADMCNTR
                    // The reply type given to Deserialize must match the method's return type; the
                    // JSON for "contractebicsaliascertinit" is read into
                    // TrsprtAdmRefContractEbicsAliasCertInitRep.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasCertInitRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasCertInit error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards a certificate change for an EBICS alias under "contractebicsaliascertchange".
        /// The rights it demands are the contract update or create rights, not an alias-specific
        /// right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasCertChangeRep TrsprtAdmRefContractEbicsAliasCertChange(TrsprtAdmRefContractEbicsAliasCertChangeReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasCertChange method has been called");
            }
            TrsprtAdmRefContractEbicsAliasCertChangeRep oRep = new TrsprtAdmRefContractEbicsAliasCertChangeRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                // For a user who has the update right, the first negation is false, so &&
                // short-circuits and IsAllowedTo is never called for the create right.
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // Unlike the permission refusal, a failure inside SendComRequest is reported
                    // with the exception's own HResult rather than a right constant.
                    string strJsonReturned = SendComRequest("contractebicsaliascertchange", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasCertChangeRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasCertChange error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards a certificate cancellation under "contractebicsaliascertcancel" with the same
        /// guard and error handling as the other alias operations.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasCertCancelRep TrsprtAdmRefContractEbicsAliasCertCancel(TrsprtAdmRefContractEbicsAliasCertCancelReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasCertCancel method has been called");
            }
            TrsprtAdmRefContractEbicsAliasCertCancelRep oRep = new TrsprtAdmRefContractEbicsAliasCertCancelRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                // When the profile is not "FRPCOM", a cancellation request returns success-looking
                // output: a new reply whose error object was never filled.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // Whatever the remote side returns replaces oRep entirely, so the locally
                    // created error object is discarded on success.
                    string strJsonReturned = SendComRequest("contractebicsaliascertcancel", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasCertCancelRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasCertCancel error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards a certificate print request under "contractebicsaliasprintcert" and returns the
        /// remote answer as TrsprtAdmRefContractEbicsAliasPrintCertRep.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasPrintCertRep TrsprtAdmRefContractEbicsAliasPrintCert(TrsprtAdmRefContractEbicsAliasPrintCertReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasPrintCert method has been called");
            }
            TrsprtAdmRefContractEbicsAliasPrintCertRep oRep = new TrsprtAdmRefContractEbicsAliasPrintCertRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // The JSON sent is the whole request object; the reply is read back into the
                    // print-certificate reply type on the next line.
                    string strJsonReturned = SendComRequest("contractebicsaliasprintcert", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasPrintCertRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    // This trace labels its errors TrsprtAdmRefContractEbicsAliasPrintCertSign, so
                    // console searches for this method's failures must use that text.
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasPrintCertSign error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }
        /// <summary>
        /// Forwards a bank key check under "contractebicsaliascheckbankkeys" once the caller holds
        /// either contract right and the workgroup profile is "FRPCOM".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasCheckBankKeysRep TrsprtAdmRefContractEbicsAliasCheckBankKeys(TrsprtAdmRefContractEbicsAliasCheckBankKeysReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasCheckBankKeys method has been called");
            }
            TrsprtAdmRefContractEbicsAliasCheckBankKeysRep oRep = new TrsprtAdmRefContractEbicsAliasCheckBankKeysRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                // A refused caller gets error.number equal to the update right constant and the
                // shared permission message, with the rest of the reply left at its defaults.
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // The request is sent only after the rights test passes. A refused caller
                    // therefore never reaches the remote bank key check.
                    string strJsonReturned = SendComRequest("contractebicsaliascheckbankkeys", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasCheckBankKeysRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasCheckBankKeys error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards a bank key retrieval under "contractebicsaliasgetbankkeys" and hands back the
        /// deserialized TrsprtAdmRefContractEbicsAliasGetBankKeysRep.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasGetBankKeysRep TrsprtAdmRefContractEbicsAliasGetBankKeys(TrsprtAdmRefContractEbicsAliasGetBankKeysReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasGetBankKeys method has been called");
            }
            TrsprtAdmRefContractEbicsAliasGetBankKeysRep oRep = new TrsprtAdmRefContractEbicsAliasGetBankKeysRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                // The widget lookup is repeated per call rather than cached, so a change to the
                // workgroup's profile in m_dicWidgetInfo affects the next request immediately.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    string strJsonReturned = SendComRequest("contractebicsaliasgetbankkeys", true, strJSON); //widget name = TRSPRTADMCNTR
                    // If the returned string is not valid JSON for the reply type, Deserialize
                    // throws and the catch block reports its HResult and message.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasGetBankKeysRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasGetBankKeys error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }




        /// <summary>
        /// Forwards an alias information request under "contractebicsaliasinforequest" with the
        /// same rights, profile test and error capture as the other alias operations.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasInfoRequestRep TrsprtAdmRefContractEbicsAliasInfoRequest(TrsprtAdmRefContractEbicsAliasInfoRequestReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsAliasInfoRequest method has been called");

            }
            TrsprtAdmRefContractEbicsAliasInfoRequestRep oRep = new TrsprtAdmRefContractEbicsAliasInfoRequestRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // The command name is a fixed lowercase string; renaming it here changes what
                    // SendComRequest is asked to run for this operation.
                    string strJsonReturned = SendComRequest("contractebicsaliasinforequest", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasInfoRequestRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsAliasInfoRequest error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }
        /// <summary>
        /// Forwards a contract calendar creation under "contractcalendarcreate". Like the EBICS
        /// methods, it accepts either the contract update or the contract create right.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractCalendarCreateRep TrsprtAdmRefContractCalendarCreate(TrsprtAdmRefContractCalendarCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractCalendarCreate method has been called");

            }
            TrsprtAdmRefContractCalendarCreateRep oRep = new TrsprtAdmRefContractCalendarCreateRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                // Creation is allowed for a user holding only the update right, because the test
                // rejects only when both rights are missing.
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // The calendar data goes over in p_oReq's JSON form; the remote answer becomes
                    // TrsprtAdmRefContractCalendarCreateRep.
                    string strJsonReturned = SendComRequest("contractcalendarcreate", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractCalendarCreateRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractCalendarCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards a contract calendar update under "contractcalendarupdate" and returns the
        /// remote reply or a locally filled error.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractCalendarUpdateRep TrsprtAdmRefContractCalendarUpdate(TrsprtAdmRefContractCalendarUpdateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractCalendarUpdate method has been called");

            }
            TrsprtAdmRefContractCalendarUpdateRep oRep = new TrsprtAdmRefContractCalendarUpdateRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                // A user holding only the create right may still update a calendar, because one of
                // the two rights is enough.
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }



                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // Exceptions from this call are reported with their HResult, so a client must
                    // read error.number for both refusals and failures.
                    string strJsonReturned = SendComRequest("contractcalendarupdate", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractCalendarUpdateRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractCalendarUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards a contract calendar deletion under "contractcalendardelete"; deletion has no
        /// separate right and uses the same update-or-create test.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractCalendarDeleteRep TrsprtAdmRefContractCalendarDelete(TrsprtAdmRefContractCalendarDeleteReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractCalendarDelete method has been called");

            }
            TrsprtAdmRefContractCalendarDeleteRep oRep = new TrsprtAdmRefContractCalendarDeleteRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // After a successful call, whether anything was deleted is known only from the
                    // remote reply; nothing here checks it.
                    string strJsonReturned = SendComRequest("contractcalendardelete", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractCalendarDeleteRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractCalendarDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards the creation of an EBICS BTF entry on a contract under "contractebicsbtfcreate"
        /// through the same rights check and profile switch.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsBtfCreateRep TrsprtAdmRefContractEbicsBtfCreate(TrsprtAdmRefContractEbicsBtfCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsBtfCreate method has been called");

            }
            TrsprtAdmRefContractEbicsBtfCreateRep oRep = new TrsprtAdmRefContractEbicsBtfCreateRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                // Rights are checked before the profile lookup, so a refused user gets the
                // permission error even in a workgroup whose widget entry is missing.
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // The remote answer for "contractebicsbtfcreate" is deserialized into
                    // TrsprtAdmRefContractEbicsBtfCreateRep on the next line.
                    string strJsonReturned = SendComRequest("contractebicsbtfcreate", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsBtfCreateRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsBtfCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards an update of an EBICS BTF entry under "contractebicsbtfupdate" and returns the
        /// typed reply or the captured error.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsBtfUpdateRep TrsprtAdmRefContractEbicsBtfUpdate(TrsprtAdmRefContractEbicsBtfUpdateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsBtfUpdate method has been called");

            }
            TrsprtAdmRefContractEbicsBtfUpdateRep oRep = new TrsprtAdmRefContractEbicsBtfUpdateRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // Any exception from the serializer, SendComRequest or Deserialize ends in the
                    // catch block, leaving the reply with only error filled.
                    string strJsonReturned = SendComRequest("contractebicsbtfupdate", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsBtfUpdateRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsBtfUpdate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            return oRep;
        }



        /// <summary>
        /// Forwards deletion of an EBICS BTF entry under "contractebicsbtfdelete"; the last of the
        /// BTF create, update and delete trio, all sharing one guard.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsBtfDeleteRep TrsprtAdmRefContractEbicsBtfDelete(TrsprtAdmRefContractEbicsBtfDeleteReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("TrsprtAdmRefContractEbicsBtfDelete method has been called");

            }
            TrsprtAdmRefContractEbicsBtfDeleteRep oRep = new TrsprtAdmRefContractEbicsBtfDeleteRep();
            oRep.error = new Erreur();

            try
            {
                m_CheckUserRightForAdmRef();
                if ((!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_)) && (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_)))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strJSON = m_oJsonSerializer.Serialize(p_oReq);
                    // A non-"FRPCOM" profile skips this call, so the client receives a reply with
                    // an unfilled error and no deletion is requested.
                    string strJsonReturned = SendComRequest("contractebicsbtfdelete", true, strJSON); //widget name = TRSPRTADMCNTR
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsBtfDeleteRep>(strJsonReturned);
                }
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;

                if (Debug)
                {
                    Console.WriteLine("TrsprtAdmRefContractEbicsBtfDelete error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            // Returns either the deserialized remote reply or the locally built one carrying a
            // permission or exception error.
            return oRep;
        }
        

    }
}
