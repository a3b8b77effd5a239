/*
 * Holds a features value typed as object for ILicenseDetailsRep; readers must cast it to the type
 * that was assigned.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// License details response 
    /// </summary>
    public class LicenseDetailsRep : ILicenseDetailsRep
    {
        #region ILicenseDetailsRep
        public System.Object features { get; set; }
        #endregion ILicenseDetailsRep

        #region Constructeur

        #endregion Constructeur

    }
}
