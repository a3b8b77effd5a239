using System;

namespace Belmemex.client.Public
{
    /// <summary>
    /// Public class data attribut elmnt sec
    /// </summary>
    public class DataParamsUpdateLDAP : IDataParamsUpdateLDAP
    {
        #region IDataParamsUpdateLDAP

        /// <summary>
        ///1 if bUseCustomLDAPServer enabled else 0
        /// </summary>
        public int bUseCustomLDAPServer { get; set; }

        /// <summary>
        /// Identifies the custom LDAP server hostname
        /// </summary>
        public System.String sCustomLDAPServerHost {get; set; }

        /// <summary>
        /// Identifies the custom LDAP server bind domain name
        /// </summary>
        public System.String sCustomLDAPServerBindDN {get; set; }

        /// <summary>
        /// Identifies the custom LDAP server bind password
        /// </summary>
        public System.String sCustomLDAPServerBindPassword { get; set; }

        /// <summary>
        /// Identifies the custom LDAP server base of Distinguished Name (DN)
        /// </summary>
        public System.String sCustomLDAPServerBaseDN { get; set; }

        /// <summary>
        /// Identifies the custom LDAP server User ID name
        /// </summary>
        public System.String sCustomLDAPServerUserIDName { get; set; }

        /// <summary>
        /// Identifies the custom LDAP server user object type
        /// </summary>
        public System.String sCustomLDAPServerUserObjectClass { get; set; }

        /// <summary>
        /// Identifies the custom LDAP server group object type
        /// </summary>
        public System.String sCustomLDAPServerGroupObjectClass { get; set; }

        /// <summary>
        /// Identifies the custom LDAP server group member attribute name
        /// </summary>
        public System.String sCustomLDAPServerGroupMemberAttribute { get; set; }

        /// <summary>
        /// Identifies the secondary LDAP server hostname
        /// </summary>
        public System.String sSecondaryLDAPServerHost { get; set; }

        /// <summary>
        /// Identifies the secondary LDAP server bind domain name
        /// </summary>
        public System.String sSecondaryLDAPServerBindDN { get; set; }

        /// <summary>
        /// Identifies the secondary LDAP server bind password
        /// </summary>
        public System.String sSecondaryLDAPServerBindPassword { get; set; }

        /// <summary>
        /// Identifies the custom LDAP server port
        /// </summary>
        public int iCustomLDAPServerPort { get; set; } = -1 ;

        /// <summary>
        /// 1 if using an SSL connection to the custom LDAP server
        /// </summary>
        public int bCustomLDAPServerUseSSL { get; set; } = -1 ;

        /// <summary>
        /// Identifies the custom LDAP server credential type
        /// </summary>
        public int iCustomLDAPServerCredentialsType { get; set; } = -1;

        /// <summary>
        /// 1 if bUseSecondaryLDAPServer enabled else 0
        /// </summary>
        public int bUseSecondaryLDAPServer { get; set; } = -1;

        /// <summary>
        /// Identifies the secondary LDAP server port
        /// </summary>
        public int iSecondaryLDAPServerPort { get; set; } = -1;

        /// <summary>
        /// 1 if using an SSL connection to the secondary LDAP server
        /// </summary>
        public int bSecondaryLDAPServerUseSSL { get; set; } = -1;

        /// <summary>
        /// Identifies the secondary LDAP server credential type
        /// </summary>
        public int iSecondaryLDAPServerCredentialsType { get; set; } = -1;
        #endregion IDataParamsUpdateLDAP
    }
}
