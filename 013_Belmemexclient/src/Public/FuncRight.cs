/*
 * Pairs a function name string with a boolean right for IFuncRight; an entry whose right was never
 * set reads false.
 */
using System;

namespace Belmemex.client.Public
{
    #region Function right object, defines all attributs

    /// <summary>
    /// Fonction right
    /// </summary>
    public class FuncRight : IFuncRight
    {
        #region IFuncRight

        public System.String function { get; set; }

        public bool right { get; set; }

        #endregion IFuncRight
    }
    #endregion Function right object, defines all attributs
}
