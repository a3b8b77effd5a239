using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data attribut elmnt sec
    /// </summary>
    public class DataParamsUpdateSageID : IDataParamsUpdateSageID
    {
        #region IDataParamsUpdateSageID

        /// <summary>
        /// Identifies sageid is enabled
        /// </summary>
        public bool bSageIDEnabled { get; set; }
        /// <summary>
        /// Identifies the sageid certificate
        /// </summary>
        public System.String sSageIDCertificate { get; set; }
        /// <summary>
        /// Identifies certificate password
        /// </summary>
        public System.String sSageIDCertificatePassword { get; set; }
        /// <summary>
        /// Identifies certificate name
        /// </summary>
        public System.String sSageIDCertificateName { get; set; }
        /// <summary>
        /// Identifies if using sage production environment
        /// </summary>
        public bool bSageIDUseProductionEnvironment { get; set; }
        /// <summary>
        /// Identifies encryption key
        /// </summary>
        public System.String sSageIDEncryptionKey { get; set; }
        /// <summary>
        /// Identifies iv parameter
        /// </summary>
        public System.String sSageIDIV { get; set; }
        /// <summary>
        /// Identifies client id for fcs app in client api
        /// </summary>
        public System.String sSageIDFCSClientID { get; set; }
        /// <summary>
        /// Identifies the scope for fcs app in client api
        /// </summary>
        public System.String sSageIDFCSScope { get; set; }

        #endregion IDataParamsUpdateSageID
    }
}
