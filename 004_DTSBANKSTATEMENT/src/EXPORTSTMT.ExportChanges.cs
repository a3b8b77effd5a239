/*
 * Stores export definitions through ADODB. Each definition is one DTSREPORT row plus named rows in
 * DTSREPORTDATA, and each public method opens its own connection from the logged user's
 * ActiveConnection. Create and update run in one transaction: check the origin and any supplied
 * accounts, write the DTSREPORT row, write the data rows with m_InsertExportData, then commit. Any
 * exception rolls back, closes and rethrows. Update and delete first call m_Check4eyes against the
 * existing export, then append the text from m_Add4eyesSQL to their main statement so both run in
 * one Execute. Create has no id until its insert, so it reads the id back with
 * m_ExportFindWithName before inserting the data rows.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using System.Reflection;
using Newtonsoft.Json.Converters;
using Sage.SCDTSCommonLib;
using UMAPILib;
using ADODB;

namespace DTSBANKSTATEMENT
{
    public partial class EXPORTSTMT
    {
        #region Create
        // Used to create an export
        public void ExportCreate(UMAPIUser p_oLoggedUser, ref EXPORTSTMT.Export p_oExport, EXPORTSTMT.ExportData p_oExportData)
        {
            // Created before the try so the catch block can still reach it to roll back and close.
            ADODB.Connection oConn = new ADODB.Connection();
            // Receives the affected-row count from each Execute; the methods never read it.
            object iRows = Type.Missing;

            try
            {
                // Empty user and password pass no separate credentials, and -1 is the unspecified
                // ADO open option.
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                // Every step from here to CommitTrans is one unit, including the validation calls,
                // so a failure at any point leaves no partial export.
                oConn.BeginTrans();

                // The origin check runs on the same open connection. The account check takes the
                // user instead, and a null account list skips it.
                m_CheckOrigin(oConn, p_oExport.origin);
                if (p_oExportData.accounts != null) 
                    m_CheckAccounts(p_oLoggedUser, p_oExportData.accounts);

                // Traiter la politique des 4 yeux
                UMAPILib.PasswordPolicyWeb _objPolPwd = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);

                // Set Command
                ADODB.Command oCommand = new ADODB.Command();
                // Binding the command to the transactional connection keeps the insert inside the
                // open transaction.
                oCommand.ActiveConnection = oConn;

                // Set Query DTSREPORT
                oCommand.CommandText = "INSERT INTO DTSREPORT(RPTUSERCODE,RPTRUNUSERCODE,RPTLCID,RPTVPNAME,RPTTYPE,RPTSUBTYPE,RPTNAME,RPTTITLE,RPTFORMAT,RPTSTATUS) VALUES (?,?,?,?,?,?,?,?,?,?)";
                // iN is the index of the parameter just appended, so NumericScale and Precision
                // land on it. It must move in step with every Append or the wrong parameter is
                // changed.
                int iN = 0;
                // Parameters bind by position to the ? placeholders, so their order must match the
                // column list. RPTUSERCODE records the logged user and RPTRUNUSERCODE the foruser
                // value.
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
                iN++;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTRUNUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oExport.foruser));
                iN++;
                // int.Parse throws on a null or non-numeric language; the catch rolls the
                // transaction back. Type, subtype and format are parsed the same way.
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oExport.language)));
                oCommand.Parameters[iN].NumericScale = 0;
                oCommand.Parameters[iN].Precision = 5;
                iN++;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTVPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_oExport.origin));
                iN++;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTTYPE", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oExport.type)));
                oCommand.Parameters[iN].NumericScale = 0;
                oCommand.Parameters[iN].Precision = 5;
                iN++;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTSUBTYPE",DataTypeEnum.adNumeric,ParameterDirectionEnum.adParamInput,50, int.Parse(p_oExport.subtype)));
                oCommand.Parameters[iN].NumericScale = 0;
                oCommand.Parameters[iN].Precision = 5;
                iN++;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTNAME",DataTypeEnum.adVarWChar,ParameterDirectionEnum.adParamInput,16,p_oExport.name));
                iN++;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTTITLE",DataTypeEnum.adVarWChar,ParameterDirectionEnum.adParamInput,80,p_oExport.title));
                iN++;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTFORMAT",DataTypeEnum.adNumeric,ParameterDirectionEnum.adParamInput,50, int.Parse(p_oExport.format)));
                oCommand.Parameters[iN].NumericScale = 0;
                oCommand.Parameters[iN].Precision = 5;
                iN++;
                // Binding is by position, so the name STATUS still fills RPTSTATUS. The value is 0
                // when ActivateBankexport is true and 1 otherwise, with precision 1.
                oCommand.Parameters.Append(oCommand.CreateParameter("STATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, (_objPolPwd.ActivateBankexport == true? 0 : 1)));
                oCommand.Parameters[iN].NumericScale = 0;
                oCommand.Parameters[iN].Precision = 1;
                iN++;
                // Option 128 is adExecuteNoRecords, which tells ADO the statement returns no rows.
                oCommand.Execute(out iRows, Options:128);

                // Set Query to search the Id to set in the export data
                m_ExportFindWithName(oConn, ref p_oExport);

                // Insert in DTSREPORTDATA
                m_InsertExportData(p_oLoggedUser,oConn,p_oExport.elmntid, p_oExportData);

                // Commit only after both the DTSREPORT row and its data rows exist, so neither
                // persists without the other.
                oConn.CommitTrans();

                // Release the command and close the connection only on success; the failure path
                // closes it in the catch.
                oCommand = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception e)
            {
                // The state check avoids RollbackTrans on a connection whose Open failed, since no
                // transaction exists then.
                if (oConn != null)
                {
                    if (oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    {
                        oConn.RollbackTrans();
                        oConn.Close();
                    }
                }
                throw e;
            }
        }


        #endregion Create

        #region Modify
        // Used to update an export
        public void ExportUpdate(UMAPILib.UMAPIUser p_oLoggedUser, EXPORTSTMT.Export p_oOldExport, EXPORTSTMT.Export p_oNewExport, EXPORTSTMT.ExportData p_oNewExportData)
        {
            // Declared outside the try for the same rollback reason as in ExportCreate.
            ADODB.Connection oConn = new ADODB.Connection();
            object iRows = Type.Missing;

            try
            {
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                // The header update, the data deletes and the re-insert commit or roll back
                // together.
                oConn.BeginTrans();

                // The origin is taken from the old export, because update never changes RPTVPNAME.
                m_CheckOrigin(oConn, p_oOldExport.origin);                
                if (p_oNewExportData.accounts != null)
                    m_CheckAccounts(p_oLoggedUser, p_oNewExportData.accounts);

                // Traiter la politique des 4 yeux
                UMAPILib.PasswordPolicyWeb _objPolPwd = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);
                // The four-eyes check uses the stored export and runs before any write, so a
                // failure leaves the data untouched.
                m_Check4eyes(p_oLoggedUser, p_oOldExport, _objPolPwd);

                // Set Command
                ADODB.Command oCommand = new ADODB.Command();
                oCommand.ActiveConnection = oConn;

                // Set Query for DTSREPORT
                oCommand.CommandText = "UPDATE DTSREPORT SET RPTUSERCODE=?";
                // SET holds only the non-null fields, plus RPTUSERCODE, which is always refreshed
                // to the caller. Example: if only foruser and title are set, the text is "UPDATE
                // DTSREPORT SET RPTUSERCODE=?,RPTRUNUSERCODE=?,RPTTITLE=? WHERE RPTID=?" with four
                // parameters.
                if (p_oNewExport.foruser != null) oCommand.CommandText += ",RPTRUNUSERCODE=?";
                if (p_oNewExport.language != null) oCommand.CommandText += ",RPTLCID=?";
                if (p_oNewExport.name != null) oCommand.CommandText += ",RPTNAME=?";
                if (p_oNewExport.title != null) oCommand.CommandText += ",RPTTITLE=?";
                if (p_oNewExport.format != null) oCommand.CommandText += ",RPTFORMAT=?";
                oCommand.CommandText += " WHERE RPTID=?";
                // Parameters are appended under the same null tests and in the same order as the
                // clauses above. A mismatch would shift every value onto the wrong column.
                int iN = 0;
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oLoggedUser.Code));
                iN++;
                if (p_oNewExport.foruser != null)
                {
                    oCommand.Parameters.Append(oCommand.CreateParameter("RPTRUNUSERCODE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_oNewExport.foruser));
                    iN++;
                }
                if (p_oNewExport.language != null)
                {
                    oCommand.Parameters.Append(oCommand.CreateParameter("RPTLCID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oNewExport.language)));
                    oCommand.Parameters[iN].NumericScale = 0;
                    oCommand.Parameters[iN].Precision = 5;
                    iN++;
                }
                if (p_oNewExport.name != null)
                {
                    oCommand.Parameters.Append(oCommand.CreateParameter("RPTNAME", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 16, p_oNewExport.name));
                    iN++;
                }
                if (p_oNewExport.title != null)
                {
                    oCommand.Parameters.Append(oCommand.CreateParameter("RPTTITLE", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 80, p_oNewExport.title));
                    iN++;
                }
                if (p_oNewExport.format != null)
                {
                    oCommand.Parameters.Append(oCommand.CreateParameter("RPTFORMAT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, int.Parse(p_oNewExport.format)));
                    oCommand.Parameters[iN].NumericScale = 0;
                    oCommand.Parameters[iN].Precision = 5;
                    iN++;
                }
                // The RPTID parameter comes last to match the WHERE placeholder. Its precision of
                // 16 allows ids wider than the 5-digit code fields.
                oCommand.Parameters.Append(oCommand.CreateParameter("RPTID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oOldExport.elmntid));
                oCommand.Parameters[iN].NumericScale = 0;
                oCommand.Parameters[iN].Precision = 16;
                iN++;

                // Ajout de l'écriture dans la table 4 yeux si besoin
                oCommand.CommandText += m_Add4eyesSQL( p_oLoggedUser, _objPolPwd);

                // The command text now ends with the four-eyes suffix after the WHERE clause, and
                // all of it runs in this one Execute.
                oCommand.Execute(out iRows, Options: 128);

                // Modify other datas that concern the export with a delete and create 
                
                // IMPORT PERIOD and DATAS
                if (p_oNewExportData.imppertyp != null)
                {
                    // Each group runs delete-then-reinsert. A non-null marker removes every stored
                    // key of that group, and m_InsertExportData writes the new ones afterwards. A
                    // null marker leaves the stored rows unchanged. Here imppertyp controls all
                    // import- and operation-period keys.
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'IMPPERTYP', N'CURIMPPERVAL', N'FIXIMPDATEFROM', N'FIXIMPDATETO', N'CUROPEDATEPERVAL', N'FIXOPEDATEDATEFROM', N'FIXOPEDATEDATETO')", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                }
                


                // ACCOUNT(s)
                if (p_oNewExportData.allaccounts != null)
                {
                    // allaccounts controls both the ALLACCOUNTS flag and the individual ACCOUNT
                    // rows, so switching between all and a list leaves no stale entries.
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'ALLACCOUNTS', N'ACCOUNT')", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);                    
                }

                // BANK(s)
                if (p_oNewExportData.allbanks != null)
                {
                    // Banks follow the same rule as accounts: the ALLBANKS flag and the BANK rows
                    // are cleared together.
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'ALLBANKS', N'BANK')", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);                    
                }

                // FIELD(s)
                if (p_oNewExportData.fields != null)
                {
                    // All FIELD rows go at once, so the new field list fully replaces the old one
                    // rather than merging with it.
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'FIELD'", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                    
                }

                // ONLYNOTEXPORTED
                if (p_oNewExportData.onlynotexported != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'ONLYNOTEXPORTED'", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                    
                }

                // EXPPUBPRIV
                if (p_oNewExportData.exppubpriv != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'EXPPUBPRIV'", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                    
                }

                // EXECDATEFROM
                if (p_oNewExportData.execdatefrom != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'EXECDATEFROM'", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                    
                }

                // EXECDATETO
                if (p_oNewExportData.execdateto != null)
                {
                    // EXECDATETO also removes its companion EXECDATETODATE and EXECDATETONB keys.
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'EXECDATETO', N'EXECDATETODATE', N'EXECDATETONB')", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                    
                }

                // EXECTIME
                if (p_oNewExportData.exectime != null)
                {
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME = N'EXECTIME'", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                    
                }

                // PERIODTYPE
                if (p_oNewExportData.periodtype != null)
                {
                    // periodtype clears every schedule key (day, week-day flags, month and rank
                    // variants), so moving from weekly to monthly leaves no weekly flags behind.
                    oCommand.CommandText = string.Format("DELETE FROM DTSREPORTDATA WHERE RPTID = {0} AND RPTDATANAME IN (N'PERIODTYPE', N'PERIODDAY', N'PERIODDAYNB', N'PERIODWEEKNB', N'PERIODWEEKMONDAY', N'PERIODWEEKTUESDAY', N'PERIODWEEKWEDNESDAY', N'PERIODWEEKTHURSDAY', N'PERIODWEEKFRIDAY', N'PERIODWEEKSATURDAY', N'PERIODWEEKSUNDAY', N'PERIODMONTH', N'PERIODMONTHNUMDAY', N'PERIODMONTHNUMNB', N'PERIODMONTHRANKPOS', N'PERIODMONTHRANKDAY', N'PERIODMONTHRANKNB')", p_oOldExport.elmntid);
                    oCommand.Execute(out iRows, Options: 128);
                    
                }

                // Insert the new export data
                m_InsertExportData(p_oLoggedUser, oConn, p_oOldExport.elmntid, p_oNewExportData);

                // The commit covers the header update, the four-eyes suffix, the deletes and the
                // re-insert together.
                oConn.CommitTrans();

                oCommand = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception e)
            {
                // As in create, roll back only if the connection actually opened, then rethrow.
                if (oConn != null)
                {
                    if (oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    {
                        oConn.RollbackTrans();
                        oConn.Close();
                    }
                }
                throw e;
            }
        }

        #endregion Modify

        #region Delete
        // Used to delete an export
        public void ExportDelete(UMAPILib.UMAPIUser p_oLoggedUser, EXPORTSTMT.Export p_oExport)
        {
            // The command is created up front here, unlike in create and update.
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCommand = new ADODB.Command();
            object iRows = Type.Missing;

            try
            {
                // No transaction is started, so the delete and the four-eyes suffix rely on
                // running together in a single Execute.
                oConn.Open(p_oLoggedUser.ActiveConnection, "", "", -1);

                // Traiter la politique des 4 yeux
                UMAPILib.PasswordPolicyWeb _objPolPwd = new UMAPILib.PasswordPolicyWeb(p_oLoggedUser);
                // The four-eyes check runs before the DELETE is built, so a failing check deletes
                // nothing.
                m_Check4eyes(p_oLoggedUser, p_oExport, _objPolPwd);

                oCommand.ActiveConnection = oConn;

                // The id is formatted into the SQL text, and only DTSREPORT is named; this
                // statement does not address the DTSREPORTDATA rows.
                oCommand.CommandText = String.Format("DELETE FROM DTSREPORT WHERE RPTID = {0}", p_oExport.elmntid);
                // Ajout de l'écriture dans la table 4 yeux si besoin
                oCommand.CommandText += m_Add4eyesSQL(p_oLoggedUser, _objPolPwd);
                // Option 128 (adExecuteNoRecords) again, since the statement returns no rows.
                oCommand.Execute(out iRows, Options: 128);

                oCommand = null;
                oConn.Close();
                oConn = null;
            }
            catch (Exception e)
            {
                // Without a transaction there is nothing to roll back, so the catch only closes an
                // open connection before rethrowing.
                if (oConn != null && oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();

                throw e;
            }
        }
        #endregion Delete
    }
}
