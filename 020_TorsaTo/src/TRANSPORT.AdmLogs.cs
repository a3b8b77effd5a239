/*
 * Exposes the transport administration operations of the TRANSPORT service, each one a thin relay
 * between the web caller and a backend reached through SendComRequest. Every method follows the
 * same sequence: build an empty reply holding a fresh Erreur, check a right group and right code
 * through IsAllowedTo, serialize the request to JSON, send it under a short command name, and
 * deserialize the JSON answer into the reply type. A refused rights check returns the empty reply
 * early, so no command is sent for it. Any exception thrown along the way is caught and turned
 * into an error number and message on the reply instead of propagating to the caller. The methods
 * share only the serializer, the Debug flag and the helpers of the partial class, and none of them
 * relies on another being called first.
 */
using SwaggerWcf.Attributes;
using System;
using TorsaTo.BCPADMIN;

namespace TorsaTo
{
    //**********************************************************************************************************************
    // TRANSPORT ADMIN SERVICES
    //**********************************************************************************************************************

    /// <summary>
    /// Namespace for SCDTSServer.
    /// Implementation of the TRANSPORT class: MPA BCP Admin Services
    /// @package  DTSServer
    /// @version  DTS 2.6 20200417
    /// @access   public
    /// @category Class
    /// </summary>
    public partial class TRANSPORT : ITRANSPORT
    {
        //Check interface directories
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public InterfaceDirectoryValidRep TrsprtAdmInterfaceDirectoryValidReq(InterfaceDirectoryValidReq p_oReq)
        {
            // Console tracing happens only when Debug is true; with Debug false this method itself
            // writes nothing to the console, not even on failure.
            if (Debug) Console.WriteLine("TrsprtAdmInterfaceDirectoryValidReq method has been called");
            InterfaceDirectoryValidRep oRep = new InterfaceDirectoryValidRep();
            // The error object is created before the try block so that both the early return after
            // a refused right and the catch handler have a non-null Erreur to write into;
            // IsAllowedTo receives this same instance.
            oRep.error = new Erreur();

            try
            {
                // The six generation rights are passed together as one array, and the arguments
                // are identical to those guarding TrsprtAdmInterfaceGenerate, so directory
                // validation and generation are gated the same way; editing one list without the
                // other would make the two operations diverge.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMINTF", new int[]
                {
                    _RIGHT_TRANSPORT_ADMINTF_CNCI_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_FLUX5_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_RAPLCR_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_RAP_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_TRESO_GENERATE_
                }))
                {
                    // When the check fails the reply goes back as built above: nothing is
                    // serialized or sent, and the only content is whatever IsAllowedTo put into
                    // oRep.error.
                    return oRep;
                }

                // The incoming request object is forwarded as JSON without any field being
                // inspected or validated in this method.
                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The command name selects the backend operation; the answer string is then parsed
                // as an InterfaceDirectoryValidRep with no check of which command produced it, so
                // the name and the reply type must stay matched.
                string strJsonRep = SendComRequest("intfdirvalid", true, strJsonReq);
                // Deserialization replaces oRep with a new object, so on success the Erreur
                // created above is discarded and the error fields the caller sees are whatever the
                // backend JSON carried.
                oRep = m_oJsonSerializer.Deserialize<InterfaceDirectoryValidRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                // Exceptions from the rights check, serialization, the send or the parse all land
                // here; because oRep is only reassigned after a successful parse, it is still the
                // object built at the start, so its error receives the values. Example: a parse
                // failure leaves the reply with no payload and error.number equal to that
                // exception's HResult.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                // The stack trace appears only in this console line and is never copied into the
                // reply returned to the caller.
                if (Debug) Console.WriteLine("TrsprtAdmInterfaceDirectoryValidReq error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // This single return serves both the successful path and the caught-failure path.
            return oRep;
        }

        //generate Treso, Rap, Cnci, Sepa, Flux5, Raplcr interfaces
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public InterfaceGenerateRep TrsprtAdmInterfaceGenerate(InterfaceGenerateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmInterfaceGenerate method has been called");
            InterfaceGenerateRep oRep = new InterfaceGenerateRep();
            oRep.error = new Erreur();

            try
            {
                // Same right group and same six rights as the directory validation above.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMINTF", new int[]
                {
                    _RIGHT_TRANSPORT_ADMINTF_CNCI_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_FLUX5_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_RAPLCR_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_RAP_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_SEPAMAIL_GENERATE_
                    , _RIGHT_TRANSPORT_ADMINTF_TRESO_GENERATE_
                }))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The generation command receives the whole request unchanged, whichever
                // interfaces it names; this method does not filter them against the rights just
                // checked.
                string strJsonRep = SendComRequest("intfgen", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<InterfaceGenerateRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                // As in every method here, the HResult and message of any failure are reported
                // through the reply and the exception is not rethrown.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmInterfaceGenerate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get a part of transaction history
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public HstListRep TrsprtAdmHstList(HstListReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmHstList method has been called");
            HstListRep oRep = new HstListRep();
            oRep.error = new Erreur();

            try
            {
                // Reading history needs only the history access right in the TRSPRTADMHST group;
                // the EBICS info and trace file reads below use this exact check, while purging
                // uses a separate purge right.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMHST", _RIGHT_TRANSPORT_ADM_HST_ACCESS_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The history slice to return is described entirely by the serialized request;
                // paging or filtering values are passed through untouched.
                string strJsonRep = SendComRequest("admhstlist", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<HstListRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmHstList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get the transactions history filters
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmHistoryFiltersRep TrsprtAdmHistoryFilters()
        {
            // Like the other parameterless methods, this one has no request to log or forward.
            if (Debug) Console.WriteLine("TrsprtAdmHistoryFilters method has been called");
            AdmHistoryFiltersRep oRep = new AdmHistoryFiltersRep();
            oRep.error = new Erreur();

            try
            {
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMHST", _RIGHT_TRANSPORT_ADM_HST_ACCESS_))
                {
                    return oRep;
                }

                // There is no request body for this call, so the two-argument form of
                // SendComRequest is used and nothing is serialized.
                string strJsonRep = SendComRequest("admhstfilters", true);
                oRep = m_oJsonSerializer.Deserialize<AdmHistoryFiltersRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmHistoryFilters error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get the EBICS transactions information
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public EbicsPsrInfoRep TrsprtAdmEbicsPsrInfo(EbicsPsrInfoReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmEbicsPsrInfo method has been called");
            EbicsPsrInfoRep oRep = new EbicsPsrInfoRep();
            oRep.error = new Erreur();

            try
            {
                // EBICS information is gated by the history access right rather than by a
                // dedicated EBICS right, so any caller passing the history listing check also
                // passes this one.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMHST", _RIGHT_TRANSPORT_ADM_HST_ACCESS_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The answer is parsed as an EbicsPsrInfoRep; a reply of another shape would
                // surface as a caught exception or missing fields.
                string strJsonRep = SendComRequest("admebicspsrinfo", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<EbicsPsrInfoRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmEbicsPsrInfo error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Purge history records
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmHistoryListPurge(AdmHistoryListPurgeReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmHistoryListPurge method has been called");
            // Purge returns only an ErrorRep, so on success the caller learns nothing beyond the
            // error fields the backend sends back.
            ErrorRep oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Purging needs _RIGHT_TRANSPORT_ADM_HST_PURGE_, distinct from the access right,
                // so callers holding only history read access are refused here before any command
                // is sent.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMHST", _RIGHT_TRANSPORT_ADM_HST_PURGE_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // Which records are purged is decided by the forwarded request content; this
                // method places no limit on it.
                string strJsonRep = SendComRequest("admhstpurge", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmHistoryListPurge error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //History file consultation.
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmHistoryTraceFileRep TrsprtAdmHistoryTraceFile(AdmHistoryTraceFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmHistoryTraceFile method has been called");
            AdmHistoryTraceFileRep oRep = new AdmHistoryTraceFileRep();
            oRep.error = new Erreur();

            try
            {
                // Trace file consultation shares the history access right, not a file-specific
                // right.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMHST", _RIGHT_TRANSPORT_ADM_HST_ACCESS_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                string strJsonRep = SendComRequest("admhsttrace", true, strJsonReq);
                // The trace file reply is built solely from the JSON answer; this method does not
                // open any file itself.
                oRep = m_oJsonSerializer.Deserialize<AdmHistoryTraceFileRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmHistoryTraceFile error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get a part of INFOLOG report
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public LogListRep TrsprtAdmLogList(LogListReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmLogList method has been called");
            LogListRep oRep = new LogListRep();
            oRep.error = new Erreur();

            try
            {
                // INFOLOG listing uses the TRSPRTADMLOG group with the log access right; the
                // filters call below uses the identical check.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMLOG", _RIGHT_TRANSPORT_ADMREF_LOG_ACCESS_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The log slice returned depends only on the forwarded request fields.
                string strJsonRep = SendComRequest("admloglist", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<LogListRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmLogList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get the INFOLOG report filters
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public LogFiltersRep TrsprtAdmLogFilters()
        {
            if (Debug) Console.WriteLine("TrsprtAdmLogFilters method has been called");
            LogFiltersRep oRep = new LogFiltersRep();
            oRep.error = new Erreur();

            try
            {
                // Same group and right as TrsprtAdmLogList, so listing and filter retrieval are
                // always granted or refused together.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMLOG", _RIGHT_TRANSPORT_ADMREF_LOG_ACCESS_))
                {
                    return oRep;
                }

                // No request body, so only the command name is sent.
                string strJsonRep = SendComRequest("admlogfilters", true);
                oRep = m_oJsonSerializer.Deserialize<LogFiltersRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmLogFilters error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Purge INFOLOG report
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmLogListPurge(AdmLogListPurgeReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmLogListPurge method has been called");
            ErrorRep oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Log purge needs its own purge right, separate from the log access right,
                // mirroring the history purge check.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMLOG", _RIGHT_TRANSPORT_ADMREF_LOG_PURGE_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The purge scope comes entirely from the serialized request.
                string strJsonRep = SendComRequest("admlogpurge", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmLogListPurge error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get the purge parameters
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmPurgeSettingRep TrsprtAdmPurgeSetting(AdmPurgeSettingReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmPurgeSetting method has been called");
            AdmPurgeSettingRep oRep = new AdmPurgeSettingRep();
            oRep.error = new Erreur();

            try
            {
                // The request type decides which purge settings, and so which right, apply.
                // Example: type "hst" selects _RIGHT_TRANSPORT_ADM_HST_UPDATE_PURGE_ in group
                // TRSPRTADMHST, while "log", an empty string, null or "HST" (the comparison is
                // case-sensitive) all fall to _RIGHT_TRANSPORT_ADMREF_LOG_UPDATE_PURGE_ in
                // TRSPRTADMLOG. If p_oReq itself is null, reading type throws inside the try and
                // the reply carries that exception's HResult and message.
                int iRight = (p_oReq.type == "hst") ? _RIGHT_TRANSPORT_ADM_HST_UPDATE_PURGE_ : _RIGHT_TRANSPORT_ADMREF_LOG_UPDATE_PURGE_;
                // Group and right are picked by the same test so they stay paired; changing one
                // condition without the other would check a right against the wrong group.
                string strRight = (p_oReq.type == "hst") ? "TRSPRTADMHST" : "TRSPRTADMLOG";
                // Reading the purge parameters requires the same update-purge right as saving
                // them, so callers without it cannot even view the settings.
                if (false == IsAllowedTo(oRep.error, strRight, iRight))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The type value travels to the backend inside the request, so the settings
                // returned correspond to the same type that chose the right above.
                string strJsonRep = SendComRequest("admgetpurgeprm", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<AdmPurgeSettingRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmPurgeSetting error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Save the purge parameters
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtSaveAdmPurgeSetting(AdmSavePurgeSettingReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtSaveAdmPurgeSetting method has been called");
            ErrorRep oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Uses the same type test as TrsprtAdmPurgeSetting, so for a given type value the
                // right needed to save equals the right needed to read.
                int iRight = (p_oReq.type == "hst") ? _RIGHT_TRANSPORT_ADM_HST_UPDATE_PURGE_ : _RIGHT_TRANSPORT_ADMREF_LOG_UPDATE_PURGE_;
                string strRight = (p_oReq.type == "hst") ? "TRSPRTADMHST" : "TRSPRTADMLOG";
                if (false == IsAllowedTo(oRep.error, strRight, iRight))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The new parameters are forwarded as received; no range or format check happens
                // in this method.
                string strJsonRep = SendComRequest("admsavepurgeprm", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtSaveAdmPurgeSetting error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Info LOG display file configuration
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ProductLogInfoRep TrsprtAdmProductLogInfo()
        {
            if (Debug) Console.WriteLine("TrsprtAdmProductLogInfo method has been called");
            ProductLogInfoRep oRep = new ProductLogInfoRep();
            oRep.error = new Erreur();

            try
            {
                // All four product log operations (info, file read, delete and save) share the
                // single _RIGHT_TRANSPORT_ADMREF_LOG_FILES_ right in the TRSPRTADMLOG group; there
                // is no separate right for deleting or saving.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMLOG", _RIGHT_TRANSPORT_ADMREF_LOG_FILES_))
                {
                    return oRep;
                }

                // Parameterless command, so only the command name is sent.
                string strJsonRep = SendComRequest("admprodloginfo", true);
                oRep = m_oJsonSerializer.Deserialize<ProductLogInfoRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmProductLogInfo error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Info LOG display file consultation
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ProductLogFileRep TrsprtAdmProductLogFile(ProductLogFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmProductLogFile method has been called");
            ProductLogFileRep oRep = new ProductLogFileRep();
            oRep.error = new Erreur();

            try
            {
                // Same files right as the configuration read above.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMLOG", _RIGHT_TRANSPORT_ADMREF_LOG_FILES_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // Which file is read, and how much of it, is determined by the forwarded request;
                // the file content reaches the caller only through the parsed reply.
                string strJsonRep = SendComRequest("admprodlogfile", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ProductLogFileRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmProductLogFile error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Info LOG display file operations
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmProductLogFileDelete(ProductLogFileDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmProductLogFileDelete method has been called");
            ErrorRep oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Deletion is checked with the same files right used for viewing, so any caller
                // who can read product log files can also delete them.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMLOG", _RIGHT_TRANSPORT_ADMREF_LOG_FILES_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The files to delete are named in the forwarded request; the result is reported
                // only through the returned error fields.
                string strJsonRep = SendComRequest("admprodlogfiledel", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmProductLogFileDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Info LOG display file save
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmProductLogInfoSave(ProductLogInfoSaveReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmProductLogInfoSave method has been called");
            ErrorRep oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Saving the display configuration uses the same files right as the other product
                // log operations.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMLOG", _RIGHT_TRANSPORT_ADMREF_LOG_FILES_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The configuration is sent as received and the reply is parsed as a bare
                // ErrorRep.
                string strJsonRep = SendComRequest("admprodlogsave", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmProductLogInfoSave error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get the EXITMON list
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ExitMonListRep TrsprtAdmExitMonList(ExitMonListReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmExitMonList method has been called");
            ExitMonListRep oRep = new ExitMonListRep();
            oRep.error = new Erreur();

            try
            {
                // EXITMON listing uses the TRSPRTADMEXITMON group with its access right.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMEXITMON", _RIGHT_TRANSPORT_ADMREF_EXITMON_ACCESS_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // Any selection or paging of the EXITMON list is carried by the forwarded request.
                string strJsonRep = SendComRequest("admexitmonlist", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ExitMonListRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmExitMonList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Delete records from the EXITMON list
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmExitMonListDelete(ExitMonListDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmExitMonListDelete method has been called");
            ErrorRep oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Deleting from EXITMON needs a delete right of its own, separate from the access
                // right used for listing, so list-only callers are refused here.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMEXITMON", _RIGHT_TRANSPORT_ADMREF_EXITMON_DELETE_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The records to remove are identified only by the forwarded request.
                string strJsonRep = SendComRequest("admexitmonlistdelete", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmExitMonListDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get the INBOX list
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmInboxListRep TrsprtAdmInboxList()
        {
            if (Debug) Console.WriteLine("TrsprtAdmInboxList method has been called");
            AdmInboxListRep oRep = new AdmInboxListRep();
            oRep.error = new Erreur();

            try
            {
                // INBOX listing uses the TRSPRTADMINBOX group with its access right; the attached
                // file listing below uses the same check.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMINBOX", _RIGHT_TRANSPORT_ADMREF_INBOX_ACCESS_))
                {
                    return oRep;
                }

                // No request body, so the whole list is requested by command name alone.
                string strJsonRep = SendComRequest("adminboxlist", true);
                oRep = m_oJsonSerializer.Deserialize<AdmInboxListRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmInboxList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Delete records from the INBOX list
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmInboxListDelete(AdmInboxListDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmInboxListDelete method has been called");
            ErrorRep oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // INBOX deletion requires the separate INBOX delete right, mirroring the EXITMON
                // split between access and delete.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMINBOX", _RIGHT_TRANSPORT_ADMREF_INBOX_DELETE_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // The records to remove are identified only by the forwarded request.
                string strJsonRep = SendComRequest("adminboxlistdelete", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("TrsprtAdmInboxListDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

        //Get the INBOX attached file list
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmInboxAttachedFileListRep TrsprtAdmInboxAttachedFileList(AdmInboxAttachedFileListReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmInboxAttachedFileList method has been called");
            AdmInboxAttachedFileListRep oRep = new AdmInboxAttachedFileListRep();
            oRep.error = new Erreur();

            try
            {
                // Attached file listing shares the INBOX access right, so any caller who can list
                // the INBOX can also list its attachments.
                if (false == IsAllowedTo(oRep.error, "TRSPRTADMINBOX", _RIGHT_TRANSPORT_ADMREF_INBOX_ACCESS_))
                {
                    return oRep;
                }

                string strJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                // Which INBOX entry's attachments are returned depends on the forwarded request.
                string strJsonRep = SendComRequest("adminboxaflist", true, strJsonReq);
                oRep = m_oJsonSerializer.Deserialize<AdmInboxAttachedFileListRep>(strJsonRep);
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                // As elsewhere, the stack trace is written to the console only when Debug is true
                // and never returned to the caller.
                if (Debug) Console.WriteLine("TrsprtAdmInboxAttachedFileList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;
        }

    } // end of TRANSPORT class
} // end of TorsaTo namespace
