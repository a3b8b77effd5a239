using System;
using System.Reflection;

namespace Security.WinTrust
{
    /// <summary>
    /// Checks the Authenticode signature embedded in this program's own file. Under Mono the check is
    /// done by Mono.Security's AuthenticodeDeformatter (signature, file hash and chain to a root of
    /// Mono's Trust store), whose reasons are mapped onto WinVerifyTrustResult.
    /// </summary>
    public static class WinTrust
    {
        private const string DeformatterType = "Mono.Security.Authenticode.AuthenticodeDeformatter, Mono.Security, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";

        /// <summary>
        /// Returns true when the running executable carries a valid signature traced back to a trusted
        /// root; otherwise false with the reasons appended to errors.
        /// </summary>
        public static bool VerifyEmbeddedSignatureForEXE(ref string errors)
        {
            string fileName = Assembly.GetEntryAssembly().Location;
            WinVerifyTrustResult result = VerifyEmbeddedSignature(fileName);
            if (result == WinVerifyTrustResult.Success)
                return true;
            errors += string.Format("The signature of {0} is not valid: {1} (0x{2:X8})\n", fileName, result, (uint)result);
            return false;
        }

        public static WinVerifyTrustResult VerifyEmbeddedSignature(string fileName)
        {
            Type deformatterType = Type.GetType(DeformatterType, false);
            if (deformatterType == null)
                return WinVerifyTrustResult.ProviderUnknown;

            dynamic deformatter;
            try
            {
                deformatter = Activator.CreateInstance(deformatterType, fileName);
            }
            catch (Exception)
            {
                return WinVerifyTrustResult.SignatureOrFileCorrupt;
            }
            // Reason is set while the signature and the file hash are checked (0: they match);
            // IsTrusted then checks the chain and the validity dates.
            if ((int)deformatter.Reason == 0 && (bool)deformatter.IsTrusted())
                return WinVerifyTrustResult.Success;

            switch ((int)deformatter.Reason)
            {
                case 1:
                    return WinVerifyTrustResult.FileNotSigned;
                case 2:
                case 3:
                case 5:
                    return WinVerifyTrustResult.SignatureOrFileCorrupt;
                case 4:
                case 8:
                    return WinVerifyTrustResult.SubjectCertExpired;
                case 6:
                    return WinVerifyTrustResult.SubjectExplicitlyDistrusted;
                default:
                    return WinVerifyTrustResult.SubjectNotTrusted;
            }
        }
    }
}
