/*
 * Exposes administrative service operations for secure-communication settings (EBICS with OpenSSL,
 * SFTP, X.509 certificates and CRL options), and nearly all of them follow one pattern. Each
 * builds an empty reply with a fresh Erreur, calls m_CheckUserRightForAdmRef, then checks that
 * m_oLoggedUser holds the _RIGHT_TRANSPORT_ADMCONF_UPDATE_ function right, and returns a
 * permission error if it does not. When the TRSPRTADMCONF widget of the current web workgroup has
 * profile FRPCOM, the request is serialized to JSON with the shared m_oJsonSerializer and
 * forwarded through SendComRequest under a lowercase command name, and the JSON answer becomes the
 * reply. Exceptions are folded into the reply's error instead of propagating. The certificate
 * check alone works locally: it inspects the uploaded file and makes no remote call.
 */
using System;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using UMAPILib;
using UmapiEnums = UMAPILib.UmapiEnums;



namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region transport

        /// <summary>
        /// Forwards the request as command admconfcommsecureebicsopenssl and returns the remote
        /// reply. Every other forwarding operation here repeats these exact steps with its own
        /// command string and reply type, so a change to the pattern has to be made in each of
        /// them.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureEbicsOpenSSLRep TrsprtAdmConfCommSecureEbicsOpenSSL(TRANSPORT.TrsprtAdmConfCommSecureEbicsOpenSSLReq p_oReq)
        {
            // Trace output goes only to the console, and only while Debug is true.
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureEbicsOpenSSL method has been called");

            // The reply and its Erreur are created before the try block so that every exit path,
            // the catch included, has an object to fill. A reply returned without any failure
            // keeps error at its default field values.
            TRANSPORT.TrsprtAdmConfCommSecureEbicsOpenSSLRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureEbicsOpenSSLRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                // Runs before the rights test. An exception thrown here skips everything below and
                // is reported through the catch.
                m_CheckUserRightForAdmRef();
                // The right is held as a number and cast to the UMAPI functions enum for the
                // check.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    // On refusal the error number is the right's own value, so a caller can tell
                    // which right was missing, and nothing is serialized or sent.
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Both lookups use the dictionary indexer, so a missing workgroup entry or a
                // missing TRSPRTADMCONF widget throws KeyNotFoundException, which the catch turns
                // into an error reply. For any profile other than FRPCOM nothing is sent, and the
                // reply comes back with its empty error.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // The whole request object becomes the parameter list, so every serializable
                    // public member of the request type reaches the remote side.
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecureebicsopenssl", true, strRequestParamsList); ;
                    // Replaces the local reply entirely, so error now holds whatever the remote
                    // JSON carried, not the object created above. If Deserialize throws, the
                    // assignment never happens and the catch still writes into the original reply.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureEbicsOpenSSLRep>(rep);
                }
            }
            catch (Exception e)
            {
                // The exception's HResult and message are stored instead of rethrowing, so the
                // service caller always receives a reply object.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                // Stack traces are printed only in debug mode and are never placed in the reply.
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureEbicsOpenSSL error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }


        /// <summary>
        /// Forwards an EBICS removal as admconfcommsecureebicsdelete. It is gated by the same
        /// update right as the OpenSSL configuration call, so any user allowed to configure can
        /// also delete.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureEbicsDeleteRep TrsprtAdmConfCommSecureEbicsDelete(TRANSPORT.TrsprtAdmConfCommSecureEbicsDeleteReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureEbicsDelete method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureEbicsDeleteRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureEbicsDeleteRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                // An exception from this call skips both the rights test and the remote request
                // and is returned as an error reply.
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // A missing workgroup or widget entry throws and ends up in the error reply. A
                // profile other than FRPCOM returns an empty reply without contacting the remote
                // side.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecureebicsdelete", true, strRequestParamsList); ;
                    // Members absent from the remote JSON keep their default values, error
                    // included, so the returned error can be null if the answer omits it.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureEbicsDeleteRep>(rep);
                }
            }
            catch (Exception e)
            {
                // Only the number and message survive. The exception type is not kept in the
                // reply.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureEbicsDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards an SFTP settings update as admconfcommsecuresftpupdate and returns the remote
        /// answer, a permission error, or an error built from an exception.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureSftpUpdateRep TrsprtAdmConfCommSecureSftpUpdate(TRANSPORT.TrsprtAdmConfCommSecureSftpUpdateReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureSftpUpdate method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureSftpUpdateRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureSftpUpdateRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                // Must precede the rights test, as in every operation here, because its failure
                // goes straight to the catch.
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The profile read here is the per-workgroup one, so two workgroups can get
                // different behaviour for the same request.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    // Serialization happens inside the try, so a request that cannot be serialized
                    // is reported as an error reply instead of failing the service call.
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecuresftpupdate", true, strRequestParamsList); ;
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureSftpUpdateRep>(rep);
                }
            }
            catch (Exception e)
            {
                // The reply object written here is the one created at the top, because the remote
                // reply is assigned only after a successful deserialization.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureSftpUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards an SFTP configuration removal as admconfcommsecuresftpdelete after the same
        /// rights and profile checks as the update.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureSftpDeleteRep TrsprtAdmConfCommSecureSftpDelete(TRANSPORT.TrsprtAdmConfCommSecureSftpDeleteReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureSftpDelete method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureSftpDeleteRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureSftpDeleteRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    // The same permission number and message are used for every operation here, so
                    // a refusal does not say which command was attempted.
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    // The command string must match what the remote side expects. The method name
                    // is not used to derive it.
                    string rep = SendComRequest("admconfcommsecuresftpdelete", true, strRequestParamsList); ;
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureSftpDeleteRep>(rep);
                }
            }
            catch (Exception e)
            {
                // Dictionary, serializer and SendComRequest failures all end here with the same
                // handling.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureSftpDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }


        /// <summary>
        /// Asks the remote side for an SFTP thumbprint through admconfcommsecuresftpthumbprint.
        /// Although it only retrieves data, it still requires the update right like every operation
        /// here.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureSftpThumbprintRep TrsprtAdmConfCommSecureSftpThumbprint(TRANSPORT.TrsprtAdmConfCommSecureSftpThumbprintReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureSftpThumbprint method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureSftpThumbprintRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureSftpThumbprintRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // With a profile other than FRPCOM, no thumbprint is fetched and the reply keeps
                // its default fields.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecuresftpthumbprint", true, strRequestParamsList); ;
                    // Whatever the remote side returns as the thumbprint is passed through
                    // unchanged.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureSftpThumbprintRep>(rep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureSftpThumbprint error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        //From this point will start the  TrsprtAdmConfCommSecureX509 commands and responses

        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509AutoSignedGenerateRep TrsprtAdmConfCommSecureX509AutoSignedGenerate(TRANSPORT.TrsprtAdmConfCommSecureX509AutoSignedGenerateReq p_oReq)
        {
            // Forwards admconfcommsecurex509autosignedgenerate to the remote side. Like the
            // others, it returns early with a permission error when the update right is missing.
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509AutoSignedGenerate method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509AutoSignedGenerateRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509AutoSignedGenerateRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The request is forwarded only under profile FRPCOM; otherwise the reply is
                // returned unchanged.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509autosignedgenerate", true, strRequestParamsList); ;
                    // The reply's content is whatever the remote side sends back; nothing is
                    // produced locally.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509AutoSignedGenerateRep>(rep);
                }
            }
            catch (Exception e)
            {
                // A remote or parsing failure is reported with the exception's HResult as the
                // error number.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509AutoSignedGenerate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }


        /// <summary>
        /// Decides locally whether an uploaded certificate needs a password. It skips both the
        /// profile test and SendComRequest, so it answers the same way whatever the workgroup
        /// profile is.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertCheckRep TrsprtAdmConfCommSecureX509InsertCertCheck(TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertCheckReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509InsertCertCheck method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertCheckRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertCheckRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                // The rights check still runs first, so an unauthorised caller gets the permission
                // error and the uploaded content is never decoded.
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                //Now we should find whether this certificate requires a password or not.
                //This can be found by checking the format of the certificate. PFX for passwords and CER for non.
                // PFX = 3, CER = 1


                var certType = System.Security.Cryptography.X509Certificates.X509Certificate2.GetCertContentType(Convert.FromBase64String(p_oReq.filecontent));

                // filecontent must be Base64. A null value or malformed text makes
                // Convert.FromBase64String throw, and the reply then carries that exception's
                // HResult and message with askpwd left unset. Only Pfx content gives "1"; any
                // other detected content type gives "0". For example, a DER certificate file is
                // classified as Cert and gets "0".
                var certNeedsPassword = certType == System.Security.Cryptography.X509Certificates.X509ContentType.Pfx ? "1" : "0";

                // The reply carries only this flag and the empty error. Nothing from the
                // certificate is stored or sent anywhere by this call.
                oRep.askpwd = certNeedsPassword;

            }
            catch (Exception e)
            {
                // Decoding and content-type detection failures land here, so a bad upload yields
                // an error reply instead of a flag.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509InsertCertCheck error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }



        /// <summary>
        /// Forwards the certificate import as admconfcommsecurex509insertcertimport. The whole
        /// request, file content included, is serialized into the parameter JSON.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertImportRep TrsprtAdmConfCommSecureX509InsertCertImport(TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertImportReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509InsertCertImport method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertImportRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertImportRep();
            oRep.error = new TRANSPORT.Erreur();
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
                    // The Base64 content is passed on as it came; unlike the check call, nothing
                    // here decodes or inspects it.
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509insertcertimport", true, strRequestParamsList); ;
                    // The import result comes entirely from the remote JSON answer.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509InsertCertImportRep>(rep);
                }
            }
            catch (Exception e)
            {
                // Import failures thrown locally are reported the same way as in the other
                // operations.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509InsertCertImport error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards admconfcommsecurex509requestgenerate to the remote side and returns its parsed
        /// answer, after the shared rights and profile checks.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509RequestGenerateRep TrsprtAdmConfCommSecureX509RequestGenerate(TRANSPORT.TrsprtAdmConfCommSecureX509RequestGenerateReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509RequestGenerate method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509RequestGenerateRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509RequestGenerateRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Outside the FRPCOM profile the request is not forwarded, and the reply carries
                // no generated data.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509requestgenerate", true, strRequestParamsList); ;
                    // The reply type must match the remote JSON shape. Unmatched members are left
                    // at their defaults.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509RequestGenerateRep>(rep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509RequestGenerate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards certificate removal as admconfcommsecurex509certdelete, gated by the same
        /// update right as import and generation.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509CertDeleteRep TrsprtAdmConfCommSecureX509CertDelete(TRANSPORT.TrsprtAdmConfCommSecureX509CertDeleteReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509CertDelete method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509CertDeleteRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509CertDeleteRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // A missing dictionary key raises an exception here, which becomes the error
                // reply.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509certdelete", true, strRequestParamsList); ;
                    // Whether the deletion took effect is known only from the remote answer
                    // deserialized here.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509CertDeleteRep>(rep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509CertDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }


        /// <summary>
        /// Forwards admconfcommsecurex509certvalidate and returns the remote verdict. Nothing in
        /// the certificate is examined locally.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509CertValidateRep TrsprtAdmConfCommSecureX509CertValidate(TRANSPORT.TrsprtAdmConfCommSecureX509CertValidateReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509CertValidate method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509CertValidateRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509CertValidateRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The profile is looked up on each call, so a profile change between calls applies
                // to the next request.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509certvalidate", true, strRequestParamsList); ;
                    // The validation outcome is whatever the remote JSON contains.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509CertValidateRep>(rep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509CertValidate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards admconfcommsecurex509certview to fetch certificate details. Although it only
        /// reads, it is gated by the update right.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509CertViewRep TrsprtAdmConfCommSecureX509CertView(TRANSPORT.TrsprtAdmConfCommSecureX509CertViewReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509CertView method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509CertViewRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509CertViewRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Under any profile other than FRPCOM, the view reply is returned with default
                // fields.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509certview", true, strRequestParamsList); ;
                    // The certificate details come back only through this deserialized remote
                    // answer.
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509CertViewRep>(rep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509CertView error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards CRL option creation as admconfcommsecurex509optionscrlcreate after the shared
        /// rights and profile checks.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlCreateRep TrsprtAdmConfCommSecureX509OptionsCrlCreate(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlCreateReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsCrlCreate method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlCreateRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlCreateRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The same widget key, TRSPRTADMCONF, decides forwarding for every operation here,
                // so one profile setting governs all of them.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509optionscrlcreate", true, strRequestParamsList); ;
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlCreateRep>(rep);
                }
            }
            catch (Exception e)
            {
                // Errors from the creation path are reported through the reply and never thrown to
                // the service caller.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsCrlCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards a CRL option update as admconfcommsecurex509optionscrlupdate, in the same way
        /// as creation.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateRep TrsprtAdmConfCommSecureX509OptionsCrlUpdate(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsCrlUpdate method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateRep();
            oRep.error = new TRANSPORT.Erreur();
            try
            {
                m_CheckUserRightForAdmRef();
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMCONF_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMCONF_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // With no FRPCOM profile, nothing is forwarded and the reply keeps its empty
                // error.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCONF"].Profile == "FRPCOM")
                {
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    string rep = SendComRequest("admconfcommsecurex509optionscrlupdate", true, strRequestParamsList); ;
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlUpdateRep>(rep);
                }
            }
            catch (Exception e)
            {
                // The number here is an exception HResult, unlike the permission branch, where the
                // right's own value is used.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsCrlUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            return oRep;
        }

        /// <summary>
        /// Forwards CRL option removal as admconfcommsecurex509optionscrldelete. It completes the
        /// create, update and delete set, all gated by one right.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTagAttribute(DisallowAutoGen = false, Tag = "DTS - TRANSPORT")]
        public TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlDeleteRep TrsprtAdmConfCommSecureX509OptionsCrlDelete(TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlDeleteReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsCrlDelete method has been called");

            TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlDeleteRep oRep = new TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlDeleteRep();
            oRep.error = new TRANSPORT.Erreur();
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
                    string strRequestParamsList = m_oJsonSerializer.Serialize(p_oReq);

                    // The command name is the only thing that distinguishes this request from the
                    // other CRL operations on the way to SendComRequest.
                    string rep = SendComRequest("admconfcommsecurex509optionscrldelete", true, strRequestParamsList); ;
                    oRep = m_oJsonSerializer.Deserialize<TRANSPORT.TrsprtAdmConfCommSecureX509OptionsCrlDeleteRep>(rep);
                }
            }
            catch (Exception e)
            {
                // The reply already has its Erreur from the top of the method, so writing into it
                // here cannot hit a null error.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug == true)
                    Console.WriteLine("TrsprtAdmConfCommSecureX509OptionsCrlDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

            }
            // Returns the remote reply, the permission error, the exception details, or the
            // untouched empty reply when the profile is not FRPCOM.
            return oRep;
        }





        #endregion

    }
}
