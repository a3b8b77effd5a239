// Stand-in for the enumerations of the UMAPILib COM library. The callers name one value under several
// names; names of one value share its number: security levels 0 none, 1 user, 2 administrator (the
// number the REST requests carry), profile types 0 UMAPI profile, 1 NT group, 2 LDAP group,
// 3 federation, 4 token (the numbers UM_PROFILES.PROFILE_TYPE holds and the requests carry).
namespace UMAPILib
{
    public class UmapiEnums
    {
        /// <summary>Function (right) codes: the callers cast their right numbers to it.</summary>
        public enum UmapiFunctionsEnum
        {
        }

        public enum UmapiSecurityLevelEnum
        {
            UmapiSecurityLevelNone = 0,
            SecurityLevelUndefined = 0,
            umapiSecurityLevelUnused = 0,
            enumRestricted = 0,
            sUMAPISecUser = 0,
            umapiSecurityLevelUser = 1,
            enumSecurityLevelPartial = 1,
            sUMAPISecMonitoringAdmin = 1,
            UmapiSecurityLevelFull = 2,
            UmapiSecurityLevelTotal = 2,
            UmapiSecurityLevelHigh = 2,
            UmapiSecurityLevelPowerUser = 2,
            UmapiSecurityLevelAdministrator = 2,
            umapiSecurityLevelAdministrator = 2,
            umapiSecurityLevelAdmin = 2,
            umapiSecurityLevelManager = 2,
            umapiSecLevelAdmin = 2,
            umSecurityLevelSupervisor = 2,
            sUMAPISecAdministrator = 2,
            SecurityLevelWork = 2,
            MASTERUSER = 2,
            USER_SUPER_ADMINISTRATOR = 2,
            UMAPI_SECL_ADMIN = 2,
            UMAPI_SECURITY_ADMIN = 2,
            UMAPI_SL_ADMIN = 2,
        }

        public enum UmapiUserProfileTypeEnum
        {
            ptUMAPIProfile = 0,
            umUserProfileTypeClassic = 0,
            umapiIntegratedSecurityProfile = 0,
            enumProfileAdministrators = 0,
            ptNTGroup = 1,
            umapiNTSecurityProfile = 1,
            enumProfileNormal = 1,
            ptLdapGroup = 2,
            umapiLDAPSecurityProfile = 2,
            enumProfileDeposit = 2,
            ptFederation = 3,
            enumProfileFederation = 3,
            umapiSyncUserSecurityProfile = 3,
            UmapiUserProfileTypeFederationServer = 3,
            UMS_PROFILE_TYPE_FEDERATION = 3,
            UmapiUserBSTypeAdvanced = 3,
            UmapiUserProfileTypeToken = 4,
        }

        /// <summary>How a user signs in: 0 UMAPI password, 1 NT (group members of NT profiles), 2 LDAP, 3 SageID, 6 OAuth2.</summary>
        public enum UmapiUserAuthenticationType
        {
            Umapi = 0,
            FCS_AUTHTYPE = 0,
            iUMAPINTUser = 1,
            umapiNTAuthentication = 1,
            enumAuthenticationTypeWindows = 1,
            enumAuthenticationTypeSymmetric = 1,
            iUMAPILdapUser = 2,
            umapiLDAPAuthentication = 2,
            enumAuthenticationTypeBasic = 2,
            SageId = 3,
            OAuth2 = 6,
        }

        public enum UmapiAuthenticationProcessTypeEnum
        {
            UmapiAuthenticationProcessTypeNT4 = 1,
            UmapiAuthenticationProcessTypeLDAP = 2,
            UmapiAuthenticationProcessTypeSageId = 3,
            UmapiAuthenticationProcessTypeSaml = 4,
            UmapiAuthenticationProcessTypeSageIdV2 = 5,
        }

        public enum UmapiPermissionStatusEnum
        {
            umapiPermissionDenied = 0,
            umapiPermissionGranted = 1,
            enumUmapiPermissionYes = 1,
            UmapiPermissionBSAllowed = 1,
            enumUmapiPermissionYesDisconnected = 2,
            UmapiPermissionBSAllowedContext = 2,
            sUMAPIPermissionAccordedButHidden = 3,
        }

        public enum CustomLDAPServerCredentialsTypeEnum
        {
            Anonymous = 0,
            CurrentAccount = 1,
            Negotiate = 2,
            BindDN = 3,
        }

        public enum ExceptionMessagesEnum
        {
        }

        public enum UMAPIExceptionResEnum
        {
            UMAPI_Auth_Invalid_UserName_Passwd = 1,
            UMAPI_Auth_Invalid_Passwd = 2,
            UMAPI_Auth_Access_Denied = 3,
            UMAPI_Auth_Account_Locked = 4,
            UMAPI_Session_Invalid = 5,
        }
    }
}
