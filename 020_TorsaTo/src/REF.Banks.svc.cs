/*
 * Serves bank reference data through a WCF service: listing banks with their branch and transfer
 * counts, returning country and entity filter lists, and inserting or updating bank rows in
 * DTSPAYPARTIES with TYPE_PARTENAIRE 1. Each public operation starts from a response holding a
 * fresh Erreur, checks one right of m_oLoggedUser, and on refusal returns at once with that
 * right's number and the permission message. Database work goes through ADODB on the logged user's
 * ActiveConnection. Exceptions are turned into HResult and message in the response instead of
 * escaping. RefBankList leaves the reading to m_GetBanks, which appends into the caller's list.
 */
using SwaggerWcf.Attributes;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using DORTAREN.SERVEROBRLib;
using DevTrends.WCFDataAnnotations;

namespace TorsaTo
{
    [ValidateDataAnnotationsBehavior]
    [SwaggerWcfAttribute("/DTSREF")]
    public partial class REF : IREF
    {
        /// <summary>
        /// Opens its own connection and appends one RefBank per partner row of type 1 to the list
        /// it is given, without clearing it first. Rows appended before a failure stay in the list,
        /// and the exception is thrown on to the caller.
        /// </summary>
        private void m_GetBanks(ref List<RefBank> banks)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRst = new ADODB.Recordset();
            object recordCount = Type.Missing;

            try
            {
                oConn.Open(m_oLoggedUser.ActiveConnection);

                oCmd.ActiveConnection = oConn;
                // NBBRANCHES counts agencies whose LIBBANK equals this VPNAME once trailing spaces
                // are trimmed on both sides. NBTRANS counts DTSPAYVIR rows with STATUS other than
                // 8 whose source or destination account belongs to one of those agencies. Because
                // the two account tests are joined by OR inside one row's condition, a transfer
                // between two accounts of the same bank counts once.
                oCmd.CommandText = "SELECT VPNAME, NOM, IDBIC, CODEPAYS, (SELECT COUNT(*) FROM DTSPAYAGENCE A WHERE RTRIM(A.LIBBANK) = RTRIM(DTSPAYPARTIES.VPNAME)) AS NBBRANCHES, (SELECT COUNT(*) FROM DTSPAYVIR WHERE STATUS <> 8 AND (ACCT_FROM IN (SELECT COMPTE FROM DTSPAYCPTE C, DTSPAYAGENCE A WHERE C.CODEAGENCE = A.CODEAGENCE AND RTRIM(A.LIBBANK) = RTRIM(DTSPAYPARTIES.VPNAME)) OR ACCT_TO IN (SELECT COMPTE FROM DTSPAYCPTE C, DTSPAYAGENCE A WHERE C.CODEAGENCE = A.CODEAGENCE AND RTRIM(A.LIBBANK) = RTRIM(DTSPAYPARTIES.VPNAME)))) AS NBTRANS FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1";

                oRst = oCmd.Execute(out recordCount);
                while (!oRst.EOF)
                {
                    // VPNAME is cast without a DBNull check, so it must be non-null. The nullable
                    // text columns become "" when NULL and are trimmed otherwise. Both counts are
                    // handed back as strings.
                    RefBank bank = new RefBank()
                    {
                        code = ((string)oRst["VPNAME"]).Trim(),
                        rs = (object)oRst["NOM"] != DBNull.Value ? ((string)oRst["NOM"]).Trim() : "",
                        bic = (object)oRst["IDBIC"] != DBNull.Value ? ((string)oRst["IDBIC"]).Trim() : "",
                        country = (object)oRst["CODEPAYS"] != DBNull.Value ? ((string)oRst["CODEPAYS"]).Trim() : "",
                        nbbranches = oRst["NBBRANCHES"].ToString(),
                        nbtrans = oRst["NBTRANS"].ToString(),
                    };
                    banks.Add(bank);
                    // Without advancing, EOF never turns true and the loop would not end.
                    oRst.MoveNext();
                }
                // Nulling oConn after the normal Close makes the finally block skip it, so that
                // block closes the connection only when an exception left it open.
                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen) oConn.Close();
            }
        }

        [SwaggerWcfTag("DTS - REF")]
        public RefBankListRep RefBankList()
        {
            if (Debug) Console.WriteLine("RefBankList method has been called");

            RefBankListRep response = new RefBankListRep()
            {
                error = new Erreur(),
                banks = new List<RefBank>()
            };
            try
            {
                // Returning here leaves banks empty and sets error.number to the right's own
                // identifier rather than an HResult, which is how callers can tell a refusal from
                // a database failure.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BANKS_ACCESS_))
                {
                    response.error.number = _RIGHT_REF_BANKS_ACCESS_;
                    response.error.description = _PERMISSION_ERROR_MSG_;

                    return response;
                }

                // The response's list is passed by ref and filled in place, so after a failure it
                // may already hold some banks.
                m_GetBanks(ref response.banks);
            }
            catch (Exception ex)
            {
                // The exception from m_GetBanks lands here, and any banks read before it remain in
                // response.banks alongside the error.
                response.error.number = ex.HResult;
                response.error.description = ex.Message;
                if (Debug) Console.WriteLine("RefBankList error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message +
                 "], StackTrace = [" + ex.StackTrace + "]");
            }

            return response;
        }

        [SwaggerWcfTag("DTS - REF")]
        public RefBankListFiltersRep RefBankListFilters()
        {
            if (Debug) Console.WriteLine("RefBankListFilters method has been called");

            RefBankListFiltersRep response = new RefBankListFiltersRep()
            {
                error = new Erreur(),
                countries = new List<Cntry>(),
                entities = new List<string>(),
            };
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BANKS_ACCESS_))
                {
                    response.error.number = _RIGHT_REF_BANKS_ACCESS_;
                    response.error.description = _PERMISSION_ERROR_MSG_;

                    return response;
                }

                Country oCountry = new Country();
                // Maps the user's Lang code to a locale id. For example "0A" fails the first test
                // and matches the second, giving 1034, while any code other than "0C" or "0A"
                // falls through to 1033.
                response.countries = oCountry.GetCntryList((m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033)); // French, Spanish, English Locale

                // If this throws, countries already filled on the line above are still returned
                // along with the error.
                m_EntityList(ref response.entities);
            }
            catch (Exception ex)
            {
                response.error.number = ex.HResult;
                response.error.description = ex.Message;
                if (Debug) Console.WriteLine("RefBankListFilters error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message +
                 "], StackTrace = [" + ex.StackTrace + "]");
            }

            return response;
        }

        [SwaggerWcfTag("DTS - REF")]
        public RefBankCreateRep RefBankCreate(RefBankCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("RefBankCreate method has been called");

            RefBankCreateRep response = new RefBankCreateRep()
            {
                error = new Erreur()
            };
            // These objects are created before the right check so that the finally block can
            // always test oConn, even after an early return.
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRst = new ADODB.Recordset();
            object recordCount = Type.Missing;
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BANKS_CREATE_))
                {
                    response.error.number = _RIGHT_REF_BANKS_CREATE_;
                    response.error.description = _PERMISSION_ERROR_MSG_;

                    return response;
                }

                oConn.Open(m_oLoggedUser.ActiveConnection);

                oCmd.ActiveConnection = oConn;
                // ADODB binds the question marks by position, so the parameters below must be
                // appended in the same order as the columns. TYPE_PARTENAIRE is fixed at 1, which
                // is the value the list query filters on.
                oCmd.CommandText = "INSERT INTO DTSPAYPARTIES(TYPE_PARTENAIRE, VPNAME, NOM, IDBIC, CODEPAYS) VALUES (1,?,?,?,?)";

                // code is trimmed with no null test, so a null code raises an exception that ends
                // up in response.error. The optional fields are sent as database NULL when blank
                // or whitespace, not as empty strings.
                oCmd.Parameters.Append(oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oReq.code.Trim()));
                oCmd.Parameters.Append(oCmd.CreateParameter("NOM", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, !string.IsNullOrWhiteSpace(p_oReq.rs) ? p_oReq.rs.Trim() : null));
                oCmd.Parameters.Append(oCmd.CreateParameter("IDBIC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 11, !string.IsNullOrWhiteSpace(p_oReq.bic) ? p_oReq.bic.Trim() : null));
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEPAYS", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, !string.IsNullOrWhiteSpace(p_oReq.country) ? p_oReq.country.Trim() : null));

                // No recordset is requested. recordCount is filled but not read, so a failed
                // insert shows up only through a provider exception.
                oCmd.Execute(out recordCount, null, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                response.error.number = ex.HResult;
                response.error.description = ex.Message;
                if (Debug) Console.WriteLine("RefBankCreate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message +
                 "], StackTrace = [" + ex.StackTrace + "]");
            }
            finally
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen) oConn.Close();
            }

            return response;
        }

        [SwaggerWcfTag("DTS - REF")]
        public RefBankUpdateRep RefBankUpdate(RefBankUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("RefBankUpdate method has been called");

            RefBankUpdateRep response = new RefBankUpdateRep()
            {
                error = new Erreur()
            };
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRst = new ADODB.Recordset();
            object recordCount = Type.Missing;
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BANKS_UPDATE_))
                {
                    response.error.number = _RIGHT_REF_BANKS_UPDATE_;
                    response.error.description = _PERMISSION_ERROR_MSG_;

                    return response;
                }

                oConn.Open(m_oLoggedUser.ActiveConnection);

                oCmd.ActiveConnection = oConn;
                // The row is found by VPNAME and type 1. A code that matches nothing updates zero
                // rows and still returns an empty error, because the affected count is not
                // inspected.
                oCmd.CommandText = "UPDATE DTSPAYPARTIES SET NOM = ?, IDBIC = ?, CODEPAYS = ? WHERE TYPE_PARTENAIRE = 1 AND VPNAME = ?";

                // All three descriptive columns are overwritten on every call, so leaving a field
                // blank sets it to NULL instead of keeping its stored value.
                oCmd.Parameters.Append(oCmd.CreateParameter("NOM", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, !string.IsNullOrWhiteSpace(p_oReq.rs) ? p_oReq.rs.Trim() : null));
                oCmd.Parameters.Append(oCmd.CreateParameter("IDBIC", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 11, !string.IsNullOrWhiteSpace(p_oReq.bic) ? p_oReq.bic.Trim() : null));
                oCmd.Parameters.Append(oCmd.CreateParameter("CODEPAYS", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 3, !string.IsNullOrWhiteSpace(p_oReq.country) ? p_oReq.country.Trim() : null));
                // VPNAME is appended last because its placeholder comes last, in the WHERE clause.
                oCmd.Parameters.Append(oCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oReq.code.Trim()));

                oCmd.Execute(out recordCount, null, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                oCmd = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception ex)
            {
                // Failures from opening the connection, binding parameters or running the update
                // all arrive here. After a failure, the finally block closes the connection if it
                // is still open.
                response.error.number = ex.HResult;
                response.error.description = ex.Message;
                if (Debug) Console.WriteLine("RefBankUpdate error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message +
                 "], StackTrace = [" + ex.StackTrace + "]");
            }
            finally
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen) oConn.Close();
            }

            return response;
        }
    }
}
