/*
 * Holds a products value typed as object for IApifmtProductListRep, so the reader must cast it to
 * whatever type was stored.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Product list response 
    /// </summary>
    public class ApifmtProductListRep : IApifmtProductListRep
    {
        #region IApifmtProductListRep
        public System.Object products { get; set; }
        #endregion IApifmtProductListRep

        #region Constructeur

        #endregion Constructeur

    }
}
