using DevTrends.WCFDataAnnotations;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;

namespace TorsaTo.BCPADMIN
{
    /// <summary>Bfl test request</summary>
    [DataContract]
    [MessageInspector] 
    public class ExitBflTestReq
    {
        /// <summary>Bfl owner (upercase)</summary>
        [DataMember]
        [Required]
        [RegularExpression("^[A-Z0-9]{1,30}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "SCT", Required = true, Description = "BFL Project")]
        public string project { get; set; }

        /// <summary>Bfl alias (upercase)</summary>
        [DataMember]
        [Required]
        [RegularExpression("^[A-Z0-9]{1,30}$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "FORECAST", Required = true, Description = "BFL work")]
        public string work { get; set; }

        /// <summary>Bfl parameters</summary>
        [DataMember]
        [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = @"$SP$ $INPUTFILE=%f$ $OUTPUTFILE=C:\temp\file.out$", Required = false, Description = "BFL work parameters")]
        public string parameters { get; set; }

        /// <summary>Data file name</summary>
        [DataMember]
        [StringLength(255, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
        [SwaggerWcfProperty(Example = "sct.xml", Required = false, Description = "File name to add.")]
        public string filename { get; set; }

        /// <summary>file data compression : None, Deflate or Gzip</summary>
        [DataMember]
        [EnsureElementInList(new string[] { "None", "Deflate", "Gzip" }, ErrorMessage = "Value for {0} is incorrect.")]
        [SwaggerWcfProperty(Example = "Gzip", Required = false, Description = "file data compression mode : None, Deflate or Gzip")]
        public string filedatacompression { get; set; }

        /// <summary>Data file content</summary>
        [DataMember]
        [RegularExpression("^[a-zA-Z0-9+/=]*$", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
        [SwaggerWcfProperty(Example = "H4sIAAAAAAAA/+1a3XKiShC+36egvE+YAUW0CFsImLilaAGe2spdFvCnSjALk7832vMc58VOD4gOoBsrGjfZMlaU6enu6enp/j6wVL4+hwvuMYiT+TK6quFLVOOCyFv682h6VXsgkwu59lX9ohhL7yEMIsKBepTATBy158mynRA//RQQEoQ2CbxZ+znx2/d38+gSIRn+waVQy8xgan5VmxFy3+b5p6enyyfxchlPeTDG/PdB3/FmQQiWCbmLvKCmfuE4RU9IGBuxR4wfpBfNSUSlIL+O72/8OBvAcJBMe77qaNemozmiICNwqfCZNNfR48AgbqgKCAsXGF8IoovkNkJtJCt8PpkrWz+GE/c5URsKn1+u/ZB44TyEKpZbYLca5JM0xumIvOQC6irMAwNfITMBti/DiR0katdOPa1GuS++6Ezh2U0roxASMlkrZ0PYrogg5vWImR4QXzWMdI5elneKd++0gaobBS/uPRMAiJxHr/+42AioBzgUc6SBuc8o8mVNpe8tenDucVi21oe2Wbbeoqw4wU/3XrX1MWQyu15nsRypYgc/fX25WJDIIJtqgCIoTKyT4JN462ly//1LX+yh0kg32qmp5nmEMe/5hR32OpoFp9+URKjYOsKiSC/oX0PAMqpDDVANZvOsA0X3XlSTbpleFGJgl83imLJhdOcRTWFUCqfT09WONdK69mik8HTErFy1WS218ayMFyQkOzNWTFVFV9Fn8bQTq07f/AdcZ4N8boUB7nOx5mihl1JKSwNkA80yNLdhm13aSJmM1TMj313CG4ixDC3DjJlNl/yn3n0tJBxk/KoGua+l3ZGLGc11wIVVB5FP7AXxC7tYz2zCBvDKxkUlgwwnzjSCnGV1iy5wU+E30qK2FvphBEDgq5O7RRIo/EbAxsTvCCqtGwDlMKjEURbQk4gfK/GmE0Myi6vizEnXxsLt7S0WxHpDKhY3o5jGYIXb5tKFATlXMJNdb/PB73Si8NsipL6qGyqHmHVAJUdwJNXTV2BcbMOdjbhqRe271tnSitubMV21vEK6ZsGSduPI1HsD0+J0zb0x7Z5lckVmoklNyELzywVFOWpNVsWAKgZZNOXtF9BwSyFtEBELjbqMhFZLXiEibsAdhVRGxAom8tV1MljaLxUljuYrpszZrvslJ9xXqVk6NjVj8ZNQc9d23JNR87twMpakltBoNs+cfCAnY3E0HNvOmO7nVWaWD2Bm2hzHZmbqcy9qhrrFn5uam2dq/vPUfGbm0zBz803MLP6GmQXpk1DziZ+af9HXmaE/NENL+z02tw4hZ+kdyFnan5yFMzn/reSs650RbUbjm3VkftYcZ6jDG2fqN5oF7clZQ4sbaLZe/iowS/EH4GoJNSk2tloNhFtNUZZEQUTH5erdWXkTZx+AW8g29T1wSzoEt97h6z7qc0/cQq0zbv2tuHWyh4ryHViW1w8AVh/zwYLe/RYeHLIVAGR8leI+54xtrj+0rseAEByuIx1un0zbtHST6/euLZMTfqOSaYivO6kXVCDONAAm8GKQR4ZWwcV7IGvzIGR9D2gVzreEjOIZWs/QekJord4Vv+F7G0hQ9VcgYLT6TYr6P4qK/Z/FIgAA", Required = false, Description = "File data b64 encoded.")]
        public string filedata { get; set; }
    }

}
