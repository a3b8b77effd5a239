/*
 * Declares COM-visible, dispatch-only interfaces that group parameter updates into sections: a
 * key/imprep pair, LDAP servers, password policy, activation and four-eyes switches, SAML, Sage ID
 * and secure-authentication checks. Each property is reached by late-bound callers through a fixed
 * DispId. Most on/off settings are int-typed, while the SAML and Sage ID switches are bool, so
 * callers must send the matching variant type for each section. No member holds logic.
 */
using System.Runtime.InteropServices;

namespace Belmemex.client
{
    [GuidAttribute("F620C48D-A9E4-4BDB-908A-F0F9194282B1"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateElmntSec
    {
        [DispId(0x60010000)]
        string keycode { get; set; }
        [DispId(0x60010002)]
        string imprep { get; set; }
    }

    [GuidAttribute("E8F3284C-18FE-411F-AB62-F724A5B7E75C"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateLDAP
    {
        /// <summary>
        /// The b-prefixed members here are int, not bool, so they marshal as 32-bit integers rather
        /// than VARIANT_BOOL and a caller passes a number for on or off.
        /// </summary>
        [DispId(0x60010000)]
        int bUseCustomLDAPServer { get; set; }
        [DispId(0x60010002)]
        string sCustomLDAPServerHost { get; set; }
        /// <summary>
        /// The port is a plain int with no range enforced by the interface, so any bounds check has
        /// to happen in whatever consumes the value.
        /// </summary>
        [DispId(0x60010004)]
        int iCustomLDAPServerPort { get; set; }
        [DispId(0x60010006)]
        int bCustomLDAPServerUseSSL { get; set; }
        /// <summary>
        /// The credentials type is an int code whose meanings are not defined in this interface, so
        /// callers must use the values the consuming code expects.
        /// </summary>
        [DispId(0x60010008)]
        int iCustomLDAPServerCredentialsType { get; set; }
        [DispId(0x6001000A)]
        string sCustomLDAPServerBindDN { get; set; }
        [DispId(0x6001000C)]
        string sCustomLDAPServerBindPassword { get; set; }
        [DispId(0x6001000E)]
        string sCustomLDAPServerBaseDN { get; set; }
        [DispId(0x60010010)]
        string sCustomLDAPServerUserIDName { get; set; }
        [DispId(0x60010012)]
        string sCustomLDAPServerUserObjectClass { get; set; }
        [DispId(0x60010014)]
        string sCustomLDAPServerGroupObjectClass { get; set; }
        [DispId(0x60010016)]
        string sCustomLDAPServerGroupMemberAttribute { get; set; }
        /// <summary>
        /// The secondary server block repeats only the host, port, SSL, credentials type, bind DN
        /// and bind password of the primary block, and has no base DN, user ID name, object class
        /// or group member attribute properties of its own.
        /// </summary>
        [DispId(0x60010018)]
        int bUseSecondaryLDAPServer { get; set; }
        [DispId(0x6001001A)]
        string sSecondaryLDAPServerHost { get; set; }
        [DispId(0x6001001C)]
        int iSecondaryLDAPServerPort { get; set; }
        [DispId(0x6001001E)]
        int bSecondaryLDAPServerUseSSL { get; set; }
        [DispId(0x60010020)]
        int iSecondaryLDAPServerCredentialsType { get; set; }
        [DispId(0x60010022)]
        string sSecondaryLDAPServerBindDN { get; set; }
        [DispId(0x60010024)]
        string sSecondaryLDAPServerBindPassword { get; set; }
    }

    [GuidAttribute("A71E763C-5212-458B-A0E7-47A6A85FBDD3"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdatePassword
    {
        /// <summary>
        /// As with the LDAP section, every member here is int, including the b-prefixed flags, so
        /// all settings marshal as 32-bit integers.
        /// </summary>
        [DispId(0x60010000)]
        int bTrustedConnection { get; set; }
        [DispId(0x60010002)]
        int iAccountsMinDigitsInPassword { get; set; }
        [DispId(0x60010004)]
        int iAccountsMinCapLettersInPassword { get; set; }
        [DispId(0x60010006)]
        int iAccountsMinPasswordLength { get; set; }
        [DispId(0x60010008)]
        int iAccountsCheckPasswordsHistoryLength { get; set; }
        [DispId(0x6001000A)]
        int bAccountsCheckPasswordsDifferFromUserName { get; set; }
        [DispId(0x6001000C)]
        string sAccountsDefaultPassword { get; set; }
        /// <summary>
        /// The validity and lockout settings come as Type and Count pairs, so a caller setting one
        /// member of a pair should set its partner in the same update.
        /// </summary>
        [DispId(0x6001000E)]
        int iAccountsDefaultPasswordValidityPeriodType { get; set; }
        [DispId(0x60010010)]
        int iAccountsDefaultPasswordValidityPeriodCount { get; set; }
        [DispId(0x60010012)]
        int iAccountsPasswordValidityPeriodType { get; set; }
        [DispId(0x60010014)]
        int iAccountsPasswordValidityPeriodCount { get; set; }
        [DispId(0x60010016)]
        int iAccountsLockoutAfterAttemtsCount { get; set; }
        [DispId(0x60010018)]
        int iAccountsLockoutPeriodType { get; set; }
        [DispId(0x6001001A)]
        int iAccountsLockoutPeriodCount { get; set; }
    }

    [GuidAttribute("1893FCC0-C547-4372-BF3A-18C22E61F956"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateActivation
    {
        /// <summary>
        /// DispIds in this interface are not evenly spaced, so a new member needs an id that
        /// clashes with none of the ones listed, and existing ids must stay as they are because
        /// dispatch callers bind by number.
        /// </summary>
        [DispId(0x60010000)]
        int bUsersEnabled { get; set; }
        [DispId(0x60010002)]
        int bSitesEnabled { get; set; }
        [DispId(0x60010004)]
        int bProfilesEnabled { get; set; }
        [DispId(0x6001000A)]
        int bFourEyesUsersEnabled { get; set; }
        [DispId(0x6001000C)]
        int bFourEyesSitesEnabled { get; set; }
        [DispId(0x6001000E)]
        int bFourEyesProfilesEnabled { get; set; }
        [DispId(0x60010010)]
        int bFourEyesParamsEnabled { get; set; }
        [DispId(0x60010012)]
        int bFourEyesConceptionEnabled { get; set; }
        [DispId(0x60010014)]
        int bFourEyesCorrespondancesEnabled { get; set; }
        [DispId(0x60010018)]
        int bFourEyesThdpartlistEnabled { get; set; }
        [DispId(0x6001001A)]
        int iInactiveUsers { get; set; }
        [DispId(0x6001001C)]
        int iInactiveSites { get; set; }
        [DispId(0x6001001E)]
        int iInactiveProfiles { get; set; }
        [DispId(0x60010024)]
        int iInactiveBankexport { get; set; }
        [DispId(0x60010026)]
        int iInactiveBankreport { get; set; }
        [DispId(0x60010028)]
        int bFourEyesBankreportEnabled { get; set; }
        [DispId(0x6001002A)]
        int bFourEyesBankexportEnabled { get; set; }
        [DispId(0x6001002C)]
        int bBankreportEnabled { get; set; }
        [DispId(0x6001002E)]
        int bBankexportEnabled { get; set; }
    }

    [GuidAttribute("B75B6F65-265D-4BCA-88CC-1FCC4813D3C7"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateSAML
    {
        /// <summary>
        /// Unlike the int flags elsewhere in this file, bEnabled is a .NET bool and so marshals as
        /// VARIANT_BOOL.
        /// </summary>
        [DispId(0x60010000)]
        bool bEnabled { get; set; }
        [DispId(0x60010002)]
        string sIdProvSsoUrl { get; set; }
        [DispId(0x60010004)]
        string sIdProvIdent { get; set; }
        [DispId(0x60010006)]
        string sSrvProvIdent { get; set; }
        [DispId(0x60010008)]
        string sMetaData { get; set; }
        [DispId(0x6001000A)]
        string sCookie { get; set; }
        [DispId(0x6001000C)]
        string sCertificate { get; set; }
        [DispId(0x6001000E)]
        string sCertificateName { get; set; }
    }

    [GuidAttribute("71C29931-3AF7-4A8D-A4A0-604F40C780EC"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateSageID
    {
        /// <summary>
        /// Both switches in this section are bool, while every other member is a string, including
        /// the certificate, its password, the encryption key and the IV.
        /// </summary>
        [DispId(0x60010000)]
        bool bSageIDEnabled { get; set; }
        [DispId(0x60010002)]
        string sSageIDCertificate { get; set; }
        [DispId(0x60010004)]
        string sSageIDCertificatePassword { get; set; }
        [DispId(0x60010006)]
        string sSageIDCertificateName { get; set; }
        [DispId(0x60010008)]
        bool bSageIDUseProductionEnvironment { get; set; }
        [DispId(0x6001000A)]
        string sSageIDEncryptionKey { get; set; }
        [DispId(0x6001000C)]
        string sSageIDIV { get; set; }
        [DispId(0x6001000E)]
        string sSageIDFCSClientID { get; set; }
        [DispId(0x60010010)]
        string sSageIDFCSScope { get; set; }
    }

    [GuidAttribute("62CDA182-6B79-4185-8C41-021477366DFE"), ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IDataParamsUpdateSecure
    {
        /// <summary>
        /// The CRL mode, CRL flag and purge period are plain ints with no meaning or range declared
        /// here, and the two b-prefixed checks follow the same int-as-flag convention as the LDAP
        /// section.
        /// </summary>
        [DispId(0x60010000)]
        int iSecureAuthenticationCheckCRLMode { get; set; }
        [DispId(0x60010002)]
        int iSecureAuthenticationCheckCRLFlag { get; set; }
        [DispId(0x60010004)]
        int bSecureAuthenticationCheckCertificateSignature { get; set; }
        [DispId(0x60010006)]
        int bSecureAuthenticationCheckCertificateDates { get; set; }
        [DispId(0x60010008)]
        int iSecureAuthenticationPurgePeriod { get; set; }
    }
}
