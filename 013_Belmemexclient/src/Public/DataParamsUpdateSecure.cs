namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data attribut elmnt sec
    /// </summary>
    public class DataParamsUpdateSecure : IDataParamsUpdateSecure
    {
        #region IDataParamsUpdateSecure

        /// <summary>
        /// Identifies the c r l revocation check mode (0:none, 1:LDAPRevocation)
        /// </summary>
        public int iSecureAuthenticationCheckCRLMode { get; set; } = -1;

        /// <summary>
        /// Identifies the f l a g _ checkcrl ((LDAPREV_FULLCHAIN = 0x00000010),(LDAPREV_ENDCERT = 0x00000001),(LDAPREV_ENDCERT_EXCLUDEROOT = 0x00000002))
        /// </summary>
        public int iSecureAuthenticationCheckCRLFlag { get; set; } = -1;

        /// <summary>
        /// 1 if bSecureAuthenticationCheckCertificateSignature enabled else 0
        /// </summary>
        public int bSecureAuthenticationCheckCertificateSignature { get; set; } = -1;

        /// <summary>
        /// 1 if bSecureAuthenticationCheckCertificateDates enabled
        /// </summary>
        public int bSecureAuthenticationCheckCertificateDates { get; set; } = -1;

        /// <summary>
        /// Identifies the  Pourge Period
        /// </summary>
        public int iSecureAuthenticationPurgePeriod { get; set; } = -1;

        #endregion IDataParamsUpdateSecure
    }
}
