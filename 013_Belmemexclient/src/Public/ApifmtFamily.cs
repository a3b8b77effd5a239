using System;

namespace Belmemex.client.Public
{
    #region Family object, defines all attributs

    /// <summary>
    /// Family element
    /// </summary>
    public class ApifmtFamily : IApifmtFamily
    {
        #region IApifmtFamily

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
        /// Family type
        /// </summary>
        public FamilyType type { get; set; }
        #endregion IApifmtFamily

#region Constructeur

#endregion Constructeur

    }
}
#endregion Family object, defines all attributs
