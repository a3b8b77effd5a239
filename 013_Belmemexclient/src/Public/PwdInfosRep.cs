/*
 * Holds a pwd value typed as object for IPwdInfosRep; readers cast it to the stored type.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Password infos response 
    /// </summary>
    public class PwdInfosRep : IPwdInfosRep
    {
        #region IPwdInfosRep
        public System.Object pwd { get; set; }
        #endregion IPwdInfosRep

        #region Constructeur

        #endregion Constructeur

    }
}
