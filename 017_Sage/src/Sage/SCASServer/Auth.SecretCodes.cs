using System;
using OtpNet;
using QRCoder;
using SwaggerWcf.Attributes;
using UMAPILib;

namespace Sage.SCASServer
{
    /// <summary>
    /// Two-factor authentication: a TOTP secret (RFC 6238: 30 s steps, 6 digits, HMAC-SHA1) per
    /// user, kept by UMAPI; the user's authenticator application reads it from the QR code.
    /// </summary>
    public partial class Auth : IAuth
    {
        #region Public Methods

        /// <summary>
        /// Give the user (in the authentication process) a new secret code when it has none in use
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseSecretCode InitSecretCode()
        {
            if (Debug) { Console.WriteLine("InitSecretCode method has been called"); }

            return m_InitSecretCode(false, "InitSecretCode");
        }

        /// <summary>
        /// Give the user (out of the authentication process) a new secret code when it has none in use
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseSecretCode InitSecretCodeFromSign()
        {
            if (Debug) { Console.WriteLine("InitSecretCodeFromSign method has been called"); }

            return m_InitSecretCode(false, "InitSecretCodeFromSign");
        }

        /// <summary>
        /// Give the user a new secret code in place of the one in use
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseSecretCode ReInitSecretCode()
        {
            if (Debug) { Console.WriteLine("ReInitSecretCode method has been called"); }

            return m_InitSecretCode(true, "ReInitSecretCode");
        }

        /// <summary>
        /// Check a code of the user's authenticator application (in the authentication process)
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseVerifCode VerifyCode(RequestVerifCode p_oReq)
        {
            if (Debug) { Console.WriteLine("VerifyCode method has been called"); }

            return m_VerifyCode(p_oReq, "VerifyCode");
        }

        /// <summary>
        /// Check a code of the user's authenticator application (out of the authentication process)
        /// </summary>
        [SwaggerWcfTag("Auth")]
        public ResponseVerifCode VerifyCodeFromSign(RequestVerifCode p_oReq)
        {
            if (Debug) { Console.WriteLine("VerifyCodeFromSign method has been called"); }

            return m_VerifyCode(p_oReq, "VerifyCodeFromSign");
        }

        #endregion

        /// <summary>
        /// User of the session of the headers, read from UMAPI
        /// </summary>
        private UMAPIUser m_SessionUser()
        {
            UMAPIUser user = m_VerifySession();

            UMAPIUsers tmpUsers = new UMAPIUsers();
            tmpUsers.CopyWorkgroupInfos(user);
            tmpUsers.OpenSingleUser(user.Database, user, m_user);
            user = (UMAPIUser)tmpUsers[0];
            user.CopyWorkgroupInfos(tmpUsers);
            return user;
        }

        private ResponseSecretCode m_InitSecretCode(bool p_bReinit, string p_sMethod)
        {
            ResponseSecretCode resultRequest = new ResponseSecretCode();
            resultRequest.error = new Erreur();

            UMAPIUser user = m_SessionUser();

            try
            {
                // A secret code in use is only replaced by reinitsecretcode.
                if (!p_bReinit && String.Compare(user.TFASecretCodeValid, "1") == 0)
                {
                    resultRequest.error.number = 2;
                    resultRequest.error.description = "The secret code is already initialized.";
                    return resultRequest;
                }

                string l_sSecret = Base32Encoding.ToString(KeyGeneration.GenerateRandomKey(20)).TrimEnd('=');
                user.TFASecret = l_sSecret;
                user.TFASecretCodeValid = "0";
                user.Update();

                string l_sUri = "otpauth://totp/" + Uri.EscapeDataString(m_workgroup + ":" + user.Code) + "?secret=" + l_sSecret + "&issuer=" + Uri.EscapeDataString(m_workgroup);
                using (QRCodeGenerator qrGenerator = new QRCodeGenerator())
                using (QRCodeData qrData = qrGenerator.CreateQrCode(l_sUri, QRCodeGenerator.ECCLevel.M))
                {
                    resultRequest.secretqrcode = "data:image/png;base64," + Convert.ToBase64String(new PngByteQRCode(qrData).GetGraphic(4));
                }
                resultRequest.secretcode = l_sSecret;
            }
            catch (Exception e)
            {
                resultRequest.error.number = 1;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine(p_sMethod + " error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            return resultRequest;
        }

        private ResponseVerifCode m_VerifyCode(RequestVerifCode p_oReq, string p_sMethod)
        {
            ResponseVerifCode resultRequest = new ResponseVerifCode();
            resultRequest.error = new Erreur();

            UMAPIUser user = m_SessionUser();

            try
            {
                if (String.IsNullOrEmpty(user.TFASecret))
                {
                    resultRequest.error.number = 2;
                    resultRequest.error.description = "The secret code is not initialized.";
                    return resultRequest;
                }

                // One step of clock drift either way is accepted.
                Totp totp = new Totp(Base32Encoding.ToBytes(user.TFASecret));
                long l_lStep;
                bool l_bValid = totp.VerifyTotp(p_oReq.twoauthcode, out l_lStep, VerificationWindow.RfcSpecifiedNetworkDelay);
                resultRequest.valid = l_bValid ? "1" : "0";

                // The first good code puts the secret code in use.
                if (l_bValid && String.Compare(user.TFASecretCodeValid, "1") != 0)
                {
                    user.TFASecretCodeValid = "1";
                    user.Update();
                }
            }
            catch (Exception e)
            {
                resultRequest.error.number = 1;
                resultRequest.error.description = e.Message;
                if (Debug) { Console.WriteLine(p_sMethod + " error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            return resultRequest;
        }
    }
}
