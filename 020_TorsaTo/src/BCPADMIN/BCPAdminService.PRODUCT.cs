/*
 * Describes reading and saving three log switches (lad, mcm and xmail), listing log files with
 * their date and size, and fetching or deleting log files by name. Both the read and delete
 * requests limit file names to letters followed by .log or .log.bak.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    public class ProductLogFileItem
    {
        public string filename { get; set; }
        public string date { get; set; }
        public long size { get; set; }
    }

    public class ProductLogInfoRep : ErrorRep
    {
        public bool lad { get; set; }

        public bool mcm { get; set; }

        public bool xmail { get; set; }

        public List<ProductLogFileItem> list { get; set; }
    }

    public class ProductLogInfoSaveReq
    {
        /// <summary>
        /// A bool is never null, so Required can never reject any of these three members.
        /// </summary>
        [Required]
        [DataMember]
        [SwaggerWcfProperty(Example = false, Required = true, Description = "Enable/disable services logs")]
        public bool lad { get; set; }

        [Required]
        [DataMember]
        [SwaggerWcfProperty(Example = false, Required = true, Description = "Enable/disable bcpcomm logs")]
        public bool mcm { get; set; }

        [Required]
        [DataMember]
        [SwaggerWcfProperty(Example = false, Required = false, Description = "Enable/disable xmail log")]
        public bool xmail { get; set; }
    }

    public class ProductLogFileReq
    {
        /// <summary>
        /// 1 to 20 letters, then .log with an optional .bak: "xcmonitor.log.bak" passes, while
        /// "app1.log" and "../a.log" fail because digits, dots and slashes are barred from the
        /// name. The member is not Required, and a null name passes the pattern.
        /// </summary>
        [DataMember]
        [RegularExpression("^[a-zA-Z]{1,20}\\.log(\\.bak)?$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "xcmonitor.log", Required = false, Description = "log filename")]
        public string filename { get; set; }
    }

    public class ProductLogFileRep : ErrorRep
    {
        public string filecontent;
    }


    public class ProductLogFileDeleteReq
    {
        /// <summary>
        /// Applies the same name pattern as ProductLogFileReq to each entry, and the error text
        /// ties 1000 to a maximum item count.
        /// </summary>
        [DataMember]
        [EnsureElementRegularExpression("^[a-zA-Z]{1,20}\\.log(\\.bak)?$", 1000, ErrorMessage = "Value is not allowed or number of items greater than the maximum size for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = new string[] { "xcmonitor.log", "xcmonitor.log.bak" }, Required = false, Description = "log filename list")]
        public string[] filenames { get; set; }
    }

}
