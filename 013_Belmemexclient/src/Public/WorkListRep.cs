/*
 * Holds a works value typed as object for IWorkListRep; readers cast it to the stored type.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Work list response 
    /// </summary>
    public class WorkListRep : IWorkListRep
    {
        #region IWorkListRep
        public System.Object works { get; set; }
        #endregion IWorkListRep

        #region Constructeur

        #endregion Constructeur

    }
}
