/*
 * Holds two object-typed values, user and rules, for IUserInfosRep; the reader must cast each one
 * to its stored type.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// User Infos response 
    /// </summary>
    public class UserInfosRep : IUserInfosRep
    {
        #region IUserInfosRep
        public System.Object user { get; set; }
        public System.Object rules { get; set; }
        #endregion IUserInfosRep

        #region Constructeur

        #endregion Constructeur

    }
}
