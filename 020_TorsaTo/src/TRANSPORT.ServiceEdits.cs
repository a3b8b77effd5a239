/*
 * Defines the request and reply shapes for the transport administration operations that create,
 * update and delete services, plus a partner summary record and a partner list request flag, all
 * nested inside the partial TRANSPORT class. Request properties carry DataAnnotations rules
 * (Required, RegularExpression, StringLength) and EnsureElement attributes that bound each value.
 * SwaggerWcfProperty metadata supplies the examples and descriptions shown in the generated API
 * documentation. Numeric and enumerated settings travel as strings such as "0" or "4096", so their
 * accepted ranges are set by regex digit counts and explicit value lists. The create request gives
 * almost every optional setting an initializer, while the update request has none, and each reply
 * holds only an Erreur field.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Web;
using System.Web;
using DevTrends.WCFDataAnnotations;
using static TorsaTo.DTS;
using LORDENEX;
using Sage.SCDTSCommonLib;
using System.Net.Http;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Web.UI;
using System.Xml.Serialization;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class TRANSPORT : ITRANSPORT
    {
        #region Trsprt admin: services

        #region Create service
        /// <summary>
        /// Body of a service creation. Only alias is Required. RegularExpressionAttribute must
        /// match the whole value, so alias is 1 to 8 uppercase letters or digits: "SERVICE1"
        /// passes, while "service1" and the nine-character "SERVICE12" fail. Every other property
        /// either has an initializer or may be left null, because the RegularExpression and
        /// StringLength checks accept a null value.
        /// </summary>
        public class TrsprtAdmRefServiceCreateReq
        {
            //requiered
            [DataMember]
            [Required]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SERVICE1", Required = true, Description = "Alias")]
            public String alias { get; set; }

            /// <summary>
            /// StringLength only caps the length at 80 characters; a null or empty description
            /// still passes.
            /// </summary>
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Name of SERVICE1", Description = "Name")]
            public String description { get; set; }

            /// <summary>
            /// Only the 30-character cap is enforced; there is no format rule and no initializer,
            /// so an omitted value stays null.
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR_160", Description = "Clint project")]
            public String clintproj { get; set; }

            /// <summary>
            /// Same 30-character cap as clintproj, and null when omitted.
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR_160_VISU", Description = "Clint visualization")]
            public String clintvisu { get; set; }

            /// <summary>
            /// Left null when the caller omits it. Its Swagger description says an empty list
            /// grants access to everybody.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Description = "Permissions : empty list for EVERYBODY")]
            public List<ServicePermission> permissions { get; set; }

            /// <summary>
            /// No validation attribute and no initializer at this level, so the value stays null
            /// when the caller omits it.
            /// </summary>
            [DataMember]
            public ServiceProtocolPesit pesitd { get; set; }

            /// <summary>
            /// Same type as pesitd but held as a separate setting; also null when omitted.
            /// </summary>
            [DataMember]
            public ServiceProtocolPesit pesite { get; set; }

            /// <summary>
            /// Null when omitted, like the two PeSIT settings.
            /// </summary>
            [DataMember]
            public ServiceProtocolSwift swift { get; set; }

            /// <summary>
            /// Flags are strings rather than booleans, and the list accepts exactly "0" or "1". The
            /// initializer "0" applies only when the property is absent from the request; an
            /// explicit null replaces it.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] {"0", "1"}, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "1", Description = "Archivage : 0 for YES (default), 1 for NO")]
            public String archiv { get; set; } = "0";

            /// <summary>
            /// The default "1" maps to NO in the description, so long names stay off unless the
            /// caller sends "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Long file name generation : 0 for YES, 1 for NO (default)")]
            public String longname { get; set; } = "1";

            /// <summary>
            /// Same inverted convention as longname: "0" turns compression on, and the default "1"
            /// leaves it off.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "File compression : 0 for YES, 1 for NO (default)")]
            public String compression { get; set; } = "1";

            /// <summary>
            /// Three accepted codes. keylen and keyoff below describe the indexed case, selected by
            /// "1".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure organization : 0 for sequential (default), 1 for indexed, 2 for relative")]
            public String organ { get; set; } = "0";

            /// <summary>
            /// One to four digits, so 0 to 9999. "12345" fails, as does any sign or decimal point
            /// such as "-1" or "1.5".
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,4}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure indexed key length")]
            public String keylen { get; set; } = "0";

            /// <summary>
            /// Only one or two digits, so the offset ranges from 0 to 99, a narrower range than
            /// keylen.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure indexed key offset")]
            public String keyoff { get; set; } = "0";

            /// <summary>
            /// The default "2" differs from the "0" that most other enumerated settings here start
            /// with.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure format : 0 for fixe, 1 for text, 2 for variable undefined (default), 3 for variable defined")]
            public String format { get; set; } = "2";

            /// <summary>
            /// The list jumps from "2" to "255", so a value in between such as "3" is rejected.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "255" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure codage : 0 for ASCII (default), 1 for EBCDIC, 2 for UTF8, 255 for BINARY")]
            public String codage { get; set; } = "0";

            /// <summary>
            /// Two accepted values, defaulting to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Authorize duplicates : 0 for FALSE (default), 1 for TRUE")]
            public String duplicate { get; set; } = "0";

            /// <summary>
            /// Up to eight digits, so 0 to 99999999; the description gives "0" the meaning of no
            /// maximum.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "File max length : 0 for NONE (default) or numeric")]
            public String maxlen { get; set; } = "0";

            /// <summary>
            /// The four-digit limit caps the record length at 9999. The default 4096 fits, but
            /// "10000" is rejected.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,4}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "4096", Description = "Record length : 0 for NONE or numeric ; 4096 (default)")]
            public String reclen { get; set; } = "4096";

            /// <summary>
            /// Up to three digits, so retention runs from 0 to 999 days; the default is 30.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "Keep received files for (days) : 30 (default)")]
            public String dayrecv { get; set; } = "30";

            /// <summary>
            /// Same 0 to 999 range and 30-day default as dayrecv.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "Keep sent files for (days) : 30 (default)")]
            public String dayemit { get; set; } = "30";

            /// <summary>
            /// Same three-digit limit as the other retention settings, with a 120-day initializer.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "Keep archived files for (days) : 120 (default)")]
            public String dayarch { get; set; } = "120";

            /// <summary>
            /// Accepts "0" or "1", like the other flags.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Crypt files : 0 for FALSE (default), 1 for TRUE")]
            public String filchif { get; set; } = "1";

            /// <summary>
            /// Pairs with filchif but applies to archives; the same two values are accepted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Crypt archives : 0 for FALSE (default), 1 for TRUE")]
            public String arcchif { get; set; } = "1";

            //Interfaces

            #region CNCI
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CNCI Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String cnciinterflag { get; set; } = "0";

            /// <summary>
            /// Each interface has a flag and an exchange format, and each is checked only against
            /// its own list. A format value is therefore accepted even when the matching flag is
            /// "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CNCI Interface exchange format : 0 for Standard, 1 for Extended")]
            public String cnciinterfmtexc { get; set; } = "0";
            #endregion CNCI

            #region CTM
            /// <summary>
            /// CTM activation flag, "0" or "1", defaulting to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CTM Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String ctminterflag { get; set; } = "0";

            /// <summary>
            /// Three codes here versus two for CNCI; the description maps "2" to a file that is not
            /// encrypted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" , "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CTM Interface exchange format : 0 for Standard, 1 for Extended, 2 for File not encrypted")]
            public String ctminterfmtexc { get; set; } = "0";
            #endregion CTM

            #region Flows5
            /// <summary>
            /// Flow5 activation flag, "0" or "1", defaulting to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Flow5 Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String flux5interflag { get; set; } = "0";

            /// <summary>
            /// Four codes: "0" for CSV and "1" to "3" for the three XML breakdowns.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3"}, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Flow5 Interface exchange format : 0 for CSV, 1 for XML (breakdown through XML document), 2 for XML (breakdown by transaction categories), 3 for XML (breakdown by transaction sub-categories)")]
            public String flux5interfmtexc { get; set; } = "0";
            #endregion Flows5

            #region LCR
            /// <summary>
            /// Activation flag, "0" or "1", defaulting to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation RBE Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String lcrinterflag { get; set; } = "0";

            /// <summary>
            /// The list holds only "0", so the default is the only value that passes.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation RBE Interface exchange format : 0 for Standard")]
            public String lcrinterfmtexc { get; set; } = "0";
            #endregion LCR

            #region RAP
            /// <summary>
            /// Activation flag, "0" or "1", defaulting to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String rapinterflag { get; set; } = "0";

            /// <summary>
            /// Same three codes as the CTM format, with "2" described as a file that is not
            /// encrypted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation Interface exchange format : 0 for Standard, 1 for Extended, 2 for File not encrypted")]
            public String rapinterfmtexc { get; set; } = "0";
            #endregion RAP

            #region SepaMail
            /// <summary>
            /// SepaMail activation flag, "0" or "1", defaulting to "0".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "SepaMail Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String sepamailinterflag { get; set; } = "0";

            /// <summary>
            /// Accepts "0" to "2"; the value is checked only against this list.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "SepaMail Interface exchange format : 0 for CSV")]
            public String sepamailinterfmtexc { get; set; } = "0";
            #endregion SepaMail
        }

        /// <summary>
        /// Reply to a creation request. It carries no service data, only an Erreur.
        /// </summary>
        public class TrsprtAdmRefServiceCreateRep
        {
            /// <summary>
            /// A public field rather than a property; it stays null until assigned.
            /// </summary>
            public Erreur error;
        }
        #endregion Create service

        #region Update service
        /// <summary>
        /// Body of a service update. Alias is Required and follows the same 1 to 8 uppercase letter
        /// or digit rule as creation. No other property has an initializer, so anything the caller
        /// leaves out arrives as null rather than as the creation defaults, and null passes every
        /// RegularExpression and StringLength check. archiv, longname and compression do not appear
        /// in this request.
        /// </summary>
        public class TrsprtAdmRefServiceUpdateReq
        {
            //requiered
            [DataMember]
            [Required]
            [RegularExpression("[A-Z0-9]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "SERVICE1", Required = true, Description = "Alias")]
            public String alias { get; set; }

            //optionals
            [DataMember]
            [StringLength(80, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "Name of SERVICE1", Description = "Name")]
            public String description { get; set; }

            /// <summary>
            /// Same three codes as creation but no default, because null is allowed here.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure organization : 0 for sequential, 1 for indexed, 2 for relative")]
            public String organ { get; set; }

            /// <summary>
            /// One to four digits (0 to 9999), or null when omitted.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,4}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure indexed key length")]
            public String keylen { get; set; }

            /// <summary>
            /// One or two digits (0 to 99), or null when omitted.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,2}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure indexed key offset")]
            public String keyoff { get; set; }

            /// <summary>
            /// Same four codes as creation, without the "2" default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure format : 0 for fixe, 1 for text, 2 for variable undefined, 3 for variable defined")]
            public String format { get; set; }

            /// <summary>
            /// Accepts "0", "1", "2" or "255" and nothing in between.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "255" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "File structure codage : 0 for ASCII, 1 for EBCDIC, 2 for UTF8, 255 for BINARY")]
            public String codage { get; set; }

            /// <summary>
            /// Two accepted values, or null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Authorize duplicates : 0 for FALSE, 1 for TRUE")]
            public String duplicate { get; set; }

            /// <summary>
            /// Up to eight digits, so 0 to 99999999.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,8}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "File max length : 0 for NONE or numeric")]
            public String maxlen { get; set; }

            /// <summary>
            /// Four digits at most, so "4096" passes and "10000" fails, as on creation.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,4}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "Record length : 0 for NONE or numeric")]
            public String reclen { get; set; }

            /// <summary>
            /// Only the 30-character cap is checked.
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR_160", Description = "Clint project")]
            public String clintproj { get; set; }

            /// <summary>
            /// Same 30-character cap as clintproj.
            /// </summary>
            [DataMember]
            [StringLength(30, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "VIR_160_VISU", Description = "Clint visualization")]
            public String clintvisu { get; set; }

            /// <summary>
            /// Up to three digits, so 0 to 999 days.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "Keep received files for (days)")]
            public String dayrecv { get; set; }

            /// <summary>
            /// Same 0 to 999 day range as dayrecv.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "Keep sent files for (days)")]
            public String dayemit { get; set; }

            /// <summary>
            /// Same 0 to 999 day range as the other retention settings.
            /// </summary>
            [DataMember]
            [RegularExpression("[\\d]{1,3}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Example = "0", Description = "Keep archived files for (days)")]
            public String dayarch { get; set; }

            /// <summary>
            /// Accepts "0" or "1", or null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Crypt files : 0 for FALSE, 1 for TRUE")]
            public String filchif { get; set; }

            /// <summary>
            /// Accepts "0" or "1", or null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Crypt archives : 0 for FALSE, 1 for TRUE")]
            public String arcchif { get; set; }

            /// <summary>
            /// Null when omitted. The Swagger description says an empty list grants access to
            /// everybody.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Description = "Permissions : empty list for EVERYBODY")]
            public List<ServicePermission> permissions { get; set; }

            /// <summary>
            /// No validation attribute at this level; null when omitted.
            /// </summary>
            [DataMember]
            public ServiceProtocolPesit pesitd { get; set; }

            /// <summary>
            /// Same type as pesitd, held separately; null when omitted.
            /// </summary>
            [DataMember]
            public ServiceProtocolPesit pesite { get; set; }

            /// <summary>
            /// Null when omitted.
            /// </summary>
            [DataMember]
            public ServiceProtocolSwift swift { get; set; }

            /// <summary>
            /// The Swagger text still says "(default)", although this property has no initializer
            /// and an omitted value is null.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CNCI Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String cnciinterflag { get; set; }

            /// <summary>
            /// Two codes, matching the creation request.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CNCI Interface exchange format : 0 for Standard, 1 for Extended")]
            public String cnciinterfmtexc { get; set; }

            /// <summary>
            /// Activation flag; null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CTM Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String ctminterflag { get; set; }

            /// <summary>
            /// Three codes, matching the creation request.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "CTM Interface exchange format : 0 for Standard, 1 for Extended, 2 for File not encrypted")]
            public String ctminterfmtexc { get; set; }

            /// <summary>
            /// Activation flag; null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Flow5 Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String flux5interflag { get; set; }

            /// <summary>
            /// Four codes: CSV plus three XML breakdowns.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2", "3" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Flow5 Interface exchange format : 0 for CSV, 1 for XML (breakdown through XML document), 2 for XML (breakdown by transaction categories), 3 for XML (breakdown by transaction sub-categories)")]
            public String flux5interfmtexc { get; set; }

            /// <summary>
            /// Activation flag; null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation RBE Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String lcrinterflag { get; set; }

            /// <summary>
            /// Only "0" passes; null is also accepted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation RBE Interface exchange format : 0 for Standard")]
            public String lcrinterfmtexc { get; set; }

            /// <summary>
            /// Activation flag; null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String rapinterflag { get; set; }

            /// <summary>
            /// Three codes, matching the creation request.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "Reconciliation Interface exchange format : 0 for Standard, 1 for Extended, 2 for File not encrypted")]
            public String rapinterfmtexc { get; set; }

            /// <summary>
            /// Activation flag; null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "SepaMail Interface activated : 0 for FALSE (default), 1 for TRUE")]
            public String sepamailinterflag { get; set; }

            /// <summary>
            /// Accepts "0" to "2", or null when omitted.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "0", "1", "2" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0", Description = "SepaMail Interface exchange format : 0 for CSV")]
            public String sepamailinterfmtexc { get; set; }
        }

        /// <summary>
        /// Reply to an update request, holding only an Erreur.
        /// </summary>
        public class TrsprtAdmRefServiceUpdateRep
        {
            /// <summary>
            /// A public field that stays null until assigned.
            /// </summary>
            public Erreur error;
        }
        #endregion Update service

        #region Delete service
        /// <summary>
        /// Body of a bulk delete: an array of service aliases, each meant to follow the same 1 to 8
        /// uppercase letter or digit pattern used by create and update.
        /// </summary>
        public class TrsprtAdmRefServiceDeleteReq
        {
            /// <summary>
            /// RequiredAttribute rejects only a null array, so an empty array still passes it.
            /// EnsureElementRegularExpression receives the alias pattern and the number 1000, and
            /// its error message covers both a value that does not match and too many items.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementRegularExpression("[A-Z0-9]{1,8}", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
            [SwaggerWcfProperty(Pattern = "[A-Z0-9]{1,8}", Example = new string[] { "SERVICE1", "SERVICE2" }, Required = true, Description = "Service alias list")]
            public String[] aliaslist { get; set; }
        }

        /// <summary>
        /// Reply to a delete request, holding only an Erreur.
        /// </summary>
        public class TrsprtAdmRefServiceDeleteRep
        {
            /// <summary>
            /// A public field that stays null until assigned.
            /// </summary>
            public Erreur error;
        }
        #endregion Delete service
        #endregion Trsprt admin: services

        #region Trsprt admin: partners
        /// <summary>
        /// Partner summary built from public fields only, with no validation or Swagger attributes.
        /// </summary>
        public class PartnerInfo
        {
            /// <summary>
            /// Partner identifier, a plain string with no format rule here.
            /// </summary>
            public String alias;
            public String description;
            public String addr1;
            public String addr2;
            public String cp;
            public String city;
            /// <summary>
            /// A contract count held as a string rather than a number.
            /// </summary>
            public String nbcontracts;
        }
        public partial class TrsprtAdmRefPartnerListReq
        {
            /// <summary>
            /// A Boolean defaults to false, so omitting it gives the same result as sending false.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get filters lists : true or false (default)")]
            public Boolean bGetFiltersList { get; set; }
        }
        #endregion Trsprt admin: partners
    }
}
