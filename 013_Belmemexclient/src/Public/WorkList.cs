/*
 * Describes one work entry with code, name and version strings, plus types and tasks typed as
 * object. The version is text, so comparing versions needs parsing.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Work list element response 
    /// </summary>
    public class WorkList : IWorkList
    {
        #region IWorkList
        public string code { get; set; }
        public string name { get; set; }
        public string version { get; set; }
        public System.Object types { get; set; }
        public System.Object tasks{ get; set; }
        #endregion IWorkList

        #region Constructeur

        #endregion Constructeur

    }
}
