/*
 * Exposes service operations that let an administrator update, activate and deactivate user
 * profiles, and list, delete and create sites, working on the profile and site collections opened
 * from the logged user's database. Each operation first requires the caller's security level to be
 * administrator and then a per-function right; failing either fills the response's error number
 * and description and returns at once. Profile, site and user objects are given the logged user's
 * workgroup information before use. Update, activation, deactivation and deletion refuse an item
 * last changed by the same web user when the password policy turns on four-eyes control. Any
 * exception is turned into an error carrying its HResult and message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.Xml.Serialization;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;

namespace PrilaNia
{
    public partial class Rights : IRights
    {
        #region Profiles
        
        /// <summary>
        /// Replaces the editable fields of one profile found by code. Which fields are used depends
        /// on the profile's type: a user list for internal profiles, a default language and
        /// security level for NT or LDAP groups, and a server for federation profiles. A null
        /// request field leaves that value unchanged. If no profile matches the code, nothing is
        /// written and the response comes back with an error that was never filled in.
        /// </summary>
        [SwaggerWcfTag("Rights - Profile")]
        public UpdateProfileRep ProfileUpdate(UpdateProfileReq p_oDataReq)
        {
            // Console tracing is only produced when the Debug flag is set.
            if( Debug ) { Console.WriteLine( "ProfileUpdate method has been called" ); }

            // The audit text is the localised resource in the audit language followed by the
            // quoted profile code, so every log entry written by this call names the target
            // profile.
            string          cstrMessageLog = $"{UMAPILib.UMAPIException.resourceManager.GetString("UMAPIUpdateProfile", m_iAuditLang)} '{p_oDataReq.code}'";
            UpdateProfileRep  pRep           = new UpdateProfileRep();
            // The error object is created up front, so every return path, including success, hands
            // back a non-null error; success is a response whose error was never filled in.
            pRep.error = new Erreur();

            try
            {
                //Règle métier pour vérifier le niveau de sécurité de l'utilisateur
                if( m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator )
                {
                    // Both rule checks log to the system audit before returning, so refused calls
                    // leave a trace even though nothing was changed.
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_LEVEL_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_LEVEL_;
                    pRep.error.description = _LEVEL_ERROR_MSG_;
                    return pRep;
                }

                //Règle métier pour vérifier si l'utilisateur dispose des droits pour mettre à jour un profil
                if ( !m_oLoggedUser.IsAllowedTo( (UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_UPDATE_ ) )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_PERMISSION_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_PROFILES_UPDATE_;
                    pRep.error.description = _PERMISSION_ERROR_MSG_;
                    return pRep;
                }

                // All profiles are opened and then searched linearly; there is no lookup by code
                // here, so the cost grows with the number of profiles.
                UMAPILib.UMAPIProfiles umUpdProfiles = new UMAPILib.UMAPIProfiles();
                umUpdProfiles.CopyWorkgroupInfos( m_oLoggedUser );
                umUpdProfiles.Open( m_oLoggedUser.Database, m_oLoggedUser );
                // The four-eyes setting is read once before the loop and applies to the single
                // matching profile.
                bool fourEyesControl = (new UMAPILib.PasswordPolicyWeb( m_oLoggedUser )).FourEyesProfiles;

                for( int i = 0; i < umUpdProfiles.Count; i++ )
                {
                    UMAPILib.UMAPIProfile umUpdProfile = (UMAPILib.UMAPIProfile)umUpdProfiles[i];
                    umUpdProfile.CopyWorkgroupInfos( m_oLoggedUser );
                    // The third argument makes the comparison case-insensitive, so a request code
                    // "admins" matches a stored profile "ADMINS"; the loop stops at the first
                    // match.
                    if( String.Compare( umUpdProfile.Code, p_oDataReq.code, true ) == 0 )
                    {
                        // Four-eyes control refuses the change when the calling web user was also
                        // the last user to act on this profile, so a second person has to make it.
                        if ( fourEyesControl && umUpdProfile.LastActionUser == m_strWebUser )
                        {
                            m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_4EYES_ERROR_MSG_}" );
                            pRep.error.number      = _4EYES_ERROR_;
                            pRep.error.description = _4EYES_ERROR_MSG_;
                            return pRep;
                        }

                        if ( p_oDataReq.desc != null )
                        {
                            umUpdProfile.Description = p_oDataReq.desc;
                        }

                        // LastActionUser is stamped before Update so the next four-eyes check sees
                        // this caller as the last actor.
                        umUpdProfile.LastActionUser = m_strWebUser;

                        if ( umUpdProfile.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ptUMAPIProfile )
                        {
                            // A null user list leaves the membership untouched, while a non-null
                            // list, even an empty one, reworks it.
                            if( p_oDataReq.users != null )
                            {
                                UMAPILib.UMAPIUsers srvUsers = new UMAPILib.UMAPIUsers();
                                srvUsers = (UMAPILib.UMAPIUsers)umUpdProfile.Users;
                                srvUsers.CopyWorkgroupInfos( m_oLoggedUser );

                                // k only advances when nothing is removed, because Remove shifts
                                // later entries down. Example: members [A, B, C] with only B in
                                // m_SrvcUser; A is removed at k=0, B is kept and k becomes 1, then
                                // C is removed at k=1, leaving [B].
                                for( int k = 0; srvUsers.Count > k; )
                                {
                                    if( !m_SrvcUser.Contains( ((UMAPILib.UMAPIUserDesc)srvUsers[k]).GetCode() ) )
                                    {
                                        srvUsers.Remove( k );
                                    }
                                    else
                                    {
                                        k++;
                                    }
                                }

                                // After the filter, each requested name is set as the user code
                                // and added to the profile's users.
                                UMAPILib.UMAPIUser newUser = new UMAPILib.UMAPIUser();
                                newUser.CopyWorkgroupInfos( m_oLoggedUser );
                                for( int j = 0; j < p_oDataReq.users.Count; j++ )
                                {
                                    newUser.CopyWorkgroupInfos( m_oLoggedUser );
                                    newUser.Code = p_oDataReq.users[j].name;
                                    srvUsers.Add( newUser );
                                }
                            }
                        }
                        else if ( umUpdProfile.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ptNTGroup )
                        {
                            if ( p_oDataReq.ntlang != null )
                            {
                                // The language is sent as a decimal string and stored as two-digit
                                // uppercase hex: "12" becomes "0C", "255" becomes "FF". A
                                // non-numeric value throws and ends up in the catch block as an
                                // error response.
                                umUpdProfile.DefaultLang = System.Int32.Parse( p_oDataReq.ntlang ).ToString( "X2" );
                            }

                            if ( p_oDataReq.ntsec != null )
                            {
                                // Only the exact strings "2" and "0" pick administrator and user;
                                // any other value, such as "1" or "x", falls through to monitoring
                                // administrator.
                                if( String.Compare( p_oDataReq.ntsec, "2" ) == 0 )
                                {
                                    umUpdProfile.DefaultSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator;
                                }
                                else if( String.Compare( p_oDataReq.ntsec, "0" ) == 0 )
                                {
                                    umUpdProfile.DefaultSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecUser;
                                }
                                else
                                {
                                    umUpdProfile.DefaultSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecMonitoringAdmin;
                                }
                            }
                        }
                        else if ( umUpdProfile.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ptLdapGroup )
                        {
                            if ( p_oDataReq.ldaplang != null )
                            {
                                umUpdProfile.DefaultLang = System.Int32.Parse(p_oDataReq.ldaplang).ToString("X2");
                            }

                            if ( p_oDataReq.ldapsec != null )
                            {
                                // Same mapping as the NT branch: "2" gives administrator, "0"
                                // gives user, anything else gives monitoring administrator.
                                if( String.Compare( p_oDataReq.ldapsec, "2" ) == 0 )
                                {
                                    umUpdProfile.DefaultSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator;
                                }
                                else if( String.Compare( p_oDataReq.ldapsec, "0" ) == 0 )
                                {
                                    umUpdProfile.DefaultSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecUser;
                                }
                                else
                                {
                                    umUpdProfile.DefaultSecurityLevel = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecMonitoringAdmin;
                                }
                            }
                        }
                        else if ( umUpdProfile.ProfileType == UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ptFederation )
                        {
                            if( p_oDataReq.fedserver != null )
                            {
                                umUpdProfile.FederationServer = p_oDataReq.fedserver;
                            }
                        }

                        // Update writes all the changes made above for this profile. The success
                        // entry is logged after it, so a failing Update is logged only as an error
                        // by the catch block.
                        umUpdProfile.Update();

                        m_oLoggedUser.SystemAudit.AddSystemInfoLog( cstrMessageLog );
                        break;
                    }
                }
            }
            catch( Exception e )
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {e.Message}" );
                // The exception's HResult becomes the error number, so callers can tell it apart
                // from the rule error codes set above.
                pRep.error.number = e.HResult;
                pRep.error.description = e.Message;
                if( Debug ) { Console.WriteLine( "ProfileUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]" ); }
                return pRep;
            }

            return pRep;
        }

        /// <summary>
        /// Activates each profile named in the request. A profile refused by four-eyes control is
        /// skipped and logged, and processing continues with the rest. The four-eyes error is
        /// returned only after the whole list has been processed.
        /// </summary>
        [SwaggerWcfTag("Rights - Profile")]
        public ActivateProfileRep ProfileActivate(ActivateProfileReq p_oDataReq)
        {
            if( Debug ) { Console.WriteLine( "ProfileActivate method has been called" ); }

            // This message has no profile name; it is used for the rule-check failures before any
            // profile is visited.
            string              cstrMessageLog = UMAPILib.UMAPIException.resourceManager.GetString("UMAPIActivateProfile", m_iAuditLang);
            ActivateProfileRep  pRep           = new ActivateProfileRep();
            pRep.error = new Erreur();
            
            try
            {
                //Règle métier pour vérifier le niveau de sécurité de l'utilisateur
                if( m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_LEVEL_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_LEVEL_;
                    pRep.error.description = _LEVEL_ERROR_MSG_;
                    return pRep;
                }

                //Règle métier pour vérifier si l'utilisateur dispose des droits pour activer un profil
                if ( !m_oLoggedUser.IsAllowedTo( (UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_ACTIVATE_ ) )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_PERMISSION_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_PROFILES_ACTIVATE_;
                    pRep.error.description = _PERMISSION_ERROR_MSG_;
                    return pRep;
                }

                // Profile activation also has to be enabled in the password policy. The same
                // policy object supplies the four-eyes setting below.
                UMAPILib.PasswordPolicyWeb policy = new UMAPILib.PasswordPolicyWeb( m_oLoggedUser );
                if( !policy.ActivateProfiles )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_NO_ACTIVATION_MSG_}" );
                    // A disabled policy is reported with the activate right's number but with a
                    // different message, so callers have to read the description to tell the two
                    // cases apart.
                    pRep.error.number      = _RIGHT_PROFILES_ACTIVATE_;
                    pRep.error.description = _NO_ACTIVATION_MSG_;
                    return pRep;
                }

                UMAPILib.UMAPIProfiles pProfiles = new UMAPILib.UMAPIProfiles();
                pProfiles.CopyWorkgroupInfos( m_oLoggedUser );
                pProfiles.Open( m_oLoggedUser.Database, m_oLoggedUser );
                bool fourEyesControl = policy.FourEyesProfiles;
                bool rejected = false;

                // A null profile list throws here and is reported through the catch block.
                for( int i = 0; i < p_oDataReq.profileslist.Count; i++ )
                {
                    // The message is rebuilt for each name, so an exception raised while handling
                    // a profile is logged against that profile's name.
                    cstrMessageLog = $"{UMAPILib.UMAPIException.resourceManager.GetString("UMAPIActivateProfile", m_iAuditLang)} '{p_oDataReq.profileslist[i]}'";
                    // Profiles are looked up by the requested name through the collection's
                    // indexer.
                    UMAPILib.UMAPIProfile profile = (UMAPILib.UMAPIProfile)pProfiles[p_oDataReq.profileslist[i]];
                    profile.CopyWorkgroupInfos( m_oLoggedUser );

                    if ( fourEyesControl && profile.LastActionUser == m_strWebUser )
                    {
                        // Do not stop the activation of other profiles if required
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_4EYES_ERROR_MSG_}" );
                        rejected = true;
                        continue;
                    }

                    // Active is stored as the string "1"; deactivation writes "0". Update is
                    // called per profile, so an exception part-way through leaves the earlier
                    // profiles already written.
                    profile.Active = "1";
                    profile.LastActionUser = m_strWebUser;
                    profile.Update();

                    m_oLoggedUser.SystemAudit.AddSystemInfoLog( cstrMessageLog );
                }

                // At least one profile activation has been rejected due to 4 eyes control
                if ( rejected )
                {
                    // Example: list [P1, P2] where the caller last acted on P1. P1 is skipped, P2
                    // is activated, and the response still carries the four-eyes error.
                    pRep.error.number = _4EYES_ERROR_;
                    pRep.error.description = _4EYES_ERROR_MSG_;
                    return pRep;
                }
            }
            catch( Exception e )
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {e.Message}" );
                pRep.error.number = e.HResult;
                pRep.error.description = e.Message;
                if( Debug ) { Console.WriteLine( "ProfileActivate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]" ); }
                return pRep;
            }

            return pRep;
        }

        /// <summary>
        /// Mirrors ProfileActivate, writing Active as "0" instead of "1". It is gated by the same
        /// ActivateProfiles policy flag and the same four-eyes handling.
        /// </summary>
        [SwaggerWcfTag("Rights - Profile")]
        public DeactivateProfileRep ProfileDeactivate(DeactivateProfileReq p_oDataReq)
        {
            if( Debug ) { Console.WriteLine( "ProfileDeactivate method has been called" ); }

            string                cstrMessageLog = UMAPILib.UMAPIException.resourceManager.GetString("UMAPIDeactivateProfile", m_iAuditLang);
            DeactivateProfileRep  pRep           = new DeactivateProfileRep();
            pRep.error = new Erreur();
            
            try
            {
                //Règle métier pour vérifier le niveau de sécurité de l'utilisateur
                if( m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_LEVEL_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_LEVEL_;
                    pRep.error.description = _LEVEL_ERROR_MSG_;
                    return pRep;
                }

                //Règle métier pour vérifier si l'utilisateur dispose des droits pour désactiver un profil
                if ( !m_oLoggedUser.IsAllowedTo( (UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_PROFILES_DEACTIVATE_ ) )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_PERMISSION_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_PROFILES_DEACTIVATE_;
                    pRep.error.description = _PERMISSION_ERROR_MSG_;
                    return pRep;
                }

                UMAPILib.PasswordPolicyWeb policy = new UMAPILib.PasswordPolicyWeb( m_oLoggedUser );
                if( !policy.ActivateProfiles )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_NO_ACTIVATION_MSG_}" );
                    // A disabled policy is reported with the deactivate right's number and the
                    // no-activation message.
                    pRep.error.number      = _RIGHT_PROFILES_DEACTIVATE_;
                    pRep.error.description = _NO_ACTIVATION_MSG_;
                    return pRep;
                }
                
                UMAPILib.UMAPIProfiles pProfiles = new UMAPILib.UMAPIProfiles();
                pProfiles.CopyWorkgroupInfos( m_oLoggedUser );
                pProfiles.Open( m_oLoggedUser.Database, m_oLoggedUser );
                bool fourEyesControl = policy.FourEyesProfiles;
                bool rejected = false;

                for( int i = 0; i < p_oDataReq.profileslist.Count; i++ )
                {
                    // Rebuilt for each profile so an exception is logged against the profile being
                    // processed.
                    cstrMessageLog = $"{UMAPILib.UMAPIException.resourceManager.GetString("UMAPIDeactivateProfile", m_iAuditLang)} '{p_oDataReq.profileslist[i]}'";
                    UMAPILib.UMAPIProfile profile = (UMAPILib.UMAPIProfile)pProfiles[p_oDataReq.profileslist[i]];
                    profile.CopyWorkgroupInfos( m_oLoggedUser );

                    // Skipped profiles do not stop the loop; the single four-eyes error is
                    // returned after all names are handled.
                    if ( fourEyesControl && profile.LastActionUser == m_strWebUser )
                    {
                        // Do not stop the deactivation of other profiles if required
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_4EYES_ERROR_MSG_}" );
                        rejected = true;
                        continue;
                    }

                    // The inactive state is written as the string "0" and saved through Update,
                    // one profile at a time.
                    profile.Active = "0";
                    profile.LastActionUser = m_strWebUser;
                    profile.Update();

                    m_oLoggedUser.SystemAudit.AddSystemInfoLog( cstrMessageLog );
                }

                // At least one profile deactivation has been rejected due to 4 eyes control
                if ( rejected )
                {
                    pRep.error.number = _4EYES_ERROR_;
                    pRep.error.description = _4EYES_ERROR_MSG_;
                    return pRep;
                }
            }
            catch( Exception e )
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {e.Message}" );
                pRep.error.number = e.HResult;
                pRep.error.description = e.Message;
                if( Debug ) { Console.WriteLine( "ProfileDeactivate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]" ); }
                return pRep;
            }

            return pRep;
        }
        #endregion

        #region Sites

        /// <summary>
        /// Converts an opened site collection into response objects. The type is the numeric value
        /// of ProfileType, and active is true only when the stored flag is exactly "1". When the
        /// collection is empty, the array is left as it was passed in.
        /// </summary>
        void GetSiteList( UMAPILib.UMAPISites um_sites, ref Site[] sites )
        {
            int    siteCount = um_sites.Count;
            if( siteCount > 0 )
            {
                // The array is only allocated when there is at least one site; with zero sites the
                // loop does not run, so the passed-in array is never touched.
                sites = new Site[siteCount];
            }
            for (int idx = 0; idx < siteCount; idx++)
            {
                UMAPILib.UMAPISite Site = (UMAPILib.UMAPISite)um_sites[idx];

                sites[idx] = new Site();

                sites[idx].name           = Site.Code;
                sites[idx].description    = Site.Description;
                sites[idx].type = ( int )Site.ProfileType;
                sites[idx].active = ( Site.Active == "1" );
                sites[idx].lastactionuser = Site.LastActionUser;
            }
        }

        /// <summary>
        /// Opens every site from the logged user's database with its workgroup information, then
        /// delegates the conversion to the overload above.
        /// </summary>
        void GetSiteList( ref Site[] sites )
        {
            UMAPILib.UMAPISites um_sites = new UMAPILib.UMAPISites();
            um_sites.CopyWorkgroupInfos( m_oLoggedUser );
            um_sites.Open( m_oLoggedUser.Database, m_oLoggedUser );
            GetSiteList( um_sites, ref sites );
        }

        /// <summary>
        /// Returns all sites after the same level and right checks as the other operations.
        /// Failures here only fill the response error; this method writes no audit entries.
        /// </summary>
        [SwaggerWcfTag("Rights - Site")]
        public RetourSiteList SiteList()
        {
            if( Debug ) { Console.WriteLine( "SiteList method has been called" ); }

            RetourSiteList pRep = new RetourSiteList();
            pRep.error = new Erreur();

            try
            {
                // Controle du niveau de sécurité
                if( m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator )
                {
                    pRep.error.number      = _RIGHT_LEVEL_;
                    pRep.error.description = _LEVEL_ERROR_MSG_;
                    return pRep;
                }

                // Règle métier pour vérifier si l'utilisateur dispose des droits pour accéder aux sites
                if ( !m_oLoggedUser.IsAllowedTo( (UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SITES_ACCESS_ ) )
                {
                    pRep.error.number      = _RIGHT_SITES_ACCESS_;
                    pRep.error.description = _PERMISSION_ERROR_MSG_;
                    return pRep;
                }

                GetSiteList(ref pRep.sites);
            }
            catch( Exception e )
            {
                pRep.error.number = e.HResult;
                pRep.error.description = e.Message;
                if( Debug ) { Console.WriteLine( "SiteList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]" ); }
                return pRep;
            }

            return pRep;
        }

        /// <summary>
        /// Deletes each named site. It then removes virtual users that the deleted site left with
        /// no profile and no site. The response returns the remaining sites whether or not some
        /// deletions were refused by four-eyes control.
        /// </summary>
        [SwaggerWcfTag("Rights - Site")]
        public DeleteSiteRep SiteDelete(DeleteSiteReq p_oDataReq)
        {
            if( Debug ) { Console.WriteLine( "SiteDelete method has been called" ); }

            string          cstrMessageLog = UMAPILib.UMAPIException.resourceManager.GetString("UMAPIDeleteSite", m_iAuditLang);
            DeleteSiteRep   pRep           = new DeleteSiteRep();
            pRep.error = new Erreur();

            try
            {
                // Controle du niveau de sécurité
                if( m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_LEVEL_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_LEVEL_;
                    pRep.error.description = _LEVEL_ERROR_MSG_;
                    return pRep;
                }

                // Règle métier pour vérifier si l'utilisateur dispose des droits pour supprimer la gestion de sites
                if ( !m_oLoggedUser.IsAllowedTo( (UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SITES_DELETE_ ) )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_PERMISSION_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_SITES_DELETE_;
                    pRep.error.description = _PERMISSION_ERROR_MSG_;
                    return pRep;
                }

                // Controle de la gestion des sites
                UMAPILib.UMAPISites um_sites = new UMAPILib.UMAPISites();
                um_sites.CopyWorkgroupInfos( m_oLoggedUser );
                um_sites.Open( m_oLoggedUser.Database, m_oLoggedUser );
                // Sites use their own four-eyes setting, FourEyesSites, separate from the one used
                // for profiles.
                bool         fourEyesControl = (new UMAPILib.PasswordPolicyWeb( m_oLoggedUser )).FourEyesSites;
                bool         rejected = false;
                for( int i = 0; i < p_oDataReq.siteslist.Count; i++ )
                {
                    // Rebuilt for each site so an exception is logged against the site being
                    // deleted.
                    cstrMessageLog = $"{UMAPILib.UMAPIException.resourceManager.GetString("UMAPIDeleteSite", m_iAuditLang)} '{p_oDataReq.siteslist[i]}'";
                    UMAPILib.UMAPIUsers um_users = new UMAPILib.UMAPIUsers();
                    um_users.CopyWorkgroupInfos( m_oLoggedUser );
                    // The full user collection is opened again for each site; it is the collection
                    // that virtual users are removed from below.
                    um_users.Open( m_oLoggedUser.Database, m_oLoggedUser , null );
                    UMAPILib.UMAPISite um_site = (UMAPILib.UMAPISite)um_sites[p_oDataReq.siteslist[i]];
                    um_site.CopyWorkgroupInfos( m_oLoggedUser );

                    // A site last changed by the caller is skipped and flagged, and the remaining
                    // sites are still processed.
                    if( fourEyesControl && um_site.LastActionUser == m_strWebUser )
                    {
                        // Do not stop the deletion of other sites if required
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_4EYES_ERROR_MSG_}" );
                        rejected = true;
                        continue;
                    }

                    // Récupération de l'ensemble des utilisateurs "virtuels" du site
                    UMAPILib.UMAPIUsers usrVirtualUsers = new UMAPILib.UMAPIUsers();
                    // The site's users are captured before the site is removed, so they can still
                    // be walked after Remove.
                    usrVirtualUsers = (UMAPILib.UMAPIUsers)um_site.Users;
                    usrVirtualUsers.CopyWorkgroupInfos( m_oLoggedUser );


                    // Suppression du site
                    um_sites.Remove( p_oDataReq.siteslist[i] );

                    // Recherche du Code virtuel dans les users pour les supprimer
                    for( int ptrVUsr = usrVirtualUsers.Count - 1; ptrVUsr >= 0; ptrVUsr-- )
                    {
                        UMAPILib.UMAPIUser tempUsr = (UMAPILib.UMAPIUser)usrVirtualUsers[ptrVUsr];
                        tempUsr.CopyWorkgroupInfos( m_oLoggedUser );
                        // Only virtual users are candidates, and only when they report no profiles
                        // and no sites after this site's removal. A user directly in a profile, or
                        // also in another site, is kept.
                        if(  tempUsr.Virtual
                             // a direct user or user in another Site => Count > 0
                             && ((UMAPILib.UMAPIProfiles)tempUsr.Profiles).Count == 0 
                             && ((UMAPILib.UMAPISites)tempUsr.Sites).Count == 0 )
                        {
                            // Removal is by user code from the full user collection opened above,
                            // not from the site's list.
                            um_users.Remove( tempUsr.Code );
                        }
                    }

                    m_oLoggedUser.SystemAudit.AddSystemInfoLog( cstrMessageLog );
                }

                //Get remaining sites list
                GetSiteList( um_sites, ref pRep.sites );

                // At least one site deletion has been rejected due to 4 eyes control
                if ( rejected )
                {
                    pRep.error.number = _4EYES_ERROR_;
                    pRep.error.description = _4EYES_ERROR_MSG_;
                    return pRep;
                }
            }
            catch( Exception e )
            {
                m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {e.Message}" );
                pRep.error.number = e.HResult;
                pRep.error.description = e.Message;
                if( Debug ) { Console.WriteLine( "SiteDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]" ); }
                return pRep;
            }

            return pRep;
        }

        /// <summary>
        /// Creates a site of type "0" (internal, with an explicit user list), "1" (NT group) or "2"
        /// (LDAP group). For group types, the group's members are first fetched and added as
        /// virtual users. Any other type string throws and comes back as an error.
        /// </summary>
        [SwaggerWcfTag("Rights - Site")]
        public CreateSiteRep SiteCreate(CreateSiteReq p_oDataReq)
        {
            if( Debug ) { Console.WriteLine( "SiteCreate method has been called" ); }

            string          cstrMessageLog = UMAPILib.UMAPIException.resourceManager.GetString("UMAPIAddSite", m_iAuditLang);
            CreateSiteRep   pRep           = new CreateSiteRep();
            pRep.error = new Erreur();

            try
            {
                // Controle du niveau de sécurité
                if( m_oLoggedUser.SecurityLevel != UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecAdministrator )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_LEVEL_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_LEVEL_;
                    pRep.error.description = _LEVEL_ERROR_MSG_;
                    return pRep;
                }

                // Control rule for user right to create Site
                if ( !m_oLoggedUser.IsAllowedTo( (UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SITES_CREATE_ ) )
                {
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {_PERMISSION_ERROR_MSG_}" );
                    pRep.error.number      = _RIGHT_SITES_CREATE_;
                    pRep.error.description = _PERMISSION_ERROR_MSG_;
                    return pRep;
                }

                // Search Group users
                List<string> NTusers = null;

                // Get Sites list
                UMAPILib.UMAPISites  umSites  = new UMAPILib.UMAPISites();
                umSites.CopyWorkgroupInfos( m_oLoggedUser );
                umSites.Open( m_oLoggedUser.Database, m_oLoggedUser );
                UMAPILib.UMAPISite   umSite   = new UMAPILib.UMAPISite();
                umSite.CopyWorkgroupInfos( m_oLoggedUser );
                UMAPILib.PasswordPolicyWeb policy = new UMAPILib.PasswordPolicyWeb( m_oLoggedUser );

                // Set Site values
                umSite.Code            = p_oDataReq.code;
                umSite.Description     = p_oDataReq.desc;
                // New sites get the permission status that grants access while staying hidden.
                umSite.GrantStatusC    = UMAPILib.UmapiEnums.UmapiPermissionStatusEnum.sUMAPIPermissionAccordedButHidden;
                // Only internal sites can start inactive, and only when the policy requires site
                // activation. Example: type "0" with ActivateSites set gives "0"; type "1" or "2"
                // always gives "1".
                umSite.Active          = ( p_oDataReq.type == "0" && policy.ActivateSites ) ? "0" : "1";
                umSite.LastActionUser  = m_strWebUser;
                
                // Set the right type
                if( String.Compare( p_oDataReq.type, "0", true) == 0 )
                {
                    umSite.ProfileType = UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ptUMAPIProfile;
                }
                else if( String.Compare( p_oDataReq.type, "1", true) == 0 )
                {
                    umSite.ProfileType = UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ptNTGroup;
                }
                else if( String.Compare( p_oDataReq.type, "2", true) == 0 )
                {
                    umSite.ProfileType = UMAPILib.UmapiEnums.UmapiUserProfileTypeEnum.ptLdapGroup;
                }
                else
                {
                    // An unknown type, including null, ends here; the catch turns it into an error
                    // response and no site is added.
                    throw new System.ApplicationException("Unknow Site type");
                }

                // In case of NT Group Site creation, check existing Group ( CNTSecurity )
                if( String.Compare( p_oDataReq.type, "1", true) == 0 
                    || String.Compare( p_oDataReq.type, "2", true) == 0 )
                {
                    // For NT and LDAP sites the group is resolved before the site is added, so a
                    // group that cannot be read or has no members aborts creation with nothing
                    // stored.
                    UMAPILib.CNTSecurityWeb NTSec = new UMAPILib.CNTSecurityWeb();
                    NTSec.CopyWorkgroupInfos( m_oLoggedUser );
                    // The type is already known to be "1" or "2" here, so the flag is true only
                    // for LDAP.
                    NTusers = NTSec.GroupUsers( p_oDataReq.code, int.Parse(p_oDataReq.type) == 2);
                    if( NTusers == null || NTusers.Count == 0 )
                    {
                        throw new System.ApplicationException("Retrieving Group Failed");
                    }
                }

                // The site is added before its users are attached, so Users is read from a site
                // already in the collection.
                umSites.Add( umSite );

                // Update Users list for Internal Site Description
                if( String.Compare( p_oDataReq.type, "0", true) == 0 )
                {
                    // For internal sites a null user list creates the site with no members.
                    if( p_oDataReq.users != null )
                    {
                        UMAPILib.UMAPIUsers dstUsers = (UMAPILib.UMAPIUsers)umSite.Users;
                        UMAPILib.UMAPIUser newUser = new UMAPILib.UMAPIUser();
                        dstUsers.CopyWorkgroupInfos( m_oLoggedUser );
                        for( int i = 0; i < p_oDataReq.users.Count; i++ )
                        {
                            newUser.CopyWorkgroupInfos( m_oLoggedUser );
                            // Each requested name is set as the user code and then added to the
                            // site's users.
                            newUser.Code = p_oDataReq.users[i].name;
                            dstUsers.Add( newUser );
                        }
                    }
                }
                // Create virtual user list for NT & LDAP Sites
                else if( NTusers != null && NTusers.Count > 0 )
                {
                    UMAPILib.UMAPIUsers dstUsers = (UMAPILib.UMAPIUsers)umSite.Users;
                    UMAPILib.UMAPIUser newUser = new UMAPILib.UMAPIUser();

                    dstUsers.CopyWorkgroupInfos( m_oLoggedUser );

                    foreach( String code in NTusers )
                    {
                        // Group member codes are uppercased before being stored as user codes.
                        string userCode = code.ToUpper();
                        newUser.CopyWorkgroupInfos( m_oLoggedUser );
                        newUser.Code                     = userCode;
                        // Members are created as virtual users. SiteDelete looks for this flag
                        // when it decides which users to remove with a site.
                        newUser.Virtual                  = true;
                        newUser.AuthenticateX509         = false;
                        // DateTime.MinValue is written as the valid-till date, and the user is
                        // created active with monitoring administrator level.
                        newUser.ValidTillDate            = DateTime.MinValue;
                        newUser.Active                   = "1";
                        newUser.LastActionUser           = m_strWebUser;
                        newUser.SecurityLevel            = UMAPILib.UmapiEnums.UmapiSecurityLevelEnum.sUMAPISecMonitoringAdmin;
                        if( String.Compare( p_oDataReq.type, "1", true) == 0 )
                        {
                            // Type "1" users authenticate through NT; otherwise, that is type "2",
                            // through LDAP.
                            newUser.AuthenticationType       = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.iUMAPINTUser;
                        }
                        else
                        {
                            newUser.AuthenticationType       = UMAPILib.UmapiEnums.UmapiUserAuthenticationType.iUMAPILdapUser;
                        }
                        newUser.IsDefaultPassword        = false;
                        newUser.Lang                     = UMAPILib.Schema.TBL_UMAPI_USERS.COL_LANG_VALUES.LANG_UNDEFINED;
                        newUser.TwoFactorAuth            = "0";
                        dstUsers.Add( newUser );
                    }
                }

                // The success entry is written only after the site and all its users were added
                // without an exception.
                m_oLoggedUser.SystemAudit.AddSystemInfoLog( cstrMessageLog );
            }
            catch (Exception e)
            {
                // The audit text here is the plain add-site message; unlike the other operations,
                // it does not include the site code.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog( $"{cstrMessageLog} : {e.Message}" );
                pRep.error.number      = e.HResult;
                pRep.error.description = e.Message;
                if( Debug ) { Console.WriteLine( "SiteCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]" ); }
                return pRep;
            }

            return pRep;
        }

        #endregion
    }
}
