/*
 * Holds a separator string for IOdbcTextSeparatorRep; because it is a string and not a char, it
 * can store an empty or a multi-character separator.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Odbc text separator response 
    /// </summary>
    public class OdbcTextSeparatorRep : IOdbcTextSeparatorRep
    {
        #region IOdbcTextSeparatorRep
        public System.String separator { get; set; }
        #endregion IOdbcTextSeparatorRep

        #region Constructeur

        #endregion Constructeur

    }
}
