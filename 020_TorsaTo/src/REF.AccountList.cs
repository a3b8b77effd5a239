/*
 * Serves the account reference lists for the REF service. RefAccountList checks the logged user's
 * right, then has m_GetAccounts build one RefAccount per account row read through ADODB.
 * RefAccountListFilters checks the same right and gathers companies, branches and a currency list
 * for filtering. Both methods catch exceptions and report them in the response's error object, so
 * a caller learns of failure only from error.
 */
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using UMAPILib;

namespace TorsaTo
{
    public partial class REF : TorsaTo.IREF
    {
        /// <summary>
        /// Appends to the caller's list rather than replacing it, so the list must already exist.
        /// Opens a fresh connection from the logged user's connection string on each call.
        /// </summary>
        void m_GetAccounts(ref List<RefAccount> Accounts)
        {
            ADODB.Connection cnPermanentConnection = new ADODB.Connection();
            ADODB.Command oAccountCmd = new ADODB.Command();
            ADODB.Recordset oAccountRec = new ADODB.Recordset();
            // Excludes accounts whose FORMAT_COMPTE is 1, keeps those where it is null, and labels
            // only FORMAT_COMPTE 2 as 'IBAN', so a null format reads 'Local'. NBTRANS counts
            // DTSPAYVIR rows where the account is sender or receiver, and a row naming it on both
            // sides counts once.
            const string accountQry = "SELECT C.VPNAME, C.CODEAGENCE, CASE WHEN C.FORMAT_COMPTE = 2 THEN 'IBAN' ELSE 'Local' END AS FORMAT, C.COMPTE, C.IBAN_KEY, C.DEVISE, C.LIBELLE, A.CODEPAYS, "
                                    + "(SELECT COUNT(*) FROM DTSPAYVIR WHERE ACCT_FROM = C.COMPTE OR ACCT_TO = C.COMPTE) AS NBTRANS "
                                    + "FROM DTSPAYCPTE C, DTSPAYAGENCE A WHERE (C.FORMAT_COMPTE IS NULL OR C.FORMAT_COMPTE <> 1) AND C.CODEAGENCE = A.CODEAGENCE";
            object recsAffected = Type.Missing;

            try
            {
                cnPermanentConnection.Open(m_oLoggedUser.ActiveConnection, "", "", (int)ADODB.ConnectOptionEnum.adConnectUnspecified);
                oAccountCmd.ActiveConnection = cnPermanentConnection;

                oAccountCmd.CommandText = accountQry;
                oAccountRec = oAccountCmd.Execute(out recsAffected, System.Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);

                while (!oAccountRec.EOF)
                {
                    // VPNAME, CODEAGENCE, FORMAT, COMPTE and DEVISE are cast with no DBNull check,
                    // so a null in any of them throws and ends the whole read. IBAN_KEY, LIBELLE
                    // and CODEPAYS become "" when null.
                    RefAccount newRefAccount = new RefAccount
                    {
                        company = ((string)oAccountRec["VPNAME"]).Trim(),
                        branch = ((string)oAccountRec["CODEAGENCE"]).Trim(),
                        format = ((string)oAccountRec["FORMAT"]).Trim(),
                        accnum = ((string)oAccountRec["COMPTE"]).Trim(),
                        ibankey = (object)oAccountRec["IBAN_KEY"] != DBNull.Value ? ((string)oAccountRec["IBAN_KEY"]).Trim() : "",
                        currency = ((string)oAccountRec["DEVISE"]).Trim(),
                        description = (object)oAccountRec["LIBELLE"] != DBNull.Value ? ((string)oAccountRec["LIBELLE"]).Trim() : "",
                        ibancountry = (object)oAccountRec["CODEPAYS"] != DBNull.Value ? ((string)oAccountRec["CODEPAYS"]).Trim() : "",
                        nbtrans = oAccountRec["NBTRANS"].ToString()
                    };

                    Accounts.Add(newRefAccount);
                    // Without this step EOF is never reached and the loop does not end.
                    oAccountRec.MoveNext();
                }

                oAccountCmd = null;
                cnPermanentConnection.Close();
                // Nulling the reference after Close keeps the finally block from closing the
                // connection a second time.
                cnPermanentConnection = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Closes only a connection left open, which happens when a query or row conversion
                // fails after Open succeeded.
                if (cnPermanentConnection != null && cnPermanentConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    cnPermanentConnection.Close();
                }
            }
        }

        [SwaggerWcfTag("DTS - REF")]
        public RefAccountListRep RefAccountList()
        {
            if (Debug) Console.WriteLine("RefAccountList method has been called");

            var rep = new RefAccountListRep();
            rep.error = new Erreur();
            rep.accounts = new List<RefAccount>();

            try
            {
                // Check if user is allowed to perform this operation
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_ACCOUNTS_ACCESS_))
                {
                    // The error number is the right's own code, and accounts stays the empty list
                    // made above.
                    rep.error.number = _RIGHT_REF_ACCOUNTS_ACCESS_;
                    rep.error.description = _PERMISSION_ERROR_MSG_;
                    return rep;
                }

                m_GetAccounts(ref rep.accounts);
            }
            catch (Exception ex)
            {
                // Rows added before a failing row stay in accounts, so an error response can carry
                // a partial list.
                rep.error.number = ex.HResult;
                rep.error.description = ex.Message;

                if (Debug) Console.WriteLine("RefAccountList error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return rep;
        }

        [SwaggerWcfTag("DTS - REF")]
        public RefAccountListFiltersRep RefAccountListFilters()
        {
            if (Debug) Console.WriteLine("RefAccountListFilters method has been called");

            var rep = new RefAccountListFiltersRep();
            rep.error = new Erreur();
            rep.companies = new List<RefCompany>();
            rep.branches = new List<RefBranch>();
            // Each list starts empty, so one not yet filled when an error occurs comes back empty
            // rather than null.
            rep.currencies = new List<DORTAREN.SERVEROBRLib.Ccy>();

            try
            {
                // Check if user is allowed to perform this operation
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_ACCOUNTS_ACCESS_))
                {
                    rep.error.number = _RIGHT_REF_ACCOUNTS_ACCESS_;
                    rep.error.description = _PERMISSION_ERROR_MSG_;
                    return rep;
                }

                // Companies, branches and currencies load in this order; if one fails, the lists
                // already loaded stay filled and the later ones stay empty.
                m_GetCompanies(ref rep.companies);
                m_GetBranches(ref rep.branches);
                var currencyEx = new DORTAREN.SERVEROBRLib.Currency();
                // Any language code other than "0C" or "0A" falls back to 1033.
                rep.currencies = currencyEx.GetCcyList(m_oLoggedUser.Lang == "0C" ? 1036 // Fr
                                                       : m_oLoggedUser.Lang == "0A" ? 1034 // ES
                                                       : 1033); // EN
            }
            catch (Exception ex)
            {
                rep.error.number = ex.HResult;
                rep.error.description = ex.Message;

                if (Debug) Console.WriteLine("RefAccountListFilters error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
            }

            return rep;
        }
    }
}
