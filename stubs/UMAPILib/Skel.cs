namespace UMAPILib.UmapiEnums
{
    public enum UmapiFunctionsEnum { }
    public enum UmapiSecurityLevelEnum { }
    public enum UmapiUserProfileTypeEnum { }
    public enum UmapiUserAuthenticationType { }
    public enum UmapiPermissionStatusEnum { }
    public enum UmapiAuthenticationProcessTypeEnum { }
    public enum CustomLDAPServerCredentialsTypeEnum { }
    public enum UMAPIExceptionResEnum { }
    public enum ExceptionMessagesEnum { }
}
namespace UMAPILib
{
    public class BaseObject { }
    public class UMAPIUser : BaseObject { }
    public class UMAPIUsers : BaseObject { }
    public class UMAPIProfile : BaseObject { }
    public class UMAPIProfiles : BaseObject { }
    public class UMAPISite : BaseObject { }
    public class UMAPISites : BaseObject { }
    public class UMAPIPermission : BaseObject { }
    public class UMAPIPermissionDesc : UMAPIPermission { }
    public class UMAPIPermissions : BaseObject { }
    public class UMAPIDatabase : BaseObject { }
    public class UMAPIAudit : BaseObject { }
    public class UMAPIFunction : BaseObject { }
    public class UMAPIFunctions : BaseObject { }
    public class UMAPIException : System.Exception { }
    public class PasswordPolicyWeb { }
    public class CNTSecurityWeb { }
    public class UMAPIConnection { }
    public class UMAPIUserDesc { }
    public class Schema { public class TBL_UMAPI_USERS { } public class TBL_XL_CONFIGURATION { } }
}
