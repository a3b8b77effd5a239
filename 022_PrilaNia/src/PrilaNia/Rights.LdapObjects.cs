using System;
using System.ServiceModel.Web;
#if WCFDATAANNOTATION
using DevTrends.WCFDataAnnotations;
#endif
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
#if SwaggerWcf
	using SwaggerWcf.Attributes;
#endif
using System.Security.Principal;

namespace PrilaNia
{
	public partial class Rights : IRights
	{

		#region Types
		public partial class DataParamsCheckObjectsLDAP
		{
			[DataMember]
			#region decalration variable de la donnee
			[Range(1, 65535, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
#if SwaggerWcf
			[SwaggerWcfProperty(Example = "389", Required = false, Description = "Port, 389 is the default value")]
#endif
			public int iLDAPServerPort { get; set; } = 389;
			#endregion

			[DataMember]
#if WCFDATAANNOTATION
			[EnsureElementInList(new string[] { "1", "2", "3" },
               ErrorMessage = "Value for {0} is incorrect.")]
#endif
#if SwaggerWcf
			[SwaggerWcfProperty(Example = "3", Required = true, Description = "Login credentials : 1 for anonymous, 2 for current nt user, 3 for custom value")]
#endif
			public int iLDAPServerCredentialsType { get; set; } = -1;

			[DataMember]
#if WCFDATAANNOTATION
			[Required]
			[StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
#endif
#if SwaggerWcf
			[SwaggerWcfProperty(Example = "dc=maxcrc,dc=com", Required = true, Description = "DN Base, 'dc = maxcrc, dc = com' is the default value")]
#endif
			public string sLDAPServerBaseDN { get; set; } = "dc=maxcrc,dc=com";

			[DataMember]
#if WCFDATAANNOTATION
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
#endif
#if SwaggerWcf
			[SwaggerWcfProperty(Example = "cn", Required = true, Description = "User ID attribute, 'cn' is the default value")]
#endif
			public string sLDAPServerUserIDName { get; set; } = "cn";

			[DataMember]
#if WCFDATAANNOTATION
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
#endif
#if SwaggerWcf
			[SwaggerWcfProperty(Example = "person", Required = true, Description = "User objectClass, 'person' is the default value")]
#endif
			public string sLDAPServerUserObjectClass { get; set; } = "person";

			[DataMember]
#if WCFDATAANNOTATION
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
#endif
#if SwaggerWcf
			[SwaggerWcfProperty(Example = "groupOfNames", Required = true, Description = "Group objectClass, 'groupOfNames' is the default value")]
#endif
			public string sLDAPServerGroupObjectClass { get; set; } = "groupOfNames";

			[DataMember]
#if WCFDATAANNOTATION
			[Required]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
#endif
#if SwaggerWcf
			[SwaggerWcfProperty(Example = "member", Required = true, Description = "Group members attribute, 'member' is the default value")]
#endif
			public string sLDAPServerGroupMemberAttribute { get; set; } = "member";

		}
		public class RetourParamsCheckObjectsLDAP
		{
			public Erreur error;
			public int iNbUsers;
			public int iNbGroups;
			public bool bGroupMemberOk;
		}
		#endregion
	}
}
