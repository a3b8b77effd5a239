using System;

namespace Belmemex.client.Public
{
    #region Table object, defines all attributs

    /// <summary>
    /// Public class data in table element
    /// </summary>
    public class Table : ITable
    {
        #region ITable

        /// <summary>
        /// Table id
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// Table name
        /// </summary>
        public System.String name { get; set; }

        /// <summary>
        /// Table description
        /// </summary>
        public System.String description { get; set; }

        /// <summary>
        /// Table input
        /// </summary>
        public int input { get; set; }

        /// <summary>
        /// Table output
        /// </summary>
        public int output { get; set; }

        /// <summary>
        /// The user of the last change is kept as a name string.
        /// </summary>
        public System.String lastactionuser { get; set; }

        #endregion ITable
    }
    #endregion Table object, defines all attributs
}
