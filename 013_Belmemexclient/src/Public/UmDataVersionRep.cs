using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// User mgmt data version response 
    /// </summary>
    public class UmDataVersionRep : IUmDataVersionRep
    {
        #region IUmDataVersionRep
        /// <summary>
        /// The data version is a 32-bit integer number.
        /// </summary>
        public System.Int32 dataversion { get; set; }
        #endregion IUmDataVersionRep

        #region Constructeur

        #endregion Constructeur

    }
}
