using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data attribut elmnt sec
    /// </summary>
    public class DataParamsUpdateSAML : IDataParamsUpdateSAML
    {
        #region IDataParamsUpdateSAML

        /// <summary>
        /// Identifies SAML is enabled
        /// </summary>
        public bool bEnabled { get; set; }
        /// <summary>
        /// Identifies url 
        /// </summary>
        public System.String sIdProvSsoUrl { get; set; }
        /// <summary>
        /// Identifies Idp Ident
        /// </summary>
        public System.String sIdProvIdent { get; set; }
        /// <summary>
        /// Identifies Srv provider ident
        /// </summary>
        public System.String sSrvProvIdent { get; set; }
        /// <summary>
        /// Identifies metadata
        /// </summary>
        public System.String sMetaData { get; set; }
        /// <summary>
        /// Identifies fcs cookie
        /// </summary>
        public System.String sCookie { get; set; }
        /// <summary>
        /// Identifies fcs certificate
        /// </summary>
        public System.String sCertificate { get; set; }
        /// <summary>
        /// Identifies certificate name
        /// </summary>
        public System.String sCertificateName { get; set; }
        #endregion IDataParamsUpdateSAML
    }
}
