/*
 * Declares the WCF data contracts for history listing, log filter lists, history deletion, purge
 * settings, a status reply and password policy, plus a validation attribute for lists of strings.
 * Request classes carry DataAnnotations rules (Required, Range, EnsureElementInList) that bound
 * what a client may send, and SwaggerWcf metadata that documents each field. Reply classes extend
 * ErrorRep and add their payload fields. The custom attribute at the end checks both the list and
 * the length of each of its strings.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using SwaggerWcf.Attributes;
using System.Globalization;
using System.Linq;
using System.Web;
using Sage.SCDTSCommonLib;

namespace TorsaTo.PDSADMIN
{
	[DataContract]
	public class HstListReq
	{
		/// <summary>
		/// Only the nine listed column names pass EnsureElementInList; the property initializer
		/// sets "ID".
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = "ID", Required = false, Description = "Sorted column : ID (default), DATE, TYPE, USER, APPLICATION, INFOS, MACHINE, CMD, REFERENCE")]
		[EnsureElementInList(new string[] { "ID", "DATE", "TYPE", "USER", "APPLICATION", "INFOS", "MACHINE", "CMD", "REFERENCE" }, ErrorMessage = "Value for {0} is incorrect.")]
		public string sortedColumn { get; set; } = "ID";

		/// <summary>
		/// The property initializer sets "DESC", and EnsureElementInList accepts only "ASC" or
		/// "DESC".
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
		[EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
		public string sortOrder { get; set; } = "DESC";

		/// <summary>
		/// Range is inclusive, so 1 and 1000 both pass while 0 or 1001 fail.
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
		[Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
		public int pageSize { get; set; } = 1000;

		/// <summary>
		/// Inclusive bounds of 1 to 100000; the initializer starts at the first page.
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
		[Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
		public int currentPage { get; set; } = 1;

		[DataMember]
		[SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
		public bool bGetCount { get; set; } = false;

		[DataMember]
		[SwaggerWcfProperty(Required = false, Description = "Data filter")]
		public HstListFilter filter { get; set; }
	}

	[DataContract]
	public class HstInfo
	{
		[DataMember]
		public string id { get; set; }

		[DataMember]
		public string datecrea { get; set; }

		[DataMember]
		public string command { get; set; }
		
		[DataMember]
		public string reference { get; set; }
		
		[DataMember]
		public string type { get; set; }
		
		[DataMember]
		public string user { get; set; }

		[DataMember]
		public string machine { get; set; }

		[DataMember]
		public string application { get; set; }

		[DataMember]
		public string infos { get; set; }
	}

	public class HstListRep : ErrorRep
	{
		[DataMember]
		public List<HstInfo> list { get; set; }

		[DataMember]
		public int totalRecords { get; set; }
	}

	public class HstLogFiltersRep : ErrorRep
	{
		[DataMember]
		public List<string> users { get; set; }

		[DataMember]
		public List<string> machines { get; set; }

		[DataMember]
		public List<string> apps { get; set; }
	}

	[DataContract]
	public class DeleteHistoryListReq
	{
		/// <summary>
		/// On a non-string value, Required only rejects null, so an empty id list still passes.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = 1, Required = true, Description = "History id list")]
		public List<int> ids { get; set; }
	}

	[DataContract]
	public class PurgeParamReq
	{
		/// <summary>
		/// Only "log" or "hst" pass; "history" from the description would be rejected.
		/// </summary>
		[DataMember]
		[Required]
		[EnsureElementInList(new string[] { "log", "hst" }, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "log", Required = true, Description = "Purge parameter type (log, history).")]
		public string type { get; set; }
	}

	public class PurgeParamRep : ErrorRep
	{
		[DataMember]
		public int nbDaysToKeep { get; set; }
	}

	[DataContract]
	public class SavePurgeParamReq
	{
		[DataMember]
		[Required]
		[EnsureElementInList(new string[] { "log", "hst" }, ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "log", Required = true, Description = "Purge parameter type (log, history).")]
		public string type { get; set; }

		/// <summary>
		/// Range accepts any whole number from -1 through 365 inclusive.
		/// </summary>
		[DataMember]
		[Required]
		[Range(-1, 365, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
		[SwaggerWcfProperty(Example = 10, Required = true, Description = "Purge parameter: number of days to keep")]
		public int nbDaysToKeep {get; set; }
	}

	public class SSStateRep : ErrorRep
	{
		[DataMember]
		public string status { get; set; }
	}

	public class PasswordPolicyRep : ErrorRep
	{
		[DataMember]
		public bool usescspolicy { get; set; }

		[DataMember]
		public int minlength { get; set; }

		[DataMember]
		public int mincapletters { get; set; }

		[DataMember]
		public int mindigits { get; set; }
	}

	[DataContract]
	public class SavePasswordPolicyReq
	{
		/// <summary>
		/// A plain bool is never null, so Required always passes here whatever the client sends.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = true, Required = true, Description = "Use SCS password policy")]
		public bool usescspolicy { get; set; }
	}

	/// <summary>
	/// Validates a List&lt;string&gt; by rejecting null, an empty list, or any element whose length
	/// is zero or above the size given to the constructor.
	/// </summary>
	public class EnsureElementMaxSizeAttribute : ValidationAttribute
	{
		private readonly int _maxSize;

		public EnsureElementMaxSizeAttribute(int maxSize)
		{
			_maxSize = maxSize;
		}

		public override bool IsValid(object value)
		{
			if (value == null) { return false; }
			List<string> elements = value as List<string>;
			// An empty list fails. Each element must then have a length from 1 to _maxSize; with
			// maxSize 5, "abc" passes while "" and "abcdef" fail.
			if (elements.Count == 0) { return false; }
			for(int i=0;i<elements.Count;i++)
			{
				if(elements[i].Length == 0 || elements[i].Length > _maxSize) { return false; }
			}
			return true;
		}

		public override string FormatErrorMessage(string name)
		{
			// The field name fills {0} and the maximum size fills {1} in the ErrorMessage set
			// where the attribute is applied.
			return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, _maxSize);
		}
	}
}
