/*
 * Forwards signature monitoring, dashboard, file-adding and production signatory-group operations
 * from WCF callers to a signature back end, and returns its JSON replies as typed responses. Most
 * methods follow one path. They create a response holding a fresh Erreur, check a right of
 * m_oLoggedUser and confirm that the widget entry for the session's m_strWebWorkgroup has the
 * profile "FRPCOM". They then let m_GetWidgetParams fill the request's widget parameters,
 * serialize with m_oJsonSerializer, post through SendSignRequest under "/PDSPROD/" and deserialize
 * the reply. Exceptions become an error number and message instead of escaping. Dashboard changes
 * and file sends also write audit entries, while CurrencyList and the signatory-group methods
 * depart from this path.
 */
using System;
using System.ServiceModel;
using SwaggerWcf.Attributes;
using UMAPILib;
using Newtonsoft.Json;
using System.Web.Script.Serialization;
using System.Text;
using DevTrends.WCFDataAnnotations;
using TorsaTo.PDSADMIN;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        #region Actions
        /// <summary>
        /// Returns the monitor's history log from the back end under the action "hstloglist". A
        /// user without the log right gets an immediate reply naming that right, and no request is
        /// sent.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignMonHstLogRep SignMonHstLog(SignMonHstLogReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignMonHstLog method has been called");
            SignMonHstLogRep oResponse = new SignMonHstLogRep();
            // The response and its Erreur are built before the try, so every exit, the catch
            // included, has an error object to fill. A forwarded call later replaces this whole
            // object with the deserialized reply.
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_MONITOR_LOG_))
                {
                    // The error number is the constant of the missing right itself, so the caller
                    // can tell which right was refused; the description is the shared permission
                    // message.
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_MONITOR_LOG_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                // Only the "FRPCOM" profile of the "SIGNMON" widget is forwarded. For any other
                // profile the method returns the response built above, untouched. If the workgroup
                // or widget entry is missing, the lookup throws and the call ends in the catch.
                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNMON"].Profile == "FRPCOM")
                {
                    // Passed by ref so the helper can set the request's widgetparams. It runs
                    // before serialization so that whatever it sets is part of the JSON body.
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string json = m_oJsonSerializer.Serialize(p_oReq);
                  
                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("hstloglist", json, "/PDSPROD/");
                    // The back end's JSON determines the whole response, its error field included.
                    // The Erreur created at the start is dropped here.
                    oResponse = m_oJsonSerializer.Deserialize<SignMonHstLogRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                // Exceptions from the lookup, the HTTP exchange or deserialization are reported as
                // HResult and Message in the response rather than as a fault to the WCF client.
                // The stack trace is only printed when Debug is on.
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignMonHstLog error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Same flow as SignMonHstLog, for the status history under the action "hststatuslist",
        /// guarded by its own status right.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignMonHstStatusRep SignMonHstStatus(SignMonHstStatusReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignMonHstStatus method has been called");
            SignMonHstStatusRep oResponse = new SignMonHstStatusRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_MONITOR_HSTSTATUS_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_MONITOR_HSTSTATUS_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                // Status history uses the same "SIGNMON" widget entry as the log, so both are
                // forwarded or both skipped for a workgroup.
                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNMON"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string json = m_oJsonSerializer.Serialize(p_oReq);
                  
                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("hststatuslist", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignMonHstStatusRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignMonHstStatus error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Forwards a file edit from the monitor under "hsteditfile", guarded by the edit right.
        /// Unlike the dashboard changes further down, it writes no audit entry.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignMonEditFileRep SignMonEditFile(SignMonEditFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignMonEditFile method has been called");
            SignMonEditFileRep oResponse = new SignMonEditFileRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_MONITOR_EDIT_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_MONITOR_EDIT_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNMON"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                   
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("hsteditfile", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignMonEditFileRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignMonEditFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Fetches one rejected transaction. The reference travels in the action path, not in the
        /// JSON body.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignMonRejectedTrnRep SignMonRejectedTrn(string reference, SignMonRejectedTrnReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignMonRejectedTrn method has been called");
            SignMonRejectedTrnRep oResponse = new SignMonRejectedTrnRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                int iRef = 0;
                // The reference is checked before the right, so a bad reference yields error 1
                // even for a user who lacks the right. int.TryParse accepts surrounding spaces and
                // a sign: " 42 " gives iRef 42, "12a" fails, and a null reference fails with the
                // description "unknown reference []."
                if(!int.TryParse(reference, out iRef))
                {
                    oResponse.error.number = 1;
                    oResponse.error.description = "unknown reference [" + reference + "].";
                    return oResponse;
                }
                // Uses the general monitor access right rather than a dedicated
                // rejected-transaction right.
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_MONITOR_ACCESS_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_MONITOR_ACCESS_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                // Even when the reference is valid, nothing is sent unless the "SIGNMON" profile
                // is "FRPCOM". In that case the empty response comes back without any error set
                // here.
                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNMON"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);

                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("hstrejectedtrn/" + iRef.ToString(), json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignMonRejectedTrnRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignMonRejectedTrn error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Reads the monitor's resume parameters under "hstresumeparam", behind the same access
        /// right as rejected transactions.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignMonResumeParamRep SignMonResumeParam(SignMonResumeParamReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignMonResumeParam method has been called");
            SignMonResumeParamRep oResponse = new SignMonResumeParamRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_MONITOR_ACCESS_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_MONITOR_ACCESS_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNMON"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("hstresumeparam", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignMonResumeParamRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignMonResumeParam error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Lists dashboards for users holding either the setup access right or the display right.
        /// Only a user holding neither is refused.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignBoardListRep SignBoardList(SignBoardListReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignBoardList method has been called");
            SignBoardListRep oResponse = new SignBoardListRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_SETUP_ACCESS_) &&
                    !this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_DISPLAY_))
                {
                    // On refusal the setup access right is reported, although the display right
                    // alone would also have let the call through.
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_BOARD_SETUP_ACCESS_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                // Dashboard operations look at the "SIGNBOARD" widget entry rather than "SIGNMON",
                // so a workgroup can forward one family and not the other.
                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNBOARD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("boardlist", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignBoardListRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignBoardList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Creates a dashboard under "boardcreate", guarded by the create right, and records the
        /// creation in the audit log.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignBoardCreateRep SignBoardCreate(SignBoardCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignBoardCreate method has been called");
            SignBoardCreateRep oResponse = new SignBoardCreateRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_SETUP_CREATE_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_BOARD_SETUP_CREATE_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNBOARD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                   
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("boardcreate", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignBoardCreateRep>(strResponseFromSignature);

                    // log audit
                    string sAuditMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Dashboard.Creation", this.m_iAuditLang), p_oReq.description);
                    // The audit entry is written whenever the reply deserialized, whether or not
                    // its error field reports a failure, and it names the board by the request's
                    // description. If the request or deserialization throws, control jumps to the
                    // catch and no entry is written.
                    m_WriteLogInfo("3", sAuditMessage);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignBoardCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Updates a dashboard under "boardupdate", guarded by the update right, with an audit
        /// entry afterwards.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignBoardUpdateRep SignBoardUpdate(SignBoardUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignBoardUpdate method has been called");
            SignBoardUpdateRep oResponse = new SignBoardUpdateRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_SETUP_UPDATE_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_BOARD_SETUP_UPDATE_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNBOARD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                  
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("boardupdate", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignBoardUpdateRep>(strResponseFromSignature);

                    // log audit
                    string sAuditMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Dashboard.Update", this.m_iAuditLang), p_oReq.id);
                    // Update audits identify the board by p_oReq.id, whereas creation audits use
                    // its description, since the board already exists.
                    m_WriteLogInfo("3", sAuditMessage);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignBoardUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Deletes the dashboards listed in p_oReq.idlist under "boarddelete", guarded by the
        /// delete right, then audits the ids.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignBoardDeleteRep SignBoardDelete(SignBoardDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignBoardDelete method has been called");
            SignBoardDeleteRep oResponse = new SignBoardDeleteRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_SETUP_DELETE_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_BOARD_SETUP_DELETE_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNBOARD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);

                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("boarddelete", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignBoardDeleteRep>(strResponseFromSignature);

                    // log audit
                    string sIdLst = "";
                    // Builds the id list for the audit message by appending each id followed by ",
                    // ". For example, idlist ["7","9"] gives "7, 9, ".
                    foreach(string id in p_oReq.idlist)
                    {
                        sIdLst = sIdLst + id + ", ";
                    }
                    string sAuditMessage;
                    // An empty idlist leaves the string empty, and this branch keeps Substring
                    // from being called with a length of -2, which would throw. Otherwise the
                    // trailing ", " is cut, turning "7, 9, " into "7, 9". A null idlist throws in
                    // the loop after the back end has already been called, and the catch then
                    // writes the exception into the reply's error.
                    if(sIdLst =="")
                        sAuditMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Dashboard.Delete", this.m_iAuditLang), sIdLst);
                    else
                        sAuditMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Dashboard.Delete", this.m_iAuditLang), sIdLst.Substring(0, sIdLst.Length - 2));
                    m_WriteLogInfo("3", sAuditMessage);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignBoardDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Returns the layout of a dashboard under "boardlayout". Viewing only needs the display
        /// right, not a setup right.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignBoardLayoutRep SignBoardLayout(SignBoardLayoutReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignBoardLayout method has been called");
            SignBoardLayoutRep oResponse = new SignBoardLayoutRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_DISPLAY_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_BOARD_DISPLAY_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                // Display calls share the "SIGNBOARD" profile gate with the setup calls.
                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNBOARD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                  
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("boardlayout", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignBoardLayoutRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignBoardLayout error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Returns the volume statistics of a dashboard under "boardstatvolume", behind the display
        /// right.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignBoardStatVolumeRep SignBoardStatVolume(SignBoardStatVolumeReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignBoardStatVolume method has been called");
            SignBoardStatVolumeRep oResponse = new SignBoardStatVolumeRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_DISPLAY_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_BOARD_DISPLAY_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNBOARD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);

                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("boardstatvolume", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignBoardStatVolumeRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignBoardStatVolume error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Returns the graph statistics of a dashboard under "boardstatgraph", behind the display
        /// right like the other display calls.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignBoardStatGraphRep SignBoardStatGraph(SignBoardStatGraphReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignBoardStatGraph method has been called");
            SignBoardStatGraphRep oResponse = new SignBoardStatGraphRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_BOARD_DISPLAY_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_BOARD_DISPLAY_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNBOARD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                   
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("boardstatgraph", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignBoardStatGraphRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignBoardStatGraph error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Takes no input. It builds its own empty request, so the JSON sent carries only what
        /// m_GetWidgetParams puts into widgetparams. It requires the add-file right, the same one
        /// SignAddSendFile checks.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignAddSesConnListRep SignAddSesConnList()
        {
            if (Debug) Console.WriteLine("SignAddSesConn method has been called");
            // The request is created locally because the operation has no parameter, yet
            // m_GetWidgetParams still needs an object whose field it can fill by ref.
            SignAddSesConnListReq p_oReq = new SignAddSesConnListReq();
            SignAddSesConnListRep oResponse = new SignAddSesConnListRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_ADDING_ADDFILE_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_ADDING_ADDFILE_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                // File-adding operations are gated by the "SIGNADD" widget entry.
                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNADD"].Profile == "FRPCOM")
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("sesconnlist", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignAddSesConnListRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignAddSesConn error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Sends a file to the back end under "addfile" and records the outcome in the audit log by
        /// file name, on success, on back-end error and on exception.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignAddSendFileRep SignAddSendFile(SignAddSendFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAddSendFile method has been called");
            SignAddSendFileRep oResponse = new SignAddSendFileRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_ADDING_ADDFILE_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_ADDING_ADDFILE_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNADD"].Profile == "FRPCOM")
                {
                    // Unlike the monitor and dashboard methods, the request is serialized exactly
                    // as the caller sent it; m_GetWidgetParams is not called here.
                    string json = m_oJsonSerializer.Serialize(p_oReq);

                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("addfile", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignAddSendFileRep>(strResponseFromSignature);
                }

                // log audit
                if (oResponse.error.number != 0)
                {
                    // The audit step sits outside the profile check, so it also runs when nothing
                    // was sent; in that case it reads the Erreur built at the start. A nonzero
                    // number from the back end gives an error entry carrying the back end's
                    // description.
                    string sAuditMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.AddFile.Send.Error", this.m_iAuditLang), p_oReq.filename, oResponse.error.description);
                    m_WriteLogError("2", sAuditMessage);
                }
                else
                {
                    // Success entries name only the file, since there is no reason to report.
                    string sAuditMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.AddFile.Send.Success", this.m_iAuditLang), p_oReq.filename);
                    m_WriteLogInfo("2", sAuditMessage);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                // The exception path also writes an error audit entry, using the exception message
                // as the reason. This way failures before or during the exchange are recorded like
                // back-end errors.
                string sAuditMessage = string.Format(UMAPIException.resourceManager.GetString("Audit.Sign.AddFile.Send.Error", this.m_iAuditLang), p_oReq.filename, e.Message);
                m_WriteLogError("2", sAuditMessage);

                if (Debug) Console.WriteLine("SignAddSendFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Queries the follow-up of an added file under "followfile", guarded by the follow-file
        /// right. Like SignAddSendFile it forwards the request unaltered, but it writes no audit
        /// entry.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignAddFollowFileRep SignAddFollowFile(SignAddFollowFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAddFollowFile method has been called");
            SignAddFollowFileRep oResponse = new SignAddFollowFileRep();
            oResponse.error = new Erreur();

            try
            {
                // permission vérification
                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)SIGN._RIGHT_SIGNATURE_ADDING_FOLLOWFILE_))
                {
                    oResponse.error.number = SIGN._RIGHT_SIGNATURE_ADDING_FOLLOWFILE_;
                    oResponse.error.description = SIGN._PERMISSION_ERROR_MSG_;
                    return oResponse;
                }

                if (SIGN.m_dicWidgetInfo[this.m_strWebWorkgroup].DicoWidgetInfos["SIGNADD"].Profile == "FRPCOM")
                {
                    string json = m_oJsonSerializer.Serialize(p_oReq);
                    // Request to SIGNATURE
                    string strResponseFromSignature = SendSignRequest("followfile", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignAddFollowFileRep>(strResponseFromSignature);
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignAddFollowFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Returns the currency list from a local Currency component instead of the signature back
        /// end. It checks no right and ignores the widget profile.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public CurrencyListRep CurrencyList()
        {
            CurrencyListRep oResponse = new CurrencyListRep();
            oResponse.error = new Erreur();

            try
            {
                // Call the CurrencyList
                DORTAREN.SERVEROBRLib.Currency oCpayCur = new DORTAREN.SERVEROBRLib.Currency();
                // Maps the user's language code to the number GetCcyList takes: "0C" gives 1036
                // and "0A" gives 1034. Anything else keeps 1033, including null and lower-case
                // "0c", because == on strings compares exactly.
                int iLang = 1033;
                if (m_oLoggedUser.Lang == "0C") iLang = 1036;
                else if (m_oLoggedUser.Lang == "0A") iLang = 1034;
                // A failure inside the component surfaces as an exception and is turned into the
                // error fields below, leaving currencies at its default.
                oResponse.currencies = oCpayCur.GetCcyList(iLang);
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("CurrencyList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oResponse;
        }

        /// <summary>
        /// Deletes a production signatory group under "signatorygrpdelete". Unlike the methods
        /// above, it has no widget-profile gate and forwards whenever its checks pass.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignatoryGrpDeleteRep SignProdSignatoryGrpDelete(SignatoryGrpDeleteProdReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignProdSignatoryGrpDelete method has been called");
            SignatoryGrpDeleteRep oResponse = new SignatoryGrpDeleteRep();
            oResponse.error = new Erreur();

            try
            {
                // When the logged user's code equals m_strWebUser, the call is refused by
                // throwing. The catch then reports "Federation error" with the HResult of a plain
                // Exception.
                if (m_oLoggedUser.Code == m_strWebUser) throw new Exception("Federation error");

                // The workgroup is forced to the session's m_strWebWorkgroup before the right
                // check and serialization, so any workgroup the caller sent is replaced.
                p_oReq.workgroup = m_strWebWorkgroup;
                // This IsAllowedTo overload receives the response's Erreur along with the
                // "SIGNPRODSIGNATORY" key. When it returns false, the response is returned as it
                // stands, with whatever the helper left in that error.
                if (!IsAllowedTo(oResponse.error, "SIGNPRODSIGNATORY", SIGN._RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_DELETE_, 0, 0)) return oResponse;

                string json = m_oJsonSerializer.Serialize(p_oReq);

                // Request to SIGNATURE
                string strResponseFromSignature = SendSignRequest("signatorygrpdelete", json, "/PDSPROD/");
                // Just as in the other methods, the deserialized reply replaces the whole
                // response, including the Erreur passed to IsAllowedTo.
                oResponse = m_oJsonSerializer.Deserialize<SignatoryGrpDeleteRep>(strResponseFromSignature);
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignProdSignatoryGrpDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// Creates a production signatory group under "signatorygrpcreate". It applies the same
        /// federation refusal and workgroup override as the delete method, with the create right in
        /// place of the delete right.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SignatoryGrpCreateRep SignProdSignatoryGrpCreate(SignatoryGrpCreateProdReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignProdSignatoryGrpCreate method has been called");
            SignatoryGrpCreateRep oResponse = new SignatoryGrpCreateRep();
            oResponse.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser) throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oResponse.error, "SIGNPRODSIGNATORY", SIGN._RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_CREATE_, 0, 0)) return oResponse;

                string json = m_oJsonSerializer.Serialize(p_oReq);

                // Request to SIGNATURE
                string strResponseFromSignature = SendSignRequest("signatorygrpcreate", json, "/PDSPROD/");
                oResponse = m_oJsonSerializer.Deserialize<SignatoryGrpCreateRep>(strResponseFromSignature);
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignProdSignatoryGrpCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }
        #endregion
    }
}
