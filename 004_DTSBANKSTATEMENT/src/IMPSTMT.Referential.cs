/*
 * Adds missing bank and account-holder reference rows for imported statements, and reports the
 * state of a statement job. Both reference methods run on a Command that the caller supplies. For
 * each record they run a COUNT query by key and insert a row only when the count is zero, then
 * delete each named parameter so the next statement starts with no parameters. m_ManageReferential
 * first works out the account owner and bank BIC, then ensures the holder party (type 1 rows are
 * banks, type 2 are holders), the bank party and the bank agency; m_ManageReferentialSts does only
 * the bank party and agency. FollowJob opens its own connection to DsnFi, reads one job row and
 * turns its status into a report, an in-progress message or an error text.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ADODB;
using DORTAREN;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// The caller's Command must already have an active connection and no leftover parameters,
        /// because the '?' placeholders are bound by position in the order the parameters are
        /// appended. p_strBkBic must not be null, since its Length is read straight away.
        /// </summary>
        private void m_ManageReferentialSts(string p_strBkBic, ref Command p_oCmd)
        {
            // One builder is reused for every statement and emptied after each execution, so its
            // text never carries over into the next query.
            StringBuilder oSb = new StringBuilder(256);
            Recordset recordset = null;
            object recordsAffected = Type.Missing;
            string strAction = "";

            
            // update data to referential data : add new bankparty , bank agency if need
            strAction = "";
            // The bank party key is the first 8 characters of the BIC: "ABCDFRPPXXX" becomes
            // "ABCDFRPP", while a value of 8 characters or fewer is used unchanged.
            string strBic = p_strBkBic.Length > 8 ? p_strBkBic.Substring(0, 8) : p_strBkBic;
            // verify bankparty is exist
            oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYPARTIES WHERE VPNAME = ? AND TYPE_PARTENAIRE = 1");
            p_oCmd.CommandText = oSb.ToString();
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, strBic));
            // An options value of -1 is ADO's adOptionUnspecified, so the provider decides how to
            // run the query and returns a Recordset with one CNT row.
            recordset = p_oCmd.Execute(out recordsAffected, Type.Missing, -1);
            oSb.Clear();
            p_oCmd.Parameters.Delete("VPNAME");
            // A non-zero count only marks the party as present; the only effect is that the insert
            // below is skipped.
            if ((int)recordset["CNT"] > 0) strAction = "UPDATE";
            recordset.Close(); recordset = null;
            if (String.IsNullOrEmpty(strAction))
            {
                // A new bank party gets type 1, the 8-character key in both VPNAME and IDBIC, zero
                // flags and '$SYSTEM$' as the action user.
                oSb.Append("INSERT INTO DTSPAYPARTIES(VPNAME,IDBIC,TYPE_PARTENAIRE,AS_TRANSITION,IS_CP,ACTIONUSER,NONRESIDENT,TYPE_AUTRE_IDENT,EMET_INTERCHANGE) VALUES (?,?,1,0,0,'$SYSTEM$',0,0,0)");
                p_oCmd.CommandText = oSb.ToString();
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, strBic));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDBIC", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 11, strBic));
                p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                // The parameters are removed by name so the shared Command can be reused by the
                // agency query and by later callers.
                oSb.Remove(0, oSb.Length); p_oCmd.Parameters.Delete("VPNAME"); p_oCmd.Parameters.Delete("IDBIC");
            }

            // verify bank agency is exist
            strAction = "";
            // The agency code is the full BIC when it is longer than 8 characters, otherwise "XXX"
            // is appended: "ABCDFRPP" becomes "ABCDFRPPXXX", and "ABCDFRPP123" stays as it is.
            string strLocalCode = p_strBkBic.Length > 8 ? p_strBkBic : p_strBkBic + "XXX";
            oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYAGENCE WHERE CODEAGENCE = ?");
            p_oCmd.CommandText = oSb.ToString();
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 20, strLocalCode));
            recordset = p_oCmd.Execute(out recordsAffected, Type.Missing, -1);
            oSb.Clear();
            p_oCmd.Parameters.Delete("CODEAGENCE");
            if ((int)recordset["CNT"] > 0) strAction = "UPDATE";
            recordset.Close(); recordset = null;
            if (String.IsNullOrEmpty(strAction))
            {
                // The agency row links back to the bank party through LIBBANK (the 8-character
                // key), records Product as its origin, stores the agency code again as IDBIC, and
                // is inserted with VISIBILITY 1.
                oSb.Append(" INSERT INTO DTSPAYAGENCE (CODEAGENCE,LIBBANK,VPNAME_ORIGIN,VISIBILITY,IDBIC,CODEPAYS) VALUES (?,?,?,1,?,?)");
                p_oCmd.CommandText = oSb.ToString();
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 20, strLocalCode));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("LIBBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, strBic));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME_ORIGIN", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDBIC", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 14, strLocalCode));
                // The country code is taken from characters 5 and 6 of the BIC, so "ABCDFRPP"
                // gives "FR". Values shorter than 6 characters give an empty code, which also
                // keeps Substring within range.
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEPAYS", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 3, (p_strBkBic.Length >= 6 ? p_strBkBic.Substring(4, 2) : "")));
                p_oCmd.Execute(out recordsAffected, Type.Missing,(int)ExecuteOptionEnum.adExecuteNoRecords);
                oSb.Remove(0, oSb.Length);p_oCmd.Parameters.Delete("CODEAGENCE");p_oCmd.Parameters.Delete("LIBBANK");
                p_oCmd.Parameters.Delete("VPNAME_ORIGIN"); p_oCmd.Parameters.Delete("IDBIC"); p_oCmd.Parameters.Delete("CODEPAYS");
            }
        }// m_ManageReferentialSts

        // manage referential data : add new data to DTSPAYPARTIES, DTSPAYAGENCE if not exist
        private void m_ManageReferential(ref string p_strAcctOwner, ref string p_strBkBic,string p_strLocalAcct,string p_strAcctCurr, ref Command p_oCmd)
        {
            // Owner and BIC are passed by ref, so any values resolved or transcoded here are
            // written back to the caller before the reference rows are created from them.
            StringBuilder oSb= new StringBuilder(256);
            Recordset recordset = null;
            object recordsAffected= Type.Missing;
            string strAction = "";

            //For statement, bic bank and accountowner is known
            if (!String.IsNullOrEmpty(m_strAcctOwner) && !String.IsNullOrEmpty(m_strBicBank)) m_GetAcctownerAndBicBank(ref p_strAcctOwner, ref p_strBkBic, p_strLocalAcct, ref p_oCmd);
            else
            {
                // If BIC/NCS BIC BC is "$TRANSCO$" and AccountOwner is "$TRANSCO$" , gather this two data from DTSPAYTRANSCO
                if (p_strBkBic == "$TRANSCO$" || p_strAcctOwner == "$TRANSCO$") m_GetBicAndAcctOwnerFromTranco(ref p_strAcctOwner, ref p_strBkBic, p_strLocalAcct, p_strAcctCurr, ref p_oCmd);

                // check bank id is not empty
                if (String.IsNullOrEmpty(p_strBkBic)) throw new Exception(String.Format("Bic bank was empty or transco not found for [{0}] ", p_strLocalAcct));
                // This branch runs when either the m_strAcctOwner or the m_strBicBank field is
                // empty. If the BIC or the owner is still null or empty after transcoding, the
                // method throws with the local account in the message and writes no reference
                // rows.
                if (String.IsNullOrEmpty(p_strAcctOwner)) throw new Exception(String.Format("Account owner was empty or transco not found for [{0}] ", p_strLocalAcct));
                
            }
            // update data to referential data : add new bankparty , bank agency if need
            // Accountholder
            strAction = "";
            // The account holder is keyed by the owner string itself with partner type 2, so the
            // same name can exist separately as a type 1 bank party.
            oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYPARTIES WHERE VPNAME = ? AND TYPE_PARTENAIRE = 2");
            p_oCmd.CommandText = oSb.ToString();
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_strAcctOwner));
            recordset = p_oCmd.Execute(out recordsAffected, Type.Missing, -1);
            oSb.Clear();
            p_oCmd.Parameters.Delete("VPNAME");
            // The recordset is closed on the same line once the count has been read, before the
            // Command is reused for the insert.
            if ((int)recordset["CNT"] > 0) strAction = "UPDATE";recordset.Close();recordset = null;
            if (String.IsNullOrEmpty(strAction))
            {
                // The owner string fills both the key VPNAME and the display name NOM; the other
                // columns take the same fixed defaults as bank parties.
                oSb.Append("INSERT INTO DTSPAYPARTIES(VPNAME,NOM,TYPE_PARTENAIRE,AS_TRANSITION,IS_CP,ACTIONUSER,NONRESIDENT,TYPE_AUTRE_IDENT,EMET_INTERCHANGE) VALUES (?,?,2,0,0,'$SYSTEM$',0,0,0)");
                p_oCmd.CommandText = oSb.ToString();
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_strAcctOwner));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("NOM", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, p_strAcctOwner));
                p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                oSb.Remove(0, oSb.Length); p_oCmd.Parameters.Delete("VPNAME"); p_oCmd.Parameters.Delete("NOM");
            }

            // Bank : add new bankparty 
            strAction = "";
            // The bank party and agency steps below mirror m_ManageReferentialSts, using the BIC
            // that may have just been resolved.
            string strBic = p_strBkBic.Length > 8 ? p_strBkBic.Substring(0,8) : p_strBkBic;
            // verify bankparty is exist
            oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYPARTIES WHERE VPNAME = ? AND TYPE_PARTENAIRE = 1");
            p_oCmd.CommandText = oSb.ToString();
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, strBic));
            recordset = p_oCmd.Execute(out recordsAffected, Type.Missing, -1);
            oSb.Clear();
            p_oCmd.Parameters.Delete("VPNAME");
            if ((int)recordset["CNT"] > 0) strAction = "UPDATE";
            recordset.Close(); recordset = null;
            if (String.IsNullOrEmpty(strAction))
            {
                oSb.Append("INSERT INTO DTSPAYPARTIES(VPNAME,IDBIC,TYPE_PARTENAIRE,AS_TRANSITION,IS_CP,ACTIONUSER,NONRESIDENT,TYPE_AUTRE_IDENT,EMET_INTERCHANGE) VALUES (?,?,1,0,0,'$SYSTEM$',0,0,0)");
                p_oCmd.CommandText = oSb.ToString();
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, strBic));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDBIC", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 11, strBic));
                p_oCmd.Execute(out recordsAffected, Type.Missing, (int)ExecuteOptionEnum.adExecuteNoRecords);
                oSb.Remove(0, oSb.Length); p_oCmd.Parameters.Delete("VPNAME"); p_oCmd.Parameters.Delete("IDBIC");
            }

            // verify bank agency is exist
            strAction = "";
            // The same 8-character rule applies here: an 11-character BIC is used as it is, a
            // shorter one gets "XXX" appended.
            string strLocalCode = p_strBkBic.Length > 8 ?  p_strBkBic : p_strBkBic + "XXX";
            oSb.Append("SELECT COUNT(*) AS CNT FROM DTSPAYAGENCE WHERE CODEAGENCE = ?");
            p_oCmd.CommandText = oSb.ToString();
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 20, strLocalCode));
            recordset = p_oCmd.Execute(out recordsAffected, Type.Missing, -1);
            oSb.Clear();
            p_oCmd.Parameters.Delete("CODEAGENCE");
            if ((int)recordset["CNT"] > 0) strAction = "UPDATE";
            recordset.Close(); recordset = null;
            if (String.IsNullOrEmpty(strAction))
            {
                oSb.Append(" INSERT INTO DTSPAYAGENCE (CODEAGENCE,LIBBANK,VPNAME_ORIGIN,VISIBILITY,IDBIC,CODEPAYS) VALUES (?,?,?,1,?,?)");
                p_oCmd.CommandText = oSb.ToString();
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEAGENCE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 20, strLocalCode));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("LIBBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 128, strBic));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("VPNAME_ORIGIN", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, Product));
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("IDBIC", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 14, strLocalCode));
                // The country is again characters 5 and 6 of the untruncated BIC, or empty when it
                // has fewer than 6 characters.
                p_oCmd.Parameters.Append(p_oCmd.CreateParameter("CODEPAYS", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput,3,(p_strBkBic.Length >= 6 ? p_strBkBic.Substring(4, 2) : "")));
                p_oCmd.Execute(out recordsAffected, Type.Missing,(int)ExecuteOptionEnum.adExecuteNoRecords);
                oSb.Remove(0, oSb.Length);p_oCmd.Parameters.Delete("CODEAGENCE");p_oCmd.Parameters.Delete("LIBBANK");
                p_oCmd.Parameters.Delete("VPNAME_ORIGIN"); p_oCmd.Parameters.Delete("IDBIC"); p_oCmd.Parameters.Delete("CODEPAYS");
            }

        }// m_ManageReferential

        #region FollowJob
        /// <summary>
        /// Exactly one of the three ref outputs is set on a normal return: the error text, the
        /// report content, or "IN PROGRESS". The other two keep whatever the caller passed in, so
        /// callers should start them empty.
        /// </summary>
        public void FollowJob(string p_strIdJob, string p_strOrigin, ref string p_strRptContent, ref string p_strMessage, ref string p_strErrMess)
        {
            // environment
            Connection oCnn = new Connection();
            Command oCmd = new Command();
            Recordset recordset = new Recordset();
            object recordsAffected = Type.Missing;
            string strStmt = "";
            try
            {
                // This method uses its own connection from DsnFi rather than a shared Command, and
                // closes it before returning.
                oCnn.Open(DsnFi);
                oCmd.ActiveConnection = oCnn;

                // select response from job
                strStmt = "SELECT JOBSTATUS,JOBERROR,RESPONSE FROM DTSSTMTJOB WHERE DTSSTMTJOB.IDJOB = ? AND DTSSTMTJOB.VPNAME = ?";
                oCmd.CommandText = strStmt;
                oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strIdJob));
                oCmd.Parameters.Append(oCmd.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, p_strOrigin));
                // The job is matched on both its id and its origin, and only the first returned
                // row is read.
                recordset = oCmd.Execute(out recordsAffected, Type.Missing, -1);
                oCmd.Parameters.Delete("IDJOB");
                oCmd.Parameters.Delete("VPNAME");
                if (!recordset.EOF)
                {
                    // A NULL JOBERROR becomes an empty string, so an ERROR status can produce an
                    // empty error text.
                    string strErrMess = (string)(!DBNull.Value.Equals(recordset["JOBERROR"]) ? recordset["JOBERROR"] : "");
                    // The status is compared against the JobStatus values; any value other than
                    // ERROR or COMPLETED is treated as still running.
                    int lngStatus = (int)recordset["JOBSTATUS"];
                    if (lngStatus == (int)JobStatus.ERROR)
                    {
                        p_strErrMess = strErrMess;
                    }
                    else if (lngStatus == (int)JobStatus.COMPLETED)
                    {
                        p_strRptContent = (string)recordset["RESPONSE"];
                    }
                    else
                    {
                        // for case when job is still in progress
                        p_strMessage = "IN PROGRESS";
                    }
                }
                else
                {
                    // No row for this id and origin pair counts as an unknown job and is reported
                    // through the error output, not thrown.
                    p_strErrMess = "IDJOB IS UNKNOWN.";
                }
                // Cleanup on the success path; the catch block closes the connection when an
                // exception occurs first.
                recordset.Close();
                recordset = null;
                oCmd = null;
                oCnn.Close();
                oCnn = null;

            }
            catch (Exception ex)
            {
                // When Debug is set, the HResult, message and stack trace are written to the
                // console, because the exception thrown below keeps only the message.
                if (Debug) Console.WriteLine("FollowJob error : HResult = [" + ex.HResult.ToString() + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                // rollback when connection is open
                if (oCnn != null && oCnn.State == (int)ObjectStateEnum.adStateOpen) oCnn.Close();// if in transaction rollback changed automatically
                // The rethrown exception carries only the original message, so callers lose the
                // original exception type, HResult and stack trace.
                throw new Exception(ex.Message);
            }
        }
        #endregion

    }// IMPSTMT
}// DTSBANKSTATEMENT
