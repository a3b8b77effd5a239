/*
 * Declares the request and reply shapes of an administration web service as plain classes. Their
 * properties carry DataMember marks for serialization, DataAnnotations and custom validation
 * attributes checked on incoming requests, and SwaggerWcf metadata that documents each field with
 * an example. The requests cover event-triggered commands with notification messages, currencies,
 * workspace settings, purges, file locks, rule and status reports, signer listings and signer
 * groups. Reply classes derive from ErrorRep and add lists. Only PurgeReq has behaviour of its
 * own, resetting its flags on construction and before deserialization, while some requests give
 * defaults through property initializers.
 */
namespace TorsaTo.PDSADMIN
{
    using System;
    using System.Runtime.Serialization;
    using System.ServiceModel.Web;
    using System.Collections.Generic;
    using System.Linq;
    using System.Data;
    using System.Data.Common;

    using static TorsaTo.SIGN;
    using SwaggerWcf.Attributes;
    using System.Runtime.Serialization.Json;
    using System.Security.Policy;
    using System.IO;
    using System.Text.RegularExpressions;

    using DevTrends.WCFDataAnnotations;
    using System.ComponentModel.DataAnnotations;
    using Sage.SCDTSCommonLib;

    // ===================================================================
    // PdsAdmin: Exits/Messges
    // ===================================================================
    public class SaveExitReq
    {
        /// <summary>
        /// Required never fails on an int, since a value type always holds a value; an id left out
        /// of the request stays 0.
        /// </summary>
        [DataMember][Required]          [SwaggerWcfProperty(Example = "12", Required = true, Description = "Treatment reference")] public int id { get; set; }                                                                                         // Id à mettre à jour
        /// <summary>
        /// Ten event names are handed to EnsureElementInList for the check; Required separately
        /// rejects a null evt.
        /// </summary>
        [DataMember][Required][EnsureElementInList("prepared", "prepwithrejects", "rejected", "deleted", "returned", "signedr1", "signed", "sent", "nosig", "errlock" , ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "signed", Required = true, Description = "Event type")] public string evt { get; set; }
        /// <summary>
        /// StringLength accepts null, so label may be omitted; a 31-character label fails, with {1}
        /// shown as 30 in the message.
        /// </summary>
        [DataMember][StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]  [SwaggerWcfProperty(Example = "Description", Required = false, Description = "Treatment description")] public string label { get; set; }
        /// <summary>
        /// Unlike partner below, a star is accepted only on its own: "*" and "APP_1" match, while
        /// "AP*" does not. Without Required, an omitted app passes, because RegularExpression
        /// treats null as valid.
        /// </summary>
        [DataMember][RegularExpression("^(\\*|[a-zA-Z0-9_]{0,8})$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "APP1", Required = true, Description = "Application")] public string app { get; set; }                                                                                                                      // Application
        /// <summary>
        /// A star may sit anywhere among one to eight letters, digits or underscores, so "BN*"
        /// matches while "BNP-1" fails on the hyphen. Required rejects null and, by default, an
        /// empty string.
        /// </summary>
        [DataMember][Required][RegularExpression("^[a-zA-Z0-9_*]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "BNP",     Required = true,  Description = "Partner filter.")] public string partner { get; set; }                                                                  // Partenaire
        /// <summary>
        /// The protocol value is checked by EnsureElementInProtocolListWithStar, and Required
        /// rejects a null protocol.
        /// </summary>
        [DataMember][Required][EnsureElementInProtocolListWithStar(ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole filter")] public string protocol { get; set; }                                                               // Support EBICS
        /// <summary>
        /// Same pattern as partner: one to eight letters, digits, underscores or stars.
        /// </summary>
        [DataMember][Required][RegularExpression("^[a-zA-Z0-9_*]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "SCT", Required = true,    Description = "Service filter.")] public string service { get; set; }                                                                   // Service
        /// <summary>
        /// Any characters except a line break are allowed, spaces included, as long as there are
        /// one to eight of them; "CLIENT 01" has nine and fails.
        /// </summary>
        [DataMember][Required][RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "CLIENT",      Required = true,   Description = "Client filter.")] public string client { get; set; }                                                                     // Client
        /// <summary>
        /// Same three signature choices as the sig field of EditRulesCreateReq and
        /// EditStatusCreateReq.
        /// </summary>
        [DataMember][Required][EnsureElementInList("real", "intern", "*", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "*", Required = true, Description = "Signature filter (real / intern / *)")] public string sigint { get; set; }                                                                                                         // Signature : réelle, interne
        /// <summary>
        /// command, arg and dir share a 250-character cap and may each be omitted, since
        /// StringLength passes null.
        /// </summary>
        [DataMember][StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "TEST.EXE",         Required = true, Description = "Command line")] public string command { get; set; }                                                                                               // Commande
        [DataMember][StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "ARG1"   , Required = true, Description = "Command line arguments")] public string arg { get; set; }                                                                                                   // Arguments
        [DataMember][StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "C:\\Tmp", Required = true, Description = "Working directory")] public string dir { get; set; }                                                                                                  // Répertoire de travail
        /// <summary>
        /// As with id, Required adds no check on this int, so an absent order stays 0.
        /// </summary>
        [DataMember][Required]          [SwaggerWcfProperty(Example = "0", Required = true, Description = "Treatment order")] public int order { get; set; }                                                                                   // Ordre de traitement
        /// <summary>
        /// Range is inclusive: 0 and 3600 pass, while 3601 fails with "Value for timeout must be
        /// between 0 and 3600.".
        /// </summary>
        [DataMember][Required][Range(0, 3600, ErrorMessage ="Value for {0} must be between {1} and {2}.")] [SwaggerWcfProperty(Example = "30", Required = true, Description = "Exit timeout")] public int timeout { get; set; }                                                                                                  // Durée de traitement
        /// <summary>
        /// Required has no effect on bool members, so an absent serial, show or foreground stays
        /// false.
        /// </summary>
        [DataMember][Required] [SwaggerWcfProperty(Example = "false", Required = true, Description = "Exit serialized")] public bool serial { get; set; }                                                                                                  // Exécution en série
        [DataMember][Required] [SwaggerWcfProperty(Example = "false", Required = true, Description = "Exit show")] public bool show { get; set; }                                                                                                // Affichage
        [DataMember][Required] [SwaggerWcfProperty(Example = "false", Required = true, Description = "Exit foreground")] public bool foreground { get; set; }
        /// <summary>
        /// Required rejects a null list only; an empty msgs list passes, because RequiredAttribute
        /// tests non-string values for null alone.
        /// </summary>
        [DataMember][Required] [SwaggerWcfProperty(Example = "", Required = true, Description = "Notification messages")] public List<ExitMsgItem> msgs { get; set; }    // Notifications déclenchées sur réussite et/ou échec du traitement
    }

    /// <summary>
    /// Carries the aliases to delete, with 25 passed to ArrayElementMaxLength as the bound for each
    /// element.
    /// </summary>
    public class DeleteExitListReq
    {
        [DataMember][Required][ArrayElementMaxLength(25, ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "MSG1", Required = true, Description = "Message alias")] public List<string> aliases { get; set; }                                                                                               // Alias, groups
    }

    public class ExitRefListReq
    {
        /// <summary>
        /// Swagger describes the ids as an ordered list; validation checks only that the list
        /// itself is present, not its contents.
        /// </summary>
        [DataMember][Required] [SwaggerWcfProperty(Example = "[1,23,45]", Required = true, Description = "Exit ref. ordered list")]  public List<int> ids { get; set; }                                                                                     // Id à récupérer
    }

    /// <summary>
    /// Payload for saving a currency. key names the currency being updated and may be left out,
    /// while alias carries the code itself.
    /// </summary>
    public class SaveAdmCurrencyReq
    {
        /// <summary>
        /// key is optional and alias is required; both allow at most three characters, so "EURO"
        /// fails in either.
        /// </summary>
        [DataMember][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "EUR", Required = false, Description = "Currency code to update")] public string key { get; set; }                                                         // Code devise à mettre à jour
        [DataMember][Required][StringLength(31, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "EURO", Required = true, Description = "Currency name")] public string name { get; set; }                                                   // Libelle devise
        [DataMember][Required][StringLength(3, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "EUR", Required = true, Description = "Currency code")] public string alias { get; set; }                                                        // Code devise
        /// <summary>
        /// Required adds no check on the bool and double below, so omitted values become false and
        /// 0.
        /// </summary>
        [DataMember][Required] [SwaggerWcfProperty(Example = "true", Required = true, Description = "Is reference currency")] public bool isref { get; set; }                                                               // Devise de référence [0,1]
        [DataMember][Required] [SwaggerWcfProperty(Example = "1.0", Required = true, Description = "Currency rate")] public double rate { get; set; }                                                                 // Cours devise
    };

    /// <summary>
    /// Reply item with no validation or DataMember marks; nbdec is held as a double.
    /// </summary>
    public class AdmCurrencyItem
    {
        public string name { get; set; }                                                                        // Libelle devise
        public string desc { get; set; }                                                                        // Description
        public double nbdec { get; set; }                                                                       // Nb décimales
    };

    /// <summary>
    /// Reply carrying two lists of different shapes: list reuses the request class
    /// SaveAdmCurrencyReq, while currencies uses AdmCurrencyItem.
    /// </summary>
    public class AdmCurrencyListRep : ErrorRep
    {
        public List<SaveAdmCurrencyReq> list { get; set; }                                                           // Liste des nouvelles currencies crées
        public List<AdmCurrencyItem> currencies { get; set; }                                                    // Devises de administration renvoyée
    };

    public class DeleteAdmCurrencyListReq
    {
        /// <summary>
        /// Same per-element bound of 25 as DeleteExitListReq, even though a currency alias is
        /// limited to 3 characters when saved.
        /// </summary>
        [DataMember][Required][ArrayElementMaxLength(25, ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "EUR", Required = true, Description = "Alias")] public List<string> aliases { get; set; }                                                                                                               // Code devise
    };

    /// <summary>
    /// Reply counterpart of SaveConfigReq. It also returns installpath, which the request cannot
    /// set.
    /// </summary>
    public class ConfigRep : ErrorRep
    {
        public string installpath { get; set; }                                                              // Répertoire d'installation PDS
        public string workspace { get; set; }                                                                // Répertoire de travail
        public string server { get; set; }                                                                   // Serveur de communication
        public string separator { get; set; }                                                                // Séparateur
    };

    public class SaveConfigReq
    {
        /// <summary>
        /// workspace is required and server optional; both are capped at 260 characters.
        /// </summary>
        [DataMember][Required][StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "c:\\workspace", Required = true, Description = "Working directory")] public string workspace { get; set; }                                                                    // Répertoire de travail
        [DataMember][StringLength(260, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "MACHINE", Required = false, Description = "Communication machine")] public string server { get; set; }                                                                    // Serveur de communication
        /// <summary>
        /// Required together with StringLength(1) means exactly one character: an empty string
        /// fails Required, and "//" fails the length check.
        /// </summary>
        [DataMember][Required][StringLength(1, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "/", Required = true, Description = "Separator")] public string separator { get; set; }                                                                 // Séparateur
    }

    /// <summary>
    /// Three flags select which stores to purge; all start false, so a request purges only what it
    /// sets to true.
    /// </summary>
    public class PurgeReq
    {
        [DataMember]
        [SwaggerWcfProperty(Example = "true", Required = false, Description = "Archives purge")]
        public bool files { get; set; }                                                           // Purge Archives

        [DataMember]
        [SwaggerWcfProperty(Example = "true", Required = false, Description = "Log purge")]
        public bool log { get; set; }                                                             // Purge Log

        [DataMember]
        [SwaggerWcfProperty(Example = "true", Required = false, Description = "History purge")]
        public bool hst { get; set; }                                                             // Purge Historique

        /// <summary>
        /// Objects built in code start with every flag false.
        /// </summary>
        public PurgeReq()
        {
            SetDefaults();
        }

        /// <summary>
        /// DataContractSerializer and its JSON counterpart create objects without running
        /// constructors. This callback runs before members are read, so it gives an omitted flag
        /// its false value during deserialization.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            SetDefaults();
        }

        /// <summary>
        /// Single place for the defaults, shared by the constructor and the deserialization
        /// callback. A new flag must be reset here so both paths stay aligned.
        /// </summary>
        private void SetDefaults()
        {
            files = false;
            log = false;
            hst = false;
        }
    };

    /// <summary>
    /// The element type is the Erreur class nested in SIGN, the type that the using static
    /// directive also brings into scope.
    /// </summary>
    public class PurgeRep : ErrorRep
    {
        /// <summary>
        /// Liste des erreurs flux
        /// </summary>
        public List<SIGN.Erreur> list { get; set; }
    };

    /// <summary>
    /// id is a long, whereas UnlockListReq.ids holds int values; an id from this reply fits that
    /// request only if it is at most 2147483647.
    /// </summary>
    public class FileLockItem
    {
        public long id { get; set; }                                                                            // Id fichier
        public string type { get; set; }                                                                        // Type fichier
        public string user { get; set; }                                                                        // Utilisateur verrou sur fichier
        public string desc { get; set; }                                                                        // Description fichier
    };

    public class LockListRep : ErrorRep
    {
        /// <summary>
        /// Unlike the request classes, the lock reply types carry no DataMember or validation
        /// marks.
        /// </summary>
        public List<FileLockItem> list { get; set; }                                                              // Liste des fichiers verrouillés
    };

    public class UnlockListReq
    {
        /// <summary>
        /// Required rejects only a null list; an empty ids list passes validation.
        /// </summary>
        [DataMember][Required] [SwaggerWcfProperty(Required = true, Description = "File reference list")] public List<int> ids { get; set; }                                                  // Liste des Identifiants de fichiers
    };

    /// <summary>
    /// Filter set for a rules report. rpt chooses loading by contract ("cntr") or by signer
    /// ("sig"), and the remaining members are filters that accept a star.
    /// </summary>
    public class EditRulesCreateReq
    {
        /// <summary>
        /// Only "cntr" and "sig" are handed to EnsureElementInList as accepted report kinds.
        /// </summary>
        [DataMember][Required][EnsureElementInList("cntr", "sig", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "cntr", Required = true, Description = "report (rules by contract/signer).")] public string rpt { get; set; }                                                                  // Chargement par contrat / Chargement par signataire
        [DataMember][Required][RegularExpression("^[a-zA-Z0-9_*]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "BNP", Required = true, Description = "Partner filter.")] public string partner { get; set; }                // Parternaire
        [DataMember][Required][EnsureElementInProtocolListWithStar(ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole filter")] public string protocol { get; set; }               // Support EBICS
        [DataMember][Required][RegularExpression("^[a-zA-Z0-9_*]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "Service filter.")] public string service { get; set; }                 // Rule.Service : Service
        /// <summary>
        /// Same rule as client in SaveExitReq: any one to eight characters.
        /// </summary>
        [DataMember][Required][RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "CLIENT", Required = true, Description = "Client filter.")] public string client { get; set; }                                // Client
        [DataMember][Required][EnsureElementInList("real", "intern", "*", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "*", Required = true, Description = "Signature filter (real / intern / *)")] public string sig { get; set; }
        /// <summary>
        /// rank is the only member here without Required; its three accepted values are passed to
        /// EnsureElementInList.
        /// </summary>
        [DataMember]          [EnsureElementInList("*", "1", "2", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "*", Required = false, Description = "Signature rank")] public string rank { get; set; }
    };

    /// <summary>
    /// Unlike EditRulesCreateReq, no filter here is Required. Each may be omitted, and the
    /// regular-expression and length attributes let null values through.
    /// </summary>
    public class EditStatusCreateReq
    {
        [DataMember][RegularExpression("^[a-zA-Z0-9_*]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "BNP", Required = false, Description = "Partner filter.")] public string partner { get; set; }                // Parternaire
        [DataMember][EnsureElementInProtocolListWithStar(ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "ebics", Required = false, Description = "Protocole filter")] public string protocol { get; set; }               // Support EBICS
        [DataMember][RegularExpression("^[a-zA-Z0-9_*]{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "SCT", Required = false, Description = "Service filter.")] public string service { get; set; }                 // Service
        [DataMember][RegularExpression("^.{1,8}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")] [SwaggerWcfProperty(Example = "CLIENT", Required = false, Description = "Client filter.")] public string client { get; set; }                                // Client
        [DataMember][EnsureElementInList("real", "intern", "*", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "*", Required = false, Description = "Signature filter (real / intern / *)")] public string sig { get; set; }
        /// <summary>
        /// reffrom and refto are unsigned, so a negative bound cannot be carried; when omitted they
        /// stay 0.
        /// </summary>
        [DataMember] [SwaggerWcfProperty(Example = 123, Required = false, Description = "Reference from value")]   public uint reffrom { get; set; }
        [DataMember] [SwaggerWcfProperty(Example = 123, Required = false, Description = "Reference to value")]   public uint refto { get; set; }
        /// <summary>
        /// refext allows up to 128 characters, and a null value passes StringLength.
        /// </summary>
        [DataMember][StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "ref", Required = false, Description = "External reference")] public string refext { get; set; }                // Reference externe
        /// <summary>
        /// DataType only tags the kind of value and the field stays a string; the yyyy-MM-dd form,
        /// as in "2020-11-19", is stated in the Swagger description.
        /// </summary>
        [DataMember][DataType(DataType.DateTime)] [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Add date from : yyyy-MM-dd for a date")] public string datefrom { get; set; }      // The date has format { "YYYY-MM-DD"}
        [DataMember][DataType(DataType.DateTime)] [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Add date to : yyyy-MM-dd for a date")] public string dateto { get; set; }             
        /// <summary>
        /// The five state names are handed to EnsureArrayElementInList; the list itself is
        /// optional.
        /// </summary>
        [DataMember]  [EnsureArrayElementInList("add", "arc", "prep", "signed", "error", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = new [] { "add" }, Required = false, Description = "Files states")] public List<string> states { get; set; }
        /// <summary>
        /// Sort fields go through the same kind of check with their own five names, and several
        /// fields may be given at once.
        /// </summary>
        [DataMember] [EnsureArrayElementInList("add", "done", "required", "id", "signers", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = new[] { "add" }, Required = false, Description = "Sort fields")] public List<string> sortfields { get; set; }
        /// <summary>
        /// The initializer supplies DESC when the object is constructed; only ASC and DESC are
        /// passed as accepted values.
        /// </summary>
        [DataMember][EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")] public string sortorder { get; set; } = "DESC";    // Sort order : asc, desc (default)
    };

    public class SignatoryGrpDeleteReq
    {
        /// <summary>
        /// 21 matches the groupcode bound in the create, update and get-data requests, so any code
        /// accepted there can be named here.
        /// </summary>
        [DataMember][Required][EnsureElementMaxSize(21, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")] [SwaggerWcfProperty(Example = new[] { "PAN1", "PAN2" }, Required = true, Description = "Groups list")] public List<string> grouplist { get; set; }  // GroupList
    }
    
    /// <summary>
    /// Adds no members to ErrorRep; the create and update replies below have the same empty shape.
    /// </summary>
    public class SignatoryGrpDeleteRep : ErrorRep
    {
    }

    /// <summary>
    /// groupcode is required and capped at 21 characters; signlist has no Required mark and may be
    /// omitted.
    /// </summary>
    public class SignatoryGrpCreateReq
    {
        [DataMember][Required] [StringLength(21, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "GROUP1", Required = true, Description = "Group code")] public string groupcode { get; set; }                                 // GroupCode    
        [DataMember] [SwaggerWcfProperty(Required = false, Description = "Signatairies list.")] public List<SignatoryGrpData> signlist { get; set; }                                               // SignCode List
    }
    
    public class SignatoryGrpCreateRep : ErrorRep
    {
    }

    /// <summary>
    /// Member for member, the same shape and validation as SignatoryGrpCreateReq.
    /// </summary>
    public class SignatoryGrpUpdateReq
    {
        [DataMember][Required] [StringLength(21, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "GROUP1", Required = true, Description = "Group code")] public string groupcode { get; set; }                                // GroupCode    
        [DataMember] [SwaggerWcfProperty(Required = false, Description = "Signatairies list.")] public List<SignatoryGrpData> signlist { get; set; }                          // SignCode List
    }
   
    public class SignatoryGrpUpdateRep : ErrorRep
    {
    }

    /// <summary>
    /// groupcode is optional here, because StringLength lets a null code through.
    /// </summary>
    public class SignatoryGrpGetDataReq
    {
        [DataMember][StringLength(21, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "GROUP1", Required = false, Description = "Group code")] public string groupcode { get; set; }                                        // GroupCode
    }
    
    /// <summary>
    /// One signer entry, used inside group create and update requests and in the get-data reply.
    /// </summary>
    public class SignatoryGrpData
    {
        [DataMember][StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "SIGNCODE1", Required = true, Description = "Signer code")] public string signcode { get; set; }
        /// <summary>
        /// security is sent as a string code; the Swagger text maps "0" to any, "1" to X509
        /// certificate and "2" to password.
        /// </summary>
        [DataMember] [EnsureElementInList("0", "1", "2", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "0", Required = true, Description = "0 : *, 1 : X509 Certificate, 2 : Password")] public string security { get; set; }
        [DataMember] [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "CERTTIF1", Required = true, Description = "Identification")] public string identification { get; set; }
        /// <summary>
        /// No length or content check is applied to the certificate names in lstcertif.
        /// </summary>
        [DataMember] [SwaggerWcfProperty(Example = new[] { "CERT1", "CERT2" }, Required = false, Description = "Certificates list")] public List<string> lstcertif { get; set; }
    }
    
    /// <summary>
    /// Reply with two signer lists, seletectedsigncode and noseletectedsigncode, declared as public
    /// fields rather than properties, unlike every other member here.
    /// </summary>
    public class SignatoryGrpGetDataRep: ErrorRep
    {
        public List<SignatoryGrpData> seletectedsigncode;
        public List<SignatoryGrpData> noseletectedsigncode;
    }

    public class SignatoryListFilter
    {
        /// <summary>
        /// Optional signer-code search text of up to 128 characters, wrapped in
        /// SignatoryListReq.filter.
        /// </summary>
        [DataMember][StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "SIGN1", Required = false, Description = "Signatury code")] public string findsigncode { get; set; }       // Signer code
    }

    /// <summary>
    /// Paged, sorted listing request. filter narrows the results by signer code, and the other four
    /// members have initializer defaults of CODE, DESC, 1000 and 1.
    /// </summary>
    public class SignatoryListReq
    {
        [DataMember] [SwaggerWcfProperty(Required = false, Description = "Data filter")] public SignatoryListFilter filter { get; set; }                                            // Data filter
        /// <summary>
        /// CODE is the only sort column passed as accepted.
        /// </summary>
        [DataMember][EnsureElementInList("CODE", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "CODE", Required = false, Description = "Sorted column : CODE (default)")] public string sortedColumn { get; set; } = "CODE";    // Sorted column : CODE
        [DataMember][EnsureElementInList("ASC", "DESC", ErrorMessage = "Value for {0} is incorrect.")] [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC, DESC (default)")] public string sortOrder { get; set; } = "DESC";// Sort order : asc, desc (default)
        /// <summary>
        /// Range bounds are inclusive: 1000 passes, while 0 and 1001 fail with "Value for pageSize
        /// must be between 1 and 1000.".
        /// </summary>
        [DataMember][Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")] [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")] public int pageSize { get; set; } = 1000;          // Page size : from 1 to 1000 (default)
        /// <summary>
        /// Page numbers start at 1; both 0 and 100001 fall outside the Range.
        /// </summary>
        [DataMember][Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")] [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")] public int currentPage { get; set; } = 1;         // Page number : from 1 (default) to 100000
    }

    #region FILTERS

    /// <summary>
    /// Group-code counterpart of SignatoryListFilter with the same 128-character cap, which is
    /// longer than the 21 allowed for groupcode in the create and update requests.
    /// </summary>
    public class SignatoryGrpFilter
    {
        [DataMember][StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")] [SwaggerWcfProperty(Example = "SIGN1", Required = false, Description = "Signatury group code")] public string findgroupcode { get; set; }       // Signer group code
    }

    #endregion
}
