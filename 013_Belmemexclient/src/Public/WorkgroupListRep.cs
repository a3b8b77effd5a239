/*
 * Holds a selectedworkgroup string beside an object-typed workgroups value for IWorkgroupListRep;
 * nothing here checks that the selection appears in the list.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Work group list response 
    /// </summary>
    public class WorkgroupListRep : IWorkgroupListRep
    {
        #region IWorkgroupListRep

        public string selectedworkgroup { get; set; }
        public System.Object workgroups { get; set; }
        #endregion IWorkgroupListRep

        #region Constructeur

        #endregion Constructeur

    }
}
