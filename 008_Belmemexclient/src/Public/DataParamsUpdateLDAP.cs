using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;
using Newtonsoft.Json;

namespace Belmemex.client.Public
{
	///<summary>
	/// Contains the properties of the LDAP server
	///</summary>
	public class DataParamsUpdateLDAP : IDataParamsUpdateLDAP
    {
		///<summary>
		/// Custom LDAP server: 0 or 1 (boolean)
		///</summary>
		public int bUseCustomLDAPServer {get; set;}

		///<summary>
		/// Host of the server
		///</summary>
		public string sCustomLDAPServerHost {get; set;}

		///<summary>
		/// LDAP port
		///</summary>
		public int iCustomLDAPServerPort {get; set;}

		///<summary>
		/// Use SSL in LDAP connection: 0 or 1 (boolean)
		///</summary>
		public int bCustomLDAPServerUseSSL {get; set;}

		///<summary>
		/// Type of LDAP server credentials: authentication scheme (1=simple|2=secure), as defined in .NET Framework class AuthenticationTypes.
		///</summary>
		public int iCustomLDAPServerCredentialsType {get; set;}

		///<summary>
		/// DN (Distinctive Name) associated with the account used to connect to LDAP
		///</summary>
		public string sCustomLDAPServerBindDN {get; set;}

		///<summary>
		/// Password of the LDAP account previously cited
		///</summary>
		public string sCustomLDAPServerBindPassword {get; set;}

		///<summary>
		/// Domaines where LDAP users and groups are stored
		///</summary>
		public string sCustomLDAPServerBaseDN {get; set;}

		///<summary>
		/// LDAP attribute name for the externa user ident
		///</summary>
		public string sCustomLDAPServerUserIDName {get; set;}

		/// <summary>
		/// LDAP object class name that identifies user entries under the base DN. Like the other
		/// settings here it is a plain string with no check in this class, so an empty or null
		/// value is passed on as is. Host and port are likewise stored without validation, and the
		/// flags are ints meant to hold 0 or 1.
		/// </summary>
		public string sCustomLDAPServerUserObjectClass {get; set;}

		/// <summary>
		/// LDAP object class name that identifies group entries. It goes with the group member
		/// attribute below, which names the attribute listing a group's members, so the two should
		/// be set together. Only the primary server carries these object class and attribute
		/// settings; the secondary server has no fields for them here.
		/// </summary>
		public string sCustomLDAPServerGroupObjectClass {get; set;}

		/// <summary>
		/// Défini l'entête utilisée pour les membres des groupes
		/// </summary>
		public string sCustomLDAPServerGroupMemberAttribute {get; set;}

		///<summary>
		/// Secondary LDAP server : 0 or 1 (boolean)
		///</summary>
		public int bUseSecondaryLDAPServer {get; set;}

		///<summary>
		/// LDAP server's adress
		///</summary>
		public string sSecondaryLDAPServerHost {get; set;}

		///<summary>
		/// LDAP port
		///</summary>
		public int iSecondaryLDAPServerPort {get; set;}

		///<summary>
		/// Use SSL in LDAP connection : 0 or 1 (boolean)
		///</summary>
		public int bSecondaryLDAPServerUseSSL {get; set;}

		/// <summary>
		/// Type of LDAP server credentials : authentication scheme (1=simple|2=secure), as defined in .NET Framework class AuthenticationTypes.
		/// </summary>
		public int iSecondaryLDAPServerCredentialsType {get; set;}

		/// <summary>
		/// DN (Distinctive Name) associated with the account used to connect to LDAP
		/// </summary>
		public string sSecondaryLDAPServerBindDN {get; set;}

		/// <summary>
		/// Password of the LDAP account previously defined
		/// </summary>
		public string sSecondaryLDAPServerBindPassword {get; set;}
	}
}
