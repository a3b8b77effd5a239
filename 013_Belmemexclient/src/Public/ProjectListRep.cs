/*
 * Holds a projects value typed as object for IProjectListRep; readers cast it to the stored type.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Project list response 
    /// </summary>
    public class ProjectListRep : IProjectListRep
    {
        #region IProjectListRep
        public System.Object projects { get; set; }
        #endregion IProjectListRep

        #region Constructeur

        #endregion Constructeur

    }
}
