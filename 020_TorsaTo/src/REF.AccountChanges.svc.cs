/*
 * Implements the account operations of the REF service, along with the request and response types,
 * permission codes and static cache fields the service shares. Create, update and delete each
 * check one right of the logged user. Each then opens an ADO connection from that user's
 * connection string and runs positional-parameter SQL against DTSPAYCPTE. Any exception comes back
 * through the Erreur of the response rather than being thrown, and an Erreur left at number 0 with
 * an empty description means success. Update and delete only touch accounts that no DTSPAYVIR row
 * names as ACCT_FROM or ACCT_TO, except that update always changes the label.
 */
using ADODB;
using static TorsaTo.DTS;
using DORTAREN.SERVEROBRLib;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using UMAPILib;
using DTSBANKSTATEMENT;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using Sage.SCDTSCommonLib;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Reflection;
using DTSPAYMENT;
using static TorsaTo.REF;

namespace TorsaTo
{
    public partial class REF : IREF
    {
        /// <summary>
        /// Inserts one account row with COMPTE_ACTIF fixed at 1 by a literal in the SQL. Callers
        /// read error.number instead of catching, since both a refused right and any exception end
        /// up in the response.
        /// </summary>
        [SwaggerWcfTag("DTS - REF", false)]
        public RefAccountCreateRep RefAccountCreate(RefAccountCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RefAccountCreate method has been called");
            }

            RefAccountCreateRep oRep = new RefAccountCreateRep();
            // Created before any check, so every return path, including the permission refusal,
            // hands back a non-null Erreur.
            oRep.error = new Erreur();
            Connection oConn = new Connection();
            Command oCmd = new Command();
            // Type.Missing fills omitted optional COM arguments; Execute overwrites this with the
            // affected-row count, which the method does not read.
            object oRecordsAffected = Type.Missing;

            try
            {
                // The right constant is cast to the UMAPI function enum; on refusal the same
                // constant becomes the error number and no connection is opened.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_ACCOUNTS_CREATE_))
                {
                    oRep.error.number = _RIGHT_REF_ACCOUNTS_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Empty user and password leave credentials to the connection string; -1 leaves
                // the ADO connect option unspecified, so Open is synchronous.
                oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;
                // ADO binds each ? by position, so the Append calls below must follow this column
                // list exactly; parameter names play no part in binding.
                oCmd.CommandText = "INSERT INTO DTSPAYCPTE(VPNAME, CODEAGENCE, FORMAT_COMPTE, COMPTE, IBAN_KEY, DEVISE, NOM_COMPTE, LIBELLE, COMPTE_ACTIF) VALUES (?,?,?,?,?,?,?,?,1)";
                // company and branch are trimmed, so a null value throws NullReferenceException
                // here and ends up in the catch as an error response.
                oCmd.Parameters.Append(oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oReq.company.Trim()));
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, p_oReq.branch.Trim()));
                // Only the exact, case-sensitive value "IBAN" stores 2; any other value, including
                // "iban" or null, stores 0.
                oCmd.Parameters.Append(oCmd.CreateParameter("FORMAT_COMPTE", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, p_oReq.format == "IBAN" ? 2 : 0));
                oCmd.Parameters.Append(oCmd.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.accnum));
                // With format "IBAN" and ibankey "76", the key is stored; with any other format
                // the column gets null even when ibankey was sent.
                oCmd.Parameters.Append(oCmd.CreateParameter("IBAN_KEY", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 2, p_oReq.format == "IBAN" ? p_oReq.ibankey : null));
                oCmd.Parameters.Append(oCmd.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oReq.currency));
                // NOM_COMPTE receives the account number, the same value bound to COMPTE.
                oCmd.Parameters.Append(oCmd.CreateParameter("NOM_COMPTE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.accnum));
                // A null, empty or whitespace-only description is stored as null; otherwise it is
                // trimmed, so "  Main  " becomes "Main".
                oCmd.Parameters.Append(oCmd.CreateParameter("LIBELLE", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, !string.IsNullOrWhiteSpace(p_oReq.description) ? p_oReq.description.Trim() : null));

                object oMissing = Type.Missing;
                // adExecuteNoRecords tells ADO the statement returns no rowset, so no Recordset is
                // built.
                oCmd.Execute(out oRecordsAffected, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);

                oCmd = null;
                // Nulling oConn after closing makes the finally block skip its own close on the
                // success path.
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // The exception's HResult and Message become the response error. Nothing is
                // rethrown, so a failure such as a database constraint violation reaches the
                // caller only through error.
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("RefAccountCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            finally
            {
                // Runs only when an exception left the connection open, since success already set
                // oConn to null.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConn.Close();
                }
            }

            return oRep;
        }

        /// <summary>
        /// Runs two UPDATEs inside one transaction: the label always, then company, branch, format,
        /// IBAN key and currency only when no transfer references the account. If a transfer does,
        /// the second statement matches zero rows and the method still reports success, with the
        /// new label committed.
        /// </summary>
        [SwaggerWcfTag("DTS - REF", false)]
        public RefAccountUpdateRep RefAccountUpdate(RefAccountUpdateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RefAccountUpdate method has been called");
            }

            RefAccountUpdateRep oRep = new RefAccountUpdateRep();
            oRep.error = new Erreur();
            Connection oConn = new Connection();
            Command oCmd = new Command();
            object oRecordsAffected = Type.Missing;
            // Holds the nesting level returned by BeginTrans; a non-zero value marks an open
            // transaction that the catch must roll back.
            int nTransLevel = 0;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_ACCOUNTS_UPDATE_))
                {
                    oRep.error.number = _RIGHT_REF_ACCOUNTS_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;
                // Both statements share this transaction, so a failure in the second also undoes
                // the label change.
                nTransLevel = oConn.BeginTrans();

                // The label can always be changed
                oCmd.CommandText = "UPDATE DTSPAYCPTE SET LIBELLE = ? WHERE COMPTE = ?";
                oCmd.Parameters.Append(oCmd.CreateParameter("LIBELLE", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, !string.IsNullOrWhiteSpace(p_oReq.description) ? p_oReq.description.Trim() : null));
                // The account number only selects the row in both statements; this method never
                // changes it.
                oCmd.Parameters.Append(oCmd.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.accnum));

                object oMissing = Type.Missing;
                oCmd.Execute(out oRecordsAffected, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);

                // Clears the two label parameters so the command can be reused. Index 1 goes first
                // because deleting index 0 first would shift the other parameter down and leave
                // index 1 out of range.
                oCmd.Parameters.Delete(1);
                oCmd.Parameters.Delete(0);

                // Other data only when the account is not used by any transfer
                oCmd.CommandText = "UPDATE DTSPAYCPTE SET VPNAME = ?, CODEAGENCE = ?, FORMAT_COMPTE = ?, IBAN_KEY = ?, DEVISE = ? WHERE DTSPAYCPTE.COMPTE = ? AND NOT EXISTS (SELECT IDTRSVIR FROM DTSPAYVIR WHERE ACCT_FROM = DTSPAYCPTE.COMPTE OR ACCT_TO = DTSPAYCPTE.COMPTE)";
                // Six parameters are bound in the order of the six ? marks: the five SET values,
                // then the COMPTE filter.
                oCmd.Parameters.Append(oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oReq.company.Trim()));
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, p_oReq.branch.Trim()));
                oCmd.Parameters.Append(oCmd.CreateParameter("FORMAT_COMPTE", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, p_oReq.format == "IBAN" ? 2 : 0));
                oCmd.Parameters.Append(oCmd.CreateParameter("IBAN_KEY", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 2, p_oReq.format == "IBAN" ? p_oReq.ibankey : null));
                oCmd.Parameters.Append(oCmd.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, p_oReq.currency));
                // The outer COMPTE value is also what the NOT EXISTS subquery compares through
                // DTSPAYCPTE.COMPTE, against both ACCT_FROM and ACCT_TO.
                oCmd.Parameters.Append(oCmd.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.accnum));

                oMissing = Type.Missing;
                oCmd.Execute(out oRecordsAffected, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);

                oConn.CommitTrans();
                // Reset after commit so that, if Close below throws, the catch does not try to
                // roll back an already committed transaction.
                nTransLevel = 0;

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("RefAccountUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                // Rolls back and closes here; the finally check then finds the connection closed
                // and does nothing more.
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    if (nTransLevel != 0)
                    {
                        oConn.RollbackTrans();
                    }
                    oConn.Close();
                }
            }
            finally
            {
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConn.Close();
                }
            }

            return oRep;
        }

        /// <summary>
        /// Deletes the listed accounts in a single statement. Accounts still used by a transfer, or
        /// not present, are skipped without any error in the response.
        /// </summary>
        [SwaggerWcfTag("DTS - REF", false)]
        public RefAccountDeleteRep RefAccountDelete(RefAccountDeleteReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RefAccountDelete method has been called");
            }

            RefAccountDeleteRep oRep = new RefAccountDeleteRep();
            oRep.error = new Erreur();
            Connection oConn = new Connection();
            Command oCmd = new Command();
            object oRecordsAffected = Type.Missing;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_ACCOUNTS_DELETE_))
                {
                    oRep.error.number = _RIGHT_REF_ACCOUNTS_DELETE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oCmd.ActiveConnection = oConn;

                // Builds one ? per account, so three accounts give "?,?,?". The loop below appends
                // the values in the same order. A null accounts list throws here and is reported
                // through the catch.
                string sPlaceholders = string.Join(",", p_oReq.accounts.Select(sAccount => "?"));
                for (int i = 0; i < p_oReq.accounts.Count; i++)
                {
                    // Each account is bound with width 50, wider than the 30 used for COMPTE by
                    // create and update.
                    oCmd.Parameters.Append(oCmd.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, p_oReq.accounts[i]));
                }

                // Accounts used by a transfer are kept
                oCmd.CommandText = string.Format("DELETE FROM DTSPAYCPTE WHERE DTSPAYCPTE.COMPTE IN ({0}) AND NOT EXISTS (SELECT IDTRSVIR FROM DTSPAYVIR WHERE ACCT_FROM = DTSPAYCPTE.COMPTE OR ACCT_TO = DTSPAYCPTE.COMPTE)", sPlaceholders);

                object oMissing = Type.Missing;
                // The parameters were appended before CommandText was set; Execute still binds
                // them to the placeholders by position.
                oCmd.Execute(out oRecordsAffected, ref oMissing, (int)ExecuteOptionEnum.adExecuteNoRecords);

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                oRep.error.number = ex.HResult;
                oRep.error.description = ex.Message;
                if (Debug)
                {
                    Console.WriteLine("RefAccountDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
            }
            finally
            {
                if (oConn != null && oConn.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oConn.Close();
                }
            }

            return oRep;
        }

        /// <summary>
        /// One description serves every permission refusal; the error number tells which right was
        /// missing.
        /// </summary>
        private static string _PERMISSION_ERROR_MSG_ = "Permission error";

        // Ref constants
        private static int _RIGHT_REF_COMPANIES_ACCESS_ = 6722;
        private static int _RIGHT_REF_COMPANIES_CREATE_ = 6724;
        private static int _RIGHT_REF_COMPANIES_UPDATE_ = 6725;
        private static int _RIGHT_REF_COMPANIES_DELETE_ = 6726;

        private static int _RIGHT_REF_BANKS_ACCESS_ = 6728;
        private static int _RIGHT_REF_BANKS_CREATE_ = 6730;
        private static int _RIGHT_REF_BANKS_UPDATE_ = 6731;
        private static int _RIGHT_REF_BANKS_DELETE_ = 6732;

        private static int _RIGHT_REF_BRANCHES_ACCESS_ = 6734;
        private static int _RIGHT_REF_BRANCHES_CREATE_ = 6736;
        private static int _RIGHT_REF_BRANCHES_UPDATE_ = 6737;
        private static int _RIGHT_REF_BRANCHES_DELETE_ = 6738;

        /// <summary>
        /// The account rights used by the three methods above. They hold the same values as the
        /// branch rights, so any grant of one also satisfies the other in IsAllowedTo.
        /// </summary>
        private static int _RIGHT_REF_ACCOUNTS_ACCESS_ = 6734;
        private static int _RIGHT_REF_ACCOUNTS_CREATE_ = 6736;
        private static int _RIGHT_REF_ACCOUNTS_UPDATE_ = 6737;
        private static int _RIGHT_REF_ACCOUNTS_DELETE_ = 6738;

        /// <summary>
        /// Process-wide switch checked by every method here; when true, each call and each
        /// exception, with its stack trace, is written to the console.
        /// </summary>
        public static Boolean Debug = false;

        public static string DefaultWidgetModel = "";
        /// <summary>
        /// Holds one tenant's model name and initial catalog; WidgetDefaultModelList wraps a list
        /// of these.
        /// </summary>
        private class defaultwidgetmodel
        {
            public string tenant { get; set; }
            public string model { get; set; }
            public string initcatalog { get; set; }
        }
        private class WidgetDefaultModelList
        {
            public List<defaultwidgetmodel> defaultwidgetmodel { get; set; }
        }
        /// <summary>
        /// Profile and initial catalog stored under one key of WidgetInfo.DicoWidgetInfos.
        /// </summary>
        private class WidgetInfos
        {
            public string Profile { get; set; }
            public string InitCatalog { get; set; }
        }
        /// <summary>
        /// Groups per-key WidgetInfos with a transport workgroup that starts as an empty string
        /// rather than null.
        /// </summary>
        private class WidgetInfo
        {
            public Dictionary<string, WidgetInfos> DicoWidgetInfos { get; set; }
            public string TransportWorkgroup { get; set; } = "";
        }
        private static System.Xml.XPath.XPathNavigator m_objNavXmlWidget = null;
        /// <summary>
        /// Static, so every REF instance in the process sees the same dictionary.
        /// </summary>
        private static Dictionary<string, WidgetInfo> m_dicWidgetInfo = new Dictionary<string, WidgetInfo>();
        /// <summary>
        /// Holds the same two names that RefCopyrightsGetReq.widget accepts through
        /// EnsureElementInList.
        /// </summary>
        private static string[] m_arrListWidget = { "REFCOMPANIES", "REFBANKS" };
        /// <summary>
        /// Named and not initially owned; any other process on the machine that opens
        /// MUTEX_CACHE_REF gets the same system lock.
        /// </summary>
        private static Mutex m_mutexHnd = new Mutex(false, "MUTEX_CACHE_REF");

        /// <summary>
        /// Error carried by every response; number stays 0 and description empty unless a
        /// permission refusal or an exception fills them.
        /// </summary>
        public class Erreur
        {
            public int number;
            public string description = "";
        }

        public class RefCopyrightsGetRep
        {
            public Erreur error;
            /// <summary>
            /// Starts as true, so a response built without setting it reports true.
            /// </summary>
            public bool copyrights = true;
            public List<string> products;
            public string widgetprofile;
        }

        public class RefCopyrightsGetReq
        {
            /// <summary>
            /// Required together with the list attribute limits widget to REFCOMPANIES or REFBANKS.
            /// </summary>
            [Required]
            [DataMember]
            [EnsureElementInList("REFCOMPANIES", "REFBANKS", ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = true, Description = "Referential widget : COMPANIES or BANKS", Example = "REFCOMPANIES")]
            public string widget { get; set; }
        }

        public class RefCompany
        {
            public string code;
            public string rs;
            public string address1;
            public string address2;
            public string postalcode;
            public string city;
            public string country;
            public string ident;
        }

        public class RefCompanyListRep
        {
            public Erreur error;
            public List<RefCompany> companies;
        }

        /// <summary>
        /// Filter choices for a company list: countries as Cntry values plus entity names.
        /// </summary>
        public class RefCompanyListFiltersRep
        {
            public Erreur error;
            public List<Cntry> countries;
            public List<string> entities;
        }

        /// <summary>
        /// Only code is required; the other fields may be absent, because StringLength accepts a
        /// null value.
        /// </summary>
        public class RefCompanyCreateReq
        {
            [Required]
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Internal code", Example = "SAGE")]
            public string code { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Company name", Example = "SAGE SA")]
            public string rs { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Address 1", Example = "12 rue des alouettes")]
            public string address1 { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Address 2", Example = "1er étage")]
            public string address2 { get; set; }

            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Zip code", Example = "75008")]
            public string postalcode { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "City", Example = "PARIS")]
            public string city { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Country code", Example = "FR")]
            public string country { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Ident", Example = "IDENT")]
            public string ident { get; set; }
        }

        public class RefCompanyCreateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Same fields and limits as RefCompanyCreateReq.
        /// </summary>
        public class RefCompanyUpdateReq
        {
            [Required]
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Internal code", Example = "SAGE")]
            public string code { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Company name", Example = "SAGE SA")]
            public string rs { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Address 1", Example = "12 rue des alouettes")]
            public string address1 { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Address 2", Example = "1er étage")]
            public string address2 { get; set; }

            [DataMember]
            [StringLength(10, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Zip code", Example = "75008")]
            public string postalcode { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "City", Example = "PARIS")]
            public string city { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Country code", Example = "FR")]
            public string country { get; set; }

            [DataMember]
            [StringLength(50, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Ident", Example = "IDENT")]
            public string ident { get; set; }
        }

        public class RefCompanyUpdateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Each entry may be at most 128 characters, the same limit as a company code.
        /// </summary>
        public class RefCompanyDeleteReq
        {
            [Required]
            [DataMember]
            [EnsureElementMaxSize(128, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Company list", Example = new string[] { "SAGE", "SAP" })]
            public List<string> companies { get; set; }
        }

        public class RefCompanyDeleteRep
        {
            public Erreur error;
        }

        /// <summary>
        /// nbbranches and nbtrans are counts carried as strings.
        /// </summary>
        public class RefBank
        {
            public string code;
            public string rs;
            public string bic;
            public string country;
            public string nbbranches;
            public string nbtrans;
        }

        public class RefBankListRep
        {
            public Erreur error;
            public List<RefBank> banks;
        }

        public class RefBankListFiltersRep
        {
            public Erreur error;
            public List<Cntry> countries;
            public List<string> entities;
        }

        public class RefBankCreateReq
        {
            [Required]
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Internal code", Example = "BNP")]
            public string code { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Bank name", Example = "BANQUE NATIONALE DE PARIS")]
            public string rs { get; set; }

            /// <summary>
            /// RegularExpressionAttribute must match the whole value, so a BIC is exactly 8 or 11
            /// letters or digits: "BNPAFRPP" and "BNPAFRPPXXX" pass, while "BNPAFRPP1" fails. An
            /// absent value passes because the field is optional.
            /// </summary>
            [DataMember]
            [RegularExpression("[a-zA-Z0-9]{8}([a-zA-Z0-9]{3})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "BIC", Example = "BNPAFRPP")]
            public string bic { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Country code", Example = "FR")]
            public string country { get; set; }
        }

        public class RefBankCreateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Same fields and rules as RefBankCreateReq.
        /// </summary>
        public class RefBankUpdateReq
        {
            [Required]
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Internal code", Example = "BNP")]
            public string code { get; set; }

            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = false, Description = "Bank name", Example = "BANQUE NATIONALE DE PARIS")]
            public string rs { get; set; }

            [DataMember]
            [RegularExpression("[a-zA-Z0-9]{8}([a-zA-Z0-9]{3})?", ErrorMessage = "Value is not allowed for attribute '{0}'.")]
            [SwaggerWcfProperty(Required = false, Description = "BIC", Example = "BNPAFRPP")]
            public string bic { get; set; }

            [DataMember]
            [EnsureCountryCodeInList(ErrorMessage = "Value for {0} is incorrect.")]
            [SwaggerWcfProperty(Required = false, Description = "Country code", Example = "FR")]
            public string country { get; set; }
        }

        public class RefBankUpdateRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Each entry may be at most 128 characters, the same limit as a bank code.
        /// </summary>
        public class RefBankDeleteReq
        {
            [Required]
            [DataMember]
            [EnsureElementMaxSize(128, ErrorMessage = "The elements of the attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Bank list", Example = new string[] { "BNPAFRPP", "BREDFRPP" })]
            public List<string> banks { get; set; }
        }

        public class RefBankDeleteRep
        {
            public Erreur error;
        }

        /// <summary>
        /// Branch row as listed, with its product alias and owning bank; counts are strings, as in
        /// RefBank.
        /// </summary>
        public class RefBranch
        {
            public string product;
            public string code;
            public string rs;
            public string bic;
            public string country;
            public string bank;
            public string nbaccounts;
            public string nbtrans;
        }

        public class RefBranchListRep
        {
            public Erreur error;
            public List<RefBranch> branches;
        }

        /// <summary>
        /// Unlike the company and bank filters, this one offers a bank list rather than entity
        /// names.
        /// </summary>
        public class RefBranchListFiltersRep
        {
            public Erreur error;
            public List<Cntry> countries;
            public List<RefBank> banks;
        }

        public partial class RefBranchCreateReq
        {
            [Required]
            [DataMember]
            [StringLength(128, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Product alias (SXA, SXBE, X3, ...)", Example = "SXA")]
            public string product { get; set; }

            /// <summary>
            /// The 20-character limit matches the width of the CODEAGENCE parameter that account
            /// create and update bind from branch.
            /// </summary>
            [Required]
            [DataMember]
            [StringLength(20, ErrorMessage = "The attribute '{0}' must be at max {1} characters long.")]
            [SwaggerWcfProperty(Required = true, Description = "Internal code", Example = "BNPHAUSSMANN")]
            public string code { get; set; }
        }
    }
}
