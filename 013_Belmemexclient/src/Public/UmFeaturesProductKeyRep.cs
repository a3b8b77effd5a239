using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// User mgmt features product key response 
    /// </summary>
    public class UmFeaturesProductKeyRep : IUmFeaturesProductKeyRep
    {
        #region IUmFeaturesProductKeyRep
        /// <summary>
        /// The key is carried as an opaque string.
        /// </summary>
        public System.String featuresproductkey { get; set; }
        #endregion IUmFeaturesProductKeyRep

        #region Constructeur

        #endregion Constructeur

    }
}
