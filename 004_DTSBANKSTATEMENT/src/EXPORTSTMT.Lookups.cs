/*
 * Loads lookup data through ADODB on the logged-in user's connection: bank and company lists from
 * queries held in fields, and a count of DTSREPORT rows of types 101 to 104 with a given status.
 * Each query method opens its own connection from the user's ActiveConnection string and reads the
 * recordset forward with MoveNext until EOF. It closes the connection on success, and on an
 * exception closes it only if open before rethrowing. The four-eyes helpers act only when the
 * policy's FourEyesBankexport flag is set: m_Check4eyes throws when the user last acted on the
 * export, and m_Add4eyesSQL returns a filter excluding reports whose RPTUSERCODE is that user's
 * code, with quotes doubled.
 */
using System;
using System.Collections.Generic;

namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {
        #region ======================================= SHARED TOOLS ====================================

        /// <summary>
        /// Rows whose first column is null are skipped. The second and third columns are read only
        /// when the query returns them, so a one-column query yields banks with only bic set.
        /// </summary>
        public List<Bank> BankList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            List<Bank> oBankList = new List<Bank>();
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConnection;
                // The query text passes through string.Format with no arguments, so any literal
                // brace in it must be doubled.
                oCommand.CommandText = string.Format(m_strBankList);
                object oEnregistrTous;
                oRs = oCommand.Execute(out oEnregistrTous, Type.Missing, -1);
                while (!oRs.EOF)
                {
                    if (!DBNull.Value.Equals(oRs.Fields[0].Value))
                    {
                        Bank oBank = new Bank();
                        oBank.bic = (oRs.Fields[0].Value as string).Trim();
                        if (oRs.Fields.Count > 1)
                        {
                            if (!DBNull.Value.Equals(oRs.Fields[1].Value))
                                oBank.code = (oRs.Fields[1].Value as string).Trim();
                        }
                        if (oRs.Fields.Count > 2)
                        {
                            if (!DBNull.Value.Equals(oRs.Fields[2].Value))
                                oBank.label = (oRs.Fields[2].Value as string).Trim();
                        }
                        oBankList.Add(oBank);
                    }
                    oRs.MoveNext();
                }
                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception e)
            {
                // State 1 is the ADODB open state. Checking it avoids calling Close on a
                // connection whose Open call failed.
                if (oConnection != null && oConnection.State == 1)
                    oConnection.Close();
                throw e;
            }
            return oBankList;
        }

        // --------------------------
        public List<Company> CompanyList(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            // An empty query means no company lookup is configured. Callers then receive null
            // rather than an empty list and must check for it.
            if (m_strCompanyList == "")
                return null;

            List<Company> oList = new List<Company>();
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            try
            {
                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConnection;
                oCommand.CommandText = string.Format(m_strCompanyList);
                object oEnregistrTous;
                oRs = oCommand.Execute(out oEnregistrTous, Type.Missing, -1);
                while (!oRs.EOF)
                {
                    Company oComp = new Company();
                    // The query must return columns named COMPANYCODE and COMPANYLABEL. A null
                    // label leaves label at its default.
                    oComp.code = (oRs.Fields["COMPANYCODE"].Value as string).Trim();
                    if (!DBNull.Value.Equals(oRs.Fields["COMPANYLABEL"].Value))
                        oComp.label = (oRs.Fields["COMPANYLABEL"].Value as string).Trim();

                    oList.Add(oComp);
                    oRs.MoveNext();
                }
                oCommand = null;
                oConnection.Close();
                oConnection = null;
            }
            catch (Exception e)
            {
                if (oConnection != null && oConnection.State == 1)
                    oConnection.Close();
                throw e;
            }
            return oList;
        }

        // --------------------------
        public static int CountInactive(UMAPILib.UMAPIUser p_oLoggedUser)
        {
            ADODB.Connection oConnection = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            int nCount = 0;
            try
            {
                oConnection.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConnection;
                // The "?" placeholder is filled positionally by the single parameter appended
                // below.
                oCommand.CommandText = "SELECT COUNT(*) FROM DTSREPORT WHERE RPTTYPE IN (101,102,103,104) AND RPTSTATUS=?";
                int nRank = 0;
                // The parameter is numeric with value 0, so the count covers reports with status
                // 0. Precision 1 and scale 0 describe a one-digit integer, and nRank is the index
                // of the parameter being configured.
                oCommand.Parameters.Append(oCommand.CreateParameter("STATUS", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, 0));
                oCommand.Parameters[nRank].NumericScale = 0;
                oCommand.Parameters[nRank].Precision = 1;
                nRank++;

                object oEnregistrTous;
                oRs = oCommand.Execute(out oEnregistrTous, Type.Missing, -1);
                // With no row, the method returns 0. Otherwise the cast expects the provider to
                // return COUNT(*) as a 32-bit integer.
                if (!oRs.EOF)
                {
                    nCount = (Int32)oRs.Fields[0].Value;
                }
                oCommand = null;
                oConnection.Close();
                oConnection = null;
                return nCount;
            }
            catch (Exception e)
            {
                if (oConnection != null && oConnection.State == 1)
                    oConnection.Close();
                throw e;
            }
        }

        // =========================================== 4 YES / 4 EYES ===============================
        private static void m_Check4eyes(UMAPILib.UMAPIUser p_oLoggedUser, Export p_oExport, UMAPILib.PasswordPolicyWeb p_pp)
        {
            // If the same user code appears as the logged-in user and as the export's
            // lastactionuser, the action is refused with the four-eyes message, e.g. user "ABC"
            // acting on an export last touched by "ABC".
            if (p_pp.FourEyesBankexport && p_oLoggedUser.Code == p_oExport.lastactionuser)
                throw new Exception(_4EYES_ERROR_MSG_);
        }

        // --------
        private static string m_Add4eyesSQL(UMAPILib.UMAPIUser p_oLoggedUser, UMAPILib.PasswordPolicyWeb p_pp)
        {
            // ajoute la sécurité 4 yeux si elle est activée
            return p_pp.FourEyesBankexport ? string.Format(" AND RPTUSERCODE <> N'{0}'", (p_oLoggedUser.Code ?? "").Replace("'", "''")) : "";
        }
        #endregion
    }
}
