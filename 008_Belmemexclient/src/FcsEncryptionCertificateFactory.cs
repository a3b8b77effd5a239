using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;

namespace Belmemex.client
{
	/// <summary>
	/// Builds a short-lived self-signed ECDSA P-256 certificate from a fixed PKCS#8 key, with a
	/// separate path for Windows and for other platforms.
	/// </summary>
	internal class FcsEncryptionCertificateFactory
	{
		/// <summary>
		/// Returns true and sets the certificate on success. On any exception it shows a message
		/// box, leaves the certificate unchanged and returns false.
		/// </summary>
		public bool Create(ref X509Certificate2 _Certificate)
		{
			try
			{
				ECDsa senderPrivateKey;
				if (!(RuntimeInformation.IsOSPlatform(OSPlatform.Windows)))
                {
					senderPrivateKey = ECDsa.Create(ECCurve.CreateFromFriendlyName("nistP256"));
					senderPrivateKey.ImportPkcs8PrivateKey(Convert.FromBase64String("<PKCS8_PRIVATE_KEY_BASE64>"), out _);
					// The validity window starts one day back so clock skew does not make the
					// certificate not-yet-valid, and it ends 90 days ahead.
					_Certificate = new X509Certificate2(new CertificateRequest("CN=ECDsa Cert, OID=1.2.840.113549.1.1.11", senderPrivateKey, HashAlgorithmName.SHA256).CreateSelfSigned(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(90)).Export(X509ContentType.Pkcs12));
				}
				else
                {
					senderPrivateKey = ECDsa.Create(ECCurve.NamedCurves.nistP256);
					senderPrivateKey.ImportPkcs8PrivateKey(Convert.FromBase64String("<PKCS8_PRIVATE_KEY_BASE64>"), out _);
					// The certificate is re-imported from the PKCS#12 export so the private key
					// travels with it. The null password is cast to String to select that
					// constructor overload.
					_Certificate = new X509Certificate2(new CertificateRequest("cn=FCSClient-Encryption-Ecc-Certificate-Windows", senderPrivateKey, HashAlgorithmName.SHA256).CreateSelfSigned(DateTime.UtcNow.AddDays(-1), DateTime.UtcNow.AddDays(90)).Export(X509ContentType.Pkcs12), (String)null);

				}


				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(Convert.ToString(ex), "Error#0018 FcsEncryptionCertificateFactory.Create", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}

		/// <summary>
		/// Returns true even when a certificate with the same subject already exists and nothing is
		/// added.
		/// </summary>
		public static bool addCertToStore(X509Certificate2 cert, StoreName st, StoreLocation sl)
		{
			try
			{
				X509Store store = new X509Store(st, sl);
				store.Open(OpenFlags.ReadWrite);
				// The subject name lookup passes validOnly true, so only valid certificates count
				// as duplicates.
				if (store.Certificates.Find(X509FindType.FindBySubjectName, cert.Subject, true).Count == 0)
				{
					store.Add(cert);
					store.Close();
				}

				return true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(Convert.ToString(ex), "FcsEncryptionCertificateFactory.addCertToStore", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			return false;
		}
	}
}
