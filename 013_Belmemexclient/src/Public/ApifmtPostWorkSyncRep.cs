/*
 * Carries a file string and a trace string for IApifmtPostWorkSyncRep; both start null, because
 * the class has no initialization logic.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Work data response 
    /// </summary>
    public class ApifmtPostWorkSyncRep : IApifmtPostWorkSyncRep
    {
        #region IApifmtPostWorkSyncRep
        public System.String file { get; set; }
        public System.String trace { get; set; }
        #endregion IApifmtPostWorkSyncRep

        #region Constructeur

        #endregion Constructeur

    }
}
