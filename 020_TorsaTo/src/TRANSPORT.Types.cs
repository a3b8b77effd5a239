/*
 * Declares the request and reply shapes nested in TRANSPORT for administering reference partners
 * and for describing contracts, links and protocol settings. Each partner operation pairs a Req
 * type, whose properties carry DataAnnotations and Swagger metadata, with a Rep type that holds an
 * Erreur field. ContractInfo and ContractLinkInfo gather shared fields and then one sub-object per
 * protocol or network kind. The types hold no logic, and their attribute rules take effect only
 * when a validator is run over an instance.
 */
using static TorsaTo.DTS;
using Sage.SCDTSCommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;


namespace TorsaTo
{
	public partial class TRANSPORT : ITRANSPORT
	{
		#region RefPartner

		#region List

		public partial class TrsprtAdmRefPartnerListReq
		{
		}

		/// <summary>
		/// Reply for the list operation: listitem holds PartnerInfo entries and error holds an
		/// Erreur. The matching ListReq has an empty body, so a list call sends no filter.
		/// </summary>
		public class TrsprtAdmRefPartnerListRep
		{
            public List<PartnerInfo> listitem;
            public Erreur error;
		}

		#endregion

		#region Create

		/// <summary>
		/// Create request. Only alias is mandatory; every other field is optional and checked only
		/// for maximum length.
		/// </summary>
		public class TrsprtAdmRefPartnerCreateReq
		{
			/// <summary>
			/// The pattern attribute on its own accepts null or empty text, which is why [Required]
			/// sits beside it. It must also match the whole value, so 'PARTNER1' passes while
			/// 'partner1' (lower case) or 'PARTNER123' (nine characters) fails.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty( Example = "PARTNER1", Required = true, Description = "Alias")]
			[Required]
			[RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string alias { get; set; }						// Partenaire technique
			/// <summary>
			/// StringLength checks only the upper bound: a null description passes, and a
			/// 36-character one fails with the message filled in with the attribute name and 35.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "Name of PARTNER1", Required = false, Description = "Name")]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string description { get; set; }						// Nom du partenaire
			/// <summary>
			/// addr1 and addr2 are capped at 31 characters, which is shorter than the 35 allowed
			/// for description and city.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "12 rue des alouettes", Required = false, Description = "Address 1")]
			[StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string addr1 { get; set; }                        // Adresse 1
			[DataMember]
			[SwaggerWcfProperty(Example = "Batiment 1 Etage 3", Required = false, Description = "Address 2")]
			[StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string addr2 { get; set; }                        // Adresse 2
			/// <summary>
			/// cp is held as text of up to 10 characters, so a postal code with a leading zero such
			/// as '01000' keeps that zero.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "37550", Required = false, Description = "Zip code")]
			[StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string cp { get; set; }                           // Code postal
			[DataMember]
			[SwaggerWcfProperty(Example = "SAINT AVERTIN", Required = false, Description = "City")]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string city { get; set; }                         // Ville
		}

		/// <summary>
		/// The create reply carries only the error field, and no partner data comes back.
		/// </summary>
		public class TrsprtAdmRefPartnerCreateRep
		{
			public Erreur error;
		}

		#endregion

		#region Update

		/// <summary>
		/// The update request repeats the create rules for alias, description, address, postal code
		/// and city. The alias must again be 1 to 8 upper-case letters or digits, matched against
		/// the whole value.
		/// </summary>
		public class TrsprtAdmRefPartnerUpdateReq
		{
			[DataMember]
			[SwaggerWcfProperty(Example = "PARTNER1", Required = true, Description = "Alias")]
			[Required]
			[RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string alias { get; set; }						// Partenaire technique
			[DataMember]
			[SwaggerWcfProperty(Example = "Name of PARTNER1", Required = false, Description = "Name")]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string description { get; set; }						// Nom du partenaire
			[DataMember]
			[SwaggerWcfProperty(Example = "12 rue des alouettes", Required = false, Description = "Address 1")]
			[StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string addr1 { get; set; }                        // Adresse 1
			[DataMember]
			[SwaggerWcfProperty(Example = "Batiment 1 Etage 3", Required = false, Description = "Address 2")]
			[StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string addr2 { get; set; }                        // Adresse 2
			[DataMember]
			[SwaggerWcfProperty(Example = "37550", Required = false, Description = "Zip code")]
			[StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string cp { get; set; }                           // Code postal
			[DataMember]
			[SwaggerWcfProperty(Example = "SAINT AVERTIN", Required = false, Description = "City")]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string city { get; set; }                         // Ville
			/// <summary>
			/// country allows up to 35 characters and is carried by the update request but not by
			/// the create request.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "FRANCE", Required = false, Description = "Country")]
			[StringLength(35, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string country { get; set; }                      // Pays
		}

		/// <summary>
		/// Like the create and delete replies, the update reply holds only an Erreur.
		/// </summary>
		public class TrsprtAdmRefPartnerUpdateRep
		{
			public Erreur error;
		}

		#endregion

		#region Delete

		/// <summary>
		/// The delete request takes an array of aliases, so several partners can be named in one
		/// call.
		/// </summary>
		public class TrsprtAdmRefPartnerDeleteReq
		{
			/// <summary>
			/// [Required] rejects a null array. The element attribute receives the same alias
			/// pattern used by create and update, plus the number 1000. Its error message covers
			/// both a disallowed value and an item count above the maximum. The Swagger example
			/// lists two aliases.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = new string[] { "PARTNER1", "PARTNER2" }, Pattern= "[A-Z0-9]{1,8}", Required = true, Description = "Partner alias list")]
			[Required]
			[EnsureElementRegularExpression("[A-Z0-9]{1,8}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
			public string[] aliaslist { get; set; }
		}

		public class TrsprtAdmRefPartnerDeleteRep
		{
			public Erreur error;
		}

		#endregion


		#endregion

		#region Contract


        /// <summary>
        /// Service is three plain public fields with no validation attributes. The name
        /// clintproject also appears on ContractEbicsBTF.
        /// </summary>
        public class Service
        {
            public string name;
            public string description;
            public string clintproject;
        }


		/// <summary>
		/// A name/value/type triple, used as the element type of the EBICS read and write parameter
		/// lists and of the SWIFT write parameter list.
		/// </summary>
		public class ContractInfoParam
		{
			[DataMember]
			[SwaggerWcfProperty( Example = "VAR1", Required = false, Description = "Parameter name")]
			public string name { get; set; }                 // Nom de la variable

			[DataMember]
			[SwaggerWcfProperty( Example = "TEST", Required = false, Description = "Parameter value")]
			public string value { get; set; }                // Valeur de la variable

			/// <summary>
			/// The list given to the attribute names exactly six type words, matching the Swagger
			/// description. value stays text whatever the type, so a Boolean or Date parameter
			/// still travels as a string.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[] { "Boolean", "Date", "DateTime", "Integer", "String", "Time" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty( Example = "String", Required = false, Description = "Parameter type : Boolean, Date, DateTime, Integer, String or Time")]
			public string type { get; set; }
		}


		/// <summary>
		/// EBICS settings, split into read-side and write-side groups that each have their own
		/// ContractInfoParam list. Every scalar here, including testmode, is a string with no
		/// validation attribute.
		/// </summary>
		public class ContractInfoEbics
		{
			public string url;
			public string testmode;
			public string alias;
			public string autocert;
			public string readordertype;
			public string readfileformat;
			public string readcountrycode;
			public string readperiodtype;
			/// <summary>
			/// readperiodfrom and readperiodto are plain strings, so their format and their order
			/// are not checked by this type.
			/// </summary>
			public string readperiodfrom;
			public string readperiodto;
			public string readperiodcalendar;
			public List<ContractInfoParam> readparams;
			public string writeordertype;
			public string writefileformat;
			public string writecountrycode;
			public string writerecses;
			public string writereccnx;
			public string writerecflag;
			public List<ContractInfoParam> writeparams;
		}


		/// <summary>
		/// File settings: a read path with a delete-source flag and a write path with an overwrite
		/// flag, all held as strings.
		/// </summary>
		public class ContractInfoFile
		{
			public string readfile;
			public string readdeletesrc;
			public string writefile;
			public string writeoverwritetarget;
		}


		/// <summary>
		/// Mail settings: the read side holds search fields and the write side holds message
		/// fields. ContractInfoX400 reuses several of these names.
		/// </summary>
		public class ContractInfoMail
		{
			public string reademitaddress;
			public string readpjname;
			public string readsearchstr;
			public string readsearchflag;
			public string writeobject;
			public string writetext;
			public string writeaddress;
		}


		/// <summary>
		/// The Etebac3 read and write parameters are single strings, unlike the EBICS lists of
		/// ContractInfoParam.
		/// </summary>
		public class ContractInfoEtebac3
		{
			public string readparams;
			public string readrecall;
			public string writeparams;
		}


		/// <summary>
		/// Ext settings combine parameter strings with the same file and flag fields that
		/// ContractInfoFile uses for each side.
		/// </summary>
		public class ContractInfoExt
		{
			public string readparams;
			public string readfile;
			public string readdeletesrc;
			public string writeparams;
			public string writefile;
			public string writeoverwritetarget;
		}


		/// <summary>
		/// PADEF settings. writerecordsize, writeamountlength and writeamountpos are strings, so no
		/// numeric range is enforced on them here.
		/// </summary>
		public class ContractInfoPadef
		{
			public string url;
			public string contract;
			public string user;
			public string pin;
			public string readentity;
			public string readfiletype;
			public string readperiodtype;
			public string readperioddate;
			public string readperiodcalendar;
			public string readreference;
			public string writeentity;
			public string writefiletype;
			public string writerecordsize;
			public string writeamountlength;
			public string writeamountpos;
			public string writecurrency;
			public string writereference;
		}


		/// <summary>
		/// FTP settings. The four script fields carry no read or write prefix, while each side has
		/// its own directory, file, command and date/time format fields.
		/// </summary>
		public class ContractInfoFtp
		{
			public string user;
			public string password;
			public string account;
			public string scriptbegin;
			public string scriptend;
			public string scriptenhanced;
			public string scriptengine;
			public string readdirectory;
			public string readfile;
			public string readcmdbeforerecv;
			public string readdeletefile;
			public string readcheckdatetime;
			public string readdatefmt;
			public string readtimefmt;
			public string writedirectory;
			public string writefile;
			public string writecmdbeforesend;
			public string writesendcmdfile;
			public string writelocalcmdfile;
			public string writeremotecmdfile;
			public string writecheckdatetime;
			public string writedatefmt;
			public string writetimefmt;
		}


		/// <summary>
		/// Like ContractInfoParam, but the parameter type is a code: type must be '0' or '1', which
		/// the Swagger text maps to a string parameter and a file parameter.
		/// </summary>
		public class ContractInfoHttpParam
		{
			[DataMember]
			[SwaggerWcfProperty(Example = "VAR1", Required = false, Description = "Parameter name")]
			public string name { get; set; }                 // Nom de la variable

			[DataMember]
			[SwaggerWcfProperty(Example = "TEST", Required = false, Description = "Parameter value")]
			public string value { get; set; }                // Valeur de la variable

			[DataMember]
			[EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Parameter type : 0 for String, 1 for File")]
			public string type { get; set; }                 // Type du parametre : 0 : texte, 1 : fichier
		}


		/// <summary>
		/// HTTP settings. readparams is a list of ContractInfoHttpParam, so one read can mix text
		/// and file parameters, while the write side has only writefile.
		/// </summary>
		public class ContractInfoHttp
		{
			public string user;
			public string password;
			public string scriptbegin;
			public string scriptend;
			public string scriptenhanced;
			public string scriptengine;
			public string readfile;
			public List<ContractInfoHttpParam> readparams;
			public string readmultipart;
			public string writefile;
		}


		/// <summary>
		/// SFTP settings. authtype, sshfile and sshpwd sit beside user and password. The read side
		/// also has readrenamefile and readnewfilename, which ContractInfoFtp does not have.
		/// </summary>
		public class ContractInfoSftp
		{
			public string user;
			public string password;
			public string sshfile;
			public string sshpwd;
			public string authtype;
			public string readdirectory;
			public string readcmdbeforerecv;
			public string readfile;
			public string readdeletefile;
			public string readrenamefile;
			public string readnewfilename;
			public string writedirectory;
			public string writefile;
			public string writecmdbeforesend;
			public string writesendcmdfile;
			public string writelocalcmdfile;
			public string writeremotecmdfile;
		}


		/// <summary>
		/// X400 settings. The write side has the object, text and address fields of
		/// ContractInfoMail plus importance, criteria, receipt, message type and version; the read
		/// side mirrors the mail search fields.
		/// </summary>
		public class ContractInfoX400
		{
			public string writeobject;
			public string writetext;
			public string writeaddress;
			public string writeimportance;
			public string writecriteria;
			public string writereceptack;
			public string writemsgtype;
			public string writeversion;
			public string readaddress;
			public string readpjname;
			public string readsearchstr;
			public string readsearchflag;
		}


		/// <summary>
		/// PeSIT settings, kept as untyped strings with the names as they stand.
		/// </summary>
		public class ContractInfoPesit
		{
			public string dempi3;
			public string dempi3b;
			public string ctlaccpi5;
			public string servpi4;
			public string servpi4b;
			public string preconnectmsg;
			public string connmsgpi99;
			public string selnmsgpi99;
			public string filetypepi11;
			public string filenamepi12;
			public string compresspi21;
		}


		/// <summary>
		/// SWIFT settings, with directory and file fields on each side. Only the write side has a
		/// ContractInfoParam list.
		/// </summary>
		public class ContractInfoSwift
		{
			public string readdirectory;
			public string readnature;
			public string readfile;
			public string readsenderbic;
			public string readreceiverbic;
			public string readfileformat;
			public string writedirectory;
			public string writefile;
			public string writeservice;
			public string writereconciliation;
			public List<ContractInfoParam> writeparams;
		}


        /// <summary>
        /// The full contract: common fields first, then twelve protocol sub-objects. They are plain
        /// fields, so nothing here forces exactly one sub-object to be filled or ties the protocol
        /// field to the filled one.
        /// </summary>
        public class ContractInfo
		{
			public string partner;
			public string protocol;
			public string service;
			public string client;
			public string description;
			/// <summary>
			/// valfromdate and valtodate are strings, so their format and their order are not
			/// checked here.
			/// </summary>
			public string valfromdate;
			public string valtodate;
			public string oppos;
			public string pki;
			public string fmtrec;
			public string detectzip;
			public string fmtemi;
			public string link;
			public string internsignprot;
			public string realsignprot;
			public string envrtype;
			public string envrchif;
			public string envrsign;
			public string envrsigncert;
			public string envwtype;
			public string envwchif;
			public string envwchifcert;
			public string envwsign;
			public string envwsigncert;
            public ContractInfoEbics ebics;
            public ContractInfoFile file;
            public ContractInfoMail mail;
            public ContractInfoEtebac3 etebac3;
            public ContractInfoExt ext;
            public ContractInfoPadef padef;
            public ContractInfoFtp ftp;
			public ContractInfoHttp http;
			public ContractInfoSftp sftp;
			public ContractInfoX400 x400;
			public ContractInfoPesit pesit;
			public ContractInfoSwift swift;
		}


		/// <summary>
		/// X25 link parameters. Here the validation attributes do apply, unlike on the contract
		/// sub-objects above.
		/// </summary>
		public class ContractLinkX25
		{
			/// <summary>
			/// numto and numfrom accept up to 56 characters from ASCII 0x00–0x7F with A–Z and a–z
			/// left out. Digits and punctuation such as '02-46' pass, '0246ABC' fails, and empty
			/// text passes.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty( Example = "0246332211", Required = false, Description = "Call Number")]
			[RegularExpression("[\\x00-\\x40\\x5B-\\x60\\x7B-\\x7F]{0,56}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public string numto { get; set; }

			[DataMember]
			[SwaggerWcfProperty( Example = "0356332412", Required = false, Description = "Caller Number")]
			[RegularExpression("[\\x00-\\x40\\x5B-\\x60\\x7B-\\x7F]{0,56}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string numfrom { get; set; }

			/// <summary>
			/// userdata must be hex digits, at most 32 of them, which is 16 bytes at two digits per
			/// byte. The facility field below allows 218 hex digits.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty( Example = "4C656361", Required = false, Description = "User Data")]
			[RegularExpression("[a-fA-F0-9]{0,32}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string userdata { get; set; }

			[DataMember]
			[SwaggerWcfProperty( Example = "4C656361", Required = false, Description = "Facilities")]
			[RegularExpression("[a-fA-F0-9]{0,218}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string facility { get; set; }
		}


		/// <summary>
		/// TCP/IP link parameters. ras, host, port and the two certificate names are checked only
		/// for length.
		/// </summary>
		public class ContractLinkTCPIP
		{
			[DataMember]
			[SwaggerWcfProperty(Example = @"Connexion haut débit", Required = false, Description = @"Remote Network Access")]
			[StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string ras { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "http://localhost", Required = false, Description = "URL or Host Name")]
			[StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string host { get; set; }

			/// <summary>
			/// port is text of up to 80 characters, so either a number such as '80' or a service
			/// name fits.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "80", Required = false, Description = "Port Number or Service Name")]
			[StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string port { get; set; }

			/// <summary>
			/// secprot takes one of the listed numeric codes as text, and the empty string is also
			/// in the list. The Swagger description maps each code, for example '2048' to TLS 1.2.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[] { "", "8", "32", "128", "512", "2048", "8192" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "8", Required = false, Description = "Secure Channel Type : 8 for SSL 2.0, 32 for SSL 3.0, 128 for TLS 1.x or TLS 1.0, 512 for TLS 1.1, 2048 for TLS 1.2, 8192 for TLS 1.3")]
			public string secprot { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "CLIENTCERT", Required = false, Description = "Client Certificate")]
			[StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string clientcert { get; set; }

			/// <summary>
			/// ciphersuite is a list checked by EnsureElementsInList against fourteen algorithm
			/// names. The Swagger example is ['SHA-256', 'RSA'].
			/// </summary>
			[DataMember]
			[EnsureElementsInList(new string[] { "MD2", "MD4", "MD5", "SHA-1", "SHA-256", "DES", "3DES", "RC2", "RC4", "AES", "AES 128", "AES 256", "RSA", "Diffie-Hellman" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = new string[] { "SHA-256", "RSA" }, Required = false, Description = @"Encryption Sequence : ")]
			public List<string> ciphersuite { get; set; }

			/// <summary>
			/// The minimum and maximum key sizes share the same allowed list, which includes the
			/// empty string. Each is checked on its own against that list.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[] { "", "40", "56", "64", "128", "160", "192", "256" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "40", Required = false, Description = "Cipher min key size : 40, 56, 64, 128, 160, 192, 256")]
			public string cipherminkeysize { get; set; }

			[DataMember]
			[EnsureElementInList(new string[] { "", "40", "56", "64", "128", "160", "192", "256" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "256", Required = false, Description = "Cipher max key size : 40, 56, 64, 128, 160, 192, 256")]
			public string ciphermaxkeysize { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "SERVCERT", Required = false, Description = "Server Certificate")]
			[StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string servcert { get; set; }
		}


		/// <summary>
		/// ISDN link parameters. They combine ISDN numbers with B2/B3 settings and a second set of
		/// X25 fields.
		/// </summary>
		public class ContractLinkISDN
		{
			[DataMember]
			[SwaggerWcfProperty( Example = "0246332211", Required = false, Description = "ISDN Call Number")]
			[RegularExpression("[\\x00-\\x40\\x5B-\\x60\\x7B-\\x7F]{0,56}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string numto { get; set; }

			[DataMember]
			[SwaggerWcfProperty( Example = "0356332412", Required = false, Description = "ISDN Caller Number")]
			[RegularExpression("[\\x00-\\x40\\x5B-\\x60\\x7B-\\x7F]{0,56}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string numfrom { get; set; }

			/// <summary>
			/// protocol must be '1' or '2', which the Swagger text maps to Transparent and X25.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[] { "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty( Example = "1", Required = false, Description = "Protocol : 1 for Transparent, 2 for X25")]
			public string protocol { get; set; }

			[DataMember]
			[EnsureElementInList(new string[] { "8", "128" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty( Example = "8", Required = false, Description = @"B2 Modulo Mode : 8 for Normal, 128 for Extended")]
			public string modub2 { get; set; }

			/// <summary>
			/// Range(1, 7) on a string property converts the text to an int before comparing, so
			/// '3' passes and '8' fails. Null or empty text passes, so the field stays optional.
			/// </summary>
			[DataMember]
			[Range(1, 7, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfProperty( Example = "1", Required = false, Description = @"B2 Window Size : from 1 to 7")]
			public string sizeb2 { get; set; }

			/// <summary>
			/// modub3 and modub2 take the same two values, '8' (normal) or '128' (extended), and
			/// the window sizes take 1 to 7.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[] { "8", "128" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty( Example = "8", Required = false, Description = @"B3 Modulo Mode : 8 for Normal, 128 for Extended")]
			public string modub3 { get; set; }

			[DataMember]
			[Range(1, 7, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
			[SwaggerWcfProperty( Example = "1", Required = false, Description = @"B3 Window Size : from 1 to 7")]
			public string sizeb3 { get; set; }

			/// <summary>
			/// x25numto and x25numfrom allow 46 characters, ten fewer than the ISDN numbers above,
			/// and use the same letter-free character class.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty( Example = "0246332211", Required = false, Description = "X25 Call Number")]
			[RegularExpression("[\\x00-\\x40\\x5B-\\x60\\x7B-\\x7F]{0,46}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string x25numto { get; set; }

			[DataMember]
			[SwaggerWcfProperty( Example = "0356332412", Required = false, Description = "X25 Caller Number")]
			[RegularExpression("[\\x00-\\x40\\x5B-\\x60\\x7B-\\x7F]{0,46}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string x25numfrom { get; set; }

			[DataMember]
			[SwaggerWcfProperty( Example = "4C656361", Required = false, Description = "X25 User Data")]
			[RegularExpression("[a-fA-F0-9]{0,32}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string x25userdata { get; set; }

			/// <summary>
			/// The X25 facilities here are capped at 58 hex digits, against 218 on ContractLinkX25.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty( Example = "4C656361", Required = false, Description = "X25 Facilities")]
			[RegularExpression("[a-fA-F0-9]{0,58}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string x25facility { get; set; }
		}


		/// <summary>
		/// X28 (PAD) link parameters.
		/// </summary>
		public class ContractLinkX28
		{
			[DataMember]
			[SwaggerWcfProperty(Example = "User Data", Required = false, Description = "PAD Call Number")]
			[StringLength(21, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string numto { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "Transpac", Required = false, Description = "PAD Model")]
			[StringLength(21, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string padmodel { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "N.U.I.", Required = false, Description = "PAD NUI")]
			[StringLength(41, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string nui { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "pwd1", Required = false, Description = "PAD Password")]
			[StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string pwd { get; set; }

			/// <summary>
			/// sendmode is one of four codes, '0' to '3', each mapped to a send trigger in the
			/// Swagger text.
			/// </summary>
			[DataMember]
			[EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
			[SwaggerWcfProperty(Example = "0", Required = false, Description = "Data Send Mode : 0 for Transmission Delay, 1 for Buffer Full, 2 for Data Forwarding Character, 3 for Signal break")]
			public string sendmode { get; set; }

			/// <summary>
			/// x25numto uses the 56-character letter-free pattern. By contrast, x25userdata below
			/// is a free 16-character string rather than hex digits.
			/// </summary>
			[DataMember]
			[SwaggerWcfProperty(Example = "0246332211", Required = false, Description = "X25 Call Number")]
			[RegularExpression("[\\x00-\\x40\\x5B-\\x60\\x7B-\\x7F]{0,56}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
			public string x25numto { get; set; }

			[DataMember]
			[SwaggerWcfProperty(Example = "User Data", Required = false, Description = "X25 User Data")]
			[StringLength(16, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string x25userdata { get; set; }
		}


		/// <summary>
		/// PSTN link: numtel is limited to 21 characters only, with no character pattern, unlike
		/// the ISDN and X25 numbers.
		/// </summary>
		public class ContractLinkPSTN
		{
			[DataMember]
			[SwaggerWcfProperty(Example = "0241235455", Required = false, Description = "Phone Number")]
			[StringLength(21, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
			public string numtel { get; set; }
		}


		/// <summary>
		/// Link description with one sub-object per network kind: X25, TCP/IP, ISDN, X28 and PSTN.
		/// The validated properties sit inside these sub-objects, while the link's own fields, such
		/// as nettype and netalias, carry no attributes.
		/// </summary>
		public class ContractLinkInfo
		{
			public string partner;
			public string protocol;
			public string alias;
			public string description;
			public string reltot;
			public string relint;
			public string domain;
			public string protdisp;
			public string nettype;
			public string netalias;
			public ContractLinkX25 x25;
            public ContractLinkTCPIP tcpip;
            public ContractLinkISDN isdn;
            public ContractLinkX28 x28;
            public ContractLinkPSTN pstn;
        }


		/// <summary>
		/// Five string fields with no validation attributes.
		/// </summary>
		public class ContractDispoInfo
		{
			public string domain;
			public string categ;
			public string protocol;
			public string dispo;
			public string type;
		}


		/// <summary>
		/// Repeats partner, protocol, description, valfromdate, valtodate and oppos from
		/// ContractInfo and adds swiftbank and swifttest.
		/// </summary>
		public class ContractProtocolInfo
		{
			public string partner;
			public string protocol;
			public string description;
			public string valfromdate;
			public string valtodate;
			public string oppos;
			public string swiftbank;
			public string swifttest;
		}


		/// <summary>
		/// EBICS state of a contract. Identifiers, certificate fields and the two digest fields are
		/// all kept as plain strings.
		/// </summary>
		public class ContractEbicsState
		{
			public string partner;
			public string alias;
			public string status;
			public string signer;
			public string partnerid;
			public string userid;
			public string version;
			public string hostid;
			public string standard;
			public string username;
			public string certsign;
			public string certauth;
			public string certchif;
			public string useinihia;
			public string orderid;
			public string initdatetime;
			public string e002digest;
			public string x002digest;
		}


		/// <summary>
		/// Shares clintproject with Service. Like the other types in this section, every field is
		/// an unvalidated string.
		/// </summary>
		public class ContractEbicsBTF
		{
			public string libformat;
			public string read;
			public string clintproject;
			public string zkaordertype;
			public string fileformat;
			public string msgname;
			public string msgvariant;
			public string msgversion;
			public string msgformat;
			public string svcname;
			public string svcoptions;
			public string scope;
			public string container;
		}

		#endregion
	}
}
