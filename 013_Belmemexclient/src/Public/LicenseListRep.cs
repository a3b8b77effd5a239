/*
 * Holds two object-typed values, licenses and products, for ILicenseListRep; each is set on its
 * own, and the reader must cast it.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// License list response 
    /// </summary>
    public class LicenseListRep : ILicenseListRep
    {
        #region ILicenseListRep
        public System.Object licenses { get; set; }
        public System.Object products { get; set; }
        #endregion ILicenseListRep

        #region Constructeur

        #endregion Constructeur

    }
}
