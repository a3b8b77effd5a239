/*
 * Deletes bank parties and lists branches by sending SQL through ADODB over the logged user's
 * active connection. Each public method first checks a right on m_oLoggedUser, and on denial
 * returns a reply whose error holds that right's number and the permission message. Failures in
 * the public methods become error fields in the reply instead of exceptions. RefBranchList hands
 * its reply's list to m_GetBranches, which fills it and rethrows errors for RefBranchList to
 * record.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.ServiceModel;
using DevTrends.WCFDataAnnotations;
using SwaggerWcf.Attributes;
using System.Data;
using System.Security.Cryptography;
using System.Reflection;

namespace TorsaTo
{
    public partial class REF : IREF
    {
        [SwaggerWcfTag("DTS - REF")]
        public RefBankDeleteRep RefBankDelete(RefBankDeleteReq p_oReq)
        {
            if (Debug)
                Console.WriteLine("RefBankDelete method has been called");
            RefBankDeleteRep oRep = new RefBankDeleteRep();
            oRep.error = new Erreur();
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRecordset = new ADODB.Recordset();
            object iAffectedRecords = Missing.Value;
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BANKS_DELETE_))
                {
                    oRep.error.number = _RIGHT_REF_BANKS_DELETE_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConn;
                // Builds one "?" placeholder per requested bank name, so three names give "?,?,?";
                // an empty list gives "IN ()".
                string sParams = string.Join(",", p_oReq.banks.Select(c => "?"));
                // Parameters are appended in list order and bind to the placeholders by position,
                // so sharing the name "VPNAME" does not matter; each is a wide-char input of size
                // 128.
                for (int i = 0; i < p_oReq.banks.Count; i++)
                    oCommand.Parameters.Append(oCommand.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oReq.banks[i]));
                // Deletes only rows with TYPE_PARTENAIRE = 1 and a listed name, and only when no
                // transfer with STATUS other than 8 uses a from or to account at a branch whose
                // trimmed LIBBANK equals the trimmed party name; names that fail this test are
                // left in place without any error in the reply.
                oCommand.CommandText = string.Format("DELETE FROM DTSPAYPARTIES WHERE DTSPAYPARTIES.TYPE_PARTENAIRE = 1 AND DTSPAYPARTIES.VPNAME IN ({0}) AND NOT EXISTS (SELECT IDTRSVIR FROM DTSPAYVIR WHERE STATUS <> 8 AND (ACCT_FROM IN (SELECT COMPTE FROM DTSPAYCPTE C, DTSPAYAGENCE A WHERE C.CODEAGENCE = A.CODEAGENCE AND RTRIM(A.LIBBANK) = RTRIM(DTSPAYPARTIES.VPNAME)) OR ACCT_TO IN (SELECT COMPTE FROM DTSPAYCPTE C, DTSPAYAGENCE A WHERE C.CODEAGENCE = A.CODEAGENCE AND RTRIM(A.LIBBANK) = RTRIM(DTSPAYPARTIES.VPNAME))))", sParams);
                // Runs with adExecuteNoRecords, so no recordset is built and the affected-row
                // count goes only into iAffectedRecords.
                oCommand.Execute(out iAffectedRecords, Missing.Value, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                oCommand = null;
                oConn.Close();
                // Nulling the connection after a normal close makes the finally block skip it, so
                // that block only closes a connection left open by an exception.
                oConn = null;
            }
            catch (Exception oException)
            {
                // Callers learn of failures through error.number and error.description, so a
                // non-zero number after the call signals a database or COM error.
                oRep.error.number = oException.HResult;
                oRep.error.description = oException.Message;
                if (Debug)
                    Console.WriteLine("RefBankDelete error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
            }
            finally
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
            }
            return oRep;
        }

        /// <summary>
        /// Appends one RefBranch per DTSPAYAGENCE row to the caller's list without clearing it
        /// first; the connection is opened and closed within this call.
        /// </summary>
        private void m_GetBranches(ref List<RefBranch> branches)
        {
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            ADODB.Recordset oRecordset = new ADODB.Recordset();
            object iAffectedRecords = Missing.Value;
            try
            {
                oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                oCommand.ActiveConnection = oConn;
                // Per branch, NBACCOUNTS counts its accounts and NBTRANS counts transfers with
                // STATUS other than 8 whose from or to account belongs to that branch.
                oCommand.CommandText = "SELECT CODEAGENCE, LIBAGENCE, IDBIC, CODEPAYS, LIBBANK, VPNAME_ORIGIN, (SELECT COUNT(*) FROM DTSPAYCPTE C WHERE C.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE) AS NBACCOUNTS, (SELECT COUNT(*) FROM DTSPAYVIR WHERE STATUS <> 8 AND (ACCT_FROM IN (SELECT COMPTE FROM DTSPAYCPTE C WHERE C.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE) OR ACCT_TO IN (SELECT COMPTE FROM DTSPAYCPTE C WHERE C.CODEAGENCE = DTSPAYAGENCE.CODEAGENCE))) AS NBTRANS FROM DTSPAYAGENCE";
                oRecordset = oCommand.Execute(out iAffectedRecords, Missing.Value, -1);
                while (!oRecordset.EOF)
                {
                    RefBranch branch = new RefBranch();
                    branch.code = ((dynamic)oRecordset["CODEAGENCE"]).Trim();
                    // Nullable text columns become "" when DBNull, while CODEAGENCE and
                    // VPNAME_ORIGIN are trimmed without that check.
                    branch.rs = (!System.DBNull.Value.Equals(oRecordset["LIBAGENCE"])) ? ((dynamic)oRecordset["LIBAGENCE"]).Trim() : "";
                    branch.bic = (!System.DBNull.Value.Equals(oRecordset["IDBIC"])) ? ((dynamic)oRecordset["IDBIC"]).Trim() : "";
                    branch.country = (!System.DBNull.Value.Equals(oRecordset["CODEPAYS"])) ? ((dynamic)oRecordset["CODEPAYS"]).Trim() : "";
                    branch.bank = (!System.DBNull.Value.Equals(oRecordset["LIBBANK"])) ? ((dynamic)oRecordset["LIBBANK"]).Trim() : "";
                    branch.product = ((dynamic)oRecordset["VPNAME_ORIGIN"]).Trim();
                    // Both counts are stored as strings, so a branch with 2 accounts gets
                    // nbaccounts "2".
                    branch.nbaccounts = ((dynamic)oRecordset["NBACCOUNTS"]).ToString();
                    branch.nbtrans = ((dynamic)oRecordset["NBTRANS"]).ToString();
                    branches.Add(branch);
                    oRecordset.MoveNext();
                }
                oCommand = null;
                oConn.Close();
                oConn = null;
                return;
            }
            catch (Exception oException)
            {
                // Rethrowing lets RefBranchList turn the failure into the reply's error fields.
                throw oException;
            }
            finally
            {
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
            }
        }

        [SwaggerWcfTag("DTS - REF")]
        public RefBranchListRep RefBranchList()
        {
            if (Debug)
                Console.WriteLine("RefBranchList method has been called");
            RefBranchListRep oRep = new RefBranchListRep();
            oRep.error = new Erreur();
            // The list exists before the permission check, so a denied reply still carries an
            // empty list.
            oRep.branches = new List<RefBranch>();
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_REF_BRANCHES_ACCESS_))
                {
                    oRep.error.number = _RIGHT_REF_BRANCHES_ACCESS_;
                    oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return oRep;
                }
                // The reply's own field is filled in place, so if reading fails partway, branches
                // already added stay in the reply next to the error.
                m_GetBranches(ref oRep.branches);
            }
            catch (Exception oException)
            {
                oRep.error.number = oException.HResult;
                oRep.error.description = oException.Message;
                if (Debug)
                    Console.WriteLine("RefBranchList error : HResult = [" + oException.HResult.ToString() + "] ,Message = [" + oException.Message + "], StackTrace = [" + oException.StackTrace + "]");
            }
            return oRep;
        }
    }
}
