/*
 * Holds a tables value typed as object for ITranscoTableListRep; readers must cast it to the type
 * that was stored.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Transcodification table list response
    /// </summary>
    public class TranscoTableListRep : ITranscoTableListRep
    {
        #region ITranscoTableListRep
        public System.Object tables { get; set; }
        #endregion ITranscoTableListRep

        #region Constructeur

        #endregion Constructeur

    }
}
