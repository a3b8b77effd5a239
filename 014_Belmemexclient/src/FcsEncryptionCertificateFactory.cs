/*
 * Creates or reuses a self-signed certificate in the local machine's personal store, using native
 * CryptoAPI calls wrapped by MSCryptoApi. Create first looks for an unexpired certificate with a
 * fixed subject and returns it if one is found. Otherwise it opens or creates a machine key
 * container named after the current Windows account and generates an RSA key. It then encodes the
 * subject, expiration date and a key-usage extension into native memory, self-signs, and adds the
 * result to the store. A failing native step records its Win32 error in the result fields, and
 * Create then returns false.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Text;

namespace Belmemex.client
{
    class FcsEncryptionCertificateFactory
    {
        #region member variables
        /// <summary>
        /// Message and code of the last recorded failure. ClearLastError resets them at the start
        /// of Create, and GetLastError fills them after a failing native call.
        /// </summary>
        private string _ResultLabel;
        private int _ResultCode;
        /// <summary>
        /// CryptGenKey reads the key length from the upper 16 bits of its flags, so this value is
        /// shifted: 2048 &lt;&lt; 16 gives 0x08000000.
        /// </summary>
        private int _RSAKeySize = 2048; // Certificate key length
        /// <summary>
        /// Added to the current UTC year in GetExpirationDate; month, day and time of day are kept.
        /// </summary>
        private int _YearsOfValidity = 10; // Expiration period

        /// <summary>
        /// When true, CryptGenKey also gets CRYPT_EXPORTABLE, so the private key can later be
        /// exported from the container.
        /// </summary>
        private bool _exportPrivateKey = false;
        #endregion member variables

        #region constructor
        /// <summary>
        /// create a class to generate a certificate
        /// </summary>
        public FcsEncryptionCertificateFactory()
        {
        }
        #endregion constructor

        #region "public interface"
        /// <summary>
        /// Sets _Certificate and returns true, or returns false with the error kept in the result
        /// fields. An unsupported OS makes GetRSAProviderName throw; that exception leaves Create
        /// after the finally block has run.
        /// </summary>
        public bool Create(ref X509Certificate2 _Certificate)
        {
            IntPtr hProv = IntPtr.Zero; 	      // CSP handle
            IntPtr hKey = IntPtr.Zero;	          // Key handle
            IntPtr pCertContext = IntPtr.Zero;    // Context of the created key
            IntPtr pNE = IntPtr.Zero;	          // Expiration date
            IntPtr pName = IntPtr.Zero;	          // Subject Name
            IntPtr TempContext = IntPtr.Zero;

            
            string szContainerName;
            ClearLastError();
            // Reuse path: when a valid match is found, the call ends here, before any native
            // resource is taken.
            if (ExistsValid(ref _Certificate)) return true;
            // The name includes the current Windows account, so each account gets its own
            // machine-level key container.
            szContainerName = string.Format("Fabrikam_Container_{0}", WindowsIdentity.GetCurrent().Name);

            try
            {
                // Open the machine container with the right provider
                if (!MSCryptoApi.CryptAcquireContext(ref hProv,
                                                szContainerName,
                                                GetRSAProviderName(),
                                                MSCryptoApi.PROV_RSA_AES,
                                                MSCryptoApi.CRYPT_MACHINE_KEYSET) )
                {
                    GetLastError();
                    // No container yet, so create it
                    if (!MSCryptoApi.CryptAcquireContext(ref hProv,
                                    szContainerName,
                                    GetRSAProviderName(),
                                    MSCryptoApi.PROV_RSA_AES,
                                    MSCryptoApi.CRYPT_MACHINE_KEYSET | MSCryptoApi.CRYPT_NEWKEYSET))
                    {
                        GetLastError();
                        return false;
                    }

                }

                // Make the CSP generate the right key pair
                if (_exportPrivateKey)
                {
                    // AT_SIGNATURE must match the dwKeySpec written into KeyProvInfo below, or the
                    // certificate would not refer to this key.
                    if (!MSCryptoApi.CryptGenKey(hProv, MSCryptoApi.AT_SIGNATURE, MSCryptoApi.CRYPT_EXPORTABLE | (_RSAKeySize << 16), ref hKey))
                    {
                        GetLastError();
                        return false;
                    }
                }
                else
                {
                    if (!MSCryptoApi.CryptGenKey(hProv, MSCryptoApi.AT_SIGNATURE, (_RSAKeySize << 16), ref hKey))
                    {
                        GetLastError();
                        return false;
                    }
                }


                // Allocate space to store the certificate name
                string x500String = BuildX500String();
                // CertStrToName is called twice. With a null buffer it only writes the required
                // size into cbName; the second call fills a buffer allocated to that size.
                int cbName = 0;
                if (!MSCryptoApi.CertStrToName(MSCryptoApi.X509_ASN_ENCODING, x500String, MSCryptoApi.CERT_X500_NAME_STR, IntPtr.Zero, pName, ref cbName, IntPtr.Zero))
                {
                    GetLastError();
                    return false;
                }

                // Allocate memory for the name
                pName = Marshal.AllocHGlobal(cbName);

                // Convert the certificate name into the struct
                if (!MSCryptoApi.CertStrToName(MSCryptoApi.X509_ASN_ENCODING, x500String, MSCryptoApi.CERT_X500_NAME_STR, IntPtr.Zero, pName, ref cbName, IntPtr.Zero))
                {
                    GetLastError();
                    return false;
                }


                // Create subject issuer blob
                MSCryptoApi.CRYPTOAPI_BLOB SubjectIssuerBlob = new MSCryptoApi.CRYPTOAPI_BLOB();
                SubjectIssuerBlob.cbData = cbName;
                SubjectIssuerBlob.pbData = pName;


                // Fill in the structure to point to the key that was just created
                MSCryptoApi.CRYPT_KEY_PROV_INFO KeyProvInfo = new MSCryptoApi.CRYPT_KEY_PROV_INFO();
                // These values repeat the CryptAcquireContext arguments above, including the
                // machine keyset flag, so the certificate's key link leads to the container that
                // holds the new key.
                KeyProvInfo.pwszContainerName = szContainerName; // Container we are currently using
                KeyProvInfo.pwszProvName = GetRSAProviderName();  // Provider we are currently using
                KeyProvInfo.dwProvType = MSCryptoApi.PROV_RSA_AES; // Provider type we requested
                KeyProvInfo.dwFlags = MSCryptoApi.CRYPT_MACHINE_KEYSET; // Flags for CryptAcquireContext
                KeyProvInfo.cProvParam = 0;                       // Number of parameters
                KeyProvInfo.rgProvParam = IntPtr.Zero;            // Pointer to the parameters
                KeyProvInfo.dwKeySpec = MSCryptoApi.AT_SIGNATURE;       // Key pair to use


                // Indicate that we are going to make a SHA256 RSA signature
                MSCryptoApi.CRYPT_ALGORITHM_IDENTIFIER SignatureAlgorithm = new MSCryptoApi.CRYPT_ALGORITHM_IDENTIFIER();
                SignatureAlgorithm.pszObjId = MSCryptoApi.szOID_RSA_SHA256RSA;
                SignatureAlgorithm.cbData = 0;
                SignatureAlgorithm.pbData = IntPtr.Zero;


                // Get the expiration date
                pNE = GetExpirationDate();

                MSCryptoApi.CERT_EXTENSION pExtention = new MSCryptoApi.CERT_EXTENSION();
                AddKeyUsageExtension(ref pExtention);


                // create a struct for CERT_EXTENSIONS
                MSCryptoApi.CERT_EXTENSIONS exts = new MSCryptoApi.CERT_EXTENSIONS();
                // One extension is passed. rgExtension points to a native copy of pExtention made
                // by StructureToPtr, because the native structure expects a pointer to an array.
                exts.cExtension = 1;
                // alloc memory
                IntPtr di = Marshal.AllocHGlobal(Marshal.SizeOf(pExtention));

                //copy the extension into the new memory area
                Marshal.StructureToPtr(pExtention, di, false);
                exts.rgExtension = di;

                // Create a self-signed certificate
                pCertContext = MSCryptoApi.CertCreateSelfSignCertificate(IntPtr.Zero, // Provider (use default)
                                                        ref SubjectIssuerBlob,  // Name of the cert owner
                                                        0,                      // Flags
                                                        ref KeyProvInfo,        // Container where the private key resides
                                                        ref SignatureAlgorithm, // Signature algorithm to use
                                                        IntPtr.Zero,            // Start time of cert (right now)
                                                        pNE,                    // When cert expires
                                                        ref exts);               // key usage extension

                // A null context means the self-sign call failed; the error is recorded, and the
                // finally block still releases the key, container and name buffers.
                if (pCertContext == IntPtr.Zero)
                {
                    GetLastError();
                    return false;
                }

                _Certificate = new X509Certificate2(pCertContext);
                // The result of addCertToStore is not checked, so Create returns true even if the
                // store did not accept the certificate.
                addCertToStore(_Certificate, StoreName.My, StoreLocation.LocalMachine);
            }
            finally
            {
                // --------------------------------------------
                // exit
                // --------------------------------------------
                if (pName != IntPtr.Zero) Marshal.FreeHGlobal(pName);
                // Each item here is released only if it was set, so an early return frees just the
                // listed items acquired before it.
                if (pNE != IntPtr.Zero) Marshal.FreeHGlobal(pNE);
                if (hKey != IntPtr.Zero) MSCryptoApi.CryptDestroyKey(hKey);
                if (hProv != IntPtr.Zero) MSCryptoApi.CryptReleaseContext(hProv, 0);
                if (TempContext != IntPtr.Zero) MSCryptoApi.CryptReleaseContext(TempContext, 0);
                if (pCertContext != IntPtr.Zero) MSCryptoApi.CertFreeCertificateContext(pCertContext);
            }
            return true;

        }

        /// <summary>
        /// Opens the store read-write and adds cert. Returns true only when cert is non-null and
        /// Add completes. Any exception, such as denied write access to the machine store, is
        /// swallowed and gives false.
        /// </summary>
        public static bool addCertToStore(X509Certificate2 cert, StoreName st, StoreLocation sl)
        {
            bool bRet = false;

            try
            {
                X509Store store = new X509Store(st, sl);

                store.Open(OpenFlags.ReadWrite);

                if (cert != null)
                {
                    store.Add(cert);
                    bRet = true;
                }

                store.Close();
            }
            catch
            {
            }
            return bRet;
        }
        #endregion "public interface"

        #region "private functions"
        /// <summary>
        /// Searches LocalMachine\My for the fixed subject, whose parts are those BuildX500String
        /// writes, in reverse order. Only the first match is checked. If it has expired, it is
        /// removed from the store and false is returned, with _Certificate still set to it, so
        /// Create builds a new one.
        /// </summary>
        private bool ExistsValid(ref X509Certificate2 _Certificate)
        {
            bool bExists = false;
            X509Store store = new X509Store(StoreName.My, StoreLocation.LocalMachine);
            store.Open(OpenFlags.ReadWrite);
            X509Certificate2Collection found = store.Certificates.Find(X509FindType.FindBySubjectDistinguishedName, "C=FR, O=Fabrikam, OU=XRT, CN=Fabrikam.fcs.client", false);
            bExists = found.Count > 0;
            if (bExists)
            {
                _Certificate = found[0];
                // An expired certificate is removed so that a new one gets created
                if (_Certificate.NotAfter <= DateTime.Now)
                {
                    store.Remove(_Certificate);
                    bExists = false;
                }
            }
            return bExists;
        }

        /// <summary>
        /// Uses the two-call CryptEncodeObject pattern: a first call with a null buffer gets the
        /// size, and the second fills an HGlobal buffer of that size. If sizing fails, it returns
        /// IntPtr.Zero with cbEncoded 0. The caller owns the returned memory.
        /// </summary>
        private IntPtr EncodeObject(string szOID, IntPtr pvStructInfo, ref int cbEncoded)
        {
            IntPtr pbEncoded = IntPtr.Zero;
            cbEncoded = 0;

            // Call CryptEncodeObject to get size
            if (!MSCryptoApi.CryptEncodeObject(MSCryptoApi.X509_ASN_ENCODING, szOID, pvStructInfo, IntPtr.Zero, ref cbEncoded))
            {
                GetLastError();
                return pbEncoded;
            }

            // Allocate memory to perform the encode operation 
            pbEncoded = Marshal.AllocHGlobal(cbEncoded);

            // Actually do the encoding
            if (!MSCryptoApi.CryptEncodeObject(MSCryptoApi.X509_ASN_ENCODING, szOID, pvStructInfo, pbEncoded, ref cbEncoded))
                GetLastError();
            return pbEncoded; // Output
        }

        private void AddKeyUsageExtension(ref MSCryptoApi.CERT_EXTENSION pCertExtension)
        {
            // Allocate and init a CRYPT_BIT_BLOB
            IntPtr pbBlob = IntPtr.Zero;
            // 0x20 | 0x08 = 0x28. Since cbData is 1, only the first byte of the four-byte int
            // written below is read, which on a little-endian machine is 0x28.
            int usage = 0x20 | 0x08; // key encipherment | key agreement

            MSCryptoApi.CRYPT_BIT_BLOB keyUsage = new MSCryptoApi.CRYPT_BIT_BLOB();
            keyUsage.cbData = 1;

            IntPtr di1 = Marshal.AllocHGlobal(Marshal.SizeOf(usage));
            Marshal.StructureToPtr(usage, di1, false);
            keyUsage.pbData = di1;
            keyUsage.cUnusedBits = 0;


            pbBlob = Marshal.AllocHGlobal(Marshal.SizeOf(keyUsage));
            Marshal.StructureToPtr(keyUsage, pbBlob, false);
            int cbEncoded = 0;
            // pbBlob holds the CRYPT_BIT_BLOB that points at the usage byte. The encoder turns it
            // into the DER value stored in the extension.
            IntPtr pbEncoded = EncodeObject(MSCryptoApi.szOID_KEY_USAGE, pbBlob, ref cbEncoded);

            // Assign to extension
            pCertExtension.pszObjId = MSCryptoApi.szOID_KEY_USAGE;
            pCertExtension.Value.cbData = cbEncoded;
            pCertExtension.Value.pbData = pbEncoded;
        }


        /// <summary>
        /// Returns an HGlobal SYSTEMTIME that is _YearsOfValidity years after now in UTC: year Y
        /// becomes Y + 10 by default, with milliseconds zeroed. Create frees it in its finally
        /// block.
        /// </summary>
        private IntPtr GetExpirationDate()
        {
            IntPtr ne = IntPtr.Zero;

            // Structure to store time
            MSCryptoApi.SYSTEMTIME sysTime = new MSCryptoApi.SYSTEMTIME();


            // Get the time now in UTC
            DateTime dtNow = DateTime.UtcNow;


            // Set up our SYSTEMTIME to expire
            sysTime.wYear = (ushort)(dtNow.Year + _YearsOfValidity);
            sysTime.wMonth = (ushort)dtNow.Month;
            sysTime.wDay = (ushort)dtNow.Day;
            sysTime.wHour = (ushort)dtNow.Hour;
            sysTime.wMinute = (ushort)dtNow.Minute;
            sysTime.wSecond = (ushort)dtNow.Second;
            sysTime.wMilliseconds = (ushort)0;


            ne = Marshal.AllocHGlobal(Marshal.SizeOf(sysTime));
            Marshal.StructureToPtr(sysTime, ne, false);
            return ne;
        }

        /// <summary>
        /// Picks the CSP name from the OS version. Versions above 5.2 get the Enhanced RSA and AES
        /// provider; 5.2 needs service pack 1 or later; 5.1 needs service pack 3 and gets the
        /// Prototype name; anything else throws. The service pack number is read from character 13
        /// on, so "Service Pack 3" parses as 3.
        /// </summary>
        private static string GetRSAProviderName()
        {
            string azProviders = "";
            OperatingSystem os = Environment.OSVersion;

            // vista 7 32b = system 6.1 / vs xp = 5.1
            if (os.Version.Major > 5 || (os.Version.Major == 5 && os.Version.Minor > 2)) // 6.0 and more -> Vista
                azProviders = "Microsoft Enhanced RSA and AES Cryptographic Provider";
            // windows 2003 is 5.2
            else if (os.Version.Major == 5 && os.Version.Minor == 2)
            {
                if (os.ServicePack != null)
                {// XP 64 is also 5.2
                    if (Int32.Parse(os.ServicePack.Substring(13)) >= 1)
                        azProviders = "Microsoft Enhanced RSA and AES Cryptographic Provider";
                    else
                        throw new CryptographicException("Minimum requirement : Windows XP SP3, Windows 2003 SP1+Hotfix KB968730");
                }
                else
                    throw new CryptographicException("Minimum requirement : Windows XP SP3, Windows 2003 SP1+Hotfix KB968730");
            }
            // xp is 5.1
            else if (os.Version.Major == 5 && os.Version.Minor == 1)
            {
                if (os.ServicePack != null)
                {
                    if (Int32.Parse(os.ServicePack.Substring(13)) >= 3)
                        azProviders = "Microsoft Enhanced RSA and AES Cryptographic Provider (Prototype)";
                    else
                        throw new CryptographicException("Minimum requirement : Windows XP SP3, Windows 2003 SP1+Hotfix KB968730");
                }
                else
                    throw new CryptographicException("Minimum requirement : Windows XP SP3, Windows 2003 SP1+Hotfix KB968730");
            }
            else
                throw new CryptographicException("Minimum requirement : Windows XP SP3, Windows 2003 SP1+Hotfix KB968730");
            return azProviders;
        }

        /// <summary>
        /// ExistsValid searches for these four parts in reverse order, so any change here must be
        /// mirrored there.
        /// </summary>
        private string BuildX500String()
        {
            StringBuilder dnName = new StringBuilder("CN=Fabrikam.fcs.client");
            dnName.Append(",OU=XRT");
            dnName.Append(",O=Fabrikam");
            dnName.Append(",C=FR");
            return dnName.ToString();
        }
        private void ClearLastError()
        {
            _ResultCode = 0;
            _ResultLabel = "";
        }
        /// <summary>
        /// Reads the error left by the latest platform call, so it must run right after the failing
        /// call. Zero clears the label; any other code is wrapped in a Win32Exception just to take
        /// its ErrorCode and Message.
        /// </summary>
        private int GetLastError()
        {
            int nLastError = Marshal.GetLastWin32Error();
            if (nLastError == 0)
            {
                _ResultCode = nLastError;
                _ResultLabel = "";
            }
            else
            {
                Win32Exception result = new Win32Exception(nLastError);
                _ResultCode = result.ErrorCode;
                _ResultLabel = result.Message;
            }
            return nLastError;

        }
        #endregion "private functions"
    }
}
