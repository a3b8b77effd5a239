/*
 * Exposes user-account operations on the Rights service: reading one user's details along with the
 * entity's password, activation and four-eyes rules; creating a user; updating one; and
 * deactivating a list of users. Each public entry point checks the caller's security level and
 * function right first, and on refusal it writes an audit error and returns an Erreur code. The
 * private UserCreate and UserUpdate copy the request onto a UMAPIUser through PutUserInfosCreate
 * or PutUserInfosUpdate and add or save it. They then visit every profile and site, and
 * UserUpdateLinks adds or removes the user's membership to match the request lists. Failures come
 * back in the returned error field rather than as exceptions, and logMsg travels by ref so the
 * catch blocks can log the last step tried.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using UMAPILib;
using static UMAPILib.Schema;

namespace PrilaNia
{
    using DevTrends.WCFDataAnnotations;
    using System.ServiceModel.Web;
    using SwaggerWcf.Attributes;

    public partial class Rights : IRights
    {
        // Méthode pour récupérer les informations d'un utilisateur de l'entité
        [SwaggerWcfTag("Rights - User")]
        public RetourUserInfos UserInfos(DataUserInfos data_in)
        {
            if(Rights.Debug == true) Console.WriteLine("UserInfos method has been called");

            // Variable du retour -> contient soit le resultat soit l'erreur
            RetourUserInfos data = new RetourUserInfos();
            // error is created before anything else, so every return path carries a non-null
            // Erreur; on success its fields keep their default values.
            data.error = new Erreur();

            try
            {
                //Si le username est vide, on affiche uniquement les droits suivants
                if (data_in.username != null && data_in.username != "")
                {
                    // Possible d'accéder aux infos si l'utilisateur courant en SecurityLevelWork ou l'utilisateur recherché est l'utilisateur courant
                    if ((data_in.username != this.m_strWebUser) && (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.SecurityLevelWork))
                    {
                        // A caller may always read its own account; reading any other account
                        // first requires the SecurityLevelWork level.
                        data.error.number = Rights._RIGHT_LEVEL_;
                        data.error.description = _LEVEL_ERROR_MSG_;
                        return data;
                    }

                    // Reading another user's account also needs the users-edit function right, and
                    // the right's code doubles as the error number.
                    if (data_in.username != this.m_strWebUser && !this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Rights._RIGHT_USERS_EDIT_))
                    {
                        data.error.number = Rights._RIGHT_USERS_EDIT_;
                        data.error.description = _PERMISSION_ERROR_MSG_;
                        return data;
                    }

                    UMAPIUsers users = new UMAPIUsers();
                    users.CopyWorkgroupInfos(this.m_oLoggedUser);
                    // Loads only the named user into the collection, so the user is read from
                    // index 0; any exception raised here or later is turned into HResult and
                    // message by the catch block.
                    users.OpenSingleUser(this.m_oLoggedUser.Database, this.m_oLoggedUser, data_in.username);
                    UMAPIUser u = new UMAPIUser();
                    u = (UMAPIUser)users[0];
                    u.CopyWorkgroupInfos(this.m_oLoggedUser);

                    data.user = new User();
                    data.user.name = u.Code;
                    data.user.description = u.Description;
                    data.user.securitylevel = (int)u.SecurityLevel;
                    data.user.lang = u.Lang;
                    data.user.email = u.EMail;
                    data.user.authenticationtype = (int)u.AuthenticationType;
                    data.user.authenticatex509 = u.AuthenticateX509;
                    // DateTime.MinValue means no expiry date and is sent as an empty string; any
                    // other value is formatted as yyyy-MM-dd with the invariant culture.
                    data.user.validtilldate = (u.ValidTillDate == DateTime.MinValue)?"":u.ValidTillDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
                    // Active is stored as a string flag, so only "1" reads as active and any other
                    // value reads as inactive.
                    data.user.active = (u.Active == "1");
                    data.user.lastactionuser = u.LastActionUser;
                    data.user.isvirtual = u.Virtual;
                    data.user.issecurityleveldefined = u.IsSecurityLevelDefined;
                    data.user.islanguagedefined = u.IsLanguageDefined;
                    // The stored TwoFactorAuth string maps to true only when it equals "1".
                    data.user.twofactorauthlevel = (string.Compare(u.TwoFactorAuth, "1") == 0);
                    data.user.tfasecretcodevalid = u.TFASecretCodeValid;

                    // The lock moment is split into a date string and a time string with the same
                    // sentinels in both: MinValue gives "" for not locked and MaxValue gives
                    // "MAX"; a lock at 14:05:09 gives a time of "140509". UserUpdate parses these
                    // same forms back.
                    data.user.lockedtilldate = (u.LockedTillDate == DateTime.MinValue) ? "" : ((u.LockedTillDate == DateTime.MaxValue )? "MAX" : u.LockedTillDate.ToString("yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture));
                    data.user.lockedtilltime = (u.LockedTillDate == DateTime.MinValue) ? "" : ((u.LockedTillDate == DateTime.MaxValue) ? "MAX" : u.LockedTillDate.ToString("HHmmss", System.Globalization.CultureInfo.InvariantCulture));

                    if (data_in.bGetProfilsAndSites)
                    {
                        // Profiles and sites are filled only on request, through ref into the
                        // returned user.
                        GetProfileList(u.Profiles, ref data.user.profiles);
                        GetSiteList(u.Sites, ref data.user.sites);
                    }
                }

                // The rules block does not depend on username, so rules can be fetched without
                // reading any user.
                if (data_in.bGetRules)
                {
                    data.rules = new UserInfosRules();
                    // The policy object built from the logged user supplies both the password
                    // rules and the activation and four-eyes switches used across this file.
                    PasswordPolicyWeb pwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                    data.rules.iAccountsMinDigitsInPassword = pwdPolicy.AccountsMinDigitsInPassword;
                    data.rules.iAccountsMinCapLettersInPassword = pwdPolicy.AccountsMinCapLettersInPassword;
                    data.rules.iAccountsMinPasswordLength = pwdPolicy.AccountsMinPasswordLength;
                    data.rules.iAccountsCheckPasswordsHistoryLength = pwdPolicy.AccountsCheckPasswordsHistoryLength;
                    data.rules.bAccountsCheckPasswordsDifferFromUserName = pwdPolicy.AccountsCheckPasswordsDifferFromUserName;
                    // The default password is exposed only to a Work-level caller holding the
                    // create or update right; for anyone else sAccountsDefaultPassword stays
                    // unset.
                    if (m_oLoggedUser.SecurityLevel == UmapiEnums.UmapiSecurityLevelEnum.SecurityLevelWork && (this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Rights._RIGHT_USERS_CREATE_) || this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Rights._RIGHT_USERS_UPDATE_)))
                        data.rules.sAccountsDefaultPassword = pwdPolicy.AccountsDefaultPassword;

                    // ActivateUsers also drives behaviour elsewhere: UserCreate creates inactive
                    // accounts when it is on, and UserDeactivate refuses to run when it is off.
                    data.rules.bActivateUsers = pwdPolicy.ActivateUsers;
                    data.rules.bActivateSites = pwdPolicy.ActivateSites;
                    data.rules.bActivateProfiles = pwdPolicy.ActivateProfiles;
                    data.rules.bActivateBankexport = pwdPolicy.ActivateBankexport;
                    data.rules.bActivateBankreport = pwdPolicy.ActivateBankreport;
                    data.rules.bActivateBankdelete = pwdPolicy.ActivateBankdelete;
                    data.rules.bActivateWorkflow = pwdPolicy.ActivateWorkflow;
                    data.rules.bActivateCtrlproc = pwdPolicy.ActivateCtrlproc;

                    // FourEyesUsers is the switch that UserUpdate and UserDeactivate use to refuse
                    // changing an account whose last action was made by the same caller.
                    data.rules.bFourEyesUsers = pwdPolicy.FourEyesUsers;
                    data.rules.bFourEyesSites = pwdPolicy.FourEyesSites;
                    data.rules.bFourEyesProfiles = pwdPolicy.FourEyesProfiles;
                    data.rules.bFourEyesParams = pwdPolicy.FourEyesParams;
                    data.rules.bFourEyesConception = pwdPolicy.FourEyesConception;
                    data.rules.bFourEyesCorrespondances = pwdPolicy.FourEyesCorrespondances;
                    data.rules.bFourEyesThdpartlist = pwdPolicy.FourEyesThdpartlist;
                    data.rules.bFourEyesBankexport = pwdPolicy.FourEyesBankexport;
                    data.rules.bFourEyesBankreport = pwdPolicy.FourEyesBankreport;
                    data.rules.bFourEyesBankdelete = pwdPolicy.FourEyesBankdelete;

                    CNTSecurityWeb cntsecurity = new CNTSecurityWeb();
                    cntsecurity.CopyWorkgroupInfos(this.m_oLoggedUser);
                    data.rules.bUseCustomLDAPServer = cntsecurity.UseCustomLDAPServer;

                    SageIDSecurityWeb sageIDSecurity = new SageIDSecurityWeb(m_oLoggedUser);
                    data.rules.bSageIDEnabled = sageIDSecurity.SageIDEnabled == true;

                    SageIDV2SecurityWeb sageIDV2Security = new SageIDV2SecurityWeb(m_oLoggedUser);
                    data.rules.bSageIDV2Enabled = sageIDV2Security.SageIDV2Enabled == true;

                    SAMLSecurityWeb SAMLSecurity = new SAMLSecurityWeb(m_oLoggedUser);
                    data.rules.bSAMLEnabled = SAMLSecurity.Enabled == true;
                    // The flag is true only when the SAML metadata for "ALL" is exactly
                    // "E-Mail-Addresses".
                    data.rules.bSAMLUseMail = (SAMLSecurity.GetMetaData("ALL") == "E-Mail-Addresses" ? true : false);
                }
            }
            catch (Exception e)
            {
                // Whatever was filled before the exception, for example data.user, stays in the
                // returned object next to the error.
                data.error.number = e.HResult;
                data.error.description = e.Message;
            }

            return data;
        }

        /// <summary>
        /// Fills a fresh UMAPIUser from a create request. sActive is the "0" or "1" flag chosen by
        /// the caller, and null description or email become empty strings.
        /// </summary>
        private void PutUserInfosCreate(DataUserCreate data_in, ref UMAPIUser user, string sActive)
        {
            user.Code = data_in.user_name;
            user.Description = (data_in.user_description == null ) ? "" : data_in.user_description;
            user.SecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)data_in.user_securitylevel;
            user.Lang = data_in.user_lang;
            user.EMail = (data_in.user_email == null ) ? "" : data_in.user_email;
            user.AuthenticationType = (UmapiEnums.UmapiUserAuthenticationType)data_in.user_authenticationtype;
            // The X509 flag is kept only when the requested authentication type is 1; for any
            // other type it is forced to false.
            user.AuthenticateX509 = (data_in.user_authenticationtype == 1) ? data_in.user_authenticatex509 : false;

            if(data_in.user_validtilldate != null)
            {
                // A null date leaves the field as is, and "" means no expiry (MinValue). Anything
                // else must match yyyy-MM-dd exactly, otherwise ParseExact throws and UserCreate
                // reports the error.
                user.ValidTillDate = (data_in.user_validtilldate == "") ? DateTime.MinValue : DateTime.ParseExact(data_in.user_validtilldate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            }

            user.Active = sActive;
            // The caller is recorded as the last actor, which is the value the four-eyes checks
            // compare against.
            user.LastActionUser = m_strWebUser;

            if (data_in.user_twofactorauthlevel != null) user.TwoFactorAuth = data_in.user_twofactorauthlevel;

            // SageId accounts always get two-factor "0", whatever the request holds; other types
            // keep the requested level when one is given.
            if (user.AuthenticationType == UmapiEnums.UmapiUserAuthenticationType.SageId)
            {
                user.TwoFactorAuth = "0";
            }
            else if (data_in.user_twofactorauthlevel != null)
            {
                user.TwoFactorAuth = data_in.user_twofactorauthlevel;
            }

            user.IsDefaultPassword = data_in.user_isdefaultpassword;

            // With the default-password option, the request's own password is overwritten by the
            // policy default, so the CPassword below is built from the default; UserCreate
            // validated that same default beforehand.
            if (data_in.user_isdefaultpassword)
            {
                PasswordPolicyWeb pwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                data_in.user_password = pwdPolicy.AccountsDefaultPassword;
            }
            user.m_Password = new CPassword(data_in.user_password, true);
        }

        /// <summary>
        /// Applies an update request to an existing user. Null or sentinel fields leave the stored
        /// values untouched. bCheckToInactivate enables automatic deactivation when the security
        /// level changes to 2.
        /// </summary>
        private void PutUserInfosUpdate(DataUserUpdate data_in, ref UMAPIUser user, bool bCheckToInactivate)
        {
            user.Code = data_in.user_name;
            if (data_in.user_description != null) user.Description = data_in.user_description;

            if (!user.Virtual)
            {
                // For a non-virtual user, a requested level of 10 leaves the stored level
                // unchanged.
                if (data_in.user_securitylevel != 10)
                {
                    // The user is deactivated only when checking is on and the level really
                    // changes to 2: a move from 1 to 2 sets Active to "0", while 2 to 2 does not.
                    if (bCheckToInactivate && (data_in.user_securitylevel != (int)user.SecurityLevel) && (data_in.user_securitylevel == 2))
                        user.Active = "0";
                    user.SecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)data_in.user_securitylevel;
                }
            }
            else
            {
                // For virtual accounts the request must carry user_issecurityleveldefined; false
                // resets the level to SecurityLevelUndefined instead of applying the value sent.
                if ((bool)data_in.user_issecurityleveldefined)
                {
                    if (bCheckToInactivate && (data_in.user_securitylevel != (int)user.SecurityLevel) && (data_in.user_securitylevel == 2))
                        user.Active = "0";
                    user.SecurityLevel = (UmapiEnums.UmapiSecurityLevelEnum)data_in.user_securitylevel;
                }
                else
                {
                    user.SecurityLevel = UmapiEnums.UmapiSecurityLevelEnum.SecurityLevelUndefined;
                }
            }

            if (!user.Virtual)
            {
                // For a non-virtual user, LANG_UNDEFINED in the request means keep the current
                // language.
                if (data_in.user_lang != TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED)
                {
                    // Mise à jour de la langue slt si différente de "undefined"
                    user.Lang = data_in.user_lang;
                 }
            }
            else
            {
                // Mise à jour de la langue si compte virtuel ("undefined" si langage non défini)
                if (!(bool)data_in.user_islanguagedefined || data_in.user_lang != TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED)
                    user.Lang = (bool)data_in.user_islanguagedefined ? data_in.user_lang : TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED;
            }

            if (data_in.user_email != null) user.EMail = data_in.user_email;

            if (data_in.user_validtilldate != null)
            {
                user.ValidTillDate = (data_in.user_validtilldate == "") ? DateTime.MinValue : DateTime.ParseExact(data_in.user_validtilldate, "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture);
            }

            user.LastActionUser = m_strWebUser;

            // The SageId check uses the stored authentication type, because an update never
            // changes that type.
            if (user.AuthenticationType == UmapiEnums.UmapiUserAuthenticationType.SageId)
            {
                user.TwoFactorAuth = "0";
            }
            else if (data_in.user_twofactorauthlevel != null)
            {
                user.TwoFactorAuth = data_in.user_twofactorauthlevel;
            }

            // The password is replaced only when a non-empty value is sent; an empty or null value
            // keeps the current one.
            if (data_in.user_password != null && 0 < data_in.user_password.Length) user.Password = data_in.user_password;
        }

        /// <summary>
        /// Reconciles one profile's or one site's member list (prof_users) for one user against the
        /// request. Code is that profile's or site's code, and bSite selects which request list to
        /// compare. With bUpdate false the search for an existing membership is skipped, and the
        /// code goes straight to the add step.
        /// </summary>
        private void UserUpdateLinks(UMAPIUsers prof_users, string Code, List<ProfileIn> user_profiles, List<SiteIn> user_sites, string user_name, bool bUpdate, UMAPIUser user_to_add, bool bSite, ref string logMsg)
        {
            // A null list counts as empty, so on update the user is removed from every profile or
            // site it belongs to that is being visited.
            int iNum = bSite ? (user_sites==null?0:user_sites.Count) : (user_profiles == null ? 0 : user_profiles.Count);
            // The scan runs backwards from the last member, and starting at -1 skips it entirely.
            int i=bUpdate?prof_users.Count-1 : -1, j;
            while(i >= 0) // Parcours des utiisateurs existants (à la recherche de l'utilisateur à gérer)
            {
                if (((UMAPIUser)prof_users[i]).Code == user_name) // On trouve l'utilisateur à ajouter ou supprimer
                {
                    for (j = 0; j < iNum; j++) // On parcours la liste des profils envoyés
                    {
                        if ((bSite?user_sites[j].name:user_profiles[j].name) == Code) // On trouve le profil, on ne supprime pas le lien profil/utilisateur
                            break;
                    }
                    // Reaching j == iNum means this Code is absent from the request, so the
                    // existing link is removed and audited.
                    if (j == iNum) // on ne trouve pas le profil on supprime le lien profil/utilisateur
                    {
                        // logMsg is overwritten for each link change, so a later exception is
                        // logged with the last change attempted.
                        logMsg = string.Format(UMAPIException.resourceManager.GetString(bSite?"Audit.UMAPIDeleteUserFromSite":"Audit.UMAPIDeleteUserFromProfile", m_iAuditLang), user_to_add.Code, Code);
                        prof_users.Remove(i);
                        m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMsg);
                    }
                    // Leaving with i still at 0 or more skips the add step below, whether the link
                    // was removed or kept.
                    break; // On sort de la boucle de l'utilisateur après traitement du lien profil
                }
                i--; // On passe à l'utilisateur suivant
            }
            // i below zero means the user is not currently a member, or the method is running for
            // a creation. The user is added when Code is in the request. For example, with request
            // [A, B] and a user in A and C: A is kept, C is removed, and B is added.
            if (i < 0) // Pas eu de traitement donc pas d'utilisateur trouvé ou pas à modifier on traite le lien
            {
                for (j = 0; j < iNum; j++) // On parcours la liste des profils envoyés pour vérifier si on doit le lier à l'utilisateur
                {
                    if ((bSite ? user_sites[j].name : user_profiles[j].name) == Code) // On trouve le profil on ajoute le lien profil/utilisateur
                    {
                        logMsg = string.Format(UMAPIException.resourceManager.GetString(bSite ? "Audit.UMAPIAddUserToSite" : "Audit.UMAPIAddUserToProfile", m_iAuditLang), user_to_add.Code, Code);
                        prof_users.Add(user_to_add);
                        m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMsg);
                        break;
                    }
                }
            }
        }

        private RetourUserUpdate UserCreate(DataUserCreate data_in, ref string logMsg)
        {
            RetourUserUpdate data = new RetourUserUpdate();
            data.error = new Erreur();

            try
            {
                // Gestion prise en compte des stratégies des mots de passe
                PasswordPolicyWeb pwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);

                // Création nouvel utilisateur
                if (data_in.user_authenticationtype == (int)UmapiEnums.UmapiUserAuthenticationType.Umapi)
                {
                    String errMsg = "";
                    if (!pwdPolicy.ValidatePassword(data_in.user_isdefaultpassword ? pwdPolicy.AccountsDefaultPassword : data_in.user_password, data_in.user_name, ref errMsg))
                    {
                        // Error number 2 marks a password-policy rejection, with the policy's own
                        // message as the description.
                        data.error.number = 2;
                        data.error.description = errMsg;
                        return data;
                    }
                }

                // Ouverture users de l'entité
                UMAPIUsers users = new UMAPIUsers();
                users.CopyWorkgroupInfos(this.m_oLoggedUser);
                // The collection is opened on the caller's own account and then used as the target
                // for adding the new user.
                users.OpenSingleUser(this.m_oLoggedUser.Database, this.m_oLoggedUser, this.m_strWebUser);

                // Nouvel utilisateur d'entité initialisé
                UMAPIUser new_UMAPI_user = new UMAPIUser();
                new_UMAPI_user.CopyWorkgroupInfos(this.m_oLoggedUser);
                new_UMAPI_user.User = this.m_oLoggedUser;
                // With user activation enabled, the new account is created inactive ("0");
                // otherwise it is active at once.
                PutUserInfosCreate(data_in, ref new_UMAPI_user, pwdPolicy.ActivateUsers ? "0" : "1");

                //Mise en forme du log
                logMsg = String.Format("{0} '{1}' ({2}, {3})", UMAPIException.resourceManager.GetString("UMAPIAddUser", m_iAuditLang), data_in.user_name, UMAPIException.resourceManager.GetString(String.Format("SecurityLevel.{0}", new_UMAPI_user.SecurityLevel.ToString()), m_iAuditLang), UMAPIException.resourceManager.GetString(String.Format("AuthenticationType.{0}", new_UMAPI_user.AuthenticationType.ToString()), m_iAuditLang));
                // The account is added before its audit line is written; if Add throws, the catch
                // block logs this message with the error instead.
                users.Add(new_UMAPI_user);
                m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMsg);

                // Gestion liens (profil/utilisateur) et (site/utilisateur)
                UMAPIProfiles profiles = new UMAPIProfiles();
                profiles.CopyWorkgroupInfos(this.m_oLoggedUser);
                profiles.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);
                // Création des liens profil/utilisateur
                for (int i = 0, iNum = profiles.Count; i < iNum; i++)
                {
                    UMAPIProfile profile = (UMAPIProfile)profiles[i];
                    profile.CopyWorkgroupInfos(this.m_oLoggedUser);
                    UMAPIUsers prof_users = (UMAPIUsers)profile.Users;
                    prof_users.CopyWorkgroupInfos(this.m_oLoggedUser);
                    UserUpdateLinks(prof_users, profile.Code, data_in.user_profiles, data_in.user_sites, data_in.user_name, false, new_UMAPI_user, false, ref logMsg);
                }

                // Création des liens site/utilisateur
                UMAPISites sites = new UMAPISites();
                sites.CopyWorkgroupInfos(this.m_oLoggedUser);
                sites.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);
                for (int i = 0, iNum = sites.Count; i < iNum; i++)
                {
                    // The variable named profile holds a site here; the same link routine runs
                    // with bSite set to true.
                    UMAPISite profile = (UMAPISite)sites[i];
                    profile.CopyWorkgroupInfos(this.m_oLoggedUser);
                    UMAPIUsers prof_users = (UMAPIUsers)profile.Users;
                    prof_users.CopyWorkgroupInfos(this.m_oLoggedUser);
                    UserUpdateLinks(prof_users, profile.Code, data_in.user_profiles, data_in.user_sites, data_in.user_name, false, new_UMAPI_user, true, ref logMsg);
                }
            }
            catch (Exception e)
            {
                // logMsg at this point names the last step attempted, whether the user creation or
                // a particular link change.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, e.Message));
                data.error.number = e.HResult;
                data.error.description = e.Message;
            }

            return data;
        }

        private RetourUserUpdate UserUpdate(DataUserUpdate data_in, ref string logMsg)
        {
            RetourUserUpdate data = new RetourUserUpdate();
            data.error = new Erreur();

            try
            {
                // Ouverture users de l'entité
                UMAPIUsers users = new UMAPIUsers();
                users.CopyWorkgroupInfos(this.m_oLoggedUser);
                users.OpenSingleUser(this.m_oLoggedUser.Database, this.m_oLoggedUser, data_in.user_name);
                // Récupération objet utilisateur
                UMAPIUser umapi_user = (UMAPIUser)users[0];

                // Gestion prise en compte des stratégies des mots de passe
                PasswordPolicyWeb pwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);

                // Validation runs only for stored Umapi-authenticated accounts and only when a new
                // password is sent.
                if (umapi_user.AuthenticationType == UmapiEnums.UmapiUserAuthenticationType.Umapi &&(data_in.user_password != null && data_in.user_password.Length>0))
                {
                    String errMsg = "";
                    if (!pwdPolicy.ValidatePassword(data_in.user_password, data_in.user_name, ref errMsg))
                    {
                        data.error.number = 2;
                        data.error.description = errMsg;
                        return data;
                    }
                }

                // Gestion quatre yeux
                if (pwdPolicy.FourEyesUsers && (umapi_user.LastActionUser == this.m_strWebUser))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._4EYES_ERROR_MSG_));
                    data.error.number = Rights._4EYES_ERROR_;
                    data.error.description = Rights._4EYES_ERROR_MSG_;
                    return data;
                }

                // Mise à jour de l'utilisateur
                umapi_user.CopyWorkgroupInfos(this.m_oLoggedUser);
                // Automatic deactivation on a change to level 2 applies only when both four-eyes
                // and user activation are enabled.
                PutUserInfosUpdate(data_in, ref umapi_user, pwdPolicy.FourEyesUsers && pwdPolicy.ActivateUsers);
                if (data_in.user_lockedtilldate != null)
                {
                    // null keeps the lock, "" clears it (MinValue) and "MAX" locks with no end.
                    // Otherwise the date and time are joined and parsed as "yyyy-MM-dd HHmmss", so
                    // a time of "083000" means 08:30:00 and a missing time means midnight. This
                    // matches the forms UserInfos returns.
                    umapi_user.LockedTillDate = (data_in.user_lockedtilldate == "") ? DateTime.MinValue : ((data_in.user_lockedtilldate == "MAX") ? DateTime.MaxValue : DateTime.ParseExact(data_in.user_lockedtilldate + " " + ( (data_in.user_lockedtilltime == null || data_in.user_lockedtilltime == "") ? "000000" : data_in.user_lockedtilltime), "yyyy-MM-dd HHmmss", System.Globalization.CultureInfo.InvariantCulture));

                }
                // Two-factor reinitialisation is requested through the collection by user code
                // before the user's own Update call, and it is audited separately.
                if (data_in.user_reinittwofactorauth)
                {
                    logMsg = String.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIReinitTwofactorauthUser", m_iAuditLang), data_in.user_name);
                    users.ReinitTwofactorauth(umapi_user.Code);
                    m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMsg);
                }
                // The message is built after PutUserInfosUpdate, so it names the new security
                // level.
                logMsg = String.Format("{0} '{1}' ({2})", UMAPIException.resourceManager.GetString("UMAPIUpdateUser", m_iAuditLang), data_in.user_name, UMAPIException.resourceManager.GetString(String.Format("SecurityLevel.{0}", umapi_user.SecurityLevel.ToString()), m_iAuditLang));
                // The user record is updated before the link loops run, so an exception inside the
                // loops is reported after this update has already been made.
                umapi_user.Update();
                m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMsg);

                // Gestion des liens profil/utilisateur
                UMAPIProfiles profiles = new UMAPIProfiles();
                profiles.CopyWorkgroupInfos(this.m_oLoggedUser);
                profiles.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);
                for (int i = 0, iNum = profiles.Count; i < iNum; i++)
                {
                    UMAPIProfile profile = (UMAPIProfile)profiles[i];
                    profile.CopyWorkgroupInfos(this.m_oLoggedUser);
                    UMAPIUsers prof_users = (UMAPIUsers)profile.Users;
                    prof_users.CopyWorkgroupInfos(this.m_oLoggedUser);
                    // bUpdate true makes each profile check for an existing membership and remove
                    // it when the profile is missing from the request.
                    UserUpdateLinks(prof_users, profile.Code, data_in.user_profiles, data_in.user_sites, data_in.user_name, true, umapi_user, false, ref logMsg);
                }
                // Fin Gestion des liens profil/utilisateur

                // Gestion des liens site/utilisateur
                UMAPISites sites = new UMAPISites();
                sites.CopyWorkgroupInfos(this.m_oLoggedUser);
                sites.Open(this.m_oLoggedUser.Database, this.m_oLoggedUser);
                for (int i = 0, iNum = sites.Count; i < iNum; i++)
                {
                    UMAPISite profile = (UMAPISite)sites[i];
                    profile.CopyWorkgroupInfos(this.m_oLoggedUser);
                    UMAPIUsers prof_users = (UMAPIUsers)profile.Users;
                    prof_users.CopyWorkgroupInfos(this.m_oLoggedUser);
                    UserUpdateLinks(prof_users, profile.Code, data_in.user_profiles, data_in.user_sites, data_in.user_name, true, umapi_user, true, ref logMsg);
                }
                // Fin Gestion des liens site/utilisateur
            }
            catch (Exception e)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, e.Message));
                data.error.number = e.HResult;
                data.error.description = e.Message;
            }
            return data;
        }

        [SwaggerWcfTag("Rights - User")]
        public RetourUserUpdate UserUpdate(DataUserUpdate data_in)
        {
            if(Rights.Debug == true) Console.WriteLine("UserUpdate method has been called");

            // Constitution du message de log
            string logMsg = String.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIUpdateUser", m_iAuditLang), data_in.user_name);

            // The level is checked before the function right; either refusal is audited and
            // returns without opening any user.
            if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.SecurityLevelWork)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._LEVEL_ERROR_MSG_));
                RetourUserUpdate data = new RetourUserUpdate();
                data.error = new Erreur();
                data.error.number = Rights._RIGHT_LEVEL_;
                data.error.description = Rights._LEVEL_ERROR_MSG_;
                return data;
            }

            if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Rights._RIGHT_USERS_UPDATE_))
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._PERMISSION_ERROR_MSG_));
                RetourUserUpdate data = new RetourUserUpdate();
                data.error = new Erreur();
                data.error.number = Rights._RIGHT_USERS_UPDATE_;
                data.error.description = _PERMISSION_ERROR_MSG_;
                return data;
            }

            // logMsg is handed on by ref so the worker can refine it and log it when something
            // fails.
            return (UserUpdate(data_in, ref logMsg));
        }

        [SwaggerWcfTag("Rights - User")]
        public RetourUserUpdate UserCreate(DataUserCreate data_in)
        {
            if(Rights.Debug == true) Console.WriteLine("UserCreate method has been called");

            // Constitution du message de log
            string logMsg = UMAPIException.resourceManager.GetString("UMAPIAddUser", m_iAuditLang);

            if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.SecurityLevelWork)
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._LEVEL_ERROR_MSG_));
                RetourUserUpdate data = new RetourUserUpdate();
                data.error = new Erreur();
                data.error.number = Rights._RIGHT_LEVEL_;
                data.error.description = Rights._LEVEL_ERROR_MSG_;
                return data;
            }

            // Creation needs its own create right, and the right's code is returned as the error
            // number.
            if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Rights._RIGHT_USERS_CREATE_))
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._PERMISSION_ERROR_MSG_));
                RetourUserUpdate data = new RetourUserUpdate();
                data.error = new Erreur();
                data.error.number = Rights._RIGHT_USERS_CREATE_;
                data.error.description = _PERMISSION_ERROR_MSG_;
                return data;
            }

            return (UserCreate(data_in, ref logMsg));
        }

        [SwaggerWcfTag("Rights - User")]
        public RetourUserDeactivate UserDeactivate(DataUserDeactivate data_in)
        {
            if(Rights.Debug == true) Console.WriteLine("UserDeactivate method has been called");

            RetourUserDeactivate data = new RetourUserDeactivate();
            data.error = new Erreur();

            // This prefix is used for audit lines until the loop replaces it with one that names
            // each user.
            string logMsg = UMAPIException.resourceManager.GetString("UMAPIDeactivateUser", m_iAuditLang);

            try
            {
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.SecurityLevelWork)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._LEVEL_ERROR_MSG_));
                    data.error.number = Rights._RIGHT_LEVEL_;
                    data.error.description = Rights._LEVEL_ERROR_MSG_;
                    return data;
                }

                if (!this.m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)Rights._RIGHT_USERS_DEACTIVATE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._PERMISSION_ERROR_MSG_));
                    data.error.number = Rights._RIGHT_USERS_DEACTIVATE_;
                    data.error.description = _PERMISSION_ERROR_MSG_;
                    return data;
                }

                // Gestion prise en compte des stratégies des mots de passe
                PasswordPolicyWeb pwdPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                // Deactivation is refused when user activation is disabled in the policy; the
                // number is the deactivate right's code, but the message is the no-activation one.
                if (!pwdPolicy.ActivateUsers)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._NO_ACTIVATION_MSG_));
                    data.error.number = Rights._RIGHT_USERS_DEACTIVATE_;
                    data.error.description = _NO_ACTIVATION_MSG_;
                    return data;
                }

                // Ouverture users de l'entité
                UMAPIUsers users = new UMAPIUsers();
                // One collection is reused: each OpenSingleUser call reloads it with the next
                // user, who is then read from index 0.
                users.CopyWorkgroupInfos(this.m_oLoggedUser);

                bool bFourEyes = pwdPolicy.FourEyesUsers;
                bool bErr4Eyes = false;
                // A null userslist throws on Count, and the catch block reports it as an error.
                for (int i = 0; i < data_in.userslist.Count; i++)
                {
                    // Gestion des traces
                    logMsg = String.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIDeactivateUser", m_iAuditLang), data_in.userslist[i]);

                    // Ouverture utilisateur
                    users.OpenSingleUser(this.m_oLoggedUser.Database, this.m_oLoggedUser, data_in.userslist[i]);
                    // Récupération objet utilisateur
                    UMAPIUser umapi_user = (UMAPIUser)users[0];

                    // Gestion quatre yeux
                    if (bFourEyes && (umapi_user.LastActionUser == this.m_strWebUser))
                    {
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, Rights._4EYES_ERROR_MSG_));
                        bErr4Eyes = true;
                    }
                    else
                    {
                        // Mise à jour de l'utilisateur
                        umapi_user.CopyWorkgroupInfos(this.m_oLoggedUser);
                        // Deactivation sets Active to "0" and records the caller as last actor, so
                        // with four-eyes on, the same caller then cannot change that account
                        // again.
                        umapi_user.Active = "0";
                        umapi_user.LastActionUser = m_strWebUser;
                        umapi_user.Update();
                        m_oLoggedUser.SystemAudit.AddSystemInfoLog(logMsg);
                    }

                    // Si erreur : gestion 4 yeux -> on sort
                    if (bErr4Eyes)
                    {
                        data.error.number = Rights._4EYES_ERROR_;
                        data.error.description = Rights._4EYES_ERROR_MSG_;
                        return data;
                    }
                }
            }
            catch (Exception e)
            {
                // logMsg names the user being handled when the exception occurred, and users
                // handled before it keep their changes.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(String.Format("{0} : {1}", logMsg, e.Message));
                data.error.number = e.HResult;
                data.error.description = e.Message;
            }
            return data;
        }
    }
}
