/*
 * Holds three object-typed values, users, profiles and sites, for IUserListRep; each is set on its
 * own, and the reader must cast it.
 */
using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// User list response 
    /// </summary>
    public class UserListRep : IUserListRep
    {
        #region IUserListRep
        public System.Object users { get; set; }
        public System.Object profiles { get; set; }
        public System.Object sites { get; set; }
        #endregion IUserListRep

        #region Constructeur

        #endregion Constructeur

    }
}
