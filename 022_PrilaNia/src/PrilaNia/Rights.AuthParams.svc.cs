/*
 * Implements the administrator-only operations of the partial Rights service that change or probe
 * authentication settings: the LDAP server configuration, two Sage ID variants, SAML per-service
 * settings, certificate loading, an LDAP connection test and an LDAP object check. Each operation
 * builds a result object holding an error, then checks two things on m_oLoggedUser in turn: the
 * administrator security level, then a function right. The four update methods also enforce the
 * four-eyes rule through PasswordPolicyWeb and write an audit entry on each rights or four-eyes
 * refusal. Updates validate mandatory input, record the web user as last editor of that section,
 * and then write settings, in most cases only where the stored value differs from the request. Any
 * exception becomes an error result built from its HResult and message instead of escaping to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;
using UMAPILib;
using System.Security.Cryptography.X509Certificates;
using DevTrends.WCFDataAnnotations;
using System.ServiceModel.Web;
using System.Net;
using SwaggerWcf.Attributes;


namespace PrilaNia
{
    public partial class Rights : IRights
    {
        /// <summary>
        /// Change LDAP Parameters
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsUpdate ParamsUpdateLDAP(DataParamsUpdateLDAP data_in)
        {
            // Console tracing happens only when the Debug flag is set and has no effect on the
            // result.
            if (Debug)
            {
                Console.WriteLine("ParamsUpdateLDAP method has been called");
            }

            // Create a structure which will contain the result
            RetourParamsUpdate retour = new RetourParamsUpdate();
            // The error holder is created before any check, so every return path, early refusals
            // included, hands back a non-null error. On success it is returned exactly as
            // constructed.
            retour.error = new Erreur();

            // The permission checks and the settings writes both run inside this try. A throw from
            // the UMAPI objects or from bad input therefore becomes an error result rather than a
            // service fault.
            try
            {
                // Establish if the user has level 2
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP", m_iAuditLang), "*"), _LEVEL_ERROR_MSG_));
                    // For a non-administrator, the audit entry is written before returning. Its
                    // text is the localized LDAP-settings message formatted with "*" as its
                    // argument, then " : ", then the level error message. The error number is the
                    // _RIGHT_LEVEL_ constant.
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }
                // Establish if the user has the rights to actually change the LDAP configuration
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_LDAP_))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP", m_iAuditLang), "*"), _PERMISSION_ERROR_MSG_));
                    // Even an administrator needs the LDAP-parameters function right. The right's
                    // own code is returned as the error number, so a caller can tell which right
                    // was missing.
                    retour.error.number = _RIGHT_PARAMS_LDAP_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }
                // Check 4-eyes validation
                PasswordPolicyWeb oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
                // The four-eyes rule applies only when the policy's FourEyesParams setting is on.
                // If this web user was the last to change the "LDAP" section, the change is
                // refused, so a different user must make the next change. The key string must
                // match the one passed to FourEyesInsertLastUser below.
                if (oPasswordPolicyWeb.FourEyesParams && oPasswordPolicyWeb.FourEyesIsLastUser("LDAP", m_strWebUser))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsLDAP", m_iAuditLang), "*"), _4EYES_ERROR_MSG_));
                    retour.error.number = _4EYES_ERROR_;
                    retour.error.description = _4EYES_ERROR_MSG_;
                    return retour;
                }
                // Create a CNTSecurity object for LDAP configuration
                CNTSecurityWeb oLDAP = new CNTSecurityWeb(m_oLoggedUser);

                // Mandatory fields are checked only when the custom server is requested with 1;
                // any other value skips validation entirely. The secondary host is required only
                // when the secondary server is also requested with 1.
                if (data_in.bUseCustomLDAPServer == 1)
                {
                    if (String.IsNullOrEmpty(data_in.sCustomLDAPServerHost) ||
                        String.IsNullOrEmpty(data_in.sCustomLDAPServerBaseDN) ||
                        String.IsNullOrEmpty(data_in.sCustomLDAPServerUserIDName) ||
                        (data_in.bUseSecondaryLDAPServer == 1 && String.IsNullOrEmpty(data_in.sSecondaryLDAPServerHost)))
                    {                      
                        // Missing mandatory input returns error 5 without an audit entry. Because
                        // it returns before FourEyesInsertLastUser, this user is not recorded as
                        // last editor of the section either.
                        retour.error.number = 5;
                        retour.error.description = "Mandatory values missing";
                        return retour;
                    }
                }
                // Insert the user in case of 4-eyes configuration 
                oPasswordPolicyWeb.FourEyesInsertLastUser("LDAP", m_strWebUser);

                // The user was recorded as last editor just above, before any setting is written,
                // so a later throw still leaves that record in place. The enable switch is touched
                // only when the requested state differs from the stored one. When the switch is
                // turned on, NewCustomLDAPServer is assigned before UseCustomLDAPServer.
                if (oLDAP.UseCustomLDAPServer != (data_in.bUseCustomLDAPServer == 1))
                {
                    // The server string is built from host, port, user ID attribute name and base
                    // DN. For example, host dc1, port 389, name uid and base DN dc=corp give
                    // "dc1:389/uid=[USER_ID], dc=corp".
                    if (data_in.bUseCustomLDAPServer == 1)
                    {
                        // Create LDAP URL
                        oLDAP.NewCustomLDAPServer = string.Format("{0}:{1}/{2}=[USER_ID], {3}", data_in.sCustomLDAPServerHost, data_in.iCustomLDAPServerPort, data_in.sCustomLDAPServerUserIDName, data_in.sCustomLDAPServerBaseDN);                        
                    }
                    // Enable or disable the use of the LDAP configuration
                    oLDAP.UseCustomLDAPServer = (data_in.bUseCustomLDAPServer == 1);
                }

                // Field updates run only while the custom server is requested. When it is
                // disabled, the stored host, port and other values are left as they were. Each
                // property below is written only when it differs from the stored one.
                if (data_in.bUseCustomLDAPServer == 1)
                {
                    // Set LDAP Server Host
                    if (oLDAP.CustomLDAPServerHost != data_in.sCustomLDAPServerHost)
                    {
                        // The host was required non-empty by the validation above, so it is copied
                        // without a null guard, unlike the optional fields further down.
                        oLDAP.CustomLDAPServerHost = data_in.sCustomLDAPServerHost;
                    }
                     
                    // Set LDAP Server Port
                    if (data_in.iCustomLDAPServerPort != -1 && oLDAP.CustomLDAPServerPort != data_in.iCustomLDAPServerPort)
                    {
                        // A port of -1 means "leave unchanged". Any other value, 0 included, is
                        // written when it differs from the stored port.
                        oLDAP.CustomLDAPServerPort = data_in.iCustomLDAPServerPort;
                    }

                    // Set LDAP Server Use SSL
                    if (data_in.bCustomLDAPServerUseSSL != -1 && oLDAP.CustomLDAPServerUseSSL != (data_in.bCustomLDAPServerUseSSL == 1))
                    {
                        // The SSL flag is a three-state int: -1 keeps the stored setting, 1 means
                        // on, and any other value means off. For example, 0 with SSL stored on
                        // turns it off, while -1 leaves it on.
                        oLDAP.CustomLDAPServerUseSSL = (data_in.bCustomLDAPServerUseSSL == 1);
                    }

                    // Set LDAP Server Credentials Type
                    if (data_in.iCustomLDAPServerCredentialsType != -1)
                    {
                        // For a type other than -1, the int is compared with the stored enum's int
                        // value and cast back to CustomLDAPServerCredentialsTypeEnum when they
                        // differ. The cast itself does not check that the number names a defined
                        // member.
                        if ((int)oLDAP.CustomLDAPServerCredentialsType != data_in.iCustomLDAPServerCredentialsType)
                        {
                            oLDAP.CustomLDAPServerCredentialsType = (UmapiEnums.CustomLDAPServerCredentialsTypeEnum)data_in.iCustomLDAPServerCredentialsType;
                        }

                        // Bind DN and password are considered only for credentials type 3; for any
                        // other type, values sent in the request are ignored and the stored ones
                        // stay. Within type 3, a null field keeps the stored value, while an empty
                        // string counts as a real change and is written.
                        if (data_in.iCustomLDAPServerCredentialsType == 3) // Login/Password
                        {
                            // Set LDAP Server Bind DN
                            if (data_in.sCustomLDAPServerBindDN != null && oLDAP.CustomLDAPServerBindDN != data_in.sCustomLDAPServerBindDN)
                            {
                                oLDAP.CustomLDAPServerBindDN = data_in.sCustomLDAPServerBindDN;
                            }

                            // Set LDAP Server Bind Password
                            if (data_in.sCustomLDAPServerBindPassword != null && oLDAP.CustomLDAPServerBindPassword != data_in.sCustomLDAPServerBindPassword)
                            {
                                oLDAP.CustomLDAPServerBindPassword = data_in.sCustomLDAPServerBindPassword;
                            }
                        }
                    }

                    // Set LDAP Server BaseDN
                    if (oLDAP.CustomLDAPServerBaseDN != data_in.sCustomLDAPServerBaseDN)
                    {
                        // Base DN and user ID name were also required by the validation, so they
                        // too are copied whenever they differ, with no null guard.
                        oLDAP.CustomLDAPServerBaseDN = data_in.sCustomLDAPServerBaseDN;
                    }

                    // Set LDAP Server User ID Name
                    if (oLDAP.CustomLDAPServerUserIDName != data_in.sCustomLDAPServerUserIDName)
                    {
                        oLDAP.CustomLDAPServerUserIDName = data_in.sCustomLDAPServerUserIDName;
                    }

                    // Set LDAP Server User ObjectClass
                    if (data_in.sCustomLDAPServerUserObjectClass != null && oLDAP.CustomLDAPServerUserObjectClass != data_in.sCustomLDAPServerUserObjectClass)
                    {
                        // The object-class and group-member attributes are optional. A null value
                        // keeps what is stored, and any non-null value that differs replaces it.
                        oLDAP.CustomLDAPServerUserObjectClass = data_in.sCustomLDAPServerUserObjectClass;
                    }

                    // Set LDAP Server Group ObjectClass
                    if (data_in.sCustomLDAPServerGroupObjectClass != null && oLDAP.CustomLDAPServerGroupObjectClass != data_in.sCustomLDAPServerGroupObjectClass)
                    {
                        oLDAP.CustomLDAPServerGroupObjectClass = data_in.sCustomLDAPServerGroupObjectClass;
                    }

                    // Set LDAP Server Group Member Attribute
                    if (data_in.sCustomLDAPServerGroupMemberAttribute != null && oLDAP.CustomLDAPServerGroupMemberAttribute != data_in.sCustomLDAPServerGroupMemberAttribute)
                    {
                        oLDAP.CustomLDAPServerGroupMemberAttribute = data_in.sCustomLDAPServerGroupMemberAttribute;
                    }

                    // The secondary server is processed only when its flag is not -1. It is also
                    // processed only while the custom server is enabled, because this block sits
                    // inside the primary's branch.
                    if (data_in.bUseSecondaryLDAPServer != -1)
                    {
                        // As with the primary server, the secondary switch changes only when the
                        // requested state differs. When turning it on, NewSecondaryLDAPServer is
                        // first set to "host:port"; for example, host dc2 and port 636 give
                        // "dc2:636".
                        if (oLDAP.UseSecondaryLDAPServer != (data_in.bUseSecondaryLDAPServer == 1))
                        {
                            if (data_in.bUseSecondaryLDAPServer == 1)
                            {
                                oLDAP.NewSecondaryLDAPServer = string.Format("{0}:{1}", data_in.sSecondaryLDAPServerHost, data_in.iSecondaryLDAPServerPort);
                            }
                            oLDAP.UseSecondaryLDAPServer = (data_in.bUseSecondaryLDAPServer == 1);
                        }

                        if (data_in.bUseSecondaryLDAPServer == 1)
                        {
                            // Set LDAP Server Host
                            if (oLDAP.SecondaryLDAPServerHost != data_in.sSecondaryLDAPServerHost)
                            {
                                // The validation required a non-empty secondary host whenever the
                                // flag is 1, so the host is copied as is.
                                oLDAP.SecondaryLDAPServerHost = data_in.sSecondaryLDAPServerHost;
                            }

                            // Set LDAP Server Port
                            if (data_in.iSecondaryLDAPServerPort != -1 && oLDAP.SecondaryLDAPServerPort != data_in.iSecondaryLDAPServerPort)
                            {
                                // Port, SSL, credentials type and the bind fields of the secondary
                                // server use the same -1 and null "leave unchanged" markers as the
                                // primary server.
                                oLDAP.SecondaryLDAPServerPort = data_in.iSecondaryLDAPServerPort;
                            }

                            // Set LDAP Server Use SSL
                            if (data_in.bSecondaryLDAPServerUseSSL != -1 && oLDAP.SecondaryLDAPServerUseSSL != (data_in.bSecondaryLDAPServerUseSSL == 1))
                            {
                                oLDAP.SecondaryLDAPServerUseSSL = (data_in.bSecondaryLDAPServerUseSSL == 1);
                            }

                            // Set LDAP Server Credentials Type
                            if (data_in.iSecondaryLDAPServerCredentialsType != -1)
                            {
                                if ((int)oLDAP.SecondaryLDAPServerCredentialsType != data_in.iSecondaryLDAPServerCredentialsType)
                                {
                                    oLDAP.SecondaryLDAPServerCredentialsType = (UmapiEnums.CustomLDAPServerCredentialsTypeEnum)data_in.iSecondaryLDAPServerCredentialsType;
                                }
                                // Credentials type 3 again enables the bind DN and password
                                // updates, this time for the secondary server. Null keeps the
                                // stored values.
                                if (data_in.iSecondaryLDAPServerCredentialsType == 3) // Login/Password
                                {
                                    // Set LDAP Server Bind DN
                                    if (data_in.sSecondaryLDAPServerBindDN != null && oLDAP.SecondaryLDAPServerBindDN != data_in.sSecondaryLDAPServerBindDN)
                                    {
                                        oLDAP.SecondaryLDAPServerBindDN = data_in.sSecondaryLDAPServerBindDN;
                                    }

                                    // Set LDAP Server Bind Password
                                    if (data_in.sSecondaryLDAPServerBindPassword != null && oLDAP.SecondaryLDAPServerBindPassword != data_in.sSecondaryLDAPServerBindPassword)
                                    {
                                        oLDAP.SecondaryLDAPServerBindPassword = data_in.sSecondaryLDAPServerBindPassword;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Any exception ends here: its HResult becomes the error number and its message
                // the description. Settings written before the throw are not rolled back by this
                // method.
                retour.error.number = error.HResult;
                retour.error.description = error.Message;
            }

            // Reached on success and after a caught exception; the refusals and validation
            // failures return from inside the try.
            return retour;
        }

        /// <summary>
        /// Change Sage ID Parameters
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsUpdate ParamsUpdateSageID(DataParamsUpdateSageID data_in)
        {
            if (Debug)
            {
                Console.WriteLine("ParamsUpdateSageID method has been called");
            }

            // Create a structure which will contain the result
            RetourParamsUpdate retour = new RetourParamsUpdate();
            // As in the LDAP update, the error holder exists before any early return.
            retour.error = new Erreur();

            try
            {
                // Establish if the user has level 2
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSageID", m_iAuditLang), "*"), _LEVEL_ERROR_MSG_));
                    // The level check mirrors the LDAP update but logs the Sage ID audit message,
                    // built from the "Audit.UMAPIChangeSettingsSageID" resource.
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Establish if the user has the rights to actually change the sage ID configuration
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SAGEID_))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSageID", m_iAuditLang), "*"), _PERMISSION_ERROR_MSG_));
                    // _RIGHT_PARAMS_SAGEID_ is also required by ParamsUpdateSageIDV2 and is one of
                    // the two rights that ParamsCheckCert accepts. On refusal its code is returned
                    // as the error number.
                    retour.error.number = _RIGHT_PARAMS_SAGEID_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Check 4-eyes validation
                PasswordPolicyWeb oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
                // Four-eyes is tracked under the separate "SAGEID" key, distinct from the "LDAP",
                // "SAML" and "SAGEIDV2" keys. Being last editor of one section therefore does not
                // block changes to another.
                if (oPasswordPolicyWeb.FourEyesParams && oPasswordPolicyWeb.FourEyesIsLastUser("SAGEID", m_strWebUser))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.
                    Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSageID", m_iAuditLang), "*"), _4EYES_ERROR_MSG_));
                    retour.error.number = _4EYES_ERROR_;
                    retour.error.description = _4EYES_ERROR_MSG_;
                    return retour;
                }

                // Create a SAGEIDSecurity object
                SageIDSecurityWeb oSAGEID = new SageIDSecurityWeb(m_oLoggedUser);
 
                // When enabling, the certificate, its password, the encryption key and the IV must
                // all be non-empty. A request that disables Sage ID needs none of them and never
                // hits error 5.
                if (data_in.bSageIDEnabled)
                {
                    if (String.IsNullOrEmpty(data_in.sSageIDCertificate) ||
                        String.IsNullOrEmpty(data_in.sSageIDCertificatePassword) ||
                        String.IsNullOrEmpty(data_in.sSageIDEncryptionKey) ||
                        String.IsNullOrEmpty(data_in.sSageIDIV))
                    {
                        // Error 5 is the same code every update method here uses for missing
                        // mandatory values.
                        retour.error.number = 5;
                        retour.error.description = "Mandatory values missing";
                        return retour;
                    }
                }
                // Insert the user in case of 4-eyes configuration 
                oPasswordPolicyWeb.FourEyesInsertLastUser("SAGEID", m_strWebUser);

                // Enable or disable the use of the SAGE ID configuration
                if (oSAGEID.SageIDEnabled != data_in.bSageIDEnabled)
                {
                    // The enabled flag is written before the certificate is loaded. If that load
                    // throws, the new flag stays while the certificate fields keep their old
                    // values.
                    oSAGEID.SageIDEnabled = data_in.bSageIDEnabled;
                }

                // Disabling only changes the flag; the stored certificate, password, key and IV
                // are kept.
                if (data_in.bSageIDEnabled)
                {
                    // Set the SAGE ID certificate
                    if (oSAGEID.SageIDCertificate != data_in.sSageIDCertificate)
                    {
                        //Check password certificate
                        X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(data_in.sSageIDCertificate), data_in.sSageIDCertificatePassword);


                        // The certificate is reloaded only when its base64 text differs from the
                        // stored one. It is decoded and opened with the supplied password, so bad
                        // base64 or a wrong password throws into the catch before any certificate
                        // field is written. The stored name is FriendlyName, or Subject when that
                        // is empty, and it is written before the certificate text.
                        oSAGEID.SageIDCertificateName = !string.IsNullOrEmpty(cert.FriendlyName) ? cert.FriendlyName : cert.Subject;
                        oSAGEID.SageIDCertificate = data_in.sSageIDCertificate;
                    }

                    // Set the SAGE ID certificate Password
                    if (oSAGEID.SageIDCertificatePassword != data_in.sSageIDCertificatePassword)
                    {
                        // The password is compared and written separately. A changed password with
                        // an unchanged certificate is therefore stored without the certificate
                        // being opened again.
                        oSAGEID.SageIDCertificatePassword = data_in.sSageIDCertificatePassword;
                    }

                    // Set the SAGE ID Environment
                    if (oSAGEID.SageIDUseProductionEnvironment != data_in.bSageIDUseProductionEnvironment)
                    {
                        // The production flag is a plain bool with no "leave unchanged" value, so
                        // while Sage ID is enabled the stored flag always ends up equal to the
                        // request's.
                        oSAGEID.SageIDUseProductionEnvironment = data_in.bSageIDUseProductionEnvironment;
                    }

                    // Set the Sage ID encryption key
                    if (oSAGEID.SageIDEncryptionKey != data_in.sSageIDEncryptionKey)
                    {
                        // Key and IV were required non-empty above and are copied as text; this
                        // method does not check their length or format.
                        oSAGEID.SageIDEncryptionKey = data_in.sSageIDEncryptionKey;
                    }

                    // Set the SAGE ID initialization vector
                    if (oSAGEID.SageIDIV != data_in.sSageIDIV)
                    {
                        oSAGEID.SageIDIV = data_in.sSageIDIV;
                    }

                    // Set the SAGE ID FCS ClientID
                    if (data_in.sSageIDFCSClientID != null && oSAGEID.SageIDFCSClientID != data_in.sSageIDFCSClientID)
                    {
                        // The FCS client ID and scope are optional: null keeps the stored value.
                        oSAGEID.SageIDFCSClientID = data_in.sSageIDFCSClientID;
                    }

                    // Set the SAGE ID FCS Scope
                    if (data_in.sSageIDFCSScope != null && oSAGEID.SageIDFCSScope != data_in.sSageIDFCSScope)
                    {
                        oSAGEID.SageIDFCSScope = data_in.sSageIDFCSScope;
                    }
                }
            }
            catch (Exception error)
            {
                // An exception here, including one from the certificate load, is returned as its
                // HResult and message.
                retour.error.number = error.HResult;
                retour.error.description = error.Message;
            }

            return retour;
        }

        /// <summary>
        /// Change Sage ID Parameters (V2)
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsUpdate ParamsUpdateSageIDV2(DataParamsUpdateSageIDV2 data_in)
        {
            if (Debug)
            {
                Console.WriteLine("ParamsUpdateSageIDV2 method has been called");
            }

            // Create a structure which will contain the result
            RetourParamsUpdate retour = new RetourParamsUpdate();
            retour.error = new Erreur();

            try
            {
                // Establish if the user has level 2
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSageIDV2", m_iAuditLang), "*"), _LEVEL_ERROR_MSG_));
                    // This variant reuses _RIGHT_PARAMS_SAGEID_, so one right governs both Sage ID
                    // variants. Its audit text comes from the separate
                    // "Audit.UMAPIChangeSettingsSageIDV2" resource.
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Establish if the user has the rights to actually change the sage ID configuration
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SAGEID_))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSageIDV2", m_iAuditLang), "*"), _PERMISSION_ERROR_MSG_));
                    retour.error.number = _RIGHT_PARAMS_SAGEID_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Check 4-eyes validation
                PasswordPolicyWeb oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
                // The four-eyes key "SAGEIDV2" must match the one passed to FourEyesInsertLastUser
                // further down.
                if (oPasswordPolicyWeb.FourEyesParams && oPasswordPolicyWeb.FourEyesIsLastUser("SAGEIDV2", m_strWebUser))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.
                    Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSageIDV2", m_iAuditLang), "*"), _4EYES_ERROR_MSG_));
                    retour.error.number = _4EYES_ERROR_;
                    retour.error.description = _4EYES_ERROR_MSG_;
                    return retour;
                }

                // Create a SAGEIDSecurity object
                SageIDV2SecurityWeb oSAGEID = new SageIDV2SecurityWeb(m_oLoggedUser);
 
                // Enabling requires only a client ID and a client secret; this variant involves no
                // certificate, key or IV.
                if (data_in.bSageIDV2Enabled)
                {
                    if (String.IsNullOrEmpty(data_in.sSageIDV2FCSClientID) ||
                        String.IsNullOrEmpty(data_in.sSageIDV2FCSClientSecret)
                        )
                    {
                        retour.error.number = 5;
                        retour.error.description = "Mandatory values missing";
                        return retour;
                    }
                }
                // Insert the user in case of 4-eyes configuration 
                oPasswordPolicyWeb.FourEyesInsertLastUser("SAGEIDV2", m_strWebUser);
                
                // Enable or disable the use of the SAGE ID configuration
                if (oSAGEID.SageIDV2Enabled != data_in.bSageIDV2Enabled)
                {
                    // As in the other updates, the user was recorded for four-eyes just before
                    // this first write. Disabling stops after this flag.
                    oSAGEID.SageIDV2Enabled = data_in.bSageIDV2Enabled;
                }

                if (data_in.bSageIDV2Enabled)
                {
                    // Set the SAGE ID Environment
                    if (oSAGEID.SageIDV2UseProductionEnvironment != data_in.bSageIDV2UseProductionEnvironment)
                    {
                        oSAGEID.SageIDV2UseProductionEnvironment = data_in.bSageIDV2UseProductionEnvironment;
                    }

                    // Set the SAGE ID FCS ClientID
                    if (data_in.sSageIDV2FCSClientID != null && oSAGEID.SageIDV2FCSClientID != data_in.sSageIDV2FCSClientID)
                    {
                        // Client ID and secret are guaranteed non-empty here by the validation
                        // above. The profile is optional, and a null profile keeps the stored
                        // value.
                        oSAGEID.SageIDV2FCSClientID = data_in.sSageIDV2FCSClientID;
                    }

                    // Set the SAGE ID FCS ClientSecret
                    if (data_in.sSageIDV2FCSClientSecret != null && oSAGEID.SageIDV2FCSClientSecret != data_in.sSageIDV2FCSClientSecret)
                    {
                        oSAGEID.SageIDV2FCSClientSecret = data_in.sSageIDV2FCSClientSecret;
                    }

                    // Set the SAGE ID FCS Profile
                    if (data_in.sSageIDV2FCSProfile != null && oSAGEID.SageIDV2FCSProfile != data_in.sSageIDV2FCSProfile)
                    {
                        oSAGEID.SageIDV2FCSProfile = data_in.sSageIDV2FCSProfile;
                    }

                    // SetIdpConfig runs after every property has been assigned, and only while
                    // Sage ID V2 is enabled, so it sees the complete new settings. Disabling skips
                    // it.
                    oSAGEID.SetIdpConfig();
                }
            }
            catch (Exception error)
            {
                retour.error.number = error.HResult;
                retour.error.description = error.Message;
            }

            return retour;
        }


        /// <summary>
        /// Change SAML parameters
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsUpdate ParamsUpdateSAML(DataParamsUpdateSAML data_in)
        {
            if (Debug)
            {
                Console.WriteLine("ParamsUpdateSAML method has been called");
            }

            // Create a structure which will contain the result
            RetourParamsUpdate retour = new RetourParamsUpdate();
            retour.error = new Erreur();

            try
            {
                // Establish if the user has level 2
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSAML", m_iAuditLang), "*"), _LEVEL_ERROR_MSG_));
                    // The level, right and four-eyes checks follow the same order as the other
                    // updates, using the _RIGHT_PARAMS_SAML_ right and the "SAML" key.
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }
                // Establish if the user has the rights to actually change the SAML configuration
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SAML_))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSAML", m_iAuditLang), "*"), _PERMISSION_ERROR_MSG_));
                    retour.error.number = _RIGHT_PARAMS_SAML_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Check 4-eyes validation
                PasswordPolicyWeb oPasswordPolicyWeb = new PasswordPolicyWeb(m_oLoggedUser);
                if (oPasswordPolicyWeb.FourEyesParams && oPasswordPolicyWeb.FourEyesIsLastUser("SAML", m_strWebUser))
                {
                    // Add a log in the Audit Log
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog(string.Format("{0} : {1}", string.Format(UMAPIException.resourceManager.GetString("Audit.UMAPIChangeSettingsSAML", m_iAuditLang), "*"), _4EYES_ERROR_MSG_));
                    retour.error.number = _4EYES_ERROR_;
                    retour.error.description = _4EYES_ERROR_MSG_;
                    return retour;
                }

                // Create a SAMLSecurity object
                SAMLSecurityWeb oSAML = new SAMLSecurityWeb(m_oLoggedUser);

                // Validation passes if at least one service listed by oSAML.ListService has all
                // six fields non-empty in the request; the other services may be incomplete. For
                // example, with two services where the first is complete and the second is empty,
                // b becomes true and the update proceeds.
                if (data_in.bEnabled)
                {
                    bool b = false;
                    // Each ListService key is used directly as the index into data_in.lstservices,
                    // so the request's entries must line up with the stored service keys.
                    foreach (KeyValuePair<int, string> serv in oSAML.ListService)
                    {
                        if (!String.IsNullOrEmpty(data_in.lstservices[serv.Key].sIdProvSsoUrl) &&
                            !String.IsNullOrEmpty(data_in.lstservices[serv.Key].sIdProvIdent) &&
                            !String.IsNullOrEmpty(data_in.lstservices[serv.Key].sSrvProvIdent) &&
                            !String.IsNullOrEmpty(data_in.lstservices[serv.Key].sMetaData) &&
                            !String.IsNullOrEmpty(data_in.lstservices[serv.Key].sCookie) &&
                            !String.IsNullOrEmpty(data_in.lstservices[serv.Key].sCertificate)
                            )
                        {
                            b = true;
                        }
                    }
                    // An empty ListService also leaves b false, so enabling SAML with no services
                    // is refused with error 5.
                    if (!b)
                    {
                        retour.error.number = 5;
                        retour.error.description = "Mandatory values missing";
                        return retour;
                    }
                }
                // Insert the user in case of 4-eyes configuration 
                oPasswordPolicyWeb.FourEyesInsertLastUser("SAML", m_strWebUser);


                // Enable or disable the use of the SAML configuration
                if (oSAML.Enabled != data_in.bEnabled)
                {
                    // The flag is written first, then the per-service values. The user was already
                    // recorded for four-eyes above.
                    oSAML.Enabled = data_in.bEnabled;
                }

                if (data_in.bEnabled)
                {
                    // Every listed service is written, not only the complete one found by the
                    // check above. Empty or null fields in an incomplete service therefore replace
                    // the stored values when they differ. The key selects the request entry, and
                    // the value names the service for every getter and setter.
                    foreach (KeyValuePair<int, string> serv in oSAML.ListService)
                    {
                        // Set the ID Provider Single sign-on URL
                        if (oSAML.GetIdProvSsoUrl(serv.Value) != data_in.lstservices[serv.Key].sIdProvSsoUrl)
                        {
                            oSAML.SetIdProvSsoUrl(serv.Value, data_in.lstservices[serv.Key].sIdProvSsoUrl);
                        }

                        // Set the ID Provider Identification
                        if (oSAML.GetIdProvIdent(serv.Value) != data_in.lstservices[serv.Key].sIdProvIdent)
                        {
                            oSAML.SetIdProvIdent(serv.Value, data_in.lstservices[serv.Key].sIdProvIdent);
                        }

                        // Set the Service Provider Identification
                        if (oSAML.GetSrvProvIdent(serv.Value) != data_in.lstservices[serv.Key].sSrvProvIdent)
                        {
                            oSAML.SetSrvProvIdent(serv.Value, data_in.lstservices[serv.Key].sSrvProvIdent);
                        }

                        // Set the Metadata URL
                        if (oSAML.GetMetaData(serv.Value) != data_in.lstservices[serv.Key].sMetaData)
                        {
                            oSAML.SetMetaData(serv.Value, data_in.lstservices[serv.Key].sMetaData);
                        }

                        // Set the Cookie Name
                        if (oSAML.GetCookie(serv.Value) != data_in.lstservices[serv.Key].sCookie)
                        {
                            oSAML.SetCookie(serv.Value, data_in.lstservices[serv.Key].sCookie);
                        }

                        // Set the SAML certificate
                        if (data_in.lstservices[serv.Key].sCertificate != null)
                        {
                            // A non-null certificate is decoded from base64 and opened with an
                            // empty password, so it must load without one; any decoding or loading
                            // error goes to the catch. The name is set every time a certificate is
                            // sent, even when it matches the stored one, but the certificate text
                            // is written only when it differs. A null certificate keeps both
                            // stored values.
                            X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(data_in.lstservices[serv.Key].sCertificate), "");

                            oSAML.SetCertificateName(serv.Value, !string.IsNullOrEmpty(cert.FriendlyName) ? cert.FriendlyName : cert.Subject);

                            if (oSAML.GetCertificate(serv.Value) != data_in.lstservices[serv.Key].sCertificate)
                            {
                                oSAML.SetCertificate(serv.Value, data_in.lstservices[serv.Key].sCertificate);
                            }

                        }
                    }
                }
            }
            catch (Exception error)
            {
                // Services handled before a throw keep the values already written.
                retour.error.number = error.HResult;
                retour.error.description = error.Message;
            }

            return retour;
        }

        /// <summary>
        /// Check cert
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsCheckCert ParamsCheckCert(DataCert data_in)
        {
            if (Debug)
            {
                Console.WriteLine("ParamsCheckCert method has been called");
            }

            // Create a structure which will contain the result
            RetourParamsCheckCert retour = new RetourParamsCheckCert();
            retour.error = new Erreur();

            try
            {
                // Establish if the user has level 2
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    // This read-only check writes no audit entry and has no four-eyes step, unlike
                    // the update methods.
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }
                // Establish if the user has the rights to actually change the SAML configuration
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SAML_) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_SAGEID_))
                {
                    // Either the SAML right or the Sage ID right is enough here. When both are
                    // missing, the SAML right's code is reported.
                    retour.error.number = _RIGHT_PARAMS_SAML_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Check certificate
                X509Certificate2 cert = new X509Certificate2(Convert.FromBase64String(data_in.sCertificate), data_in.sCertificatePassword);
                // The certificate is opened from base64 with the given password, and a failure
                // lands in the catch. The private-key test applies only when bCheckPrivateKey asks
                // for it; a missing key then returns error 1. On success, sCertificateName gets
                // FriendlyName, or Subject when that is empty, the same rule the update methods
                // store.
                if (data_in.bCheckPrivateKey && !cert.HasPrivateKey)
                {
                    retour.error.number = 1;
                    retour.error.description = "The certificate has no private key !";
                    return retour;
                }
                // Get the certificate name
                retour.sCertificateName = !string.IsNullOrEmpty(cert.FriendlyName) ? cert.FriendlyName : cert.Subject;
            }
            catch (Exception error)
            {
                retour.error.number = error.HResult;
                retour.error.description = error.Message;
            }

            return retour;
        }

        /// <summary>
        /// Test LDAP
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsTestLDAP ParamsTestLDAP(DataParamsTestLDAP data_in)
        {
            if(Debug)
            {
                Console.WriteLine("ParamsTestLDAP method has been called");
            }

            // Create a structure which will contain the result
            RetourParamsTestLDAP retour = new RetourParamsTestLDAP();
            retour.error = new Erreur();

            try
            {
                // Establish if the user has level 2
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    // Testing needs the same level and LDAP right as changing the settings, but
                    // writes no audit entry and has no four-eyes step.
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }
                // Establish if the user has the rights to actually change the LDAP configuration
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_LDAP_))
                {
                    retour.error.number = _RIGHT_PARAMS_LDAP_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Create a CNTSecurity object for LDAP configuration
                CNTSecurityWeb oLDAP = new CNTSecurityWeb();

                // Workgroup Login
                oLDAP.CopyWorkgroupInfos(m_oLoggedUser);

                // The settings object is built without the logged user and then given its
                // workgroup login through CopyWorkgroupInfos. The test is driven by the host,
                // port, SSL flag, credentials type and bind values from the request.
                string strError = "";

                // TestLDAPConnection reports failure through its return value and fills strError
                // by reference. A false result becomes error 3 with that text as the description.
                if(!oLDAP.TestLDAPConnection(data_in.sLDAPServerHost, data_in.iLDAPServerPort, data_in.bLDAPServerUseSSL, (UmapiEnums.CustomLDAPServerCredentialsTypeEnum) data_in.iLDAPServerCredentialsType,
                    data_in.sLDAPServerBindDN, data_in.sLDAPServerBindPassword, ref strError))
                {
                    retour.error.number = 3;
                    retour.error.description = strError;
                    return retour;
                }
            }
            catch (Exception error)
            {
                retour.error.number = error.HResult;
                retour.error.description = error.Message;
            }

            return retour;
        }

        /// <summary>
        /// Check LDAP objects
        /// </summary>
        [SwaggerWcfTag("Rights - Parameters")]
        public RetourParamsCheckObjectsLDAP ParamsCheckObjectsLDAP(DataParamsCheckObjectsLDAP data_in)
        {
            if (Debug)
            {
                Console.WriteLine("ParamsCheckObjectsLDAP method has been called");
            }

            // Create a structure which will contain the result
            RetourParamsCheckObjectsLDAP retour = new RetourParamsCheckObjectsLDAP();
            retour.error = new Erreur();

            try
            {
                // Establish if the user has level 2
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelAdministrator)
                {
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }
                // Establish if the user has the rights to actually change the LDAP configuration
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_LDAP_))
                {
                    retour.error.number = _RIGHT_PARAMS_LDAP_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Create a CNTSecurity object for LDAP configuration
                CNTSecurityWeb oLDAP = new CNTSecurityWeb();

                // Workgroup Login
                oLDAP.CopyWorkgroupInfos(m_oLoggedUser);

                // Success is detected by strError staying empty, not by a return value. Any text
                // left in it becomes error 4.
                string strError = "";
                // The counters and the group-member flag are reset before the call because they
                // are passed by reference and filled by CheckLDAPObjects. After an error they hold
                // whatever the call left in them.
                retour.iNbUsers = 0;
                retour.iNbGroups = 0;
                retour.bGroupMemberOk = false;

                // Besides the connection values, the request's base DN, user ID name, object
                // classes and group member attribute are passed in. The user count, group count
                // and group-member flag come back through the ref fields of retour.
                oLDAP.CheckLDAPObjects(data_in.sLDAPServerHost, data_in.iLDAPServerPort, data_in.bLDAPServerUseSSL, (UmapiEnums.CustomLDAPServerCredentialsTypeEnum) data_in.iLDAPServerCredentialsType, 
                    data_in.sLDAPServerBindDN, data_in.sLDAPServerBindPassword, data_in.sLDAPServerBaseDN, data_in.sLDAPServerUserIDName, data_in.sLDAPServerUserObjectClass, data_in.sLDAPServerGroupObjectClass, 
                    data_in.sLDAPServerGroupMemberAttribute, ref strError, ref retour.iNbUsers, ref retour.iNbGroups, ref retour.bGroupMemberOk);
                if (strError != "")
                {
                    retour.error.number = 4;
                    retour.error.description = strError;
                    return retour;
                }
            }
            catch (Exception error)
            {
                retour.error.number = error.HResult;
                retour.error.description = error.Message;
            }

            // The filled counters are returned on success; refusals and errors return with the
            // error set.
            return retour;
        }
    }
}
