/*
 * Declares the WCF data contracts that the BCPADMIN endpoints exchange: session, connection,
 * calendar, exit, forecast-list, contract-selection and message lists going out, and session,
 * connection, calendar, exit and save/delete requests coming in. Each response type derives from
 * ErrorRep, so every reply carries the same error slot next to its payload. Request types carry
 * DataAnnotations and SwaggerWcf attributes, so one declaration drives both input validation and
 * the published API description. Response types carry no validation attributes; they are filled by
 * the service and only serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
	/// <summary>
	/// Base for every *Rep type in this namespace; the inherited error member is serialized
	/// alongside the list fields of each derived reply.
	/// </summary>
	[DataContract]
	public class ErrorRep
	{
		[DataMember]
		public TRANSPORT.Erreur error { get; set; }
	}

	/// <summary>
	/// Flat row for one session; the indexed fields from0..to6 and ferie0..ferie6 form seven
	/// parallel slots, where slot N is described by fromN, toN and ferieN together.
	/// </summary>
	[DataContract]
	public class SessionItem
	{
		/* maps with TRANSPORT.SessionDescriptor */
		// programming
		[DataMember] // key
		public string alias { get; set; }
		[DataMember]
		public string last { get; set; }
		[DataMember]
		public string next { get; set; }
		[DataMember]
		public string label { get; set; }
		[DataMember]
		public bool usecmcnx { get; set; }
		[DataMember]
		public bool deferred { get; set; }
		[DataMember]
		public int preexitcount { get; set; }
		[DataMember]
		public int postexitcount { get; set; }
		[DataMember]
		public int cnxcount { get; set; }

		// calendar
		[DataMember]
		public string from0 { get; set; }
		[DataMember]
		public string to0 { get; set; }
		[DataMember]
		public string from1 { get; set; }
		[DataMember]
		public string to1 { get; set; }
		[DataMember]
		public string from2 { get; set; }
		[DataMember]
		public string to2 { get; set; }
		[DataMember]
		public string from3 { get; set; }
		[DataMember]
		public string to3 { get; set; }
		[DataMember]
		public string from4 { get; set; }
		[DataMember]
		public string to4 { get; set; }
		[DataMember]
		public string from5 { get; set; }
		[DataMember]
		public string to5 { get; set; }
		[DataMember]
		public string from6 { get; set; }
		[DataMember]
		public string to6 { get; set; }
		/// <summary>
		/// ferieN belongs to the same index N as fromN/toN above, so adding or removing a day means
		/// touching all three families together.
		/// </summary>
		[DataMember]
		public bool ferie0 { get; set; }
		[DataMember]
		public bool ferie1 { get; set; }
		[DataMember]
		public bool ferie2 { get; set; }
		[DataMember]
		public bool ferie3 { get; set; }
		[DataMember]
		public bool ferie4 { get; set; }
		[DataMember]
		public bool ferie5 { get; set; }
		[DataMember]
		public bool ferie6 { get; set; }
	}

	/// <summary>
	/// tenants and list are independent collections in one reply; list order is whatever the
	/// service builds, since nothing here sorts it.
	/// </summary>
	[DataContract]
	public class SessionListRep : ErrorRep
	{
		[DataMember]
		public List<string> tenants { get; set; }

		[DataMember]
		public List<SessionItem> list { get; set; }
	}

	[DataContract]
	public class ForecastListsReq
	{
		/// <summary>
		/// RegularExpressionAttribute must match the whole value, so 1 to 50 characters of anything
		/// but a line break pass; a null or empty tenant is accepted by this attribute, and
		/// Required = true here only affects the Swagger description because no [Required]
		/// attribute is present.
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = "WORKGROUP", Required = true, Description = "Workgroup code.")]
		[RegularExpression(@"^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string tenant { get; set; }
	}

	[DataContract]
	public class CodeDescription
	{
		[DataMember]
		public string code { get; set; }
		[DataMember]
		public string description { get; set; }
	}

	/// <summary>
	/// Both lists reuse CodeDescription, so each flow or budget is a code with its display text.
	/// </summary>
	[DataContract]
	public class ForecastListsRep : ErrorRep
	{
		[DataMember]
		public List<CodeDescription> flows { get; set; }
		[DataMember]
		public List<CodeDescription> budgets { get; set; }
	}
	/// <summary>
	/// Flat row for one connection, sharing the seven-slot from/to/ferie layout of SessionItem plus
	/// groups for renaming, upload, download and an explicit daysoff array.
	/// </summary>
	[DataContract]
	public class ConnectionItem
	{
		/* maps with TRANSPORT.Connexion */
		// programming
		[DataMember] // key
		public string alias { get; set; }
		[DataMember]
		public string label { get; set; }
		[DataMember]
		public string partner { get; set; }
		[DataMember]
		public string protocol { get; set; }
		[DataMember]
		public string service { get; set; }
		[DataMember]
		public string client { get; set; }
		[DataMember]
		public string option { get; set; }
		[DataMember]
		public string extref { get; set; }

		// calendar
		[DataMember]
		public string from0 { get; set; }
		[DataMember]
		public string to0 { get; set; }
		[DataMember]
		public string from1 { get; set; }
		[DataMember]
		public string to1 { get; set; }
		[DataMember]
		public string from2 { get; set; }
		[DataMember]
		public string to2 { get; set; }
		[DataMember]
		public string from3 { get; set; }
		[DataMember]
		public string to3 { get; set; }
		[DataMember]
		public string from4 { get; set; }
		[DataMember]
		public string to4 { get; set; }
		[DataMember]
		public string from5 { get; set; }
		[DataMember]
		public string to5 { get; set; }
		[DataMember]
		public string from6 { get; set; }
		[DataMember]
		public string to6 { get; set; }
		[DataMember]
		public bool ferie0 { get; set; }
		[DataMember]
		public bool ferie1 { get; set; }
		[DataMember]
		public bool ferie2 { get; set; }
		[DataMember]
		public bool ferie3 { get; set; }
		[DataMember]
		public bool ferie4 { get; set; }
		[DataMember]
		public bool ferie5 { get; set; }
		[DataMember]
		public bool ferie6 { get; set; }

		// rename
		[DataMember]
		public bool rename { get; set; }
		[DataMember]
		public string newname { get; set; }

		// generic files options
		[DataMember]
		public string filename { get; set; }

		// upload option
		[DataMember]
		public bool recv { get; set; }
		[DataMember]
		public string codeflow { get; set; }
		[DataMember]
		public string codebudget { get; set; }
		[DataMember]
		public string tenant { get; set; }

		// download option
		[DataMember]
		public bool watch { get; set; }
		[DataMember]
		public string folder { get; set; }
		[DataMember]
		public bool subfolders { get; set; }
		[DataMember]
		public bool duplicates { get; set; }
		[DataMember]
		public bool delfile { get; set; }


		// days off
		[DataMember]
		public string[] daysoff { get; set; }
	}

	[DataContract]
	public class ConnectionListRep : ErrorRep
	{
		[DataMember]
		public List<ConnectionItem> list { get; set; }
	}

	[DataContract]
	public class ConnectionListReq
	{
		/// <summary>
		/// [Required] rejects null or empty, and the regex must cover the whole value: "SESS1"
		/// passes, "sess1" fails on lowercase and "SESSION12" fails at nine characters.
		/// </summary>
		[Required]
		[DataMember]
		[SwaggerWcfProperty(Example = "SESS1", Required = true, Description = "Session alias")]
		[RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string session { get; set; }
	}

	[DataContract]
	public class ContractSelectionClientItem
	{
		//maps with TRANSPORT.ContractSelectionListRep.Cle
		[DataMember]
		public string code { get; set; }
		[DataMember]
		public string intern { get; set; }
		[DataMember]
		public string real { get; set; }
	}

	[DataContract]
	public class ContractSelectionServiceItem
	{
		//maps with TRANSPORT.ContractSelectionListRep.Service
		[DataMember]
		public string code { get; set; }
		[DataMember]
		public List<ContractSelectionClientItem> clients { get; set; }
	}

	[DataContract]
	public class ContractSelectionProtocolItem
	{
		[DataMember]
		public string code { get; set; }
		[DataMember]
		public List<ContractSelectionServiceItem> services { get; set; }
	}

	/// <summary>
	/// Root of a four-level tree: partner, then its protocols, then each protocol's services, then
	/// each service's clients, each level identified by its code.
	/// </summary>
	[DataContract]
	public class ContractSelectionPartnerItem
	{
		[DataMember]
		public string code { get; set; }
		[DataMember]
		public List<ContractSelectionProtocolItem> protocols { get; set; }
	}

	/// <summary>
	/// The reply holds the whole tree, so a consumer walks list -&gt; protocols -&gt; services
	/// -&gt; clients rather than reading flat rows.
	/// </summary>
	[DataContract]
	public class ContractSelectionListRep : ErrorRep
	{
		[DataMember]
		public List<ContractSelectionPartnerItem> list { get; set; }
	}

	[DataContract]
	public class SessionCalendarListReq
	{
		[DataMember]
		[SwaggerWcfProperty(Example = "SESS1", Required = true, Description = "Session alias")]
		[Required]
		[RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string session { get; set; }

		/// <summary>
		/// Optional: without [Required], a null or empty connection passes, while a non-empty one
		/// must be 1 to 8 uppercase letters or digits.
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = "CNX1", Required = false, Description = "Connection alias")]
		[RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string connection { get; set; }
	}

	[DataContract]
	public class SessionCalendarListRep : ErrorRep
	{
		[DataMember]
		public List<TRANSPORT.Calendar> list { get; set; }
	}

	/// <summary>
	/// iid is carried here as in SessionExitItem; pre and post are separate flags, so one action
	/// can be marked for both.
	/// </summary>
	[DataContract]
	public class SessionActionItem
	{
		[DataMember]
		public string type { get; set; }
		[DataMember]
		public string code { get; set; }
		[DataMember]
		public string label { get; set; }
		[DataMember]
		public bool pre { get; set; }
		[DataMember]
		public bool post { get; set; }
		[DataMember]
		public int iid { get; set; }
	}

	[DataContract]
	public class SessionExitItem
	{
		[DataMember]
		public string code { get; set; }

		[DataMember]
		public string label { get; set; }

		[DataMember]
		public string domain { get; set; }

		[DataMember]
		public string type { get; set; }

		[DataMember]
		public int iid { get; set; } // distinct key, same exit can be specified several times in an exit list
	}

	/// <summary>
	/// Pre and post exits come back as two separate lists, with actions and domains as the choices
	/// a client can pick from.
	/// </summary>
	[DataContract]
	public class SessionExitListRep : ErrorRep
	{
		[DataMember]
		public List<SessionExitItem> listpre { get; set; }

		[DataMember]
		public List<SessionExitItem> listpost { get; set; }

		[DataMember]
		public List<SessionActionItem> actions { get; set; }

		[DataMember]
		public List<string> domains { get; set; }
	}

	[DataContract]
	public class SessionExitListReq
	{
		[DataMember]
		[SwaggerWcfProperty(Example = "SESS1", Required = false, Description = "Session alias")]
		[RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string session { get; set; }
	}

	[DataContract]
	public class SaveSessionExitItem
	{
		/// <summary>
		/// EnsureElementInList limits type to the seven listed strings, so a new exit type needs a
		/// matching entry here.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "cmd", Required = true, Description = "Exit type")]
		[EnsureElementInList(new string[] { "cmd", "bfl", "print", "email", "intf", "psr", "unknown" }, ErrorMessage = "Value for {0} is incorrect.")]
		public string type { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "Libellé", Required = false, Description = "Exit label")]
		[StringLength(80, ErrorMessage = "Value is not allowed or number of characters greater than the maximum size for attribute '{0}'.")]
		public string label { get; set; }

		/// <summary>
		/// Whole value must be 1 to 51 characters of uppercase letters, digits, underscore or
		/// space; "EXIT1" passes, "exit1" does not.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "EXIT1", Required = true, Description = "Exit code")]
		[RegularExpression(@"^[A-Z0-9_ ]{1,51}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string code { get; set; }

		/// <summary>
		/// Accepts 1 to 15 characters of letters, digits and the listed punctuation; "MACHINE1"
		/// passes, while a dot-free name of 16 characters or one containing a space fails.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "MACHINE1", Required = true, Description = "Domain")]
		[RegularExpression(@"^[A-Za-z\d_!@#$%^()\-'{}\.~]{1,15}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string domain { get; set; }

		/// <summary>
		/// Distinguishes repeated uses of the same exit code, as SessionExitItem notes; as a
		/// non-nullable int it always has a value, 0 when omitted.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = 32, Required = true, Description = "Exit info")]
		public int iid { get; set; }
	}
	
	/// <summary>
	/// Full session definition to store: identity and flags, seven from/to/ferie slots, extra days
	/// off, pre and post exit lists and the connections attached to the session.
	/// </summary>
	[DataContract]
	public class SessionSaveReq
	{
		[DataMember]
		[SwaggerWcfProperty(Example = "SESS1", Required = false, Description = "Session alias")]
		[RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string session { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "Libellé", Required = false, Description = "Session label")]
		[StringLength(30, ErrorMessage = "Value is not allowed or number of characters greater than the maximum size for attribute '{0}'.")]
		public string label { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Use CMConnec")]
		public bool usecmcnx { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Deferred")]
		public bool deferred { get; set; }

		// calendar
		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session launch hour day 0")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string from0 { get; set; }

		/// <summary>
		/// Like from0 above, each hour field must be exactly four digits when given, so "0830"
		/// passes and "830" or "08:30" fail; null or empty passes because
		/// RegularExpressionAttribute skips them.
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session end hour day 0")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string to0 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Day off 0")]
		public bool ferie0 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session launch hour day 1")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string from1 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session end hour day 1")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string to1 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Day off 1")]
		public bool ferie1 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session launch hour day 2")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string from2 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session end hour day 2")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string to2 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Day off 2")]
		public bool ferie2 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session launch hour day 3")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string from3 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session end hour day 3")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string to3 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Day off 3")]
		public bool ferie3 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session launch hour day 4")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string from4 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session end hour day 4")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string to4 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Day off 4")]
		public bool ferie4 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session launch hour day 5")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string from5 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session end hour day 5")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string to5 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Day off 5")]
		public bool ferie5 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session launch hour day 6")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string from6 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = "0000", Required = false, Description = "Session end hour day 6")]
		[RegularExpression(@"^\d{4}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		public string to6 { get; set; }

		[DataMember]
		[SwaggerWcfProperty(Example = true, Required = false, Description = "Day off 6")]
		public bool ferie6 { get; set; }

		/// <summary>
		/// Each entry is checked only for the shape NNNN-NN-NN, so a string like "2024-13-45" still
		/// passes; the 100 argument is the limit the error message refers to as the maximum number
		/// of items.
		/// </summary>
		[DataMember]
		[SwaggerWcfProperty(Example = new string[] { "2024-03-12", "2024-10-09" }, Required = false, Description = "List of days off to save")]
		[EnsureElementRegularExpression(@"^\d{4}-\d{2}-\d{2}$", 100 ,ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
		public string[] daysoff { get; set; }

		[DataMember]
		public List<SaveSessionExitItem> exitsPost { get; set; }

		[DataMember]
		public List<SaveSessionExitItem> exitsPre { get; set; }

		[DataMember]
		public List<ConnectionItem> cnxs { get; set;}
	}


	/// <summary>
	/// Every alias must match ^[A-Z0-9]{1,8}$ and [Required] rejects a null array; 1000 is the item
	/// limit passed to the attribute.
	/// </summary>
	[DataContract]
	public class SessionDeleteReq
	{
		[DataMember]
		[SwaggerWcfProperty(Example = new string[] { "SESS1", "SESS2" }, Required = true, Description = "Session alias")]
		[EnsureElementRegularExpressionAttribute("^[A-Z0-9]{1,8}$", 1000 ,ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
		[Required]
		public string[] sessions { get; set; }
	}

	/// <summary>
	/// Mail template row: to and cc are single strings and attachments a list of strings, exactly
	/// as the service fills them.
	/// </summary>
	[DataContract]
	public class MessageItem
	{
		[DataMember]
		public string alias { get; set; }

		[DataMember]
		public string label { get; set; }

		[DataMember]
		public string subject { get; set; }

		[DataMember]
		public string body { get; set; }

		[DataMember]
		public string to { get; set; }

		[DataMember]
		public string cc { get; set; }

		[DataMember]
		public string server { get; set; }

		[DataMember]
		public List<string> attachments { get; set; }
	}

	/// <summary>
	/// Same pattern as the other list replies: error slot from ErrorRep plus the rows.
	/// </summary>
	[DataContract]
	public class MessageListRep : ErrorRep
	{
		[DataMember]
		public List<MessageItem> list { get; set; }
	}
}
