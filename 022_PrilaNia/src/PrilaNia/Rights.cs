/*
 * Handles profile administration for a web service: it lists profiles and their data, updates a
 * profile's disallowed values, deletes profiles, lists directory groups, syncs profiles and lists
 * profiles per workgroup. For each non-OPTIONS request, the constructor authenticates the caller
 * from three request headers and keeps the loaded user in m_oLoggedUser, which most operations
 * then use for workgroup, database, rights and audit logging. Most operations first require the
 * full security level and then one function permission. They report a refusal or a caught
 * exception through the response's error number and description instead of throwing. Operations
 * that change data write audit entries in the user's audit culture and apply the four-eyes rule
 * through each profile's LastActionUser. The two GetProfileList overloads turn library profiles
 * into Profile items for the list, delete and workgroup responses.
 */
using DevTrends.WCFDataAnnotations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.ServiceModel.Web;
using System.DirectoryServices.AccountManagement;
using SwaggerWcf.Attributes;
using UMAPILib;

namespace PrilaNia
{
    [SwaggerWcf("/Rights")]
    [ValidateDataAnnotationsBehavior]
    public partial class Rights : IRights
    {
#region Constants
        private const int _LEN_NAME_ = 128;
        private const int _LEN_DESCRIPTION_ = 50;
#endregion
        /// <summary>
        /// Authenticated user loaded by the constructor; it stays null for OPTIONS requests because
        /// authentication is skipped for them.
        /// </summary>
        UMAPIUser m_oLoggedUser;
        /// <summary>
        /// Decoded user code from the request header; compared against LastActionUser for the
        /// four-eyes rule and stored as the new LastActionUser after an update.
        /// </summary>
        string m_strWebUser = "";
        string m_strWebWorkgroup = "";
        string m_strWebsession = "";
        /// <summary>
        /// Starts as the current culture and is replaced by the user's audit culture once the user
        /// loads; it picks the language of the localized audit message resources.
        /// </summary>
        System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;

        public Rights()
        {
            // Case-insensitive method check: OPTIONS requests skip header and session validation
            // entirely, so the instance is built with no logged user.
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // All three headers are required; if any one is absent, the request is refused
                // with 403 before any library call is made.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null)
                {
                    if (Debug) Console.WriteLine("Http header is wrong.");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }

                try
                {
                    // Only the user code is URL-decoded; the workgroup and session values are used
                    // exactly as received.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;
                    var l_oUsers = new UMAPIUsers();
                    // Workgroup information is copied into the collection before the open, so the
                    // collection can read the Database value of the user that was just set up.
                    l_oUsers.CopyWorkgroupInfos(m_oLoggedUser);
                    l_oUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    // The loaded record at index 0 replaces the stub user, and workgroup
                    // information is copied back onto it because the new object comes from the
                    // collection.
                    m_oLoggedUser = (UMAPILib.UMAPIUser)l_oUsers[0];
                    m_oLoggedUser.CopyWorkgroupInfos(l_oUsers);
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture();
                    // Runs last, after the user is fully loaded; any failure here or above is
                    // caught below and becomes a 403.
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
                }
                catch (Exception Ex)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + Ex.HResult);
                        Console.WriteLine("Message :" + Ex.Message);
                        Console.WriteLine("Stack Trace :" + Ex.StackTrace);
                    }
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    // The library HResult is passed back to the client in a response header, since
                    // the thrown message is always the same generic text.
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", Ex.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }
            }
        }

        [SwaggerWcfTag("Rights - Profile")]
        public ProfileDataListRep ProfileDataList(ProfileDataListReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ProfileDataList method has been called");
            var l_oRep = new ProfileDataListRep();
            l_oRep.error = new Erreur();

            try
            {
                // First gate: anything below the full security level is refused with the level
                // error before the permission check is made.
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelFull)
                {
                    l_oRep.error.number = _RIGHT_LEVEL_;
                    l_oRep.error.description = _LEVEL_ERROR_MSG_;
                    return l_oRep;
                }

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_ACCESS_))
                {
                    l_oRep.error.number = _RIGHT_PROFILES_ACCESS_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                UMAPIProfiles l_oProfiles = new UMAPIProfiles();
                l_oProfiles.CopyWorkgroupInfos(m_oLoggedUser);
                l_oProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);
                // Profiles are scanned in order and matched by code without regard to case; if no
                // profile matches, data stays null and the response carries no error.
                for (int i = 0; i < l_oProfiles.Count; i++)
                {
                    UMAPIProfile l_oUmapiProfile = (UMAPIProfile)l_oProfiles[i];
                    l_oUmapiProfile.CopyWorkgroupInfos(m_oLoggedUser);
                    if (string.Compare(l_oUmapiProfile.Code, p_oReq.profile, true) == 0)
                    {
                        l_oRep.data = new List<UMAPIProfile.Data>();
                        l_oRep.selecteddata = new List<string>();

                        //specific case for update currencies
                        if (p_oReq.type.ToUpper() == "CURRENCY")
                        {
                            DORTAREN.SERVEROBRLib.Currency currency = new DORTAREN.SERVEROBRLib.Currency();
                            int Index = 0;
                            // The user's language code picks one of three numeric arguments for
                            // the currency list, and 1033 is used for any code other than the two
                            // that are tested.
                            List<DORTAREN.SERVEROBRLib.Ccy> allCurrencies = currency.GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033);
                            // Sorts by currency code ascending when sortOrder is ASC in any case,
                            // and descending for any other value.
                            allCurrencies.Sort((a, b) => a.Code.CompareTo(b.Code) * (p_oReq.sortOrder.ToUpper() == "ASC" ? 1 : -1));
                            allCurrencies.ForEach(c =>
                             {
                                 // Keeps only the items on the requested page, which is one-based;
                                 // for example, currentPage 2 with pageSize 10 keeps indices 10 to
                                 // 19.
                                 if (Index >= (p_oReq.currentPage - 1) * p_oReq.pageSize && Index < (p_oReq.currentPage) * p_oReq.pageSize)
                                 {
                                     UMAPIProfile.Data l_oData = new UMAPIProfile.Data();
                                     l_oData.values = new System.Collections.Generic.List<string>();
                                     l_oData.values.Add(c.Code);
                                     l_oData.values.Add(c.Desc);
                                     l_oRep.data.Add(l_oData);
                                 }
                                 Index++;
                             });
                            // Index has counted every currency, not just the page, so totalRecords
                            // is the full count used for paging.
                            l_oRep.totalRecords = Index;
                        }
                        // Builds query parameters for the profile's own data lookup; this also
                        // runs for the currency type, after the currency page has been filled.
                        UMAPIProfile.sqlparams l_oParams = new UMAPIProfile.sqlparams();
                        l_oParams.profile = p_oReq.profile;
                        l_oParams.type = p_oReq.type.ToUpper();
                        l_oParams.account = p_oReq.account;
                        l_oParams.bank = p_oReq.bank;
                        // sortedColumn is upper-cased but sortOrder is passed as received.
                        l_oParams.sortedColumn = p_oReq.sortedColumn.ToUpper();
                        l_oParams.sortOrder = p_oReq.sortOrder;
                        l_oParams.pageSize = p_oReq.pageSize;
                        l_oParams.currentPage = p_oReq.currentPage;
                        l_oParams.bGetCount = p_oReq.bGetCount;
                        l_oParams.bGetSelectedData = p_oReq.bGetSelectedData;
                        // Data, selected values and total are passed by reference, so the library
                        // fills the response fields directly.
                        l_oUmapiProfile.GetData(l_oParams, ref l_oRep.data, ref l_oRep.selecteddata, ref l_oRep.totalRecords);
                        break;
                    }
                }
            }
            catch (Exception Ex)
            {
                l_oRep.error.number = Ex.HResult;
                l_oRep.error.description = Ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProfileDataList error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                }
                return l_oRep;
            }

            return l_oRep;
        }


        [SwaggerWcfTag("Rights - Profile")]
        public ProfileDataListUpdateRep ProfileDataListUpdate(ProfileDataListUpdateReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("ProfileDataListUpdate method has been called");

            // The audit text is formatted once from a localized template with type and profile,
            // and every log entry below is prefixed with it.
            string l_strAuditMsg = string.Format(UMAPIException.resourceManager.GetString("UMAPIProfileListUpdate", m_iAuditLang), p_oReq.type, p_oReq.profile);
            var l_oRep = new ProfileDataListUpdateRep();
            l_oRep.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelFull)
                {
                    // Each refusal is written to the system error log as well as returned to the
                    // client.
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _LEVEL_ERROR_MSG_));
                    l_oRep.error.number = _RIGHT_LEVEL_;
                    l_oRep.error.description = _LEVEL_ERROR_MSG_;
                    return l_oRep;
                }

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_DATA_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _PERMISSION_ERROR_MSG_));
                    l_oRep.error.number = _RIGHT_PROFILES_DATA_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                UMAPIProfiles l_oProfiles = new UMAPIProfiles();
                l_oProfiles.CopyWorkgroupInfos(m_oLoggedUser);
                l_oProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);
                // The password policy decides whether the four-eyes rule applies to profile
                // changes.
                PasswordPolicyWeb l_oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);

                bool bUserFourEyes = l_oPasswordPolicyWeb.FourEyesProfiles;


                for (int i = 0; i < l_oProfiles.Count; i++)
                {
                    UMAPILib.UMAPIProfile l_oUmapiProfile = (UMAPIProfile)l_oProfiles[i];
                    l_oUmapiProfile.CopyWorkgroupInfos(m_oLoggedUser);
                    if (string.Compare(l_oUmapiProfile.Code, p_oReq.profile, true) == 0)
                    {
                        // Four-eyes rule: the user who last changed a profile cannot make the next
                        // change to it, so another user has to act in between.
                        if (bUserFourEyes && l_oUmapiProfile.LastActionUser == m_strWebUser)
                        {
                            m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _4EYES_ERROR_MSG_));
                            l_oRep.error.number = _4EYES_ERROR_;
                            l_oRep.error.description = _4EYES_ERROR_MSG_;
                            return l_oRep;
                        }
                        // Only the first profile matching the code without regard to case is
                        // updated; if none matches, nothing changes and the response carries no
                        // error.
                        l_oUmapiProfile.UpdateData(p_oReq.profile, p_oReq.type.ToUpper(), p_oReq.disallowedvalues);
                        // LastActionUser is set before Update so the stored record names this
                        // user, which a later four-eyes check compares against.
                        l_oUmapiProfile.LastActionUser = m_strWebUser;
                        l_oUmapiProfile.Update();
                        m_oLoggedUser.SystemAudit.AddSystemInfoLog(l_strAuditMsg);
                        break;
                    }
                }
            }
            catch (Exception Ex)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, Ex.Message));
                l_oRep.error.number = Ex.HResult;
                l_oRep.error.description = Ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProfileDataListUpdate error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                }
                return l_oRep;
            }
            return l_oRep;
        }

        /// <summary>
        /// Shared conversion for ProfileList, ProfileDelete and ProfileWorkgroupList; any parse
        /// exception propagates to the caller's catch.
        /// </summary>
        private void GetProfileList(UMAPIProfiles um_profiles, ref Profile[] profiles)
        {
            int nCount = um_profiles.Count;
            // The array is only allocated when there are profiles, so for an empty collection the
            // caller's array is left as it was, which may be null.
            if (nCount > 0) profiles = new Profile[nCount];

            for (int i = 0; i < nCount; i++)
            {
                UMAPIProfile l_oProfile = (UMAPIProfile)um_profiles[i];
                profiles[i] = new Profile();
                profiles[i].name = l_oProfile.Code;
                profiles[i].description = l_oProfile.Description;
                profiles[i].type = (int)l_oProfile.ProfileType;
                // Federation-server profiles carry only federation settings; token profiles get
                // neither federation settings nor language and level.
                if (l_oProfile.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.UmapiUserProfileTypeFederationServer)
                {
                    profiles[i].fedserver = l_oProfile.FederationServer;
                    profiles[i].fedtenant = l_oProfile.FederationTenant;
                    profiles[i].fedsyncprofile = l_oProfile.FederationSyncProfile;
                }
                else if (l_oProfile.ProfileType != UmapiEnums.UmapiUserProfileTypeEnum.UmapiUserProfileTypeToken)
                {
                    // DefaultLang is stored as hexadecimal and returned as a decimal string; for
                    // example "0C" becomes "12". A value that is not hexadecimal throws
                    // FormatException.
                    profiles[i].lang = int.Parse(l_oProfile.DefaultLang, NumberStyles.HexNumber).ToString();
                    // Maps the default security level to a string code: Full gives "2", None gives
                    // "0", and any other level gives "10".
                    profiles[i].seclev = l_oProfile.DefaultSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelFull ? "2" : l_oProfile.DefaultSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelNone ? "0" : "10";
                }
                // Active is stored as text, and only "1" counts as active.
                profiles[i].active = l_oProfile.Active == "1";
                profiles[i].lastactionuser = l_oProfile.LastActionUser;
            }
        }

        /// <summary>
        /// Get profile list
        /// </summary>
        /// <param name="profiles">Profile list - Out</param>
        private void GetProfileList(ref Profile[] profiles)
        {
            UMAPIProfiles l_oProfiles = new UMAPIProfiles();
            l_oProfiles.CopyWorkgroupInfos(m_oLoggedUser);
            l_oProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);
            GetProfileList(l_oProfiles, ref profiles);
        }

        [SwaggerWcfTag("Rights - Profile")]
        public RetourProfileList ProfileList()
        {
            if (Debug)
                Console.WriteLine("ProfileList method has been called");
            var l_oRep = new RetourProfileList();
            l_oRep.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelFull)
                {
                    l_oRep.error.number = _RIGHT_LEVEL_;
                    l_oRep.error.description = _LEVEL_ERROR_MSG_;
                    return l_oRep;
                }

                // Listing needs only the profile-access permission, which is the same one
                // ProfileDataList checks.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_ACCESS_))
                {
                    l_oRep.error.number = _RIGHT_PROFILES_ACCESS_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                GetProfileList(ref l_oRep.profiles);
            }
            catch (Exception Ex)
            {
                l_oRep.error.number = Ex.HResult;
                l_oRep.error.description = Ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProfileList error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                }
                return l_oRep;
            }
            return l_oRep;
        }

        [SwaggerWcfTag("Rights - Profile")]
        public DeleteProfileRep ProfileDelete(DeleteProfileReq p_oDataReq)
        {
            if (Debug)
                Console.WriteLine("ProfileDelete method has been called");

            // Starts as the bare localized text; inside the loop it is rebuilt per profile with
            // the profile name quoted.
            string l_strAuditMsg = UMAPIException.resourceManager.GetString("UMAPIDeleteProfile", m_iAuditLang);
            var l_oRep = new DeleteProfileRep();
            l_oRep.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelFull)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _LEVEL_ERROR_MSG_));
                    l_oRep.error.number = _RIGHT_LEVEL_;
                    l_oRep.error.description = _LEVEL_ERROR_MSG_;
                    return l_oRep;
                }

                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_DELETE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _PERMISSION_ERROR_MSG_));
                    l_oRep.error.number = _RIGHT_PROFILES_DELETE_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                UMAPIProfiles l_oProfiles = new UMAPIProfiles();
                l_oProfiles.CopyWorkgroupInfos(m_oLoggedUser);
                l_oProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);

                PasswordPolicyWeb l_oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
                bool bUserFourEyes = l_oPasswordPolicyWeb.FourEyesProfiles;
                bool bError = false;

                // Each requested name is processed on its own, so a four-eyes refusal for one
                // profile does not stop deletion of the others.
                for (int i = 0; i < p_oDataReq.profileslist.Count; i++)
                {
                    l_strAuditMsg = string.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIDeleteProfile", m_iAuditLang), p_oDataReq.profileslist[i]);
                    UMAPIUsers l_oUmapiUserXDLO = new UMAPIUsers();
                    l_oUmapiUserXDLO.CopyWorkgroupInfos(m_oLoggedUser);
                    // A full user collection of the workgroup is opened for every requested
                    // profile; virtual users are removed through it.
                    l_oUmapiUserXDLO.Open(m_oLoggedUser.Database, m_oLoggedUser, null);

                    // Looked up by code through the collection indexer; the cast is made without
                    // checking for a missing entry.
                    UMAPIProfile l_oUmapiProfile = (UMAPIProfile)l_oProfiles[p_oDataReq.profileslist[i]];
                    l_oUmapiProfile.CopyWorkgroupInfos(m_oLoggedUser);
                    if (bUserFourEyes && l_oUmapiProfile.LastActionUser == m_strWebUser)
                    {
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _4EYES_ERROR_MSG_));
                        bError = true;
                        continue;
                    }

                    UMAPIUsers l_oUmapiUsers = new UMAPIUsers();
                    // The profile's users are captured before the profile is removed, so they can
                    // still be checked for remaining profiles afterward.
                    l_oUmapiUsers = (UMAPIUsers)l_oUmapiProfile.Users;
                    l_oUmapiUsers.CopyWorkgroupInfos(m_oLoggedUser);

                    // If an exception occurs later in the loop, removals that already happened
                    // here are not undone by this method.
                    l_oProfiles.Remove(p_oDataReq.profileslist[i]);

                    // Delete virtual users without profile
                    for (int j = l_oUmapiUsers.Count - 1; j >= 0; j--)
                    {
                        UMAPIUser l_oUser = (UMAPIUser)l_oUmapiUsers[j];
                        l_oUser.CopyWorkgroupInfos(m_oLoggedUser);
                        if (l_oUser.Virtual && ((UMAPIProfiles)l_oUser.Profiles).Count == 0 &&
                        ((UMAPIProfiles)l_oUser.Profiles).Count == 0)
                        {
                            l_oUmapiUserXDLO.Remove(l_oUser.Code);
                        }
                    }
                    m_oLoggedUser.SystemAudit.AddSystemInfoLog(l_strAuditMsg);
                }
                // The remaining profiles are returned even when some deletions were refused, so
                // the client sees the list as it now stands alongside the four-eyes error.
                GetProfileList(l_oProfiles, ref l_oRep.profiles);
                if (bError)
                {
                    l_oRep.error.number = _4EYES_ERROR_;
                    l_oRep.error.description = _4EYES_ERROR_MSG_;
                    return l_oRep;
                }
                // Logged only when no profile was refused; it repeats the message of the last
                // profile processed, or the bare text when the list was empty.
                m_oLoggedUser.SystemAudit.AddSystemInfoLog(l_strAuditMsg);
            }
            catch (Exception Ex)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, Ex.Message));
                l_oRep.error.number = Ex.HResult;
                l_oRep.error.description = Ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProfileDelete error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                }
                return l_oRep;
            }
            return l_oRep;
        }

        [SwaggerWcfTag("Rights - Profile")]
        public ProfilDomainGroupsRep ProfilDomainGroups(ProfilDomainGroupsReq p_oDataReq)
        {
            if (Debug)
                Console.WriteLine("ProfilDomainGroups method has been called");
            var l_oRep = new ProfilDomainGroupsRep();
            l_oRep.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelFull)
                {
                    l_oRep.error.number = _RIGHT_LEVEL_;
                    l_oRep.error.description = _LEVEL_ERROR_MSG_;
                    return l_oRep;
                }

                // Group lookup is gated by the user-creation permission instead of a profile
                // permission.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_USERS_CREATE_))
                {
                    l_oRep.error.number = _RIGHT_USERS_CREATE_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }

                // Initialized before the branch, so groups found before an exception are still
                // returned along with the error.
                l_oRep.domain_groups = new List<string>();

                // Exact, case-sensitive match: only "LDAP" uses the configured LDAP server, and
                // any other value queries the domain named in the request.
                if (p_oDataReq.grptype == "LDAP")
                {
                    CNTSecurityWeb l_oCNTSecurity = new CNTSecurityWeb();
                    l_oCNTSecurity.CopyWorkgroupInfos(m_oLoggedUser);
                    // Searches with a wildcard filter for objects of the group object class
                    // configured for the custom LDAP server.
                    l_oRep.domain_groups = l_oCNTSecurity.FindLDAPObjects("*", l_oCNTSecurity.CustomLDAPServerGroupObjectClass);
                }
                else
                {
                    // The domain context is disposed when the using block ends, after every group
                    // name has been collected.
                    using (PrincipalContext context = new PrincipalContext(ContextType.Domain, p_oDataReq.domain))
                    {
                        var o_oPC = new GroupPrincipal(context);
                        // Query by example: a group principal with Name "*" matches every group in
                        // the domain.
                        o_oPC.Name = "*";
                        PrincipalSearcher o_oPS = new PrincipalSearcher(o_oPC);
                        foreach (Principal object_found in o_oPS.FindAll())
                        {
                            l_oRep.domain_groups.Add(object_found.Name);
                        }
                    }
                }

            }
            catch (Exception Ex)
            {
                // There is no early return here; control falls through to the single return with
                // the error filled in.
                l_oRep.error.number = Ex.HResult;
                l_oRep.error.description = Ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProfilDomainGroups error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                }
            }

            return l_oRep;
        }

        [SwaggerWcfTag("Rights - Profile")]
        public SyncProfileRep ProfileSync()
        {
            if (Debug)
                Console.WriteLine("ProfileSync method has been called");
            string l_strAuditMsg = UMAPIException.resourceManager.GetString("UMAPISyncProfile", m_iAuditLang);
            var l_oRep = new SyncProfileRep();
            l_oRep.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelFull)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _LEVEL_ERROR_MSG_));
                    l_oRep.error.number = _RIGHT_LEVEL_;
                    l_oRep.error.description = _LEVEL_ERROR_MSG_;
                    return l_oRep;
                }
                // Synchronizing profiles requires the profile-creation permission.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_CREATE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, _PERMISSION_ERROR_MSG_));
                    l_oRep.error.number = _RIGHT_PROFILES_CREATE_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }
                Tasks l_oTasks = new Tasks();
                // The sync runs synchronously on the request with the logged user; the success
                // entry below is only logged if it does not throw.
                l_oTasks.SyncProfile(m_oLoggedUser);
                m_oLoggedUser.SystemAudit.AddSystemInfoLog(l_strAuditMsg);

            }
            catch (Exception Ex)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", l_strAuditMsg, Ex.Message));
                l_oRep.error.number = Ex.HResult;
                l_oRep.error.description = Ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProfileSync error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                }
            }
            return l_oRep;
        }

        [SwaggerWcfTag("Rights - Profile")]
        public ProfileWorkgroupListRep ProfileWorkgroupList()
        {
            if (Debug)
                Console.WriteLine("ProfileWorkgroupList method has been called");
            // The workgroups list is created before the try, so workgroups read before a failure
            // are still returned with the error.
            var l_oRep = new ProfileWorkgroupListRep();
            l_oRep.error = new Erreur();
            l_oRep.workgroups = new List<Worgroup>();
            try
            {
                // Profiles are read per workgroup through a remote session, not through the logged
                // user's own workgroup.
                remoteclient.CDComXDLO l_oXDLOCOM = new remoteclient.CDComXDLO();
                remoteclient.IXDLOCOM l_oXDLOX3 = l_oXDLOCOM.GetRemoteXDLO();
                remoteclient.IDataLinksGroups l_oGroups = l_oXDLOX3.GetDLGroups();
                int iCount = l_oGroups.Count;
                // The remote groups collection is indexed from 1, so position i is read as i + 1.
                for (int i = 0; i < iCount; i++)
                {
                    var l_oWorkgroup = new Worgroup();
                    l_oWorkgroup.name = l_oGroups[i + 1].Name;

                    // A temporary user with the sync site user's code and this workgroup's name is
                    // set up, so the profiles of each workgroup can be opened under that identity.
                    var l_oUMAPISession = new UMAPIUser();
                    l_oUMAPISession.Workgroup = l_oWorkgroup.name;
                    l_oUMAPISession.Code = Tasks.SyncProfileSiteUser;
                    var l_oProfiles = new UMAPIProfiles();
                    l_oProfiles.CopyWorkgroupInfos(l_oUMAPISession);
                    l_oProfiles.Open(l_oUMAPISession.Database, l_oUMAPISession);
                    GetProfileList(l_oProfiles, ref l_oWorkgroup.profiles);

                    l_oRep.workgroups.Add(l_oWorkgroup);
                }
                // The remote session is closed only on this path, after all workgroups have been
                // read.
                l_oXDLOX3.CloseSession();
            }
            catch (Exception Ex)
            {
                l_oRep.error.number = Ex.HResult;
                l_oRep.error.description = Ex.Message;
                if (Debug)
                {
                    Console.WriteLine("ProfileWorkgroupList error : HResult = [" + Ex.HResult + "] ,Message = [" + Ex.Message + "], StackTrace = [" + Ex.StackTrace + "]");
                }
                return l_oRep;
            }
            return l_oRep;
        }
    }

}
