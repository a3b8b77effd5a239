/*
 * Holds a families value typed as object, so callers must cast or convert whatever it was given.
 */
using System;

namespace Belmemex.client.Public
{
    public class ApifmtFamilyListRep : IApifmtFamilyListRep
    {
        #region IApifmtFormatListRep
        public System.Object families { get; set; }
        #endregion IApifmtFormatListRep

        #region Constructeur

        #endregion Constructeur

    }
}
