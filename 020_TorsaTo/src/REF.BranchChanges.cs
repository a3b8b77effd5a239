/*
 * Lists the filters for branch screens (countries and banks) and creates, updates or deletes rows
 * of the DTSPAYAGENCE table. Every method starts a reply with a fresh error object, then checks
 * one user right and returns at once with that right's number and the permission message if it is
 * refused. The database methods open an ADODB connection from the logged user's connection string,
 * bind positional "?" parameters, run the statement as text and close the connection. Exceptions
 * raised inside the try block are copied into the reply's error as HResult and message rather than
 * thrown to the caller, and a finally block closes any connection still open.
 */
using ADODB;
using DORTAREN.SERVEROBRLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UMAPILib;

namespace TorsaTo
{
    public partial class REF : IREF
    {
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefBranchListFiltersRep RefBranchListFilters()
        {
            if (Debug)
            {
                Console.WriteLine("RefBranchListFilters method has been called");
            }

            RefBranchListFiltersRep rep = new RefBranchListFiltersRep();

            rep.error = new Erreur();
            // Both lists start empty, so a refused or failed call still returns non-null lists.
            rep.countries = new List<Cntry>();
            rep.banks = new List<RefBank>();

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BRANCHES_ACCESS_))
                {
                    rep.error.number = _RIGHT_REF_BRANCHES_ACCESS_;
                    rep.error.description = _PERMISSION_ERROR_MSG_;
                    return rep;
                }

                Country cnt = new Country();
                // Maps the user's language code to the number GetCntryList expects: "0C" gives
                // 1036, "0A" gives 1034, and any other code, null included, gives 1033.
                rep.countries = cnt.GetCntryList(m_oLoggedUser.Lang == "0C" ? 1036 : (m_oLoggedUser.Lang == "0A" ? 1034 : 1033));

                // The banks field is passed by reference, so m_GetBanks can fill or replace it; if
                // it throws, the countries already loaded stay in the reply next to the error.
                m_GetBanks(ref rep.banks);
            }
            catch (Exception ex)
            {
                rep.error.number = ex.HResult;
                rep.error.description = ex.Message;

                if (Debug) { Console.WriteLine("RefBranchListFilters error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }

            return rep;
        }
        #region RefBranchCreate

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefBranchCreateRep RefBranchCreate(RefBranchCreateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RefBranchCreate method has been called");
            }

            RefBranchCreateRep rep = new RefBranchCreateRep();

            rep.error = new Erreur();

            Connection oCon = new Connection();
            Command oCmd = new Command();
            Recordset oRs = new Recordset();

            // Type.Missing is only a placeholder, because Execute overwrites this through its out
            // argument.
            Object oRecordsAffected = Type.Missing;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BRANCHES_CREATE_))
                {
                    rep.error.number = _RIGHT_REF_BRANCHES_CREATE_;
                    rep.error.description = _PERMISSION_ERROR_MSG_;
                    return rep;
                }

                oCon.Open(m_oLoggedUser.ActiveConnection);

                oCmd.ActiveConnection = oCon;

                // ADO binds "?" placeholders by position, not by parameter name, so the Append
                // calls below must follow this column order.
                oCmd.CommandText = "INSERT INTO DTSPAYAGENCE(CODEAGENCE, LIBAGENCE, IDBIC, CODEPAYS, LIBBANK, VPNAME_ORIGIN) VALUES (?,?,?,?,?,?)";

                // Code and product are trimmed with no null check, so a missing value throws and
                // ends up in rep.error. Optional fields that are null, empty or whitespace are
                // sent as NULL: rs "  " stores NULL, and bic " ABC " stores "ABC".
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, p_oReq.code.Trim()));
                oCmd.Parameters.Append(oCmd.CreateParameter("LIBAGENCE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, (!string.IsNullOrWhiteSpace(p_oReq.rs) ? p_oReq.rs.Trim() : null)));
                oCmd.Parameters.Append(oCmd.CreateParameter("IDBIC", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 11, (!string.IsNullOrWhiteSpace(p_oReq.bic) ? p_oReq.bic.Trim() : null)));
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEPAYS", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 3, (!string.IsNullOrWhiteSpace(p_oReq.country) ? p_oReq.country.Trim() : null)));
                oCmd.Parameters.Append(oCmd.CreateParameter("LIBBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, (!string.IsNullOrWhiteSpace(p_oReq.bank) ? p_oReq.bank.Trim() : null)));
                // VPNAME_ORIGIN is only written here; RefBranchUpdate does not change it.
                oCmd.Parameters.Append(oCmd.CreateParameter("VPNAME_ORIGIN", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oReq.product.Trim()));

                // The affected-row count is never read, so the reply carries no count.
                oCmd.Execute(out oRecordsAffected, Type.Missing, (int)CommandTypeEnum.adCmdText);
                // Clearing the connection after a normal close lets the finally block skip it;
                // after an exception oCon is still set and is closed there if it is open.
                oCmd = null;

                oCon.Close();
                oCon = null;
            }
            catch (Exception ex)
            {
                rep.error.number = ex.HResult;
                rep.error.description = ex.Message;

                if (Debug) { Console.WriteLine("RefBranchCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            finally
            {
                if (oCon != null && oCon.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oCon.Close();
                }
            }

            return rep;
        }
        #endregion RefBranchCreate

        #region RefBranchUpdate

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefBranchUpdateRep RefBranchUpdate(RefBranchUpdateReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RefBranchUpdate method has been called");
            }

            RefBranchUpdateRep rep = new RefBranchUpdateRep();

            rep.error = new Erreur();

            Connection oCon = new Connection();
            Command oCmd = new Command();
            Recordset oRs = new Recordset();

            Object oRecordsAffected = Type.Missing;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BRANCHES_UPDATE_))
                {
                    rep.error.number = _RIGHT_REF_BRANCHES_UPDATE_;
                    rep.error.description = _PERMISSION_ERROR_MSG_;
                    return rep;
                }

                oCon.Open(m_oLoggedUser.ActiveConnection);

                oCmd.ActiveConnection = oCon;

                // The branch code is only the row key and cannot be changed here. A code that
                // matches no row updates nothing and still returns an empty error.
                oCmd.CommandText = "UPDATE DTSPAYAGENCE SET LIBAGENCE = ?, IDBIC = ?, CODEPAYS = ?, LIBBANK = ? WHERE CODEAGENCE = ?";

                oCmd.Parameters.Append(oCmd.CreateParameter("LIBAGENCE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, (!string.IsNullOrWhiteSpace(p_oReq.rs) ? p_oReq.rs.Trim() : null)));
                oCmd.Parameters.Append(oCmd.CreateParameter("IDBIC", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 11, (!string.IsNullOrWhiteSpace(p_oReq.bic) ? p_oReq.bic.Trim() : null)));
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEPAYS", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 3, (!string.IsNullOrWhiteSpace(p_oReq.country) ? p_oReq.country.Trim() : null)));
                oCmd.Parameters.Append(oCmd.CreateParameter("LIBBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, (!string.IsNullOrWhiteSpace(p_oReq.bank) ? p_oReq.bank.Trim() : null)));
                // The key is appended last because its placeholder sits in the WHERE clause after
                // the four SET columns.
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, p_oReq.code.Trim()));

                oCmd.Execute(out oRecordsAffected, Type.Missing, (int)CommandTypeEnum.adCmdText);
                oCmd = null;

                oCon.Close();
                oCon = null;
            }
            catch (Exception ex)
            {
                rep.error.number = ex.HResult;
                rep.error.description = ex.Message;

                if (Debug) { Console.WriteLine("RefBranchUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            finally
            {
                // Reached on success, on an exception and on the early permission return; in the
                // last case the connection was never opened, so nothing is closed.
                if (oCon != null && oCon.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oCon.Close();
                }
            }

            return rep;
        }
        #endregion RefBranchUpdate

        #region RefBranchDelete

        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefBranchDeleteRep RefBranchDelete(RefBranchDeleteReq p_oReq)
        {
            if (Debug)
            {
                Console.WriteLine("RefBranchDelete method has been called");
            }

            RefBranchDeleteRep rep = new RefBranchDeleteRep();

            rep.error = new Erreur();

            Connection oCon = new Connection();
            Command oCmd = new Command();
            Recordset oRs = new Recordset();

            Object oRecordsAffected = Type.Missing;
            String oBranches;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BRANCHES_DELETE_))
                {
                    rep.error.number = _RIGHT_REF_BRANCHES_DELETE_;
                    rep.error.description = _PERMISSION_ERROR_MSG_;
                    return rep;
                }

                oCon.Open(m_oLoggedUser.ActiveConnection);

                oCmd.ActiveConnection = oCon;

                // Builds one placeholder per requested code, so three branches give "?,?,?". An
                // empty list gives "IN ()", and a null list throws and is reported through
                // rep.error.
                oBranches = String.Join(",", p_oReq.branches.Select((c) => { return "?"; }));

                for (int i = 0; i < p_oReq.branches.Count; i++)
                {
                    // Every parameter gets the same name, which works because binding is
                    // positional. These codes are not trimmed, unlike the code in RefBranchCreate.
                    oCmd.Parameters.Append(oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, p_oReq.branches[i]));
                }

                // A listed branch is kept if any account in DTSPAYCPTE with its code appears as
                // ACCT_FROM or ACCT_TO of a DTSPAYVIR row whose STATUS is not 8. Such branches are
                // skipped without an error, so a caller cannot tell from the reply which codes
                // were deleted.
                oCmd.CommandText = String.Format("DELETE FROM DTSPAYAGENCE WHERE DTSPAYAGENCE.CODEAGENCE IN ({0}) AND NOT EXISTS (SELECT IDTRSVIR FROM DTSPAYVIR WHERE STATUS <> 8 AND (ACCT_FROM IN (SELECT COMPTE FROM DTSPAYCPTE C WHERE C.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE) OR ACCT_TO IN (SELECT COMPTE FROM DTSPAYCPTE C WHERE C.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE)))", oBranches);

                oCmd.Execute(out oRecordsAffected, Type.Missing, (int)CommandTypeEnum.adCmdText);
                oCmd = null;

                oCon.Close();
                oCon = null;

            }
            catch (Exception ex)
            {
                rep.error.number = ex.HResult;
                rep.error.description = ex.Message;

                if (Debug) { Console.WriteLine("RefBranchDelete error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]"); }
            }
            finally
            {
                // The same cleanup as in create and update closes a connection that an exception
                // left open.
                if (oCon != null && oCon.State == (int)ObjectStateEnum.adStateOpen)
                {
                    oCon.Close();
                }
            }

            return rep;
        }
        #endregion RefBranchDelete
    }
}
