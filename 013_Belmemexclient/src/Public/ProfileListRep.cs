/*
 * Holds a profiles value typed as object for IProfileListRep; callers cast it to the type that was
 * stored.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Profile list response 
    /// </summary>
    public class ProfileListRep : IProfileListRep
    {
        #region IProfileListRep
        public System.Object profiles { get; set; }
        #endregion IProfileListRep

        #region Constructeur

        #endregion Constructeur

    }
}
