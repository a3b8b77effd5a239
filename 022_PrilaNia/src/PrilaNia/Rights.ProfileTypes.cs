/*
 * Holds the error messages, numeric right codes, static shared state and the request and response
 * classes used by the Rights class for profile and site operations. Request classes carry
 * data-annotation attributes that validate incoming values; three custom validators defined here
 * check list membership and the length of each string in flat and nested arrays. Most responses
 * pair an Erreur with a payload, and an Erreur keeps number 0 and an empty description unless code
 * sets them. The static fields belong to the class rather than to an instance, so every Rights
 * instance in the process shares the same values.
 */
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.DirectoryServices.AccountManagement;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using UMAPILib;
using XRTLIBLib;

namespace PrilaNia
{
	public partial class Rights : IRights
	{

		/// <summary>
		/// Fixed message texts for level, permission, four-eyes and activation failures, kept next
		/// to the numeric codes below.
		/// </summary>
		private static string _LEVEL_ERROR_MSG_ = "Level error";
		private static string _PERMISSION_ERROR_MSG_ = "Permission error";
		private static string _4EYES_ERROR_MSG_ = "4 eyes error";
		private static string _NO_ACTIVATION_MSG_ = "Activation is disabled";
		  
		/// <summary>
		/// Numeric error code that sits beside the four-eyes message text above.
		/// </summary>
		private static int _4EYES_ERROR_ = 100;

		/// <summary>
		/// The numeric right codes below are grouped by area (users, sites, profiles, parameters,
		/// own account). Each group has an access code plus codes for edit, create, update, delete,
		/// activate and deactivate; the profile group adds permissions and data codes. The values
		/// are not in one contiguous range, so look up each code by its field, never by offset from
		/// a neighbour.
		/// </summary>
		private static int _RIGHT_LEVEL_ = 600;

		private static int _RIGHT_USERS_ACCESS_ = 675;
		private static int _RIGHT_USERS_EDIT_ = 619;
		private static int _RIGHT_USERS_CREATE_ = 620;
		private static int _RIGHT_USERS_UPDATE_ = 621;
		private static int _RIGHT_USERS_DELETE_ = 622;
		private static int _RIGHT_USERS_ACTIVATE_ = 623;
		private static int _RIGHT_USERS_DEACTIVATE_ = 624;

		private static int _RIGHT_SITES_ACCESS_ = 676;
		private static int _RIGHT_SITES_EDIT_ = 626;
		private static int _RIGHT_SITES_CREATE_ = 627;
		private static int _RIGHT_SITES_UPDATE_ = 628;
		private static int _RIGHT_SITES_DELETE_ = 629;
		private static int _RIGHT_SITES_ACTIVATE_ = 630;
		private static int _RIGHT_SITES_DEACTIVATE_ = 631;

		private static int _RIGHT_PROFILES_ACCESS_ = 677;
		private static int _RIGHT_PROFILES_EDIT_ = 633;
		private static int _RIGHT_PROFILES_CREATE_ = 634;
		private static int _RIGHT_PROFILES_UPDATE_ = 635;
		private static int _RIGHT_PROFILES_DELETE_ = 636;
		private static int _RIGHT_PROFILES_ACTIVATE_ = 637;
		private static int _RIGHT_PROFILES_DEACTIVATE_ = 638;
		private static int _RIGHT_PROFILES_PERMISSIONS_ = 672;
		private static int _RIGHT_PROFILES_DATA_ = 684;

		private static int _RIGHT_PARAMS_SAGEID_ = 640;
		private static int _RIGHT_PARAMS_SECURE_ = 641;
		private static int _RIGHT_PARAMS_LDAP_ = 642;
		private static int _RIGHT_PARAMS_PASSWORD_ = 643;
		private static int _RIGHT_PARAMS_SAML_ = 666;
		private static int _RIGHT_PARAMS_DBL_AUTH_ = 693;
		private static int _RIGHT_PARAMS_ACTIVATION_ = 667;
		private static int _RIGHT_PARAMS_ELMNTSEC_ = 772;

		private static int _RIGHT_MYACCOUNT_ = 644;

		/// <summary>
		/// Static, so one instance is shared by every Rights object; it starts null, so readers
		/// must handle the case where it has not been assigned yet.
		/// </summary>
		private static XlDomains domains = null;

		/// <summary>
		/// Fixed table of account names, shared by all instances.
		/// </summary>
		private static string[] m_SrvcUser = {
			"SRVC_XRTCOM",
			"SRVC_XRTSIGN",
			"SRVC_SRA",
			"SRVC_RAPI",
			"SRVC_P5CWEB",
			"SRVC_P5COM",
			"SRVC_P5CAUT",
			"SRVC_XSMONITOR",
			"SRVC_BCPCOMM",
			"SRVC_COMSIGNAPI",
			"SRVC_SXA",
			"SRVC_SXT",
			"SRVC_BFL",
			"SRVC_XRTCOMADM",
			"SRVC_XRTSIGNADM",
			"SRVC_XRTSIGNCLI"
		};

		/// <summary>
		/// Process-wide switch, false by default; being public and static, any caller can change it
		/// for every request at once.
		/// </summary>
		public static bool Debug = false;

		/// <summary>
		/// Static holder whose fields live for the whole process and are shared by all requests.
		/// </summary>
		public static class CacheInfos
		{
			public static int dataversion = 0;                          // version de données à stocker
			/// <summary>
			/// Initial capacity of 20 is only a starting size; the Hashtable grows as entries are
			/// added. Being static, entries stay until removed or until the process ends.
			/// </summary>
			public static Hashtable hashUsers = new Hashtable(20);      // si des utilisateurs sont cachés, pas besoin de les récupérer
		}

		#region useful for answers
		/// <summary>
		/// Error block returned inside responses; a new instance reads as number 0 and an empty
		/// description until code fills them in.
		/// </summary>
		public class Erreur
		{
			public int number = 0;
			public string description = "";
		}
		#endregion

		#region GetProfileList
		/// <summary>
		/// One profile row in list and delete responses; type is an int here while the request
		/// classes carry the profile type as a string such as "0".
		/// </summary>
		public class Profile
		{
			public string name;
			public string description;
			public int type;
			public string lang;
			public string seclev;
			public string fedserver;
			public string fedtenant;
			public string fedsyncprofile;
			public bool active;
			public string lastactionuser;
		}

		//returns the list of profiles 
		public class RetourProfileList
		{
			/// <summary>
			/// Carries the outcome of the call; profiles holds the result rows.
			/// </summary>
			public Erreur error;
			public Profile[] profiles;
		}
		#endregion

		#region DeleteProfile
		/// <summary>
		/// Request naming the profiles to delete; the list itself is required, and the attribute
		/// receives 50 as the per-element limit quoted in its message.
		/// </summary>
		public class DeleteProfileReq
		{
			[Required]
			[EnsureElementMaxSize(50, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "[\"PRF1\",\"PRF2\"]", Required = true, Description = "Profiles array")]
			public List<string> profileslist { get; set; }
		}

		/// <summary>
		/// Same shape as the list response: an error block plus a profiles array.
		/// </summary>
		public class DeleteProfileRep
		{
			public Erreur error;
			public Profile[] profiles;
		}
		#endregion

		#region CreateProfile

		/// <summary>
		/// Checks that a value, once turned to text and upper-cased, is one of a fixed set of
		/// allowed strings.
		/// </summary>
		public class EnsureElementInListAttribute : ValidationAttribute
		{
			/// <summary>
			/// Kept as given by the constructor; entries must already be upper case, because only
			/// the incoming value is upper-cased before comparing.
			/// </summary>
			private readonly string[] _list;

			public EnsureElementInListAttribute(string[] list)
			{
				_list = list;
			}

			/// <summary>
			/// A null value passes, so optional fields may be left out; pairing with Required is
			/// what forces a value to be present.
			/// </summary>
			public override bool IsValid(object value)
			{
				if (value == null)
				{
					return true;
				}


				// The comparison is exact apart from case: "asc" becomes "ASC" and matches the
				// sort list, but " 0" with a leading space does not match "0" since nothing is
				// trimmed.
				return Array.Exists(_list, s => s.Equals(value.ToString().ToUpper()));
			}
		}

		/// <summary>
		/// One user entry in create and update requests; name must be 1 to 128 characters.
		/// </summary>
		public class UserIn
		{
			[DataMember]
			[Required]
			[StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "USER1", Required = true, Description = "Name, 128 characters max")]
			public string name { get; set; }
		}

		/// <summary>
		/// Body of a profile creation request. The property initializers give defaults for fields
		/// the caller leaves out.
		/// </summary>
		public class CreateProfileReq
		{
			/// <summary>
			/// Profile code, required, 1 to 50 characters.
			/// </summary>
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Name, 50 characters max")]
			public string code { get; set; }

			/// <summary>
			/// Defaults to an empty string, which satisfies the 50-character maximum.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "PRF1 DESCRIPTION", Required = false, Description = "Description, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string desc { get; set; } = "";


			/// <summary>
			/// Required, but the "0" initializer already satisfies Required whenever the caller
			/// leaves the field as initialized; only "0" to "3" pass the list check.
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementInList(new[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Profile type : '0' (default) for Generic, '1' for NT Group, '2' for LDAP Group, '3' for XRT Federation")]
			public string type { get; set; } = "0";

			/// <summary>
			/// No validation attribute, so a null or empty user list is accepted here.
			/// </summary>
			[DataMember]
			public List<UserIn> users { get; set; }

			/// <summary>
			/// Defaults to "9"; any value outside the six listed codes fails validation.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new[] { "7", "9", "10", "12", "16", "22" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "12", Required = false, Description = "Language for NT profile : '12' for French, '9' (default) for English, '10' for Spanish, '7' for German, '16' for Italian, '22' for Portuguese")]
			public string ntlang { get; set; } = "9";

			/// <summary>
			/// Only "0" or "2" pass; default "0".
			/// </summary>
			[DataMember]
			[EnsureElementInList(new[] { "0", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Security level for NT profile : '0' (default) for Standard user, '2' for Level-1 security administrator")]
			public string ntsec { get; set; } = "0";

			/// <summary>
			/// Defaults to "localhost"; limited to 50 characters.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "localhost", Required = false, Description = "XRT Federation server, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string fedserver { get; set; } = "localhost";

			/// <summary>
			/// No default, so it stays null when omitted; StringLength lets null through.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "WORKGROUP_SXA", Required = false, Description = "XRT Federation tenant, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string fedtenant { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "ADMINISTRATEURS", Required = false, Description = "XRT Federation SXA profile to synchronize, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string fedsyncprofile { get; set; }

			/// <summary>
			/// Has a maximum of 50 and no minimum, so an empty string passes.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "PRF2", Required = false, Description = "Profile from which you copy the rights, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at {1} characters long.")]
			public string copyrights { get; set; }

			/// <summary>
			/// Same allowed codes and default as ntlang.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "12", Required = false, Description = "Language for LDAP profile : '12' for French, '9' (default) for English, '10' for Spanish, '7' for German, '16' for Italian, '22' for Portuguese")]
			[EnsureElementInList(new[] { "7", "9", "10", "12", "16", "22" }, ErrorMessage = "Value for {0} is incorrect.")]
			public string ldaplang { get; set; } = "9";

			/// <summary>
			/// Same allowed values and default as ntsec.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Security level for LDAP profile : '0' (default) for Standard user, '2' for Level-1 security administrator")]
			[EnsureElementInList(new[] { "0", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			public string ldapsec { get; set; } = "0";
		}

		/// <summary>
		/// Only an error block comes back; success shows as the Erreur left at its defaults.
		/// </summary>
		public class CreateProfileRep
		{
			public Erreur error;
		}

		public class SyncProfileRep
		{
			public Erreur error;
		}
		#endregion

		#region ProfilesWorkgroupsList
		/// <summary>
		/// One workgroup with the profiles attached to it.
		/// </summary>
		public class Worgroup
		{
			public string name;
			public Profile[] profiles;
		}

		//returns the list of workgroups 
		public class ProfileWorkgroupListRep
		{
			/// <summary>
			/// Workgroups and their profiles, returned together with an error block.
			/// </summary>
			public List<Worgroup> workgroups;
			public Erreur error;
		}
		#endregion

		#region EditProfile
		/// <summary>
		/// Names the profile whose details are requested; code must be 1 to 50 characters.
		/// </summary>
		public class EditProfileReq
		{
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Name, 50 characters max")]
			public string code { get; set; }
		}

		/// <summary>
		/// Full details of one profile; type, languages and security levels come back as strings,
		/// in the same form the create request takes.
		/// </summary>
		public class EditProfileRep
		{
			public string code;
			public string desc;
			public string type;
			public bool active;
			public string lastactionuser;
			public List<User> users;
			public string ntlang;
			public string ntsec;
			public string ldaplang;
			public string ldapsec;
			public string fedserver;
			public string fedtenant;
			public string fedsyncprofile;
			public Erreur error;
		}
		#endregion

		#region RightsListProfile
		/// <summary>
		/// Names the profile whose rights are listed; code 1 to 50 characters.
		/// </summary>
		public class RightsListProfileReq
		{
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Name, 50 characters max")]
			public string code { get; set; }
		}

		/// <summary>
		/// rightslist is a single string rather than an array, returned together with the profile's
		/// code, description and type.
		/// </summary>
		public class RightsListProfileRep
		{
			public string rightslist;
			public string code;
			public string desc;
			public string type;
			public Erreur error;
		}
		#endregion

		#region UpdateRightsProfile

		/// <summary>
		/// Validates either a flat string array or a jagged array; any other type, including null,
		/// passes.
		/// </summary>
		public class EnsureElementSizeAttribute : ValidationAttribute
		{
			protected int _minSize;
			protected int _maxSize;

			public EnsureElementSizeAttribute(int minSize, int maxSize)
			{
				_minSize = minSize;
				_maxSize = maxSize;
			}

			public override bool IsValid(object value)
			{
				// For a flat array each element must be non-null, non-empty and between min and
				// max characters. With (3, 4): "600" passes, "60" and "60000" fail.
				string[] strList = value as string[];
				if (strList != null)
				{
					for (int i = 0; i < strList.Length; i++)
					{
						// The explicit empty check means zero-length strings fail even when min is
						// 0, so (0, 128) really allows 1 to 128 characters.
						if ((strList[i] == null) || (strList[i].Length == 0) || (strList[i].Length < _minSize) || (strList[i].Length > _maxSize))
						{
							return false;
						}
					}
				}
				// For a jagged array this checks how many entries each inner array holds, not the
				// length of its strings.
				string[][] strArray = value as string[][];
				if (strArray != null)
				{
					for (int i = 0; i < strArray.Length; i++)
					{
						if ((strArray[i].Length == 0) || (strArray[i].Length < _minSize) || (strArray[i].Length > _maxSize))
						{
							return false;
						}
					}
				}
				return true;
			}

			/// <summary>
			/// Fills {0} with the member name, {1} with min and {2} with max, which is why the
			/// messages on the properties use those three placeholders.
			/// </summary>
			public override string FormatErrorMessage(string name)
			{
				return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, _minSize, _maxSize);
			}
		}

		/// <summary>
		/// Checks the length of every string inside a jagged array; any other type, including null,
		/// passes.
		/// </summary>
		public class EnsureElementArraySizeAttribute : ValidationAttribute
		{
			protected int _minSize;
			protected int _maxSize;

			public EnsureElementArraySizeAttribute(int minSize, int maxSize)
			{
				_minSize = minSize;
				_maxSize = maxSize;
			}

			public override bool IsValid(object value)
			{
				string[][] strArray = value as string[][];
				if(strArray != null)
				{
					for (int i = 0; i < strArray.Length; i++)
					{
						// Each string must be non-empty and within min and max. With (3, 4):
						// [["611"]] passes, [["6110","61"]] fails on "61".
						for (int j = 0; j < strArray[i].Length; j++)
						{
							if ((strArray[i][j].Length == 0) || (strArray[i][j].Length < _minSize) || (strArray[i][j].Length > _maxSize))
							{
								return false;
							}
						}
					}
				}
				return true;
			}

			public override string FormatErrorMessage(string name)
			{
				// Same placeholder layout as EnsureElementSizeAttribute: name, then min, then max.
				return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, _minSize, _maxSize);
			}
		}

		/// <summary>
		/// Body of a request that replaces a profile's rights; code names the profile.
		/// </summary>
		public class UpdateRightsProfileReq
		{
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Name, 50 characters max")]
			public string code { get; set; }

			/// <summary>
			/// Jagged array of right codes, each code 3 to 4 characters.
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementArraySize(3, 4, ErrorMessage = "The elements of '{0}' must be not empty and between {1} and {2} characters long.")]
			[SwaggerWcfProperty(Example = "[[\"611\"]]", Required = true, Description = "Rights array")]
			public string[][] rights { get; set; }

			/// <summary>
			/// Flat array of product codes, each 3 to 4 characters, as in the example "600".
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementSize(3, 4, ErrorMessage = "The elements of '{0}' must be not empty and between {1} and {2} characters long.")]
			[SwaggerWcfProperty(Example = "[\"600\"]", Required = true, Description = "Products array")]
			public string[] product { get; set; }
		}

		/// <summary>
		/// Only an error block is returned.
		/// </summary>
		public class UpdateRightsProfileRep
		{
			public Erreur error;
		}
		#endregion

		#region UpdateProfile
		/// <summary>
		/// Body of a profile update. Unlike creation, only fedserver has a default, so other
		/// omitted fields stay null; null passes the list checks and StringLength.
		/// </summary>
		public class UpdateProfileReq
		{
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Name, 50 characters max")]
			public string code { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "PRF1 DESCRIPTION", Required = false, Description = "Description, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string desc { get; set; }

			/// <summary>
			/// No validation attribute; a null list means no users were sent.
			/// </summary>
			[DataMember]
			public List<UserIn> users { get; set; }

			/// <summary>
			/// Null passes when the caller omits it; otherwise one of the six listed codes.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new[] { "7", "9", "10", "12", "16", "22" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "12", Required = false, Description = "Language for NT profile : '12' for French, '9' for English, '10' for Spanish, '7' for German, '16' for Italian, '22' for Portuguese")]
			public string ntlang { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Security level for NT profile : '0' for Standard user, '2' for Level-1 security administrator")]
			[EnsureElementInList(new[] { "0", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			public string ntsec { get; set; }

			/// <summary>
			/// Defaults to "localhost" even when the caller omits it, unlike the other optional
			/// fields here.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "localhost", Required = false, Description = "XRT Federation server, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string fedserver { get; set; } = "localhost";

			[DataMember]
			[SwaggerWcfProperty(Example = "12", Required = false, Description = "Language for LDAP profile : '12' for French, '9' for English, '10' for Spanish, '7' for German, '16' for Italian, '22' for Portuguese")]
			[EnsureElementInList(new[] { "7", "9", "10", "12", "16", "22" }, ErrorMessage = "Value for {0} is incorrect.")]
			public string ldaplang { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Security level for LDAP profile : '0' for Standard user, '2' for Level-1 security administrator")]
			[EnsureElementInList(new[] { "0", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			public string ldapsec { get; set; }
		}

		public class UpdateProfileRep
		{
			public Erreur error;
		}
		#endregion

		#region ActivateProfile
		/// <summary>
		/// Profiles to activate; the list is required and each element gets the 50-character limit.
		/// </summary>
		public class ActivateProfileReq
		{
			[DataMember]
			[Required]
			[EnsureElementMaxSize(50, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "[\"PRF1\",\"PRF2\"]", Required = true, Description = "Profiles array")]
			public List<string> profileslist { get; set; }
		}

		/// <summary>
		/// Only an error block is returned.
		/// </summary>
		public class ActivateProfileRep
		{
			public Erreur error;
		}
		#endregion

		#region DeactivateProfile

		/// <summary>
		/// Same shape and limits as the activation request.
		/// </summary>
		public class DeactivateProfileReq
		{
			[DataMember]
			[Required]
			[EnsureElementMaxSize(50, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "[\"PRF1\",\"PRF2\"]", Required = true, Description = "Profiles array")]
			public List<string> profileslist { get; set; }
		}

		/// <summary>
		/// Only an error block is returned.
		/// </summary>
		public class DeactivateProfileRep
		{
			public Erreur error;
		}
		#endregion

		#region ProfileDataList

		/// <summary>
		/// Paged, sorted query for the data values linked to one profile.
		/// </summary>
		public class ProfileDataListReq
		{
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Profile code, 50 characters max")]
			public string profile { get; set; }

			/// <summary>
			/// Upper-casing in the validator lets "origin" pass, but the property keeps the casing
			/// the caller sent.
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementInList(new[] { "ORIGIN", "ENTITY", "BANK", "ACCOUNT", "CURRENCY" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "ORIGIN", Required = true, Description = "Data type")]
			public string type { get; set; }

			/// <summary>
			/// Optional filter text, at most 128 characters.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Exact or partial bank")]
			[StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string bank { get; set; }

			/// <summary>
			/// Optional filter text, at most 34 characters.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "00001", Required = false, Description = "Exact or partial local account number")]
			[StringLength(34, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string account { get; set; }

			/// <summary>
			/// Defaults to "ASC"; "asc" and "desc" also pass because the validator upper-cases
			/// first.
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementInList(new[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sorting order : ASC, DESC (default)")]
			public string sortOrder { get; set; } = "ASC";

			/// <summary>
			/// Required, and must be one of the same five names used for type.
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementInList(new[] { "ORIGIN", "ENTITY", "BANK", "ACCOUNT", "CURRENCY" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "ORIGIN", Required = true, Description = "Column to sort")]
			public string sortedColumn { get; set; }

			/// <summary>
			/// Page size from 1 to 1000, default 1000; 0 or a negative value fails Range.
			/// </summary>
			[DataMember]
			[Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfProperty(Example = "100", Required = false, Description = "Page number : from 1 to 1000 (default)")]
			public int pageSize { get; set; } = 1000;

			/// <summary>
			/// Page index starts at 1; 0 fails Range, and the highest accepted page is 100000.
			/// </summary>
			[DataMember]
			[Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
			public int currentPage { get; set; } = 1;

			/// <summary>
			/// False unless sent, so the count is not requested by default.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "true", Required = false, Description = "Get data count : true or false (default)")]
			public bool bGetCount { get; set; }

			/// <summary>
			/// False unless sent, so selected values are not requested by default.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "true", Required = false, Description = "Get selected data : true or false (default)")]
			public bool bGetSelectedData { get; set; }
		}

		/// <summary>
		/// data is filled with the page of rows, totalRecords with the count and selecteddata with
		/// the chosen values.
		/// </summary>
		public class ProfileDataListRep
		{
			public Erreur error;
			public List<UMAPIProfile.Data> data;
			public int totalRecords;
			public List<string> selecteddata;
		}
		#endregion

		#region ProfileDataListUpdate
		/// <summary>
		/// Replaces the disallowed values of one data type for one profile.
		/// </summary>
		public class ProfileDataListUpdateReq
		{
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "PRF1", Required = true, Description = "Profile code, 50 characters max")]
			public string profile { get; set; }

			[DataMember]
			[Required]
			[EnsureElementInList(new[] { "ORIGIN", "ENTITY", "BANK", "ACCOUNT", "CURRENCY" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "ORIGIN", Required = true, Description = "Data type")]
			public string type { get; set; }

			/// <summary>
			/// Although min is 0, the validator still rejects empty strings, so each value must be
			/// 1 to 128 characters.
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementSize(0, 128, ErrorMessage = "The elements of '{0}' must be not empty and between {1} and {2} characters long.")]
			[SwaggerWcfProperty(Example = new[] { "SXA", "X3" }, Required = true, Description = "Disallowed values for the given data type")]
			public string[] disallowedvalues { get; set; }
		}

		/// <summary>
		/// Only an error block is returned.
		/// </summary>
		public class ProfileDataListUpdateRep
		{
			public Erreur error;
		}
		#endregion

		#region ProfilDomainGroups
		/// <summary>
		/// Group names found in the requested domain, plus an error block.
		/// </summary>
		public class ProfilDomainGroupsRep
		{
			public Erreur error;
			public List<string> domain_groups;
		}

		public class ProfilDomainGroupsReq
		{
			/// <summary>
			/// Not Required, so a null group type passes validation; any value sent must be NT or
			/// LDAP in any case.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new[] { "NT", "LDAP" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "NT", Required = true, Description = "group type : NT or LDAP")]
			public string grptype { get; set; }

			/// <summary>
			/// Domain name, required, 1 to 128 characters.
			/// </summary>
			[DataMember]
			[Required]
			[StringLength(128, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "EXAMPLEDOMAIN", Required = true, Description = "Domain, 128 characters max")]
			public string domain { get; set; }

		}
		#endregion

		#region Site Management
		/// <summary>
		/// One site row; type is an int, while the site request carries it as a string.
		/// </summary>
		public class Site
		{
			public string name;
			public string description;
			public int type;
			public bool active;
			public string lastactionuser;
		}
		#endregion

		#region GetSiteList
		/// <summary>
		/// Site list response: an error block and the sites array.
		/// </summary>
		public class RetourSiteList
		{
			public Erreur error;
			public Site[] sites;
		}
		#endregion
		#region DeleteSite
		/// <summary>
		/// Sites to delete; the list is required and each element gets the 50-character limit.
		/// </summary>
		public class DeleteSiteReq
		{
			[DataMember]
			[Required]
			[EnsureElementMaxSize(50, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "[\"SITE1\",\"SITE2\"]", Required = true, Description = "Sites array")]
			public List<string> siteslist { get; set; }
		}

		/// <summary>
		/// Same shape as the site list response.
		/// </summary>
		public class DeleteSiteRep
		{
			public Erreur error;
			public Site[] sites;
		}
		#endregion

		#region CreateSite
		/// <summary>
		/// Body of a site creation request, patterned on profile creation but with fewer fields.
		/// </summary>
		public class CreateSiteReq
		{
			[DataMember]
			[Required]
			[StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
			[SwaggerWcfProperty(Example = "SIT1", Required = true, Description = "Name, 50 characters max")]
			public string code { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "SIT1 DESCRIPTION", Required = false, Description = "Description, 50 characters max")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string desc { get; set; } = "";


			/// <summary>
			/// Only "0", "1" and "2" are accepted, one fewer than the profile type list.
			/// </summary>
			[DataMember]
			[Required]
			[EnsureElementInList(new[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Site type : '0' (default) for Generic, '1' for NT Group, '2' for LDAP group")]
			public string type { get; set; } = "0";

			/// <summary>
			/// No validation attribute, so null or empty user lists are accepted.
			/// </summary>
			[DataMember]
			public List<UserIn> users { get; set; }

		}
		#endregion



	}
}
