/*
 * Holds a selectedworkgroup string beside an object-typed workgroups value for
 * IWorkgroupListNtRep; nothing here checks that the selection appears in the list.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Work group list response 
    /// </summary>
    public class WorkgroupListNtRep : IWorkgroupListNtRep
    {
        #region IWorkgroupListNtRep

        public string selectedworkgroup { get; set; }
        public System.Object workgroups { get; set; }
        #endregion  IWorkgroupListNtRep

        #region Constructeur

        #endregion Constructeur

    }
}
