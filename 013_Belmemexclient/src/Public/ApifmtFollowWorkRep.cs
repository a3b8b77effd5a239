/*
 * Carries four settable values for IApifmtFollowWorkRep: a file string, an integer status, a
 * message and a trace. No member sets defaults, so status starts at 0 and the strings start null.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Work status response 
    /// </summary>
    public class ApifmtFollowWorkRep : IApifmtFollowWorkRep
    {
        #region IApifmtFollowWorkRep
        public System.String file { get; set; }
        public int status { get; set; }
        public string message { get; set; }
        public string trace { get; set; }
        #endregion IApifmtFollowWorkRep

        #region Constructeur

        #endregion Constructeur

    }
}
