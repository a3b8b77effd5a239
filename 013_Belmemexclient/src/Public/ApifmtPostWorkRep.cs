/*
 * Carries one string, idreq, for IApifmtPostWorkRep; it stays null until assigned, because the
 * class sets no defaults.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Work data response 
    /// </summary>
    public class ApifmtPostWorkRep : IApifmtPostWorkRep
    {
        #region IApifmtPostWorkRep
        public System.String idreq { get; set; }
        #endregion IApifmtPostWorkRep

        #region Constructeur

        #endregion Constructeur

    }
}
