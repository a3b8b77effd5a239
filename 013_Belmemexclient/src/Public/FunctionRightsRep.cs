/*
 * Holds a functions value typed as object for IFunctionRightsRep; callers must cast it to whatever
 * type was stored.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Function rights response 
    /// </summary>
    public class FunctionRightsRep : IFunctionRightsRep
    {
        #region IFunctionRightsRep
        public System.Object functions { get; set; }
        #endregion IFunctionRightsRep

        #region Constructeur

        #endregion Constructeur

    }
}
