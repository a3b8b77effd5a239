/*
 * Exposes the transport administration reference operations as service methods: partners,
 * contracts, contract protocols, contract links and EBICS aliases. Every method follows the same
 * path. It creates a reply with an empty Erreur and runs m_CheckUserRightForAdmRef. It then checks
 * one or two specific rights on m_oLoggedUser. Only when the widget profile for the current
 * workgroup equals "FRPCOM" does it serialize the request to JSON, send it through SendComRequest
 * under a command name, and deserialize the answer into the reply type. Partner methods read the
 * "TRSPRTADMPART" widget entry and contract methods read "TRSPRTADMCNTR". Any exception becomes
 * error.number and error.description, so callers get a reply object rather than a fault, and the
 * methods share Debug, m_oLoggedUser, m_dicWidgetInfo, m_strWebWorkgroup and m_oJsonSerializer.
 */
using System;
using System.ServiceModel.Activation;
using UMAPILib;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Web.Script.Serialization;
using System.Configuration.Assemblies;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region METHODS FROM CONTRACT
        /// <summary>
        /// Lists partners. After the general admin-reference check it needs the partner access
        /// right, and with the "FRPCOM" profile it forwards the request as command "partnerlist".
        /// The JSON answer becomes the reply.
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefPartnerListRep TrsprtAdmRefPartnerList (TrsprtAdmRefPartnerListReq p_oReq)
        {
            // The call trace goes to the console only when Debug is set, so it costs nothing
            // otherwise.
            if (Debug) Console.WriteLine("TrsprtAdmRefPartnerList method has been called");
            // The reply and its Erreur are built before the try, so the early permission return
            // and the catch block can both write into oRep.error without a null check.
            TrsprtAdmRefPartnerListRep oRep = new TrsprtAdmRefPartnerListRep();
            oRep.error = new Erreur();
            try
            {
                // The shared admin-reference check runs before the specific right check. If it
                // throws, the catch below records the exception and nothing further in the try
                // runs.
                m_CheckUserRightForAdmRef();

                // The int right constant is cast to UmapiFunctionsEnum for IsAllowedTo. On refusal
                // the same constant goes into error.number, so the caller can tell which right was
                // missing, while description carries the common permission message.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_PARTNER_ACCESS_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_PARTNER_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    // Returning here means no request is serialized or sent for a user who lacks
                    // the right.
                    return oRep;
                }

                // The profile is looked up first by the current workgroup in m_dicWidgetInfo and
                // then by the partner widget key. An exception from this lookup is handled by the
                // catch like any other. For any profile other than "FRPCOM" nothing is sent, and
                // the reply goes back carrying only the freshly created Erreur with no data.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMPART"].Profile == "FRPCOM")
                {
                    // The request object is serialized as received. Its property names become the
                    // JSON keys that the remote side reads.
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    // SendComRequest returns the answer as a JSON string. The command name is the
                    // only thing that distinguishes one operation from another in this call.
                    string strCmdRep = SendComRequest("partnerlist", true, strCmdJson);

                    // Deserialization replaces oRep entirely, so from here error holds whatever
                    // the remote answer carried, not the Erreur built at the top of the method.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefPartnerListRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                // The exception's HResult becomes the error number and its message the
                // description. A caller therefore sees either a right constant or an HResult in
                // number, depending on which path failed.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                // The debug trace adds the stack trace, which the reply itself never carries.
                if (Debug) Console.WriteLine("TrsprtAdmRefPartnerList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            // This is the single normal exit, reached after success, after a skipped send for a
            // non-"FRPCOM" profile, or after the catch filled the error.
            return oRep;
        }

        /// <summary>
        /// Creates a partner. It requires only the partner create right and sends command
        /// "partnercreate" when the partner widget profile is "FRPCOM".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefPartnerCreateRep TrsprtAdmRefPartnerCreate(TrsprtAdmRefPartnerCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefPartnerCreate method has been called");
            TrsprtAdmRefPartnerCreateRep oRep = new TrsprtAdmRefPartnerCreateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // Partner create accepts exactly one right. Unlike the contract link and alias
                // methods, having the update right is not enough here.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_PARTNER_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_PARTNER_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // This is the same partner widget key as the list method, so all partner
                // operations switch on one profile value.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMPART"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("partnercreate", true, strCmdJson);

                    // The remote answer replaces the local reply, including its error object.
                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefPartnerCreateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefPartnerCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Updates a partner. It requires the partner update right and sends command
        /// "partnerupdate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefPartnerUpdateRep TrsprtAdmRefPartnerUpdate(TrsprtAdmRefPartnerUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefPartnerUpdate method has been called");
            TrsprtAdmRefPartnerUpdateRep oRep = new TrsprtAdmRefPartnerUpdateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // A refusal reports the update right constant in error.number.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_PARTNER_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_PARTNER_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // This uses the partner widget entry, not the contract one, even though both live
                // under the same workgroup.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMPART"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("partnerupdate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefPartnerUpdateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefPartnerUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Deletes a partner. It requires the partner delete right and sends command
        /// "partnerdelete".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefPartnerDeleteRep TrsprtAdmRefPartnerDelete(TrsprtAdmRefPartnerDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefPartnerDelete method has been called");
            TrsprtAdmRefPartnerDeleteRep oRep = new TrsprtAdmRefPartnerDeleteRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // Delete has its own right, so a user allowed to create or update partners can
                // still be refused here.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_PARTNER_DELETE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_PARTNER_DELETE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMPART"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("partnerdelete", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefPartnerDeleteRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefPartnerDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Lists contracts. It requires the contract access right and sends command "contractlist"
        /// when the contract widget profile is "FRPCOM".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractListRep TrsprtAdmRefContractList(TrsprtAdmRefContractListReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractList method has been called");
            TrsprtAdmRefContractListRep oRep = new TrsprtAdmRefContractListRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_ACCESS_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Contract methods read the "TRSPRTADMCNTR" entry. Its profile is therefore
                // configured independently of the partner one, and a workgroup can forward one
                // family and not the other.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractlist", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractListRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Updates a contract protocol. It accepts a user holding either the contract update right
        /// or the contract create right, then sends command "contractprotocolupdate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractProtocolUpdateRep TrsprtAdmRefContractProtocolUpdate(TrsprtAdmRefContractProtocolUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractProtocolUpdate method has been called");
            TrsprtAdmRefContractProtocolUpdateRep oRep = new TrsprtAdmRefContractProtocolUpdateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // The request is rejected only when both rights are missing. For example, a user
                // with create but not update gives true && false, which is false, so the call
                // proceeds. A user with neither gives true && true, which rejects it.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    // Even when the user lacks both rights, error.number always names the update
                    // right, never the create right.
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // The contract widget profile gates the send exactly as in the other contract
                // methods.
                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractprotocolupdate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractProtocolUpdateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractProtocolUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Creates a contract link. Either the update or the create contract right suffices, and
        /// the request is sent as command "contractlinkcreate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractLinkCreateRep TrsprtAdmRefContractLinkCreate(TrsprtAdmRefContractLinkCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractLinkCreate method has been called");
            TrsprtAdmRefContractLinkCreateRep oRep = new TrsprtAdmRefContractLinkCreateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // This is the same two-right rule as the protocol and alias methods, so a user
                // holding only the create right may create links.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractlinkcreate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractLinkCreateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractLinkCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Updates a contract link. Either the update or the create contract right suffices, and
        /// the request is sent as command "contractlinkupdate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractLinkUpdateRep TrsprtAdmRefContractLinkUpdate(TrsprtAdmRefContractLinkUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractLinkUpdate method has been called");
            TrsprtAdmRefContractLinkUpdateRep oRep = new TrsprtAdmRefContractLinkUpdateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // A user with only the create right passes this check, even though plain contract
                // update further down requires the update right itself.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractlinkupdate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractLinkUpdateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractLinkUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Deletes a contract link. It is gated by the update-or-create rule rather than by the
        /// contract delete right, and it sends command "ContractLinkDelete".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractLinkDeleteRep TrsprtAdmRefContractLinkDelete(TrsprtAdmRefContractLinkDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractLinkDelete method has been called");
            TrsprtAdmRefContractLinkDeleteRep oRep = new TrsprtAdmRefContractLinkDeleteRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // The contract delete right is not consulted here; holding update or create is
                // enough to remove a link.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("ContractLinkDelete", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractLinkDeleteRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractLinkDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Creates a contract. Only the contract create right is accepted, unlike the link,
        /// protocol and alias methods that also accept update. It sends command "contractcreate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractCreateRep TrsprtAdmRefContractCreate(TrsprtAdmRefContractCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractCreate method has been called");
            TrsprtAdmRefContractCreateRep oRep = new TrsprtAdmRefContractCreateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // On refusal error.number carries the create right constant, which differs from
                // the link methods that always report the update right.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractcreate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractCreateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Updates a contract. Only the contract update right is accepted, so a user with just the
        /// create right can change links, protocols and aliases but not the contract through this
        /// method. It sends command "contractupdate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractUpdateRep TrsprtAdmRefContractUpdate(TrsprtAdmRefContractUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractUpdate method has been called");
            TrsprtAdmRefContractUpdateRep oRep = new TrsprtAdmRefContractUpdateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // This is a single-right check with no fallback to the create right.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractupdate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractUpdateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Deletes a contract. It requires the dedicated contract delete right and sends command
        /// "contractdelete".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractDeleteRep TrsprtAdmRefContractDelete(TrsprtAdmRefContractDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractDelete method has been called");
            TrsprtAdmRefContractDeleteRep oRep = new TrsprtAdmRefContractDeleteRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // This is the only contract method in this file that checks the delete right.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_DELETE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_DELETE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractdelete", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractDeleteRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Creates an EBICS alias on a contract. Either the update or the create contract right
        /// suffices, and it sends command "contractebicsaliascreate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasCreateRep TrsprtAdmRefContractEbicsAliasCreate(TrsprtAdmRefContractEbicsAliasCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractEbicsAliasCreate method has been called");
            TrsprtAdmRefContractEbicsAliasCreateRep oRep = new TrsprtAdmRefContractEbicsAliasCreateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // The two negated checks are combined with AND, so the call is refused only when
                // the user holds neither right.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractebicsaliascreate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasCreateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractEbicsAliasCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Updates an EBICS alias on a contract under the same update-or-create rule, sending
        /// command "contractebicsaliasupdate".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasUpdateRep TrsprtAdmRefContractEbicsAliasUpdate(TrsprtAdmRefContractEbicsAliasUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractEbicsAliasUpdate method has been called");
            TrsprtAdmRefContractEbicsAliasUpdateRep oRep = new TrsprtAdmRefContractEbicsAliasUpdateRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // A refusal reports the update right in error.number whichever of the two rights
                // is absent.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    string strCmdRep = SendComRequest("contractebicsaliasupdate", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasUpdateRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractEbicsAliasUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            return oRep;
        }

        /// <summary>
        /// Deletes an EBICS alias. Like link delete, it is gated by update-or-create rather than by
        /// the contract delete right, and it sends command "contractebicsaliasdelete".
        /// </summary>
        [SwaggerWcfTag("DTS - TRANSPORT")]
        public TrsprtAdmRefContractEbicsAliasDeleteRep TrsprtAdmRefContractEbicsAliasDelete(TrsprtAdmRefContractEbicsAliasDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("TrsprtAdmRefContractEbicsAliasDelete method has been called");
            TrsprtAdmRefContractEbicsAliasDeleteRep oRep = new TrsprtAdmRefContractEbicsAliasDeleteRep();
            oRep.error = new Erreur();
            try
            {
                m_CheckUserRightForAdmRef();

                // The contract delete right plays no part here, so removing an alias needs the
                // same rights as creating one.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TRANSPORT_ADMREF_CONTRACT_CREATE_))
                {
                    oRep.error.number = _RIGHT_TRANSPORT_ADMREF_CONTRACT_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                if (m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["TRSPRTADMCNTR"].Profile == "FRPCOM")
                {
                    string strCmdJson = m_oJsonSerializer.Serialize(p_oReq);
                    // The reply type for this command must match the JSON the remote side returns,
                    // or the deserialization throws and the catch reports it.
                    string strCmdRep = SendComRequest("contractebicsaliasdelete", true, strCmdJson);

                    oRep = m_oJsonSerializer.Deserialize<TrsprtAdmRefContractEbicsAliasDeleteRep>(strCmdRep);
                }
            }
            catch (Exception e)
            {
                // As in every method here, the exception fields replace whatever error state
                // existed before the failure.
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) Console.WriteLine("TrsprtAdmRefContractEbicsAliasDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            // The reply goes back whether the call succeeded, was skipped by profile, or failed.
            return oRep;
        }

        #endregion
    }
}
