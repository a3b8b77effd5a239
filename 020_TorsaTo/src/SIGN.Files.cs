using System;
using System.Collections.Generic;
using SwaggerWcf.Attributes;
using UMAPILib;

namespace TorsaTo
{
    // Files to sign (signfile*, signtranslist, signcopyrightsget) and the monitor's file history
    // (signmonhstfile): each checks its right, then, for the FRPCOM profile of its widget, sends the
    // request with the widget parameters to the signature server and returns its reply.
    public partial class SIGN : ISIGN
    {
        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileEditionGetRep SignFileDetailedTicketGet(SignFileTicketGetReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileDetailedTicketGet method has been called");
            }

            SignFileEditionGetRep oRep = new SignFileEditionGetRep();
            oRep.error = new Erreur();

            try
            {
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
                    string sJsonRep = SendSignRequest("filedetailedticketget", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileEditionGetRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileDetailedTicketGet error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileEditionCreateRep SignFileResumeTicketCreate(SignFileTicketCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileResumeTicketCreate method has been called");
            }

            SignFileEditionCreateRep oRep = new SignFileEditionCreateRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_TICKET_RESUME_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_TICKET_RESUME_;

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
                    string sJsonRep = SendSignRequest("fileresumeticketcreate", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileEditionCreateRep>(sJsonRep);
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.ResumeTicket.Edit", m_iAuditLang), m_FileRefList(p_oReq.references));
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileResumeTicketCreate error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileEditionGetRep SignFileResumeTicketGet(SignFileTicketGetReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileResumeTicketGet method has been called");
            }

            SignFileEditionGetRep oRep = new SignFileEditionGetRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_TICKET_RESUME_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_TICKET_RESUME_;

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
                    string sJsonRep = SendSignRequest("fileresumeticketget", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileEditionGetRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileResumeTicketGet error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileUnlockRep SignFileUnlock(SignFileUnlockReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileUnlock method has been called");
            }

            SignFileUnlockRep oRep = new SignFileUnlockRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = p_oReq.typlist == "TOSIGN" ? _RIGHT_SIGNATURE_FILE_TOSIGN_UNLOCK_
                           : (p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_UNLOCK_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_UNLOCK_);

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
                    string sJsonRep = SendSignRequest("fileunlock", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileUnlockRep>(sJsonRep);
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.Unlock", m_iAuditLang), m_FileRefList(p_oReq.references));
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileUnlock error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileSendRep SignFileSend(SignFileSendReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileSend method has been called");
            }

            SignFileSendRep oRep = new SignFileSendRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = _RIGHT_SIGNATURE_FILE_SIGNED_SEND_;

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
                    string sJsonRep = SendSignRequest("filesend", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileSendRep>(sJsonRep);
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.Send", m_iAuditLang), m_FileRefList(p_oReq.references));
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileSend error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileCheckCertRep SignFileCheckCert(SignFileCheckCertReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileCheckCert method has been called");
            }

            SignFileCheckCertRep oRep = new SignFileCheckCertRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = _RIGHT_SIGNATURE_FILE_TOSIGN_SIGN_;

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
                    string sJsonRep = SendSignRequest("filecheckcert", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileCheckCertRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileCheckCert error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileSealRep SignFileSeal(SignFileSealReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileSeal method has been called");
            }

            SignFileSealRep oRep = new SignFileSealRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = _RIGHT_SIGNATURE_FILE_TOSIGN_SIGN_;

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
                    string sJsonRep = SendSignRequest("fileseal", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileSealRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileSeal error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileSignRep SignFileSign(SignFileSignReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileSign method has been called");
            }

            SignFileSignRep oRep = new SignFileSignRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = _RIGHT_SIGNATURE_FILE_TOSIGN_SIGN_;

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
                    string sJsonRep = SendSignRequest("filesign", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileSignRep>(sJsonRep);
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.Sign", m_iAuditLang), m_FileRefList(p_oReq.references));
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileSign error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileAFStatusRep SignFileAFStatus(SignFileAFStatusReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileAFStatus method has been called");
            }

            SignFileAFStatusRep oRep = new SignFileAFStatusRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = _RIGHT_SIGNATURE_FILE_TOSIGN_DETAILS_;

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
                    string sJsonRep = SendSignRequest("fileafstatus", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileAFStatusRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileAFStatus error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileRefuseRep SignFileRefuse(SignFileRefuseReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileRefuse method has been called");
            }

            SignFileRefuseRep oRep = new SignFileRefuseRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = _RIGHT_SIGNATURE_FILE_TOSIGN_REFUSE_;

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
                    string sJsonRep = SendSignRequest("filerefuse", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileRefuseRep>(sJsonRep);
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.Refuse", m_iAuditLang), m_FileRefList(p_oReq.references));
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileRefuse error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFileArchiveRep SignFileArchive(SignFileArchiveReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFileArchive method has been called");
            }

            SignFileArchiveRep oRep = new SignFileArchiveRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_ARCHIVE_ : _RIGHT_SIGNATURE_FILE_TOSIGN_ARCHIVE_;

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
                    string sJsonRep = SendSignRequest("filearchive", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFileArchiveRep>(sJsonRep);
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.Archive", m_iAuditLang), m_FileRefList(p_oReq.references));
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFileArchive error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignFilePurgeRep SignFilePurge(SignFilePurgeReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignFilePurge method has been called");
            }

            SignFilePurgeRep oRep = new SignFilePurgeRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = _RIGHT_SIGNATURE_FILE_ARCHIVED_PURGE_;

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
                    string sJsonRep = SendSignRequest("filepurge", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignFilePurgeRep>(sJsonRep);
                    string sAuditMsg = String.Format(UMAPIException.resourceManager.GetString("Audit.Sign.Files.Purge", m_iAuditLang), m_FileRefList(p_oReq.references));
                    m_WriteLogInfo("2", sAuditMsg);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignFilePurge error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignTransListRep SignTransList(SignTransListReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignTransList method has been called");
            }

            SignTransListRep oRep = new SignTransListRep();
            oRep.error = new Erreur();

            try
            {
                int iRight = p_oReq.typlist == "TOSIGN" ? _RIGHT_SIGNATURE_FILE_TOSIGN_DETAILS_
                           : (p_oReq.typlist == "SIGNED" ? _RIGHT_SIGNATURE_FILE_SIGNED_DETAILS_ : _RIGHT_SIGNATURE_FILE_ARCHIVED_DETAILS_);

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
                    string sJsonRep = SendSignRequest("translist", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignTransListRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignTransList error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN", false)]
        public SignCopyrightsGetRep SignCopyrightsGet(SignCopyrightsGetReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("SignCopyrightsGet method has been called");
            }

            SignCopyrightsGetRep oRep = new SignCopyrightsGetRep();
            oRep.error = new Erreur();

            try
            {
                // Any of the three file lists gives access to the option.
                if (IsAllowedTo(oRep.error, "SIGNFILE", _RIGHT_SIGNATURE_FILE_TOSIGN_ACCESS_, _RIGHT_SIGNATURE_FILE_SIGNED_ACCESS_, _RIGHT_SIGNATURE_FILE_ARCHIVED_ACCESS_))
                {
                    m_GetWidgetParams(ref p_oReq.widgetparams);
                    string sJsonReq = m_oJsonSerializer.Serialize(p_oReq);
                    string sJsonRep = SendSignRequest("copyrightsget", sJsonReq, "/PDSPROD/");
                    oRep = m_oJsonSerializer.Deserialize<SignCopyrightsGetRep>(sJsonRep);
                }
            }
            catch (Exception err)
            {
                oRep.error.number = err.HResult;
                oRep.error.description = err.Message;
                if (Debug)
                {
                    Console.WriteLine("SignCopyrightsGet error : HResult = [" + err.HResult.ToString() + "] ,Message = [" + err.Message + "], StackTrace = [" + err.StackTrace + "]");
                }
            }

            return oRep;
        }

        [SwaggerWcfTag("DTS - SIGN")]
        public SignMonHstFileRep SignMonHstFile(SignMonHstFileReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignMonHstFile method has been called");
            SignMonHstFileRep oResponse = new SignMonHstFileRep();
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
                    string strResponseFromSignature = SendSignRequest("hstfilelist", json, "/PDSPROD/");
                    oResponse = m_oJsonSerializer.Deserialize<SignMonHstFileRep>(strResponseFromSignature);

                    if (p_oReq.bGetFiltersList)
                    {
                        string sProfileList = GetProfilesList(m_oLoggedUser);
                        string sInitCatalog = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNMON"].InitCatalog;
                        oResponse.banks = m_BankList(m_oLoggedUser, sProfileList, sInitCatalog);
                        oResponse.services = m_ServiceList(m_oLoggedUser, sProfileList, sInitCatalog);
                        oResponse.clients = m_ClientList(m_oLoggedUser, sProfileList, sInitCatalog);
                        DORTAREN.SERVEROBRLib.Currency oCcy = new DORTAREN.SERVEROBRLib.Currency();
                        oResponse.currencies = oCcy.GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033));
                    }
                }
            }
            catch (Exception e)
            {
                oResponse.error.number = e.HResult;
                oResponse.error.description = e.Message;
                if (Debug) Console.WriteLine("SignMonHstFile error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oResponse;
        }

        /// <summary>
        /// The file references of a request as the audit messages list them: "12, 13".
        /// </summary>
        private string m_FileRefList(List<FileRef> p_lstRefs)
        {
            List<string> lstRefs = new List<string>();
            if (p_lstRefs != null)
            {
                foreach (FileRef oFileRef in p_lstRefs)
                {
                    lstRefs.Add(oFileRef.reference.ToString());
                }
            }
            return String.Join(", ", lstRefs);
        }
    }
}
