using System;

namespace Belmemex.client.Public
{
    #region Format object, defines all attributs

    /// <summary>
    /// Format element
    /// </summary>
    public class ApifmtFormat : IApifmtFormat
    {
        #region IApifmtFormat

        /// <summary>
        /// id
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Label 
        /// </summary>
        public System.String name { get; set; }

        /// <summary>
        /// Label 
        /// </summary>
        public System.String desc { get; set; }

        /// <summary>
        /// licence type
        /// 0 : backing path
        /// 1 : backing path optima
        /// 2 : backing path paie
        /// 3 : content path exports
        /// </summary>
        public int licence { get; set; }

        #endregion IApifmtFormat
    }
    #endregion Format object, defines all attributs
}
