using System;

namespace Belmemex.client.Public
{
    #region Project type object, defines all attributs

    /// <summary>
    /// Project type element
    /// </summary>
    public class ApifmtProjectType : IApifmtProjectType
    {
        #region IApifmtProjectType

        /// <summary>
        /// Code
        /// </summary>
        public int code { get; set; }

        /// <summary>
        /// Label 
        /// </summary>
        public System.String desc { get; set; }

        #endregion IApifmtProjectType
    }
    #endregion Project type object, defines all attributs
}
