namespace Security.WinTrust
{
    /// <summary>
    /// The return value of WinVerifyTrust.
    /// </summary>
    public enum WinVerifyTrustResult : uint
    {
        /// <summary>
        /// The file is valid.
        /// </summary>
        Success = 0,
        /// <summary>
        /// The trust provider is not specified to do the requested action.
        /// </summary>
        ProviderUnknown = 0x800B0001,
        /// <summary>
        /// The trust provider does not support the specified action.
        /// </summary>
        ActionUnknown = 0x800B0002,
        /// <summary>
        /// The trust provider does not support the form specified for the subject.
        /// </summary>
        SubjectFormUnknown = 0x800B0003,
        /// <summary>
        /// The subject failed the specified verification action.
        /// </summary>
        SubjectNotTrusted = 0X800B0004,
        /// <summary>
        /// The file was otherwise invalid.
        /// </summary>
        FileNotSigned = 0x800B0100,
        /// <summary>
        /// Another management policy has been defined for this software state and the application should use policy specified by the manufacturer.
        /// </summary>
        SubjectExplicitlyDistrusted = 0x800B0111,
        /// <summary>
        /// The hash representing the subject or the file is not correctly formatted.
        /// </summary>
        SignatureOrFileCorrupt = 0X80096010,
        /// <summary>
        /// Certificate is not valid, has expired, or has been revoked.
        /// </summary>
        SubjectCertExpired = 0x800B0101,
        /// <summary>
        /// Certificate has been explicitly revoked by its issuer.
        /// </summary>
        SubjectCertificateRevoked = 0x800B010C,
        /// <summary>
        /// There are fields present in the policy:RevocationChecks data structure that this WinTrust subject provider verification action version does not understand.
        /// </summary>
        SecuritySettings = 0x80092026
    }
}
