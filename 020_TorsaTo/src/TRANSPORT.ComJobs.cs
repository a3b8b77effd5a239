/*
 * Exposes transport administration operations as service methods. Each method checks the logged
 * user's rights and the workgroup's widget profile, serialises the request to JSON, and passes it
 * to SendComRequest under a fixed command name. It then deserialises the JSON reply into the
 * response type. State is shared across the partial class: the logged user, the widget information
 * dictionary keyed by web workgroup and then by widget, the JSON serializer, and the widget XML
 * navigator. An exception raised inside a method's try block is copied into the response's error
 * number and description. The private helpers gate calls on rights and profile, and build
 * encrypted widget parameters from the widget XML.
 */
using System;
using System.Diagnostics;
using System.ServiceModel;
using System.Text;
using System.Xml.XPath;

using System.IO;
using System.Diagnostics.Eventing.Reader;
using PrClnt = Belmemex.client;
using UMAPILib;
using static UMAPILib.UmapiEnums;
using SwaggerWcf.Attributes;
using DevTrends.WCFDataAnnotations;
using System.Security.Cryptography;

using TorsaTo.BCPADMIN;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        //-------------------------------------------------------
        // ADMINBOX
        //-------------------------------------------------------
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmInboxAttachedFileRep TrsprtAdmInboxAttachedFile(AdmInboxAttachedFileReq p_oReq)
        {
            // Trace output goes to the console only when Debug is on, and the catch block prints
            // the stack trace under the same switch.
            if (Debug)
                System.Console.WriteLine("TrsprtAdmInboxAttachedFile method has been called");

            // The response and its Erreur are created before the try, so the rights check and the
            // catch block always have an error object to fill. A successful call replaces this
            // whole object.
            var oRep = new AdmInboxAttachedFileRep();
            oRep.error = new Erreur();

            try
            {
                // IsAllowedTo returns true only if the user holds the view right and the
                // TRSPRTADMINBOX widget profile is FRPCOM. If the right is missing, it writes the
                // permission error. If only the profile differs, it returns false with the error
                // left blank, so the caller gets an empty response.
                if (IsAllowedTo(oRep.error, "TRSPRTADMINBOX", _RIGHT_TRANSPORT_ADMREF_INBOX_VIEW_))
                {
                    // The request goes out as JSON under the adminboxaf command, and the JSON
                    // reply is deserialised straight into the response type. That response then
                    // carries whatever error block the reply held.
                    string strReq = m_oJsonSerializer.Serialize(p_oReq);
                    string strResp = SendComRequest("adminboxaf", true, strReq);
                    oRep = m_oJsonSerializer.Deserialize<AdmInboxAttachedFileRep>(strResp);
                }
            }
            catch (Exception e)
            {
                // HResult and Message are copied so the caller sees the failure as response data
                // rather than a service fault. oRep is still the object created above, because the
                // assignment from the reply never ran.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmInboxAttachedFile error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AssignContractSelectionListRep TrsprtAssignContractSelectionList(AssignContractSelectionReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("TrsprtAssignContractSelectionList method has been called");

            var oRep = new AssignContractSelectionListRep();
            oRep.error = new Erreur();

            try
            {
                // Listing contracts for assignment checks the assign right, not the view right, so
                // a user who may only view the inbox is refused here.
                if (IsAllowedTo(oRep.error, "TRSPRTADMINBOX", _RIGHT_TRANSPORT_ADMREF_INBOX_ASSIGN_))
                {
                    string strReq = m_oJsonSerializer.Serialize(p_oReq);
                    string strResp = SendComRequest("adminboxassigncntrlist", true, strReq);
                    oRep = m_oJsonSerializer.Deserialize<AssignContractSelectionListRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAssignContractSelectionList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmInboxAssign(AdmInboxAssignReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("TrsprtAdmInboxAssign method has been called");

            var oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // This uses the same assign right as the contract list. The reply is deserialised
                // as a plain ErrorRep, so its error block is the only output.
                if (IsAllowedTo(oRep.error, "TRSPRTADMINBOX", _RIGHT_TRANSPORT_ADMREF_INBOX_ASSIGN_))
                {
                    string strReq = m_oJsonSerializer.Serialize(p_oReq);
                    string strResp = SendComRequest("adminboxassign", true, strReq);
                    oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmInboxAssign error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        //-------------------------------------------------------
        // MANAGECOM
        //-------------------------------------------------------
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmComJobListFiltersRep TrsprtAdmComJobListFilters()
        {
            if (Debug)
                System.Console.WriteLine("TrsprtAdmComJobListFilters method has been called");

            var oRep = new AdmComJobListFiltersRep();
            oRep.error = new Erreur();

            try
            {
                // No request object is serialised here. The command is sent with an empty payload,
                // and access rests on the monitoring access right of the TRSPRTADMMON widget.
                if (IsAllowedTo(oRep.error, "TRSPRTADMMON", _RIGHT_TRANSPORT_ADM_MONCOM_ACCESS_))
                {
                    string strResp = SendComRequest("admmonfilters", true, "");
                    oRep = m_oJsonSerializer.Deserialize<AdmComJobListFiltersRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmComJobListFilters error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }


        [SwaggerWcfTag("DTS - TRANSPORT")]
        public AdmComJobListRep TrsprtAdmComJobList(AdmComJobListReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("TrsprtAdmComJobList method has been called");

            var oRep = new AdmComJobListRep();
            oRep.error = new Erreur();

            try
            {
                // Listing jobs needs the same access right as loading the filters.
                if (IsAllowedTo(oRep.error, "TRSPRTADMMON", _RIGHT_TRANSPORT_ADM_MONCOM_ACCESS_))
                {
                    string strReq = m_oJsonSerializer.Serialize(p_oReq);
                    string strResp = SendComRequest("admcomjoblist", true, strReq);
                    oRep = m_oJsonSerializer.Deserialize<AdmComJobListRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmComJobList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmComJobAdd(AdmComJobAddReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("TrsprtAdmComJobAdd method has been called");

            var oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Adding an immediate job has its own right, separate from the access right used
                // for listing.
                if (IsAllowedTo(oRep.error, "TRSPRTADMMON", _RIGHT_TRANSPORT_ADM_MONCOM_IMMEDIATECOM_))
                {
                    // The profile is tested again here, directly on the dictionary. Its indexers
                    // throw KeyNotFoundException if the workgroup or widget entry is absent, and
                    // the catch turns that into an error response.
                    if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMMON"].Profile == "FRPCOM")
                    {
                        string strReq = m_oJsonSerializer.Serialize(p_oReq);
                        string strResp = SendComRequest("admcomjobadd", true, strReq);
                        oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strResp);
                    }
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmComJobAdd error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtAdmComJobRelaunch(AdmComJobRelaunchReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("TrsprtAdmComJobRelaunch method has been called");

            var oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                // Relaunching is gated by its own relaunch right, and the reply is read as a plain
                // ErrorRep.
                if (IsAllowedTo(oRep.error, "TRSPRTADMMON", _RIGHT_TRANSPORT_ADM_MONCOM_RELAUNCH_))
                {
                    string strReq = m_oJsonSerializer.Serialize(p_oReq);
                    string strResp = SendComRequest("admcomjobrelaunch", true, strReq);
                    oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtAdmComJobRelaunch error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtSuspendComJobList(SuspendComJobListReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("SuspendComJobList method has been called");

            var oRep = new ErrorRep();
            oRep.error = new Erreur();

            // An absent or empty reference list counts as nothing to do. The method returns a
            // blank error without checking rights or contacting the server.
            if (p_oReq.listref == null || p_oReq.listref.Length == 0)
                return oRep;

            try
            {
                // Check user's right
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADM_MONCOM_SUSPEND_))
                {
                    // The right is checked inline rather than through IsAllowedTo. As in that
                    // helper, a refusal stores the refused right's value as the error number, next
                    // to the shared permission message.
                    oRep.error.number = (int)_RIGHT_TRANSPORT_ADM_MONCOM_SUSPEND_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // With any profile other than FRPCOM, nothing is sent and the blank-error response
                // is returned, the same outcome as an empty list.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMMON"].Profile == "FRPCOM")
                {
                    string strReq = m_oJsonSerializer.Serialize(p_oReq);
                    string strResp = SendComRequest("suspendcomjoblist", true, strReq);
                    oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("SuspendComJobList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtDestroyComJobList(DestroyComJobListReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("DestroyComJobList method has been called");

            var oRep = new ErrorRep();
            oRep.error = new Erreur();


            // The empty-list shortcut here works the same way as in the suspend method, returning
            // before any rights check.
            if (p_oReq.listref == null || p_oReq.listref.Length == 0)
                return oRep;

            try
            {
                // Check user's right
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADM_MONCOM_DESTROY_))
                {
                    // A refused destroy right is reported with that right's value as the error
                    // number.
                    oRep.error.number = (int)_RIGHT_TRANSPORT_ADM_MONCOM_DESTROY_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The destroycomjoblist command is sent only under the FRPCOM profile of
                // TRSPRTADMMON. Otherwise the response stays blank.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMMON"].Profile == "FRPCOM")
                {
                    string strReq = m_oJsonSerializer.Serialize(p_oReq);
                    string strResp = SendComRequest("destroycomjoblist", true, strReq);
                    oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("DestroyComJobList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }







        //-------------------------------------------------------
        // ADMMON
        //-------------------------------------------------------
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public BCPCommStateRep TrsprtGetBCPCommStatus()
        {
            if (Debug)
                System.Console.WriteLine("TrsprtGetBCPCommStatus method has been called");

            var oRep = new BCPCommStateRep();
            oRep.error = new Erreur();

            try
            {
                // Status, start and stop all share the update right, so reading the communication
                // state needs the same permission as changing it.
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADM_MONCOM_UPDATECM_))
                {
                    oRep.error.number = (int)_RIGHT_TRANSPORT_ADM_MONCOM_UPDATECM_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                // With any other profile, the fresh response is returned untouched, so its state
                // fields keep their initial values and the error is blank.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMMON"].Profile == "FRPCOM")
                {
                    // admmonstatus takes no payload, and its reply is read as BCPCommStateRep.
                    string strResp = SendComRequest("admmonstatus", true, "");
                    oRep = m_oJsonSerializer.Deserialize<BCPCommStateRep>(strResp);
                }

            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtGetBCPCommStatus error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtStartBCPComm()
        {
            if (Debug)
                System.Console.WriteLine("TrsprtStartBCPComm method has been called");

            var oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADM_MONCOM_UPDATECM_))
                {
                    oRep.error.number = (int)_RIGHT_TRANSPORT_ADM_MONCOM_UPDATECM_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMMON"].Profile == "FRPCOM")
                {
                    // admmonstart takes no payload and answers with only an error block.
                    string strResp = SendComRequest("admmonstart", true, "");
                    oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtStartBCPComm error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public ErrorRep TrsprtStopBCPComm()
        {
            if (Debug)
                System.Console.WriteLine("TrsprtStopBCPComm method has been called");

            var oRep = new ErrorRep();
            oRep.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADM_MONCOM_UPDATECM_))
                {
                    oRep.error.number = (int)_RIGHT_TRANSPORT_ADM_MONCOM_UPDATECM_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMMON"].Profile == "FRPCOM")
                {
                    // admmonstop mirrors the start command: no payload, and an ErrorRep reply.
                    string strResp = SendComRequest("admmonstop", true, "");
                    oRep = m_oJsonSerializer.Deserialize<ErrorRep>(strResp);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtStopBCPComm error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtCopyrightsGetRep TrsprtCopyrightsGet(TrsprtCopyrightsGetReq p_oReq)
        {
            if (Debug)
                System.Console.WriteLine("TrsprtCopyrightsGet method has been called");

            var oRep = new TrsprtCopyrightsGetRep();
            oRep.error = new Erreur();

            try
            {
                // The widget name from the request selects both the dictionary entry and the XPath
                // filter below. An unknown name makes the indexer throw, and the catch reports it.
                string strProfile = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[p_oReq.widget].Profile;
                if (strProfile != "SELFWORKING")
                {
                    // This selects the model element for this profile under the named widget. For
                    // widget TRSPRTADMMON and profile FRPCOM, the path reads /widgets/widget[@n =
                    // 'TRSPRTADMMON']/model[@m = 'FRPCOM'].
                    XPathNavigator navXmlWidgetDescTag = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = '" + p_oReq.widget + "']/model[@m = '" + strProfile + "']");
                    if (navXmlWidgetDescTag != null)
                    {
                        XPathNavigator navWidgetAuth = navXmlWidgetDescTag.SelectSingleNode("display/copyrights");
                        if (navWidgetAuth != null)
                        {
                            if (navWidgetAuth.Value.ToString() == "false")
                            {
                                oRep.copyrights = false;
                            }

                        }
                    }
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                    System.Console.WriteLine("TrsprtCopyrightsGet error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                return oRep;
            }

            return oRep;
        }
        #region Private Function


        /// <summary>
        /// Grants access if the user holds any one of the listed rights. On refusal, the error
        /// number is the first right in the array, or 0 for an empty array. For rights {A, B} where
        /// the user holds only B, isAllowed becomes true, and the result then depends on the widget
        /// profile being FRPCOM.
        /// </summary>
        private bool IsAllowedTo(Erreur error, string widget, int[] iFunctionRights)
        {
            bool isAllowed = false;

            int iRight = iFunctionRights.Length > 0 ? iFunctionRights[0] : 0;
            foreach (int iFunctionRight in iFunctionRights)
            {
                // The loop does not stop at the first match. Every right in the array is queried
                // and ORed into the result.
                isAllowed |= m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)iFunctionRight);
            }

            if (!isAllowed)
            {
                error.number = iRight;
                error.description = _PERMISSION_ERROR_MSG_;
            }
            else
            {
                // Holding a right is not enough: the result is overwritten with the profile test.
                // The method therefore returns false with no error text when the widget profile is
                // not FRPCOM.
                isAllowed = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[widget].Profile == "FRPCOM";
            }
            return isAllowed;
        }

        /// <summary>
        /// In this two-right variant, the second right is consulted only when the first is refused
        /// and the second is non-zero, so 0 means no fallback. The refusal error always reports the
        /// first right, even when both were checked.
        /// </summary>
        private bool IsAllowedTo(Erreur error, string widget, int iFunctionRight, int iFunctionRight2 = 0)
        {
            bool isAllowed2 = false;
            bool isAllowed = m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)iFunctionRight);

            if (!isAllowed && iFunctionRight2 != 0)
                isAllowed2 = m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)iFunctionRight2);

            if (!isAllowed && !isAllowed2)
            {
                error.number = iFunctionRight;
                error.description = _PERMISSION_ERROR_MSG_;
            }
            else
            {
                // As in the array overload, a granted right is replaced by the FRPCOM profile test
                // for the named widget.
                isAllowed = m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos[widget].Profile == "FRPCOM";
            }
            return isAllowed;
        }

        /// <summary>
        /// Throws rather than returning a flag, so a caller must let the exception reach its catch
        /// block to report it. A user passes only when their code equals the web user code and
        /// their security level is administrator.
        /// </summary>
        private void m_CheckUserRightForAdmRef()
        {
            // Federated users cannot modify inbox file
            if (m_oLoggedUser.Code != m_strWebUser)
                throw new Exception("Federated users are not allowed for Administration");

            // Only Admin User can modify inbox file
            if (m_oLoggedUser.SecurityLevel != UmapiSecurityLevelEnum.UMAPI_SECL_ADMIN)
                throw new Exception("Standard users are not allowed for Administration");
        }

        /// <summary>
        /// Builds a new WidgetParams and assigns it to the ref argument only at the end. If any
        /// step throws, the caller's object is left as it was.
        /// </summary>
        private void m_GetWidgetParams(ref WidgetParams p_oWidgetParams)
        {
            // The workgroup's functional profile, not the widget profile, decides which branch
            // runs.
            string strFunctionalProfile = m_dicWidgetInfo[m_strWebWorkgroup].FunctionalProfile;
            WidgetParams oWidgetParams = new WidgetParams();

            // profil autre que FRP ou TRS
            if (strFunctionalProfile != "SELFWORKING" && strFunctionalProfile != "FRPTREASURY")
            {
                // on est en DBMS ORACLE ou MS SQL SERVER
                bool bOracleMode = m_oLoggedUser.IsOracleConnection();

                // Whatever the workgroup, the security data is read from the FRPCOM model of
                // TRSPRTMANAGECOM. If that model is missing, the method throws with the message
                // unknown widget model.
                XPathNavigator navXmlWidgetDescTag = m_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'TRSPRTMANAGECOM']/model[@m = 'FRPCOM']");
                if (navXmlWidgetDescTag != null)
                {
                    // A single AES encryptor in CBC mode with PKCS7 padding, using the key and IV
                    // set here, encrypts all three values below. PKCS7 rounds the cipher text up
                    // to the next 16-byte block and adds a full block when the length is already a
                    // multiple of 16. A 20-byte value therefore becomes 32 bytes, or 44 base64
                    // characters, and a 16-byte value also becomes 32.
                    using (Aes oAes = Aes.Create())
                    {
                        oAes.Key = Encoding.Default.GetBytes("KEY_PLACEHOLDER_");
                        oAes.IV = Encoding.Default.GetBytes("IV_PLACEHOLDER__");
                        oAes.Mode = CipherMode.CBC;
                        oAes.Padding = PaddingMode.PKCS7;

                        using (ICryptoTransform oCryptoTransform = oAes.CreateEncryptor())
                        {
                            byte[] baSource = null;
                            // The child element under account is chosen by the database kind: ora
                            // for an Oracle connection, sql otherwise.
                            string dbms = bOracleMode ? "ora" : "sql";
                            // Each value is stored in the XML as base64 of UTF-8 text. The
                            // security element is matched on the functional profile, and it must
                            // exist with the requested child for its Value to be read.
                            oWidgetParams.authorizedaccounts = Encoding.UTF8.GetString(Convert.FromBase64String(navXmlWidgetDescTag.SelectSingleNode("security[@s = '" + strFunctionalProfile + "']/authoraccount").Value.ToString()));
                            // Placeholders are substituted after decoding. The authorised accounts
                            // text takes the functional catalogue, the logged user code and the
                            // federated user, while the account and BIC values below take only the
                            // catalogue.
                            oWidgetParams.authorizedaccounts = oWidgetParams.authorizedaccounts.Replace("$FUNCTIONALCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog);
                            oWidgetParams.authorizedaccounts = oWidgetParams.authorizedaccounts.Replace("$UMUSER$", m_oLoggedUser.Code);
                            oWidgetParams.authorizedaccounts = oWidgetParams.authorizedaccounts.Replace("$FEDUSER$", m_strFedUser);

                            // The bytes to encrypt come from Encoding.Default, so for characters
                            // outside ASCII they depend on the system code page. The cipher bytes
                            // are then base64 encoded into the same field.
                            baSource = Encoding.Default.GetBytes(oWidgetParams.authorizedaccounts);
                            oWidgetParams.authorizedaccounts = Convert.ToBase64String(oCryptoTransform.TransformFinalBlock(baSource, 0, baSource.Length));

                            // The account value follows the same decode, substitute, encrypt and
                            // encode sequence, read from the ora or sql child chosen above.
                            oWidgetParams.accountvalue = Encoding.UTF8.GetString(Convert.FromBase64String(navXmlWidgetDescTag.SelectSingleNode("security[@s = '" + strFunctionalProfile + "']/account/" + dbms).Value.ToString()));
                            oWidgetParams.accountvalue = oWidgetParams.accountvalue.Replace("$FUNCTIONALCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog);
                            baSource = Encoding.Default.GetBytes(oWidgetParams.accountvalue);
                            oWidgetParams.accountvalue = Convert.ToBase64String(oCryptoTransform.TransformFinalBlock(baSource, 0, baSource.Length));

                            // The BIC value is processed exactly like the account value,
                            // substituting only the functional catalogue.
                            oWidgetParams.bicvalue = Encoding.UTF8.GetString(Convert.FromBase64String(navXmlWidgetDescTag.SelectSingleNode("security[@s = '" + strFunctionalProfile + "']/bic").Value.ToString()));
                            oWidgetParams.bicvalue = oWidgetParams.bicvalue.Replace("$FUNCTIONALCATALOG$", m_dicWidgetInfo[m_strWebWorkgroup].FunctionalCatalog);
                            baSource = Encoding.Default.GetBytes(oWidgetParams.bicvalue);
                            oWidgetParams.bicvalue = Convert.ToBase64String(oCryptoTransform.TransformFinalBlock(baSource, 0, baSource.Length));
                        }
                    }

                    // A user counts as federated when their code differs from the web user, the
                    // same test m_CheckUserRightForAdmRef uses to refuse access.
                    oWidgetParams.isuserferate = false;
                    if (m_oLoggedUser.Code != m_strWebUser)
                        oWidgetParams.isuserferate = true;

                    // The admin flag is true only for the administrator security level.
                    oWidgetParams.isuseradmin = m_oLoggedUser.SecurityLevel == UmapiSecurityLevelEnum.UMAPI_SECL_ADMIN;
                }
                else
                {
                    throw new Exception("unknown widget model.");
                }
            }
            else
            {
                // SELFWORKING and FRPTREASURY skip the XML and encryption entirely. Only the
                // federated and admin flags are set, and the three security values stay at their
                // defaults.
                oWidgetParams.isuserferate = false;
                if (m_oLoggedUser.Code != m_strWebUser)
                    oWidgetParams.isuserferate = true;
                oWidgetParams.isuseradmin = m_oLoggedUser.SecurityLevel == UmapiSecurityLevelEnum.UMAPI_SECL_ADMIN;
            }

            p_oWidgetParams = oWidgetParams;
        }
        #endregion
    }
}
