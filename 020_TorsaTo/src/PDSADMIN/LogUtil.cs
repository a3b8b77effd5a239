/*
 * Declares the request and reply shapes for the admin service's log operations. These cover
 * filtered, sorted and paged listing of log entries, deleting entries by id, reading and switching
 * product log settings, reading or deleting product log files by name, and a filter for a history
 * list. Request types carry SwaggerWcf attributes, which document each member in the generated API
 * description, and DataAnnotations or library attributes, which declare length, range, pattern and
 * required limits. Reply types inherit ErrorRep and add plain data members. A list request nests
 * its LogListFilter under filter, so the limits declared on the filter belong to that nested
 * object rather than to LogListReq itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ComponentModel.DataAnnotations;
using Sage.SCDTSCommonLib;
using SwaggerWcf.Attributes;

namespace TorsaTo.PDSADMIN
{
    /// <summary>
    /// Filter
    /// </summary>
    public class LogListFilter
    {
        /// <summary>
        /// The date bounds stay strings, and DataType(DataType.DateTime) only tags the member as a
        /// date without parsing it, so a value not in yyyy-MM-dd form still passes this attribute.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Create log date from : yyyy-MM-dd for a date")]
        [DataType(DataType.DateTime)]
        public string searchcreatedatefrom { get; set; }
        /// <summary>
        /// Paired with searchcreatedatefrom this gives a half-open window: from 2020-11-19 to
        /// 2020-11-20 covers only the 19th.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Create log date to (excluded) : yyyy-MM-dd for a date")]
        [DataType(DataType.DateTime)]
        public string searchcreatedateto { get; set; }
        /// <summary>
        /// Each text criterion is optional, and StringLength caps only the maximum, so null and
        /// empty strings pass while a 129-character user code fails.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "XRT", Required = false, Description = "User code")]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchuser { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "srv-sage", Required = false, Description = "Machine name")]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchmachine { get; set; }
        /// <summary>
        /// The application criterion is held to 9 characters, far tighter than the 128 allowed for
        /// user and machine: "WEB" fits and "WEBSERVICE" (10 characters) fails.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "WEB", Required = false, Description = "Application name")]
        [StringLength(9, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchapplication { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "ref", Required = false, Description = "Informations logged")]
        [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchinfos { get; set; }
        /// <summary>
        /// keyin is a plain bool, so a request that omits it carries false, and it decides whether
        /// keys act as an inclusion or an exclusion list.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = true, Required = false, Description = "Key inclusion or exclusion")]
        public bool keyin { get; set; }
        /// <summary>
        /// No attribute limits keys, so a null array, an empty array or duplicate references are
        /// not rejected at this member.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = new string[] { "123", "456" }, Required = false, Description = "List of references")]
        public string[] keys { get; set; }
    }
    /// <summary>
    /// Paging and sorting envelope around an optional LogListFilter, where property initializers
    /// supply the values used when a member is left out of the request.
    /// </summary>
    public class LogListReq
    {
        [DataMember]
        [SwaggerWcfProperty(Required = false, Description = "Data filter")]
        public LogListFilter filter { get; set; }

        [DataMember]
        [SwaggerWcfProperty(Example = "false", Required = false, Description = "Get number of files : true or false (default)")]
        public bool bGetCount { get; set; }
        /// <summary>
        /// sortedColumn is checked against the seven listed names, and the initializer makes ID the
        /// column when none is sent.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "ID", Required = false, Description = "Sorted column : ID (default), DATE, TYPE, USER, MACHINE, APPLICATION, INFOS ")]
        [EnsureElementInList(new string[] { "ID", "DATE", "TYPE", "USER", "MACHINE", "APPLICATION", "INFOS" }, ErrorMessage = "Value for {0} is incorrect.")]
        public string sortedColumn { get; set; } = "ID";
        /// <summary>
        /// The initializer sets DESC, so an absent sortOrder means descending.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sort order : ASC (default), DESC")]
        [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
        public string sortOrder { get; set; } = "DESC";
        /// <summary>
        /// Range bounds are inclusive: a pageSize of 1 or 1000 passes, and 0 or 1001 fails.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
        [Range(1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        public int pageSize { get; set; } = 1000;
        /// <summary>
        /// Page numbers start at 1, not 0, and the Range rejects 0 and anything above 100000.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
        [Range(1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
        public int currentPage { get; set; } = 1;
    }
    /// <summary>
    /// One log row in a list reply, with every column, including id and the creation date, carried
    /// as a string.
    /// </summary>
    public class LogInfo
    {
        public string id { get; set; }
        public string datecrea { get; set; }
        public string type { get; set; }
        public string user { get; set; }
        public string machine { get; set; }
        public string application { get; set; }
        public string infos { get; set; }
    }
    /// <summary>
    /// Reply for a log listing: list holds LogInfo rows and totalRecords an int count, alongside
    /// the members inherited from ErrorRep.
    /// </summary>
    public class LogListRep : ErrorRep
    {
        public List<LogInfo> list { get; set; }
        public int totalRecords { get; set; }
    }

    /// <summary>
    /// Required on a list rejects only null, so an empty ids list passes, and ids are ints although
    /// LogInfo.id is a string.
    /// </summary>
    public class DeleteLogListReq
    {
        [DataMember]
        [SwaggerWcfProperty(Example = 1, Required = true, Description = "Log id list")]
        [Required]
        public List<int> ids { get; set; }
    }

    /// <summary>
    /// size is an Int64, so values above Int32.MaxValue fit, while date is plain text.
    /// </summary>
    public class ProductLogFileItem
    {
        public string filename { get; set; }
        public string date { get; set; }
        public Int64 size { get; set; }
    }

    /// <summary>
    /// Reports two of the switches that ProductLogInfoSaveReq sets, lad and xmail, together with
    /// the list of product log files, and has no member for mcm.
    /// </summary>
    public class ProductLogInfoRep : ErrorRep
    {
        public bool lad { get; set; }
        public bool xmail { get; set; }
        public List<ProductLogFileItem> list { get; set; }
    }

    public class ProductLogInfoSaveReq
    {
        /// <summary>
        /// A bool is never null, so Required cannot fail on these switches, and a member absent
        /// from the request arrives as false.
        /// </summary>
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = false, Required = true, Description = "Enable/disable services logs")]
        public bool lad { get; set; }
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = false, Required = true, Description = "Enable/disable bcpcomm logs")]
        public bool mcm { get; set; }
        [DataMember]
        [Required]
        [SwaggerWcfProperty(Example = false, Required = false, Description = "Enable/disable xmail log")]
        public bool xmail { get; set; }
    }

    /// <summary>
    /// The pattern allows 1 to 20 ASCII letters, then .log, then an optional .bak: "xcmonitor.log"
    /// and "xcmonitor.log.bak" match, while "app1.log", "a.b.log" and any name with a slash or a
    /// dot-dot segment do not. A null or empty filename passes RegularExpression.
    /// </summary>
    public class ProductLogFileReq
    {
        [DataMember]
        [SwaggerWcfProperty(Example = "xcmonitor.log", Required = false, Description = "log filename")]
        [RegularExpression(@"^[a-zA-Z]{1,20}\.log(\.bak)?$", ErrorMessage = @"Value is not allowed for attribute '{0}'.")]
        public string filename { get; set; }
    }

    /// <summary>
    /// filecontent is a public field rather than a property and holds the file text as one string.
    /// </summary>
    public class ProductLogFileRep : ErrorRep
    {
        public string filecontent;
    }
    /// <summary>
    /// Each name in filenames is held to the same pattern as ProductLogFileReq.filename, and the
    /// attribute also receives a limit of 1000, which its message ties to the number of items.
    /// </summary>
    public class ProductLogFileDeleteReq
    {
        [DataMember]
        [SwaggerWcfProperty(Example = new string[] { "xcmonitor.log", "xcmonitor.log.bak" }, Required = false, Description = "log filename list")]
        [EnsureElementRegularExpression(@"^[a-zA-Z]{1,20}\.log(\.bak)?$", 1000, ErrorMessage = @"Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
        public string[] filenames { get; set; }
    }

    /// <summary>
    /// Filter
    /// </summary>
    public class HstListFilter
    {
        /// <summary>
        /// HstListFilter repeats the LogListFilter criteria with the same limits and adds a command
        /// and a reference alongside the key list.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "2020-11-19", Required = false, Description = "Create log date from : yyyy-MM-dd for a date")]
        [DataType(DataType.DateTime)]
        public string searchcreatedatefrom { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "2020-11-20", Required = false, Description = "Create log date to (excluded) : yyyy-MM-dd for a date")]
        [DataType(DataType.DateTime)]
        public string searchcreatedateto { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "XRT", Required = false, Description = "User code")]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchuser { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "srv-sage", Required = false, Description = "Machine name")]
        [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchmachine { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "WEB", Required = false, Description = "Application name")]
        [StringLength(9, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchapplication { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = "ref", Required = false, Description = "Informations logged")]
        [StringLength(250, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        public string searchinfos { get; set; }
        /// <summary>
        /// searchcommand must be one of the fifteen listed command words, so "add" passes and
        /// "remove" is not in the list.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = "add", Required = false, Description = "Command")]
        [EnsureElementInList(new string[] { "add", "prepa", "signe", "archv", "delete", "assign", "visu", "mess", "extract", "send", "paraph", "acces", "quit", "purge", "save" }, ErrorMessage = "Value for {0} is incorrect.")]
        public string searchcommand { get; set; }
        /// <summary>
        /// searchreference is int?, so leaving it out gives null rather than 0, which keeps an
        /// absent criterion apart from reference 0.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = 1, Required = false, Description = "Reference")]
        public int? searchreference { get; set; }
        [DataMember]
        [SwaggerWcfProperty(Example = true, Required = false, Description = "Key inclusion or exclusion")]
        public bool keyin { get; set; }
        /// <summary>
        /// keys are strings here even though searchreference is an int.
        /// </summary>
        [DataMember]
        [SwaggerWcfProperty(Example = new string[] {"123", "456" }, Required = false, Description = "List of references")]
        public string[] keys { get; set; }
    }
}
