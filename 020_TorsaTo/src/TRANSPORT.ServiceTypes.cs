using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.ServiceModel.Description;
using System.Text;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;
using static TorsaTo.DTS;

namespace TorsaTo
{
	public partial class TRANSPORT : ITRANSPORT
	{
		#region API Administration Reseau - Gestion des clients

		#region Création d'un client
		// Request
		public partial class TrsprtAdmRefClientCreateReq
		{
			// Country
			[DataMember]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "FRANCE", Required = false, Description = "Country")]
			public string country { get; set; }

			// Phone number
			[DataMember]
			[StringLength(15, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "0601020304", Required = false, Description = "Phone number")]
			public string phone { get; set; }

			// BIC production
			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC (production)")]
			public string bic { get; set; }

			// BIC12 production
			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC12 (production)")]
			public string bic12 { get; set; }

			// Distinguished Name production
			[DataMember]
			[StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "Distinguished Name (production)")]
			public string dn { get; set; }

			// BIC test
			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC (test)")]
			public string bict { get; set; }

			// BIC12 test
			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC12 (test)")]
			public string bic12t { get; set; }

			// Distinguished Name test
			[DataMember]
			[StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "Distinguished Name (test)")]
			public string dnt { get; set; }

			// Permissions
			[DataMember]
			[SwaggerWcfPropertyAttribute(Required = false, Description = "Permissions : empty list for EVERYBODY")]
			public List<ClientPermission> permissions { get; set; }
		}

		// Response
		public class TrsprtAdmRefClientCreateRep
		{
			// Optional error if any
			public Erreur error;
		}
		#endregion

		#region Mise à jour d'un client
		// Request
		public class TrsprtAdmRefClientUpdateReq
		{
			// Alias
			[Required]
			[DataMember]
			[RegularExpressionAttribute("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			[SwaggerWcfPropertyAttribute(Example = "CLIENT1", Required = true, Description = "Alias")]
			public string alias { get; set; }

			// Name
			[DataMember]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "Name of CLIENT1", Required = false, Description = "Name")]
			public string description { get; set; }

			// Address 1
			[DataMember]
			[StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "12 rue des alouettes", Required = false, Description = "Address 1")]
			public string addr1 { get; set; }

			// Address 2
			[DataMember]
			[StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "Batiment 1 Etage 3", Required = false, Description = "Address 2")]
			public string addr2 { get; set; }

			// ZIP code
			[DataMember]
			[StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "37550", Required = false, Description = "Zip code")]
			public string cp { get; set; }

			// City
			[DataMember]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "SAINT AVERTIN", Required = false, Description = "City")]
			public string city { get; set; }

			// Country
			[DataMember]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "FRANCE", Required = false, Description = "Country")]
			public string country { get; set; }

			// Phone number
			[DataMember]
			[StringLength(15, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "0601020304", Required = false, Description = "Phone number")]
			public string phone { get; set; }

			// BIC (production)
			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC (production)")]
			public string bic { get; set; }

			// BIC12 (production)
			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC12 (production)")]
			public string bic12 { get; set; }

			// Distinguished Name (production)
			[DataMember]
			[StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "Distinguished Name (production)")]
			public string dn { get; set; }

			// BIC (test)
			[DataMember]
			[StringLength(11, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC (test)")]
			public string bict { get; set; }

			// BIC12 (test)
			[DataMember]
			[StringLength(12, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "BIC12 (test)")]
			public string bic12t { get; set; }

			// Distinguished Name (test)
			[DataMember]
			[StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "", Required = false, Description = "Distinguished Name (test)")]
			public string dnt { get; set; }

			// Permissions
			[DataMember]
			[SwaggerWcfPropertyAttribute(Required = false, Description = "Permissions : empty list for EVERYBODY")]
			public List<ClientPermission> permissions { get; set; }
		}

		// Response
		public class TrsprtAdmRefClientUpdateRep
		{
			// Optional error if any
			public Erreur error;
		}
		#endregion

		#region Suppression de clients
		// Request
		public class TrsprtAdmRefClientDeleteReq
		{
			// Alias list (max 1000 aliases by call)
			[Required]
			[DataMember]
			[EnsureElementRegularExpressionAttribute("[A-Z0-9]{1,8}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
			[SwaggerWcfPropertyAttribute(Pattern = "[A-Z0-9]{1,8}", Example = new string[] { "CLIENT1", "CLIENT2" }, Required = true, Description = "Client alias list")]
			public string[] aliaslist { get; set; }
		}

		// Response
		public class TrsprtAdmRefClientDeleteRep
		{
			// Optional error if any
			public Erreur error;
		}
		#endregion

		#endregion

		#region API Administration Reseau - Utilitaires : Informations communes

		#region Objects globaux 

		// Partner info = name + description
		public class Partner
		{
			/// <summary>
			/// The partner name matches the alias used in the partner filter. This list is filled
			/// only when the request sets bGetFiltersList to true.
			/// </summary>
			public string name;
			public string description;
		}

		// Client info = name + description
		public class Client
		{
			/// <summary>
			/// The client name matches the alias used in the client filter. This list is filled
			/// only when the request sets bGetFiltersList to true.
			/// </summary>
			public string name;
			public string description;
		}

		// Service files info
		public class ServiceFileInfo
		{
			/// <summary>
			/// Every field of this type is a string, including counts, sizes and dates. That keeps
			/// the wire shape uniform, but callers must parse numeric fields themselves. The
			/// partner value matches the alias accepted by the partner filter, so it can be fed
			/// back into a later request.
			/// </summary>
			public string partner;
			/// <summary>
			/// The client value matches the alias accepted by the client filter, at most eight
			/// characters.
			/// </summary>
			public string client;
			/// <summary>
			/// The reference is one half of the key that edit and delete requests expect. It is at
			/// most 18 characters, for example R230221-102010-222.
			/// </summary>
			public string reference;
			public string refext;
			/// <summary>
			/// The access values mirror the filter: "0" for writing, "1" for reading.
			/// </summary>
			public string access;
			/// <summary>
			/// The protocol is one of the names accepted by the protocol filter, in lower case, for
			/// example "ebics".
			/// </summary>
			public string protocol;
			/// <summary>
			/// Sortable as CREADATE in the list request. The value travels as a string, so the sort
			/// happens on the server side and clients should not reparse it to reorder a page.
			/// </summary>
			public string creadate;
			public string accdate;
			/// <summary>
			/// The original name can differ from depfilename. Edit and delete requests need
			/// depfilename, not this field.
			/// </summary>
			public string origfilename;
			/// <summary>
			/// The deposit name is the second half of the key, together with reference, for edit
			/// and delete calls. It is limited to 260 characters on input.
			/// </summary>
			public string depfilename;
			/// <summary>
			/// The size is sent as text like every other field here, so a caller needing arithmetic
			/// must parse it and handle an empty value.
			/// </summary>
			public string filesize;
			public string enveloppe;
			/// <summary>
			/// The access counters are sortable as NBACCESSOK and NBACCESSNOK. Being strings, they
			/// sort correctly only if the server orders them numerically.
			/// </summary>
			public string nbaccessok;
			public string nbaccessnok;
			/// <summary>
			/// Identifier of the file as stored; it is not among the sortable columns, so a sort
			/// cannot be requested on it.
			/// </summary>
			public string fileid;
			public string origcreadate;
			public string signref;
			public string signnb;
			public string sign1ptr;
			public string sign1date;
			public string sign2ptr;
			public string sign2date;
			public string recsig;
			public string recrej;
			public string remsig;
			public string remrej;
		}

		// Filters for TrsprtAdmRefServiceFilesReq
		public class TrsprtAdmRefServiceFilesFilter
		{
			// Service alias
			[Required]
			[DataMemberAttribute]
			[StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "VIR_160", Required = true, Description = "Service alias")]
			public string service { get; set; }

			// List of "files"/"archives"
			[Required]
			[DataMemberAttribute]
			[EnsureElementInListAttribute(new string[] { "FILES", "ARCHIVES" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "FILES", Required = true, Description = "List type (FILES or ARCHIVES")]
			public string typlist { get; set; }

			// Partner known by the service locally (alias)
			[DataMember]
			[StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "BNP", Required = true, Description = "Partner alias")]
			public string partner { get; set; }

			// Client known by the service locally (alias)
			[DataMember]
			[StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "SAGE", Required = true, Description = "Client alias")]
			public string client { get; set; }

			// Protocol
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "etebac3", "ftp", "sftp", "padef", "swiftpnp2", "alliancelite2", "http", "ebics", "file", "ext", "pesitd", "pesite", "x400", "mail" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "ebics", Required = false, Description = "Protocol : etebac3, ftp, sftp, padef, swiftpnp2, alliancelite2, http, ebics, file, ext, pesitd, pesite, x400, mail")]
			public string protocol { get; set; }

			// File access
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = false, Description = "Access : 0 for writing, 1 for reading")]
			public string access { get; set; }
		}
		#endregion

		#endregion

		#region API Administration Reseau - Utilitaires : Filtrage et récupération des fichiers

		#region Filtrage et récupération des fichiers - liste paginée et triée
		// Request
		public class TrsprtAdmRefServiceFilesReq
		{
			// List filter : Optional filters
			[Required]
			[DataMember]
			[SwaggerWcfPropertyAttribute(Required = true, Description = "Data filter")]
			public TrsprtAdmRefServiceFilesFilter filter { get; set; }

			// Flag to get number of files : true or false (default)
			[DataMember]
			[SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
			public bool bGetCount { get; set; }

			// Flag to get filters lists : true or false (default)
			[DataMember]
			[SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
			public bool bGetFiltersList { get; set; }

			// Sorted column : PARTNER, CLIENT, REFERENCE (default), REFEXT, ACCESS, PROTOCOL, CREADATE, ACCDATE, NBACCESSOK, NBACCESSNOK, ORIGCREADATE, ORIGFILENAME, DEPFILENAME
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "PARTNER", "CLIENT", "REFERENCE", "REFEXT", "ACCESS", "PROTOCOL", "CREADATE", "ACCDATE", "NBACCESSOK", "NBACCESSNOK", "ORIGCREADATE", "ORIGFILENAME", "DEPFILENAME" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "SERVICE", Required = false, Description = "Sorted column : PARTNER, CLIENT, REFERENCE (default), REFEXT, ACCESS, PROTOCOL, CREADATE, ACCDATE, NBACCESSOK, NBACCESSNOK, ORIGCREADATE, ORIGFILENAME, DEPFILENAME")]
			public string sortedColumn { get; set; } = "REFERENCE";

			// Sort order : ASC, DESC (default)
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
			public string sortOrder { get; set; } = "DESC";

			// Page size : 1000 (default)
			[DataMember]
			[RangeAttribute(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfPropertyAttribute(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
			public int pageSize { get; set; } = 1000;

			// Page number : 1 (default)
			[DataMember]
			[RangeAttribute(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfPropertyAttribute(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
			public int currentPage { get; set; } = 1;
		}

		// Response
		public class TrsprtAdmRefServiceFilesRep
		{
			// List of files / archives
			public List<ServiceFileInfo> filelist;

			// Number of files / archives in list (filelist.Count <= totalRecords : number of items allowed per page)
			public int totalRecords;

			// Error if any
			public Erreur error;

			// List of partners (if bGetFiltersList = true)
			public List<Partner> partners;

			// List of clients (if bGetFiltersList = true)
			public List<Client> clients;
		}
		#endregion

		#region Edition d'un fichier
		// Request
		public class TrsprtAdmRefServiceFileEditReq
		{
			// Service alias
			[Required]
			[DataMember]
			[StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "VIR_160", Required = true, Description = "Service alias")]
			public string service { get; set; }

			// File reference
			[Required]
			[DataMember]
			[StringLength(18, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "R230221-102010-222", Required = true, Description = "Reference")]
			public string reference { get; set; }

			// File deposit name (may be different from original file name if provided by client by SDK or (s)FTP)
			[Required]
			[DataMember]
			[StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = @"C:\Program Files\Sage\BCP\Wkspace\Vfs\VIR160\FILE\BNO.d0", Required = true, Description = "Deposit file name")]
			public string depfilename { get; set; }

			// Edition type : PDF for edition, TXT for file content, BRD for remittance slip
			[Required]
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "PDF", "TXT", "BRD" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "PDF", Required = true, Description = "Edition type : PDF for edition, TXT for file content, BRD for remittance slip")]
			public string edittype { get; set; }
		}

		// Response
		public class TrsprtAdmRefServiceFileEditRep
		{
			// B64 encoded ZIP file (for TXT, the ZIP file contains the file being concerned, but in its format, not in Unicode)
			public string b64zipfile;

			// Error if any
			public Erreur error;
		}
		#endregion

		#region Suppression de fichiers
		// Parameters
		public class TrsprtAdmRefServiceFileDeleteParam
		{
			// File reference
			[Required]
			[DataMember]
			[StringLength(18, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "R230221-102010-222", Required = true, Description = "Reference")]
			public string reference { get; set; }

			// File deposit name (may be different from original file name if provided by client by SDK or (s)FTP)
			[Required]
			[DataMember]
			[StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = @"C:\Program Files\Sage\BCP\Wkspace\Vfs\VIR160\FILE\BNO.d0", Required = true, Description = "Deposit file name")]
			public string depfilename { get; set; }
		}

		// Request
		public class TrsprtAdmRefServiceFileDeleteReq
		{
			// Delete type : DEL for BX_RACINE\BX_DEL, PUR for BX_RACINE\BX_PUR (etc)
			[Required]
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "DEL", "PUR" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "DEL", Required = true, Description = "Type (DEL for DELETE, PUR for PURGE")]
			public string deltype { get; set; }

			// Service
			[Required]
			[DataMember]
			[StringLength(8, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "VIR_160", Required = true, Description = "Service alias")]
			public string service { get; set; }

			// File list to process
			[Required]
			[DataMember]
			public List<TrsprtAdmRefServiceFileDeleteParam> filelist { get; set; }
		}

		// Response
		public class TrsprtAdmRefServiceFileDeleteRep
		{
			// Optional error if any
			public Erreur error;
		}
		#endregion

		#endregion

		#region API Administration Reseau - Utilitaires : Liste des services disponibles

		#region Objects globaux

		// Protocol info
		public class ServiceProtocol
		{
			/// <summary>
			/// The name uses the same lowercase protocol names the file filter accepts.
			/// </summary>
			public string name;                // Protocol's name
			/// <summary>
			/// This field corresponds to ServiceProtocolSwift.requesttype, which is limited to 100
			/// characters on input.
			/// </summary>
			public string swiftrequesttype;    // SWIFT protocol only : list of request types
			/// <summary>
			/// When set, the value mirrors ServiceProtocolSwift.read, that is "0" for false and "1"
			/// for true.
			/// </summary>
			public string swiftread;           // SWIFT protocol only : x400 mode (read)
			/// <summary>
			/// When set, the value mirrors ServiceProtocolSwift.write, that is "0" for false and
			/// "1" for true.
			/// </summary>
			public string swiftwrite;          // SWIFT protocol only : x400 mode (write)
			/// <summary>
			/// This field corresponds to ServiceProtocolPesit.inter, which is accepted between 0
			/// and 65535 and defaults to "0".
			/// </summary>
			public string pesitinter;          // PESIT protocol only [PI7] : interval
			/// <summary>
			/// This field corresponds to ServiceProtocolPesit.fenet, which is accepted between 0
			/// and 9 and defaults to "1".
			/// </summary>
			public string pesitfenet;          // PESIT protocol only [PI7] : window
			/// <summary>
			/// This field corresponds to ServiceProtocolPesit.size, which is accepted between 0 and
			/// 4096 and defaults to "4096".
			/// </summary>
			public string pesitsize;           // PESIT protocol only [PI25] : maximum size
			/// <summary>
			/// This field corresponds to ServiceProtocolPesit.label, which is limited to 80
			/// characters and defaults to empty.
			/// </summary>
			public string pesitlabel;          // PESIT protocol only [PI37] : label
			/// <summary>
			/// The unit decides how pesitvaleu is read. With "0" a value of 100 means 100 KB, and
			/// with "1" it means 100 items.
			/// </summary>
			public string pesitunite;          // PESIT protocol only [PI41] : unit (0 for KB, 1 for Item)
			/// <summary>
			/// A value of "0" asks for automatic calculation. The upper bound on input is
			/// 999999999.
			/// </summary>
			public string pesitvaleu;          // PESIT protocol only [PI42] : number of units
		}

		// Service info
		public class ServiceInfo
		{
			/// <summary>
			/// The alias is what the file requests pass as service, so it must fit their
			/// eight-character limit.
			/// </summary>
			public string alias;               // Service's alias
			public string description;         // Service's description
			/// <summary>
			/// Several of the following fields apply only when format is "C". For other formats
			/// they carry no meaning.
			/// </summary>
			public string organ;               // Type (SCD ou ANY)
			public string format;              // Type (C ou other)
			public string keylen;              // "C" records : SCD Key length
			public string keyoff;              // "C" records : SCD Key offset
			public string codage;              // "C" records : Encoding (EBCDIC or UNICODE)
			/// <summary>
			/// The duplicate policy takes one of OK, NOT, DEL or REN and applies to incoming files
			/// only.
			/// </summary>
			public string duplicate;           // Incoming duplicate management : OK, NOT, DEL, REN
			/// <summary>
			/// The unit is Ko. For example, "2048" allows files of about 2 MB.
			/// </summary>
			public string maxlen;              // Maximum file size allowed (in Ko)
			/// <summary>
			/// The unit is octets, unlike maxlen, which is in Ko.
			/// </summary>
			public string reclen;              // "C" records : Line size (in octets)
			public string clintproj;           // "C" records : Coming from SCD main product (or SCD Lite)
			public string clintvisu;           // "C" records : CLIENT.35 available from Annual Conference
			public string dayrecv;             // Incoming files : File without date NEVER or DAILY
			public string dayemit;             // Outcoming files : File without date NEVER or DAILY
			/// <summary>
			/// DAILY restricts consultation to the files of the day, while DISPLAYED shows every
			/// file of the service.
			/// </summary>
			public string dayarch;             // Archives : DAILY (consult.files of the day) or DISPLAYED (all the files of the service)
			public string filchif;             // Incoming files : encryption activated
			public string arcchif;             // Archives : encryption activated
			/// <summary>
			/// This value is a count of days, kept as a string.
			/// </summary>
			public string archiv;              // Archives : days to keep
			public string longname;            // File name treatment   
			public string compression;         // Incoming and / or Outcoming files : compression activated
			/// <summary>
			/// This field flags that access is restricted. It is not the list of permissions
			/// itself, which the request side sends as ServicePermission entries.
			/// </summary>
			public string permissions;         // Not 'all clients and all profiles'
			/// <summary>
			/// There is one entry per protocol, and only the SWIFT or PESIT fields that match its
			/// name are meaningful.
			/// </summary>
			public List<ServiceProtocol> protocols;  // Files exchange protocols
			/// <summary>
			/// The file, archive and contract counts are strings. The counts for files and archives
			/// relate to the FILES and ARCHIVES list types.
			/// </summary>
			public string nbfiles;             // Number of incoming files
			public string nbarchives;          // Number of archives
			public string nbcontracts;         // Number of outgoing files
		}
		#endregion

		#region Service - Liste
		// Request
		public class TrsprtAdmRefServiceListReq
		{
			// Flag to get filters lists : true 
			[DataMember]
			[SwaggerWcfPropertyAttribute(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
			public bool bGetFiltersList { get; set; }
		}

		// User's group Bafil work type (assumed one group only, not XRT)
		public class BflWorkType
		{
			// Work type code
			public int code;
			// Work type description
			public string desc;
		}

		// User's group Bafil work (assumed one group only, not XRT)
		public class BflWork
		{
			// Work code
			public string code;
			// Work name
			public string name;
			// Work types
			public List<BflWorkType> types;
		}

		// User's group Bafil project (assumed one group only, not XRT)
		public class BflProject
		{
			// Project code
			public string code;
			// Project name
			public string name;
			// Works for this project
			public List<BflWork> works;
		}

		// Response
		public class TrsprtAdmRefServiceListRep
		{
			// List of available services alias with date of last import
			public List<ServiceInfo> listitem;

			// List of users
			public List<string> um_users;

			// List of profiles
			public List<string> um_profiles;

			// List of Bafil projects
			public List<BflProject> projects;

			// SWIFT protocols list
			public string swiftlist;

			// Interflow types list
			public string interflist;

			// Optional error if any
			public Erreur error;
		}
		#endregion

		#region Service - Créer un service
		// Permissions
		public class ServicePermission
		{
			// Permissions
			[Required]
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Type (0 for user, 1 for profile, 2 for NOBODY")]
			public string type { get; set; }

			// Permissions name
			[Required]
			[DataMember]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "XRT", Required = false, Description = "Alias")]
			public string name { get; set; }
		}

		// SWIFT protocol
		public class ServiceProtocolSwift
		{
			// Rights
			[Required]
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Allowed (0 for FALSE, 1 for TRUE")]
			public string allowed { get; set; }

			// Request type
			[DataMember]
			[StringLength(100, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "camt.xxx.cfonb120.stm - Relevé de comptes AFB120", Required = true, Description = "Request type")]
			public string requesttype { get; set; } = "";

			// Read
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Read (0 for FALSE, 1 for TRUE")]
			public string read { get; set; } = "0";

			// Write
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Write (0 for FALSE, 1 for TRUE")]
			public string write { get; set; } = "0";
		}

		// PESIT protocol
		public class ServiceProtocolPesit
		{
			// Rights
			[Required]
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Allowed (0 for FALSE, 1 for TRUE")]
			public string allowed { get; set; }

			// Interval [PI7]
			[DataMember]
			[Range(0, 65535, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Interval [PI7] (between 0 and 65535")]
			public string inter { get; set; } = "0";

			// Window [PI7]
			[DataMember]
			[Range(0, 9, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfPropertyAttribute(Example = "1", Required = true, Description = "Window [PI7] (between 0 and 9")]
			public string fenet { get; set; } = "1";

			// Maximum Size [PI25]
			[DataMember]
			[Range(0, 4096, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Maximum Size [PI25] (between 0 and 4096")]
			public string size { get; set; } = "4096";

			// Label [PI37]
			[DataMember]
			[StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			[SwaggerWcfPropertyAttribute(Example = "Label", Required = true, Description = "Label [PI37]")]
			public string label { get; set; } = "";

			// Reservation Unit [PI41]
			[DataMember]
			[EnsureElementInListAttribute(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Reservation Unit [PI41] (0 for KB, 1 for Item")]
			public string unite { get; set; } = "0";

			// Maximum Value of Space Reservation [PI42]
			[DataMember]
			[Range(0, 999999999, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfPropertyAttribute(Example = "0", Required = true, Description = "Maximum Value of Space Reservation [PI42] (0 for Automatic Calculation or a numeric value")]
			public string valeu { get; set; } = "0";
		}
		#endregion

		#endregion
	}
}
