/*
 * Exposes profile operations of the Rights service: create a security profile, read back its
 * settings, export its permission tree as JSON text, and apply a set of checked rights to it. Each
 * public operation builds a response with an empty error object, requires the logged-in user to be
 * at administrator level and to hold a specific function right, then opens the workgroup's
 * UMAPIProfiles and finds the profile by case-insensitive code. Exceptions are caught and returned
 * as error.number (the HResult) and error.description rather than thrown to the caller; create and
 * rights update also write audit entries. RightsTree and UpdateRightsTree are recursive helpers
 * over the UMAPIPermissions hierarchy: the first serializes it, the second sets grant or deny on
 * each leaf and derives each parent's status.
 */
using System;
using System.DirectoryServices.AccountManagement;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using UMAPILib;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;


namespace PrilaNia
{
    public partial class Rights : IRights
    {
        #region Profile
        /// <summary>
        /// Creates a profile whose type is "0" integrated, "1" NT, "2" LDAP or "3" federation.
        /// Fields are set first, then NT/LDAP group members or federation members are gathered,
        /// rights are copied, and the profile is passed to iiProfiles.Add. Users are attached
        /// through oProfile.Users only after Add. Any throw before Add leaves no profile added.
        /// </summary>
        [SwaggerWcfTag("Rights - Profile")]
        public PrilaNia.Rights.CreateProfileRep ProfileCreate(PrilaNia.Rights.CreateProfileReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("ProfileCreate method has been called");
            }

            // Audit prefix in the audit language, shared by the success entry and every error
            // entry of this method.
            string strAuditMsg = UMAPIException.resourceManager.GetString("UMAPIAddProfile", m_iAuditLang);
            //Création de l'object REST
            PrilaNia.Rights.CreateProfileRep oResponse = new PrilaNia.Rights.CreateProfileRep();
            // The error object is always created, so callers get a non-null error even on success.
            oResponse.error = new PrilaNia.Rights.Erreur();

            try
            {
                // The level check runs before the function-right check. Each failure is logged and
                // returned as an error value, not thrown.
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strAuditMsg, _LEVEL_ERROR_MSG_));
                    oResponse.error.number = _RIGHT_LEVEL_;
                    oResponse.error.description = _LEVEL_ERROR_MSG_;
                    return (oResponse);
                }
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_CREATE_) == false)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strAuditMsg, _PERMISSION_ERROR_MSG_));
                    oResponse.error.number = _RIGHT_PROFILES_CREATE_;
                    oResponse.error.description = _PERMISSION_ERROR_MSG_;
                    return (oResponse);
                }

                // Stays null for integrated profiles. Holds plain group member names for NT/LDAP,
                // or µ-separated six-field records for federation.
                List<string> federationUsers = null;
                UMAPILib.UMAPIProfiles iiProfiles = new UMAPILib.UMAPIProfiles();
                iiProfiles.CopyWorkgroupInfos(m_oLoggedUser);
                iiProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);
                UMAPILib.UMAPIProfile oProfile = new UMAPILib.UMAPIProfile();
                oProfile.CopyWorkgroupInfos(m_oLoggedUser);
                UMAPILib.PasswordPolicyWeb oPasswordPolicy = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);
                oProfile.CopyWorkgroupInfos(m_oLoggedUser);
                oProfile.Code = p_oDataReq.code;
                oProfile.Description = p_oDataReq.desc;
                oProfile.GrantStatusC = UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted;
                // Integrated profiles start with Active "0" when the policy's ActivateProfiles
                // flag is on. Every other case starts with "1", which ProfileEdit reports as
                // active.
                oProfile.Active = (p_oDataReq.type == "0" && oPasswordPolicy.ActivateProfiles) ? "0" : "1";
                oProfile.LastActionUser = m_strWebUser;
                // The type must be one of the four digit strings; anything else reaches the throw
                // below.
                if (string.Compare(p_oDataReq.type, "0", true) == 0)    // profil intégré
                {
                    oProfile.ProfileType = UmapiEnums.UmapiUserProfileTypeEnum.umapiIntegratedSecurityProfile;
                }
                else if (string.Compare(p_oDataReq.type, "1", true) == 0)    // profil Windows NT
                {
                    oProfile.ProfileType = UmapiEnums.UmapiUserProfileTypeEnum.umapiNTSecurityProfile;
                    // The decimal language code from the request is stored as hex with at least
                    // two digits, e.g. "12" becomes "0C". A non-numeric or null value throws and
                    // is reported through the catch.
                    oProfile.DefaultLang = Int32.Parse(p_oDataReq.ntlang).ToString("X2");
                    // "2" maps to administrator and "0" to unused. Any other value, including
                    // null, maps to user level.
                    if (string.Compare(p_oDataReq.ntsec, "2") == 0)
                    {
                        oProfile.DefaultSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator;
                    }
                    else if (string.Compare(p_oDataReq.ntsec, "0") == 0)
                    {
                        oProfile.DefaultSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUnused;
                    }
                    else
                    {
                        oProfile.DefaultSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUser;
                    }
                }
                else if (string.Compare(p_oDataReq.type, "2", true) == 0)    // profil LDAP
                {
                    oProfile.ProfileType = UmapiEnums.UmapiUserProfileTypeEnum.umapiLDAPSecurityProfile;
                    // Same decimal-to-hex conversion and level mapping as the NT branch, using the
                    // LDAP fields.
                    oProfile.DefaultLang = Int32.Parse(p_oDataReq.ldaplang).ToString("X2");
                    if (string.Compare(p_oDataReq.ldapsec, "2") == 0)
                    {
                        oProfile.DefaultSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator;
                    }
                    else if (string.Compare(p_oDataReq.ldapsec, "0") == 0)
                    {
                        oProfile.DefaultSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUnused;
                    }
                    else
                    {
                        oProfile.DefaultSecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUser;
                    }
                }
                else if (string.Compare(p_oDataReq.type, "3", true) == 0)    // profil fédération
                {
                    // A federation profile code must be tenant and sync profile joined by an
                    // underscore, e.g. tenant "T1" and sync profile "P1" require code "T1_P1".
                    if (p_oDataReq.code != String.Format("{0}_{1}", p_oDataReq.fedtenant, p_oDataReq.fedsyncprofile))
                    {
                        throw (new System.ApplicationException("Bad profile alias"));
                    }
                    oProfile.ProfileType = UmapiEnums.UmapiUserProfileTypeEnum.umapiSyncUserSecurityProfile;
                    oProfile.FederationServer = p_oDataReq.fedserver;
                    oProfile.FederationTenant = p_oDataReq.fedtenant;
                    oProfile.FederationSyncProfile = p_oDataReq.fedsyncprofile;


                }
                else
                {
                    // The ApplicationException is caught below and returned as the response error.
                    throw (new System.ApplicationException("Unknow profile type"));
                }

                // dans le cas d'un profil NT or LDAP
                // on récupère les utilisateurs de ces groupes
                if (string.Compare(p_oDataReq.type, "1", true) == 0 || string.Compare(p_oDataReq.type, "2", true) == 0)
                {
                    CNTSecurityWeb oCNTSecurityWeb = new UMAPILib.CNTSecurityWeb();
                    oCNTSecurityWeb.CopyWorkgroupInfos(m_oLoggedUser);
                    // The profile code is used as the group name. The flag is true only for LDAP
                    // (type 2). A null or empty member list aborts creation before Add.
                    federationUsers = oCNTSecurityWeb.GroupUsers(p_oDataReq.code, (Int32.Parse(p_oDataReq.type) == 2));
                    if ((federationUsers == null) || (federationUsers.Count == 0))
                    {
                        throw (new System.ApplicationException("Retrieving Group Failed"));
                    }
                }
                // Pour les profil de fédération, on se sert de l'utilisateur de l'utilisateur sul_syncprofsite qui a les droits pour lister les prolifs des autres sites
                else if (string.Compare(p_oDataReq.type, "3", true) == 0)
                {
                    //Création de l'utilisateur SYNCPROFIL pour le site courant qui nous permettra de retrouver les utilisateurs fédérés
                    UMAPIUser oUser = new UMAPILib.UMAPIUser();
                    // This user is bound to the federation tenant's workgroup under the
                    // SyncProfileSiteUser code. Its Database, Provider and InitialCatalog are used
                    // to reach that tenant's profiles.
                    oUser.Workgroup = p_oDataReq.fedtenant;
                    oUser.Code = Tasks.SyncProfileSiteUser;
                    UMAPIProfiles oProfilesResult = new UMAPIProfiles();
                    oProfilesResult.CopyWorkgroupInfos(oUser);
                    oProfilesResult.Open(oUser.Database, oUser);

                    string tname = "";
                    // The catalog prefix depends on the provider. If the provider name contains
                    // "ORA" the catalog X gives "X" in double quotes; otherwise it gives [X].dbo.
                    // The prefix is passed with the sync profile code to
                    // CopyPermissionsFromProfile.
                    if (oUser.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        tname = string.Format("\"{0}\"", oUser.InitialCatalog);
                    }
                    else
                    {
                        tname = string.Format("[{0}].dbo", oUser.InitialCatalog);
                    }

                    // Copie des droits du profil de fédération
                    oProfile.User = m_oLoggedUser;
                    oProfile.CopyPermissionsFromProfile(p_oDataReq.fedsyncprofile, tname);

                    // Récupération des utilisateurs contenus dans le profil de fédération
                    for (int i = 0; i < oProfilesResult.Count; i++)
                    {
                        // Finds the tenant's sync profile by case-insensitive code and stops at
                        // the first match. If none matches, federationUsers stays null and the
                        // profile is created with no users.
                        UMAPIProfile iiProf = (UMAPIProfile)oProfilesResult[i];
                        iiProf.CopyWorkgroupInfos(oUser);
                        if (string.Compare(iiProf.Code, p_oDataReq.fedsyncprofile, true) == 0)
                        {
                            UMAPIUsers p_oUsersList = new UMAPIUsers();

                            p_oUsersList = (UMAPIUsers)iiProf.Users;
                            p_oUsersList.CopyWorkgroupInfos(oUser);

                            federationUsers = new List<string>();
                            for (int j = 0; j < p_oUsersList.Count; j++)
                            {
                                // A single administrator-level member aborts the whole creation,
                                // before the profile is added.
                                if (((UMAPIUser)p_oUsersList[j]).SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator)
                                {
                                    throw new System.Exception("Federation profile contains a level 1 user");
                                }
                                string code = ((UMAPIUser)p_oUsersList[j]).Code;
                                // Members whose code is in m_SrvcUser are left out of the new
                                // profile.
                                if (!m_SrvcUser.Contains(code))
                                {
                                    federationUsers.Add($"{p_oDataReq.fedtenant}_{code}µ{((int)((UMAPIUser)p_oUsersList[j]).AuthenticationType).ToString()}µ{((UMAPIUser)p_oUsersList[j]).Description}µ{((UMAPIUser)p_oUsersList[j]).EMail}µ{((int)((UMAPIUser)p_oUsersList[j]).SecurityLevel).ToString()}µ{((UMAPIUser)p_oUsersList[j]).Lang}");
                                }
                            }
                            break;
                        }
                    }
                }
                // An optional source profile whose permissions are copied. Null, empty or
                // whitespace skips the copy. For federation profiles it runs after the sync
                // profile copy.
                if (string.IsNullOrWhiteSpace(p_oDataReq.copyrights) == false)
                {
                    oProfile.User = m_oLoggedUser;
                    oProfile.CopyPermissionsFromProfile(p_oDataReq.copyrights, null);
                }


                // Ajout du profil
                iiProfiles.Add(oProfile);

                // Integrated profiles take their members from the request; names are uppercased. A
                // null users list adds none.
                if (string.Compare(p_oDataReq.type, "0", true) == 0)    // profil intégré
                {
                    // Ajout des utilisateurs
                    if (p_oDataReq.users != null)
                    {
                        UMAPIUsers iiUsers = (UMAPIUsers)oProfile.Users;
                        UMAPIUser u = new UMAPIUser();
                        iiUsers.CopyWorkgroupInfos(m_oLoggedUser);

                        for (int i = 0; i < p_oDataReq.users.Count; i++)
                        {
                            u.CopyWorkgroupInfos(m_oLoggedUser);
                            u.Code = p_oDataReq.users[i].name.ToUpper();
                            iiUsers.Add(u);
                        }
                    }
                }
                else
                {
                    // NT, LDAP and federation profiles get members built from federationUsers.
                    if (federationUsers != null && federationUsers.Count > 0)
                    {
                        UMAPIUsers iiUsers = (UMAPIUsers)oProfile.Users;
                        UMAPIUser u = new UMAPIUser();
                        iiUsers.CopyWorkgroupInfos(m_oLoggedUser);

                        foreach (string federationUser in federationUsers)
                        {
                            u.CopyWorkgroupInfos(m_oLoggedUser);
                            u.User = m_oLoggedUser;
                            if (string.Compare(p_oDataReq.type, "3", true) == 0)    // profil fédération
                            {
                                string[] p_strResultString2 = federationUser.Split('µ');
                                u.Code = p_strResultString2[0].ToUpper();
                                u.AuthenticationType = (UmapiEnums.UmapiUserAuthenticationType)Int32.Parse(p_strResultString2[1]);
                                u.Description = p_strResultString2[2];
                                u.EMail = p_strResultString2[3];
                                u.SecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)Int32.Parse(p_strResultString2[4]);
                                u.Lang = p_strResultString2[5];
                            }
                            else
                            {
                                // NT/LDAP entries carry only a name. Authentication follows the
                                // profile type, level is user and language is undefined.
                                u.Code = federationUser.ToUpper();
                                if (string.Compare(p_oDataReq.type, "1", true) == 0)
                                {
                                    u.AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.umapiNTAuthentication;
                                }
                                else if (string.Compare(p_oDataReq.type, "2", true) == 0)
                                {
                                    u.AuthenticationType = UmapiEnums.UmapiUserAuthenticationType.umapiLDAPAuthentication;
                                }
                                u.SecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUser;
                                u.Lang = UMAPILib.Schema.TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED;
                            }
                            // l'utilisateur est virtuel
                            u.Virtual = true;
                            u.AuthenticateX509 = false;
                            u.ValidTillDate = System.DateTime.MinValue;
                            u.Active = "1";
                            u.LastActionUser = m_strWebUser;
                            u.IsDefaultPassword = false;
                            u.TwoFactorAuth = "0";
                            //on ajoute l'utilisateur
                            iiUsers.Add(u);
                        }
                    }
                }

                // The success entry is written only after the profile and all its users were added
                // without an exception.
                m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAuditMsg);

            }
            catch (System.Exception ex)
            {
                // Every exception above, including the ApplicationExceptions raised for bad input,
                // ends here. It is logged with the audit prefix and mapped into the response.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strAuditMsg, ex.Message));
                oResponse.error.number = ex.HResult;
                oResponse.error.description = ex.Message;
                if (Debug) { Console.WriteLine("ProfileCreate error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return (oResponse);
            }
            return (oResponse);
        }




        /// <summary>
        /// Read-only despite its name: returns the stored settings of the profile whose code
        /// matches, without audit entries. If no profile matches, only the empty error object is
        /// returned.
        /// </summary>
        [SwaggerWcfTag("Rights - Profile")]
        public PrilaNia.Rights.EditProfileRep ProfileEdit(PrilaNia.Rights.EditProfileReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("ProfileEdit method has been called");
            }

            //Création de l'object REST
            PrilaNia.Rights.EditProfileRep oResponse = new PrilaNia.Rights.EditProfileRep();
            oResponse.error = new PrilaNia.Rights.Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator)
                {
                    oResponse.error.number = _RIGHT_LEVEL_;
                    oResponse.error.description = _LEVEL_ERROR_MSG_;
                    return (oResponse);
                }
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_EDIT_) == false)
                {
                    oResponse.error.number = _RIGHT_PROFILES_EDIT_;
                    oResponse.error.description = _PERMISSION_ERROR_MSG_;
                    return (oResponse);
                }

                UMAPILib.UMAPIProfiles iiProfiles = new UMAPILib.UMAPIProfiles();
                iiProfiles.CopyWorkgroupInfos(m_oLoggedUser);
                iiProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);
                for (int i = 0; i < iiProfiles.Count; i++)
                {
                    UMAPILib.UMAPIProfile iiProfile = (UMAPILib.UMAPIProfile)iiProfiles[i];
                    iiProfile.CopyWorkgroupInfos(m_oLoggedUser);
                    if (string.Compare(iiProfile.Code, p_oDataReq.code, true) == 0)
                    {

                        oResponse.code = iiProfile.Code;
                        oResponse.desc = iiProfile.Description;
                        // Type is the numeric enum value as a string. ProfileRightsList returns
                        // the enum name instead.
                        oResponse.type = ((int)iiProfile.ProfileType).ToString();
                        // True only when the stored Active value is exactly "1".
                        oResponse.active = (iiProfile.Active == "1");
                        oResponse.lastactionuser = iiProfile.LastActionUser;


                        // Profil intégré
                        if (iiProfile.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.umapiIntegratedSecurityProfile)
                        {
                            // Members are listed only for integrated profiles. users stays null
                            // when the profile has none.
                            UMAPILib.UMAPIUsers iiUsers = new UMAPILib.UMAPIUsers();
                            iiUsers = (UMAPILib.UMAPIUsers)iiProfile.Users;
                            iiUsers.CopyWorkgroupInfos(m_oLoggedUser);

                            for (int j = 0; j < iiUsers.Count; j++)
                            {
                                PrilaNia.Rights.User u = new PrilaNia.Rights.User();
                                u.name = ((UMAPILib.UMAPIUser)iiUsers[j]).Code;
                                if (oResponse.users == null)
                                {
                                    oResponse.users = new List<Rights.User>();
                                }
                                oResponse.users.Add(u);
                            }
                        }
                        // Profil NT
                        else if (iiProfile.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.umapiNTSecurityProfile)
                        {
                            // Inverse of the conversion in ProfileCreate: hex "0C" is returned as
                            // "12".
                            oResponse.ntlang = Int32.Parse(iiProfile.DefaultLang, System.Globalization.NumberStyles.HexNumber).ToString();
                            if (iiProfile.DefaultSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator)
                            {
                                oResponse.ntsec = "2";
                            }
                            else if (iiProfile.DefaultSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUnused)
                            {
                                oResponse.ntsec = "0";
                            }
                            else
                            {
                                // Any level other than administrator or unused is reported as
                                // "10". ProfileCreate treats any value other than "2" or "0" as
                                // user level, so this round-trips.
                                oResponse.ntsec = "10";
                            }
                        }
                        // Profil LDAP
                        else if (iiProfile.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.umapiLDAPSecurityProfile)
                        {
                            oResponse.ldaplang = Int32.Parse(iiProfile.DefaultLang, System.Globalization.NumberStyles.HexNumber).ToString();
                            if (iiProfile.DefaultSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator)
                            {
                                oResponse.ldapsec = "2";
                            }
                            else if (iiProfile.DefaultSecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelUnused)
                            {
                                oResponse.ldapsec = "0";
                            }
                            else
                            {
                                oResponse.ldapsec = "10";
                            }
                        }
                        // Profil fédération
                        else if (iiProfile.ProfileType == UmapiEnums.UmapiUserProfileTypeEnum.umapiSyncUserSecurityProfile)
                        {
                            // Federation profiles return their server, tenant and sync profile as
                            // stored.
                            oResponse.fedserver = iiProfile.FederationServer;
                            oResponse.fedtenant = iiProfile.FederationTenant;
                            oResponse.fedsyncprofile = iiProfile.FederationSyncProfile;
                        }

                        // Fin du parcours   du tableau pour ne pas le parcourir inutilement quand le profil concerné a été trouvé
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                oResponse.error.number = ex.HResult;
                oResponse.error.description = ex.Message;
                if (Debug) { Console.WriteLine("ProfileEdit error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return (oResponse);
            }
            return (oResponse);
        }


        /// <summary>
        /// Appends each permission as a JSON object with value, label, order and checked ("1" only
        /// when granted). Only double quotes in the label are escaped. Child lists open with
        /// "children":[ and the recursive call closes its last element with "}]". With two leaves A
        /// and B the output is {A...},{B...}]. The caller supplies the opening bracket. An empty
        /// collection appends nothing.
        /// </summary>
        private void RightsTree(ref StringBuilder p_oJson, UMAPILib.UMAPIPermissions p_oPermissions)
        {
            for (int i = 0; i < p_oPermissions.Count; i++)
            {
                // On ajoute chaque droit
                UMAPILib.UMAPIPermission droit = (UMAPILib.UMAPIPermission)p_oPermissions[i];
                UMAPILib.UMAPIPermissions soustree = (UMAPILib.UMAPIPermissions)droit.Permissions;
                p_oJson.Append("{\"value\":\"");
                p_oJson.Append(droit.m_FunctionCode);
                p_oJson.Append("\", \"label\":\"");
                p_oJson.Append(droit.m_Description.Replace("\"", "\\\""));
                p_oJson.Append("\", \"order\":");
                p_oJson.Append(droit.m_DisplayOrder);
                p_oJson.Append(",");
                if (droit.Status == UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted)
                {
                    p_oJson.Append("\"checked\":\"1\"");
                }
                else
                {
                    p_oJson.Append("\"checked\":\"0\"");
                }

                if (soustree.Count > 0) p_oJson.Append(",\"children\":[");
                if (soustree.Count > 0) RightsTree(ref p_oJson, soustree);
                // The last element closes both itself and its enclosing array. Earlier elements
                // end with a comma.
                if (i == p_oPermissions.Count - 1)
                {
                    p_oJson.Append("}]");
                }
                else
                {
                    p_oJson.Append("},");
                }
            }
        }

        /// <summary>
        /// Returns the profile's code, description, type name and its permission tree as JSON text
        /// in rightslist. If no profile matches, those fields stay unset.
        /// </summary>
        [SwaggerWcfTag("Rights - Profile")]
        public PrilaNia.Rights.RightsListProfileRep ProfileRightsList(PrilaNia.Rights.RightsListProfileReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("ProfileRightsList method has been called");
            }

            //Création de l'object REST
            PrilaNia.Rights.RightsListProfileRep oResponse = new PrilaNia.Rights.RightsListProfileRep();
            oResponse.error = new PrilaNia.Rights.Erreur();

            try
            {
                // Si l'utilisateur n'est pas de niveau 1, on signale une erreur
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator)
                {
                    oResponse.error.number = _RIGHT_LEVEL_;
                    oResponse.error.description = _LEVEL_ERROR_MSG_;
                    return (oResponse);
                }

                // Si l'utilisateur n'a pas les droits nécessaires, on signale une erreur
                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_PERMISSIONS_) == false)
                {
                    oResponse.error.number = _RIGHT_PROFILES_PERMISSIONS_;
                    oResponse.error.description = _PERMISSION_ERROR_MSG_;
                    return (oResponse);
                }

                UMAPILib.UMAPIProfiles iiProfiles = new UMAPILib.UMAPIProfiles();
                iiProfiles.CopyWorkgroupInfos(m_oLoggedUser);
                iiProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);
                for (int i = 0; i < iiProfiles.Count; i++)
                {
                    UMAPILib.UMAPIProfile iiProfile = (UMAPILib.UMAPIProfile)iiProfiles[i];
                    iiProfile.CopyWorkgroupInfos(m_oLoggedUser);
                    if (string.Compare(iiProfile.Code, p_oDataReq.code, true) == 0)
                    {
                        // On retourne les infos du profil
                        oResponse.code = iiProfile.Code;
                        oResponse.desc = iiProfile.Description;
                        oResponse.type = iiProfile.ProfileType.ToString();

                        // On ajoute la liste des droits
                        StringBuilder strBuilderRightsList = new StringBuilder(1024 * 40);
                        RightsTree(ref strBuilderRightsList, (UMAPILib.UMAPIPermissions)iiProfile.Permissions);
                        if (strBuilderRightsList.Length > 0)
                        {
                            // Wraps the helper's output, which already ends with "]", into
                            // {"rights":[...]}. An empty tree gives an empty string.
                            oResponse.rightslist = "{\"rights\":[" + strBuilderRightsList.ToString() + "}";
                        }
                        else
                        {
                            oResponse.rightslist = "";
                        }
                        // Fin du parcours du tableau pour ne pas le parcourir inutilement quand le profil concerné a été trouvé
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                oResponse.error.number = ex.HResult;
                oResponse.error.description = ex.Message;
                if (Debug) { Console.WriteLine("ProfileRightsList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return (oResponse);
            }
            return (oResponse);
        }

        /// <summary>
        /// rights holds the function codes, as strings, of the checked leaves. Each leaf is granted
        /// if its code is in the array and denied otherwise; nodes recurse. It returns 1 when every
        /// child is granted, 0 when none is granted and none is partial, and 2 for a mix. The
        /// parent code is granted on 1 and denied on 0; on 2 it is left unchanged.
        /// </summary>
        private Int32 UpdateRightsTree(string[] rights, UMAPILib.UMAPIPermissions p_oPermissions, UMAPILib.UMAPIProfile p_oProfile, Int32 p_iParentFuncCode)
        {
            Int32 iallgranted = 0;
            Int32 icount = 0;
            bool indeterminate = false;

            for (int i = 0; i < p_oPermissions.Count; i++)
            {
                // Pour chaque droit on teste s'il est coché
                icount = icount + 1;
                UMAPILib.UMAPIPermission droit = (UMAPILib.UMAPIPermission)p_oPermissions[i];
                UMAPILib.UMAPIPermissions soustree = (UMAPILib.UMAPIPermissions)droit.Permissions;

                // Si c'est un noeud on appelle la fonction récursivement
                if (droit.IsNode == true)
                {
                    // A child node's result counts as granted only when it is 1. A result of 2
                    // marks this level as partial. A result of 0 adds nothing.
                    Int32 iretour = UpdateRightsTree(rights, soustree, p_oProfile, droit.FunctionCode);
                    if (iretour == 1)
                    {
                        iallgranted++;
                    }
                    else if (iretour == 2)
                    {
                        indeterminate = true;
                    }
                }
                else if (Array.IndexOf(rights, droit.FunctionCode.ToString()) != -1)
                {
                    p_oProfile.Grant(droit.FunctionCode, UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted);
                    iallgranted++;
                }
                else
                {
                    p_oProfile.Grant(droit.FunctionCode, UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied);
                }
            }

            // Example: leaf A checked and leaf B not gives iallgranted 1 and icount 2, so the
            // result is 2 and the parent is left unchanged. An empty collection gives 0 == 0, so
            // the parent is granted and 1 is returned.
            if (iallgranted == icount && indeterminate == false)
            {
                p_oProfile.Grant(p_iParentFuncCode, UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionGranted);
                return (1);
            }
            else
            {
                if (iallgranted == 0 && indeterminate == false)
                {
                    p_oProfile.Grant(p_iParentFuncCode, UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.umapiPermissionDenied);
                    return (0);
                }
                else
                {
                    return (2);
                }
            }
        }

        /// <summary>
        /// Applies checked rights per product. product[i] is a root function code and rights[i] is
        /// the checked code list for it; the two arrays are matched by index. All changes are made
        /// on the matching profile before a single Update call.
        /// </summary>
        [SwaggerWcfTag("Rights - Profile")]
        public PrilaNia.Rights.UpdateRightsProfileRep ProfileUpdateRights(PrilaNia.Rights.UpdateRightsProfileReq p_oDataReq)
        {
            if (Debug)
            {
                Console.WriteLine("ProfileUpdateRights method has been called");
            }
            // The audit text includes the requested profile code, so every entry names the
            // profile.
            string strAuditMsg = string.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIRightsProfile", m_iAuditLang), p_oDataReq.code);

            //Création de l'object REST
            PrilaNia.Rights.UpdateRightsProfileRep oResponse = new PrilaNia.Rights.UpdateRightsProfileRep();
            oResponse.error = new PrilaNia.Rights.Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.umapiSecurityLevelAdministrator)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strAuditMsg, _LEVEL_ERROR_MSG_));
                    oResponse.error.number = _RIGHT_LEVEL_;
                    oResponse.error.description = _LEVEL_ERROR_MSG_;
                    return (oResponse);
                }

                if (m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_PERMISSIONS_) == false)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strAuditMsg, _PERMISSION_ERROR_MSG_));
                    oResponse.error.number = _RIGHT_PROFILES_PERMISSIONS_;
                    oResponse.error.description = _PERMISSION_ERROR_MSG_;
                    return (oResponse);
                }

                UMAPILib.UMAPIProfiles iiProfiles = new UMAPILib.UMAPIProfiles();
                iiProfiles.CopyWorkgroupInfos(m_oLoggedUser);
                iiProfiles.Open(m_oLoggedUser.Database, m_oLoggedUser);

                PasswordPolicyWeb oWeb = new PasswordPolicyWeb(m_oLoggedUser);
                // The four-eyes setting is read once, before the profile search.
                bool fourEyes = oWeb.FourEyesProfiles;
                for (int i = 0; i < iiProfiles.Count; i++)
                {
                    UMAPILib.UMAPIProfile iiProfile = (UMAPILib.UMAPIProfile)iiProfiles[i];
                    iiProfile.CopyWorkgroupInfos(m_oLoggedUser);
                    if (string.Compare(iiProfile.Code, p_oDataReq.code, true) == 0)
                    {
                        // With four-eyes on, the user who made the profile's last change cannot
                        // change it again. Because the profile is stamped with the current user
                        // below, the next change has to come from someone else.
                        if (fourEyes && iiProfile.LastActionUser == m_strWebUser)
                        {
                            m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strAuditMsg, _4EYES_ERROR_MSG_));
                            oResponse.error.number = _4EYES_ERROR_;
                            oResponse.error.description = _4EYES_ERROR_MSG_;
                            return (oResponse);
                        }
                        if (p_oDataReq.product != null)
                        {
                            for (int i2 = 0; i2 < p_oDataReq.product.Length; i2++)
                            {
                                // A non-numeric product code throws, is audited and is returned as
                                // the error.
                                Int32 parentfunc = Int32.Parse(p_oDataReq.product[i2]);
                                // get root permission
                                UMAPILib.UMAPIPermissions enums = ((UMAPILib.UMAPIPermissions)iiProfile.Permissions);
                                UMAPILib.UMAPIPermissions rootpermission = null;
                                // Only top-level permissions are searched. A product code not
                                // found there is skipped without error.
                                for (int i3 = 0; i3 < enums.Count; i3++)
                                {
                                    UMAPILib.UMAPIPermission rootperm = (UMAPILib.UMAPIPermission)enums[i3];
                                    if (rootperm.FunctionCode == parentfunc)
                                    {
                                        rootpermission = (UMAPILib.UMAPIPermissions)rootperm.Permissions;
                                        break;
                                    }
                                }
                                if (rootpermission != null)
                                {
                                    // If rights is null or shorter than product, the extra
                                    // products are skipped.
                                    if (p_oDataReq.rights != null && p_oDataReq.rights.Length > i2)
                                    {
                                        // The return value is not used here; the root's own grant
                                        // or deny is set inside the call.
                                        UpdateRightsTree(p_oDataReq.rights[i2], rootpermission, iiProfile, parentfunc);
                                    }
                                }
                            }
                        }
                        // Utilisateur web
                        iiProfile.LastActionUser = m_strWebUser;
                        // Update runs once, after all products are processed. If no profile
                        // matches, it is never called and no success entry is written.
                        iiProfile.Update();
                        m_oLoggedUser.SystemAudit.AddSystemInfoLog(strAuditMsg);
                        break;
                    }
                }
            }
            catch (System.Exception ex)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strAuditMsg, ex.Message));
                oResponse.error.number = ex.HResult;
                oResponse.error.description = ex.Message;
                if (Debug) { Console.WriteLine("ProfileUpdateRights error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
                return (oResponse);
            }
            return (oResponse);
        }
        #endregion
    }
}
