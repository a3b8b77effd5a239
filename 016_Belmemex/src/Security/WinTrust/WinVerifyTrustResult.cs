namespace Security.WinTrust
{
    #pragma warning disable 1591

    //https://docs.microsoft.com/fr-fr/windows/win32/seccrypto/wintrust-errors

    public enum WinVerifyTrustResult : uint
    {
        /// <summary>
        /// The enum is uint because the failure codes have the high bit set. For example,
        /// 0x800B0001 is 2148204545, which exceeds int.MaxValue, so a result held in an int must be
        /// cast to uint before it is compared with these members. Zero is the only success value
        /// listed.
        /// </summary>
        Success = 0,                                // The file is signed and the signature was verified.
        ProviderUnknown = 0x800B0001,               // The trust provider is not recognized on this system.
        ActionUnknown = 0x800B0002,                 // The trust provider does not support the specified action.
        SubjectFormUnknown = 0x800B0003,            // The trust provider does not support the form specified for the subject.
        SubjectNotTrusted = 0x800B0004,             // The subject failed the specified verification action.

        FileNotSigned = 0x800B0100,                 // TRUST_E_NOSIGNATURE - The file is not signed.
        SubjectExplicitlyDistrusted = 0x800B0111,   // CERT_E_UNTRUSTEDTESTROOT - The signing certificate is not trusted for the specified action.

        /// <summary>
        /// The members are not in ascending order. Results are matched by equality, so their order
        /// here carries no meaning.
        /// </summary>
        SignatureOrFileCorrupt = 0x80096010,        // TRUST_E_FAIL - A certificate chain could not be built to a trusted root authority.
        SubjectCertExpired = 0x800B0101,            // CERT_E_EXPIRED - A required certificate is not within its validity period when verifying against the current system clock or the timestamp in the signed file.
        SubjectCertificateRevoked = 0x800B010C,     // CERT_E_REVOKED - A certificate was explicitly revoked by its issuer.
        SecuritySettings = 0x80092026               // CRYPT_E_SECURITY_SETTINGS - The cryptographic operation failed due to a local security option setting.
    }
}
