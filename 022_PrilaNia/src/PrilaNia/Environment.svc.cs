// C#
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.Text;
using System.Collections.Generic;
using System.Net;

using System.Xml.Serialization;

using DevTrends.WCFDataAnnotations;
using System.Globalization;

using UMAPILib;

using SwaggerWcf;
using SwaggerWcf.Attributes;

namespace PrilaNia
{
    /// <summary>
    /// The DataAnnotations validation behaviour checks the attributes on the request classes below
    /// (Required, StringLength and the two custom validators) before an operation body runs. An
    /// operation therefore sees only requests that passed those checks, which is why the methods
    /// dereference data_in members without null tests.
    /// </summary>
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcfAttribute("/Environment")]
    public class Environment : IEnvironment
    {
        /// <summary>
        /// A static flag, so it is shared by every instance of the service. When set, the
        /// constructor and each operation write progress and exception details to the console;
        /// otherwise nothing is logged.
        /// </summary>
        public static bool Debug = false;

        /// <summary>
        /// Set by the constructor once the session has been verified. Every operation calls
        /// IsAllowedTo or reads SecurityLevel on it as its first guarded step. For OPTIONS requests
        /// the constructor skips all setup, so this stays null.
        /// </summary>
        UMAPIUser m_oLoggedUser;
        /// <summary>
        /// Holds the header values read in the constructor. After a successful constructor none of
        /// them is null, and the user code has been URL-decoded.
        /// </summary>
        private string m_strWebUser = "";
        /// <summary>
        /// The tenant license operations copy this raw header value into Licence.Workgroup, so it
        /// decides which workgroup's stored licenses they read and change.
        /// </summary>
        private string m_strWebWorkgroup = "";
        private string m_strWebsession = "";
        /// <summary>
        /// Culture passed to the resource managers for product names and feature texts. It starts
        /// as the server's current culture and is replaced with the logged user's language culture
        /// once the user record is loaded.
        /// </summary>
        CultureInfo m_iUserLang = CultureInfo.CurrentCulture;

        /// <summary>
        /// Stored in Erreur.description with number 1 when an operation needs the admin security
        /// level and the user lacks it.
        /// </summary>
        private static string _LEVEL_ERROR_MSG_ = "Level error";
        /// <summary>
        /// Stored in Erreur.description when IsAllowedTo refuses a right. The refused right's
        /// number goes into Erreur.number.
        /// </summary>
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";

        /// <summary>
        /// Right numbers checked by the Default* operations, which act on licenses through the COM
        /// object and the machine registry. Each is cast to UmapiFunctionsEnum for IsAllowedTo, and
        /// on refusal it is returned as the error number. For example, a refused list call returns
        /// number 683.
        /// </summary>
        private static int _RIGHT_DEFAULT_LICENSE_ACCESS_ = 683;
        private static int _RIGHT_DEFAULT_LICENSE_CREATE_ = 602;
        private static int _RIGHT_DEFAULT_LICENSE_EDIT_ = 603;
        private static int _RIGHT_DEFAULT_LICENSE_UPDATE_ = 682;
        private static int _RIGHT_DEFAULT_LICENSE_DELETE_ = 604;

        /// <summary>
        /// Right numbers checked by the tenant operations (LicenseList, LicenseCreate and so on).
        /// Those operations keep licenses in the Licence store, scoped to the request's workgroup,
        /// instead of in the registry. Note that both Details operations check the EDIT right.
        /// </summary>
        private static int _RIGHT_TENANT_LICENSE_ACCESS_ = 687;
        private static int _RIGHT_TENANT_LICENSE_CREATE_ = 688;
        private static int _RIGHT_TENANT_LICENSE_EDIT_ = 689;
        private static int _RIGHT_TENANT_LICENSE_UPDATE_ = 690;
        private static int _RIGHT_TENANT_LICENSE_DELETE_ = 691;
        /// <summary>
        /// Authenticates every non-OPTIONS request before any operation runs. It reads three
        /// identity headers, loads the matching user and verifies the web session. Any failure sets
        /// HTTP 403 and throws, so the operation is never reached.
        /// </summary>
        public Environment()
        {
            // The method name is compared case-insensitively. An OPTIONS request skips header
            // reading and the user lookup entirely, leaving m_oLoggedUser unset.
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0)
            {
                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // The check is on null only: a header that is present but empty passes here and
                // can only fail later, in the lookup or the session verification.
                if ((m_strWebUser == null) || (m_strWebWorkgroup == null) || (m_strWebsession == null))
                {
                    if (Debug)
                        Console.WriteLine("Http header is wrong.");

                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }

                try
                {
                    // Only the user code is URL-decoded. The workgroup and session values are used
                    // exactly as received.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);

                    // A partial user is built from the code and workgroup alone. Its workgroup
                    // information is copied into a user collection, and the collection then opens
                    // the single matching user. The order is kept as written: the collection gets
                    // the workgroup details before OpenSingleUser runs.
                    m_oLoggedUser = new UMAPIUser();
                    m_oLoggedUser.Code = m_strWebUser;
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;

                    UMAPIUsers oUsers = new UMAPIUsers();
                    oUsers.CopyWorkgroupInfos(m_oLoggedUser);

                    oUsers.OpenSingleUser(m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    // The partial user is replaced by the record that was loaded, which then takes
                    // the workgroup information back from the collection. The permission and
                    // security-level checks in the operations use this loaded record.
                    m_oLoggedUser = (UMAPIUser)oUsers[0];
                    m_oLoggedUser.CopyWorkgroupInfos(oUsers);

                    m_iUserLang = m_oLoggedUser.GetUserLanguageCulture();

                    // Verifies that the session token belongs to this user and workgroup for the
                    // given application identifiers. If it throws, the catch below turns it into a
                    // 403, just like a failed lookup.
                    m_oLoggedUser.VerifyWebSessionConn(m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
                }
                catch (Exception e)
                {
                    if (Debug)
                    {
                        Console.WriteLine("Session Error");
                        Console.WriteLine("HResult : " + e.HResult.ToString());
                        Console.WriteLine("Message :" + e.Message);
                        Console.WriteLine("Stack Trace :" + e.StackTrace);
                    }

                    // Any exception from the lookup or the verification ends as 403. The
                    // underlying HResult is added as a response header so the caller can tell
                    // failures apart without getting the message.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = HttpStatusCode.Forbidden;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", e.HResult.ToString());

                    throw new ApplicationException("Forbidden access is denied");
                }
            }
        }

        #region license
        /// <summary>
        /// Turns a day count into a calendar date by adding it to the server's local current time
        /// and formatting with the invariant culture. The time part is dropped. For example, 0
        /// gives today's date, 30 gives the date 30 days ahead, and a negative count gives a past
        /// date.
        /// </summary>
        private string GetEndDate(int iDays)
        {
            DateTime dt = DateTime.Now;

            dt = dt.AddDays(iDays);

            //invariant date 
            return dt.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Validator for a single string property. The value's ToString is upper-cased and compared
        /// by exact Equals against the list, so list entries must be upper-case. For example, "u2"
        /// becomes "U2" and passes, while "U3" fails.
        /// </summary>
        private class EnsureElementInListAttribute : ValidationAttribute
        {
            private readonly string[] _list;
            private readonly bool _bRequired;

            public EnsureElementInListAttribute(string[] list, bool bRequired = true)
            {
                _bRequired = bRequired;
                _list = list;
            }

            /// <summary>
            /// With the default bRequired of true, a missing value fails. With bRequired false,
            /// null passes and only a present value is checked against the list.
            /// </summary>
            public override bool IsValid(object value)
            {
                if (value == null)
                    return !_bRequired;

                return Array.Exists(_list, s => s.Equals(value.ToString().ToUpper()));
            }
        }

        /// <summary>
        /// Validator for a List&lt;string&gt; property. It requires a non-null, non-empty list in
        /// which every element has 1 to maxSize characters. With maxSize 10, "CONVERTERS" (10
        /// characters) passes, an 11-character code fails, and so does an empty string anywhere in
        /// the list.
        /// </summary>
        private class EnsureElementMaxSizeAttribute : ValidationAttribute
        {
            private readonly int _maxSize;

            public EnsureElementMaxSizeAttribute(int maxSize)
            {
                _maxSize = maxSize;
            }

            public override bool IsValid(object value)
            {
                if (value == null)
                    return false;

                List<string> list = value as List<string>;

                if (list.Count == 0)
                    return false;

                for (int i = 0; i < list.Count; i++)
                    if (list[i].Length == 0 || list[i].Length > _maxSize)
                        return false;

                return true;
            }

            /// <summary>
            /// Fills the ErrorMessage template with the property name as {0} and the size limit as
            /// {1}, matching the template used on licenseslist.
            /// </summary>
            public override string FormatErrorMessage(string name)
            {
                return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, name, _maxSize);
            }
        }

        /// <summary>
        /// Every response carries one of these. A number of 0 with an empty description means
        /// success. Other values come from this class: a refused right number, 1 for the
        /// admin-level check, 6 for a rejected key, 7 or 8 for tenant existence checks, or the
        /// HResult of a caught exception.
        /// </summary>
        public class Erreur
        {
            public int number = 0;
            public string description = "";
        };

        /// <summary>
        /// One listed license. On success enddate is a yyyy-MM-dd date from GetEndDate; otherwise
        /// it holds "EXPIRED" or "BAD", and customer and key are set to empty strings.
        /// </summary>
        public class License
        {
            public string product;
            public string customer;
            public string enddate;
            public string key;
        };

        /// <summary>
        /// A product code from the fixed table, paired with its display name looked up as the
        /// resource "License.&lt;code&gt;" in the user's culture.
        /// </summary>
        public class Product
        {
            public string product;
            public string name;
        };

        /// <summary>
        /// The licenses and products lists are filled only when the operation reaches its end.
        /// After a refused right or a caught exception both are left null and only error is
        /// meaningful.
        /// </summary>
        public class RetourLicenseList
        {
            public Erreur error;

            public List<License> licenses;
            public List<Product> products;
        };

        /// <summary>
        /// Reports the machine-wide licenses. It builds the product list, enumerates subkeys of a
        /// LicenseInfo registry key, and loads each known product's license through the COM object
        /// to read its customer, expiry and short serial.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseList DefaultLicenseList()
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("DefaultLicenseList method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseList retour = new RetourLicenseList();
            // The error object is created before any check, so even a successful response carries
            // number 0 instead of a null error.
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DEFAULT_LICENSE_ACCESS_))
                {
                    retour.error.number = _RIGHT_DEFAULT_LICENSE_ACCESS_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                xcsmcnet.ResourceManager resManager = new xcsmcnet.ResourceManager();

                List<Product> prodList = new List<Product>();

                // The first column is the product code. It is used both as the Product.product
                // value and as the suffix of the resource key for the display name.
                string[,] arrayProd =
                {
                    { "FORMATS", "apifmt" },
                    { "U2", "U2" },
                    { "PDS", "PDS" },
                    { "BCP", "BCP" },
                    { "CONVERTERS", "converters" },
                    { "SXA", "SXA" },
					{ "SXSS", "SXSS" }
					};

                // GetUpperBound(0) is the last row index, so adding 1 gives the row count. With
                // the seven rows above, the upper bound is 6 and nbProd is 7.
                int nbProd = arrayProd.GetUpperBound(0) + 1;

                for (int idx = 0; idx < nbProd; idx++)
                {
                    Environment.Product product = new Environment.Product();

					product.product = arrayProd[idx, 0];
					product.name = resManager.GetString("License." + arrayProd[idx, 0], m_iUserLang);
					prodList.Add(product);
                }

                XRTPROTLib.XrtProtCOM oLic = new XRTPROTLib.XrtProtCOMClass();

                List<License> licList = new List<License>();

                // The key is opened read-only under LocalMachine. If it does not exist, the method
                // still succeeds, with an empty license list and the full product list.
                Microsoft.Win32.RegistryKey keyLicInfo = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\XRT\\LicenseInfo");

                if (keyLicInfo != null)
                {
                    foreach (string product in keyLicInfo.GetSubKeyNames())
                    {
                        bool bOk = true;

                        // Subkey names are compared case-sensitively against the upper-case codes.
                        // Subkeys for any other name are ignored and produce no entry.
                        if (prodList.FindIndex(p => p.product == product) != -1)
                        {
                            License lic = new License();

                            lic.product = product;

                            try
                            {
                                // One COM instance is reused for every product, each time loading
                                // that product's license before its values are read.
                                oLic.LoadLicense(product);

                                lic.customer = oLic.GetCustomerName();
                                lic.enddate = GetEndDate(oLic.DaysToExpireLeft());
                                lic.key = oLic.GetShortSerial();
                            }
                            catch (COMException comEx)
                            {
                                lic.customer = "";
                                lic.key = "";

                                // Two specific COM error codes are singled out. One marks the
                                // entry "EXPIRED", and the other clears bOk so the product is left
                                // out of the list altogether. Every other COM error marks the
                                // entry "BAD".
                                if (comEx.ErrorCode == -2147216885)
                                    lic.enddate = "EXPIRED";
                                else if (comEx.ErrorCode == -2147216893)
                                    bOk = false;
                                else
                                    lic.enddate = "BAD";
                            }
                            catch (Exception)
                            {
                            }

                            if (bOk)
                                licList.Add(lic);
                        }
                    }
                }

                retour.licenses = licList;
                retour.products = prodList;
            }
            catch (Exception e)
            {
                // Any exception outside the per-product handlers, such as a resource, registry or
                // COM creation failure, is reported through its HResult and Message in place of
                // the lists.
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("DefaultLicenseList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// The request for both delete operations. Its elements are checked only for presence and
        /// for a length of 1 to 10 characters, not against the product codes, so unknown names
        /// reach the delete calls.
        /// </summary>
        public class DataLicenseDelete
        {
            [DataMember]
            [Required]
            [EnsureElementMaxSize(10, ErrorMessage = "The elements of '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Tables list", Example = new string[] { "FORMATS", "U2", "PDS", "BCP", "CONVERTERS", "SXA", "SXSS" })]
            public List<string> licenseslist { get; set; }
        };

        public class RetourLicenseDelete
        {
            public Erreur error;
        };

        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseDelete DefaultLicenseDelete(DataLicenseDelete data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("Default method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseDelete retour = new RetourLicenseDelete();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DEFAULT_LICENSE_DELETE_))
                {
                    retour.error.number = _RIGHT_DEFAULT_LICENSE_DELETE_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                XRTPROTLib.XrtProtCOM oLic = new XRTPROTLib.XrtProtCOMClass();

                // Each name is upper-cased before deletion and processed in list order. If one
                // call throws, the loop stops at that element, the names before it stay deleted,
                // and the exception is reported by the catch below.
                for (int i = 0; i < data_in.licenseslist.Count; i++)
                    oLic.DeleteLicense(data_in.licenseslist[i].ToUpper());
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("Default error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// Maps an upper-case product code to the registry path where its key is registered, and
        /// sets the two value names used for the full and short serial numbers. An unmatched code
        /// leaves regPath as the caller passed it, which is an empty string in both callers.
        /// </summary>
        private void GetProductData(string product, ref string regPath, ref string sSerialNumber, ref string sShortSerialNumber)
        {
            sSerialNumber = "SerialNumber";
            sShortSerialNumber = "ShortSerialNumber";

            switch (product)
            {
                case "FORMATS":
                    regPath = "SOFTWARE\\XRT\\Common\\apifmt";
                    break;

                case "U2":
                    regPath = "SOFTWARE\\XRT\\U2\\CurrentVersion";
                    break;

                case "PDS":
                    regPath = "SOFTWARE\\XRT\\PDS\\Setting";
                    break;

                case "BCP":
                    regPath = "SOFTWARE\\XRT\\BCP\\Setting";
                    break;

                case "CONVERTERS":
                    regPath = "SOFTWARE\\XRT\\converters\\Setting";
                    break;

                case "SXA":
                    regPath = "SOFTWARE\\XRT\\SXA\\Setting";
                    break;

                case "SXSS":
                    regPath = "SOFTWARE\\XRT\\Common\\SXSS\\Setting";
                    break;
            }
        }

        /// <summary>
        /// The request for creating a license. The product must be one of the seven codes in any
        /// letter case (null is rejected because the validator is required by default). The
        /// customer must have 1 to 50 characters and the key exactly 38.
        /// </summary>
        public class DataLicenseCreate
        {
            [DataMember]
            [EnsureElementInList(new string[] { "FORMATS", "U2", "PDS", "BCP", "CONVERTERS", "SXA", "SXSS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "FORMATS, U2, PDS, BCP, CONVERTERS, SXSS or SXA", Example = "U2")]
            public string product { get; set; }

            [DataMember]
            [Required]
            [StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Customer name", Example = "ExampleCustomer")]
            public string customer { get; set; }

            [DataMember]
            [Required]
            [StringLength(38, MinimumLength = 38, ErrorMessage = "The attribute '{0}' must be {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Key", Example = "<LICENSE_KEY>")]
            public string key { get; set; }

        };

        /// <summary>
        /// enddate is set only when the license was validated, registered and reloaded. Every early
        /// return leaves it null.
        /// </summary>
        public class RetourLicenseCreate
        {
            public Erreur error;
            public string enddate;
        };

        /// <summary>
        /// Validates the customer and key pair with LoadLicenseEx, registers the key under the
        /// product's registry path, then reloads the license by product to report its expiry date.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseCreate DefaultLicenseCreate(DataLicenseCreate data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("DefaultLicenseCreate method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseCreate retour = new RetourLicenseCreate();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DEFAULT_LICENSE_CREATE_))
                {
                    retour.error.number = _RIGHT_DEFAULT_LICENSE_CREATE_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                string product = data_in.product.ToUpper();

                string regPath = "";
                string sSerialNumber = "";
                string sShortSerialNumber = "";

                GetProductData(product, ref regPath, ref sSerialNumber, ref sShortSerialNumber);

                XRTPROTLib.XrtProtCOM oLic = new XRTPROTLib.XrtProtCOMClass();

                try
                {
                    // Validation runs before registration, so a key the COM object rejects is
                    // never written. A COM failure in either call returns error 6, and no end date
                    // is set.
                    oLic.LoadLicenseEx(data_in.customer, data_in.key);

                    oLic.RegisterLicenseKey(product, regPath, sSerialNumber, sShortSerialNumber, data_in.key, data_in.customer);
                }
                catch (COMException comEx)
                {
                    retour.error.number = 6;
                    // The same COM error code that the list operations show as "EXPIRED" selects
                    // that text here. Any other COM error code is reported as "BAD KEY".
                    retour.error.description = comEx.ErrorCode == -2147216885 ? "EXPIRED" : "BAD KEY";

                    return retour;
                }

                // The end date is read from the license as it is now loaded for the product after
                // registration, not from the pair that was just validated.
                oLic.LoadLicense(product);

                retour.enddate = GetEndDate(oLic.DaysToExpireLeft());
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("DefaultLicenseCreate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// The same validation rules as DataLicenseCreate: a known product code in any case, a
        /// customer of 1 to 50 characters and a 38-character key.
        /// </summary>
        public class DataLicenseUpdate
        {
            [DataMember]
            [EnsureElementInList(new string[] { "FORMATS", "U2", "PDS", "BCP", "CONVERTERS", "SXA", "SXSS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "FORMATS, U2, PDS, BCP, CONVERTERS, SXSS or SXA", Example = "U2")]
            public string product { get; set; }

            [DataMember]
            [Required]
            [StringLength(50, MinimumLength = 1, ErrorMessage = "The attribute '{0}' must be not empty and at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Customer name", Example = "ExampleCustomer")]
            public string customer { get; set; }

            [DataMember]
            [Required]
            [StringLength(38, MinimumLength = 38, ErrorMessage = "The attribute '{0}' must be {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Key", Example = "<LICENSE_KEY>")]
            public string key { get; set; }

        };

        public class RetourLicenseUpdate
        {
            public Erreur error;
            public string enddate;
        };

        /// <summary>
        /// Runs the same validate, register and reload sequence as DefaultLicenseCreate, but
        /// guarded by the update right. It does not first check whether the product already has a
        /// license.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseUpdate DefaultLicenseUpdate(DataLicenseUpdate data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("DefaultLicenseUpdate method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseUpdate retour = new RetourLicenseUpdate();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DEFAULT_LICENSE_UPDATE_))
                {
                    retour.error.number = _RIGHT_DEFAULT_LICENSE_UPDATE_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                string product = data_in.product.ToUpper();

                string regPath = "";
                string sSerialNumber = "";
                string sShortSerialNumber = "";

                GetProductData(product, ref regPath, ref sSerialNumber, ref sShortSerialNumber);

                XRTPROTLib.XrtProtCOM oLic = new XRTPROTLib.XrtProtCOMClass();

                try
                {
                    oLic.LoadLicenseEx(data_in.customer, data_in.key);

                    oLic.RegisterLicenseKey(product, regPath, sSerialNumber, sShortSerialNumber, data_in.key, data_in.customer);
                }
                catch (COMException comEx)
                {
                    retour.error.number = 6;
                    retour.error.description = comEx.ErrorCode == -2147216885 ? "EXPIRED" : "BAD KEY";

                    return retour;
                }

                oLic.LoadLicense(product);

                retour.enddate = GetEndDate(oLic.DaysToExpireLeft());
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("DefaultLicenseUpdate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// One licensed feature of a product. value is "OK" or "KO" for bit features and an
        /// unsigned decimal number for word features.
        /// </summary>
        public class Feature
        {
            public string id;
            public string description;
            public string value;
        };

        public class RetourLicenseDetails
        {
            public Erreur error;

            public List<Feature> features;
        };

        /// <summary>
        /// Identifies the product whose features are listed by both Details operations. It has the
        /// same product code rule as the create and update requests.
        /// </summary>
        public class DataLicenseDetails
        {
            [DataMember]
            [EnsureElementInList(new string[] { "FORMATS", "U2", "PDS", "BCP", "CONVERTERS", "SXA", "SXSS" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "FORMATS, U2, PDS, BCP, CONVERTERS, SXSS or SXA", Example = "U2")]
            public string product { get; set; }
        };

        /// <summary>
        /// Loads the registered license for the product, then lists the features whose resource
        /// entries name this product. It is guarded by the EDIT right rather than the ACCESS right.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseDetails DefaultLicenseDetails(DataLicenseDetails data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("DefaultLicenseDetails method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseDetails retour = new RetourLicenseDetails();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_DEFAULT_LICENSE_EDIT_))
                {
                    retour.error.number = _RIGHT_DEFAULT_LICENSE_EDIT_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                string product = data_in.product.ToUpper();

                XRTPROTLib.XrtProtCOM oLic = new XRTPROTLib.XrtProtCOMClass();
                // If the product has no loadable license, this throws, and the caller gets the COM
                // HResult through the outer catch instead of a feature list.
                oLic.LoadLicense(product);
				
				List<Feature> listFeature = new List<Feature>();
				
				// The "features" resource is an ArrayList of feature ids. Each id has companion
				// string resources with the suffixes .Product, .Text, .Type, .Register and .Bit
				// that describe where its value lives in the license.
				MibeVio.Environment.ResourceManager resManager = new MibeVio.Environment.ResourceManager();

				foreach (string i in (System.Collections.ArrayList)resManager.GetObject("features")) {
					// A feature is included only when its .Product resource equals the upper-cased
					// code exactly, so the order of the output follows the order of the resource
					// list.
					if (product == resManager.GetString(i + ".Product")) {
						Feature feature = new Feature();

						feature.id = i;
						feature.description = resManager.GetString(i + ".Text", m_iUserLang);
						// Type 0 reads a single bit at Register/Bit, and a result of 1 becomes
						// "OK" while anything else becomes "KO". Any other type reads the whole
						// register word as unsigned, so a word of -1 is shown as 65535.
						// Convert.ToInt32 turns a missing (null) resource into 0, so a feature
						// with no .Type entry is read as a bit.
						if (Convert.ToInt32(resManager.GetString(i + ".Type")) == 0)
							feature.value = (1 == oLic.GetBit((short)Convert.ToInt32(resManager.GetString(i + ".Register")), (short)Convert.ToInt32(resManager.GetString(i + ".Bit")))) ? "OK" : "KO";
						else
							feature.value = ((ushort)oLic.GetWord((short)Convert.ToInt32(resManager.GetString(i + ".Register")))).ToString();

						listFeature.Add(feature);
					}
				}
				
				retour.features = listFeature;
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("DefaultLicenseDetails error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// The tenant version of the list operation. It returns the same product table but takes
        /// its licenses from the Licence store for the request's workgroup, and it checks each
        /// stored customer and key pair with the COM object without touching the registry.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseList LicenseList()
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("LicenseList method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseList retour = new RetourLicenseList();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TENANT_LICENSE_ACCESS_))
                {
                    retour.error.number = _RIGHT_TENANT_LICENSE_ACCESS_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                xcsmcnet.ResourceManager resManager = new xcsmcnet.ResourceManager();

                List<Product> prodList = new List<Product>();

                string[,] arrayProd =
                {
                    { "FORMATS", "apifmt" },
                    { "U2", "U2" },
                    { "PDS", "PDS" },
                    { "BCP", "BCP" },
                    { "CONVERTERS", "converters" },
                    { "SXA", "SXA" },
					{ "SXSS", "SXSS" }
					};

                int nbProd = arrayProd.GetUpperBound(0) + 1;

                for (int idx = 0; idx < nbProd; idx++)
                {
                    Environment.Product product = new Environment.Product();

					product.product = arrayProd[idx, 0];
					product.name = resManager.GetString("License." + arrayProd[idx, 0], m_iUserLang);
					prodList.Add(product);
                }

                Licence oLic = new Licence();
                oLic.Workgroup = m_strWebWorkgroup;

                List<Licence.LicenceData> list = new List<Licence.LicenceData>();

                // The store fills the list passed by reference. An empty store yields an empty
                // license list while the product list is still returned.
                oLic.List(ref list);

                XRTPROTLib.XrtProtCOM oXRTLic = new XRTPROTLib.XrtProtCOMClass();

                List<License> licList = new List<License>();

                for (int i = 0; i < list.Count; i++)
                {
                    License lic = new License();

                    lic.product = list[i].product;

                    try
                    {
                        // Each stored pair is loaded directly from its customer and key. Customer
                        // and key are copied only after the load succeeds, so a failed entry keeps
                        // its product name but has empty customer and key.
                        oXRTLic.LoadLicenseNoReg(list[i].client, list[i].licence);
                        lic.customer = list[i].client;
                        lic.enddate = GetEndDate(oXRTLic.DaysToExpireLeft());
                        lic.key = list[i].licence;
                    }
                    catch (COMException comEx)
                    {
                        // Unlike DefaultLicenseList, every stored entry is added to the result,
                        // including those marked "EXPIRED" or "BAD".
                        lic.customer = "";
                        lic.key = "";

                        if (comEx.ErrorCode == -2147216885)
                            lic.enddate = "EXPIRED";
                        else
                            lic.enddate = "BAD";
                    }
                    catch (Exception)
                    {
                    }


                    licList.Add(lic);
                }

                retour.licenses = licList;
                retour.products = prodList;
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("LicenseList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// Removes stored licenses of the request's workgroup by upper-cased product name, in list
        /// order. A failure stops at that element, and the names before it stay removed.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseDelete LicenseDelete(DataLicenseDelete data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("LicenseDelete method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseDelete retour = new RetourLicenseDelete();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TENANT_LICENSE_DELETE_))
                {
                    retour.error.number = _RIGHT_TENANT_LICENSE_DELETE_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                Licence oLic = new Licence();

                oLic.Workgroup = m_strWebWorkgroup;

                for (int i = 0; i < data_in.licenseslist.Count; i++)
                    oLic.Delete(data_in.licenseslist[i].ToUpper());
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("LicenseDelete error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// Adds a license to the workgroup's store. It refuses a product that already has one
        /// (error 7), refuses a key the COM object rejects (error 6), and otherwise stores the
        /// product, customer, key and the COM-derived tenant key before returning the expiry date.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseCreate LicenseCreate(DataLicenseCreate data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("LicenseCreate method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseCreate retour = new RetourLicenseCreate();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TENANT_LICENSE_CREATE_))
                {
                    retour.error.number = _RIGHT_TENANT_LICENSE_CREATE_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }


                string product = data_in.product.ToUpper();

                Licence oLic = new Licence();
                oLic.Workgroup = m_strWebWorkgroup;

                // Details returns a record whose product field is empty when nothing is stored. A
                // non-empty product field is therefore read as an existing license.
                if (!string.IsNullOrEmpty(oLic.Details(product).product))
                {
                    retour.error.number = 7;
                    retour.error.description = "EXISTING LICENSE";

                    return retour;
                }

                XRTPROTLib.XrtProtCOM oXRTLic = new XRTPROTLib.XrtProtCOMClass();

                try
                {
                    oXRTLic.LoadLicenseNoReg(data_in.customer, data_in.key);
                }
                catch (COMException comEx)
                {
                    retour.error.number = 6;
                    retour.error.description = comEx.ErrorCode == -2147216885 ? "EXPIRED" : "BAD KEY";

                    return retour;
                }

                Licence.LicenceData oLicData = new Licence.LicenceData();
                oLicData.product = product;
                oLicData.client = data_in.customer;
                oLicData.licence = data_in.key;
                // The COM object's LicenseKey, read after a successful load, is stored as
                // tenantlicence. LicenseDetails later passes this value to SetLicenseKey to read
                // the features without the customer and key.
                oLicData.tenantlicence = oXRTLic.LicenseKey;
                
                // The record is written only after the existence check and the key validation have
                // both passed, so a rejected request leaves the store unchanged.
                oLic.Create(oLicData);

                retour.enddate = GetEndDate(oXRTLic.DaysToExpireLeft());
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("LicenseCreate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// The counterpart of LicenseCreate. It requires an existing record for the product (error
        /// 8 when none exists), validates the new pair the same way and replaces the stored values,
        /// including the recomputed tenant key.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseUpdate LicenseUpdate(DataLicenseUpdate data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("LicenseUpdate method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseUpdate retour = new RetourLicenseUpdate();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TENANT_LICENSE_UPDATE_))
                {
                    retour.error.number = _RIGHT_TENANT_LICENSE_UPDATE_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }


                string product = data_in.product.ToUpper();

                Licence oLic = new Licence();
                oLic.Workgroup = m_strWebWorkgroup;

                if (string.IsNullOrEmpty(oLic.Details(product).product))
                {
                    retour.error.number = 8;
                    retour.error.description = "NOT EXISTING LICENSE";

                    return retour;
                }

                XRTPROTLib.XrtProtCOM oXRTLic = new XRTPROTLib.XrtProtCOMClass();

                try
                {
                    oXRTLic.LoadLicenseNoReg(data_in.customer, data_in.key);
                }
                catch (COMException comEx)
                {
                    retour.error.number = 6;
                    retour.error.description = comEx.ErrorCode == -2147216885 ? "EXPIRED" : "BAD KEY";

                    return retour;
                }

                Licence.LicenceData oLicData = new Licence.LicenceData();
                oLicData.product = product;
                oLicData.client = data_in.customer;
                oLicData.licence = data_in.key;
                oLicData.tenantlicence = oXRTLic.LicenseKey;

                oLic.Update(oLicData);

                retour.enddate = GetEndDate(oXRTLic.DaysToExpireLeft());
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("LicenseUpdate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }

        /// <summary>
        /// Looks up the workgroup's stored record for the product and reads its features from the
        /// stored tenant key. It uses the same resource-driven feature loop as
        /// DefaultLicenseDetails.
        /// </summary>
        [SwaggerWcfTag("Environment - License", false)]
        public RetourLicenseDetails LicenseDetails(DataLicenseDetails data_in)
        {
            // Use the console window to display informative messages if the -debug 
            // option was specified in the service's image path.
            if (Debug)
                Console.WriteLine("LicenseDetails method has been called");

            // Instantiate an instance of the returned data type.
            RetourLicenseDetails retour = new RetourLicenseDetails();
            retour.error = new Erreur();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_TENANT_LICENSE_EDIT_))
                {
                    retour.error.number = _RIGHT_TENANT_LICENSE_EDIT_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;

                    return retour;
                }

                string product = data_in.product.ToUpper();

                Licence oLic = new Licence();
                oLic.Workgroup = m_strWebWorkgroup;

                Licence.LicenceData oLicData = oLic.Details(product);

                // When no record exists, the method returns with error number 0 and a null
                // features list rather than an error.
                if (string.IsNullOrWhiteSpace(oLicData.product))
                {
                    retour.features = null;

                    if (Debug)
                        Console.WriteLine("LicenseDetails : Product not found in database.");

                    return retour;
                }

                XRTPROTLib.XrtProtCOM oXRTLic = new XRTPROTLib.XrtProtCOMClass();

                // The features are decoded from the tenant key saved at create or update time. The
                // customer and key are not reloaded here.
                oXRTLic.SetLicenseKey(oLicData.tenantlicence);

                List<Feature> listFeature = new List<Feature>();

                MibeVio.Environment.ResourceManager resManager = new MibeVio.Environment.ResourceManager();

                foreach (string i in (System.Collections.ArrayList)resManager.GetObject("features"))
                {
                    if (product == resManager.GetString(i + ".Product"))
                    {
                        Feature feature = new Feature();

                        feature.id = i;
                        feature.description = resManager.GetString(i + ".Text", m_iUserLang);
                        if (Convert.ToInt32(resManager.GetString(i + ".Type")) == 0)
                            feature.value = (1 == oXRTLic.GetBit((short)Convert.ToInt32(resManager.GetString(i + ".Register")), (short)Convert.ToInt32(resManager.GetString(i + ".Bit")))) ? "OK" : "KO";
                        else
                            feature.value = ((ushort)oXRTLic.GetWord((short)Convert.ToInt32(resManager.GetString(i + ".Register")))).ToString();

                        listFeature.Add(feature);
                    }
                }

                retour.features = listFeature;
            }
            catch (Exception e)
            {
                retour.error.number = e.HResult;
                retour.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("LicenseDetails error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                return retour;
            }

            return retour;
        }
        #endregion license

        #region Database

        // UmDataVersion

        public class UmDataVersionRep
        {
            /// <summary>
            /// Set only after the admin-level check passes. In an error response it keeps its
            /// default of 0.
            /// </summary>
            public Erreur error;
            public int dataversion;
        };

        /// <summary>
        /// Admin-only: any user whose security level is not admin gets error 1, with no
        /// function-right check. Admins get the data version of their workgroup's database.
        /// </summary>
        [SwaggerWcfTag("Environment - Database", false)]
        public UmDataVersionRep UmDataVersion()
        {
			if (Debug)
                Console.WriteLine("DatabaseVersion method has been called");

			UmDataVersionRep retour = new UmDataVersionRep();
			retour.error = new Erreur();

			try
			{
				if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UMAPI_SL_ADMIN)
				{
					retour.error.number = 1;
					retour.error.description = _LEVEL_ERROR_MSG_;

					return retour;
				}

				UMAPIDatabase oData = new UMAPIDatabase();

				// The workgroup is assigned before the version property is read, because the
				// database object is scoped by it. The user's own workgroup is used here, not the
				// raw header value.
				oData.Workgroup = m_oLoggedUser.Workgroup;

				retour.dataversion = oData.UMAPIDataVersion;
			}
			catch (Exception e)
			{
				retour.error.number = e.HResult;
				retour.error.description = e.Message;

				if (Debug)
					Console.WriteLine("DatabaseVersion error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return retour;
			}

			return retour;
        }

        /// <summary>
        /// The key must be 10 to 128 characters long. Values outside that range fail validation
        /// before UmDataCryptKeySet runs.
        /// </summary>
        public class UmDataCryptKeySetReq
        {
            [DataMember]
            [Required]
            [StringLength(128, MinimumLength = 10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Data Crypt key Value.", Example = "")]
            public string cryptkey { get; set; }
        };

        public class UmDataCryptKeySetRep
        {
            public Erreur error;
        };

        /// <summary>
        /// Admin-only. It sets the data encryption key of the user's workgroup database to the
        /// given value, and returns only the error object.
        /// </summary>
        [SwaggerWcfTag("Environment - Database", false)]
        public UmDataCryptKeySetRep UmDataCryptKeySet(UmDataCryptKeySetReq p_oReq)
        {
			if (Debug)
                Console.WriteLine("UmDataCryptKeySet method has been called");

			UmDataCryptKeySetRep retour = new UmDataCryptKeySetRep();
			retour.error = new Erreur();

			try
			{
				if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UMAPI_SL_ADMIN)
				{
					retour.error.number = 1;
					retour.error.description = _LEVEL_ERROR_MSG_;

					return retour;
				}

				UMAPIDatabase oData = new UMAPIDatabase();

				oData.Workgroup = m_oLoggedUser.Workgroup;

				oData.UMAPIDataCryptKeySet(p_oReq.cryptkey);
			}
			catch (Exception e)
			{
				retour.error.number = e.HResult;
				retour.error.description = e.Message;

				if (Debug)
					Console.WriteLine("UmDataCryptKeySet error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return retour;
			}

			return retour;
        }

        public class UmDataCryptKeyGetRep
        {
            public Erreur error;
            public string cryptkey;
        };

        /// <summary>
        /// Admin-only. It returns the current data encryption key of the user's workgroup database
        /// in cryptkey. After a refusal or a failure, cryptkey is left null.
        /// </summary>
        [SwaggerWcfTag("Environment - Database", false)]
        public UmDataCryptKeyGetRep UmDataCryptKeyGet()
        {
			if (Debug)
                Console.WriteLine("UmDataCryptKeyGet method has been called");

			UmDataCryptKeyGetRep retour = new UmDataCryptKeyGetRep();
			retour.error = new Erreur();

			try
			{
				if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UMAPI_SL_ADMIN)
				{
					retour.error.number = 1;
					retour.error.description = _LEVEL_ERROR_MSG_;

					return retour;
				}

				UMAPIDatabase oData = new UMAPIDatabase();

				oData.Workgroup = m_oLoggedUser.Workgroup;

				retour.cryptkey = oData.UMAPIDataCryptKeyGet();
				
			}
			catch (Exception e)
			{
				retour.error.number = e.HResult;
				retour.error.description = e.Message;

				if (Debug)
					Console.WriteLine("UmDataCryptKeyGet error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return retour;
			}

			return retour;
        }

        // UmFeaturesProductKey

        public class UmFeaturesProductKeyRep
        {
            public Erreur error;
            public string featuresproductkey;
        };

        /// <summary>
        /// Admin-only. It asks the workgroup database for the features key of the requested product
        /// code and returns it as a string. The request class is declared just below.
        /// </summary>
        [SwaggerWcfTag("Environment - Database", false)]
        public UmFeaturesProductKeyRep UmFeaturesProductKey(UmFeaturesProductKeyReq p_oReq)
        {
			if (Debug)
                Console.WriteLine("FeaturesProductKey method has been called");

			UmFeaturesProductKeyRep retour = new UmFeaturesProductKeyRep();
			retour.error = new Erreur();

			try
			{
				if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UMAPI_SL_ADMIN)
				{
					retour.error.number = 1;
					retour.error.description = _LEVEL_ERROR_MSG_;

					return retour;
				}

				UMAPIDatabase oData = new UMAPIDatabase();

				oData.Workgroup = m_oLoggedUser.Workgroup;

				retour.featuresproductkey = oData.UMAPIFeaturesProductKey(p_oReq.productkey);
			}
			catch (Exception e)
			{
				retour.error.number = e.HResult;
				retour.error.description = e.Message;

				if (Debug)
					Console.WriteLine("FeaturesProductKey error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

				return retour;
			}

			return retour;
        }

        public class UmFeaturesProductKeyReq
        {
            /// <summary>
            /// The accepted codes form a list of their own (BCP, PDS, UN2, XBE, NEXT), separate
            /// from the license product codes. They are matched after upper-casing, and a missing
            /// value is rejected because the validator is required by default.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "BCP", "PDS", "UN2", "XBE", "NEXT" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "BCP, PDS, UN2, XBE, or NEXT", Example = "UN2")]
            public string productkey { get; set; }
        };
        #endregion Database

    }

}
