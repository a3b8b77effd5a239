/*
 * Groups a project's code, name, licence, product id and nbrwork count with a typed ApifmtFamily
 * and ApifmtFormat. The types and works values are typed as object and must be cast. nbrwork is
 * stored apart from works, so nothing here keeps the two in step.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Project list in listprojects response 
    /// </summary>
    public class ProjectList : IProjectList
    {
        #region IProjectList
        public string code { get; set; }
        public string name { get; set; }
        public System.Object types { get; set; }
        public int licence { get; set; }
        public ApifmtFamily family { get; set; }
        public ApifmtFormat format { get; set; }
        public int nbrwork { get; set; }
        public int productid { get; set; }
        public System.Object works { get; set; }
        #endregion IProjectList

        #region Constructeur

        #endregion Constructeur

    }
}
