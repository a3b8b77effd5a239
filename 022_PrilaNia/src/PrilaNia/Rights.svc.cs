/*
 * Serves the user and rights-parameter operations of the web service, all acting for the session
 * user held in m_oLoggedUser. Every public method follows the same pattern. It builds a result
 * with a fresh Erreur and checks the session's security level and function rights. On a failed
 * check it returns early with the right's id as error number, and otherwise does the work. Any
 * exception is caught and returned as its HResult and message instead of being thrown. Audit text
 * uses m_iAuditLang, and four-eyes and disconnect calls use m_strWebUser and m_strWebWorkgroup;
 * both fields and the domains cache are shared across calls on the instance.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;
using SwaggerWcf.Attributes;

using XRTLIBLib;
using UMAPILib;
using DTSPAYMENT;
using DTSBANKSTATEMENT;
using System.Security.Cryptography.X509Certificates;

namespace PrilaNia
{
    public partial class Rights : IRights
    {
        #region Publics API

        /// <summary>
        /// Activates each user named in data_in.userslist. It requires a high security level, the
        /// user-activation right and an activation policy that enables user activation, and each of
        /// these failures is written to the system error log. When the four-eyes policy is on, a
        /// user whose last change was made by the current web user is skipped. The other users in
        /// the list are still activated, and one four-eyes error is returned at the end.
        /// </summary>
        [SwaggerWcfTag("Rights - User")]
        public RetourUserActivate UserActivate(DataUserActivate data_in)
        {
            // QTSMART-11329
            if (Debug) Console.WriteLine("UserActivate method has been called");

            // The result always carries an Erreur object, so a caller can read error.number and
            // error.description even on success, when nothing has set them.
            RetourUserActivate _retour = new RetourUserActivate();
            _retour.error = new Erreur();

            // General audit label used by the three checks below; inside the loop it is replaced
            // by a label naming the current user, so the catch block logs the user being processed
            // when the exception occurred.
            string _strAudit = UMAPIException.resourceManager.GetString("UMAPIActivateUser", m_iAuditLang);

            try
            {
                // Only a high-security-level session may activate users; any other level is logged
                // and returned with _RIGHT_LEVEL_ as the error number.
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelHigh)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", _strAudit, _LEVEL_ERROR_MSG_));

                    _retour.error.number = _RIGHT_LEVEL_;
                    _retour.error.description = _LEVEL_ERROR_MSG_;
                    return _retour;
                }

                // The activation right id is cast to the library's function enum, so the constant
                // must match one of its values; the same id is returned as the error number when
                // the right is missing.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_USERS_ACTIVATE_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", _strAudit, _PERMISSION_ERROR_MSG_));

                    _retour.error.number = _RIGHT_USERS_ACTIVATE_;
                    _retour.error.description = _PERMISSION_ERROR_MSG_;
                    return _retour;
                }

                // The password policy is read for the logged user's workgroup; it controls both
                // whether activation is enabled at all and whether the four-eyes rule applies in
                // the loop.
                PasswordPolicyWeb oPassPolicy = new PasswordPolicyWeb(m_oLoggedUser);
                if (!oPassPolicy.ActivateUsers)
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", _strAudit, _NO_ACTIVATION_MSG_));

                    _retour.error.number = _RIGHT_USERS_ACTIVATE_;
                    _retour.error.description = _NO_ACTIVATION_MSG_;
                    return _retour;
                }

                // The collection must receive the logged user's workgroup information before
                // OpenSingleUser is called on it.
                UMAPIUsers users = new UMAPIUsers();
                users.CopyWorkgroupInfos(m_oLoggedUser);

                // The four-eyes flag is read once before the loop, and bError4Eyes records whether
                // any user was refused so that the other users can still be processed.
                bool fourEyes = oPassPolicy.FourEyesUsers;
                bool bError4Eyes = false;
                // Users are updated one at a time with no rollback, so if the fourth of five users
                // throws, the first three stay active and the catch reports only the exception.
                for (int i = 0; i < data_in.userslist.Count; ++i)
                {
                    // The per-user audit label is the localized activation text followed by the
                    // quoted user code, for example "<text> 'JDOE'".
                    _strAudit = string.Format("{0} '{1}'", UMAPIException.resourceManager.GetString("UMAPIActivateUser", m_iAuditLang), data_in.userslist[i]);

                    // OpenSingleUser reloads the collection with just the requested user, which is
                    // then read back as element 0.
                    users.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, data_in.userslist[i]);
                    UMAPIUser user = (UMAPIUser)users[0];
                    // Four-eyes rule: the person who made the last change to a user cannot also be
                    // the one who activates it. When this applies the user is left unchanged and
                    // the refusal is logged.
                    if (fourEyes && user.LastActionUser == m_strWebUser)
                    {
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", _strAudit, _4EYES_ERROR_MSG_));
                        bError4Eyes = true;
                    }
                    else
                    {
                        // The user object gets the workgroup information before Update, and
                        // LastActionUser is set to the current web user, so a later four-eyes
                        // check sees this activation as that person's action.
                        user.CopyWorkgroupInfos(m_oLoggedUser);
                        // The active flag is stored as the string "1", not as a boolean.
                        user.Active = "1";
                        user.LastActionUser = m_strWebUser;
                        user.Update();
                        m_oLoggedUser.SystemAudit.AddSystemInfoLog(_strAudit);
                    }
                }

                // The four-eyes error is reported only after every user has been tried, so a
                // partial success and this error can come from the same call.
                if (bError4Eyes)
                {
                    _retour.error.number = _4EYES_ERROR_;
                    _retour.error.description = _4EYES_ERROR_MSG_;
                    return _retour;
                }
            }
            catch (System.Exception _exp)
            {
                // Exceptions are logged with the current audit label and returned with the
                // exception's HResult as error number, so callers cannot tell them apart from
                // rights errors by type, only by value.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", _strAudit, _exp.Message));

                _retour.error.number = _exp.HResult;
                _retour.error.description = _exp.Message;
                return _retour;
            }
            // Reaching here means every listed user was activated; an empty userslist also ends
            // here with no change.
            return _retour;
        }

        /// <summary>
        /// Changes the session user's own password. It needs only the my-account right, with no
        /// security-level check. After a successful change the session is disconnected, so the
        /// caller must log in again with the new password.
        /// </summary>
        [SwaggerWcfTag("Rights - User")]
        public RetourUserChangePassword UserChangePassword(DataUserChangePassword data_in)
        {
            // QTSMART-11329
            if (Debug) Console.WriteLine("UserChangePassword method has been called");

            RetourUserChangePassword _retour = new RetourUserChangePassword();
            _retour.error = new Erreur();

            // The audit text is formatted with the logged user's code before the try block, so the
            // same message is used for the permission log, the success log and the exception log.
            string strInfo = string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIUserChangedHisPassword", m_iAuditLang), m_oLoggedUser.Code);

            try
            {
                // Missing the my-account right is logged and returned with that right id as error
                // number.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MYACCOUNT_))
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strInfo, _PERMISSION_ERROR_MSG_));

                    _retour.error.number = _RIGHT_MYACCOUNT_;
                    _retour.error.description = _PERMISSION_ERROR_MSG_;
                    return _retour;
                }

                // ChangeLoggedUsersPassword takes the old and new password. If it throws, the
                // catch returns before the disconnect below, and the session stays open.
                m_oLoggedUser.ChangeLoggedUsersPassword(data_in.old_password, data_in.new_password);
                m_oLoggedUser.SystemAudit.AddSystemInfoLog(strInfo);

                // The success audit entry is written first, because Disconnect ends the session
                // that m_oLoggedUser represents.
                m_oLoggedUser.Disconnect(m_strWebUser, m_strWebWorkgroup, "CS", "FCS Web");
            }
            catch (System.Exception _exp)
            {
                // Failures, including a wrong old password reported by exception, are audited with
                // the same text as the success case followed by the exception message.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", strInfo, _exp.Message));

                _retour.error.number = _exp.HResult;
                _retour.error.description = _exp.Message;
                return _retour;
            }

            return _retour;
        }

        /// <summary>
        /// Returns the domain names that can be offered for a new or edited user account, depending
        /// on data_in.authenticationtype. Type 2 yields the configured LDAP base DN, type 1
        /// enumerates domains, and any other type yields an empty list. Unlike UserActivate, the
        /// rights failures here are not written to the audit log.
        /// </summary>
        [SwaggerWcfTag("Rights - User")]
        public RetourUserDomains UserDomains(DataUserDomains data_in)
        {
            // QTSMART-11329
            if (Debug) Console.WriteLine("UserDomains method has been called");

            RetourUserDomains _retour = new RetourUserDomains();
            _retour.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelHigh)
                {
                    _retour.error.number = _RIGHT_LEVEL_;
                    _retour.error.description = _LEVEL_ERROR_MSG_;
                    return _retour;
                }

                // Any one of the create, update or edit user rights is enough; only when all three
                // are missing does the call fail, and it then always reports the create right's
                // id.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_USERS_CREATE_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_USERS_UPDATE_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_USERS_EDIT_))
                {
                    _retour.error.number = _RIGHT_USERS_CREATE_;
                    _retour.error.description = _PERMISSION_ERROR_MSG_;
                    return _retour;
                }
                
                // The list is created before the type switch, so unknown authentication types
                // still return an empty list rather than null.
                _retour.domain_names = new List<string>();
                // Type 2 returns a single entry, the custom LDAP server base DN read from the
                // workgroup's security settings.
                if (2 == data_in.authenticationtype)
                {
                    CNTSecurityWeb security = new CNTSecurityWeb();
                    security.CopyWorkgroupInfos(m_oLoggedUser);
                    _retour.domain_names.Add(security.CustomLDAPServerBaseDN);
                }
                else if (1 == data_in.authenticationtype)
                {
                    // The domain enumerator is created on first use and kept in the shared domains
                    // field, so later calls on the same instance reuse it.
                    if (domains == null) domains = new XlDomains();
                    foreach (XlDomain domain in domains)
                    {
                        // local_computer is assigned for each domain flagged as the local
                        // computer, so if several are flagged, the last one wins; if none are, it
                        // stays unset.
                        if (domain.IsLocalComputer != 0) _retour.local_computer = domain.Name;
                        _retour.domain_names.Add(domain.Name);
                    }
                }
            }
            catch (System.Exception _exp)
            {
                // Errors are returned without an audit entry, and any names gathered before the
                // failure stay in domain_names.
                _retour.error.number = _exp.HResult;
                _retour.error.description = _exp.Message;
                return _retour;
            }
            return _retour;
        }

        /// <summary>
        /// Lists user account names available for the chosen authentication type. Type 2 searches
        /// the custom LDAP server and every other type enumerates accounts of data_in.domain. It
        /// needs a high security level and the create-user right.
        /// </summary>
        [SwaggerWcfTag("Rights - User")]
        public RetourUserDomainUsers UserDomainUsers(DataUserDomainUsers data_in)
        {
            // QTSMART-11329
            if (Debug) Console.WriteLine("UserDomainUsers method has been called");

            RetourUserDomainUsers _retour = new RetourUserDomainUsers();
            _retour.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelHigh)
                {
                    _retour.error.number = _RIGHT_LEVEL_;
                    _retour.error.description = _LEVEL_ERROR_MSG_;
                    return _retour;
                }

                // Only the create right is accepted here, while UserDomains also accepts update or
                // edit.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_USERS_CREATE_))
                {
                    _retour.error.number = _RIGHT_USERS_CREATE_;
                    _retour.error.description = _PERMISSION_ERROR_MSG_;
                    return _retour;
                }

                _retour.domain_users = new List<string>();
                if (data_in.authenticationtype == 2)
                {
                    CNTSecurityWeb security = new CNTSecurityWeb();
                    security.CopyWorkgroupInfos(m_oLoggedUser);

                    // The list returned by FindLDAPObjects replaces the empty list made above. The
                    // search uses "*" with the configured user object class.
                    _retour.domain_users = security.FindLDAPObjects("*", security.CustomLDAPServerUserObjectClass);
                }
                else
                {
                    // The filter ".*" is set before EnumUsersAccount, and the account names are
                    // then copied one by one into the result.
                    XlUserAccounts _xlUserAccounts = new XlUserAccounts();
                    _xlUserAccounts.Filter = ".*";
                    _xlUserAccounts.EnumUsersAccount(data_in.domain);

                    foreach (XlUserAccount _xlUserAccount in _xlUserAccounts)
                    {
                        _retour.domain_users.Add(_xlUserAccount.Name);
                    }
                }
            }
            catch (System.Exception _exp)
            {
                _retour.error.number = _exp.HResult;
                _retour.error.description = _exp.Message;
                return _retour;
            }
            return _retour;
        }

        /// <summary>
        /// Checks whether a user name is acceptable for the given authentication type before an
        /// account is created. It needs the create-user right but, unlike the other user methods,
        /// no security-level check.
        /// </summary>
        [SwaggerWcfTag("Rights - User")]
        public RetourValidateDomainUser UserValidateDomainUser(DataUserValidateDomainUser data_in)
        {
            // QTSMART-11329
            if (Debug) Console.WriteLine("UserValidateDomainUser method has been called");

            RetourValidateDomainUser _retour = new RetourValidateDomainUser();
            _retour.error = new Erreur();

            try
            {
                // A missing right returns the create right's id as error number with validated
                // left at its default.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_USERS_CREATE_))
                {
                    _retour.error.number = _RIGHT_USERS_CREATE_;
                    _retour.error.description = _PERMISSION_ERROR_MSG_;
                    return _retour;
                }

                string user_name = (data_in.authenticationtype == 3 || data_in.authenticationtype == 4) ? data_in.user_name.ToUpper() : UMAPIUser.NTName(data_in.user_name);

                // validated starts false, so an exception in any branch below leaves it false as
                // well as filling the error.
                _retour.validated = false;
                // Types 1 and 2 use the same validator and differ only in its second argument; the
                // name is passed by ref, so ValidateEntryName may rewrite it.
                if (data_in.authenticationtype == 1)
                {
                    CNTSecurityWeb security = new CNTSecurityWeb();
                    security.CopyWorkgroupInfos(m_oLoggedUser);

                    _retour.validated = security.ValidateEntryName(ref user_name, false, true, null);
                }
                else if (data_in.authenticationtype == 2)
                {
                    CNTSecurityWeb security = new CNTSecurityWeb();
                    security.CopyWorkgroupInfos(m_oLoggedUser);
                    
                    _retour.validated = security.ValidateEntryName(ref user_name, true, true, null);
                }
                else if (data_in.authenticationtype == 3)
                {
                    SageIDSecurityWeb security = new SageIDSecurityWeb(m_oLoggedUser);
                    // Type 3 accepts the name only if it passes the email-address check of its
                    // security object.
                    _retour.validated = security.IsValidEmailAddress(user_name);
                }
                else if (data_in.authenticationtype == 5)
                {
                    SageIDV2SecurityWeb security = new SageIDV2SecurityWeb(m_oLoggedUser);
                    // Type 5 delegates to IsValidateEntryName on the name already processed by
                    // NTName.
                    _retour.validated = security.IsValidateEntryName(user_name);
                }
                else if (data_in.authenticationtype == 4)
                {
                    SAMLSecurityWeb security = new SAMLSecurityWeb(m_oLoggedUser);
                    // Type 4 checks the name as an email address only when the metadata for "ALL"
                    // is exactly "E-Mail-Addresses"; any other metadata value accepts the name.
                    _retour.validated = (security.GetMetaData("ALL") == "E-Mail-Addresses") ? security.IsValidEmailAddress(user_name) : true;
                }
                else
                {
                    // Authentication types not listed above, such as 0, accept any name without a
                    // check.
                    _retour.validated = true;
                }
            }
            catch (System.Exception _exp)
            {
                _retour.error.number = _exp.HResult;
                _retour.error.description = _exp.Message;
                return _retour;
            }
            return _retour;
        }

        /// <summary>
        /// Gathers every security parameter page into one result: the four-eyes last editor per
        /// section, the per-workgroup registry values, SAML services, the two identity-provider
        /// configurations, activation flags with inactive counts, certificate checks, LDAP,
        /// password and double-authentication policies. Booleans become 1 or 0, and time spans
        /// become a unit type plus a count. Everything runs in one try, so fields filled before an
        /// exception remain on the returned object.
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsInfos ParamsInfos()
        {
            // QTSMART-11329
            if (Debug) Console.WriteLine("ParamsInfos method has been called");

            RetourParamsInfos _retour = new RetourParamsInfos();
            _retour.error = new Erreur();

            try
            {
                if (m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelHigh)
                {
                    _retour.error.number = _RIGHT_LEVEL_;
                    _retour.error.description = _LEVEL_ERROR_MSG_;
                    return _retour;
                }

                // Holding any one of the eight parameter rights is enough to read all sections;
                // the error number reported when none is held is the SAML right's id.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SAML_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SAGEID_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SECURE_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_LDAP_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_PASSWORD_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_DBL_AUTH_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_ACTIVATION_) &&
                    !m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_ELMNTSEC_))
                {
                    _retour.error.number = _RIGHT_PARAMS_SAML_;
                    _retour.error.description = _PERMISSION_ERROR_MSG_;
                    return _retour;
                }

                PasswordPolicyWeb oPassPolicy = new PasswordPolicyWeb(m_oLoggedUser);

                // Each section name passed here picks whose change was last recorded for that
                // page, for four-eyes display.
                _retour.lastactionuser_saml = oPassPolicy.FourEyesGetLastUser("SAML");
                _retour.lastactionuser_sageid = oPassPolicy.FourEyesGetLastUser("SAGEID");
                _retour.lastactionuser_sec = oPassPolicy.FourEyesGetLastUser("SECURE");
                _retour.lastactionuser_ldap = oPassPolicy.FourEyesGetLastUser("LDAP");
                _retour.lastactionuser_pwd = oPassPolicy.FourEyesGetLastUser("PASSWORD");
                _retour.lastactionuser_dblauth = oPassPolicy.FourEyesGetLastUser("DBLAUTH");
                _retour.lastactionuser_activation = oPassPolicy.FourEyesGetLastUser("ACTIVATION");
                _retour.lastactionuser_elmntsec = oPassPolicy.FourEyesGetLastUser("ELMNTSEC");

                _retour.elmntsec = new DataParamsUpdateElmntSec();
                // The tenant key is named after the web workgroup under the local machine hive.
                // When it is absent, both values are returned as empty strings.
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey("Software\\XRT\\Common\\TENANTS\\" + m_strWebWorkgroup))
                {
                    if (key != null)
                    {
                        // Both values are read with ToString, so the key must contain keycode and
                        // imprep once it exists.
                        _retour.elmntsec.keycode = key.GetValue("keycode").ToString();
                        _retour.elmntsec.imprep = key.GetValue("imprep").ToString();
                        key.Close();
                    }
                    else
                    {
                        _retour.elmntsec.keycode = "";
                        _retour.elmntsec.imprep = "";
                    }
                }

                SAMLSecurityWeb security_saml = new SAMLSecurityWeb(m_oLoggedUser);
                _retour.saml = new DataParamsUpdateSAML();
                _retour.saml.bEnabled = security_saml.Enabled;
                // Eight empty service slots are always returned, whether or not they are
                // configured, so the caller gets a fixed-size list.
                _retour.saml.lstservices = new List<DataSAML> { new DataSAML(), new DataSAML(), new DataSAML(), new DataSAML(), new DataSAML(), new DataSAML(), new DataSAML(), new DataSAML() };
                // Each ListService key is used directly as the slot index, so keys must fall in 0
                // to 7. A key such as 8 throws, and the catch returns an error for the whole call.
                foreach (KeyValuePair<Int32, string> key in security_saml.ListService)
                {
                    _retour.saml.lstservices[key.Key].sService = key.Value;
                    _retour.saml.lstservices[key.Key].sIdProvSsoUrl = security_saml.GetIdProvSsoUrl(key.Value);
                    _retour.saml.lstservices[key.Key].sIdProvIdent = security_saml.GetIdProvIdent(key.Value);
                    _retour.saml.lstservices[key.Key].sSrvProvIdent = security_saml.GetSrvProvIdent(key.Value);
                    _retour.saml.lstservices[key.Key].sMetaData = security_saml.GetMetaData(key.Value);
                    _retour.saml.lstservices[key.Key].sCookie = security_saml.GetCookie(key.Value);
                    _retour.saml.lstservices[key.Key].sCertificate = security_saml.GetCertificate(key.Value);
                    // The stored certificate is Base64 text. When present it is decoded and loaded
                    // to show a name, its friendly name if set, otherwise its subject. An empty
                    // certificate gives an empty name.
                    if (!string.IsNullOrEmpty(_retour.saml.lstservices[key.Key].sCertificate))
                    {
                        var cert = new X509Certificate2(Convert.FromBase64String(_retour.saml.lstservices[key.Key].sCertificate), "");
                        _retour.saml.lstservices[key.Key].sCertificateName = (!string.IsNullOrEmpty(cert.FriendlyName)) ? cert.FriendlyName : cert.Subject;
                    }
                    else
                    {
                        _retour.saml.lstservices[key.Key].sCertificateName = "";
                    }
                }

                // This identity-provider section returns its certificate, password, encryption key
                // and IV as stored, and loads the certificate with that password only to derive
                // its display name.
                SageIDSecurityWeb security_sageid = new SageIDSecurityWeb(m_oLoggedUser);
                _retour.sageid = new DataParamsUpdateSageID();
                _retour.sageid.bSageIDEnabled = security_sageid.SageIDEnabled;
                _retour.sageid.sSageIDCertificate = security_sageid.SageIDCertificate;
                _retour.sageid.sSageIDCertificatePassword = security_sageid.SageIDCertificatePassword;
                // The display name comes from the friendly name when it is non-empty, otherwise
                // from the subject. Loading fails into the catch if the Base64 text or the
                // password is not valid.
                if (!string.IsNullOrEmpty(_retour.sageid.sSageIDCertificate))
                {
                    var cert = new X509Certificate2(Convert.FromBase64String(_retour.sageid.sSageIDCertificate), _retour.sageid.sSageIDCertificatePassword);
                    _retour.sageid.sSageIDCertificateName = (!string.IsNullOrEmpty(cert.FriendlyName)) ? cert.FriendlyName : cert.Subject;
                }
                else
                {
                    _retour.sageid.sSageIDCertificateName = "";
                }
                _retour.sageid.bSageIDUseProductionEnvironment = security_sageid.SageIDUseProductionEnvironment;
                _retour.sageid.sSageIDEncryptionKey = security_sageid.SageIDEncryptionKey;
                _retour.sageid.sSageIDIV = security_sageid.SageIDIV;

                _retour.sageid.sSageIDFCSClientID = security_sageid.SageIDFCSClientID;
                _retour.sageid.sSageIDFCSScope = security_sageid.SageIDFCSScope;

                
                // The second identity-provider configuration has no certificate; only its flags,
                // client id, client secret and profile are copied.
                SageIDV2SecurityWeb security_sageidv2 = new SageIDV2SecurityWeb(m_oLoggedUser);
                _retour.sageidv2 = new DataParamsUpdateSageIDV2();
                _retour.sageidv2.bSageIDV2Enabled = security_sageidv2.SageIDV2Enabled;
                _retour.sageidv2.bSageIDV2UseProductionEnvironment = security_sageidv2.SageIDV2UseProductionEnvironment;
                _retour.sageidv2.sSageIDV2FCSClientID = security_sageidv2.SageIDV2FCSClientID;
                _retour.sageidv2.sSageIDV2FCSClientSecret = security_sageidv2.SageIDV2FCSClientSecret;
                _retour.sageidv2.sSageIDV2FCSProfile = security_sageidv2.SageIDV2FCSProfile;


                _retour.activation = new DataParamsUpdateActivation();
                // Each policy boolean is sent as an int, 1 for on and 0 for off, and the same
                // convention holds for the four-eyes flags below.
                _retour.activation.bUsersEnabled = (oPassPolicy.ActivateUsers) ? 1 : 0;
                _retour.activation.bSitesEnabled = (oPassPolicy.ActivateSites) ? 1 : 0;
                _retour.activation.bProfilesEnabled = (oPassPolicy.ActivateProfiles) ? 1 : 0;
                _retour.activation.bBankexportEnabled = (oPassPolicy.ActivateBankexport) ? 1 : 0;
                _retour.activation.bBankreportEnabled = (oPassPolicy.ActivateBankreport) ? 1 : 0;
                _retour.activation.bBankdeleteEnabled = (oPassPolicy.ActivateBankdelete) ? 1 : 0;
                _retour.activation.bWorkflowEnabled = (oPassPolicy.ActivateWorkflow) ? 1 : 0;
                _retour.activation.bCtrlprocEnabled = (oPassPolicy.ActivateCtrlproc) ? 1 : 0;
                _retour.activation.bFourEyesUsersEnabled = (oPassPolicy.FourEyesUsers) ? 1 : 0;
                _retour.activation.bFourEyesSitesEnabled = (oPassPolicy.FourEyesSites) ? 1 : 0;
                _retour.activation.bFourEyesProfilesEnabled = (oPassPolicy.FourEyesProfiles) ? 1 : 0;
                _retour.activation.bFourEyesParamsEnabled = (oPassPolicy.FourEyesParams) ? 1 : 0;
                _retour.activation.bFourEyesConceptionEnabled = (oPassPolicy.FourEyesConception) ? 1 : 0;
                _retour.activation.bFourEyesCorrespondancesEnabled = (oPassPolicy.FourEyesCorrespondances) ? 1 : 0;
                
                _retour.activation.bFourEyesThdpartlistEnabled = (oPassPolicy.FourEyesThdpartlist) ? 1 : 0;
                _retour.activation.bFourEyesBankexportEnabled = (oPassPolicy.FourEyesBankexport) ? 1 : 0;
                _retour.activation.bFourEyesBankreportEnabled = (oPassPolicy.FourEyesBankreport) ? 1 : 0;
                _retour.activation.bFourEyesBankdeleteEnabled = (oPassPolicy.FourEyesBankdelete) ? 1 : 0;

                UMAPIUsers users = new UMAPIUsers();
                users.CopyWorkgroupInfos(m_oLoggedUser);
                // Inactive counts are taken for users, sites and profiles, with each collection
                // first receiving the logged user's workgroup information.
                _retour.activation.iInactiveUsers = users.CountInactive(m_oLoggedUser);
                
                UMAPISites sites = new UMAPISites();
                sites.CopyWorkgroupInfos(m_oLoggedUser);
                _retour.activation.iInactiveSites = sites.CountInactive(m_oLoggedUser);
                
                UMAPIProfiles profiles = new UMAPIProfiles();
                profiles.CopyWorkgroupInfos(m_oLoggedUser);
                _retour.activation.iInactiveProfiles = profiles.CountInactive(m_oLoggedUser);
                
                // Bank export, report and delete counts come from static CountInactive calls that
                // take the logged user directly.
                _retour.activation.iInactiveBankexport = EXPORTSTMT.CountInactive(m_oLoggedUser);
                _retour.activation.iInactiveBankreport = REPORTSTMT.CountInactive(m_oLoggedUser);
                _retour.activation.iInactiveBankdelete = DELETESTMT.CountInactive(m_oLoggedUser);

                // The workflow and process-control objects need the connection type and the active
                // connection set before CountInactive. Type 2 is used for an Oracle connection and
                // 1 for any other.
                Int16 dbType = 2;
                if (!m_oLoggedUser.IsOracleConnection()) dbType = 1;
                WORKFLOW werkflow_obj = new WORKFLOW();
                werkflow_obj.DsnFiType = dbType;
                werkflow_obj.DsnFi = m_oLoggedUser.ActiveConnection;
                _retour.activation.iInactiveWorkflow = werkflow_obj.CountInactive();
                CTRLPROC ctrlproc_obj = new CTRLPROC();
                ctrlproc_obj.DsnFiType = dbType;
                ctrlproc_obj.DsnFi = m_oLoggedUser.ActiveConnection;
                _retour.activation.iInactiveCtrlproc = ctrlproc_obj.CountInactive();

                // Certificate-check modes and flags are enums sent as ints; the two check booleans
                // use 1 and 0 and the purge period is copied as is.
                _retour.sec = new DataParamsUpdateSecure();
                _retour.sec.iSecureAuthenticationCheckCRLMode = (int)oPassPolicy.SecureAuthenticationCheckCRLMode;
                _retour.sec.iSecureAuthenticationCheckCRLFlag = (int)oPassPolicy.SecureAuthenticationCheckCRLFlag;
                _retour.sec.bSecureAuthenticationCheckCertificateSignature = (oPassPolicy.SecureAuthenticationCheckCertificateSignature) ? 1 : 0;
                _retour.sec.bSecureAuthenticationCheckCertificateDates = (oPassPolicy.SecureAuthenticationCheckCertificateDates) ? 1 : 0;
                _retour.sec.iSecureAuthenticationPurgePeriod = oPassPolicy.SecureAuthenticationPurgePeriod;

                // The LDAP settings, bind passwords included, are read from the workgroup's
                // security object for both the custom and the secondary server.
                CNTSecurityWeb security_ldap = new CNTSecurityWeb();
                security_ldap.CopyWorkgroupInfos(m_oLoggedUser);
                _retour.ldap = new DataParamsUpdateLDAP();
                _retour.ldap.bUseCustomLDAPServer = (security_ldap.UseCustomLDAPServer) ? 1 : 0;
                _retour.ldap.sCustomLDAPServerHost = security_ldap.CustomLDAPServerHost;
                _retour.ldap.iCustomLDAPServerPort = security_ldap.CustomLDAPServerPort;
                _retour.ldap.bCustomLDAPServerUseSSL = (security_ldap.CustomLDAPServerUseSSL) ? 1 : 0;
                _retour.ldap.iCustomLDAPServerCredentialsType = (int)security_ldap.CustomLDAPServerCredentialsType;
                _retour.ldap.sCustomLDAPServerBindDN = security_ldap.CustomLDAPServerBindDN;
                _retour.ldap.sCustomLDAPServerBindPassword = security_ldap.CustomLDAPServerBindPassword;
                _retour.ldap.sCustomLDAPServerBaseDN = security_ldap.CustomLDAPServerBaseDN;
                _retour.ldap.sCustomLDAPServerUserIDName = security_ldap.CustomLDAPServerUserIDName;
                _retour.ldap.sCustomLDAPServerUserObjectClass = security_ldap.CustomLDAPServerUserObjectClass;
                _retour.ldap.sCustomLDAPServerGroupObjectClass = security_ldap.CustomLDAPServerGroupObjectClass;
                _retour.ldap.sCustomLDAPServerGroupMemberAttribute = security_ldap.CustomLDAPServerGroupMemberAttribute;
                _retour.ldap.bUseSecondaryLDAPServer = (security_ldap.UseSecondaryLDAPServer) ? 1 : 0;
                _retour.ldap.sSecondaryLDAPServerHost = security_ldap.SecondaryLDAPServerHost;
                _retour.ldap.iSecondaryLDAPServerPort = security_ldap.SecondaryLDAPServerPort;
                _retour.ldap.bSecondaryLDAPServerUseSSL = (security_ldap.SecondaryLDAPServerUseSSL) ? 1 : 0;
                _retour.ldap.iSecondaryLDAPServerCredentialsType = (int)security_ldap.SecondaryLDAPServerCredentialsType;
                _retour.ldap.sSecondaryLDAPServerBindDN = security_ldap.SecondaryLDAPServerBindDN;
                _retour.ldap.sSecondaryLDAPServerBindPassword = security_ldap.SecondaryLDAPServerBindPassword;

                // Password policy values are copied directly, apart from the trusted-connection
                // flag, which comes from the session rather than the policy.
                _retour.pwd = new DataParamsUpdatePassword();
                _retour.pwd.bTrustedConnection = (m_oLoggedUser.TrustedConnection) ? 1 : 0;
                _retour.pwd.iAccountsMinDigitsInPassword = oPassPolicy.AccountsMinDigitsInPassword;
                _retour.pwd.iAccountsMinCapLettersInPassword = oPassPolicy.AccountsMinCapLettersInPassword;
                _retour.pwd.iAccountsMinPasswordLength = oPassPolicy.AccountsMinPasswordLength;
                _retour.pwd.iAccountsCheckPasswordsHistoryLength = oPassPolicy.AccountsCheckPasswordsHistoryLength;
                _retour.pwd.bAccountsCheckPasswordsDifferFromUserName = (oPassPolicy.AccountsCheckPasswordsDifferFromUserName) ? 1 : 0;
                _retour.pwd.sAccountsDefaultPassword = oPassPolicy.AccountsDefaultPassword;
               
                // The default password's validity span is sent as a unit and a count, but only
                // when a default password is set and the span is above TimeSpan.MinValue.
                // Otherwise the type is Never with count 0.
                TimeSpan tsDefaultPasswordTimeSpan = oPassPolicy.AccountsDefaultPasswordValidityPeriod;
                if (_retour.pwd.sAccountsDefaultPassword.Length > 0 && tsDefaultPasswordTimeSpan > TimeSpan.MinValue)
                {
                    // Whole weeks are preferred. A 14-day span gives Weeks with count 2 and a
                    // 10-day span gives Days with count 10. Only the whole-day part counts, so a
                    // zero span also ends as Weeks with count 0.
                    if (tsDefaultPasswordTimeSpan.Days % 7 == 0)
                    {
                        _retour.pwd.iAccountsDefaultPasswordValidityPeriodType = (int)PasswordPolicyPasswordValidityPeriods.PPPV_Weeks;
                        _retour.pwd.iAccountsDefaultPasswordValidityPeriodCount = tsDefaultPasswordTimeSpan.Days / 7;
                    }
                    else
                    {
                        _retour.pwd.iAccountsDefaultPasswordValidityPeriodType = (int)PasswordPolicyPasswordValidityPeriods.PPPV_Days;
                        _retour.pwd.iAccountsDefaultPasswordValidityPeriodCount = tsDefaultPasswordTimeSpan.Days;
                    }
                }
                else
                {
                    _retour.pwd.iAccountsDefaultPasswordValidityPeriodType = (int)PasswordPolicyPasswordValidityPeriods.PPPV_Never;
                    _retour.pwd.iAccountsDefaultPasswordValidityPeriodCount = 0;
                }
                _retour.pwd.iAccountsLockoutAfterAttemtsCount = oPassPolicy.AccountsLockoutAfterAttemtsCount;

                // The lockout period is converted to the largest unit that represents it exactly,
                // after two special cases.
                TimeSpan tsLockoutTimeSpan = oPassPolicy.AccountsLockoutPeriod;
                // No lockout, meaning zero attempts or a MinValue span, gives type 0 and count 0,
                // and a MaxValue span gives type 1000 and count 0. Otherwise 2 days gives Days and
                // 2, while 90 minutes fails the day and hour tests (0.0625 and 1.5) and gives
                // Minutes and 90.
                if (_retour.pwd.iAccountsLockoutAfterAttemtsCount == 0 || tsLockoutTimeSpan == TimeSpan.MinValue)
                {
                    _retour.pwd.iAccountsLockoutPeriodType = 0;
                    _retour.pwd.iAccountsLockoutPeriodCount = 0;
                }
                else if (tsLockoutTimeSpan == TimeSpan.MaxValue)
                {
                    _retour.pwd.iAccountsLockoutPeriodType = 1000;
                    _retour.pwd.iAccountsLockoutPeriodCount = 0;
                }
                else if (tsLockoutTimeSpan.TotalDays == (int)tsLockoutTimeSpan.TotalDays)
                {
                    _retour.pwd.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Days;
                    _retour.pwd.iAccountsLockoutPeriodCount = (int)tsLockoutTimeSpan.TotalDays;
                }
                else if (tsLockoutTimeSpan.TotalHours == (int)tsLockoutTimeSpan.TotalHours)
                {
                    _retour.pwd.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Hours;
                    _retour.pwd.iAccountsLockoutPeriodCount = (int)tsLockoutTimeSpan.TotalHours;
                }
                else if (tsLockoutTimeSpan.TotalMinutes == (int)tsLockoutTimeSpan.TotalMinutes)
                {
                    _retour.pwd.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Minutes;
                    _retour.pwd.iAccountsLockoutPeriodCount = (int)tsLockoutTimeSpan.TotalMinutes;
                }
                else
                {
                    _retour.pwd.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Seconds;
                    _retour.pwd.iAccountsLockoutPeriodCount = (int)tsLockoutTimeSpan.TotalSeconds;
                }

                TimeSpan tsPasswordTimeSpan = oPassPolicy.AccountsPasswordValidityPeriod;
                // The account password validity uses the same weeks-or-days rule as the default
                // password, but it depends only on the span being above MinValue, not on a default
                // password existing.
                if (tsPasswordTimeSpan > TimeSpan.MinValue)
                {
                    if (tsPasswordTimeSpan.Days % 7 == 0)
                    {
                        _retour.pwd.iAccountsPasswordValidityPeriodType = (int)PasswordPolicyPasswordValidityPeriods.PPPV_Weeks;
                        _retour.pwd.iAccountsPasswordValidityPeriodCount = tsPasswordTimeSpan.Days / 7;
                    }
                    else
                    {
                        _retour.pwd.iAccountsPasswordValidityPeriodType = (int)PasswordPolicyPasswordValidityPeriods.PPPV_Days;
                        _retour.pwd.iAccountsPasswordValidityPeriodCount = tsPasswordTimeSpan.Days;
                    }
                }
                else
                {
                    _retour.pwd.iAccountsPasswordValidityPeriodType = (int)PasswordPolicyPasswordValidityPeriods.PPPV_Never;
                    _retour.pwd.iAccountsPasswordValidityPeriodCount = 0;
                }

                // The double-authentication lockout applies the same conversion as the password
                // lockout to the OTP attempt count and OTP lockout period.
                _retour.dblauth = new DataParamsUpdateDblAuth();
                _retour.dblauth.iAccountsLockoutAfterAttemtsCount = oPassPolicy.OTPAccountsLockoutAfterAttemtsCount;
                TimeSpan tsDblautLockoutTimeSpan = oPassPolicy.OTPAccountsLockoutPeriod;
                // Zero OTP attempts or a MinValue span means no lockout, and MaxValue maps to type
                // 1000. For example, 3 hours gives Hours and 3, and 45 seconds gives Seconds and
                // 45.
                if (_retour.dblauth.iAccountsLockoutAfterAttemtsCount == 0 || tsDblautLockoutTimeSpan == TimeSpan.MinValue)
                {
                    _retour.dblauth.iAccountsLockoutPeriodType = 0;
                    _retour.dblauth.iAccountsLockoutPeriodCount = 0;
                }
                else if (tsDblautLockoutTimeSpan == TimeSpan.MaxValue)
                {
                    _retour.dblauth.iAccountsLockoutPeriodType = 1000;
                    _retour.dblauth.iAccountsLockoutPeriodCount = 0;
                }
                else if (tsDblautLockoutTimeSpan.TotalDays == (int)tsDblautLockoutTimeSpan.TotalDays)
                {
                    _retour.dblauth.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Days;
                    _retour.dblauth.iAccountsLockoutPeriodCount = (int)tsDblautLockoutTimeSpan.TotalDays;
                }
                else if (tsDblautLockoutTimeSpan.TotalHours == (int)tsDblautLockoutTimeSpan.TotalHours)
                {
                    _retour.dblauth.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Hours;
                    _retour.dblauth.iAccountsLockoutPeriodCount = (int)tsDblautLockoutTimeSpan.TotalHours;
                }
                else if (tsDblautLockoutTimeSpan.TotalMinutes == (int)tsDblautLockoutTimeSpan.TotalMinutes)
                {
                    _retour.dblauth.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Minutes;
                    _retour.dblauth.iAccountsLockoutPeriodCount = (int)tsDblautLockoutTimeSpan.TotalMinutes;
                }
                else
                {
                    _retour.dblauth.iAccountsLockoutPeriodType = (int)PasswordPolicyLockoutPeriods.PPLP_Seconds;
                    _retour.dblauth.iAccountsLockoutPeriodCount = (int)tsDblautLockoutTimeSpan.TotalSeconds;
                }


            }
            catch (System.Exception _exp)
            {
                // On an exception the result keeps whatever sections were already filled, so
                // callers should check error.number before using any field.
                _retour.error.number = _exp.HResult;
                _retour.error.description = _exp.Message;
                return _retour;
            }
            // On success every section has been filled.
            return _retour;
        }
        #endregion
    }
}
