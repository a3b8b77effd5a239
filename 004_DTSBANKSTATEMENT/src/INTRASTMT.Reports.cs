/*
 * Loads the intraday reports that follow a given bank statement and returns them newest first,
 * each with a running balance and its debit and credit totals. The reports must match the
 * statement's account, currency and VPNAME, and the caller's rights filters also apply. One
 * FROM/WHERE text drives both the row query and an optional COUNT query. Each takes the statement
 * id as its only parameter. Rows are mapped by m_FillIntradayReport, and if anything fails the
 * open connection is closed before the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Web;

using System.Dynamic;

using System.Security.Cryptography;

using Newtonsoft;
using Newtonsoft.Json;
using UMAPILib;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using System.Net.Mail;
using System.Xml.Serialization;
using System.Resources;
using System.Web.SessionState;
using DORTAREN.SERVEROBRLib;
using ADODB;

namespace DTSBANKSTATEMENT
{
    public partial class INTRASTMT
    {
        public List<IntradayReport> IntradayReportList(UMAPILib.UMAPIUser p_oLoggedUser, sqlparamsrpt p_oParams, ref int p_iCount)
        {
            List<IntradayReport> _oRet = new List<IntradayReport>();

            ADODB.Connection _oDbConn = new ADODB.Connection();
            ADODB.Recordset _oDbRs = new ADODB.Recordset();
            ADODB.Command _oDbCmd = new ADODB.Command();
           
            try
            {
                DORTAREN.SERVEROBRLib.Currency _oCcy = new DORTAREN.SERVEROBRLib.Currency();
                // Currency names are loaded for the user's language: "0C" maps to 1036, "0A" to
                // 1034, and any other value falls back to 1033.
                List<DORTAREN.SERVEROBRLib.Ccy> _oCcyList = _oCcy.GetCcyList(p_oLoggedUser.Lang == "0C" ? 1036 :(p_oLoggedUser.Lang == "0A" ? 1034 : 1033));

                _oDbConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);
                _oDbCmd.ActiveConnection = _oDbConn;
                // The rights members are placed right after column names, so each must be a
                // complete predicate tail such as an IN list. A NULL currency counts as EUR on
                // both sides. Only reports created on a calendar date after the statement's
                // closing balance date are kept.
                var sqlFrom = string.Format("DTSACCTRPT_REPORT RPT, DTSACCTSTMT_STATEMENT STMT, DTSPAYCPTE, DTSPAYAGENCE WHERE STMT.IDSTMT = ? AND RPT.LOCALACCOUNTID = STMT.LOCALACCOUNTID AND CASE WHEN RPT.ACCOUNTCURRENCY IS NULL THEN N'EUR' ELSE RPT.ACCOUNTCURRENCY END = CASE WHEN STMT.ACCOUNTCURRENCY IS NULL THEN N'EUR' ELSE STMT.ACCOUNTCURRENCY END AND CAST(RPT.CREATIONDATETIME AS DATE) > CAST(STMT.CLOSINGBALANCEDATETIME AS DATE) AND RPT.VPNAME = STMT.VPNAME AND DTSPAYAGENCE.CODEAGENCE = DTSPAYCPTE.CODEAGENCE AND DTSPAYCPTE.COMPTE = RPT.LOCALACCOUNTID AND RPT.VPNAME {0} AND DTSPAYCPTE.VPNAME {1} AND DTSPAYAGENCE.LIBBANK {2} AND DTSPAYCPTE.COMPTE {3}", m_strOriginRights, m_strCompanyRights, m_strBankBicRights, m_strCpteRights);
                string _strIdStmt = p_oParams.filter.idstmt;

                // TOTALAMOUNT starts from the signed closing balance, which is negative when its
                // credit indicator is 0. It then adds every signed entry in the matching reports
                // created up to this one, counting only those after the closing date. A reversal
                // flips the entry's direction. For example, a closing credit of 100, plus a debit
                // of 30, plus a reversed credit of 10 gives 100 - 30 - 10 = 60.
                _oDbCmd.CommandText = string.Format(@"SELECT 
        RPT.IDRPT, RPT.CREATIONDATETIME, RPT.ACCOUNTCURRENCY,
        (SELECT STMT.CLOSINGBALANCEAMOUNT * CASE WHEN STMT.CLOSINGBALANCECREDITINDICATOR = 0 THEN -1 ELSE 1 END + SUM(AMOUNT * CASE WHEN CASE WHEN REVERSALINDICATOR = 1 THEN CASE WHEN CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE CREDITINDICATOR END = 0 THEN -1 ELSE 1 END) 
        FROM DTSACCTRPT_ENTRY, DTSACCTRPT_REPORT RPT2 WHERE DTSACCTRPT_ENTRY.IDRPT = RPT2.IDRPT AND RPT2.LOCALACCOUNTID = RPT.LOCALACCOUNTID AND CASE WHEN RPT2.ACCOUNTCURRENCY IS NULL THEN N'EUR' ELSE RPT2.ACCOUNTCURRENCY END = CASE WHEN RPT.ACCOUNTCURRENCY IS NULL THEN N'EUR' ELSE RPT.ACCOUNTCURRENCY END AND RPT2.VPNAME = RPT.VPNAME AND RPT2.CREATIONDATETIME <= RPT.CREATIONDATETIME AND CAST(RPT2.CREATIONDATETIME AS DATE) > CAST(STMT.CLOSINGBALANCEDATETIME AS DATE)) AS TOTALAMOUNT,
        (SELECT SUM(AMOUNT) FROM DTSACCTRPT_ENTRY WHERE DTSACCTRPT_ENTRY.IDRPT = RPT.IDRPT AND CASE WHEN DTSACCTRPT_ENTRY.REVERSALINDICATOR = 1 THEN CASE WHEN DTSACCTRPT_ENTRY.CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE DTSACCTRPT_ENTRY.CREDITINDICATOR END = 0) AS TOTALDEBIT,
        (SELECT SUM(AMOUNT) FROM DTSACCTRPT_ENTRY WHERE DTSACCTRPT_ENTRY.IDRPT = RPT.IDRPT AND CASE WHEN DTSACCTRPT_ENTRY.REVERSALINDICATOR = 1 THEN CASE WHEN DTSACCTRPT_ENTRY.CREDITINDICATOR = 1 THEN 0 ELSE 1 END ELSE DTSACCTRPT_ENTRY.CREDITINDICATOR END = 1) AS TOTALCREDIT
        FROM {0} ORDER BY RPT.CREATIONDATETIME DESC",
    sqlFrom
    );
                // The size is at least 1, so an empty id still gets a valid parameter length.
                _oDbCmd.Parameters.Append(_oDbCmd.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, _strIdStmt.Length), _strIdStmt));
                object _oRecordsAffected;
                object _oCmdParams = Type.Missing;
                _oDbRs = _oDbCmd.Execute(out _oRecordsAffected, ref _oCmdParams, -1);

                while (!_oDbRs.EOF)
                {
                    IntradayReport _oItem = new IntradayReport();
                    // Each row is mapped using the user's culture and the localised currency list.
                    m_FillIntradayReport(_oItem, _oDbRs, p_oLoggedUser.GetUserLanguageCulture(), _oCcyList);
                    _oRet.Add(_oItem);
                    _oDbRs.MoveNext();
                }

                _oDbRs.Close();
                _oDbCmd = null;

                // The count is computed only on request; otherwise p_iCount keeps the value the
                // caller passed in.
                if (p_oParams.bGetCount)
                {
                    ADODB.Command _oDbCmd2 = new ADODB.Command();
                    _oDbCmd2.ActiveConnection = _oDbConn;
                    _oDbCmd2.CommandText = string.Format("SELECT COUNT(*) FROM {0}", sqlFrom);
                    // The COUNT reuses sqlFrom, so it needs the same single IDSTMT parameter.
                    _oDbCmd2.Parameters.Append(_oDbCmd2.CreateParameter("IDSTMT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, Math.Max(1, _strIdStmt.Length), _strIdStmt));

                    _oCmdParams = Type.Missing;
                    _oDbRs = _oDbCmd2.Execute(out _oRecordsAffected, ref _oCmdParams, -1);

                    if (!_oDbRs.EOF)
                    {
                        p_iCount = (int)_oDbRs.Fields[0].Value;
                    }
                }                
                _oDbConn.Close();
                _oDbConn = null;
            }
            catch (Exception ex)
            {
                if (_oDbConn != null)
                {
                    // A State of 1 means the connection is open. Only then is it closed before the
                    // exception is rethrown.
                    if (_oDbConn.State == 1)
                        _oDbConn.Close();
                }
                throw ex;
            }
            return _oRet;
        }
    }
}
