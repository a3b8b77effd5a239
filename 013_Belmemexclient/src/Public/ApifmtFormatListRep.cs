/*
 * Holds a formats value typed as object, so readers must cast or convert it themselves.
 */
using System;

namespace Belmemex.client.Public
{
    public class ApifmtFormatListRep : IApifmtFormatListRep
    {
        #region IApifmtFormatListRep
        public System.Object formats { get; set; }
        #endregion IApifmtFormatListRep

        #region Constructeur

        #endregion Constructeur

    }
}
