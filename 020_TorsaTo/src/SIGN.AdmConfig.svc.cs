/*
 * Exposes the signature service's administration operations as WCF endpoints that are also
 * described for Swagger. Each one is a thin relay to a remote admin back end. Every method follows
 * the same path: build an empty reply with a fresh Erreur, check the caller's rights with
 * IsAllowedTo under a module code such as SIGNADMEXIT or SIGNADMCUR, serialize the request with
 * the shared m_oJsonSerializer, pass it to SendSignRequest with an action name and the /PDSADMIN/
 * route, and deserialize the returned text into the reply type. Exceptions raised inside the try
 * block become an error number and message on the reply instead of escaping. The shared Debug flag
 * switches console tracing on and off.
 */
using DevTrends.WCFDataAnnotations;
using TorsaTo.PDSADMIN;
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.Web.Script.Serialization;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        #region SignatureDelMessageClass

        // API : SIGN -------------------------------------------------------------------
        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmDeleteMessageList(DeleteMessageListReq p_oReq)
        {
            // Console tracing only happens when Debug is set. Every endpoint below opens with the
            // same kind of line.
            if (Debug) Console.WriteLine("SignAdmDeleteMessageList method has been called");

            // The reply and its error object exist before the try block. This gives both the
            // rights check and the catch block an object to write into, even when no remote call
            // is ever made.
            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // IsAllowedTo receives the reply's error object, the module code SIGNADMMSG and
                // one right. The two trailing zeros fill the remaining right slots, which this
                // endpoint does not use.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMMSG", _RIGHT_SIGNATURE_ADM_MSG_DELETE_, 0, 0))
                {
                    // Returning here skips serialization and the remote call entirely. The reply
                    // then carries whatever the rights check left in its error object.
                    return oSaveRep;
                }

                // The request is serialized to JSON exactly as received. Nothing in it is checked
                // here, so any validation of its contents happens outside this method.
                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // The action name delmsgs selects the remote operation and /PDSADMIN/ selects the
                // admin route. The string SendSignRequest returns is parsed as JSON on the next
                // line.
                string l_repContent = SendSignRequest("delmsgs", l_reqContent, "/PDSADMIN/");

                // The deserialized object replaces the locally built reply, so its error now comes
                // from the remote JSON rather than from the object created above. If
                // SendSignRequest or Deserialize throws, this assignment never runs and the catch
                // block writes into the original reply instead.
                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                // The exception's HResult becomes the error number. A failure to parse the remote
                // answer is therefore reported the same way as a transport failure, and the two
                // can only be told apart by the message.
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                // The stack trace goes only to the console. The reply carries just the number and
                // the message.
                if (Debug) Console.WriteLine("SignAdmDeleteMessageList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            // The same variable is returned on success, on refusal and on failure, so callers must
            // inspect error to tell these outcomes apart.
            return oSaveRep;

        }


        #endregion

        #region ClassSignatureApplication
        // API : PDS Exit -------------------------------------------------------------------
        [SwaggerWcfTag("DTS - SIGN")]
        public AppListRep SignAdmAppList()
        {
            // Listing applications needs only the access right of SIGNADMEXIT, the same right the
            // exit list checks.
            if (Debug) Console.WriteLine("SignAdmAppList method has been called");

            AppListRep oRep = new AppListRep();
            oRep.error = new Erreur();

            try
            {

                if (!IsAllowedTo(oRep.error, "SIGNADMEXIT", _RIGHT_SIGNATURE_ADM_TRT_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                // The applist action takes no parameters, so an empty string is sent as the body
                // instead of serialized JSON.
                string l_repContent = SendSignRequest("applist", "", "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<AppListRep>(l_repContent);



            }
            catch (Exception ex)
            {
                // An exception here leaves the reply as it was built above, with no application
                // list, so only error tells the caller what happened.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmAppList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }




        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmSaveApp(SaveAppReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSaveApp method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // Saving an application is gated on the update right of SIGNADMEXIT alone. No
                // separate create right is passed, unlike SignAdmSaveExit further down.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMEXIT", _RIGHT_SIGNATURE_ADM_TRT_UPDATE_, 0, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // The saveapp action answers with a plain SaveRep, like every other save and
                // delete endpoint in the exit region.
                string l_repContent = SendSignRequest("saveapp", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmSaveApp error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }




        /// <summary>
        /// The request is a bare list of DeleteAppItem rather than a wrapper object. It is
        /// therefore serialized as a JSON array, not as an object with named fields.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmDeleteAppList(List<DeleteAppItem> p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmDeleteAppList method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // An empty or null list is not rejected at this point. After the rights check it
                // is serialized and forwarded to delapp as it is.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMEXIT", _RIGHT_SIGNATURE_ADM_TRT_DELETE_, 0, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("delapp", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmDeleteAppList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }
        #endregion


        #region ClasseSignatureTreatment
        // API : PDS Exit -------------------------------------------------------------------
        [SwaggerWcfTag("DTS - SIGN")]
        public ExitListRep SignAdmExitList(ExitListReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmExitList method has been called");

            ExitListRep oRep = new ExitListRep();
            oRep.error = new Erreur();

            try
            {

                // Reading exits shares the access right with SignAdmAppList, so any caller cleared
                // for one list is cleared for the other.
                if (!IsAllowedTo(oRep.error, "SIGNADMEXIT", _RIGHT_SIGNATURE_ADM_TRT_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // Unlike the parameterless list calls, this one forwards a serialized ExitListReq
                // to the exitlist action.
                string l_repContent = SendSignRequest("exitlist", l_reqContent, "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<ExitListRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmExitList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }



        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmUpdateExitOrder(ExitRefListReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmUpdateExitOrder method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // Reordering exits is checked as an update of SIGNADMEXIT.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMEXIT", _RIGHT_SIGNATURE_ADM_TRT_UPDATE_, 0, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // ExitRefListReq serves both reordering and deletion. Only the action name tells
                // the remote side which one to perform: exitorder here, delexit in
                // SignAdmDeleteExitList.
                string l_repContent = SendSignRequest("exitorder", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmUpdateExitOrder error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }


        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmDeleteExitList(ExitRefListReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmDeleteExitList method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // Deleting exits needs the delete right of SIGNADMEXIT, which is checked
                // separately from update and access.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMEXIT", _RIGHT_SIGNATURE_ADM_TRT_DELETE_, 0, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("delexit", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmDeleteExitList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }


        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmSaveExit(SaveExitReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSaveExit method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // Two rights are passed here, update and create, where most endpoints pass one.
                // How IsAllowedTo combines the filled slots decides whether either right or both
                // are required.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMEXIT", _RIGHT_SIGNATURE_ADM_TRT_UPDATE_, _RIGHT_SIGNATURE_ADM_TRT_CREATE_, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // The saveexit action receives the whole SaveExitReq. No distinction between a new
                // exit and an existing one is made on this side.
                string l_repContent = SendSignRequest("saveexit", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmSaveExit error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }
        #endregion


        #region ClasseSignatureCurrency
        [SwaggerWcfTag("DTS - SIGN")]
        public AdmCurrencyListRep SignAdmCurrencyList()
        {
            if (Debug) Console.WriteLine("SignAdmCurrencyList method has been called");

            AdmCurrencyListRep oRep = new AdmCurrencyListRep();
            oRep.error = new Erreur();

            try
            {

                // Currency endpoints use their own module code, SIGNADMCUR, and their own set of
                // rights, separate from the exit rights.
                if (!IsAllowedTo(oRep.error, "SIGNADMCUR", _RIGHT_SIGNATURE_ADM_CUR_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                // curlist takes an empty body, like the other parameterless list actions.
                string l_repContent = SendSignRequest("curlist", "", "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<AdmCurrencyListRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmCurrencyList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }

        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmSaveCurrency(SaveAdmCurrencyReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSaveCurrency method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // As in SignAdmSaveExit, both the update and the create rights are passed, here
                // under SIGNADMCUR.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMCUR", _RIGHT_SIGNATURE_ADM_CUR_UPDATE_, _RIGHT_SIGNATURE_ADM_CUR_CREATE_, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("savecur", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmSaveCurrency error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }

        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmDeleteCurrencyList(DeleteAdmCurrencyListReq p_oReq)
        {
            // The trace text uses the name SignAdmDeleteCurrency, and so does the error trace
            // below. Log lines for this endpoint therefore appear under that name rather than
            // under the method's own name.
            if (Debug) Console.WriteLine("SignAdmDeleteCurrency method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // Deleting currencies checks only the delete right of SIGNADMCUR.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMCUR", _RIGHT_SIGNATURE_ADM_CUR_DELETE_, 0, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("delcur", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmDeleteCurrency error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }
        #endregion


        #region ClasseSignatureConfig
        [SwaggerWcfTag("DTS - SIGN")]
        public ConfigRep SignAdmGetConfig()
        {
            if (Debug) Console.WriteLine("SignAdmGetConfig method has been called");

            ConfigRep oRep = new ConfigRep();
            oRep.error = new Erreur();

            try
            {

                // Reading the configuration needs the access right of SIGNADMCONF.
                if (!IsAllowedTo(oRep.error, "SIGNADMCONF", _RIGHT_SIGNATURE_ADM_CONF_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                // getconf takes no parameters and sends an empty body. The returned JSON is read
                // as a ConfigRep.
                string l_repContent = SendSignRequest("getconf", "", "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<ConfigRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmGetConfig error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }

        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmSaveConfig(SaveConfigReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSaveConfig method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // Saving the configuration needs only the update right of SIGNADMCONF. No create
                // right is checked.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMCONF", _RIGHT_SIGNATURE_ADM_CONF_UPDATE_, 0, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("saveconf", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmSaveConfig error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }

        [SwaggerWcfTag("DTS - SIGN")]
        public PurgeRep SignAdmPurge(PurgeReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmPurge method has been called");

            PurgeRep oPurgeRep = new PurgeRep();
            oPurgeRep.error = new Erreur();

            try
            {
                // Purging has its own right within SIGNADMCONF, distinct from the update right
                // that SignAdmSaveConfig checks.
                if (!IsAllowedTo(oPurgeRep.error, "SIGNADMCONF", _RIGHT_SIGNATURE_ADM_CONF_PURGE_, 0, 0))
                {
                    return oPurgeRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("purge", l_reqContent, "/PDSADMIN/");

                // The purge action must answer in the PurgeRep shape rather than SaveRep, because
                // that is the type used to read its reply.
                oPurgeRep = m_oJsonSerializer.Deserialize<PurgeRep>(l_repContent);

            }
            catch (Exception ex)
            {
                // If the purge request fails in transit, the caller only sees the exception's
                // number and message. This method cannot tell whether the remote side had already
                // started purging.
                oPurgeRep.error.number = ex.HResult;
                oPurgeRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmPurge error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oPurgeRep;

        }
        #endregion


        #region ClasseSignatureLock

        [SwaggerWcfTag("DTS - SIGN")]
        public LockListRep SignAdmLockList()
        {
            if (Debug) Console.WriteLine("SignAdmLockList method has been called");

            LockListRep oRep = new LockListRep();
            oRep.error = new Erreur();

            try
            {

                // Lock endpoints use the module code SIGNADMLOCK. Listing needs its access right.
                if (!IsAllowedTo(oRep.error, "SIGNADMLOCK", _RIGHT_SIGNATURE_ADM_LOCK_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                // locklist takes an empty body, like the other list actions that have no
                // parameters.
                string l_repContent = SendSignRequest("locklist", "", "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<LockListRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmLockList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }



        [SwaggerWcfTag("DTS - SIGN")]
        public SaveRep SignAdmUnlockList(UnlockListReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmUnlockList method has been called");

            SaveRep oSaveRep = new SaveRep();
            oSaveRep.error = new Erreur();

            try
            {
                // Unlocking needs the unlock right of SIGNADMLOCK, which is separate from the
                // access right that SignAdmLockList checks.
                if (!IsAllowedTo(oSaveRep.error, "SIGNADMLOCK", _RIGHT_SIGNATURE_ADM_LOCK_UNLOCK_, 0, 0))
                {
                    return oSaveRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // The unlock action receives the serialized UnlockListReq and answers with a
                // SaveRep.
                string l_repContent = SendSignRequest("unlock", l_reqContent, "/PDSADMIN/");

                oSaveRep = m_oJsonSerializer.Deserialize<SaveRep>(l_repContent);

            }
            catch (Exception ex)
            {
                oSaveRep.error.number = ex.HResult;
                oSaveRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmUnlockList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oSaveRep;

        }
        #endregion


        #region ClassSignatureReport
        [SwaggerWcfTag("DTS - SIGN")]
        public EditCreateRep SignAdmEditRulesCreate(EditRulesCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmEditRulesCreate method has been called");

            EditCreateRep oRep = new EditCreateRep();
            oRep.error = new Erreur();

            try
            {

                // All four report endpoints, including the two create calls, check only the access
                // right of SIGNADMRPT. No create or update right is involved.
                if (!IsAllowedTo(oRep.error, "SIGNADMRPT", _RIGHT_SIGNATURE_ADM_RPT_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // editrulescreate answers with an EditCreateRep, the same reply type that
                // editstatuscreate uses in SignAdmEditStatusCreate.
                string l_repContent = SendSignRequest("editrulescreate", l_reqContent, "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<EditCreateRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmEditRulesCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }


        [SwaggerWcfTag("DTS - SIGN")]
        public EditGetRep SignAdmEditRulesGet(EditGetReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmEditRulesGet method has been called");

            EditGetRep oRep = new EditGetRep();
            oRep.error = new Erreur();

            try
            {

                if (!IsAllowedTo(oRep.error, "SIGNADMRPT", _RIGHT_SIGNATURE_ADM_RPT_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // Rules retrieval and status retrieval share EditGetReq and EditGetRep. Only the
                // action name, editrulesget here or editstatusget in SignAdmEditStatusGet, selects
                // which report is returned.
                string l_repContent = SendSignRequest("editrulesget", l_reqContent, "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<EditGetRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmEditRulesGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }



        [SwaggerWcfTag("DTS - SIGN")]
        public EditCreateRep SignAdmEditStatusCreate(EditStatusCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmEditStatusCreate method has been called");

            EditCreateRep oRep = new EditCreateRep();
            oRep.error = new Erreur();

            try
            {

                if (!IsAllowedTo(oRep.error, "SIGNADMRPT", _RIGHT_SIGNATURE_ADM_RPT_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // The editstatuscreate action receives the serialized EditStatusCreateReq.
                string l_repContent = SendSignRequest("editstatuscreate", l_reqContent, "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<EditCreateRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmEditStatusCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }


        [SwaggerWcfTag("DTS - SIGN")]
        public EditGetRep SignAdmEditStatusGet(EditGetReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmEditStatusGet method has been called");

            EditGetRep oRep = new EditGetRep();
            oRep.error = new Erreur();

            try
            {

                if (!IsAllowedTo(oRep.error, "SIGNADMRPT", _RIGHT_SIGNATURE_ADM_RPT_ACCESS_, 0, 0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // This mirrors SignAdmEditRulesGet with the action editstatusget. The same
                // EditGetReq type is forwarded unchanged.
                string l_repContent = SendSignRequest("editstatusget", l_reqContent, "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<EditGetRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmEditStatusGet error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }
        #endregion


        #region ClasseSignatatorySetup
        [SwaggerWcfTag("DTS - SIGN")]
        public SignatoryGrpDeleteRep SignAdmSignatoryGrpDelete(SignatoryGrpDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSignatoryGrpDelete method has been called");

            SignatoryGrpDeleteRep oRep = new SignatoryGrpDeleteRep();
            oRep.error = new Erreur();

            try
            {

                // Signatory-group endpoints each check one dedicated right of SIGNADMSIGNATORY:
                // delete here, create and update in the two methods below. None of them also
                // checks an access right.
                if (!IsAllowedTo(oRep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_DELETE_, 0,0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("signatorygrpdelete", l_reqContent, "/PDSADMIN/");

                // Each signatory-group action has its own reply type, so the remote side must
                // answer in the shape this line expects.
                oRep = m_oJsonSerializer.Deserialize<SignatoryGrpDeleteRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmSignatoryGrpDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }

        [SwaggerWcfTag("DTS - SIGN")]
        public SignatoryGrpCreateRep SignAdmSignatoryGrpCreate(SignatoryGrpCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSignatoryGrpCreate method has been called");

            SignatoryGrpCreateRep oRep = new SignatoryGrpCreateRep();
            oRep.error = new Erreur();

            try
            {

                // Creating a group needs only the create right. Unlike the exit and currency
                // saves, no update right is passed alongside it.
                if (!IsAllowedTo(oRep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_CREATE_, 0, 0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                // The signatorygrpcreate action receives the full SignatoryGrpCreateReq as JSON.
                string l_repContent = SendSignRequest("signatorygrpcreate", l_reqContent, "/PDSADMIN/");

                oRep = m_oJsonSerializer.Deserialize<SignatoryGrpCreateRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmSignatoryGrpCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }

        [SwaggerWcfTag("DTS - SIGN")]
        public SignatoryGrpUpdateRep SignAdmSignatoryGrpUpdate(SignatoryGrpUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("SignAdmSignatoryGrpUpdate method has been called");

            SignatoryGrpUpdateRep oRep = new SignatoryGrpUpdateRep();
            oRep.error = new Erreur();

            try
            {

                // Updating a group needs only the update right of SIGNADMSIGNATORY.
                if (!IsAllowedTo(oRep.error, "SIGNADMSIGNATORY", _RIGHT_SIGNATURE_ADM_SIGNATORYGRP_SETUP_UPDATE_, 0, 0))
                {
                    return oRep;
                }

                string l_reqContent = m_oJsonSerializer.Serialize(p_oReq);
                string l_repContent = SendSignRequest("signatorygrpupdate", l_reqContent, "/PDSADMIN/");

                // The answer is read as a SignatoryGrpUpdateRep, which replaces the local reply
                // together with its error object.
                oRep = m_oJsonSerializer.Deserialize<SignatoryGrpUpdateRep>(l_repContent);



            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug) Console.WriteLine("SignAdmSignatoryGrpUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return oRep;

        }
        #endregion
    }
}
