/*
 * Holds a functions value typed as object for IProductRightsRep; the reader must cast it to the
 * stored type.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Product rights response 
    /// </summary>
    public class ProductRightsRep : IProductRightsRep
    {
        #region IProductRightsRep
        public System.Object functions { get; set; }
        #endregion IProductRightsRep

        #region Constructeur

        #endregion Constructeur

    }
}
