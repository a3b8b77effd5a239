/*
 * Handles company reference records, stored as rows of DTSPAYPARTIES with TYPE_PARTENAIRE 2:
 * listing them, supplying filter data for the list, and creating, updating and deleting them. Each
 * public method first builds its reply with an empty Erreur, then checks one right of
 * m_oLoggedUser. If the right is denied, it returns at once with that right's number and
 * _PERMISSION_ERROR_MSG_. Exceptions are caught and copied into error as HResult and Message
 * instead of being thrown, so callers must read error.number to detect failure. The three write
 * methods open an ADODB connection from the user's ActiveConnection string, run one statement with
 * positional ? parameters, and close the connection in finally if it is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;

using ADODB;

using UMAPILib;

namespace TorsaTo
{
    using DORTAREN.SERVEROBRLib;

    public partial class REF : IREF
    {
        /// <summary>
        /// Returns the company list filled by m_GetCompanies, guarded by the access right.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefCompanyListRep RefCompanyList()
        {
            if (Debug) System.Console.WriteLine("RefCompanyList method has been called");

            // The error object and the list are created before the try, so a denied or failed call
            // still returns non-null members with an empty list.
            RefCompanyListRep oRep = new REF.RefCompanyListRep();
            oRep.error = new REF.Erreur();
            oRep.companies = new List<RefCompany>();
            try
            {
                // The integer right constant is cast to the UMAPI function enum because
                // IsAllowedTo takes that enum.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_COMPANIES_ACCESS_))
                {
                    oRep.error.number = _RIGHT_REF_COMPANIES_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }


                m_GetCompanies(ref oRep.companies);

            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) System.Console.WriteLine("RefCompanyList error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oRep;
        }


        /// <summary>
        /// Supplies the data used to filter the company list: a country list localised for the user
        /// and the names filled by m_EntityList.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefCompanyListFiltersRep RefCompanyListFilters()
        {
            if (Debug) System.Console.WriteLine("RefCompanyListFilters method has been called");

            RefCompanyListFiltersRep oRep = new RefCompanyListFiltersRep();
            oRep.error = new REF.Erreur();
            oRep.countries = new List<Cntry>();
            oRep.entities = new List<string>();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_COMPANIES_ACCESS_))
                {
                    oRep.error.number = _RIGHT_REF_COMPANIES_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                DORTAREN.SERVEROBRLib.Country oCntry = new DORTAREN.SERVEROBRLib.Country();
                // Maps the user's Lang code to the numeric locale passed to GetCntryList: "0C"
                // gives 1036, "0A" gives 1034, and any other value, including null, gives 1033.
                oRep.countries = oCntry.GetCntryList(m_oLoggedUser.Lang == "0C" ? 1036 : m_oLoggedUser.Lang == "0A" ? 1034 : 1033);

                m_EntityList(ref oRep.entities);

            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) System.Console.WriteLine("RefCompanyListFilters error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return oRep;
        }


        /// <summary>
        /// Inserts one company row keyed by the trimmed request code, with the type fixed to 2.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefCompanyCreateRep RefCompanyCreate(RefCompanyCreateReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("RefCompanyCreate method has been called");

            RefCompanyCreateRep oRep = new REF.RefCompanyCreateRep();
            oRep.error = new REF.Erreur();

            Connection cnn = new Connection();
            Command cmd = new Command();
            Recordset rst = new Recordset();
            // Receives the affected-row count from Execute.
            object vAffect = System.Reflection.Missing.Value;
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_COMPANIES_CREATE_))
                {
                    oRep.error.number = _RIGHT_REF_COMPANIES_CREATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // Empty user and password leave the credentials to the connection string; -1 is
                // ADO's unspecified option, which opens synchronously.
                cnn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);

                cmd.ActiveConnection = cnn;
                // ADO binds ? markers by position, so the Append calls below must follow the
                // column order VPNAME, NOM, ADRESSE1, ADRESSE2, CODE_POSTAL, VILLE, CODEPAYS,
                // ID_ENTREPRISE.
                cmd.CommandText = "INSERT INTO DTSPAYPARTIES(TYPE_PARTENAIRE, VPNAME, NOM, ADRESSE1, ADRESSE2, CODE_POSTAL, VILLE, CODEPAYS, ID_ENTREPRISE) VALUES (2,?,?,?,?,?,?,?,?)";
                // code is trimmed without a null check, so a null code throws, and the caught
                // exception is reported through error.
                cmd.Parameters.Append(cmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oReq.code.Trim()));

                // Each optional field is stored trimmed, or as NULL when it is null, empty or only
                // whitespace; for example "  Lyon " becomes "Lyon" and "   " becomes NULL.
                cmd.Parameters.Append(cmd.CreateParameter("NOM", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, !string.IsNullOrWhiteSpace(p_oReq.rs) ? p_oReq.rs.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("ADRESSE1", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.address1) ? p_oReq.address1.Trim() : null));
                // Binds address2 to the fourth marker, which is ADRESSE2, because the position of
                // the parameter decides the column, not its name.
                cmd.Parameters.Append(cmd.CreateParameter("ADRESSE1", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.address2) ? p_oReq.address2.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("CODE_POSTAL", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 10, !string.IsNullOrWhiteSpace(p_oReq.postalcode) ? p_oReq.postalcode.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("VILLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.city) ? p_oReq.city.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("CODEPAYS", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, !string.IsNullOrWhiteSpace(p_oReq.country) ? p_oReq.country.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("ID_ENTREPRISE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.ident) ? p_oReq.ident.Trim() : null));
                // adExecuteNoRecords tells ADO that the statement returns no rows, so no recordset
                // is built.
                cmd.Execute(out vAffect, System.Reflection.Missing.Value, (int)ExecuteOptionEnum.adExecuteNoRecords);

                // On success the connection is closed and nulled here, so the finally check does
                // nothing; if a step above throws, cnn is still set and finally closes it.
                cmd = null;
                cnn.Close();
                cnn = null;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) System.Console.WriteLine("RefCompanyCreate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // Closes the connection only when it exists and is open, which covers a throw that
                // happens after Open succeeded.
                if (cnn != null && cnn.State == (int)ObjectStateEnum.adStateOpen) cnn.Close();
            }

            return oRep;
        }


        /// <summary>
        /// Rewrites every descriptive column of the company whose code matches. A blank field
        /// becomes NULL, so leaving a field out clears it. If no row matches, the reply still
        /// carries no error, because the affected count is not checked.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefCompanyUpdateRep RefCompanyUpdate(RefCompanyUpdateReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("RefCompanyUpdate method has been called");

            RefCompanyUpdateRep oRep = new REF.RefCompanyUpdateRep();
            oRep.error = new REF.Erreur();

            Connection cnn = new Connection();
            Command cmd = new Command();
            Recordset rst = new Recordset();
            object vAffect = System.Reflection.Missing.Value;
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_COMPANIES_UPDATE_))
                {
                    oRep.error.number = _RIGHT_REF_COMPANIES_UPDATE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                cnn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);

                cmd.ActiveConnection = cnn;
                // The seven SET markers come first and the VPNAME key comes last, so the
                // parameters are appended in that same order.
                cmd.CommandText = "UPDATE DTSPAYPARTIES SET NOM = ?, ADRESSE1 = ?, ADRESSE2 = ?, CODE_POSTAL = ?, VILLE = ?, CODEPAYS = ?, ID_ENTREPRISE = ? WHERE TYPE_PARTENAIRE = 2 AND VPNAME = ?";
                cmd.Parameters.Append(cmd.CreateParameter("NOM", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, !string.IsNullOrWhiteSpace(p_oReq.rs) ? p_oReq.rs.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("ADRESSE1", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.address1) ? p_oReq.address1.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("ADRESSE1", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.address2) ? p_oReq.address2.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("CODE_POSTAL", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 10, !string.IsNullOrWhiteSpace(p_oReq.postalcode) ? p_oReq.postalcode.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("VILLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.city) ? p_oReq.city.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("CODEPAYS", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, !string.IsNullOrWhiteSpace(p_oReq.country) ? p_oReq.country.Trim() : null));
                cmd.Parameters.Append(cmd.CreateParameter("ID_ENTREPRISE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, !string.IsNullOrWhiteSpace(p_oReq.ident) ? p_oReq.ident.Trim() : null));
                // The key is appended last to bind the WHERE marker; it is trimmed the same way as
                // in create so it matches the stored code.
                cmd.Parameters.Append(cmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oReq.code.Trim()));
                cmd.Execute(out vAffect, System.Reflection.Missing.Value, (int)ExecuteOptionEnum.adExecuteNoRecords);

                cmd = null;
                cnn.Close();
                cnn = null;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug) System.Console.WriteLine("RefCompanyUpdate error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                if (cnn != null && cnn.State == (int)ObjectStateEnum.adStateOpen) cnn.Close();
            }

            return oRep;
        }


        /// <summary>
        /// Deletes, in one statement, the listed companies that no DTSPAYVIR transfer with a status
        /// other than 8 references. Companies that are skipped are not reported, and the reply
        /// carries no error for them.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - REF")]
        public RefCompanyDeleteRep RefCompanyDelete(RefCompanyDeleteReq p_oReq)
        {
            if (Debug) System.Console.WriteLine("RefCompanyDelete method has been called");

            RefCompanyDeleteRep oRep = new REF.RefCompanyDeleteRep();
            oRep.error = new REF.Erreur();

            Connection cnn = new Connection();
            Command cmd = new Command();
            Recordset rst = new Recordset();
            object vAffect = System.Reflection.Missing.Value;
            try
            {

                // The right is checked before the connection opens, so a denied call never touches
                // the database.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_COMPANIES_DELETE_))
                {
                    oRep.error.number = _RIGHT_REF_COMPANIES_DELETE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }

                // This connection serves only the single delete below.
                cnn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                cmd.ActiveConnection = cnn;

                // Builds one ? marker for each requested code; for example three codes give
                // "?,?,?". A null list throws here, and the exception is caught and reported.
                string inClauseCompanies = string.Join(",", p_oReq.companies.Select(c => "?"));
                for (int i = 0; i < p_oReq.companies.Count; i++)
                {
                    // Codes are appended in list order, which matches the order of the IN markers
                    // built above.
                    cmd.Parameters.Append(cmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oReq.companies[i]));
                }

                // The NOT EXISTS clause looks up each candidate's accounts in DTSPAYCPTE by VPNAME
                // and keeps the row if any of those accounts appears as ACCT_FROM or ACCT_TO in a
                // DTSPAYVIR row whose STATUS is not 8. Parameters appended before CommandText is
                // set still bind, because binding happens at Execute.
                cmd.CommandText = string.Format("DELETE FROM DTSPAYPARTIES WHERE DTSPAYPARTIES.TYPE_PARTENAIRE = 2 AND DTSPAYPARTIES.VPNAME IN ({0}) AND NOT EXISTS (SELECT IDTRSVIR FROM DTSPAYVIR WHERE STATUS <> 8 AND (ACCT_FROM IN (SELECT COMPTE FROM DTSPAYCPTE C WHERE C.VPNAME = DTSPAYPARTIES.VPNAME) OR ACCT_TO IN (SELECT COMPTE FROM DTSPAYCPTE C WHERE C.VPNAME = DTSPAYPARTIES.VPNAME)))", inClauseCompanies);
                cmd.Execute(out vAffect, System.Reflection.Missing.Value, (int)ExecuteOptionEnum.adExecuteNoRecords);

                // Same success-path cleanup as in create and update: nulling cnn leaves finally
                // with nothing to close.
                cmd = null;
                cnn.Close();
                cnn = null;
            }
            catch (Exception e)
            {
                oRep.error.number = e.HResult;
                oRep.error.description = e.Message;
                if (Debug)
                {
                    System.Console.WriteLine("RefCompanyDelete error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
                }
            }
            finally
            {
                // Closes the connection if an exception left it open.
                if (cnn != null && cnn.State == (int)ObjectStateEnum.adStateOpen) cnn.Close();
            }

            return oRep;
        }
    }
}
