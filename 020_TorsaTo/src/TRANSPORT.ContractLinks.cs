/*
 * Defines the request and reply data contracts for the TRANSPORT administration web API on
 * protocol contracts: fetching reference data, updating a protocol contract, creating, updating
 * and deleting a link of a contract, and creating an EBICS entry. All of these are nested inside
 * the partial TRANSPORT class and hold only data, with no methods. Request properties carry
 * SwaggerWcf metadata (example, description, required flag) for the published API description, and
 * DataAnnotations attributes that state the accepted shape of each value whenever a validator is
 * run over the object. Each reply type carries an Erreur, and the reference reply adds many lists
 * of reference data beside it.
 */
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace TorsaTo
{
	/// <summary>Classe TRANSPORT qui implemente l'interface ITRANSPORT.</summary>
	public partial class TRANSPORT : ITRANSPORT
	{
	//-- API administration
		
	#region AdmGetReferentielContract
	public class ContractEbicsParams
	{public string traceflag,tracefile;public List<string> hostidlist;}
	/// <summary>
	/// Named calendar whose daysoff list holds plain strings; no date format is imposed on them by
	/// this type.
	/// </summary>
	public class Calendar
	{public string name;public List<string> daysoff;}
	/// <summary>
	/// Pairs a session value with a connexion value, both plain strings, and is returned as a list
	/// in the reference reply.
	/// </summary>
	public class SessionConnexion
	{public string session,connexion;}
	/// <summary>
	/// One script variable row, keyed by partner, protocol, service, client and script, carrying
	/// the variable's name, value and type as strings.
	/// </summary>
	public class ContractScriptVariable
	{public string partner,protocol,service,client,script,varname,varvalue,vartype;}
	/// <summary>
	/// Web API "Administration des flux TRANSPORT : Récupération des Contrats et des paramètres de références"
	/// </summary>
		public class TrsprtAdmRefContractListReq
		{
			/// <summary>
			/// Defaults to false when the client omits it, and Required=false marks it optional in
			/// the Swagger description.
			/// </summary>
			[DataMember()]
			[SwaggerWcfProperty(Example="false",Required=false,Description="Get filters lists : true or false (default)")]
			public bool bGetFiltersList {get;set;}
		}
		/// <summary>
		/// Reply for the reference query, made of public fields rather than properties and without
		/// DataAnnotations, so nothing in it is validated here.
		/// </summary>
		public class TrsprtAdmRefContractListRep
		{
			/// <summary>
			/// Contracts returned by the query, with the protocol parameters, links and
			/// dispositions listed in the fields that follow.
			/// </summary>
			public List<ContractInfo> listitem;
			public List<ContractProtocolInfo> protparams;
			public List<ContractLinkInfo> links;
			public List<ContractDispoInfo> dispos;
			/// <summary>
			/// EBICS data comes as three fields: a list of states, a single parameter object
			/// holding trace settings and a host id list, and a list of business transaction format
			/// rows.
			/// </summary>
			public List<ContractEbicsState> ebicsstates;
			public ContractEbicsParams ebicsparams;
			public List<ContractEbicsBTF> ebicsbtfs;
			/// <summary>
			/// Four separate string fields declared on one line; each is a single string, not a
			/// list.
			/// </summary>
			public string swiftlist,mycertlist,ebicsxmlfile,swiftxmlfile;
			public List<Calendar> calendars;
			public List<SessionConnexion> sescnx;
			public List<string> scripts;
			public List<ContractScriptVariable> scriptvars;
			/// <summary>
			/// Erreur travels next to the data lists, so a caller should read it before relying on
			/// the lists.
			/// </summary>
			public Erreur error;
			/// <summary>
			/// Partners, services, clients and projects follow as typed lists, apart from x28pads
			/// and tcpipras, which are plain string lists.
			/// </summary>
			public List<Partner> partners;
			public List<Service> services;
			public List<Client> clients;
			public List<string> x28pads,tcpipras;
			public List<BflProject> projects;
		}
		#endregion
		#region TrsprtAdmRefContractProtocolUpdate
		/// <summary>
		/// Web API "Administration des flux TRANSPORT : Modification d'un contrat protocole"
		/// </summary>
		public class TrsprtAdmRefContractProtocolUpdateReq
		{
			/// <summary>
			/// DataAnnotations' RegularExpression must match the whole value, so "BNP" passes,
			/// while "bnp" or a nine-character value fails; Required rejects null or empty before
			/// that check.
			/// </summary>
			[DataMember()][SwaggerWcfProperty(Example="BNP",Required=true,Description="Partner")][Required][RegularExpression("[A-Z0-9]{1,8}",ErrorMessage="Value is not allowed for attribute '{0}'.")]
			public string partner {get;set;}
			/// <summary>
			/// The accepted protocol names are passed to EnsureElementInList as a fixed array,
			/// repeated identically in each request below; [Required] is set here although the
			/// Swagger flag says Required=false.
			/// </summary>
			[DataMember()][SwaggerWcfProperty(Example="ebics",Required=false,Description="Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")][Required][EnsureElementInList(new string[]{"etebac3","ftp","sftp","padef","swiftpnp2","alliancelite2","http","ebics","file","ext","pesitd","pesite","x400","mail"},ErrorMessage="Value for {0} is incorrect.")]
			public string protocol {get;set;}
			/// <summary>
			/// StringLength lets null through and rejects more than 31 characters; the same 31
			/// limit is used for description in the link requests.
			/// </summary>
			[DataMember()][SwaggerWcfProperty(Example="Description",Required=false,Description="Description")][StringLength(31,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string description {get;set;}
			/// <summary>
			/// DataType(DateTime) is metadata only and does no format check, so the yyyy-MM-dd form
			/// in the Swagger text is not enforced by these attributes; valtodate is declared the
			/// same way.
			/// </summary>
			[DataMember()][SwaggerWcfProperty(Example="2020-11-20",Required=false,Description="From date : yyyy-MM-dd for a date")][DataType(DataType.DateTime)]
			public string valfromdate {get;set;}
			[DataMember()][SwaggerWcfProperty(Example="2020-11-20",Required=false,Description="To date : yyyy-MM-dd for a date")][DataType(DataType.DateTime)]
			public string valtodate {get;set;}
			/// <summary>
			/// At most 50 characters; null is accepted since no Required attribute is present.
			/// </summary>
			[DataMember()][SwaggerWcfProperty(Example="BARCLAYS",Required=false,Description="Swift bank")][StringLength(50,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string swiftbank {get;set;}
			/// <summary>
			/// Starts at "0" when the object is constructed, and only "0" or "1" appear in the
			/// accepted list; swifttest below follows the same rule.
			/// </summary>
			[DataMember()][SwaggerWcfProperty(Example="0",Required=false,Description="Opposition : 0 for FALSE, 1 for TRUE ")][EnsureElementInList(new string[]{"0","1"},ErrorMessage="Value for {0} is incorrect.")]
			public string oppos {get;set;}="0";
			[DataMember()][SwaggerWcfProperty(Example="0",Required=false,Description="Swift test mode : 0 for FALSE, 1 for TRUE ")][EnsureElementInList(new string[]{"0","1"},ErrorMessage="Value for {0} is incorrect.")]
			public string swifttest {get;set;}="0";
		}
		/// <summary>
		/// Update reply carrying only an Erreur.
		/// </summary>
		public class TrsprtAdmRefContractProtocolUpdateRep {public Erreur error;}
		#endregion
		#region TrsprtAdmRefContractLinkCreate
		/// <summary>
		/// Web API "Administration des flux TRANSPORT : Création d'un lien pour contrat protocole"
		/// </summary>
		public class TrsprtAdmRefContractLinkCreateReq
		{
			/// <summary>
			/// Partner, protocol and alias are all Required in every link request, and the same
			/// three are the whole content of the delete request.
			/// </summary>
			[DataMember()][SwaggerWcfProperty(Example="BNP",Required=true,Description="Partner")][Required][RegularExpression("[A-Z0-9]{1,8}",ErrorMessage="Value is not allowed for attribute '{0}'.")]
			public string partner {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="ebics",Required=true,Description="Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")][Required][EnsureElementInList(new string[]{"etebac3","ftp","sftp","padef","swiftpnp2","alliancelite2","http","ebics","file","ext","pesitd","pesite","x400","mail"},ErrorMessage="Value for {0} is incorrect.")]
			public string protocol {get;set;}
			/// <summary>
			/// StringLength(8) caps the alias, so "CMFILE" (6 characters) passes and a 9-character
			/// alias fails.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="CMFILE",Required=true,Description="Alias")][Required][StringLength(8,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string alias {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="Description",Required=false,Description="Description")][StringLength(31,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string description {get;set;}
			/// <summary>
			/// Network client limited to 15 characters; protdisp and netalias below allow up to 51.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="COMNEW",Required=false,Description="Network Client")][StringLength(15,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string domain {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="EBICS",Required=false,Description="Protocol")][StringLength(51,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string protdisp {get;set;}
			/// <summary>
			/// Range(0,99) with int bounds compares the string as an integer, so "12" passes and
			/// "100" fails; both retry fields start at "0" when constructed.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="0",Required=false,Description="Total Number of Retries")][Range(0,99,ErrorMessage="Value for {0} must be between {1} and {2}.")]
			public string reltot {get;set;}="0";
			[DataMember()][SwaggerWcfProperty (Example="0",Required=false,Description="Retry Interval")][Range(0,99,ErrorMessage="Value for {0} must be between {1} and {2}.")]
			public string relint {get;set;}="0";
			/// <summary>
			/// Only the listed codes are accepted: 0, 1, 2, 16, 32, 128 and 256, with the Swagger
			/// description giving the network each code stands for; the create request starts at
			/// "0".
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="2",Required=false,Description="Network type : 0 for NONE, 1 for X25, 2 for TCP-IP, 16 for ISDN, 32 for X28, 128 for PSTN, 256 for EXT")][EnsureElementInList(new string[]{"0","1","2","16","32","128","256"},ErrorMessage="Value for {0} is incorrect.")]
			public string nettype {get;set;}="0";
			[DataMember()][SwaggerWcfProperty (Example="EBICS",Required=false,Description="Network alias")][StringLength(51,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string netalias {get;set;}
			/// <summary>
			/// Each network kind has its own optional sub-object; DataAnnotations object validation
			/// does not descend into these properties, so their content is not checked by
			/// attributes on this class.
			/// </summary>
			[DataMember()]
			public ContractLinkX25 x25 {get;set;}
			[DataMember()]
			public ContractLinkTCPIP tcpip {get;set;}
			[DataMember()]
			public ContractLinkISDN isdn {get;set;}
			[DataMember()]
			public ContractLinkX28 x28 {get;set;}
			[DataMember()]
			public ContractLinkPSTN pstn {get;set;}
		}
		/// <summary>
		/// Create reply carrying only an Erreur.
		/// </summary>
		public class TrsprtAdmRefContractLinkCreateRep{public Erreur error;}
		#endregion
		#region TrsprtAdmRefContractLinkUpdate
		/// <summary>
		/// Web API "Administration des flux TRANSPORT : Modification d'un lien pour contrat protocole"
		/// </summary>
		public class TrsprtAdmRefContractLinkUpdateReq
		{
			/// <summary>
			/// Same partner, protocol and alias rules as the create request, as these three fields
			/// are shared with it.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="BNP",Required=true,Description="Partner")][Required][RegularExpression("[A-Z0-9]{1,8}",ErrorMessage="Value is not allowed for attribute '{0}'.")]
			public string partner {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="ebics",Required=true,Description="Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")][Required][EnsureElementInList(new string[]{"etebac3","ftp","sftp","padef","swiftpnp2","alliancelite2","http","ebics","file","ext","pesitd","pesite","x400","mail"},ErrorMessage="Value for {0} is incorrect.")]
			public string protocol {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="CMFILE",Required=true,Description="Alias")][Required][StringLength(8,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string alias {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="Description",Required=false,Description="Description")][StringLength(31,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string description {get;set;}
			/// <summary>
			/// Unlike the create request, reltot, relint and nettype here have no initial value and
			/// stay null unless sent; Range and EnsureElementInList apply only when a value is
			/// present.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="0",Required=false,Description="Total Number of Retries")][Range(0,99,ErrorMessage="Value for {0} must be between {1} and {2}.")]
			public string reltot {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="0",Required=false,Description="Retry Interval")][Range(0,99,ErrorMessage="Value for {0} must be between {1} and {2}.")]
			public string relint {get;set;}
			/// <summary>
			/// Field order differs from the create request, with domain and protdisp placed after
			/// the retry fields, but names, limits and examples match.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="COMNEW",Required=false,Description="Network Client")][StringLength(15,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string domain {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="EBICS",Required=false,Description="Protocol")][StringLength(51,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string protdisp {get;set;}
			/// <summary>
			/// Same accepted codes as the create request, without the "0" initial value.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="2",Required=false,Description="Network type : 0 for NONE, 1 for X25, 2 for TCP-IP, 16 for ISDN, 32 for X28, 128 for PSTN, 256 for EXT")][EnsureElementInList(new string[]{"0","1","2","16","32","128","256"},ErrorMessage="Value for {0} is incorrect.")]
			public string nettype {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="EBICS",Required=false,Description="Network alias")][StringLength(51,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string netalias {get;set;}
			/// <summary>
			/// Carries the same five optional network sub-objects as the create request.
			/// </summary>
			[DataMember()]
			public ContractLinkX25 x25 {get;set;}
			[DataMember()]
			public ContractLinkTCPIP tcpip {get;set;}
			[DataMember()]
			public ContractLinkISDN isdn {get;set;}
			[DataMember()]
			public ContractLinkX28 x28 {get;set;}
			[DataMember()]
			public ContractLinkPSTN pstn {get;set;}
		}
		/// <summary>
		/// Update reply carrying only an Erreur.
		/// </summary>
		public class TrsprtAdmRefContractLinkUpdateRep{public Erreur error;}
		#endregion
		#region TrsprtAdmRefContractLinkDelete
		/// <summary>
		/// Web API "Administration des flux TRANSPORT : Suppression d'un lien pour contrat protocole"
		/// </summary>
		public class TrsprtAdmRefContractLinkDeleteReq
		{
			/// <summary>
			/// Delete request holding just the three required keys, validated with the same rules
			/// as in the create and update requests.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="BNP",Required=true,Description="Partner")][Required][RegularExpression("[A-Z0-9]{1,8}",ErrorMessage="Value is not allowed for attribute '{0}'.")]
			public string partner {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="ebics",Required=true,Description="Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")][Required][EnsureElementInList(new string[]{"etebac3","ftp","sftp","padef","swiftpnp2","alliancelite2","http","ebics","file","ext","pesitd","pesite","x400","mail"},ErrorMessage="Value for {0} is incorrect.")]
			public string protocol {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="CMFILE",Required=true,Description="Alias")][Required][StringLength(8,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string alias {get;set;}
		}
		/// <summary>
		/// Delete reply carrying only an Erreur.
		/// </summary>
		public class TrsprtAdmRefContractLinkDeleteRep{public Erreur error;}
		#endregion
		
		#region TrsprtAdmRefContractEbicsCreate
		/// <summary>
		/// Web API "Administration des flux TRANSPORT : Création d'un ebics"
		/// </summary>
		public partial class TrsprtAdmRefContractEbicsCreateReq
		{
			/// <summary>
			/// Every field in this request is optional; StringLength checks only the values that
			/// are present, so url may be null or up to 100 characters.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="/TEST",Required=false,Description="EBICS connection URL")][StringLength(100,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string url {get;set;}
			/// <summary>
			/// Alias allows up to 36 characters here, unlike the 8-character link alias.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="0",Required=false,Description="EBICS connection alias")][StringLength(36,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string alias {get;set;}
			/// <summary>
			/// Read and write settings are given as two parallel groups of fields with the same
			/// limits: order type 3, file format 50, country code 2, message name 10, variant 3,
			/// version 2, service name 3, service options 10, scope 3, message format 4 and
			/// container 3 characters.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="FDL",Required=false,Description="EBICS read order type")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readordertype {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="camt.xxx.cfonb120.rep",Required=false,Description="EBICS read file format")][StringLength(50,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readfileformat {get;set;}
			/// <summary>
			/// Two characters at most, as in the "FR" example; the write group uses the same limit
			/// for writecountrycode.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="FR",Required=false,Description="EBICS read country code")][StringLength(2,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readcountrycode {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="cfonb120",Required=false,Description="EBICS read message name")][StringLength(10,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfmsgname {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="001",Required=false,Description="EBICS read message variant")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfmsgvariant {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="01",Required=false,Description="EBICS read message version")][StringLength(2,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfmsgversion {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="STM",Required=false,Description="EBICS read service name")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfsvcname {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="MORD",Required=false,Description="EBICS read service options")][StringLength(10,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfsvcoptions {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="FR",Required=false,Description="EBICS read domain (scope)")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfscope {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="XML",Required=false,Description="EBICS read message format")][StringLength(4,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfmsgformat {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="ZIP",Required=false,Description="EBICS read container")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readbtfcontainer {get;set;}
			/// <summary>
			/// Fixed read period bounds kept as strings with DataType metadata only, so the date
			/// form is not checked by these attributes.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="2020-11-20",Required=false,Description="EBICS period date (FIXE) from : yyyy-MM-dd for a date")][DataType(DataType.DateTime)]
			public string readperiodfrom {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="2020-11-21",Required=false,Description="EBICS period date (FIXE) to : yyyy-MM-dd for a date")][DataType(DataType.DateTime)]
			public string readperiodto {get;set;}
			/// <summary>
			/// Four-character period calendar for the read side; the write group has no period
			/// fields.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="2024",Required=false,Description="EBICS period calendar (YESTERDAY)")][StringLength(4,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string readperiodcalendar {get;set;}
			/// <summary>
			/// Read parameters are a list of ContractInfoParam with no validation attribute, so a
			/// null or empty list is not rejected by this class.
			/// </summary>
			[DataMember()]
			public List<ContractInfoParam> readparams {get;set;}
			/// <summary>
			/// Start of the write group, mirroring the read group's limits for each field.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="FUL",Required=false,Description="EBICS write order type")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writeordertype {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="camt.xxx.cfonb120.rep",Required=false,Description="EBICS write file format")][StringLength(50,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writefileformat {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="FR",Required=false,Description="EBICS write country code")][StringLength(2,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writecountrycode {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="cfonb120",Required=false,Description="EBICS write message name")][StringLength(10,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfmsgname {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="001",Required=false,Description="EBICS write message variant")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfmsgvariant {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="01",Required=false,Description="EBICS write message version")][StringLength(2,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfmsgversion {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="STM",Required=false,Description="EBICS write service name")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfsvcname {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="MORD",Required=false,Description="EBICS write service options")][StringLength(10,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfsvcoptions {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="FR",Required=false,Description="EBICS write domain (scope)")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfscope {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="XML",Required=false,Description="EBICS write message format")][StringLength(4,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfmsgformat {get;set;}
			[DataMember()][SwaggerWcfProperty (Example="ZIP",Required=false,Description="EBICS write container")][StringLength(3,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writebtfcontainer {get;set;}
			/// <summary>
			/// Write-only reconciliation session value, at most 8 characters, with no read-side
			/// counterpart.
			/// </summary>
			[DataMember()][SwaggerWcfProperty (Example="SES",Required=false,Description="EBICS write reconciliation session")][StringLength(8,ErrorMessage="The attribute '{0}' must be at max {1} characters long.")]
			public string writerecses {get;set;}
		}
		#endregion
	}
}
