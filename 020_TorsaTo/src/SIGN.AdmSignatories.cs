/*
 * Serves the signature administration operations as WCF methods: signatory groups, signatories and
 * tenants, monitoring parameters, logs, history, history edits, purge settings and product log
 * information. Each method follows the same path: an optional console trace, an empty reply
 * holding a fresh Erreur, a rights check through IsAllowedTo, serialization of the request with
 * the shared m_oJsonSerializer, a call to SendSignRequest with an operation name and the
 * /PDSADMIN/ path, and deserialization of the returned string into the reply type. Methods without
 * a request send an empty string as the body. An exception thrown inside the try is not rethrown;
 * its HResult and Message are copied into the reply's error, so the failure reaches the caller
 * inside the reply. The shared state is Debug and m_oJsonSerializer, and only
 * SignAdmEditHistoryGet changes the serializer, by raising MaxJsonLength for one oversized reply.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Web;
using System.Web.Script.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;
using System.IO.Compression;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;


using UMAPILib;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        /// <summary>
        /// Fetches the data of one signatory group. The SwaggerWcfTag attribute lists the operation
        /// under "DTS - SIGN" in the Swagger description that SwaggerWcf builds, and every method
        /// here carries the same tag. Access is checked in the SIGNADMSIGNATORY area against the
        /// group details right and the group update right together. The request then goes out
        /// unchanged as JSON under the operation name signatorygrpgetdata.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryGrpGetDataRep SignAdmSignatoryGrpGetData(PDSADMIN.SignatoryGrpGetDataReq p_oReq)
        {
            // Debug only gates console tracing; no reply field and no control path depends on it.
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryGrpGetData method has been called");
            }

            // The reply is built before the try so that both the rights check and the catch block
            // have an object to write into.
            PDSADMIN.SignatoryGrpGetDataRep l_oRetRep = new PDSADMIN.SignatoryGrpGetDataRep();
            // A fresh Erreur is attached at once because IsAllowedTo and the catch block both
            // write into l_oRetRep.error and expect it to exist.
            l_oRetRep.error = new Erreur();

            try
            {
                // IsAllowedTo gets the reply's error object. When it returns false the reply is
                // sent back at once and the back end is never called, so whatever IsAllowedTo left
                // in error is all the caller sees.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_DETAILS_,
                                 _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_UPDATE_))
                {
                    return l_oRetRep;
                }

                // Serialization sits inside the try, so a request the serializer cannot handle
                // ends in the catch and is reported through error instead of being thrown to the
                // WCF layer.
                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // SendSignRequest receives the operation name, the JSON body and the /PDSADMIN/
                // path segment, and its string result is parsed as the reply JSON on the next
                // line.
                var l_sRetString = SendSignRequest("signatorygrpgetdata", l_oString, "/PDSADMIN/");
                // The parsed object replaces the locally built reply outright, so on success the
                // error field is whatever the returned JSON holds, not the Erreur created above.
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryGrpGetDataRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // If Serialize, SendSignRequest or Deserialize throws, the replacement above never
                // ran, so l_oRetRep is still the local reply and its Erreur takes the integer
                // HResult of the exception.
                l_oRetRep.error.number = e.HResult;
                // Only the message text reaches the caller; the stack trace goes to the console
                // alone.
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    // The trace prints HResult, Message and StackTrace in brackets, so an empty
                    // message still shows up as [] in the output.
                    Console.WriteLine(
                        "SignAdmSignatoryGrpGetData error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            // Reached both after success and after a caught exception; a refused rights check has
            // already returned earlier.
            return l_oRetRep;
        }

        /// <summary>
        /// Lists signatory groups. Only the group setup access right of SIGNADMSIGNATORY is
        /// checked, which is a narrower requirement than the details or update rights used to fetch
        /// a single group.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryGrpListRep SignAdmSignatoryGrpList(PDSADMIN.SignatoryGrpListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryGrpList method has been called");
            }

            PDSADMIN.SignatoryGrpListRep l_oRetRep = new PDSADMIN.SignatoryGrpListRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // A single right is passed here, so the outcome depends on that one right alone;
                // on refusal the reply keeps its local Erreur as IsAllowedTo left it.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_ACCESS_))
                {
                    return l_oRetRep;
                }

                // The list request is serialized whole, so any filter or paging fields it holds
                // reach the back end as they are.
                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // The operation name signatorygrplist selects the back-end handler; the path
                // segment is the same /PDSADMIN/ used by every method in this class.
                var l_sRetString = SendSignRequest("signatorygrplist", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryGrpListRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // The error code is the exception's HResult, for example a failed parse of the
                // returned string yields that parse exception's code and message here.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryGrpList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Lists tenants for signatory administration and takes no request. It is open to callers
        /// holding either the signatory setup access right or the group setup access right, so both
        /// the signatory screens and the group screens can use it.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.AdmSignatoryTenantListRep SignAdmSignatoryTenantList()
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryTenantList method has been called");
            }

            PDSADMIN.AdmSignatoryTenantListRep l_oRetRep = new PDSADMIN.AdmSignatoryTenantListRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // Because of the && and short-circuit evaluation, the early return happens only
                // when both checks fail. If the first check passes, the second is never called.
                // Both calls receive the same error object, so after a double refusal the error
                // holds what the second call left.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_ACCESS_)
                    &&
                    !IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_ACCESS_))
                {
                    return l_oRetRep;
                }

                // With no request object there is nothing to serialize, so an empty string is sent
                // as the body under signatorytenantlist.
                var l_sRetString = SendSignRequest("signatorytenantlist", "", "/PDSADMIN/");
                // The returned string is parsed straight into the tenant list reply, replacing the
                // local one.
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.AdmSignatoryTenantListRep>(l_sRetString);
            }
            catch (Exception e)
            {
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryTenantList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Lists signatories. It requires the signatory setup access right, which differs from the
        /// group setup access right used by SignAdmSignatoryGrpList.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryListRep SignAdmSignatoryList(PDSADMIN.SignatoryListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryList method has been called");
            }

            PDSADMIN.SignatoryListRep l_oRetRep = new PDSADMIN.SignatoryListRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // A refusal returns before the request is serialized, so a refused call never
                // touches the serializer or the back end.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_ACCESS_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // The operation name signatorylist goes to SendSignRequest along with the
                // serialized filter request.
                var l_sRetString = SendSignRequest("signatorylist", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryListRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // A failure anywhere in the try, whether in serialization, transport or parsing,
                // lands here and is reported through the same two error fields.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }


        /// <summary>
        /// Returns the reference data used when editing signatories and takes no request. The check
        /// mixes one signatory right, setup details, with two group rights, update and create, all
        /// passed to a single IsAllowedTo call.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryDataRep SignAdmSignatoryData()
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryData method has been called");
            }

            PDSADMIN.SignatoryDataRep l_oRetRep = new PDSADMIN.SignatoryDataRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // Three rights are handed to IsAllowedTo in one call. How they combine is decided
                // inside IsAllowedTo, unlike SignAdmSignatoryTenantList, which combines two
                // separate calls with &&.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_DETAILS_,
                                 _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_UPDATE_,
                                 _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_CREATE_))
                {
                    return l_oRetRep;
                }

                // The body is empty because the method has no request parameter; signatorydata is
                // the operation name.
                var l_sRetString = SendSignRequest("signatorydata", "", "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryDataRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // If the rights check itself throws, the exception is caught here too, since the
                // check runs inside the try.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryData error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Fetches one signatory's data. It checks the signatory update and details rights
        /// together, mirroring the group version, which pairs the group details and group update
        /// rights.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryGetDataRep SignAdmSignatoryGetData(PDSADMIN.SignatoryGetDataReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryGetData method has been called");
            }

            PDSADMIN.SignatoryGetDataRep l_oRetRep = new PDSADMIN.SignatoryGetDataRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // Both rights are passed in one call, so a caller who can update but not view
                // details, or the reverse, gets whatever IsAllowedTo decides for that mix.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_UPDATE_,
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_DETAILS_))
                {
                    return l_oRetRep;
                }

                // The request, presumably identifying the signatory, is forwarded whole as JSON;
                // no field is checked or changed on this side.
                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // signatorygetdata is the operation name for the single-signatory fetch.
                var l_sRetString = SendSignRequest("signatorygetdata", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryGetDataRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // On failure the caller still gets a SignatoryGetDataRep, with its data fields
                // left as the constructor set them and only error filled.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryGetData error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Sends an edited signatory to the back end. Only the signatory setup update right is
        /// required, and the request is passed through as JSON without any check on this side.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryUpdateRep SignAdmSignatoryUpdate(PDSADMIN.SignatoryUpdateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryUpdate method has been called");
            }

            PDSADMIN.SignatoryUpdateRep l_oRetRep = new PDSADMIN.SignatoryUpdateRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The update right alone gates this call; the details right is not required for
                // it.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_UPDATE_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // signatoryupdate carries the whole edited signatory as JSON; the reply type
                // reports the outcome.
                var l_sRetString = SendSignRequest("signatoryupdate", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryUpdateRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // A transport or parse failure is reported here, so the caller cannot tell from
                // the reply type alone whether the back end applied the update before the failure.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryUpdate error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Creates a signatory from the request. It requires the signatory setup create right and
        /// follows the same serialize, send and parse path as update.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryCreateRep SignAdmSignatoryCreate(PDSADMIN.SignatoryCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryCreate method has been called");
            }

            PDSADMIN.SignatoryCreateRep l_oRetRep = new PDSADMIN.SignatoryCreateRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // Create has its own right, separate from update, so granting one does not grant
                // the other.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_CREATE_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // signatorycreate is the operation name; the created data, if any, comes back only
                // through the parsed reply.
                var l_sRetString = SendSignRequest("signatorycreate", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryCreateRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // Any exception becomes the reply's error, so a failed create is never thrown to
                // the WCF caller.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryCreate error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Deletes signatories named in the request. It requires the signatory setup delete right
        /// and otherwise follows the shared path.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SignatoryDeleteRep SignAdmSignatoryDelete(PDSADMIN.SignatoryDeleteReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSignatoryDelete method has been called");
            }

            PDSADMIN.SignatoryDeleteRep l_oRetRep = new PDSADMIN.SignatoryDeleteRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The delete right is checked before anything is serialized, so a refused caller's
                // request never leaves this method.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMSIGNATORY",
                                 _RIGHT_SIGNATURE_ADM_SIGNATORY_SETUP_DELETE_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // signatorydelete is the operation name; the request JSON tells the back end what
                // to remove.
                var l_sRetString = SendSignRequest("signatorydelete", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryDeleteRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // A failure after the request was sent, such as an unparsable reply, is reported
                // the same way as one before it.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSignatoryDelete error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }



        /// <summary>
        /// Reads the monitoring parameters and takes no request. Access is checked in the
        /// SIGNADMCONF area, not the signatory areas used above.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.MonitorParamListRep SignAdmMonitorParamList()
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmMonitorParamList method has been called");
            }

            PDSADMIN.MonitorParamListRep l_oRetRep = new PDSADMIN.MonitorParamListRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The monitor access right of SIGNADMCONF gates reading; saving uses a separate
                // update right in SignAdmSaveMonitorParamList.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMCONF",
                                 _RIGHT_SIGNATURE_ADM_CONF_ACCESS_MONITOR_))
                {
                    return l_oRetRep;
                }

                // An empty body is sent under monparamlist because there is nothing to filter on.
                var l_sRetString = SendSignRequest("monparamlist", "", "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.MonitorParamListRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // The reply keeps its local Erreur here, since the parsed reply never replaced it.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmMonitorParamList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Saves the monitoring parameters. It needs the SIGNADMCONF monitor update right and
        /// returns the generic SaveRep, the same reply type used by the log, history and purge save
        /// or delete calls.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSaveMonitorParamList(PDSADMIN.SaveMonitorParamListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSaveMonitorParamList method has been called");
            }

            PDSADMIN.SaveRep l_oRetRep = new PDSADMIN.SaveRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // Read and write are separate rights, so a caller able to list monitor parameters
                // may still be refused here.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMCONF",
                                 _RIGHT_SIGNATURE_ADM_CONF_UPDATE_MONITOR_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // savemonparamlist receives the full parameter list as JSON.
                var l_sRetString = SendSignRequest("savemonparamlist", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // The exception's code and message go into the SaveRep error, the only field this
                // method fills itself.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSaveMonitorParamList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Lists log entries under the SIGNADMLOG area with the log access right; the request JSON
        /// is forwarded as is.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.LogListRep SignAdmLogList(PDSADMIN.LogListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmLogList method has been called");
            }

            PDSADMIN.LogListRep l_oRetRep = new PDSADMIN.LogListRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // This is the same area and right used by SignAdmLogFilters, so one grant opens
                // both the list and its filter values.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMLOG",
                                 _RIGHT_SIGNATURE_ADM_LOG_ACCESS_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // loglist is the operation name; filters chosen in the request are applied by the
                // back end, not here.
                var l_sRetString = SendSignRequest("loglist", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.LogListRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // On failure the LogListRep returned holds no entries set here, only the error
                // code and message.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmLogList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }
        
        /// <summary>
        /// Fetches the filter choices for the log list. It needs no request and shares the
        /// HstLogFiltersRep reply type with SignAdmHistoryFilters.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.HstLogFiltersRep SignAdmLogFilters()
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmLogFilters method has been called");
            }

            PDSADMIN.HstLogFiltersRep l_oRetRep = new PDSADMIN.HstLogFiltersRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The check matches SignAdmLogList exactly, so a caller who can list logs can also
                // fetch their filters.
                if (!IsAllowedTo(l_oRetRep.error,
                                 "SIGNADMLOG",
                                 _RIGHT_SIGNATURE_ADM_LOG_ACCESS_))
                {
                    return l_oRetRep;
                }

                // logfilters is sent with an empty body.
                var l_sRetString = SendSignRequest("logfilters", "", "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.HstLogFiltersRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // Both filter methods report failures identically, since they share the reply type
                // and the catch body.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmLogFilters error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Deletes log entries. It needs the SIGNADMLOG delete right and returns a SaveRep.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmDeleteLogList(PDSADMIN.DeleteLogListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmDeleteLogList method has been called");
            }

            PDSADMIN.SaveRep l_oRetRep = new PDSADMIN.SaveRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // Deleting logs has its own right, separate from viewing them.
                if (!IsAllowedTo(l_oRetRep.error, "SIGNADMLOG", _RIGHT_SIGNATURE_ADM_LOG_DELETE_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // dellog receives the request JSON that selects the entries to delete.
                var l_sRetString = SendSignRequest("dellog", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // The exception details replace nothing else in the SaveRep; any result fields
                // stay as constructed.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmDeleteLogList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Lists history entries under the SIGNADMHST area with the history access right; this is
        /// the history counterpart of SignAdmLogList.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.HstListRep SignAdmHistoryList(PDSADMIN.HstListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmHistoryList method has been called");
            }

            PDSADMIN.HstListRep l_oRetRep = new PDSADMIN.HstListRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // SIGNADMHST is the area for every history method here, and for purge when the
                // type is not "log".
                if (!IsAllowedTo(l_oRetRep.error, "SIGNADMHST", _RIGHT_SIGNATURE_ADM_HST_ACCESS_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // hstlist is the operation name for the history list.
                var l_sRetString = SendSignRequest("hstlist", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.HstListRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // Error handling is identical to the log list, so callers can treat both replies
                // the same way.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmHistoryList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Fetches the filter choices for the history list and parses them into HstLogFiltersRep,
        /// the same type as the log filters.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.HstLogFiltersRep SignAdmHistoryFilters()
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmHistoryFilters method has been called");
            }

            PDSADMIN.HstLogFiltersRep l_oRetRep = new PDSADMIN.HstLogFiltersRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The same right as SignAdmHistoryList, so listing history and fetching its
                // filters are granted together.
                if (!IsAllowedTo(l_oRetRep.error, "SIGNADMHST", _RIGHT_SIGNATURE_ADM_HST_ACCESS_))
                {
                    return l_oRetRep;
                }

                // hstfilters differs from logfilters only in the operation name; the body is empty
                // here as well.
                var l_sRetString = SendSignRequest("hstfilters", "", "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.HstLogFiltersRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // A failure is reported in the shared filter reply type.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmHistoryFilters error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Deletes history entries. It needs the SIGNADMHST delete right and returns a SaveRep.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmDeleteHistoryList(PDSADMIN.DeleteHistoryListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmDeleteHistoryList method has been called");
            }

            PDSADMIN.SaveRep l_oRetRep = new PDSADMIN.SaveRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The delete right is separate from the access right used to list history.
                if (!IsAllowedTo(l_oRetRep.error, "SIGNADMHST", _RIGHT_SIGNATURE_ADM_HST_DELETE_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // delhst receives the serialized request that selects the entries.
                var l_sRetString = SendSignRequest("delhst", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // A failed delete is reported only through error; nothing is retried here.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmDeleteHistoryList error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Starts an edit of history data and takes no request. It shares the SIGNADMHST edit right
        /// with SignAdmEditHistoryGet, and its reply is parsed into EditCreateRep.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.EditCreateRep SignAdmEditHistoryCreate()
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmEditHistoryCreate method has been called");
            }

            PDSADMIN.EditCreateRep l_oRetRep = new PDSADMIN.EditCreateRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // One edit right covers both creating an edit and fetching it.
                if (!IsAllowedTo(l_oRetRep.error, "SIGNADMHST", _RIGHT_SIGNATURE_ADM_HST_EDIT_))
                {
                    return l_oRetRep;
                }

                // edithstcreate is sent with an empty body; any identifier needed later comes back
                // inside EditCreateRep.
                var l_sRetString = SendSignRequest("edithstcreate", "", "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.EditCreateRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // A failure here leaves the caller without whatever the back end would have
                // returned for a later SignAdmEditHistoryGet call.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmEditHistoryCreate error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Fetches the result of a history edit. Unlike every other method here, it adapts the
        /// shared serializer to the size of the returned text before parsing it.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.EditGetRep SignAdmEditHistoryGet(PDSADMIN.EditGetReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmEditHistoryGet method has been called");
            }

            PDSADMIN.EditGetRep l_oRetRep = new PDSADMIN.EditGetRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // This is the same edit right checked by SignAdmEditHistoryCreate.
                if (!IsAllowedTo(l_oRetRep.error, "SIGNADMHST", _RIGHT_SIGNATURE_ADM_HST_EDIT_))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // The string returned under edithstget can be longer than the serializer's normal
                // limit, which the following steps handle.
                var l_sRetString = SendSignRequest("edithstget", l_oString, "/PDSADMIN/");

                // MaxJsonLength is compared with the character count of the returned string.
                int l_iLen = l_sRetString.Length; 
                // The current limit is saved so it can be put back after parsing.
                int l_iOld = m_oJsonSerializer.MaxJsonLength;
                // The limit is raised to int.MaxValue only when the text is longer than it. For
                // example, with a limit of 2,000,000 and a 5,000,000-character reply the limit is
                // lifted for this parse; a 1,000,000-character reply leaves it unchanged.
                if (l_iLen > l_iOld)
                    m_oJsonSerializer.MaxJsonLength = int.MaxValue;

                // Without the raised limit, a reply longer than MaxJsonLength makes
                // JavaScriptSerializer throw instead of parsing.
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.EditGetRep>(l_sRetString);

                // The saved limit is restored so other methods using the same m_oJsonSerializer
                // field go back to the usual bound.
                m_oJsonSerializer.MaxJsonLength = l_iOld;
            }
            catch (Exception e)
            {
                // When parsing fails, the code and message are set on the local reply, as in the
                // other methods.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmEditHistoryGet error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Reads purge parameters for either the logs or the history. The request's type field
        /// decides which area and access right are checked, and the request then goes out under
        /// getpurgeprm.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.PurgeParamRep SignAdmGetPurgeParam(PDSADMIN.PurgeParamReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmGetPurgeParam method has been called");
            }

            PDSADMIN.PurgeParamRep l_oRetRep = new PDSADMIN.PurgeParamRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The comparison is exact and case-sensitive: only "log" selects the log side. Any
                // other value, including null, selects history, and a null p_oReq throws here and
                // ends in the catch.
                var l_bLog = (p_oReq.type == "log");

                // For example, type "log" gives the log purge access right, while "hst" or an
                // empty string gives the history purge access right.
                int l_iRight = (l_bLog 
                                ? _RIGHT_SIGNATURE_ADM_LOG_PURGE_ACCESS_ 
                                : _RIGHT_SIGNATURE_ADM_HST_PURGE_ACCESS_);

                // The area string follows the same test, so the right and the area always come
                // from the same branch: SIGNADMLOG with the log right, or SIGNADMHST with the
                // history right.
                if (!IsAllowedTo(l_oRetRep.error,
                                 (l_bLog ? "SIGNADMLOG" : "SIGNADMHST"),
                                 l_iRight))
                {
                    return l_oRetRep;
                }

                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // The whole request, including type, is forwarded, so the back end also receives
                // the log or history choice.
                var l_sRetString = SendSignRequest("getpurgeprm", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.PurgeParamRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // A failure is reported on PurgeParamRep just like the other methods.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmGetPurgeParam error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Saves purge parameters, using the same type test as SignAdmGetPurgeParam but with the
        /// purge update rights instead of the access rights.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSavePurgeParam(PDSADMIN.SavePurgeParamReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmSavePurgeParam method has been called");
            }

            PDSADMIN.SaveRep l_oRetRep = new PDSADMIN.SaveRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // As in the read method, only an exact "log" selects logs, and every other value
                // selects history.
                var l_bLog = (p_oReq.type == "log");

                // For example, type "log" needs the log purge update right, and anything else
                // needs the history purge update right.
                int l_iRight = (l_bLog
                                ? _RIGHT_SIGNATURE_ADM_LOG_PURGE_UPDATE_
                                : _RIGHT_SIGNATURE_ADM_HST_PURGE_UPDATE_);

                // Area and right again come from the same branch, so the check never pairs the log
                // area with a history right.
                if (!IsAllowedTo(l_oRetRep.error,
                                 (l_bLog ? "SIGNADMLOG" : "SIGNADMHST"),
                                 l_iRight))
                {
                    return l_oRetRep;
                }
                var l_oString = m_oJsonSerializer.Serialize(p_oReq);
                // savepurgeprm receives the full request, type included.
                var l_sRetString = SendSignRequest("savepurgeprm", l_oString, "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // The SaveRep carries the exception code and message when saving fails.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmSavePurgeParam error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }

        /// <summary>
        /// Fetches information about product log files and takes no request. It is gated by the
        /// SIGNADMLOG log files right, which is separate from the log access right used for log
        /// entries.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - SIGN")]
        public PDSADMIN.ProductLogInfoRep SignAdmProductLogInfo()
        {
            if (Debug)
            {
                Console.WriteLine("SignAdmProductLogInfo method has been called");
            }

            PDSADMIN.ProductLogInfoRep l_oRetRep = new PDSADMIN.ProductLogInfoRep();
            l_oRetRep.error = new Erreur();

            try
            {
                // The log files right is distinct from the log entry rights above, so access to
                // one does not imply access to the other.
                if (!IsAllowedTo(l_oRetRep.error, "SIGNADMLOG", _RIGHT_SIGNATURE_ADM_LOG_FILES_))
                {
                    return l_oRetRep;
                }

                // admprodloginfo is sent with an empty body.
                var l_sRetString = SendSignRequest("admprodloginfo", "", "/PDSADMIN/");
                l_oRetRep = m_oJsonSerializer.Deserialize<PDSADMIN.ProductLogInfoRep>(l_sRetString);
            }
            catch (Exception e)
            {
                // As in every method here, the failure is turned into the reply's error rather
                // than thrown.
                l_oRetRep.error.number = e.HResult;
                l_oRetRep.error.description = e.Message;

                if (Debug)
                {
                    Console.WriteLine(
                        "SignAdmProductLogInfo error : HResult = ["
                        + e.HResult.ToString()
                        + "] ,Message = ["
                        + e.Message
                        + "], StackTrace = ["
                        + e.StackTrace
                        + "]"
                    );
                }
            }

            return l_oRetRep;
        }
    }
}
