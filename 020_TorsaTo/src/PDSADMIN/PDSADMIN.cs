/*
 * Defines the request and response data shapes for a signature-contract administration service.
 * The areas covered are notification periods, contract settings (read, save and copy), workflow
 * and forecast lists, counts of files to sign, group checks, and signer and preparation rules.
 * Request classes carry DataAnnotations validation rules and SwaggerWcf documentation metadata,
 * while response classes derive from ErrorRep and add their payload. Most requests repeat the same
 * contract identity (sigint, partner, protocol, service, client), but each class marks different
 * members as required. The save requests inherit from their read request, so the identity rules
 * for reading and writing stay the same.
 */
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.PDSADMIN
{
	#region Classes non spécifiques à une requête

	// Classe des paramètres d'entrée de requête
	public class PeriodListReq
	{
		/// <summary>
		/// A bool always has a value, so Required cannot reject it, and an omitted sigint is
		/// deserialized as false. The CopyCntrSettings descriptions contrast internal signature
		/// settings with real signature settings, and this flag picks between those two sets.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
		public bool sigint { get; set; }

		/// <summary>
		/// Accepts 1 to 8 ASCII letters, digits or underscores. For example, "BNP" passes, "BNP-FR"
		/// fails on the hyphen, and a nine-character code fails on length.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
		public string partner { get; set; }

		/// <summary>
		/// Required here, unlike the same member in CntrSettingsReq. The value must also pass
		/// EnsureElementInProtocolList. In every ErrorMessage, "{0}" is replaced by the property
		/// name when the message is formatted.
		/// </summary>
		[DataMember]
		[Required]
		[EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
		public string protocol { get; set; }

		/// <summary>
		/// Same character set as partner, but up to 128 characters long.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }

		/// <summary>
		/// "." matches any character except a line break, so spaces and punctuation are allowed
		/// here, unlike in partner. The length must still be 1 to 8: "CLIENT" passes and "CLIENT
		/// 01" (nine characters) fails.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
		public string client { get; set; }       
	}

	// Structure de description d'un item de réponse de la requête PeriodList
	public class NotificationPeriodItem
	{
		/// <summary>
		/// Used both in PeriodListRep and in SavePeriodListReq, so a list that has been read can be
		/// sent back to the save request unchanged. The item has no validation attributes, so its
		/// values reach the service without any check defined here.
		/// </summary>
		public string from { get; set; }
		public int interval { get; set; }
		public bool loopmode { get; set; }
		public List<string> s1list { get; set; }
		public List<string> s2list { get; set; }
	}

	// Classe des paramètres de réponse de requête
	public class PeriodListRep : ErrorRep
	{
		public List<NotificationPeriodItem> list { get; set; }
	}

	#endregion

	#region Classes spécifiques à SavePeriodList

	// Classe des paramètres d'entrée de requête
	public class SavePeriodListReq : PeriodListReq
	{
		/// <summary>
		/// Required rejects only a null list; an empty list passes. The inherited contract identity
		/// members keep all the rules they have in PeriodListReq.
		/// </summary>
		[DataMember]
		[Required]
		public List<NotificationPeriodItem> list { get; set; }
	}

	#endregion

	#region Classes non spécifiques à une requête

	// Classe des paramètres d'entrée de requête
	public class CntrSettingsReq
	{
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
		public bool sigint { get; set; }

		/// <summary>
		/// partner and secprot are the only required strings in this class. A RegularExpression
		/// attribute treats null or empty as valid, so protocol, service and client may be left out
		/// entirely.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
		public string partner { get; set; }

		/// <summary>
		/// Unlike the read requests above, protocol has no Required here, so a missing value skips
		/// both checks.
		/// </summary>
		[DataMember]
		[EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
		public string protocol { get; set; }

		[DataMember]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }
		
		[DataMember]
		[RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
		public string client { get; set; }

		/// <summary>
		/// Checked against EnsureElementInSecProtocolList, which is a different list from the one
		/// used for protocol.
		/// </summary>
		[DataMember]
		[Required]
		[EnsureElementInSecProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "EbicsSec", Required = true, Description = "Signature protocol.")]
		public string secprot { get; set; }
	}

	/// <summary>
	/// Nested inside CntrSettingsItem and SaveCntrSettingsReq as paraph.
	/// </summary>
	public class ParaphCntrSettingsItem
	{
		public string tenant { get; set; }
		public string workflow { get; set; }
		public bool af { get; set; }
	}

	public class ForecastCntrSettingsItem
	{
		public string tenant { get; set; }
		public string flow { get; set; }
		public string budget { get; set; }
	}

	/// <summary>
	/// Nested as pkcs7 in both CntrSettingsItem and SaveCntrSettingsReq, so one instance can be
	/// read and saved unchanged.
	/// </summary>
	public class PKCS7SettingsItem
	{
		public string sealalgo { get; set; }
		public bool nested { get; set; }
		public int pki { get; set; }
	}

	public class CntrSettingsItem
	{
		/// <summary>
		/// Returned inside CntrSettingsRep. SaveCntrSettingsReq repeats these same members flat at
		/// its top level beside the contract identity. It also adds bPrepAutoSignInt, which has no
		/// counterpart here, so settings read from this object do not carry that flag.
		/// </summary>
		public int signercount { get; set; }
		public int archivingtime { get; set; }
		public bool globalreject { get; set; }
		public double threshold { get; set; }
		public PKCS7SettingsItem pkcs7 { get; set; }
		public bool transauto { get; set; }
		public ParaphCntrSettingsItem paraph { get; set; }
		public ForecastCntrSettingsItem forecast { get; set; }
	}

	// Classe des paramètres de réponse de requête
	public class CntrSettingsRep : ErrorRep
	{
		public bool isencaissement { get; set; }
		public CntrSettingsItem settings { get; set; }
		/// <summary>
		/// A plain list of strings, unlike the CodeDescription pairs used by ForecastListsRep.
		/// </summary>
		public List<string> tenants { get; set; }
	}

	#endregion

	#region Classes spécifiques à CntrWorkflowList

	//Classe contenant les paramètres de la requête CntrWorkflowList
	public class CntrWorkflowListReq
	{
		/// <summary>
		/// Neither member is Required, and an empty or null value skips the pattern check. When
		/// present, service follows the same 1 to 128 character rule as in the other requests.
		/// </summary>
		[DataMember]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }

		/// <summary>
		/// Any characters except line breaks, 1 to 50 long. The same rule applies to tenant in
		/// ForecastListsReq.
		/// </summary>
		[DataMember]
		[RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "WORKGROUP", Required = true, Description = "Workgroup code.")]
		public string tenant { get; set; }
	}

	//Classe contenant les données de workflow détaillant leurs caractéristiques
	public class CntrWorkflow
	{
		/// <summary>
		/// Declared as public fields, while the other shapes in this file use auto-properties.
		/// </summary>
		public string id;
		public string description;
		public bool ctrlaf;
		public string suite;
		public string suitesession;
		public string suiteconnexion;
	}

	/// <summary>
	/// Holds partner, service and client like a contract identity, but has no sigint and adds
	/// session and connection.
	/// </summary>
	public class CnxContract
	{
		public string session { get; set; }
		public string connection { get; set; }
		public string partner { get; set; }
		public string ptc { get; set; }
		public string service { get; set; }
		public string client { get; set; }
	}

	//Classe des paramètres de réponse de requête
	public class CntrWorkflowListRep : ErrorRep
	{
		public List<CntrWorkflow> workflowlist { get; set; }
		public List<CnxContract> cnxcontracts { get; set; }
	}
	#endregion

	#region Classes spécifiques à ForecastLists

	//Classe contenant les paramètres de la requête ForecastLists
	public class ForecastListsReq
	{
		/// <summary>
		/// Optional; a null tenant passes validation because only the pattern applies.
		/// </summary>
		[DataMember]
		[RegularExpression("^.{1,50}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "WORKGROUP", Required = true, Description = "Workgroup code.")]
		public string tenant { get; set; }
	}

	/// <summary>
	/// Shared by both the flows list and the budgets list of ForecastListsRep.
	/// </summary>
	public class CodeDescription
	{
		public string code { get; set; }
		public string description { get; set; }
	}

	//Classe des paramètres de réponse de requête
	public class ForecastListsRep : ErrorRep
	{
		public List<CodeDescription> flows { get; set; }
		public List<CodeDescription> budgets { get; set; }
	}

	#endregion

	#region Classes spécifiques à FileToSignCount

	// Classe des paramètres d'entrée de requête
	public class FileToSignCountReq
	{
		/// <summary>
		/// Same contract identity as CntrSettingsReq without secprot, and only sigint and partner
		/// are required. CopyCntrSettingsResult reuses this type to name a contract.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
		public bool sigint { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
		public string partner { get; set; }

		[DataMember]
		[EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
		public string protocol { get; set; }

		[DataMember]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }

		[DataMember]
		[RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
		public string client { get; set; }
	}

	// Classe des paramètres de réponse de requête
	public class FileToSignCountRep : ErrorRep
	{
		/// <summary>
		/// Integer count returned alongside the ErrorRep members.
		/// </summary>
		public int count { get; set; }
	}

	#endregion

	#region Classes spécifiques à SaveCntrSettings

	// Classe des paramètres d'entrée de requête
	public class SaveCntrSettingsReq
	{
		/// <summary>
		/// Only the identity members carry validation attributes. The settings values below are
		/// taken as sent, and omitted numeric or bool members arrive as 0 or false.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
		public bool sigint { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
		public string partner { get; set; }

		[DataMember]
		[EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
		public string protocol { get; set; }

		[DataMember]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }

		[DataMember]
		[RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
		public string client { get; set; }

		/// <summary>
		/// A plain int with no Range attribute, so zero or negative values are not rejected here.
		/// </summary>
		[DataMember]
		public int signercount { get; set; }

		[DataMember]
		public int archivingtime { get; set; }

		[DataMember]
		public bool globalreject { get; set; }

		/// <summary>
		/// Stored as a double, so fractional values are accepted.
		/// </summary>
		[DataMember]
		public double threshold { get; set; }

		[DataMember]
		public PKCS7SettingsItem pkcs7 { get; set; }

		/// <summary>
		/// Exists only on the save request; CntrSettingsItem has no member to return it.
		/// </summary>
		[DataMember]
		public bool bPrepAutoSignInt { get; set; }

		[DataMember]
		public bool transauto { get; set; }

		/// <summary>
		/// The nested paraph, pkcs7 and forecast objects carry no attributes, so a null object
		/// passes validation.
		/// </summary>
		[DataMember]
		public ParaphCntrSettingsItem paraph { get; set; }

		[DataMember]
		public ForecastCntrSettingsItem forecast { get; set; }
	}
	#endregion

	#region Classes spécifiques à CopyCntrSettings

	// Classe des paramètres d'entrée de requête
	public class CopyCntrSettingsItem
	{
		/// <summary>
		/// Contract identity without sigint. The copy request chooses internal or real settings
		/// through its four bool flags instead of a per-contract flag.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
		public string partner { get; set; }

		[DataMember]
		[EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
		public string protocol { get; set; }

		[DataMember]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }

		[DataMember]
		[RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
		public string client { get; set; }
	}

	// Classe des paramètres d'entrée de requête
	public class CopyCntrSettingsFromReq
	{
		/// <summary>
		/// Required only ensures that the source object is present. The attributes inside
		/// CopyCntrSettingsItem are declared on that type.
		/// </summary>
		[DataMember]
		[Required]
		public CopyCntrSettingsItem source { get; set; }

		/// <summary>
		/// Required rejects a null list but accepts an empty one.
		/// </summary>
		[DataMember]
		[Required]
		public List<CopyCntrSettingsItem> targets { get; set; }

		/// <summary>
		/// The four flags are independent. Per their descriptions, intinfo1 and intinfo2 split the
		/// internal settings into properties/preparation and signers/binds/notifications, and
		/// realinfo1 and realinfo2 do the same for real signature settings.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Copy internal signature settings (Properties, preparation)")]
		public bool intinfo1 { get; set; }

		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Copy internal signature settings (Signers, binds, notifications)")]
		public bool intinfo2 { get; set; }

		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Copy real signature settings (Properties, preparation)")]
		public bool realinfo1 { get; set; }

		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Copy real signature settings (Signers, binds, notifications)")]
		public bool realinfo2 { get; set; }
	}

	// Classe des paramètres de réponse de requête
	public class CopyCntrSettingsResult
	{
		/// <summary>
		/// Uses FileToSignCountReq as its type, so the reported contract includes sigint next to
		/// partner, protocol, service and client. It therefore has one member more than
		/// CopyCntrSettingsItem.
		/// </summary>
		public FileToSignCountReq contract { get; set; }
		public int count { get; set; }

		/// <summary>
		/// A string message paired with count, independent of the ErrorRep members of the enclosing
		/// response.
		/// </summary>
		public string error { get; set; }

		public CopyCntrSettingsResult()
		{
		}
	}

	// Classe des paramètres de réponse de requête
	public class CopyCntrSettingsFromRep : ErrorRep
	{
		public List<CopyCntrSettingsResult> list { get; set; }
	}
	#endregion

	#region Classes spécifiques à AddGroupCheck

	// Classe des paramètres d'entrée de requête
	public class AddGroupCheckReq
	{
		/// <summary>
		/// Any characters except line breaks, 1 to 255 long.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^.{1,255}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "group1", Required = true, Description = "New group alias.")]
		public string alias { get; set; }

		/// <summary>
		/// Declared as a list of strings even though the Swagger example shows a comma-separated
		/// value. No attribute checks the individual entries.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "group2,group3", Required = true, Description = "Group alias list from rank")]
		public List<string> groups { get; set; }

		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "signer1,signer2", Required = true, Description = "Signer alias list from rank")]
		public List<string> signers { get; set; }
	}

	// Classe des paramètres de réponse de requête
	public class AddGroupCheckRep : ErrorRep
	{
		/// <summary>
		/// List of UserGroupItem under the ErrorRep base.
		/// </summary>
		public List<UserGroupItem> list { get; set; }
	}
	#endregion



	#region Classes spécifiques à SignerList, SignerRuleList, PreparationRuleList

	// Structure de description d'un item de la réponse des requêtes SignerRuleList/PreparationRuleList
	public class RuleItem
	{
		/// <summary>
		/// Shared by RuleListRep, SavePreparationRuleListReq and SignerCtlItem.bankpower, so rules
		/// read from either list call can be sent back unchanged.
		/// </summary>
		public string credit { get; set; }
		public string debit { get; set; }
		public string currency { get; set; }
		/// <summary>
		/// amount is a double, while credit, debit and currency are unchecked strings.
		/// </summary>
		public double amount { get; set; }

		public RuleItem()
		{
		}
	}

	// Classe des paramètres de réponse des requêtes SignerRuleList/PreparationRuleList
	public class RuleListRep : ErrorRep
	{
		public List<RuleItem> list { get; set; }
	}

	#endregion

	#region Classes spécifiques à PreparationRuleList/SavePreparationRuleList

	// Classe des paramètres d'entrée de requête
	public class PreparationRuleListReq
	{
		/// <summary>
		/// Every identity member is required here, as in PeriodListReq. SavePreparationRuleListReq
		/// inherits all these rules.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
		public bool sigint { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
		public string partner { get; set; }

		[DataMember]
		[Required]
		[EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
		public string protocol { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
		public string client { get; set; }
	}

	// Classe des paramètres d'entrée de requête
	public class SavePreparationRuleListReq : PreparationRuleListReq
	{
		/// <summary>
		/// Required only rejects a null list; the RuleItem entries carry no validation attributes.
		/// </summary>
		[DataMember]
		[Required]
		public List<RuleItem> list { get; set; }
	}

	#endregion

	#region Classes spécifiques à SignerRuleList/ContractSignerRuleListUpdate

	// Classe des paramètres d'entrée de requête
	public class SignerRuleListReq
	{
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Is internal signature")]
		public bool sigint { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner code.")]
		public string partner { get; set; }

		[DataMember]
		[Required]
		[EnsureElementInProtocolList(ErrorMessage = "Value for {0} is incorrect.")]
		[SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole")]
		public string protocol { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^[a-zA-Z0-9_]{1,128}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service code.")]
		public string service { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client code.")]
		public string client { get; set; }

		/// <summary>
		/// Identifies the signer or group that the rules belong to, with group telling which of the
		/// two it is.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^.{1,255}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "LOUIS", Required = true, Description = "Signer alias.")]
		public string alias { get; set; }

		/// <summary>
		/// A pattern attribute is declared on a bool member.
		/// </summary>
		[DataMember]
		[Required]
		[RegularExpression("^.{1,255}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Signer is group (true or false)")]
		public bool group { get; set; }

		/// <summary>
		/// The Swagger description names 1 or 2, but no Range attribute is applied, so other
		/// integers pass validation.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "1", Required = true, Description = "Signature rank (1 or 2).")]
		public int rank { get; set; }
	}

	// Structure de description d'un item du paramétrage des signataires de l'utilisateur connecté
	public class SignerCtlItem
	{
		/// <summary>
		/// Per its description, true means update an existing signer entry and false means create
		/// one.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Update or create")]
		public bool update { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^.{1,255}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "LOUIS", Required = true, Description = "Signer alias.")]
		public string alias { get; set; }

		[DataMember]
		[Required]
		[RegularExpression("^.{1,255}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
		[SwaggerWcfProperty(Example = "true", Required = true, Description = "Signer is group (true or false)")]
		public bool group { get; set; }

		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "CERTIF1", Required = true, Description = "Signer identity")]
		public string ident { get; set; }

		/// <summary>
		/// Any string is accepted. The description names NoLimit, Between, Less and Greater as the
		/// modes, but no attribute limits the value to those names.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "1234", Required = true, Description = "NoLimit,Between,Less,Greater")]
		public string limitmode { get; set; }

		/// <summary>
		/// min, max and threshold are doubles with no range or ordering check, so min larger than
		/// max is not rejected here.
		/// </summary>
		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "1234", Required = true, Description = "Min amount to sign")]
		public double min { get; set; }

		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "1234", Required = true, Description = "Max amount to sign")]
		public double max { get; set; }

		[DataMember]
		[Required]
		[SwaggerWcfProperty(Example = "1234", Required = true, Description = "Sign alone threshold")]
		public double threshold { get; set; }

		/// <summary>
		/// Reuses RuleItem, so each entry has credit, debit, currency and amount in the same shape
		/// as the rule lists.
		/// </summary>
		[DataMember]
		[Required]
		public List<RuleItem> bankpower { get; set; }

	}

	#endregion
}
