/*
 * Relays the signature administration operations of the SIGN service to a remote signing back end,
 * one public method per operation. Every method follows the same path. It builds an empty reply
 * that carries a fresh Erreur, checks the caller's right through IsAllowedTo, serializes the
 * request to JSON with the shared m_oJsonSerializer, and sends it through SendSignRequest under
 * the "/PDSADMIN/" path with a per-operation action key. It then deserializes the JSON answer into
 * the typed reply. Contract settings, rules, signers and binds are guarded under module
 * "SIGNADMCNTR", and message and contact operations under "SIGNADMMSG". Exceptions raised inside
 * each try block are turned into the reply's error number and description instead of propagating
 * to the caller.
 */
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.SqlClient;
using System.Web.Script.Serialization;
using System.Security.Cryptography;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web;
using TorsaTo.PDSADMIN;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        #region Actions generiques SIGNATURE

        #region SignAdmWorkflowList

        /// <summary>
        /// SignAdmWorkflowList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.CntrWorkflowListRep SignAdmWorkflowList(PDSADMIN.CntrWorkflowListReq p_oReq)
        {
            // Debug is a static switch on SIGN, so one setting governs every instance. When it is
            // on, each call and each failure is written to the console.
            if (SIGN.Debug) { Console.WriteLine("SignAdmWorkflowList method has been called"); }
            // The reply is created before the try block so that both the early return on a refused
            // right and the catch block have an instance to fill and hand back.
            PDSADMIN.CntrWorkflowListRep oResultRep = new PDSADMIN.CntrWorkflowListRep();
            // Attaching a fresh Erreur here gives IsAllowedTo and the catch block a non-null error
            // object to write into, whatever the reply type's own constructor does.
            oResultRep.error = new Erreur();
            try
            {
                // IsAllowedTo receives the reply's error object, so on refusal the caller gets the
                // empty reply carrying whatever IsAllowedTo recorded there. Reading the workflow
                // list needs the DETAIL right of module SIGNADMCNTR. The two trailing arguments
                // are zero here; SignAdmMessageList is the only method in this file that fills the
                // first of them with a second right.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                     return oResultRep;

                // The typed request becomes a JSON string because SendSignRequest takes its action
                // key, body and path prefix as plain strings.
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // "workflowlist" is the action key and "/PDSADMIN/" the path prefix. Every method
                // in this file uses that same prefix and differs only in the key, the body and the
                // reply type.
                string strRep = SendSignRequest("workflowlist", strReq, "/PDSADMIN/");
                // Deserializing replaces oResultRep with a new object, so the Erreur created above
                // is dropped and the error the caller sees is whatever the JSON answer carries.
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.CntrWorkflowListRep>(strRep);
            }
            catch (Exception ex)
            {
                // Reaching here means the assignment above never completed, because a throw in
                // IsAllowedTo, Serialize, SendSignRequest or Deserialize happens before it.
                // oResultRep is therefore still the original instance, and its error is the Erreur
                // attached before the try.
                oResultRep.error.number = ex.HResult;
                // Only the message goes back to the caller; the stack trace is written just to the
                // console, and only when Debug is on.
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmWorkflowList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmWorkflowList

        #region SignAdmForecastLists

        /// <summary>
        /// SignAdmForecastLists
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.ForecastListsRep SignAdmForecastLists(PDSADMIN.ForecastListsReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmForecastList method has been called"); }
            PDSADMIN.ForecastListsRep oResultRep = new PDSADMIN.ForecastListsRep();
            oResultRep.error = new Erreur();
            try
            {
                // Reading forecast lists is gated by the same DETAIL right of SIGNADMCNTR as the
                // other read operations on contracts.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "forecastlists". If the answer is not valid JSON for
                // ForecastListsRep, Deserialize throws and the failure is reported through the
                // catch block below.
                string strRep = SendSignRequest("forecastlists", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.ForecastListsRep>(strRep);
            }
            catch (Exception ex)
            {
                // On this path number holds the exception's HResult, a runtime code. On success
                // the error instead comes from the back end's JSON.
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmForecastList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmForecastLists

        #region SignAdmFileToSignCount

        /// <summary>
        /// SignAdmFileToSignCount
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.FileToSignCountRep SignAdmFileToSignCount(PDSADMIN.FileToSignCountReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmFileToSignCount method has been called"); }
            PDSADMIN.FileToSignCountRep oResultRep = new PDSADMIN.FileToSignCountRep();
            oResultRep.error = new Erreur();
            try
            {
                // Although this operation only counts files, it demands the MODIFY right rather
                // than DETAIL, so a holder of DETAIL alone is refused here.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The request object is sent as the body, so the count is scoped by whatever
                // p_oReq carries; SignAdmFileToSignCountAll sends no body at all.
                string strRep = SendSignRequest("filetosigncount", strReq, "/PDSADMIN/");
                // Both count methods deserialize into FileToSignCountRep, so a change to that type
                // affects the "filetosigncount" and "filetosigncountall" actions together.
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.FileToSignCountRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmFileToSignCount error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmFileToSignCount

        #region SignAdmFileToSignCountAll

        /// <summary>
        /// SignAdmFileToSignCountAll
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.FileToSignCountRep SignAdmFileToSignCountAll()
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmFileToSignCountAll method has been called"); }
            PDSADMIN.FileToSignCountRep oResultRep = new PDSADMIN.FileToSignCountRep();
            oResultRep.error = new Erreur();
            try
            {
                // The unscoped count requires the APPLY right, the same gate as
                // SignAdmUpdateSigners, rather than the MODIFY right of the scoped count.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_APPLY_, 0, 0))
                    return oResultRep;

                // The method takes no request, so an empty string is sent as the body and nothing
                // is serialized.
                string strRep = SendSignRequest("filetosigncountall", "", "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.FileToSignCountRep>(strRep);
            }
            catch (Exception ex)
            {
                // Nothing is serialized in this method, so a failure here can only come from
                // IsAllowedTo, SendSignRequest or Deserialize.
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmFileToSignCountAll error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmFileToSignCountAll

        #region SignAdmSaveCntrSettings

        /// <summary>
        /// SignAdmSaveCntrSettings
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSaveCntrSettings(PDSADMIN.SaveCntrSettingsReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSaveCntrSettings method has been called"); }
            PDSADMIN.SaveRep oResultRep = new PDSADMIN.SaveRep();
            oResultRep.error = new Erreur();
            try
            {
                // Writing contract settings requires the MODIFY right of SIGNADMCNTR.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "savecntrsettings". The answer is a generic SaveRep, the reply
                // type shared by every method in this file whose name starts with Save or Delete.
                string strRep = SendSignRequest("savecntrsettings", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSaveCntrSettings error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmSaveCntrSettings

        #region SignAdmCopyCntrSettingsFrom

        /// <summary>
        /// SignAdmCopyCntrSettingsFrom
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.CopyCntrSettingsFromRep SignAdmCopyCntrSettingsFrom(PDSADMIN.CopyCntrSettingsFromReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmCopyCntrSettingsFrom method has been called"); }
            PDSADMIN.CopyCntrSettingsFromRep oResultRep = new PDSADMIN.CopyCntrSettingsFromRep();
            oResultRep.error = new Erreur();
            try
            {
                // Copying settings changes a contract's configuration, so the same MODIFY right as
                // a save is required.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "copycntrsettings", without the From suffix of the method
                // name, so match on the key string rather than the method name when tracing this
                // call.
                string strRep = SendSignRequest("copycntrsettings", strReq, "/PDSADMIN/");
                // Unlike the save methods, this operation has its own reply type,
                // CopyCntrSettingsFromRep, rather than SaveRep.
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.CopyCntrSettingsFromRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmCopyCntrSettingsFrom error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmCopyCntrSettingsFrom
        
        #region SignAdmAddGroupCheck

        /// <summary>
        /// SignAdmAddGroupCheck
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.AddGroupCheckRep SignAdmAddGroupCheck(PDSADMIN.AddGroupCheckReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmAddGroupCheck method has been called"); }
            PDSADMIN.AddGroupCheckRep oResultRep = new PDSADMIN.AddGroupCheckRep();
            oResultRep.error = new Erreur();
            try
            {
                // Adding a group check is a write, so MODIFY is required.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "addgrpchk"; the reply is deserialized into AddGroupCheckRep.
                string strRep = SendSignRequest("addgrpchk", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.AddGroupCheckRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmAddGroupCheck error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmAddGroupCheck
        
        #region SignAdmPreparationRuleList

        /// <summary>
        /// SignAdmPreparationRuleList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.RuleListRep SignAdmPreparationRuleList(PDSADMIN.PreparationRuleListReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmPreparationRuleList method has been called"); }
            PDSADMIN.RuleListRep oResultRep = new PDSADMIN.RuleListRep();
            oResultRep.error = new Erreur();
            try
            {
                // Listing preparation rules is a read and needs only DETAIL.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "preprulelist", sent with the serialized
                // PreparationRuleListReq.
                string strRep = SendSignRequest("preprulelist", strReq, "/PDSADMIN/");
                // SignAdmPreparationRuleList and SignAdmSignerRuleList share RuleListRep as their
                // reply type but send different request types and action keys, so a change to
                // RuleListRep must suit both answers.
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.RuleListRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmPreparationRuleList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmPreparationRuleList

        #region SignAdmSavePreparationRuleList

        /// <summary>
        /// SignAdmSavePreparationRuleList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSavePreparationRuleList(PDSADMIN.SavePreparationRuleListReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSavePreparationRuleList method has been called"); }
            PDSADMIN.SaveRep oResultRep = new PDSADMIN.SaveRep();
            oResultRep.error = new Erreur();
            try
            {
                // Saving preparation rules needs MODIFY, like the other writes under SIGNADMCNTR.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "savepreprulelist"; the outcome comes back as a SaveRep.
                string strRep = SendSignRequest("savepreprulelist", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSavePreparationRuleList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmSavePreparationRuleList

        #region SignAdmSignerRuleList

        /// <summary>
        /// SignAdmSignerRuleList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.RuleListRep SignAdmSignerRuleList(PDSADMIN.SignerRuleListReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSignerRuleList method has been called"); }
            PDSADMIN.RuleListRep oResultRep = new PDSADMIN.RuleListRep();
            oResultRep.error = new Erreur();
            try
            {
                // Listing signer rules needs only DETAIL.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "sigrulelist", paired with the serialized SignerRuleListReq.
                string strRep = SendSignRequest("sigrulelist", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.RuleListRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSignerRuleList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmSignerRuleList

        #region SignAdmUpdateSigners

        /// <summary>
        /// SignAdmUpdateSigners
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.UpdateSignersRep SignAdmUpdateSigners()
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmUpdateSigners method has been called"); }
            PDSADMIN.UpdateSignersRep oResultRep = new PDSADMIN.UpdateSignersRep();
            oResultRep.error = new Erreur();
            try
            {
                // Applying rules needs the APPLY right, the same right as the unscoped file count.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_APPLY_, 0, 0))
                    return oResultRep;

                // The action key is "applyrules", sent with an empty body because the method takes
                // no parameters.
                string strRep = SendSignRequest("applyrules", "", "/PDSADMIN/");
                // The answer is read into UpdateSignersRep; on a refused right the caller instead
                // gets the empty reply built before the try.
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.UpdateSignersRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmUpdateSigners error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmUpdateSigners

        #region SignAdmSaveSignerCtlLists

        /// <summary>
        /// SignAdmSaveSignerCtlLists
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSaveSignerCtlLists(PDSADMIN.SaveSignerCtlListsReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSaveSignerCtlLists method has been called"); }
            PDSADMIN.SaveRep oResultRep = new PDSADMIN.SaveRep();
            oResultRep.error = new Erreur();
            try
            {
                // Saving signer control lists needs MODIFY.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "savesigctllists", with the serialized SaveSignerCtlListsReq
                // as the body.
                string strRep = SendSignRequest("savesigctllists", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSaveSignerCtlLists error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmSaveSignerCtlLists
        
        #region SignAdmCntrSigners

        /// <summary>
        /// SignAdmCntrSigners
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.CntrSignersRep SignAdmCntrSigners(PDSADMIN.CntrSignersReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmCntrSigners method has been called"); }
            PDSADMIN.CntrSignersRep oResultRep = new PDSADMIN.CntrSignersRep();
            oResultRep.error = new Erreur();
            try
            {
                // Reading a contract's signers needs DETAIL.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // SignAdmCntrSigners and SignAdmCntrRawSigners take the same CntrSignersReq; only
                // the action key and the reply type differ.
                string strRep = SendSignRequest("cntrsigners", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.CntrSignersRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmCntrSigners error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmCntrSigners
        
        #region SignAdmCntrRawSigners

        /// <summary>
        /// SignAdmCntrRawSigners
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.CntrRawSignersRep SignAdmCntrRawSigners(PDSADMIN.CntrSignersReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmCntrRawSigners method has been called"); }
            PDSADMIN.CntrRawSignersRep oResultRep = new PDSADMIN.CntrRawSignersRep();
            oResultRep.error = new Erreur();
            try
            {
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The same request type as SignAdmCntrSigners goes out under the key
                // "cntrrawsigners".
                string strRep = SendSignRequest("cntrrawsigners", strReq, "/PDSADMIN/");
                // The answer is read into CntrRawSignersRep rather than CntrSignersRep, so the two
                // replies can evolve separately.
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.CntrRawSignersRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmCntrRawSigners error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmCntrRawSigners
        
        #region SignAdmCntrBinds

        /// <summary>
        /// SignAdmCntrBinds
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.CntrBindsRep SignAdmCntrBinds(PDSADMIN.CntrBindsReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmCntrBinds method has been called"); }
            PDSADMIN.CntrBindsRep oResultRep = new PDSADMIN.CntrBindsRep();
            oResultRep.error = new Erreur();
            try
            {
                // Reading binds needs DETAIL.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "cntrbinds"; the answer is read into CntrBindsRep.
                string strRep = SendSignRequest("cntrbinds", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.CntrBindsRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmCntrBinds error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmCntrBinds
        
        #region SignAdmSaveBinds

        /// <summary>
        /// SignAdmSaveBinds
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSaveBinds(PDSADMIN.SaveBindsReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSaveBinds method has been called"); }
            PDSADMIN.SaveRep oResultRep = new PDSADMIN.SaveRep();
            oResultRep.error = new Erreur();
            try
            {
                // Saving binds is a write and needs MODIFY.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_MODIFY_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "savebinds"; the outcome comes back as a SaveRep.
                string strRep = SendSignRequest("savebinds", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSaveBinds error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmSaveBinds
        
        #region SignAdmSignerIdentityList

        /// <summary>
        /// SignAdmSignerIdentityList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SignerIdentityListRep SignAdmSignerIdentityList(PDSADMIN.SignerIdentityListReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSignerIdentityList method has been called"); }
            PDSADMIN.SignerIdentityListRep oResultRep = new PDSADMIN.SignerIdentityListRep();
            oResultRep.error = new Erreur();
            try
            {
                // Listing signer identities needs DETAIL.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMCNTR", _RIGHT_SIGNATURE_ADM_CNTR_DETAIL_, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "sigidlist", with the serialized SignerIdentityListReq as the
                // body.
                string strRep = SendSignRequest("sigidlist", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SignerIdentityListRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSignerIdentityList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmSignerIdentityList
        
        #region SignAdmMessageList

        /// <summary>
        /// SignAdmMessageList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.MessageListRep SignAdmMessageList()
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmMessageList method has been called"); }
            PDSADMIN.MessageListRep oResultRep = new PDSADMIN.MessageListRep();
            oResultRep.error = new Erreur();
            try
            {
                // The module changes to SIGNADMMSG. This is the only call in the file that passes
                // a second right, _RIGHT_SIGNATURE_ADM_MSG_ACCESS_TEMPLATE_, in the fourth
                // argument; how the two rights combine is decided inside IsAllowedTo.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMMSG", _RIGHT_SIGNATURE_ADM_MSG_ACCESS_, _RIGHT_SIGNATURE_ADM_MSG_ACCESS_TEMPLATE_, 0))
                    return oResultRep;

                // The action key is "msglist", sent with an empty body because the method takes no
                // request.
                string strRep = SendSignRequest("msglist", "", "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.MessageListRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmMessageList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmMessageList
        
        #region SignAdmServerMessageList

        /// <summary>
        /// SignAdmServerMessageList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.ServerMessageListRep SignAdmServerMessageList()
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmServerMessageList method has been called"); }
            PDSADMIN.ServerMessageListRep oResultRep = new PDSADMIN.ServerMessageListRep();
            oResultRep.error = new Erreur();
            try
            {
                // Unlike SignAdmMessageList, listing server messages checks only the ACCESS right,
                // with no second right.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMMSG", _RIGHT_SIGNATURE_ADM_MSG_ACCESS_, 0, 0))
                    return oResultRep;

                // The action key is "smeslist", again sent with an empty body.
                string strRep = SendSignRequest("smeslist", "", "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.ServerMessageListRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmServerMessageList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmServerMessageList
        
        #region SignAdmSaveServerMessage

        /// <summary>
        /// SignAdmSaveServerMessage
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSaveServerMessage(PDSADMIN.SaveServerMessageReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSaveServerMessage method has been called"); }
            PDSADMIN.SaveRep oResultRep = new PDSADMIN.SaveRep();
            oResultRep.error = new Erreur();
            try
            {
                // The right depends on the request: create set to true needs CREATE, and false
                // needs UPDATE. Because p_oReq is dereferenced here inside the try, a null request
                // ends in the catch block, and the NullReferenceException is reported in the
                // error.
                int right = p_oReq.create ? _RIGHT_SIGNATURE_ADM_MSG_CREATE_ : _RIGHT_SIGNATURE_ADM_MSG_UPDATE_;
                // The right chosen above is passed as the only right, with both trailing arguments
                // zero.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMMSG", right, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key "savesmes" covers both creation and update. The create flag
                // travels inside the serialized body, so the back end receives the same flag that
                // chose the right.
                string strRep = SendSignRequest("savesmes", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSaveServerMessage error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }
        #endregion /SignAdmSaveServerMessage
        #region SignAdmDeleteServerMessageList

        /// <summary>
        /// SignAdmDeleteServerMessageList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmDeleteServerMessageList(List<PDSADMIN.DeleteServerMessageItem> p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmDeleteServerMessageList method has been called"); }
            PDSADMIN.SaveRep oResultRep = new PDSADMIN.SaveRep();
            oResultRep.error = new Erreur();
            try
            {
                // Deleting server messages needs the DELETE right of SIGNADMMSG.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMMSG", _RIGHT_SIGNATURE_ADM_MSG_DELETE_, 0, 0))
                    return oResultRep;

                // The parameter is a bare list, so it serializes as a JSON array rather than an
                // object. An empty list is still sent as an empty array.
                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "delsmes"; the outcome is reported through SaveRep like the
                // saves.
                string strRep = SendSignRequest("delsmes", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmDeleteServerMessageList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }
        #endregion /SignAdmDeleteServerMessageList
        #region SignAdmContactList

        /// <summary>
        /// SignAdmContactList
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.ContactListRep SignAdmContactList()
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmContactList method has been called"); }
            PDSADMIN.ContactListRep oResultRep = new PDSADMIN.ContactListRep();
            oResultRep.error = new Erreur();
            try
            {
                // Listing contacts is gated by the message ACCESS right under module SIGNADMMSG,
                // not by a contract right.
                if (!IsAllowedTo(oResultRep.error, "SIGNADMMSG", _RIGHT_SIGNATURE_ADM_MSG_ACCESS_, 0, 0))
                    return oResultRep;

                // The action key is "contactlist", sent with an empty body.
                string strRep = SendSignRequest("contactlist", "", "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.ContactListRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmContactList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmContactList
        
        #region SignAdmSaveMessage

        /// <summary>
        /// SignAdmSaveMessage
        /// </summary>
        [SwaggerWcfTagAttribute("DTS - SIGN")]
        public PDSADMIN.SaveRep SignAdmSaveMessage(PDSADMIN.SaveMessageReq p_oReq)
        {
            if (SIGN.Debug) { Console.WriteLine("SignAdmSaveMessage method has been called"); }
            PDSADMIN.SaveRep oResultRep = new PDSADMIN.SaveRep();
            oResultRep.error = new Erreur();
            try
            {
                // This uses the same create/update split as SignAdmSaveServerMessage, but with
                // SaveMessageReq. A null request again fails at this dereference and is reported
                // through the catch block.
                int right = p_oReq.create ? _RIGHT_SIGNATURE_ADM_MSG_CREATE_ : _RIGHT_SIGNATURE_ADM_MSG_UPDATE_;
                if (!IsAllowedTo(oResultRep.error, "SIGNADMMSG", right, 0, 0))
                    return oResultRep;

                string strReq = m_oJsonSerializer.Serialize(p_oReq);
                // The action key is "savemsg". The create flag inside the body matches the right
                // that was checked just above.
                string strRep = SendSignRequest("savemsg", strReq, "/PDSADMIN/");
                oResultRep = m_oJsonSerializer.Deserialize<PDSADMIN.SaveRep>(strRep);
            }
            catch (Exception ex)
            {
                oResultRep.error.number = ex.HResult;
                oResultRep.error.description = ex.Message;
                if (SIGN.Debug) { Console.WriteLine("SignAdmSaveMessage error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            return oResultRep;
        }

        #endregion /SignAdmSaveMessage
        #endregion /Actions generiques SIGNATURE
    }
}
