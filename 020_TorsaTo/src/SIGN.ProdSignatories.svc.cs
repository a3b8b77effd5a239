/*
 * Exposes signatory and signatory-group administration calls as service operations, plus
 * password-policy and directory-account lookups. Most methods follow the same path: start a
 * response holding a fresh Erreur, reject calls where the logged user's code equals m_strWebUser,
 * force the request's workgroup to m_strWebWorkgroup, and run the IsAllowedTo check. They then
 * serialize the request to JSON, send it through SendSignRequest with an operation name and
 * "/PDSPROD/", and deserialize the reply into the response type. SignProdSignatoryData first
 * gathers user codes from the workgroup's profiles. The last four methods instead query the
 * database, security helpers or domain enumerators locally.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Web.Script.Serialization;
using ADODB;
using DevTrends.WCFDataAnnotations;
using Belmemex.client.Public;
using SwaggerWcf.Attributes;
using UMAPILib;

namespace TorsaTo
{
    public partial class SIGN : ISIGN
    {
        /// <summary>
        /// Sends a signatory-group update; only the
        /// _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_UPDATE_ right is passed to the check.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryGrpUpdateRep SignProdSignatoryGrpUpdate(SignatoryGrpUpdateProdReq p_oReq)
        {
            // Trace output goes to the console only when Debug is true; it has no effect on the
            // result.
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryGrpUpdate method has been called");

            PDSADMIN.SignatoryGrpUpdateRep oRet = new PDSADMIN.SignatoryGrpUpdateRep();
            // The error object is created before anything can fail, so the permission-denied
            // return and the catch block always have an Erreur to hand back.
            oRet.error = new Erreur();

            try 
            {
                // Throwing here sends control to the catch block, so the caller gets "Federation
                // error" in error.description and the exception's HResult in error.number.
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                // Whatever workgroup the caller sent is overwritten before the check and before
                // serialization, so only the service's own workgroup reaches the remote side.
                p_oReq.workgroup = m_strWebWorkgroup;            
                // When the check returns false, the response goes back as it stands, carrying the
                // error object that was passed to IsAllowedTo; no request is sent.
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_UPDATE_))
                    return oRet;

                string strData = m_oJsonSerializer.Serialize(p_oReq);
                // The first argument names the remote operation; the JSON body is the whole
                // request object, including the workgroup set above.
                string sRetour = SendSignRequest("signatorygrpupdate", strData, "/PDSPROD/");

                // The deserialized reply replaces oRet entirely, so on success the error field is
                // whatever the remote JSON carried, not the Erreur created above.
                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryGrpUpdateRep>(sRetour);
            }
            catch (Exception ex)
            {
                // Any exception, including a deserialization failure, is flattened into the error
                // fields; in that case oRet is still the object built at the start.
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryGrpUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }
        

        /// <summary>
        /// Fetches one signatory group's data; two rights, details and update, are passed to the
        /// same check.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryGrpGetDataRep SignProdSignatoryGrpGetData(SignatoryGrpGetDataProdReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryGrpGetData method has been called");

            PDSADMIN.SignatoryGrpGetDataRep oRet = new PDSADMIN.SignatoryGrpGetDataRep();
            oRet.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_DETAILS_, _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_UPDATE_))
                    return oRet;

                string strData = m_oJsonSerializer.Serialize(p_oReq);
                // Same JSON round trip as the update call, with operation "signatorygrpgetdata".
                string sRetour = SendSignRequest("signatorygrpgetdata", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryGrpGetDataRep>(sRetour);
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryGrpGetData error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Lists signatory groups; it needs only the group setup access right.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryGrpListRep SignProdSignatoryGrpList(SignatoryGrpListProdReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryGrpList method has been called");

            PDSADMIN.SignatoryGrpListRep oRet = new PDSADMIN.SignatoryGrpListRep();
            oRet.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_ACCESS_))
                    return oRet;

                string strData = m_oJsonSerializer.Serialize(p_oReq);
                // The reply type here is the list response; a failed deserialization leaves the
                // empty starting response with its error filled.
                string sRetour = SendSignRequest("signatorygrplist", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryGrpListRep>(sRetour);
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryGrpList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Lists signatories under the signatory setup access right, with the same federation and
        /// workgroup handling.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryListRep SignProdSignatoryList(SignatoryListProdReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryList method has been called");

            PDSADMIN.SignatoryListRep oRet = new PDSADMIN.SignatoryListRep();
            oRet.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_ACCESS_))
                    return oRet;

                string strData = m_oJsonSerializer.Serialize(p_oReq);
                string sRetour = SendSignRequest("signatorylist", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryListRep>(sRetour);
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Builds the signatory data request itself rather than taking one: it collects the
        /// workgroup's advanced profiles that hold the file-signing right and the users in them.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public SignatoryProdDataRep SignProdSignatoryData()
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryData method has been called");

            SignatoryProdDataRep oRet = new SignatoryProdDataRep();
            oRet.error = new Erreur();
            // Profile names are gathered locally and attached to the reply after deserialization,
            // since the deserialized object replaces oRet.
            List<string> asProfiles = new List<string>();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                SignatoryDataReq oReq = new SignatoryDataReq();
                oReq.workgroup = m_strWebWorkgroup;
                // um_users starts empty, so if no profile qualifies the remote call is still made
                // with an empty user list.
                oReq.um_users = new List<string>();
                // Three rights are passed here: signatory details plus group update and group
                // create.
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_DETAILS_, _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_UPDATE_, _RIGHT_SIGNATURE_PROD_SIGNATORYGRP_SETUP_CREATE_))
                    return oRet;

                UMAPIFunction oFunc = new UMAPIFunction();
                FuncRight rgtCtx = new FuncRight();
                // Each profile is asked about this one function code, the right to sign files;
                // rgtCtx is not used further.
                oFunc.Code = _RIGHT_SIGNATURE_FILE_TOSIGN_SIGN_;

                UMAPIProfiles profs = new UMAPIProfiles();
                profs.CopyWorkgroupInfos(m_oLoggedUser);
                // The collection is given the logged user's workgroup information before it is
                // opened on that user's database.
                profs.Open(m_oLoggedUser.Database, m_oLoggedUser);

                int nbProfs = profs.Count;
                for (int i = 0; i < nbProfs; i++)
                {
                    UMAPIProfile prof = (UMAPIProfile)profs[i];
                    prof.CopyWorkgroupInfos(m_oLoggedUser);
                    // Each profile gets the workgroup information and a RazRightsMap call before
                    // its permission is read below.
                    prof.RazRightsMap();

                    // Only profiles of the advanced type whose code starts with the workgroup and
                    // an underscore are considered; for workgroup "WG", "WG_SIGNERS" passes and
                    // "WGX_SIGNERS" does not.
                    if (prof.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.UmapiUserBSTypeAdvanced && prof.Code.StartsWith(m_strWebWorkgroup + "_"))
                    {
                        UMAPIPermission oPermission = (UMAPIPermission)prof.RigthGetItem(oFunc);
                        // Both a plain allowed status and an allowed-in-context status count as
                        // holding the signing right.
                        if (oPermission.Status == UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionBSAllowed || oPermission.Status == UmapiEnums.UmapiPermissionStatusEnum.UmapiPermissionBSAllowedContext)
                        {
                            // The workgroup prefix and its underscore are stripped: "WG_SIGNERS"
                            // with workgroup "WG" becomes "SIGNERS" via Substring(3).
                            asProfiles.Add(prof.Code.Substring(m_strWebWorkgroup.Length + 1));

                            UMAPIUsers users = (UMAPIUsers)prof.Users;
                            for (int j = 0; j < users.Count; j++)
                            {
                                // The same number of leading characters is removed from each
                                // member's user code, so "WG_JDOE" becomes "JDOE".
                                string l_UserCode = ((UMAPIUser)users[j]).Code.Substring(m_strWebWorkgroup.Length + 1);
                                // FindIndex makes the list unique: a user who belongs to several
                                // qualifying profiles is added once.
                                if (oReq.um_users.FindIndex((string u) => { return u == l_UserCode; }) == -1)
                                    oReq.um_users.Add(l_UserCode);
                            }
                        }
                    }
                }

                string strData = m_oJsonSerializer.Serialize(oReq);
                // The remote side receives the workgroup and the collected user codes under
                // operation "signatorydata".
                string sRetour = SendSignRequest("signatorydata", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<SignatoryProdDataRep>(sRetour);
                // Overwrites whatever profiles field the reply held with the locally computed,
                // prefix-free profile names.
                oRet.profiles = asProfiles;
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryData error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }   

        /// <summary>
        /// Fetches one signatory's data; the update and details rights are both passed to the
        /// check.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryGetDataRep SignProdSignatoryGetData(SignatoryGetDataProdReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryGetData method has been called");

            PDSADMIN.SignatoryGetDataRep oRet = new PDSADMIN.SignatoryGetDataRep();
            oRet.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_UPDATE_, _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_DETAILS_))
                    return oRet;

                string strData = m_oJsonSerializer.Serialize(p_oReq);
                string sRetour = SendSignRequest("signatorygetdata", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryGetDataRep>(sRetour);
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryGetData error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Sends a signatory update under the signatory setup update right.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryUpdateRep SignProdSignatoryUpdate(SignatoryUpdateProdReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryCreate method has been called");

            PDSADMIN.SignatoryUpdateRep oRet = new PDSADMIN.SignatoryUpdateRep();
            oRet.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_UPDATE_))
                    return oRet;
 
                string strData = m_oJsonSerializer.Serialize(p_oReq);
                // Operation name is "signatoryupdate"; the request is otherwise passed through
                // with only its workgroup replaced.
                string sRetour = SendSignRequest("signatoryupdate", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryUpdateRep>(sRetour);
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Creates a signatory; only the signatory setup create right is checked.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryCreateRep SignProdSignatoryCreate(SignatoryCreateProdReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryCreate method has been called");

            PDSADMIN.SignatoryCreateRep oRet = new PDSADMIN.SignatoryCreateRep();
            oRet.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_))
                    return oRet;

                string strData = m_oJsonSerializer.Serialize(p_oReq);
                string sRetour = SendSignRequest("signatorycreate", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryCreateRep>(sRetour);
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Deletes a signatory under the signatory setup delete right, with the same JSON round
        /// trip as the other calls.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.SignatoryDeleteRep SignProdSignatoryDelete(SignatoryDeleteProdReq p_oReq)
        {
            if (Debug == true)
                Console.WriteLine("SignProdSignatoryDelete method has been called");

            PDSADMIN.SignatoryDeleteRep oRet = new PDSADMIN.SignatoryDeleteRep();
            oRet.error = new Erreur();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                p_oReq.workgroup = m_strWebWorkgroup;
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_DELETE_))
                    return oRet;

                string strData = m_oJsonSerializer.Serialize(p_oReq);
                string sRetour = SendSignRequest("signatorydelete", strData, "/PDSPROD/");

                oRet = m_oJsonSerializer.Deserialize<PDSADMIN.SignatoryDeleteRep>(sRetour);
            }
            catch (Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdSignatoryDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Combines one flag read from the database with length and character rules read through
        /// PasswordPolicyWeb for the logged user.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public PDSADMIN.PasswordPolicyRep SignProdGetPasswordPolicy()
        {
            if (Debug == true)
                Console.WriteLine("SignProdGetPasswordPolicy method has been called");

            PDSADMIN.PasswordPolicyRep oRet = new PDSADMIN.PasswordPolicyRep();
            oRet.error = new Erreur();

            // Created before the try so the catch block can close the connection if a later step
            // throws while it is open.
            ADODB.Connection oCnx = new ADODB.Connection();
            Command oCmd = new Command();
            Recordset oRsl = new Recordset();

            try
            {
                if (m_oLoggedUser.Code == m_strWebUser)
                    throw new Exception("Federation error");

                // The permission check runs before the connection is opened, so a denied call has
                // nothing to close.
                if (!IsAllowedTo(oRet.error, "SIGNPRODSIGNATORY", _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_ACCESS_))
                    return oRet;

                oCnx.Open(m_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oCnx;

                // The schema comes from the widget information of the current workgroup under key
                // "SIGNFILE"; a missing key throws and ends in the catch block.
                oCmd.CommandText = string.Format("SELECT VALUE_MISC FROM {0}.S_MISC WHERE PARAM_MISC='UMAPI_POLICY_PWD'", m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["SIGNFILE"].InitCatalogPDS);
                object oRecordsAffected;
                object oParameters = Type.Missing;
                oRsl = oCmd.Execute(out oRecordsAffected, ref oParameters, -1);
                // usescspolicy is set true only when the first column, trimmed, is exactly "T";
                // with no row it is left unset.
                if (!oRsl.EOF)
                    oRet.usescspolicy = ("T" == (oRsl.Fields[0].Value).ToString().Trim().ToString());

                oCmd = null;

                oCnx.Close();
                // The connection is closed and the variable nulled before the policy object is
                // built, so the catch block's close is skipped for later failures.
                oCnx = null;

                // The three numeric rules come from the policy object, not from the query above.
                PasswordPolicyWeb oPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                oRet.mincapletters = oPolicy.AccountsMinCapLettersInPassword;
                oRet.mindigits = oPolicy.AccountsMinDigitsInPassword;
                oRet.minlength = oPolicy.AccountsMinPasswordLength;
            }
            catch (Exception ex)
            {
                // Closes the connection only if it is still open, which covers failures during the
                // query or while reading the row.
                if (oCnx != null && oCnx.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oCnx.Close();

                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;

                if (Debug == true)
                    Console.WriteLine("SignProdGetPasswordPolicy error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }
            return oRet;
        }

        /// <summary>
        /// Lists domain names for a user-creation screen; unlike the calls above it checks the
        /// create-user right directly on the logged user and has no federation check.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public RetourUserDomains SignProdUserDomains(DataUserDomains data_in)
        {
            if (Debug == true)
                Console.WriteLine("SignProdUserDomains method has been called");

            RetourUserDomains oRet = new RetourUserDomains();
            oRet.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_))
                {
                    // A denied call reports the right's own number as the error number, with the
                    // shared permission message.
                    oRet.error.number = _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_;
                    oRet.error.description = _PERMISSION_ERROR_MSG_;
                    return oRet;
                }

                // The list exists before branching, so an authentication type other than 1 or 2
                // returns an empty list without error.
                oRet.domain_names = new System.Collections.Generic.List<string>();

                // Type 2 returns a single entry, the configured LDAP base DN, read through a
                // security helper set up from the audit user's workgroup.
                if (2 == data_in.authenticationtype)
                {
                    CNTSecurityWeb oCNT = new CNTSecurityWeb();
                    oCNT.CopyWorkgroupInfos(m_oAuditUser);
                    oRet.domain_names.Add(oCNT.CustomLDAPServerBaseDN);
                }
                else if (1 == data_in.authenticationtype)
                {
                    // The domain enumerator is kept in a field and created on first use, so later
                    // calls on the same instance reuse it.
                    if (domains == null)
                        domains = new XRTLIBLib.XlDomains();

                    foreach (XRTLIBLib.XlDomain domain in domains)
                    {
                        // When several entries report IsLocalComputer, the last one wins; every
                        // domain is still added to the list.
                        if (0 != domain.IsLocalComputer)
                            oRet.local_computer = domain.Name;

                        oRet.domain_names.Add(domain.Name);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Failures only fill the error fields; no trace is written in these directory
                // methods.
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;
            }
            return oRet;
        }

        /// <summary>
        /// Lists user accounts for a chosen directory, under the same direct create-user right
        /// check.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public RetourUserDomainUsers SignProdUserDomainUsers(DataUserDomainUsers data_in)
        {
            if (Debug == true)
                Console.WriteLine("SignProdUserDomainUsers method has been called");

            RetourUserDomainUsers oRet = new RetourUserDomainUsers();
            oRet.error = new Erreur();
            
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_))
                {
                    oRet.error.number = _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_;
                    oRet.error.description = _PERMISSION_ERROR_MSG_;
                    return oRet;
                }

                oRet.domain_users = new System.Collections.Generic.List<string>();

                if (data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeLDAP)  
                {
                    CNTSecurityWeb oCNT = new CNTSecurityWeb();
                    oCNT.CopyWorkgroupInfos(m_oAuditUser);
                    // For LDAP the list built above is replaced by the helper's result for pattern
                    // "*" and the configured user object class.
                    oRet.domain_users = oCNT.FindLDAPObjects("*", oCNT.CustomLDAPServerUserObjectClass);
                }
                else 
                {
                    XRTLIBLib.XlUserAccounts accounts = new XRTLIBLib.XlUserAccounts();
                    accounts.Filter = ".*";
                    // Every other authentication type enumerates accounts of data_in.domain with
                    // filter ".*", so types without a domain concept still go through this path.
                    accounts.EnumUsersAccount(data_in.domain);
                    foreach (XRTLIBLib.XlUserAccount account in accounts)
                    {
                        oRet.domain_users.Add(account.Name);
                    }
                }
            }
            catch (System.Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;
            }
            return oRet;
        }

        /// <summary>
        /// Checks that a user name exists or is acceptable for the chosen authentication type;
        /// types with no check return true.
        /// </summary>
        [SwaggerWcfTag("DTS - SIGN", Ignore = false)]
        public RetourValidateDomainUser SignProdUserValidateDomainUser(DataUserValidateDomainUser data_in)
        {
            if (Debug == true)
                Console.WriteLine("SignProdUserValidateDomainUser method has been called");

            RetourValidateDomainUser oRet = new RetourValidateDomainUser();
            oRet.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_))
                {
                    oRet.error.number = _RIGHT_SIGNATURE_PROD_SIGNATORY_SETUP_CREATE_USER_;
                    oRet.error.description = _PERMISSION_ERROR_MSG_;
                    return oRet;
                }

                // The SageId and Saml types compare the name upper-cased; every other type,
                // including SageIdV2, gets the form returned by UMAPIUser.NTName.
                string strEntry = (data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeSageId 
                                    || data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeSaml)
                                    ? data_in.user_name.ToUpper() : UMAPIUser.NTName(data_in.user_name);

                // Set false before branching, so an exception thrown by a validator leaves the
                // reply as not validated with the error filled.
                oRet.validated = false;

                if (data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeNT4)       //NT
                {
                    CNTSecurityWeb oCNT = new CNTSecurityWeb();
                    oCNT.CopyWorkgroupInfos(m_oAuditUser);
                    // NT4 and LDAP share the same helper call; only the first flag differs, false
                    // here and true for LDAP. strEntry is passed by reference but not returned.
                    oRet.validated = oCNT.ValidateEntryName(ref strEntry, false, true);
                }
                else if (data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeLDAP) //LDAP
                {
                    CNTSecurityWeb oCNT = new CNTSecurityWeb();
                    oCNT.CopyWorkgroupInfos(m_oAuditUser);
                    oRet.validated = oCNT.ValidateEntryName(ref strEntry, true, true);
                }
                else if (data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeSageId)   //SageID
                {
                    SageIDSecurityWeb oSG = new SageIDSecurityWeb(m_oLoggedUser);
                    // This type accepts the name only if the helper judges it a valid email
                    // address.
                    oRet.validated = oSG.IsValidEmailAddress(strEntry);
                }
                else if (data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeSageIdV2)   //SageID V2
                {
                    SageIDV2SecurityWeb oSG = new SageIDV2SecurityWeb(m_oLoggedUser);
                    // The V2 helper validates the NTName form, not an upper-cased one.
                    oRet.validated = oSG.IsValidateEntryName(strEntry);
                }
                else if (data_in.authenticationtype == (int)UMAPILib.UmapiEnums.UmapiAuthenticationProcessTypeEnum.UmapiAuthenticationProcessTypeSaml)    //SAML
                {
                    SAMLSecurityWeb oSaml = new SAMLSecurityWeb(m_oLoggedUser);
                    // The email check applies only when the metadata query returns exactly
                    // "E-Mail-Addresses"; any other metadata accepts the name unchecked.
                    if (oSaml.GetMetaData("ALL") == "E-Mail-Addresses")
                        oRet.validated = oSaml.IsValidEmailAddress(strEntry);
                    else
                        oRet.validated = true;
                }
                else
                {
                    // Unrecognised authentication types are accepted without any lookup.
                    oRet.validated = true;
                }
            }
            catch (System.Exception ex)
            {
                oRet.error.number = ex.HResult;
                oRet.error.description = ex.Message;
            }
            return oRet;
        }
    }
}
