/*
 * Serves audit, log and trace-setting requests for a WCF web service, each handled by an instance
 * whose constructor authenticates the caller from request headers and keeps the opened user in
 * m_oLoggedUser. Audit operations check that user's security level, turn the numeric audit type
 * into a permission code with nested conditionals and test it with IsAllowedTo. They then build a
 * UMAPIAudit from the user, copy its workgroup information onto it, and read, count, export or
 * delete events. LogList maps a log type to a permission code and a file name, then rewrites that
 * file's lines into one XML stream. The parameter operations read and write flags and default
 * types under a common registry key below HKEY_LOCAL_MACHINE, and the user's audit language. Most
 * operations report failures in an Erreur object or an error stream instead of throwing, so
 * callers must inspect the error number, where 0 means nothing was recorded.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel.Web;
using System.ComponentModel.DataAnnotations;
using DevTrends.WCFDataAnnotations;
using UMAPILib;
using System.IO;
using System.Net;
using System.Text;
using Microsoft.Win32;
using SwaggerWcf.Attributes;
using System.Globalization;

namespace PrilaNia {
    /// <summary>ET0103 - Traces</summary>
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcfAttribute("/Traces")]
    public class Traces : ITraces {
		/// <summary>
		/// These strings become Erreur.description or the text of error streams. The unknown-type
		/// one is a String.Format template, so an AuditList request for type 7 yields "Unknown type
		/// [7]" with error number -1.
		/// </summary>
		private static string _LEVEL_ERROR_MSG_ = "Level error";
		private static string _PERMISSION_ERROR_MSG_ = "Permission error";
		private static string _UNKNOWN_TYPE_ERROR_MSG_ = "Unknown type [{0}]";

        /// <summary>
        /// Reported as the error number whenever the caller's security level is not power user.
        /// Unlike the codes below, it is never passed to IsAllowedTo.
        /// </summary>
        private static int _RIGHT_LEVEL_ = 600;

        // Audits Rights
        private static int _RIGHT_AUDITS_ACCESS_ = 664;
        /// <summary>
        /// The generic access, delete and export codes hold one value, which is also the value of
        /// _RIGHT_PARAMS_AUDITS_. AuditList and AuditCount select them for audit type 5 only, while
        /// AuditExport and AuditDelete select them for types 3, 4 and 5.
        /// </summary>
        private static int _RIGHT_AUDITS_DELETE_ = 664;
        private static int _RIGHT_AUDITS_EXPORT_ = 664;

        // Audit Type SYSTEM = 0
        private static int _RIGHT_AUDITS_SYSTEM_ACCESS_ = 678;
        /// <summary>
        /// Each audit type owns an access, a delete and an export code. AuditList tests the access
        /// code, AuditDelete the delete code and AuditExport the export code. AuditCount lets the
        /// caller through when either the delete or the export code is granted.
        /// </summary>
        private static int _RIGHT_AUDITS_SYSTEM_DELETE_ = 648;
        private static int _RIGHT_AUDITS_SYSTEM_EXPORT_ = 649;

        // Audit Type USERS = 1
        private static int _RIGHT_AUDITS_USERS_ACCESS_ = 679;
        private static int _RIGHT_AUDITS_USERS_DELETE_ = 651;
        private static int _RIGHT_AUDITS_USERS_EXPORT_ = 652;

        // Audit Type DATABASE = 2
        private static int _RIGHT_AUDITS_DATABASE_ACCESS_ = 680;
        private static int _RIGHT_AUDITS_DATABASE_DELETE_ = 654;
        private static int _RIGHT_AUDITS_DATABASE_EXPORT_ = 655;

        // Audit Type ACCOUNT = 10
        private static int _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_ACCESS_ = 702;
        private static int _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_DELETE_ = 703;
        private static int _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_EXPORT_ = 704;

        // Audit Type STMTINTRADAY = 11
        private static int _RIGHT_AUDITS_STATEMENTS_INTRADAY_ACCESS_ = 706;
        private static int _RIGHT_AUDITS_STATEMENTS_INTRADAY_DELETE_ = 707;
        private static int _RIGHT_AUDITS_STATEMENTS_INTRADAY_EXPORT_ = 708;

        // Audit Type STMTOPERATIONS = 12
        private static int _RIGHT_AUDITS_STATEMENTS_OPERATIONS_ACCESS_ = 710;
        private static int _RIGHT_AUDITS_STATEMENTS_OPERATIONS_DELETE_ = 711;
        private static int _RIGHT_AUDITS_STATEMENTS_OPERATIONS_EXPORT_ = 712;

        // Audit Type STMTSTATUS
        private static int _RIGHT_AUDITS_STATEMENTS_STATUS_ACCESS_ = 738;
        /// <summary>
        /// Chosen for audit type 19 by the conditional chains of AuditList and AuditCount.
        /// </summary>
        private static int _RIGHT_AUDITS_STATEMENTS_STATUS_DELETE_ = 739;
        private static int _RIGHT_AUDITS_STATEMENTS_STATUS_EXPORT_ = 740;

        // Audit Type STMTFEE = 13
        private static int _RIGHT_AUDITS_STATEMENTS_FEE_ACCESS_ = 714;
        private static int _RIGHT_AUDITS_STATEMENTS_FEE_DELETE_ = 715;
        private static int _RIGHT_AUDITS_STATEMENTS_FEE_EXPORT_ = 716;

        // Audit Type STMTIMPORT = 14
        private static int _RIGHT_AUDITS_STATEMENTS_IMPORT_ACCESS_ = 718;
        private static int _RIGHT_AUDITS_STATEMENTS_IMPORT_DELETE_ = 719;
        private static int _RIGHT_AUDITS_STATEMENTS_IMPORT_EXPORT_ = 720;

        // Audit Type STMTEXPORT = 15
        private static int _RIGHT_AUDITS_STATEMENTS_EXPORT_ACCESS_ = 722;
        private static int _RIGHT_AUDITS_STATEMENTS_EXPORT_DELETE_ = 723;
        private static int _RIGHT_AUDITS_STATEMENTS_EXPORT_EXPORT_ = 724;

        // Audit Type STMTREPORT = 16
        private static int _RIGHT_AUDITS_STATEMENTS_REPORT_ACCESS_ = 726;
        private static int _RIGHT_AUDITS_STATEMENTS_REPORT_DELETE_ = 727;
        private static int _RIGHT_AUDITS_STATEMENTS_REPORT_EXPORT_ = 728;

        // Audit Type STMTPURGE = 17
        private static int _RIGHT_AUDITS_STATEMENTS_PURGE_ACCESS_ = 730;
        private static int _RIGHT_AUDITS_STATEMENTS_PURGE_DELETE_ = 731;
        private static int _RIGHT_AUDITS_STATEMENTS_PURGE_EXPORT_ = 732;

        // Audit Type STMTGROUPS = 18
        private static int _RIGHT_AUDITS_STATEMENTS_GROUPS_ACCESS_ = 734;
        private static int _RIGHT_AUDITS_STATEMENTS_GROUPS_DELETE_ = 735;
        private static int _RIGHT_AUDITS_STATEMENTS_GROUPS_EXPORT_ = 736;

        // Audit Type SIGNPWD = 20
        private static int _RIGHT_AUDITS_SIGNATURE_PASSWORD_ACCESS_ = 752;
        private static int _RIGHT_AUDITS_SIGNATURE_PASSWORD_DELETE_ = 753;
        private static int _RIGHT_AUDITS_SIGNATURE_PASSWORD_EXPORT_ = 754;

        // Audit Type SIGNCERT = 21
        private static int _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_ACCESS_ = 756;
        private static int _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_DELETE_ = 757;
        private static int _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_EXPORT_ = 758;

        // Audit Type SIGNFILE = 22
        private static int _RIGHT_AUDITS_SIGNATURE_FILE_ACCESS_ = 760;
        private static int _RIGHT_AUDITS_SIGNATURE_FILE_DELETE_ = 761;
        private static int _RIGHT_AUDITS_SIGNATURE_FILE_EXPORT_ = 762;

        // Audit Type SIGNMON = 23
        private static int _RIGHT_AUDITS_SIGNATURE_MONITOR_ACCESS_ = 764;
        private static int _RIGHT_AUDITS_SIGNATURE_MONITOR_DELETE_ = 765;
        private static int _RIGHT_AUDITS_SIGNATURE_MONITOR_EXPORT_ = 766;

        // Audit Type AFBLACKLISTOFFI = 30
        private static int _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_ACCESS_ = 777;
        /// <summary>
        /// Types 30 to 34 resolve to these antifraud groups in the chains of AuditList and
        /// AuditCount.
        /// </summary>
        private static int _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_DELETE_ = 778;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_EXPORT_ = 779;

        // Audit Type AFBLACKLIST = 31
        private static int _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_ACCESS_ = 781;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_DELETE_ = 782;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_EXPORT_ = 783;

        // Audit Type AFWHITELIST = 32
        private static int _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_ACCESS_ = 785;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_DELETE_ = 786;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_EXPORT_ = 787;

        // Audit Type AFRISKTRANS = 33
        private static int _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_ACCESS_ = 789;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_DELETE_ = 790;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_EXPORT_ = 791;

        // Audit Type AFMANDATEAUTORIS = 34
        private static int _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_ACCESS_ = 793;
        /// <summary>
        /// Type 34 passes AuditList's validation range of 0 to 34, but the count, export and delete
        /// inputs accept only 0 to 33 before their chains run.
        /// </summary>
        private static int _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_DELETE_ = 794;
        private static int _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_EXPORT_ = 795;

        // Trace Type FORMATS = 0
        private static int _RIGHT_LOGS_FORMATS_ = 657;

        // Trace Type USERS = 1
        private static int _RIGHT_LOGS_USERS_ = 658;

        // Trace Type DATABASE = 2
        private static int _RIGHT_LOGS_DATABASE_ = 659;

        // Trace Type CONSOLE = 3
        private static int _RIGHT_LOGS_CONSOLE_ = 660;

        // Trace Type XDLOCLIENT = 4
        private static int _RIGHT_LOGS_XDLOCLIENT_ = 661;

        // Trace Type XDLO = 5
        private static int _RIGHT_LOGS_XDLO_ = 662;

        // Trace Type XDLOSERVICE = 6
        private static int _RIGHT_LOGS_XDLOSERVICE_ = 668;

        // Trace Type XRTLIB = 7
        private static int _RIGHT_LOGS_XRTLIB_ = 669;

        // Trace Type XRTPROT = 8
        private static int _RIGHT_LOGS_XRTPROT_ = 670;

        // Trace Type XRTLOGIN = 9
        private static int _RIGHT_LOGS_XRTLOGIN_ = 671;

        // Settings Rights
        private static int _RIGHT_PARAMS_AUDITS_ = 664;
        /// <summary>
        /// ParamsUpdate lets the caller in when either the audits or the logs settings code is
        /// granted. It then applies the audits part and the logs part only under their own codes.
        /// </summary>
        private static int _RIGHT_PARAMS_LOGS_ = 665;

		// Update
		private static int _RIGHT_STMT_AUDITS_PARAMS = 6511;
		/// <summary>
		/// Each of these gates one method: the statement code ParamsUpdateStmt, the signature code
		/// ParamsUpdateSign and the antifraud code ParamsUpdateAntifraude. Each is also returned as
		/// the error number when refused.
		/// </summary>
		private static int _RIGHT_SIGN_AUDITS_PARAMS = 6882;
		private static int _RIGHT_ANTIFRAUDE_AUDITS_PARAMS = 6317;

        /// <summary>
        /// Replaced in the constructor by the user opened from the request headers; all permission
        /// tests, the audit language and the system error log go through it. It stays unset when
        /// the request method is OPTIONS, because the constructor then does nothing.
        /// </summary>
        private UMAPIUser m_oLoggedUser;

        /// <summary>
        /// getRegValue and setRegValue append a function name to this path. An empty function name,
        /// as used for the default audit and log types, addresses the common key itself.
        /// </summary>
        private const string registryCommonPath = @"Software\XRT\Common\";
        /// <summary>
        /// IsLoggingEnabled compares only the first character of an upper-cased registry value with
        /// this one, so "Y", "y" and "yes" all count as enabled. A missing value falls back to
        /// cszNo.
        /// </summary>
        protected const string cszYes = "Y";
        private const string cszNo = "N";
        /// <summary>
        /// Value name holding the debug flag under each function key; the XDLO key also has a
        /// second flag under a separate name.
        /// </summary>
        private const string cszDebug = "Debug";

        /// <summary>
        /// Static, so it is shared by every instance in the process. It only gates console output
        /// and never changes results.
        /// </summary>
        static public bool Debug = false;

        #region // Log et Audit - Deconnectee du reste de SCPS
        /// <summary>
        /// Raw header values captured by the constructor. Only the user code is URL-decoded before
        /// use; the workgroup and session are passed on as received.
        /// </summary>
        private string m_strWebUser = "";
        private string m_strWebWorkgroup = "";
        private string m_strWebsession = "";
        /// <summary>
        /// Starts as the current culture and is replaced by the user's audit language culture once
        /// the user is opened. AuditExport and AuditDelete use it to look up localized audit
        /// messages.
        /// </summary>
        private System.Globalization.CultureInfo m_iAuditLang = System.Globalization.CultureInfo.CurrentCulture;
        #endregion //

        /// <summary>ET0103 - Classe d'erreur retournee</summary>
        public class Erreur {
            /// <summary>
            /// Left at 0 with an empty description unless a check or an exception fills it.
            /// Otherwise it holds 600 for a level failure, -1 for an unknown type, the refused
            /// permission code, or an exception's HResult.
            /// </summary>
            public int number;
            public string description = "";
        }

        /// <summary>
        /// Runs before any operation method of the instance and either leaves an opened user in
        /// m_oLoggedUser or sets status 403 and throws, so no operation body runs for a rejected
        /// request. OPTIONS requests skip all of it.
        /// </summary>
        public Traces () {
            // The comparison ignores case, so "options" is also treated as OPTIONS.
            if (string.Compare(WebOperationContext.Current.IncomingRequest.Method, "OPTIONS", true) != 0) {

                m_strWebUser = WebOperationContext.Current.IncomingRequest.Headers.Get("SageUser");
                m_strWebWorkgroup = WebOperationContext.Current.IncomingRequest.Headers.Get("SageWkGrp");
                m_strWebsession = WebOperationContext.Current.IncomingRequest.Headers.Get("SageAuth");

                // All three identity headers are required. If any one is absent, the response
                // status is set to 403 before the exception is thrown, so the response carries
                // that status.
                if (m_strWebUser == null || m_strWebWorkgroup == null || m_strWebsession == null) {
                    if (Debug) Console.WriteLine("Http header is wrong.");
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    throw new ApplicationException("Forbidden access is denied");
                }
                try {
                    // URL decoding turns, for example, "a%20b" into "a b". The decoded code is
                    // also what OpenSingleUser and VerifyWebSessionConn receive.
                    m_strWebUser = WebUtility.UrlDecode(m_strWebUser);
                    m_oLoggedUser = new UMAPIUser ();
                    m_oLoggedUser.Workgroup = m_strWebWorkgroup;
                    m_oLoggedUser.Code = m_strWebUser;
                    // The temporary user built from the headers only serves to open the real one.
                    // OpenSingleUser loads it through the users collection, and entry 0 replaces
                    // the temporary object. Workgroup information is then copied onto it before
                    // the audit language is read.
                    UMAPIUsers oUsers = new UMAPIUsers ();
                    oUsers.CopyWorkgroupInfos (m_oLoggedUser);
                    oUsers.OpenSingleUser (m_oLoggedUser.Database, m_oLoggedUser, m_strWebUser);
                    m_oLoggedUser = (UMAPIUser)oUsers[0];
                    m_oLoggedUser.CopyWorkgroupInfos (oUsers);
                    m_iAuditLang = m_oLoggedUser.GetAuditLanguageCulture ();
                    // The session check runs last, after the user is fully opened. Any exception
                    // here or in the steps above lands in the catch below and rejects the request.
                    m_oLoggedUser.VerifyWebSessionConn (m_strWebUser, m_strWebWorkgroup, m_strWebsession, "CS", "FCS Web");
                } catch (Exception ex) {
                    if (Debug) {
                        Console.WriteLine ("Session Error");
                        Console.WriteLine ("HResult : " + ex.HResult.ToString ());
                        Console.WriteLine ("Message :" + ex.Message);
                        Console.WriteLine ("Stack Trace :" + ex.StackTrace);
                    }
                    // The exception's HResult is exposed in an HResult response header, so a
                    // client can tell failures apart.
                    WebOperationContext.Current.OutgoingResponse.StatusCode = System.Net.HttpStatusCode.Forbidden;
                    WebOperationContext.Current.OutgoingResponse.Headers.Add("HResult", ex.HResult.ToString());
                    throw new ApplicationException("Forbidden access is denied");
                }
            }
        }

        #region <<<<<<<<<<<<<<<<<<<<< BEGIN - Audit - Methode pour implementer l'interface ITraces >>>>>>>>>>>>>>>>>>>>>

        #region <<<<<<<<<<<< AuditList >>>>>>>>>>>>

        /// <summary>ET0103 - Methode AuditList</summary>
        [SwaggerWcfTag("Traces - Audit")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>List of audits</returns>
        public RetourAuditList AuditList(DataAuditList data_in) {
            // Checks run in a fixed order: security level, then type-to-code lookup, then
            // permission. Only after these are the result lists created and filled, and each
            // refusal returns early with just the error set.
            if (Debug) Console.WriteLine (@"AuditList method has been called");

            // The Erreur object is created before the try block, so every return path, including
            // the catch, has a non-null error to fill.
            RetourAuditList retour = new RetourAuditList ();
            retour.error = new Erreur ();

            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    // Only the power-user level passes; any other level returns error 600 without
                    // looking at the requested type.
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Type et droit de l'utilisateur
                int nRight = data_in.iAuditType == 0 ? _RIGHT_AUDITS_SYSTEM_ACCESS_ :
                (data_in.iAuditType == 1 ? _RIGHT_AUDITS_USERS_ACCESS_ :
                (data_in.iAuditType == 2 ? _RIGHT_AUDITS_DATABASE_ACCESS_ :
                (data_in.iAuditType == 5 ? _RIGHT_AUDITS_ACCESS_ :
                (data_in.iAuditType == 10 ? _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_ACCESS_ :
                (data_in.iAuditType == 11 ? _RIGHT_AUDITS_STATEMENTS_INTRADAY_ACCESS_ :
                (data_in.iAuditType == 12 ? _RIGHT_AUDITS_STATEMENTS_OPERATIONS_ACCESS_ :
                (data_in.iAuditType == 13 ? _RIGHT_AUDITS_STATEMENTS_FEE_ACCESS_ :
                (data_in.iAuditType == 14 ? _RIGHT_AUDITS_STATEMENTS_IMPORT_ACCESS_ :
                (data_in.iAuditType == 15 ? _RIGHT_AUDITS_STATEMENTS_EXPORT_ACCESS_ :
                (data_in.iAuditType == 16 ? _RIGHT_AUDITS_STATEMENTS_REPORT_ACCESS_ :
                (data_in.iAuditType == 17 ? _RIGHT_AUDITS_STATEMENTS_PURGE_ACCESS_ :
                (data_in.iAuditType == 18 ? _RIGHT_AUDITS_STATEMENTS_GROUPS_ACCESS_ :
                (data_in.iAuditType == 19 ? _RIGHT_AUDITS_STATEMENTS_STATUS_ACCESS_ :
                (data_in.iAuditType == 20 ? _RIGHT_AUDITS_SIGNATURE_PASSWORD_ACCESS_ :
                (data_in.iAuditType == 21 ? _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_ACCESS_ :
                (data_in.iAuditType == 22 ? _RIGHT_AUDITS_SIGNATURE_FILE_ACCESS_ :
                (data_in.iAuditType == 23 ? _RIGHT_AUDITS_SIGNATURE_MONITOR_ACCESS_ :
                (data_in.iAuditType == 30 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_ACCESS_ :
                (data_in.iAuditType == 31 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_ACCESS_ :
                (data_in.iAuditType == 32 ? _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_ACCESS_ :
                (data_in.iAuditType == 33 ? _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_ACCESS_ :
                (data_in.iAuditType == 34 ? _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_ACCESS_ : -1))))))))))))))))))))));

                // Test error
                if (nRight == -1) {
                    // Types the chain does not list, such as 3, 4, 6 to 9 and 24 to 29, pass the 0
                    // to 34 validation range. They resolve to -1 here and return that number with
                    // the type in the message.
                    retour.error.number = nRight;
                    retour.error.description = String.Format(_UNKNOWN_TYPE_ERROR_MSG_, data_in.iAuditType);
                    return retour;
                }

                // Test permission
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)nRight)) {
                    // The refused permission code itself becomes the error number, so a caller
                    // denied system audits for type 0 gets 678.
                    retour.error.number = nRight;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Ouverture
                UMAPIAudit oAudit = new UMAPIAudit (m_oLoggedUser);
                // Workgroup information is copied onto the audit object before any read.
                oAudit.CopyWorkgroupInfos (m_oLoggedUser);

                // Retour
                retour.columns = new List<string> ();
                // ReadAudit takes these lists by reference and fills them, so each must exist
                // before the call. The value it returns becomes iCount.
                retour.audits = new List<object[]> ();
                retour.lstCategory = new List<string> ();
                retour.lstWorkgroup = new List<string> ();
                retour.lstSource = new List<string> ();
                retour.lstComponent = new List<string> ();
                retour.lstUmapiUser = new List<string> ();
                retour.lstUserName = new List<string>();
                retour.lstComputer = new List<string>();

                // Lecture
                retour.iCount = oAudit.ReadAudit (data_in.iAuditType, data_in.filters, data_in.bGetSearchData,
                                                    data_in.sSortedColumn, data_in.sSortOrder, data_in.iCurrentPage, data_in.iPageSize,
                                                    ref retour.columns, ref retour.audits, ref retour.lstCategory, ref retour.lstWorkgroup,
                                                    ref retour.lstSource, ref retour.lstComponent, ref retour.lstUmapiUser,
                                                    ref retour.lstUserName,ref retour.lstComputer);
            } catch (Exception ex) {
                // Any exception from the checks or from ReadAudit ends up here. Lists created
                // before the failure are still returned alongside the error.
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        #region <<<<<<<<<<<<< Validation >>>>>>>>>>>

        /// <summary>
        /// Validates a string against a fixed list after upper-casing it, so "desc" matches "DESC"
        /// but a value with surrounding spaces does not. List entries therefore have to be written
        /// in upper case to ever match.
        /// </summary>
        public class EnsureElementInListAttribute : ValidationAttribute {
            private readonly string[] _list;

            public EnsureElementInListAttribute (string[] list) {
                _list = list;
            }

            /// <summary>
            /// A null value counts as valid; absence is left to other attributes such as Required.
            /// </summary>
            public override bool IsValid (object value) {
                if (value == null) {
                    return true;
                }

                // Array.Exists stops at the first entry equal to the upper-cased value, using an
                // exact ordinal string comparison.
                return Array.Exists (_list, delegate (string s) { return s.Equals (value.ToString ().ToUpper ()); });
            }
        }

        /// <summary>
        /// Checks every filter in a list by name and value. The name of the first filter with a bad
        /// value is stored in _value so FormatErrorMessage can name it. A value that is not a
        /// filter list, including null, is accepted.
        /// </summary>
        public class EnsureElementFilterAttribute : ValidationAttribute {
            private string _value = "";

            public override bool IsValid (object value) {
                var re = value as List<UMAPIAudit.Filter>;
                if (re != null) {
                    for (int i = 0; i < re.Count; i++) {
                        // Filter names are upper-cased before matching, so "dateFrom" is treated
                        // as DATEFROM.
                        switch (re [i].name.ToUpper ()) {
                        case "DATEFROM":
                        case "DATETO":
                            DateTime dResult = new DateTime ();
			                // Dates must match yyyy-MM-dd exactly under the invariant culture.
			                // One-digit months or days, other separators or a time part all fail.
			                if (!DateTime.TryParseExact (re [i].value, "yyyy-MM-dd", CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dResult)) {
                                _value = re [i].name;
                                return false;
                            }
                            break;
                        case "EVENTSTATUS":
                            // Only the exact strings "0" and "1" are accepted; " 1" or "01" fail.
                            if (re [i].value != "0" && re [i].value != "1") {
                                _value = re [i].name;
                                return false;
                            }
                            break;
                        case "CATEGORY":
                        case "USERNAME":
                        case "COMPUTER":
                        case "SOURCE":
                        case "WORKGROUP":
                        case "COMPONENT":
                        case "UMAPI_USER":
                            // These seven text filters allow up to 50 characters, so a
                            // 51-character value fails; DESCRIPTION below allows 2000.
                            if (re [i].value.Length > 50) {
                                _value = re [i].name;
                                return false;
                            }
                            break;
                        case "DESCRIPTION":
                            if (re [i].value.Length > 2000) {
                                _value = re [i].name;
                                return false;
                            }
                            break;
                        default:
                            // An unknown filter name fails without setting _value. When _value is
                            // still empty, the message then says "incorrect name".
                            return false;
                        }
                    }
                }

                return true;
            }

            /// <summary>
            /// Fills the attribute's message template: {0} receives the name passed in, and {1}
            /// receives either "incorrect name" or "incorrect value for X". X is the stored filter
            /// name, for example "incorrect value for DATETO".
            /// </summary>
            public override string FormatErrorMessage (string name) {
                return string.Format (CultureInfo.CurrentCulture, ErrorMessageString, name, _value == "" ? "incorrect name" : string.Format ("incorrect value for {0}", _value));
            }
        }

        #endregion //

        /// <summary>ET0103 - Classe retournee par AuditList</summary>
        public class RetourAuditList {
            /// <summary>
            /// On an early refusal only the error is set and iCount stays 0; the lists are created
            /// only once both checks pass.
            /// </summary>
            public Erreur error;
            public int iCount;
            public List<string> columns;
            public List<object[]> audits;
            public List<string> lstCategory;
            public List<string> lstWorkgroup;
            public List<string> lstSource;
            public List<string> lstComponent;
            public List<string> lstUmapiUser;
            public List<string> lstUserName;
            public List<string> lstComputer;
        }

        /// <summary>ET0103 - Classe de complementary de AuditList</summary>
        public class DataAuditList {
            /// <summary>
            /// Defaults to DATETIME. The value is checked against the listed column names in any
            /// letter case, but passed to ReadAudit as sent.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "DATETIME", "CATEGORY", "EVENTSTATUS", "WORKGROUP", "SOURCE", "COMPONENT", "UMAPI_USER", "USERNAME", "COMPUTER", "DESCRIPTION" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "DATETIME", Required = false, Description = "Sorted column : DATETIME (default), CATEGORY, EVENTSTATUS, WORKGROUP, SOURCE, COMPONENT, UMAPI_USER, USERNAME, COMPUTER, DESCRIPTION")]
            public string sSortedColumn { get; set; } = "DATETIME";

            /// <summary>
            /// Defaults to DESC; ASC and DESC are accepted in any letter case and passed on
            /// unchanged.
            /// </summary>
            [DataMember]
            [Required]
            [EnsureElementInList(new string[] { "ASC", "DESC" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ASC", Required = false, Description = "Sorting order : ASC, DESC (default)")]
            public string sSortOrder { get; set; } = "DESC";

            /// <summary>
            /// Page number and page size are bounded by their Range attributes, and both values go
            /// straight to ReadAudit.
            /// </summary>
            [DataMember]
            [Range (1, 100000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Page number : from 1 (default) to 100000")]
            public int iCurrentPage { get; set; } = 1;

            [DataMember]
            [Range (1, 1000, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "100", Required = false, Description = "Page size : from 1 to 1000 (default)")]
            public int iPageSize { get; set; } = 1000;

            /// <summary>
            /// May be omitted, in which case filters is null and EnsureElementFilter accepts it;
            /// ReadAudit receives whatever list arrived.
            /// </summary>
            [DataMember]
            [EnsureElementFilter(ErrorMessage = "At least one of the elements of '{0}' is not valid : {1}.")]
            [SwaggerWcfProperty(Required = false, Description = "Filters list (filter name in DATEFROM, DATETO, EVENTSTATUS, CATEGORY, WORKGROUP, SOURCE, COMPONENT, UMAPI_USER, USERNAME, COMPUTER or DESCRIPTION - filter value in YYYY-MM-DD format for dates)")]
            public List<UMAPIAudit.Filter> filters { get; set; }

            /// <summary>
            /// Passed straight to ReadAudit with no other use in this method.
            /// </summary>
            [DataMember]
            [SwaggerWcfProperty(Example = "true", Required = false, Description = "Get data for search : true or false (default)")]
            public bool bGetSearchData { get; set; }

            /// <summary>
            /// The -1 default lies outside the 0 to 34 Range, so a request that omits the type
            /// fails that check instead of falling back to a real type.
            /// </summary>
            [DataMember]
            [Range (0, 34, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Audit type : 0 for SYSTEM, 1 for USERS, 2 for DATABASE, 3 for BLACKLIST, 4 for WHITELIST, [5..9] NOT USED, 10 for STMTACCOUNT, 11 for STMTINTRADAY, 12 for STMTOPERATIONS, 13 for STMTFEE, 14 for STMTIMPORT, 15 for STMTEXPORT, 16 for STMTREPORT, 17 for STMTPURGE, 18 for STMTGROUPS, 19 for STMTSTATUS, 20 for SIGNPWD, 21 for SIGNCERT, 22 for SIGNFILE, 23 for SIGNMON, 30 for AFBLACKLISTOFFI, 31 for AFBLACKLIST, 32 for AFWHITELIST, 33 for AFRISKTRANS")]
            public int iAuditType { get; set; } = -1;
        }

        #endregion //

        #region <<<<<<<<<<<< AuditCount >>>>>>>>>>>>

        /// <summary>ET0103 - Methode AuditCount</summary>
        [SwaggerWcfTag ("Traces - Audit")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Count of audit</returns>
        public RetourAuditCount AuditCount(DataAuditCount data_in) {
            // Counts events for one type after the same level check as AuditList, but with a
            // different permission rule: holding either the delete or the export code for the type
            // is enough.
            if (Debug) Console.WriteLine (@"AuditCount method has been called");

            RetourAuditCount retour = new RetourAuditCount ();
            retour.error = new Erreur ();

            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Type et droit de l'utilisateur
                int nRightDelete = data_in.iAuditType == 0 ? _RIGHT_AUDITS_SYSTEM_DELETE_ :
                (data_in.iAuditType == 1 ? _RIGHT_AUDITS_USERS_DELETE_ :
                (data_in.iAuditType == 2 ? _RIGHT_AUDITS_DATABASE_DELETE_ :
                (data_in.iAuditType == 5 ? _RIGHT_AUDITS_DELETE_ :
                (data_in.iAuditType == 10 ? _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_DELETE_ :
                (data_in.iAuditType == 11 ? _RIGHT_AUDITS_STATEMENTS_INTRADAY_DELETE_ :
                (data_in.iAuditType == 12 ? _RIGHT_AUDITS_STATEMENTS_OPERATIONS_DELETE_ :
                (data_in.iAuditType == 13 ? _RIGHT_AUDITS_STATEMENTS_FEE_DELETE_ :
                (data_in.iAuditType == 14 ? _RIGHT_AUDITS_STATEMENTS_IMPORT_DELETE_ :
                (data_in.iAuditType == 15 ? _RIGHT_AUDITS_STATEMENTS_EXPORT_DELETE_ :
                (data_in.iAuditType == 16 ? _RIGHT_AUDITS_STATEMENTS_REPORT_DELETE_ :
                (data_in.iAuditType == 17 ? _RIGHT_AUDITS_STATEMENTS_PURGE_DELETE_ :
                (data_in.iAuditType == 18 ? _RIGHT_AUDITS_STATEMENTS_GROUPS_DELETE_ :
                (data_in.iAuditType == 19 ? _RIGHT_AUDITS_STATEMENTS_STATUS_DELETE_ :
                (data_in.iAuditType == 20 ? _RIGHT_AUDITS_SIGNATURE_PASSWORD_DELETE_ :
                (data_in.iAuditType == 21 ? _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_DELETE_ :
                (data_in.iAuditType == 22 ? _RIGHT_AUDITS_SIGNATURE_FILE_DELETE_ :
                (data_in.iAuditType == 23 ? _RIGHT_AUDITS_SIGNATURE_MONITOR_DELETE_ :
                (data_in.iAuditType == 30 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_DELETE_ :
                (data_in.iAuditType == 31 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_DELETE_ :
                (data_in.iAuditType == 32 ? _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_DELETE_ :
                (data_in.iAuditType == 33 ? _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_DELETE_ :
                (data_in.iAuditType == 34 ? _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_DELETE_ : -1))))))))))))))))))))));
                // Built from the same type list as nRightDelete, so both are -1 for exactly the
                // same types. That is why only nRightDelete is tested below.
                int nRightExport = data_in.iAuditType == 0 ? _RIGHT_AUDITS_SYSTEM_EXPORT_ :
                (data_in.iAuditType == 1 ? _RIGHT_AUDITS_USERS_EXPORT_ :
                (data_in.iAuditType == 2 ? _RIGHT_AUDITS_DATABASE_EXPORT_ :
                (data_in.iAuditType == 5 ? _RIGHT_AUDITS_EXPORT_ :
                (data_in.iAuditType == 10 ? _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_EXPORT_ :
                (data_in.iAuditType == 11 ? _RIGHT_AUDITS_STATEMENTS_INTRADAY_EXPORT_ :
                (data_in.iAuditType == 12 ? _RIGHT_AUDITS_STATEMENTS_OPERATIONS_EXPORT_ :
                (data_in.iAuditType == 13 ? _RIGHT_AUDITS_STATEMENTS_FEE_EXPORT_ :
                (data_in.iAuditType == 14 ? _RIGHT_AUDITS_STATEMENTS_IMPORT_EXPORT_ :
                (data_in.iAuditType == 15 ? _RIGHT_AUDITS_STATEMENTS_EXPORT_EXPORT_ :
                (data_in.iAuditType == 16 ? _RIGHT_AUDITS_STATEMENTS_REPORT_EXPORT_ :
                (data_in.iAuditType == 17 ? _RIGHT_AUDITS_STATEMENTS_PURGE_EXPORT_ :
                (data_in.iAuditType == 18 ? _RIGHT_AUDITS_STATEMENTS_GROUPS_EXPORT_ :
                (data_in.iAuditType == 19 ? _RIGHT_AUDITS_STATEMENTS_STATUS_EXPORT_ :
                (data_in.iAuditType == 20 ? _RIGHT_AUDITS_SIGNATURE_PASSWORD_EXPORT_ :
                (data_in.iAuditType == 21 ? _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_EXPORT_ :
                (data_in.iAuditType == 22 ? _RIGHT_AUDITS_SIGNATURE_FILE_EXPORT_ :
                (data_in.iAuditType == 23 ? _RIGHT_AUDITS_SIGNATURE_MONITOR_EXPORT_ :
                (data_in.iAuditType == 30 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_EXPORT_ :
                (data_in.iAuditType == 31 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_EXPORT_ :
                (data_in.iAuditType == 32 ? _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_EXPORT_ :
                (data_in.iAuditType == 33 ? _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_EXPORT_ :
                (data_in.iAuditType == 34 ? _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_EXPORT_ : -1))))))))))))))))))))));

                // Test error
                if (nRightDelete == -1) {
                    // Unknown types return -1 with the type number in the message, as in
                    // AuditList.
                    retour.error.number = nRightDelete;
                    retour.error.description = String.Format(_UNKNOWN_TYPE_ERROR_MSG_, data_in.iAuditType);
                    return retour;
                }
                
                // Test permission
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)nRightDelete) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)nRightExport)) {
                    // The request is refused only when both codes are missing, and the delete code
                    // is then reported. A user holding only the export code for type 1 passes.
                    retour.error.number = nRightDelete;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Ouverture
                UMAPIAudit oAudit = new UMAPIAudit (m_oLoggedUser);
                // Workgroup information is copied before EventsCount, whose result becomes iCount.
                oAudit.CopyWorkgroupInfos (m_oLoggedUser);

                // Count events
                retour.iCount = oAudit.EventsCount (data_in.iAuditType, data_in.filters);
            } catch (Exception ex) {
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        /// <summary>ET0103 - Classe retournee par AuditCount</summary>
        public class RetourAuditCount {
            /// <summary>
            /// iCount stays 0 on every refusal or failure, so it carries meaning only when the
            /// error number is 0.
            /// </summary>
            public Erreur error;
            public int iCount;
        }
        
        /// <summary>ET0103 - Classe de complementary de AuditCount</summary>
        public class DataAuditCount {
            /// <summary>
            /// Filters are validated as for AuditList and passed unchanged to EventsCount; null is
            /// allowed.
            /// </summary>
            [DataMember]
            [EnsureElementFilter(ErrorMessage = "At least one of the elements of '{0}' is not valid : {1}.")]
            [SwaggerWcfProperty(Required = false, Description = "Filters list (filter name in DATEFROM, DATETO, EVENTSTATUS, CATEGORY, WORKGROUP, SOURCE, COMPONENT, UMAPI_USER, USERNAME, COMPUTER or DESCRIPTION - filter value in YYYY-MM-DD format for dates)")]
            public List<UMAPIAudit.Filter> filters { get; set; }

            /// <summary>
            /// Accepts types 0 to 33.
            /// </summary>
            [DataMember]
            [Range (0, 33, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Audit type : 0 for SYSTEM, 1 for USERS, 2 for DATABASE, 3 for BLACKLIST, 4 for WHITELIST, [5..9] NOT USED, 10 for STMTACCOUNT, 11 for STMTINTRADAY, 12 for STMTOPERATIONS, 13 for STMTFEE, 14 for STMTIMPORT, 15 for STMTEXPORT, 16 for STMTREPORT, 17 for STMTPURGE, 18 for STMTGROUPS, 19 for STMTSTATUS, 20 for SIGNPWD, 21 for SIGNCERT, 22 for SIGNFILE, 23 for SIGNMON, 30 for AFBLACKLISTOFFI, 31 for AFBLACKLIST, 32 for AFWHITELIST, 33 for AFRISKTRANS")]
            public int iAuditType { get; set; } = -1;
        }

        #endregion //

        #region <<<<<<<<<<<< AuditExport >>>>>>>>>>>>

        /// <summary>ET0103 - Methode AuditExport</summary>
        [SwaggerWcfTag ("Traces - Audit")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Audits file</returns>
        public Stream AuditExport(DataAuditExport data_in) {
            // Returns a stream in every handled case: the exported file on success, or a short
            // text body holding a number, a space and a message on refusal or failure. Types
            // outside 0 to 5 throw before the try block, so that exception reaches the caller
            // instead of becoming a text body.
            if (Debug) Console.WriteLine (@"AuditExport method has been called");

            if (data_in.iAuditType < 0 || data_in.iAuditType > 5)
                throw new Exception ("Not implemented");

            // sMsgAudit starts empty so the catch block can log even when building the localized
            // message is what failed.
            string sAuditType, sMsgAudit = "";
            // The switch picks the resource key segment, and type 0 falls to the default. For type
            // 2 the key looked up is Audit.UMAPIExportDatabaseAuditOlderThan.
            switch (data_in.iAuditType) {
                case 1:
                    sAuditType = "Users";
                    break;
                case 2:
                    sAuditType = "Database";
                    break;
                case 3:
                    sAuditType = "Blacklist";
                    break;
                case 4:
                    sAuditType = "Whitelist";
                    break;
                case 5:
                    sAuditType = "Thdpartlist";
                    break;
                default:
                    sAuditType = "System";
                    break;
            }
            try {
                // The localized template is filled with the value of the first filter, whatever
                // its name, parsed as yyyy-MM-dd and printed in the current culture's short date
                // form. A null or empty filter list, or a first value that is not a date, throws
                // here before any permission check. The catch then turns it into an error body.
                sMsgAudit = String.Format (UMAPIException.resourceManager.GetString (String.Format ("Audit.UMAPIExport{0}AuditOlderThan", sAuditType), m_iAuditLang), DateTime.ParseExact (data_in.filters [0].value, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToShortDateString ());

                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    // The refusal is recorded in the user's system error log with the audit
                    // message before the text body "600 Level error" is returned.
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog (String.Format ("{0} : {1}", sMsgAudit, _LEVEL_ERROR_MSG_));
                    MemoryStream streamRetmtExport = new MemoryStream();
                    string stringerror = _RIGHT_LEVEL_.ToString() + " " + _LEVEL_ERROR_MSG_;
                    streamRetmtExport.Write(Encoding.UTF8.GetBytes(stringerror), 0, stringerror.Length);
                    // The stream is rewound so the caller reads the body from its start instead of
                    // from the end of the last write.
                    streamRetmtExport.Position = 0;
                    return streamRetmtExport;
                }

                // Types 0, 1 and 2 get their own export codes, and types 3, 4 and 5 all resolve to
                // the generic export code.
                if (data_in.iAuditType <= 5) {
                    // Type et droit de l'utilisateur
                    int nRight = data_in.iAuditType == 0 ? _RIGHT_AUDITS_SYSTEM_EXPORT_ :
                                (data_in.iAuditType == 1 ? _RIGHT_AUDITS_USERS_EXPORT_ :
                                (data_in.iAuditType == 2 ? _RIGHT_AUDITS_DATABASE_EXPORT_ : data_in.iAuditType <= 5 ? _RIGHT_AUDITS_EXPORT_ :
                                (data_in.iAuditType == 10 ? _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_EXPORT_ :
                                (data_in.iAuditType == 11 ? _RIGHT_AUDITS_STATEMENTS_INTRADAY_EXPORT_ :
                                (data_in.iAuditType == 12 ? _RIGHT_AUDITS_STATEMENTS_OPERATIONS_EXPORT_ :
                                (data_in.iAuditType == 13 ? _RIGHT_AUDITS_STATEMENTS_FEE_EXPORT_ :
                                (data_in.iAuditType == 14 ? _RIGHT_AUDITS_STATEMENTS_IMPORT_EXPORT_ :
                                (data_in.iAuditType == 15 ? _RIGHT_AUDITS_STATEMENTS_EXPORT_EXPORT_ :
                                (data_in.iAuditType == 16 ? _RIGHT_AUDITS_STATEMENTS_REPORT_EXPORT_ :
                                (data_in.iAuditType == 17 ? _RIGHT_AUDITS_STATEMENTS_PURGE_EXPORT_ :
                                (data_in.iAuditType == 18 ? _RIGHT_AUDITS_STATEMENTS_GROUPS_EXPORT_ :
                                (data_in.iAuditType == 19 ? _RIGHT_AUDITS_STATEMENTS_STATUS_EXPORT_ :
                                (data_in.iAuditType == 20 ? _RIGHT_AUDITS_SIGNATURE_PASSWORD_EXPORT_ :
                                (data_in.iAuditType == 21 ? _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_EXPORT_ :
                                (data_in.iAuditType == 22 ? _RIGHT_AUDITS_SIGNATURE_FILE_EXPORT_ :
                                (data_in.iAuditType == 23 ? _RIGHT_AUDITS_SIGNATURE_MONITOR_EXPORT_ :
                                (data_in.iAuditType == 30 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_EXPORT_ :
                                (data_in.iAuditType == 31 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_EXPORT_ :
                                (data_in.iAuditType == 32 ? _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_EXPORT_ :
                                (data_in.iAuditType == 33 ? _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_EXPORT_ : _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_EXPORT_))))))))))))))))))));

                    // Test permission
                    if (!m_oLoggedUser.IsAllowedTo ((UmapiEnums.UmapiFunctionsEnum)nRight)) {
                        // Refusals are logged like level failures, and the body starts with the
                        // refused code.
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog (String.Format ("{0} : {1}", sMsgAudit, _PERMISSION_ERROR_MSG_));
						MemoryStream streamRetmtExport = new MemoryStream();
	                    string stringerror = nRight.ToString() + " " + _PERMISSION_ERROR_MSG_;
                        streamRetmtExport.Write(Encoding.UTF8.GetBytes(stringerror), 0, stringerror.Length);
	                    streamRetmtExport.Position = 0;
                    	return streamRetmtExport;
                    }
                }
                // Ouverture
                MemoryStream msFileContent = new MemoryStream ();
                UMAPIAudit oAudit = new UMAPIAudit (m_oLoggedUser);
                oAudit.CopyWorkgroupInfos (m_oLoggedUser);
                oAudit.EventsExport (data_in.iAuditType, data_in.filters, ref msFileContent);
                m_oLoggedUser.SystemAudit.AddSystemInfoLog (sMsgAudit);
                msFileContent.Position = 0;
                return msFileContent;
            } catch (Exception ex) {
                // Any failure is logged with the audit message and returned as HResult and message
                // text. The audit message is still empty if the failure came from building it.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog (String.Format ("{0} : {1}", sMsgAudit, ex.Message));
                MemoryStream streamRetmtExportErr = new MemoryStream();
                string stringrerr = ex.HResult.ToString() + " " + ex.Message;
                // The byte array's own length is written, which counts every encoded byte of the
                // message.
                byte[] arrErr = Encoding.UTF8.GetBytes(stringrerr);
                streamRetmtExportErr.Write(arrErr, 0, arrErr.Length);
                streamRetmtExportErr.Position = 0;
                return streamRetmtExportErr;
			}
        }

        /// <summary>ET0103 - Classe de complementary de AuditExport</summary>
        public class DataAuditExport {
            /// <summary>
            /// The first filter's value must be a yyyy-MM-dd date, because AuditExport builds its
            /// log message from it before checking anything else.
            /// </summary>
            [DataMember]
            [EnsureElementFilter(ErrorMessage = "At least one of the elements of '{0}' is not valid : {1}.")]
            [SwaggerWcfProperty(Required = false, Description = "Filters list (filter name in DATEFROM, DATETO, EVENTSTATUS, CATEGORY, WORKGROUP, SOURCE, COMPONENT, UMAPI_USER, USERNAME, COMPUTER or DESCRIPTION - filter value in YYYY-MM-DD format for dates)")]
            public List<UMAPIAudit.Filter> filters { get; set; }

            /// <summary>
            /// The Range allows 0 to 33, but AuditExport itself handles only 0 to 5.
            /// </summary>
            [DataMember]
            [Range (0, 33, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Audit type : 0 for SYSTEM, 1 for USERS, 2 for DATABASE, 3 for BLACKLIST, 4 for WHITELIST, [5..9] NOT USED, 10 for STMTACCOUNT, 11 for STMTINTRADAY, 12 for STMTOPERATIONS, 13 for STMTFEE, 14 for STMTIMPORT, 15 for STMTEXPORT, 16 for STMTREPORT, 17 for STMTPURGE, 18 for STMTGROUPS, 19 for STMTSTATUS, 20 for SIGNPWD, 21 for SIGNCERT, 22 for SIGNFILE, 23 for SIGNMON, 30 for AFBLACKLISTOFFI, 31 for AFBLACKLIST, 32 for AFWHITELIST, 33 for AFRISKTRANS")]
            public int iAuditType { get; set; } = -1;
        }

        #endregion //

        #region <<<<<<<<<<<< AuditDelete >>>>>>>>>>>>

        /// <summary>ET0103 - Methode AuditDelete</summary>
        [SwaggerWcfTag ("Traces - Audit")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Empty if done</returns>
        public RetourAuditDelete AuditDelete(DataAuditDelete data_in) {
            // Mirrors AuditExport with delete codes and the Delete resource key, but reports
            // results in a RetourAuditDelete instead of a stream. Types outside 0 to 5 throw
            // before the result object exists.
            if (Debug) Console.WriteLine (@"AuditDelete method has been called");

            if (data_in.iAuditType < 0 || data_in.iAuditType > 5)
                throw new Exception ("Not implemented");

            // Created only after the type range check, so the exception above carries no Erreur.
            RetourAuditDelete retour = new RetourAuditDelete ();
            retour.error = new Erreur ();

            string sAuditType, sMsgAudit = "";
            switch (data_in.iAuditType) {
                case 1:
                    sAuditType = "Users";
                    break;
                case 2:
                    sAuditType = "Database";
                    break;
                case 3:
                    sAuditType = "Blacklist";
                    break;
                case 4:
                    sAuditType = "Whitelist";
                    break;
                case 5:
                    sAuditType = "Thdpartlist";
                    break;
                default:
                    sAuditType = "System";
                    break;
            }
            try {
                // Same construction as in AuditExport with the key segment Delete; for type 1 the
                // key is Audit.UMAPIDeleteUsersAuditOlderThan. A missing or non-date first filter
                // throws here and is reported by the catch.
                sMsgAudit = String.Format (UMAPIException.resourceManager.GetString (String.Format ("Audit.UMAPIDelete{0}AuditOlderThan", sAuditType), m_iAuditLang), DateTime.ParseExact (data_in.filters [0].value, "yyyy-MM-dd", CultureInfo.InvariantCulture).ToShortDateString ());

                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    // The level refusal is logged to the system error log and returned as error
                    // 600.
                    m_oLoggedUser.SystemAudit.AddSystemErrorLog (String.Format ("{0} : {1}", sMsgAudit, _LEVEL_ERROR_MSG_));
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Types 0, 1 and 2 get their own delete codes; types 3, 4 and 5 share the generic
                // delete code.
                if (data_in.iAuditType <= 5) {
                    // Type et droit de l'utilisateur
                    int nRight = data_in.iAuditType == 0 ? _RIGHT_AUDITS_SYSTEM_DELETE_ :
                                (data_in.iAuditType == 1 ? _RIGHT_AUDITS_USERS_DELETE_ :
                                (data_in.iAuditType == 2 ? _RIGHT_AUDITS_DATABASE_DELETE_ : data_in.iAuditType <= 5 ? _RIGHT_AUDITS_DELETE_ :
                                (data_in.iAuditType == 10 ? _RIGHT_AUDITS_STATEMENTS_ACCOUNTS_DELETE_ :
                                (data_in.iAuditType == 11 ? _RIGHT_AUDITS_STATEMENTS_INTRADAY_DELETE_ :
                                (data_in.iAuditType == 12 ? _RIGHT_AUDITS_STATEMENTS_OPERATIONS_DELETE_ :
                                (data_in.iAuditType == 13 ? _RIGHT_AUDITS_STATEMENTS_FEE_DELETE_ :
                                (data_in.iAuditType == 14 ? _RIGHT_AUDITS_STATEMENTS_IMPORT_DELETE_ :
                                (data_in.iAuditType == 15 ? _RIGHT_AUDITS_STATEMENTS_EXPORT_DELETE_ :
                                (data_in.iAuditType == 16 ? _RIGHT_AUDITS_STATEMENTS_REPORT_DELETE_ :
                                (data_in.iAuditType == 17 ? _RIGHT_AUDITS_STATEMENTS_PURGE_DELETE_ :
                                (data_in.iAuditType == 18 ? _RIGHT_AUDITS_STATEMENTS_GROUPS_DELETE_ :
                                (data_in.iAuditType == 19 ? _RIGHT_AUDITS_STATEMENTS_STATUS_DELETE_ :
                                (data_in.iAuditType == 20 ? _RIGHT_AUDITS_SIGNATURE_PASSWORD_DELETE_ :
                                (data_in.iAuditType == 21 ? _RIGHT_AUDITS_SIGNATURE_CERTIFICATE_DELETE_ :
                                (data_in.iAuditType == 22 ? _RIGHT_AUDITS_SIGNATURE_FILE_DELETE_ :
                                (data_in.iAuditType == 23 ? _RIGHT_AUDITS_SIGNATURE_MONITOR_DELETE_ :
                                (data_in.iAuditType == 30 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLISTOFFI_DELETE_ :
                                (data_in.iAuditType == 31 ? _RIGHT_AUDITS_ANTIFRAUDE_BLACKLIST_DELETE_ :
                                (data_in.iAuditType == 32 ? _RIGHT_AUDITS_ANTIFRAUDE_WHITELIST_DELETE_ :
                                (data_in.iAuditType == 33 ? _RIGHT_AUDITS_ANTIFRAUDE_RISKTRANSAC_DELETE_ : _RIGHT_AUDITS_ANTIFRAUDE_MANDATEAUTORIS_DELETE_))))))))))))))))))));

                    // Test permission
                    if (!m_oLoggedUser.IsAllowedTo ((UmapiEnums.UmapiFunctionsEnum)nRight)) {
                        // Logged before the refused code is returned as the error number.
                        m_oLoggedUser.SystemAudit.AddSystemErrorLog (String.Format ("{0} : {1}", sMsgAudit, _PERMISSION_ERROR_MSG_));
                        retour.error.number = nRight;
                        retour.error.description = _PERMISSION_ERROR_MSG_;
                        return retour;
                    }
                }
                // Ouverture
                UMAPIAudit oAudit = new UMAPIAudit (m_oLoggedUser);
                // Events matching the filters are deleted. The info log entry is written only
                // after EventsDelete returns without an exception.
                oAudit.CopyWorkgroupInfos (m_oLoggedUser);
                oAudit.EventsDelete (data_in.iAuditType, data_in.filters);
                m_oLoggedUser.SystemAudit.AddSystemInfoLog (sMsgAudit);
            } catch (Exception ex) {
                // The failure is logged with the audit message and returned as HResult and
                // message.
                m_oLoggedUser.SystemAudit.AddSystemErrorLog (String.Format ("{0} : {1}", sMsgAudit, ex.Message));
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        /// <summary>ET0103 - Classe retournee par AuditDelete</summary>
        public class RetourAuditDelete {
            /// <summary>
            /// An error number left at 0 is the only sign that the deletion ran.
            /// </summary>
            public Erreur error;
        }

        /// <summary>ET0103 - Classe de complementary de AuditDelete</summary>
        public class DataAuditDelete {
            /// <summary>
            /// The first entry's value must be a date for the audit message; the whole list goes to
            /// EventsDelete.
            /// </summary>
            [DataMember]
            [EnsureElementFilter(ErrorMessage = "At least one of the elements of '{0}' is not valid : {1}.")]
            [SwaggerWcfProperty(Required = false, Description = "Filters list (filter name in DATEFROM, DATETO, EVENTSTATUS, CATEGORY, WORKGROUP, SOURCE, COMPONENT, UMAPI_USER, USERNAME, COMPUTER or DESCRIPTION - filter value in YYYY-MM-DD format for dates)")]
            public List<UMAPIAudit.Filter> filters { get; set; }

            /// <summary>
            /// Range 0 to 33, while AuditDelete handles only 0 to 5.
            /// </summary>
            [DataMember]
            [Range (0, 33, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Audit type : 0 for SYSTEM, 1 for USERS, 2 for DATABASE, 3 for BLACKLIST, 4 for WHITELIST, 5 for THIRD PARTIES, [6..9] NOT USED, 10 for STMTACCOUNT, 11 for STMTINTRADAY, 12 for STMTOPERATIONS, 13 for STMTFEE, 14 for STMTIMPORT, 15 for STMTEXPORT, 16 for STMTREPORT, 17 for STMTPURGE, 18 for STMTGROUPS, 19 for STMTSTATUS, 20 for SIGNPWD, 21 for SIGNCERT, 22 for SIGNFILE, 23 for SIGNMON, 30 for AFBLACKLISTOFFI, 31 for AFBLACKLIST, 32 for AFWHITELIST, 33 for AFRISKTRANS")]
            public int iAuditType { get; set; } = -1;
        }

        #endregion //

        #region <<<<<<<<<<<< AuditDetails >>>>>>>>>>>>

        /// <summary>ET0103 - Methode AuditDetails</summary>
        [SwaggerWcfTag ("Traces - Details")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Audit details</returns>
        public RetourAuditDetails AuditDetails(DataAuditDetails data_in) {
            // Returns the details of one audit entry after the level check and a fixed permission
            // check that does not depend on the entry requested.
            if (Debug) Console.WriteLine (@"AuditDetails method has been called");

            RetourAuditDetails retour = new RetourAuditDetails ();
            retour.error = new Erreur ();

            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Droit de l'utilisateur : les details sont ceux des evenements DATABASE
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_AUDITS_DATABASE_ACCESS_)) {
                    // A refusal reports the database access code as the error number.
                    retour.error.number = _RIGHT_AUDITS_DATABASE_ACCESS_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Ouverture
                UMAPIAudit oAudit = new UMAPIAudit (m_oLoggedUser);
                oAudit.CopyWorkgroupInfos (m_oLoggedUser);
                // ReadAuditDetails fills the eight string fields by reference. Any field it does
                // not assign keeps the empty string it was initialized with.
                oAudit.ReadAuditDetails (data_in.iAuditId, ref retour.nom, ref retour.taille, ref retour.interpreteur, ref retour.fournisseur, ref retour.version,
                                            ref retour.source, ref retour.log, ref retour.script);
            } catch (Exception ex) {
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        /// <summary>ET0103 - Classe retournee par AuditDetails</summary>
        public class RetourAuditDetails {
            /// <summary>
            /// Initialized to empty strings, so an early refusal returns empty text instead of null
            /// in each field.
            /// </summary>
            public Erreur error;
            public string nom = "";
            public string taille = "";
            public string interpreteur = "";
            public string fournisseur = "";
            public string version = "";
            public string source = "";
            public string log = "";
            public string script = "";
        }
        
        /// <summary>ET0103 - Classe de validation required pour "int"</summary>
        public class RequiredIntAttribute : ValidationAttribute {
            /// <summary>
            /// The value's string form must be non-empty; for an int this holds for every value,
            /// including 0.
            /// </summary>
            public override bool IsValid(object value) {
                return value.ToString ().Length > 0;
            }
        }

        /// <summary>ET0103 - Classe de complementary de AuditDetails</summary>
        public class DataAuditDetails {
            /// <summary>
            /// The pattern must match the whole string form of the id. Ids of 1 to 16 digits pass,
            /// while the default -1 and any 17-digit id fail.
            /// </summary>
            [DataMember]
            [RegularExpression(@"\d{1,16}", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            public long iAuditId { get; set; } = -1;
        }

        #endregion //

        #region <<<<<<<<<<< AuditWriteReq >>>>>>>>>>>>

        /// <summary>ET0103 - Methode AuditWrite</summary>
        [SwaggerWcfTag ("Traces - Audit")]
        public void AuditWrite (AuditWriteReq p_oReq) {
            // Writes one application info entry with product, component and message as received.
            // It reports failure by throwing an ApplicationException whose message carries the
            // HResult, message and stack trace, rather than by returning an Erreur.
            if (Debug) Console.WriteLine (@"AuditWrite method has been called");

            try {
                UMAPIAudit oAudit = new UMAPIAudit (m_oLoggedUser);
                oAudit.CopyWorkgroupInfos (m_oLoggedUser);
                oAudit.AddApplicationInfoLog (p_oReq.product, p_oReq.component, p_oReq.message);
            } catch (Exception ex) {
                string sException = "AuditWrite error : HResult = [" + ex.HResult.ToString () + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]";
                if (Debug) Console.WriteLine (sException);
                throw new ApplicationException (sException);
            }
        }

        /// <summary>ET0103 - Class AuditWriteReq</summary>
        public class AuditWriteReq {
            /// <summary>
            /// Up to 50 characters; the empty default is passed on when the field is omitted.
            /// </summary>
            [DataMember]
            [StringLength (50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "XBE", Required = false, Description = "Product alias")]
            public string product { get; set; } = "";

            /// <summary>
            /// Up to 50 characters, passed to AddApplicationInfoLog as the component.
            /// </summary>
            [DataMember]
            [StringLength (50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "OnlineBanking", Required = false, Description = "Component")]
            public string component { get; set; } = "";

            /// <summary>
            /// Up to 2000 characters, the same limit the DESCRIPTION filter applies.
            /// </summary>
            [DataMember]
            [StringLength (2000, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Example = "User's password expired and must be changed.", Required = false, Description = "Message")]
            public string message { get; set; } = "";
        }

        #endregion //

        #endregion // END - Audit

        #region <<<<<<<<<<<<<<<<<<<<< BEGIN - Logs - Methode pour implementer l'interface ITraces >>>>>>>>>>>>>>>>>>>>>

        #region <<<<<<<<<<<< LogList >>>>>>>>>>>>

        /// <summary>ET0103 - Methode LogList</summary>
        [SwaggerWcfTag ("Traces - Log")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Log file</returns>
        public Stream LogList(DataLogList data_in) {
            // Builds the whole log as one in-memory XML stream. Refusals and failures come back as
            // an error document holding a number and a message; success comes back as an events
            // document wrapping the file's lines. The permission code and the file name are chosen
            // from iLogType by two separate switches.
            if (Debug) Console.WriteLine (@"LogList method has been called");
            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    MemoryStream streamRetmt = new MemoryStream();
                    // Written in three parts: the XML declaration with the opening error tag, then
                    // "600 Level error", then the closing tag.
                    string stringdebut = @"<?xml version=""1.0"" encoding=""UTF-8""?><error>";
                    streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                    stringdebut = _RIGHT_LEVEL_.ToString() + " " + _LEVEL_ERROR_MSG_;
                    streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                    stringdebut =  @"</error>";
                    streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                    streamRetmt.Position = 0;
                    return streamRetmt;
                }
                // Type et droit de l'utilisateur
                int nRight = 0;
                // A type outside 0 to 9 leaves nRight at 0; the Range on iLogType keeps such
                // values from passing validation.
                switch (data_in.iLogType) {
                    case 0:
                        nRight = _RIGHT_LOGS_FORMATS_;
                        break;
                    case 1:
                        nRight = _RIGHT_LOGS_USERS_;
                        break;
                    case 2:
                        nRight = _RIGHT_LOGS_DATABASE_;
                        break;
                    case 3:
                        nRight = _RIGHT_LOGS_CONSOLE_;
                        break;
                    case 4:
                        nRight = _RIGHT_LOGS_XDLOCLIENT_;
                        break;
                    case 5:
                        nRight = _RIGHT_LOGS_XDLO_;
                        break;
                    case 6:
                        nRight = _RIGHT_LOGS_XDLOSERVICE_;
                        break;
                    case 7:
                        nRight = _RIGHT_LOGS_XRTLIB_;
                        break;
                    case 8:
                        nRight = _RIGHT_LOGS_XRTPROT_;
                        break;
                    case 9:
                        nRight = _RIGHT_LOGS_XRTLOGIN_;
                        break;
                }
                // Refused permissions produce the same three-part error document, with the refused
                // code as the number.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)nRight)) {
                    MemoryStream streamRetmt = new MemoryStream();
                    string stringdebut = @"<?xml version=""1.0"" encoding=""UTF-8""?><error>";
                    streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                    stringdebut = nRight.ToString() + " " + _PERMISSION_ERROR_MSG_;
                    streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                    stringdebut =  @"</error>";
                    streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                    streamRetmt.Position = 0;
                    return streamRetmt;
                }

                // Type et droit de l'utilisateur
                string sPath = "";
                // Each log type maps to one file name; a type without a name returns null instead
                // of a stream.
                switch (data_in.iLogType)
                {
                    case 0:
                        sPath = "apifmt.log";
                        break;
                    case 1:
                        sPath = "umapilib.log";
                        break;
                    case 2:
                        sPath = "dbinst.log";
                        break;
                    case 3:
                        sPath = "xcsmcnet.log";
                        break;
                    case 4:
                        sPath = "xdlo_remclient.log";
                        break;
                    case 5:
                        sPath = "xdlo.log";
                        break;
                    case 6:
                        sPath = "xdlo_service.log";
                        break;
                    case 7:
                        sPath = "XRTLib.log";
                        break;
                    case 8:
                        sPath = "XRTProt.log";
                        break;
                    case 9:
                        sPath = "XRTLogin.log";
                        break;
                    default:
                        return null;
                }
                // The relative path is appended to the ApplicationData folder of the account
                // running the service, giving the full path of the file read below.
                sPath = @"\XRT\XCS\" + sPath;
                string fullPath = @"" + System.Environment.GetFolderPath (System.Environment.SpecialFolder.ApplicationData) + sPath;

                MemoryStream streamLog = new MemoryStream();
                // The declaration and the opening events tag come first. File lines are appended
                // with no separator between them, and the closing tag is written after the last
                // line.
                string strVal = @"<?xml version=""1.0"" encoding=""UTF-8""?><events>";
                streamLog.Write(Encoding.UTF8.GetBytes(strVal), 0, strVal.Length);

                // File.ReadLines reads the file lazily, line by line. A missing or unreadable file
                // throws here and produces an error document instead.
                foreach(string line in File.ReadLines(fullPath)) {
                    // Every "log4net:" prefix is removed from the line, so an element such as
                    // log4net:event becomes event.
                    strVal = line.Replace ("log4net:", "");

                    string sAttributeTimestamp = "timestamp=";
                    // When the line has a timestamp attribute, the position moves past
                    // "timestamp=" and its opening quote, and the text up to the next quote is
                    // taken. For the line a timestamp="abc" b, the prefix starts at 2, the value
                    // at 13 and the closing quote at 16, so the substring is abc.
                    int nPosTimestamp = strVal.IndexOf (sAttributeTimestamp);
                    if (nPosTimestamp != -1) {
                        nPosTimestamp += sAttributeTimestamp.Length + 1;
                        int nPosLastTimestamp = strVal.IndexOf ('"', nPosTimestamp) - 1;
                        string sResultTimestamp = strVal.Substring (nPosTimestamp, nPosLastTimestamp - nPosTimestamp + 1);
                        // The raw value is converted by GetDateTime. Replace then substitutes the
                        // converted text for every occurrence of the raw value in the line, not
                        // only the one in the attribute.
                        string sDatetime = GetDateTime (sResultTimestamp);
                        strVal = strVal.Replace (sResultTimestamp, sDatetime);
                    }

                    // The line is encoded to UTF-8 and its full byte count is written.
                    byte[] arrByte = Encoding.UTF8.GetBytes (strVal);
                    streamLog.Write (arrByte, 0, arrByte.Length);
                }
                strVal = @"</events>";
                streamLog.Write(Encoding.UTF8.GetBytes(strVal), 0, strVal.Length);
                streamLog.Position = 0;
                return streamLog;
            } catch (Exception ex) {
                // The catch builds the error document from the exception's HResult and message.
                MemoryStream streamRetmt = new MemoryStream();
                string stringdebut = @"<?xml version=""1.0"" encoding=""UTF-8""?><error>";
                streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                stringdebut = ex.HResult.ToString() + " " + ex.Message;
                byte[] arrErr = Encoding.UTF8.GetBytes(stringdebut);
                streamRetmt.Write(arrErr, 0, arrErr.Length);
                stringdebut =  @"</error>";
                streamRetmt.Write(Encoding.UTF8.GetBytes(stringdebut), 0, stringdebut.Length);
                streamRetmt.Position = 0;
                return streamRetmt;
            }
        }

        /// <summary>
        /// Normalizes a timestamp string to yyyy-MM-dd HH:mm:ss with the invariant format. It
        /// tries, in order: fixed positions for strings containing T, English parsing for strings
        /// with AM or PM, then French, English and Spanish parsing. If none succeeds, it returns a
        /// fixed fallback string.
        /// </summary>
        private string GetDateTime(object arg)
        {
            CultureInfo culture;
            DateTime resultTimestamp;
            string sTimestamp = (string)arg;

            // Any T in the string selects fixed slicing: year from characters 0 to 3, month 5 to
            // 6, day 8 to 9, hour 11 to 12, minute 14 to 15 and second 17 to 18. Fractions and
            // offsets after position 18 are ignored, and a shorter string throws.
            if (sTimestamp.IndexOf('T') != -1)
            {
                int nYear = Convert.ToInt32(sTimestamp.Substring(0, 4));
                int nMonth = Convert.ToInt32(sTimestamp.Substring(5, 2));
                int nDay = Convert.ToInt32(sTimestamp.Substring(8, 2));
                int nHour = Convert.ToInt32(sTimestamp.Substring(11, 2));
                int nMin = Convert.ToInt32(sTimestamp.Substring(14, 2));
                int nSec = Convert.ToInt32(sTimestamp.Substring(17, 2));
                return new DateTime(nYear, nMonth, nDay, nHour, nMin, nSec).ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            }
            // Twelve-hour strings are parsed with English culture first, which reads the AM or PM
            // designator.
            if ((sTimestamp.ToUpper().Contains("AM") || sTimestamp.ToUpper().Contains("PM")) && DateTime.TryParse(sTimestamp, new CultureInfo("en"), DateTimeStyles.None, out resultTimestamp)){
                    return resultTimestamp.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            }
            // French is tried before English, so an ambiguous numeric date is read day first.
            if (DateTime.TryParse(sTimestamp, new CultureInfo("fr"), DateTimeStyles.None, out resultTimestamp)){
                    return resultTimestamp.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            }
            // English and then Spanish are used only when French parsing fails.
            if (DateTime.TryParse(sTimestamp, new CultureInfo("en"), DateTimeStyles.None, out resultTimestamp)){
                    return resultTimestamp.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            }
            if (DateTime.TryParse(sTimestamp, new CultureInfo("es"), DateTimeStyles.None, out resultTimestamp)){
                    return resultTimestamp.ToString("yyyy-MM-dd HH:mm:ss", DateTimeFormatInfo.InvariantInfo);
            }
            // Strings that no culture can parse all map to the same fixed value, so such
            // timestamps become indistinguishable in the output.
            return "1970-01-01 00:00:00";
        }

        /// <summary>ET0103 - Classe de complementary de LogList</summary>
        public class DataLogList {
            /// <summary>
            /// Accepts 0 to 9; the -1 default fails the Range when the type is omitted.
            /// </summary>
            [DataMember]
            [Range (0, 9, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Log type : 0 for FORMATS, 1 for USERS, 2 for DATABASE, 3 for CONSOLE, 4 for XDLOCLIENT, 5 for XDLO, 6 for XDLOSERVICE, 7 for XRTLIB, 8 for XRTPROT, 9 for XRTLOGIN")]
            public int iLogType { get; set; } = -1;
        }

        #endregion //

        #endregion // END - Logs

        #region <<<<<<<<<<<<<<<<<<<<< BEGIN - Parameters - Methode pour implementer l'interface ITraces >>>>>>>>>>>>>>>>>>>>>

        #region <<<<<<<<<<<< toolbox >>>>>>>>>>>>

        /// <summary>ET0103 - Get value from "registre"</summary>
        private string getRegValue(string sFct, string sEntry, string sDefaultValue) {
            // Returns the default when the key or the value is missing, or when any exception
            // occurs. Found values are converted to text and upper-cased, so a stored "y" comes
            // back as "Y". The key is opened read-only.
            string strReturn = sDefaultValue;

            try {
                string strSubkey = registryCommonPath + sFct;
                RegistryKey regkey = Registry.LocalMachine.OpenSubKey (strSubkey, false);
                if (regkey != null) {
                    object rValue = regkey.GetValue (sEntry);
                    if (rValue != null)
                        strReturn = rValue.ToString ().ToUpper ();

                    // The key is closed only when it was opened.
                    regkey.Close ();
                }
            } catch {
            }

            return strReturn;
        }

        /// <summary>ET0103 - Test entry in "registre"</summary>
        private bool IsLoggingEnabled(string sFct, string sEntry) {
            // Looks only at the first character of the value: "YES" gives true, while "N" or a
            // missing value gives false.
            return getRegValue(sFct, sEntry, cszNo)[0] == cszYes[0] ? true : false;
        }

        /// <summary>ET0103 - Set value into "registre"</summary>
        private void setRegValue(string sFct, string sEntry, string sValue) {
            // Opens the key for writing and creates it when absent. Exceptions are not caught here
            // and reach the calling method's catch.
            string strSubkey = registryCommonPath + sFct;
            RegistryKey regkey = Registry.LocalMachine.OpenSubKey (strSubkey, true);
            if (regkey == null) {
                regkey = Registry.LocalMachine.CreateSubKey (strSubkey);
            }
            if (regkey != null) {
                // The value is stored as a string, so a numeric default such as 10 is written as
                // "10" and parsed back by ParamsInfos.
                regkey.SetValue(sEntry, sValue);
                regkey.Close();
            }
        }

        /// <summary>ET0103 - Set logging entry into "registre"</summary>
        private void SetLogging(string sFct, string sEntry, bool bEnabled) {
            // Stores "Y" or "N", the same values IsLoggingEnabled reads back.
            setRegValue(sFct, sEntry, bEnabled ? cszYes : cszNo);
        }
        #endregion //

        #region <<<<<<<<<<<< ParamsInfos >>>>>>>>>>>>

        /// <summary>ET0103 - Methode ParamsInfos</summary>
        [SwaggerWcfTag ("Traces - Parameters")]
        /// <returns>String with parameters</returns>
        public RetourParamsInfos ParamsInfos(ParamsInfosReq p_oReq) {
            // Reads the default audit type for the requested category and the user's audit
            // language. For ALL only, it also reads the logging flags and the default log type.
            if (Debug) Console.WriteLine (@"ParamsInfos method has been called");

            RetourParamsInfos retour = new RetourParamsInfos ();
            retour.error = new Erreur ();

            try {
                // Audit
                retour.audits = new DataParamsUpdateAudits ();
                // The value name is DefaultAudit for ALL, and DefaultAudit followed by the
                // category otherwise, matching what the three category update methods write.
                // Missing values default to 0 for ALL, 10 for STMT, 20 for SIGN and 30 for
                // anything else, so SIGN with nothing stored gives 20. A non-numeric stored value
                // makes int.Parse throw and fills the error.
                retour.audits.iDefaultType = int.Parse(getRegValue(@"", "DefaultAudit" + (p_oReq.audittype.ToUpper() == "ALL" ? "" : p_oReq.audittype), (p_oReq.audittype.ToUpper() == "ALL" ? "0" : (p_oReq.audittype.ToUpper() == "STMT" ? "10" : (p_oReq.audittype.ToUpper() == "SIGN" ? "20" : "30")))));
                // The language comes from the logged user, not from the registry.
                retour.audits.sLang = m_oLoggedUser.AuditLanguage;

                // Logs
                if (p_oReq.audittype.ToUpper() == "ALL") {
                    // Each flag becomes 1 when the stored value starts with Y and 0 otherwise. The
                    // XDLO key is read twice, once for each flag name.
                    retour.logs = new DataParamsUpdateLogs ();
                    retour.logs.bUMAPI = IsLoggingEnabled(@"UMAPI", cszDebug) == true ? 1 : 0;
                    retour.logs.bXRTLib = IsLoggingEnabled(@"XRTLib", cszDebug) == true ? 1 : 0;
                    retour.logs.bXDLO = IsLoggingEnabled (@"XDLO", cszDebug) == true ? 1 : 0;
                    retour.logs.bXDLORC = IsLoggingEnabled(@"XDLO", @"DebugRC") == true ? 1 : 0;
                    retour.logs.bXRTProt = IsLoggingEnabled(@"XRTProt", cszDebug) == true ? 1 : 0;
                    retour.logs.bApifmt = IsLoggingEnabled(@"apifmt", cszDebug) == true ? 1 : 0;
                    // DefaultLog defaults to 0 when nothing is stored.
                    retour.logs.iDefaultType = int.Parse(getRegValue(@"", @"DefaultLog", "0"));
                } else {
                    // For a single category only the audit part is returned, with logs set to
                    // null.
                    retour.logs = null;
                }
            } catch (Exception ex) {
                // A failure after audits was created still returns it alongside the error.
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        /// <summary>ET0103 - Classe de complementary de ParamsInfos</summary>
        public class ParamsInfosReq {
            /// <summary>
            /// Matched in any letter case, and the same text is appended to the registry value
            /// name.
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "ALL", "STMT", "SIGN", "ANTIFRAUDE" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "ALL", Required = false, Description = "Audit type : ALL for all (system, ...), STMT for statements, SIGN for signature, ANTIFRAUDE for antifraude")]
            public string audittype { get; set; } = "ALL";
        }

        /// <summary>ET0103 - Classe retournee par ParamsInfos</summary>
        public class RetourParamsInfos {
            /// <summary>
            /// The update input classes are reused here as output shapes.
            /// </summary>
            public DataParamsUpdateAudits audits;
            public DataParamsUpdateLogs logs;
            public Erreur error;
        }

        #endregion //

        #region <<<<<<<<<<<< ParamsUpdate >>>>>>>>>>>>

        /// <summary>ET0103 - Methode ParamsUpdate</summary>
        [SwaggerWcfTag ("Traces - Parameters")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Empty if done</returns>
        public RetourParamsUpdate ParamsUpdate(DataParamsUpdate data_in) {
            // Applies whichever parts of the request the caller may change, after a level check
            // and an entry check that needs either settings code.
            if (Debug) Console.WriteLine (@"ParamsUpdate method has been called");

            RetourParamsUpdate retour = new RetourParamsUpdate ();
            retour.error = new Erreur ();

            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Test permission
                if (!m_oLoggedUser.IsAllowedTo ((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_AUDITS_) && !m_oLoggedUser.IsAllowedTo ((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_LOGS_)) {
                    // A refusal reports the audits settings code, since both codes are missing at
                    // this point.
                    retour.error.number = _RIGHT_PARAMS_AUDITS_;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // The audits part runs only with the audits settings code and a non-null audits
                // object. Without that code it is skipped, and the call still reports success.
                if (m_oLoggedUser.IsAllowedTo ((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_AUDITS_) && data_in.audits != null) {
                    // -1 means leave unchanged. Any other value is written to DefaultAudit, the
                    // value ParamsInfos reads for ALL.
                    if (data_in.audits.iDefaultType != -1)
                        setRegValue(@"", "DefaultAudit", data_in.audits.iDefaultType.ToString ());

                    // An empty language leaves the user's audit language unchanged; other values
                    // are assigned as sent.
                    if (data_in.audits.sLang != "")
                        m_oLoggedUser.AuditLanguage = data_in.audits.sLang;
                }

                if (m_oLoggedUser.IsAllowedTo ((UmapiEnums.UmapiFunctionsEnum)_RIGHT_PARAMS_LOGS_) && data_in.logs != null) {
                    // Each flag follows the same rule: -1 leaves the registry untouched, 1 writes
                    // Y and 0 writes N. These are the flags ParamsInfos reads back.
                    if (data_in.logs.bUMAPI != -1)
                        SetLogging (@"UMAPI", cszDebug, data_in.logs.bUMAPI == 1 ? true : false);

                    if (data_in.logs.bXRTLib != -1)
                        SetLogging (@"XRTLib", cszDebug, data_in.logs.bXRTLib == 1 ? true : false);

                    if (data_in.logs.bXDLO != -1)
                        SetLogging(@"XDLO", cszDebug, data_in.logs.bXDLO == 1 ? true : false);

                    if (data_in.logs.bXDLORC != -1)
                        SetLogging (@"XDLO", @"DebugRC", data_in.logs.bXDLORC == 1 ? true : false);

                    if (data_in.logs.bXRTProt != -1)
                        SetLogging (@"XRTProt", cszDebug, data_in.logs.bXRTProt == 1 ? true : false);

                    if (data_in.logs.bApifmt != -1)
                        SetLogging (@"apifmt", cszDebug, data_in.logs.bApifmt == 1 ? true : false);

                    // -1 leaves DefaultLog unchanged; values 0 to 9 are written as text.
                    if (data_in.logs.iDefaultType != -1)
                        setRegValue(@"", @"DefaultLog", data_in.logs.iDefaultType.ToString ());
                }
            } catch (Exception ex) {
                // A failing registry write stops the remaining writes, while the writes before it
                // stay applied.
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        /// <summary>
        /// Serves both as ParamsUpdate input and as ParamsInfos output; on input, -1 means no
        /// change.
        /// </summary>
        public class DataParamsUpdateAudits {
            [DataMember]
            [Range (-1, 33, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = true, Description = "Default audit type : 0 for SYSTEM, 1 for USERS, 2 for DATABASE, 3 for BLACKLIST, 4 for WHITELIST, [5..9] NOT USED, 10 for STMTACCOUNT, 11 for STMTINTRADAY, 12 for STMTOPERATIONS, 13 for STMTFEE, 14 for STMTIMPORT, 15 for STMTEXPORT, 16 for STMTREPORT, 17 for STMTPURGE, 18 for STMTGROUPS, 19 for STMTSTATUS, 20 for SIGNPWD, 21 for SIGNCERT, 22 for SIGNFILE, 23 for SIGNMON, 30 for AFBLACKLISTOFFI, 31 for AFBLACKLIST, 32 for AFWHITELIST, 33 for AFRISKTRANS")]
            public int iDefaultType { get; set; } = -1;

            /// <summary>
            /// Codes are compared after upper-casing, so "0c" matches "0C".
            /// </summary>
            [DataMember]
            [EnsureElementInList(new string[] { "07", "09", "0A", "0C", "10", "16", "00" }, ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Example = "0C", Required = false, Description = "Language : '0C' for French, '09' for English, '0A' for Spanish, '07' for German, '10' for Italian, '16' for Portuguese, '00' (default) for current language")]
            public string sLang { get; set; } = "";
        }

        /// <summary>
        /// Each flag is tri-state on input: -1 for unchanged, 0 for off, 1 for on. ParamsInfos
        /// returns only 0 or 1.
        /// </summary>
        public class DataParamsUpdateLogs {
            [DataMember]
            [Range (-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "0 for false, 1 for true")]
            public int bUMAPI { get; set; } = -1;

            [DataMember]
            [Range (-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "0 for false, 1 for true")]
            public int bXRTLib { get; set; } = -1;

            [DataMember]
            [Range (-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "0 for false, 1 for true")]
            public int bXDLO { get; set; } = -1;

            [DataMember]
            [Range (-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "0 for false, 1 for true")]
            public int bXDLORC { get; set; } = -1;

            [DataMember]
            [Range (-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "0 for false, 1 for true")]
            public int bXRTProt { get; set; } = -1;

            [DataMember]
            [Range (-1, 1, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "0 for false, 1 for true")]
            public int bApifmt { get; set; } = -1;

            /// <summary>
            /// Range -1 to 9: the log types of LogList plus the unchanged marker.
            /// </summary>
            [DataMember]
            [Range (-1, 9, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "1", Required = false, Description = "Default log type : 0 for FORMATS, 1 for USERS, 2 for DATABASE, 3 for CONSOLE, 4 for XDLOCLIENT, 5 for XDLO, 6 for XDLOSERVICE, 7 for XRTLIB, 8 for XRTPROT, 9 for XRTLOGIN")]
            public int iDefaultType { get; set; } = -1;
        }

        /// <summary>ET0103 - Classe retournee par RetourParamsUpdate</summary>
        public class RetourParamsUpdate {
            /// <summary>
            /// Shared by ParamsUpdate and the three category update methods, and carries only the
            /// error.
            /// </summary>
            public Erreur error;
        }

        /// <summary>ET0103 - Classe de complementary de DataParamsUpdate</summary>
        public class DataParamsUpdate {
            /// <summary>
            /// Either part may be null and is then skipped by ParamsUpdate.
            /// </summary>
            [DataMember]
            public DataParamsUpdateAudits audits { get; set; }

            [DataMember]
            public DataParamsUpdateLogs logs { get; set; }
        }

        #endregion //

        #region <<<<<<<<<<< ParamsUpdateStmt >>>>>>>>>>>

        /// <summary>ET0103 - Methode ParamsUpdateStmt</summary>
        [SwaggerWcfTag ("Traces - Parameters")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Empty if done</returns>
        public RetourParamsUpdate ParamsUpdateStmt(DataParamsUpdateStmt data_in) {
            // Writes only the statement default audit type, after the level check and the
            // statement settings permission.
            if (Debug) Console.WriteLine (@"ParamsUpdateStmt method has been called");

            RetourParamsUpdate retour = new RetourParamsUpdate ();
            retour.error = new Erreur ();

            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Test permission
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_STMT_AUDITS_PARAMS)) {
                    retour.error.number = _RIGHT_STMT_AUDITS_PARAMS;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // A null audits object or a -1 type changes nothing and still returns success;
                // other values go to DefaultAuditSTMT, read by ParamsInfos for STMT.
                if (data_in.audits != null)
                    if (data_in.audits.iDefaultType != -1)
                        setRegValue(@"", "DefaultAuditSTMT", data_in.audits.iDefaultType.ToString ());
            } catch (Exception ex) {
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        public class DataParamsUpdateAuditsStmt {
            /// <summary>
            /// Statement audit types 10 to 19 only.
            /// </summary>
            [DataMember]
            [Range (10, 19, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "10", Required = true, Description = "Audit type : 10 for STMTACCOUNT, 11 for STMTINTRADAY, 12 for STMTOPERATIONS, 13 for STMTFEE, 14 for STMTIMPORT, 15 for STMTEXPORT, 16 for STMTREPORT, 17 for STMTPURGE, 18 for STMTGROUPS, 19 for STMTSTATUS")]
            public int iDefaultType { get; set; } = -1;
        }

        /// <summary>ET0103 - Classe de complementary de DataParamsUpdateStmt</summary>
        public class DataParamsUpdateStmt {
            /// <summary>
            /// May be null, in which case ParamsUpdateStmt writes nothing.
            /// </summary>
            [DataMember]
            public DataParamsUpdateAuditsStmt audits { get; set; }
        }

        #endregion //

        #region <<<<<<<<<<< ParamsUpdateSign >>>>>>>>>>>

        /// <summary>ET0103 - Methode ParamsUpdateSign</summary>
        [SwaggerWcfTag ("Traces - Parameters")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Empty if done</returns>
        public RetourParamsUpdate ParamsUpdateSign(DataParamsUpdateSign data_in) {
            // Same flow as ParamsUpdateStmt, gated by the signature settings code.
            if (Debug) Console.WriteLine (@"ParamsUpdateSign method has been called");

            RetourParamsUpdate retour = new RetourParamsUpdate ();
            retour.error = new Erreur ();

            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Test permission
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_SIGN_AUDITS_PARAMS)) {
                    retour.error.number = _RIGHT_SIGN_AUDITS_PARAMS;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Written to DefaultAuditSIGN, the value ParamsInfos reads for SIGN.
                if (data_in.audits != null)
                    if (data_in.audits.iDefaultType != -1)
                        setRegValue(@"", "DefaultAuditSIGN", data_in.audits.iDefaultType.ToString ());
            } catch (Exception ex) {
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        public class DataParamsUpdateAuditsSign {
            /// <summary>
            /// Signature audit types 20 to 23 only.
            /// </summary>
            [DataMember]
            [Range (20, 23, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "20", Required = true, Description = "Audit type : 20 for SIGNPWD, 21 for SIGNCERT, 22 for SIGNFILE, 23 for SIGNMON")]
            public int iDefaultType { get; set; } = -1;
        }

        /// <summary>ET0103 - Classe de complementary de DataParamsUpdateSign</summary>
        public class DataParamsUpdateSign {
            /// <summary>
            /// May be null, in which case ParamsUpdateSign writes nothing.
            /// </summary>
            [DataMember]
            public DataParamsUpdateAuditsSign audits { get; set; }
        }

        #endregion //

        #region <<<<<<<<<<< ParamsUpdateAntifraude >>>>>>>>>>>

        /// <summary>ET0103 - Methode ParamsUpdateAntifraude</summary>
        [SwaggerWcfTag ("Traces - Parameters")]
        /// <param name="data_in">Object with complementary informations</param>
        /// <returns>Empty if done</returns>
        public RetourParamsUpdate ParamsUpdateAntifraude(DataParamsUpdateAntifraude data_in) {
            // Same flow as ParamsUpdateStmt, gated by the antifraud settings code.
            if (Debug) Console.WriteLine (@"ParamsUpdateAntifraude method has been called");

            RetourParamsUpdate retour = new RetourParamsUpdate ();
            retour.error = new Erreur ();

            try {
                // Niveau de l'utilisateur
                if (m_oLoggedUser.SecurityLevel != UmapiEnums.UmapiSecurityLevelEnum.UmapiSecurityLevelPowerUser) {
                    retour.error.number = _RIGHT_LEVEL_;
                    retour.error.description = _LEVEL_ERROR_MSG_;
                    return retour;
                }

                // Test permission
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_ANTIFRAUDE_AUDITS_PARAMS)) {
                    retour.error.number = _RIGHT_ANTIFRAUDE_AUDITS_PARAMS;
                    retour.error.description = _PERMISSION_ERROR_MSG_;
                    return retour;
                }

                // Written to DefaultAuditANTIFRAUDE, the value ParamsInfos reads for ANTIFRAUDE.
                if (data_in.audits != null)
                    if (data_in.audits.iDefaultType != -1)
                        setRegValue("", "DefaultAuditANTIFRAUDE", data_in.audits.iDefaultType.ToString ());
            } catch (Exception ex) {
                retour.error.number = ex.HResult;
                retour.error.description = ex.Message;
            }

            return retour;
        }

        public class DataParamsUpdateAuditsAntifraude {
            /// <summary>
            /// Antifraud audit types 30 to 33 only; type 34 lies outside this range.
            /// </summary>
            [DataMember]
            [Range (30, 33, ErrorMessage = "Value for {0} must be between {1} and {2}.")]
            [SwaggerWcfProperty(Example = "30", Required = true, Description = "Audit type : 30 for AFBLACKLISTOFFI, 31 for AFBLACKLIST, 32 for AFWHITELIST, 33 for AFRISKTRANS")]
            public int iDefaultType { get; set; } = -1;
        }

        /// <summary>ET0103 - Classe de complementary de DataParamsUpdateAntifraude</summary>
        public class DataParamsUpdateAntifraude {
            /// <summary>
            /// May be null, in which case ParamsUpdateAntifraude writes nothing.
            /// </summary>
            [DataMember]
            public DataParamsUpdateAuditsAntifraude audits { get; set; }
        }

        #endregion //
        #endregion // END - Parameters
    }
}
