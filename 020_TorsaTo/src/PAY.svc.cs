/*
 * Reports the progress of a payment job. It checks the caller's right and reads the job row. It
 * then returns one of three results: the job's generation error, "IN PROGRESS", or a JSON summary
 * of generated files, remittances and transactions, which is zipped, base64-encoded and returned.
 * One ADODB connection and one command serve every query; each query binds its single positional
 * parameter, runs, and removes that parameter before the next query. The batch ids read for the
 * job feed the IN lists of all later queries. The JSON is streamed into a uniquely named temporary
 * file and read back whole, and that file is deleted afterwards unless Debug or KeepTmpFile is
 * set.
 */
using System;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using System.IO;
using System.Diagnostics;
using System.Security.Principal;
using UMAPILib;
using static UMAPILib.UmapiEnums;
using System.IO.Compression;
using System.Text.RegularExpressions;
using DevTrends.WCFDataAnnotations;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using System.Web;
using System.ComponentModel.DataAnnotations;
using SwaggerWcf.Attributes;
using Newtonsoft.Json;
using ADODB;
namespace TorsaTo
{
        public partial class PAY : IPAY
    {
        /// <summary>
        /// Builds the follow-up reply for one job id. Outcomes are told apart by error.number and
        /// message: the permission right number when access is refused, 13 for an unknown job, 14
        /// when generation failed, 12 for any exception caught below, and "IN PROGRESS" in message
        /// while work is pending. Otherwise file holds the zipped, base64-encoded JSON and message
        /// is set to "". Failures inside the body do not propagate: every exception is turned into
        /// error 12 with its message, so callers must inspect error rather than catch.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT")]
        public FollowBatchRep FollowBatch(FollowBatchReq p_oDataReq)
        {
			if (Debug) Console.WriteLine("FollowBatch method has been called");
            // The error object is created before anything else so that every return path,
            // including the early permission return, hands back a non-null error the caller can
            // test.
            FollowBatchRep l_oDataRep = new FollowBatchRep();
            l_oDataRep.error = new Erreur();
			// The requested job id is echoed back in the reply even when the job turns out to be
			// unknown.
			l_oDataRep.idjob = p_oDataReq.idjob;
            ADODB.Connection l_objADORecordConnection = new ADODB.Connection();
            ADODB.Command l_objADORecordCommand = new ADODB.Command();
            ADODB.Recordset l_objADORecordRecordset = new ADODB.Recordset();

            // Type.Missing is only a placeholder for the out argument of Command.Execute; the
            // affected-row count it receives is never read.
            object l_objRecordsAffected = (Object)System.Type.Missing;

            // Stays "" until the temporary path is built, so the cleanup after the catch block can
            // skip deletion when the failure came before any path existed.
            string l_strJsonFile = "";
            string strSQLCommand1 = "";
            string strSQLCommand3 = "";
            string strSQLCommand4 = "";

            // Holds either "" or a table hint that is spliced after table names in some of the
            // queries below; it is decided once per call from the DBMS name.
            string strDbNoLock = "";

            try
            {                
                // The right is checked before the connection is opened, so a refused caller causes
                // no database work. The reply then carries the right's own number as the error
                // number.
                if (!m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_MASS_FOLLOWJOB_))
                {
                    l_oDataRep.error.number = _RIGHT_MASS_FOLLOWJOB_;
                    l_oDataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oDataRep;
                }


                /* open work group database connection */
                l_objADORecordConnection.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                /* get DBMS type */
                if (((string)l_objADORecordConnection.Properties["DBMS Name"].Value).StartsWith("Microsoft", true, null))
                {
                    strDbNoLock = "WITH (NOLOCK)";
                }                

                /* execute big parametrize sql query */
                l_objADORecordCommand.ActiveConnection = l_objADORecordConnection;

                // A new GUID is put in front of the job id so that two concurrent calls for the
                // same job never write to the same temporary path. For job "J1" the name looks
                // like "<guid>_J1_followbatch.json" under the system temp folder.
                l_strJsonFile = Path.GetTempPath() + Guid.NewGuid().ToString() + "_" + p_oDataReq.idjob + "_followbatch.json";
                  
                /* get job status and job error */
                strSQLCommand1 = "";
                // Reads the job's status and raw error text. The job id is bound as an adChar
                // parameter of size 50 rather than spliced into the SQL text.
                strSQLCommand1 = "SELECT IDJOB,JOBSTATUS,JOBERROR FROM DTSPAYJOB WHERE DTSPAYJOB.IDJOB = ?";
                l_objADORecordCommand.CommandText = strSQLCommand1;
                l_objADORecordCommand.Parameters.Append(l_objADORecordCommand.CreateParameter("IDJOB", DataTypeEnum.adChar,
                                                        ParameterDirectionEnum.adParamInput, 50, p_oDataReq.idjob));
                l_objADORecordRecordset = (ADODB.Recordset)l_objADORecordCommand.Execute(out l_objRecordsAffected);
                // Each parameter is removed straight after Execute so that the command's
                // Parameters collection is empty again before the next query appends its own
                // single parameter for its single "?".
                l_objADORecordCommand.Parameters.Delete("IDJOB");
                // An empty result means the job id does not exist; that case goes to the final
                // else branch, which reports error 13.
                if (l_objADORecordRecordset.EOF == false)
                {

                    // A NULL JOBERROR becomes "" so the Contains and Substring calls below work on
                    // a real string.
                    string p_sError = (DBNull.Value.Equals(l_objADORecordRecordset["JOBERROR"]) == false) ? l_objADORecordRecordset["JOBERROR"] : "";
                    int p_nJobStatus = (int)l_objADORecordRecordset["JOBSTATUS"];
                    // The id read back from the row, not the request value, is what binds the
                    // later job queries.
                    string strIdJob = (string)l_objADORecordRecordset["IDJOB"];

                    // The recordset is closed before branching because the same variable is reused
                    // for every later query.
                    l_objADORecordRecordset.Close();
                    l_objADORecordRecordset = null;

                    // Status 3 or 13 is treated as a failed generation. In that case no batch data
                    // is read and the reply carries error 14 with a description taken from the
                    // job's error text.
                    if ((p_nJobStatus == 3) || (p_nJobStatus == 13))
                    {
                        l_oDataRep.error.number = 14;  /* generation errored */
                        // When the text holds "Message =", the description starts at its last
                        // occurrence and runs up to the last "<!--" if there is one. Example: "x
                        // Message = Bad amount <!-- trace -->" gives "Message = Bad amount ".
                        // Without the marker, the whole raw text is used as the description.
                        if (p_sError.Contains("Message ="))
                        {
                            int start3 = p_sError.LastIndexOf("Message =");
                            if (p_sError.Contains("<!--"))
                            {
                                int end4 = p_sError.LastIndexOf("<!--");
                                l_oDataRep.error.description = p_sError.Substring(start3, end4 - start3);
                            }
                            else
                            {
                                l_oDataRep.error.description = p_sError.Substring(start3);
                            }
                            /* Translate Application IDS exception */
                            if (l_oDataRep.error.description.Contains("IDS_"))
                            {
                                // Descriptions that contain an "IDS_" code are replaced by the
                                // English text returned by m_GetAppError.
                                l_oDataRep.error.description = m_GetAppError(l_oDataRep.error.description, "en");
                            }
                            // The untrimmed error text is also returned in tkmessage, but only
                            // when the "Message =" form was found.
                            l_oDataRep.tkmessage = p_sError;
                        }
                        else
                        {
                            l_oDataRep.error.description = p_sError;
                        }
                    }
                    else
                    {
                        // A null origin becomes "". Origin is bound as VPNAME in the
                        // pending-count, remittance, transaction and control-error queries.
                        string l_sOrigin = p_oDataReq.origin ?? "";
                        // Keeps the declared parameter size at least 1: origin "" gives size 1,
                        // while origin "ABCD" gives size 4, matching its length.
                        int l_nOriginSize = Math.Max(1, l_sOrigin.Length);

                        /* get batch ids from job */
                        strSQLCommand3 = "SELECT DTSPAYBATCH.IDBATCH FROM DTSPAYORIFILE " + strDbNoLock + ",DTSPAYBATCH " + strDbNoLock + " WHERE DTSPAYORIFILE.IDFILE = DTSPAYBATCH.IDFILE AND DTSPAYORIFILE.IDJOB = ?";
                        l_objADORecordCommand.CommandText = strSQLCommand3;
                        l_objADORecordCommand.Parameters.Append(l_objADORecordCommand.CreateParameter("IDJOB", DataTypeEnum.adChar,
                                                                ParameterDirectionEnum.adParamInput, 50, strIdJob));
                        l_objADORecordRecordset = (ADODB.Recordset)l_objADORecordCommand.Execute(out l_objRecordsAffected);
                        l_objADORecordCommand.Parameters.Delete("IDJOB");
                        // When the job has no batches yet, nothing can be reported. The else
                        // branch at the end answers "IN PROGRESS" and signals the workgroup's
                        // event instead.
                        if (l_objADORecordRecordset.EOF ==false)
                        {
                            string p_sOriFileBatchList = "";
                            while (l_objADORecordRecordset.EOF == false)
                            {

                                // Builds a comma-separated list without a leading comma. Rows 12,
                                // 15 and 20 give "12,15,20". The list is placed straight into the
                                // SQL text of the later IN (...) clauses and holds only integers
                                // read from IDBATCH.
                                if (String.IsNullOrEmpty(p_sOriFileBatchList))
                                {
                                    p_sOriFileBatchList = ((int)l_objADORecordRecordset["IDBATCH"]).ToString();
                                }
                                else
                                {
                                    p_sOriFileBatchList = p_sOriFileBatchList + "," + ((int)l_objADORecordRecordset["IDBATCH"]).ToString();
                                }

                                l_objADORecordRecordset.MoveNext();
                            }
                            l_objADORecordRecordset.Close();
                            l_objADORecordRecordset = null;

                            /*Control on number of pending transaction*/
                            strSQLCommand3 = "SELECT count(*) AS CNT FROM DTSPAYIMPXML " + strDbNoLock + ",DTSPAYVIR_TMP " + strDbNoLock + " WHERE DTSPAYVIR_TMP.VPNAME = ? AND DTSPAYIMPXML.IDTRSVIR = DTSPAYVIR_TMP.IDTRSVIR AND DTSPAYVIR_TMP.IDBATCH IN (" + p_sOriFileBatchList + ") AND VIRTMPERROR IS NULL";
                            l_objADORecordCommand.CommandText = strSQLCommand3;
                            l_objADORecordCommand.Parameters.Append(l_objADORecordCommand.CreateParameter("VPNAME", DataTypeEnum.adVarWChar,
                                                                    ParameterDirectionEnum.adParamInput, l_nOriginSize, l_sOrigin));
                            l_objADORecordRecordset = (ADODB.Recordset)l_objADORecordCommand.Execute(out l_objRecordsAffected);
                            l_objADORecordCommand.Parameters.Delete("VPNAME");
                            // count(*) always returns one row, so CNT is read without an EOF
                            // check. Any positive count marks the job as still running, and no
                            // JSON is built.
                            if (((int)l_objADORecordRecordset["CNT"]) > 0)
                            {
                                l_oDataRep.message = "IN PROGRESS";
                            }
                            l_objADORecordRecordset.Close();
                            l_objADORecordRecordset = null;

                            // message is still unset at this point unless the count above set it,
                            // and String.Compare of a null string with "IN PROGRESS" is non-zero,
                            // so the JSON is built in that case.
                            if (String.Compare(l_oDataRep.message, "IN PROGRESS") != 0) /* only if DTSPAYIMPXML is empty: means TK has consumed every file */
                            {
                                /*Write temporary file*/
                                using (StreamWriter sw1 = new StreamWriter(l_strJsonFile))
                                {
                                    // The JSON is written by hand in pieces. Each list is opened
                                    // on its first row and closed after its loop, and the flags
                                    // below decide whether a separating comma is needed.
                                    sw1.Write("{");

                                    /*  Gen file list data*/
                                    bool file_data = false;
                                    string p_sExitCode = "";

                                    // Lists the generated files of the job. Each row turns into
                                    // one element of file_list.
                                    strSQLCommand3 = "SELECT IDFIC,RECDATE,FILEERROR,FILESTATUS,FILEREFEXT "
                                                    + "FROM DTSPAYGENFILE "
                                                    + "WHERE IDJOB = ?";
                                    l_objADORecordCommand.CommandText = strSQLCommand3;
                                    l_objADORecordCommand.Parameters.Append(l_objADORecordCommand.CreateParameter("IDJOB", DataTypeEnum.adChar,
                                                                            ParameterDirectionEnum.adParamInput, 50, strIdJob));
                                    l_objADORecordRecordset = (ADODB.Recordset)l_objADORecordCommand.Execute(out l_objRecordsAffected);
                                    l_objADORecordCommand.Parameters.Delete("IDJOB");
                                    while (l_objADORecordRecordset.EOF ==false)
                                    {
                                        // file_list is opened only when the first row arrives, so
                                        // a job with no generated file writes no file_list key at
                                        // all.
                                        if (file_data == false)
                                        {
                                            sw1.Write("\"file_list\":[");
                                        }

                                        int n_FileStatus =(int) l_objADORecordRecordset["FILESTATUS"];
                                        // The file status picks the exit code: any status other
                                        // than 50008 and 50009 gives "FileGenerated", 50009 gives
                                        // "ExitPostGenerationError", and 50008 leads to the
                                        // post-generation checks below.
                                        if ((n_FileStatus != 50009) && (n_FileStatus != 50008))
                                        {
                                            p_sExitCode = "FileGenerated";
                                        }
                                        else if (n_FileStatus == 50008)
                                        {
                                            // FILEREFEXT is trimmed, and NULL becomes "", before
                                            // it is compared with the two fixed markers "NO
                                            // ACTION" and "DEPOSITED FILE".
                                            string strFileRefExt = ((object)l_objADORecordRecordset["FILEREFEXT"] == DBNull.Value) ? "" : ((string)l_objADORecordRecordset["FILEREFEXT"]).Trim();
                                            if (String.Compare(strFileRefExt, "NO ACTION") == 0)
                                            {
                                                p_sExitCode = "ExitPostGenerationSuccessWithNoAction";
                                            }
                                            else if (String.Compare(strFileRefExt, "DEPOSITED FILE") == 0)
                                            {
                                                p_sExitCode = "ExitPostGenerationSuccessDepositedFile";
                                            }
                                            else
                                            {
                                                string strHashCmdKey = "";
                                                // The follow command is looked up first under
                                                // "<origin>_<workgroup>" and then under
                                                // "<origin>_DEFAULT". For origin "ABC" in workgroup
                                                // "WG1", the key "ABC_WG1" wins over "ABC_DEFAULT".
                                                if (HashFollowFileCmd.ContainsKey(p_oDataReq.origin + "_" + m_strWebWorkgroup))
                                                {
                                                    strHashCmdKey = p_oDataReq.origin + "_" + m_strWebWorkgroup;
                                                }
                                                else if (HashFollowFileCmd.ContainsKey(p_oDataReq.origin + "_DEFAULT"))
                                                {
                                                    strHashCmdKey = p_oDataReq.origin + "_DEFAULT";
                                                }
                                                if (Debug) Console.WriteLine("FollowFileCmd : [" + strHashCmdKey + "]");

                                                // The command is run only when a configured key was
                                                // found and the file has a non-blank external
                                                // reference to pass to it.
                                                if (HashFollowFileCmd.ContainsKey(strHashCmdKey) && !String.IsNullOrWhiteSpace(strFileRefExt))
                                                {
                                                    string strFollowCmd;
                                                    // The configured command is split at its first " -":
                                                    // the part before it is the executable, and the rest
                                                    // is the argument tail. For "follow.ps1 -id
                                                    // $idjobext$" the executable is "follow.ps1" and the
                                                    // tail is " -id $idjobext$".
                                                    int c1 = HashFollowFileCmd[strHashCmdKey].ToString().IndexOf(" -");
                                                    strFollowCmd = HashFollowFileCmd[strHashCmdKey].ToString().Substring(0, c1);
                                                    // An executable path that exists as given is only
                                                    // quoted; otherwise it is looked for under the
                                                    // install path's Tasks folder. So "follow.ps1"
                                                    // becomes "\"<install>Tasks\follow.ps1\"".
                                                    if (File.Exists(strFollowCmd))
                                                    {
                                                        strFollowCmd = "\"" + strFollowCmd + "\"";
                                                    }
                                                    else
                                                    {
                                                        strFollowCmd = "\"" + m_strInstallPath + @"Tasks\" + strFollowCmd + "\"";
                                                    }
                                                    string strParamCmd = strFollowCmd + HashFollowFileCmd[strHashCmdKey].ToString().Substring(c1);
                                                    // The placeholders are filled in with the file's
                                                    // external reference, the web workgroup and the web
                                                    // user. The replacements happen after the tail has
                                                    // been appended, so only the argument part can
                                                    // contain them.
                                                    strParamCmd = strParamCmd.Replace("$idjobext$", strFileRefExt);
                                                    strParamCmd = strParamCmd.Replace("$workgroup$", m_strWebWorkgroup);
                                                    strParamCmd = strParamCmd.Replace("$user$", m_strWebUser);

                                                    if (PayFlowMode == "CLOUDPARTNER")
                                                    {
                                                        // In cloud partner mode, a pattern read from the
                                                        // mode configuration is applied to the connection's
                                                        // Initial Catalog. Its first capture group becomes
                                                        // the value that replaces %CP% in the configured
                                                        // service URL.
                                                        Regex rgx = new Regex(m_objNavXmlModeConfigFile.SelectSingleNode("//rules/rule[@type = 'cloudpartner']/db/base_scs_sxa").Value);
                                                        Match p_oMatch1;
                                                        p_oMatch1 = rgx.Match((string)l_objADORecordConnection.Properties["Initial Catalog"].Value);
                                                        string p_sCP = "";
                                                        if (p_oMatch1.Success)
                                                        {
                                                            p_sCP = p_oMatch1.Groups[1].Value;
                                                        }
                                                        else
                                                        {
                                                            if (Debug) Console.WriteLine("Your schema name Is Not correct [" + (string)l_objADORecordConnection.Properties["Current Catalog"].Value + "].");
                                                            // A catalog name that does not match stops the whole
                                                            // call; the exception is caught below and reported
                                                            // as error 12 with this message.
                                                            throw new Exception("Your schema name Is Not correct.");
                                                        }

                                                        string strSrpServiceBaseUrl = m_objNavXmlModeConfigFile.SelectSingleNode("//rules/rule[@type = 'cloudpartner']/restsrvc/url").Value;
                                                        strSrpServiceBaseUrl = strSrpServiceBaseUrl.Replace("%CP%", p_sCP);
                                                        // The finished base URL is put into the command in
                                                        // place of $baseurl_of_srp_service$, after the three
                                                        // placeholders above have been filled.
                                                        strParamCmd = strParamCmd.Replace("$baseurl_of_srp_service$", strSrpServiceBaseUrl);
                                                    }

                                                    // The script's trimmed output becomes the file's
                                                    // status text. Empty output or "NO ACTION" is turned
                                                    // into "ExitPostGenerationSuccess", while any other
                                                    // output is passed on as it stands.
                                                    p_sExitCode = m_RunPowershellScript(strParamCmd).Trim();
                                                    if ((String.IsNullOrWhiteSpace(p_sExitCode)) || (String.Compare(p_sExitCode.Trim(), "NO ACTION") == 0))
                                                    {
                                                        p_sExitCode = "ExitPostGenerationSuccess";
                                                    }
                                                }
                                            }

                                        }
                                        else if (n_FileStatus == 50009)
                                        {
                                            p_sExitCode = "ExitPostGenerationError";
                                        }

                                        // Writes one file element. The exit code goes into
                                        // statusfic and the file error, JSON-escaped, goes into
                                        // exiterr. The first element starts with "{" and later
                                        // ones with ",{", e.g.
                                        // {"idfic":"7","statusfic":"FileGenerated","status_datefic":"...","exiterr":""}.
                                        sw1.Write("{0}\"idfic\":\"{1}\",\"statusfic\":\"{4}\",\"status_datefic\":\"{2}\",\"exiterr\":\"{5}\"{3}",
                                            (file_data == false) ? "{" : ",{",
                                            l_objADORecordRecordset["IDFIC"],
                                            l_objADORecordRecordset["RECDATE"],
                                            "}",
                                            p_sExitCode,
                                            ((object)l_objADORecordRecordset["FILEERROR"] == DBNull.Value) ? "" : HttpUtility.JavaScriptStringEncode((string)l_objADORecordRecordset["FILEERROR"]));

                                        if (file_data == false) file_data = true;

                                        l_objADORecordRecordset.MoveNext();
                                    }
                                    l_objADORecordRecordset.Close();
                                    l_objADORecordRecordset = null;
                                    // The closing bracket is written only if file_list was opened
                                    // by the loop above.
                                    if (file_data == true)
                                    {
                                        sw1.Write("]");
                                    }

                                    /*  Remittance list data*/
                                    
                                    bool remittance_data = false;

                                    string p_sStatusRm = "";
                                    // Whether files exist decides the query: with files, a left
                                    // outer join to DTSPAYCORRID adds each remittance's IDFIC, and
                                    // remittances with no file come back with a NULL IDFIC;
                                    // without files, IDFIC is not selected.
                                    if (file_data == true)
                                    {
                                        // Each remittance is reported with its latest STATUS_DATE,
                                        // taken as max over its status history. Rows are limited
                                        // to remittances of the job's batches that carry the
                                        // requested origin as VPNAME.
                                        strSQLCommand3 = "SELECT DTSPAYCORRID.IDFIC,DTSPAYREMISE.IDREMISE,DTSPAYREMISE.LIB_REMISE,DTSPAYREMISE.STATUS,max(DTSPAYSTATUS_REMISE.STATUS_DATE) AS STATUS_DATE "
                                                        + "FROM DTSPAYSTATUS_REMISE, DTSPAYREMISE LEFT OUTER JOIN DTSPAYCORRID ON DTSPAYREMISE.IDREMISE = DTSPAYCORRID.IDREMISE "
                                                        + "WHERE DTSPAYREMISE.IDREMISE = DTSPAYSTATUS_REMISE.IDREMISE AND DTSPAYREMISE.IDREMISE IN (SELECT IDREMISE FROM DTSPAYVIR WHERE VPNAME = ? AND IDBATCH IN (" + p_sOriFileBatchList + ")) "
                                                        + "GROUP BY DTSPAYCORRID.IDFIC,DTSPAYREMISE.IDREMISE,DTSPAYREMISE.LIB_REMISE,DTSPAYREMISE.STATUS "
                                                        + "ORDER BY DTSPAYCORRID.IDFIC DESC";
                                    }
                                    else
                                    {
                                        strSQLCommand3 = "SELECT DTSPAYREMISE.IDREMISE,DTSPAYREMISE.LIB_REMISE,DTSPAYREMISE.STATUS,max(DTSPAYSTATUS_REMISE.STATUS_DATE) AS STATUS_DATE "
                                                        + "FROM DTSPAYREMISE,DTSPAYSTATUS_REMISE "
                                                        + "WHERE DTSPAYREMISE.IDREMISE = DTSPAYSTATUS_REMISE.IDREMISE AND DTSPAYREMISE.IDREMISE IN (SELECT IDREMISE FROM DTSPAYVIR WHERE VPNAME = ? AND IDBATCH IN (" + p_sOriFileBatchList + ")) "
                                                        + "GROUP BY DTSPAYREMISE.IDREMISE,DTSPAYREMISE.STATUS,DTSPAYREMISE.LIB_REMISE";
                                    }
                                    l_objADORecordCommand.CommandText = strSQLCommand3;
                                    l_objADORecordCommand.Parameters.Append(l_objADORecordCommand.CreateParameter("VPNAME", DataTypeEnum.adVarWChar,
                                                                            ParameterDirectionEnum.adParamInput, l_nOriginSize, l_sOrigin));
                                    l_objADORecordRecordset = (ADODB.Recordset)l_objADORecordCommand.Execute(out l_objRecordsAffected);
                                    l_objADORecordCommand.Parameters.Delete("VPNAME");
                                    while (l_objADORecordRecordset.EOF == false)
                                    {
                                        if (remittance_data == false)
                                        {
                                            // remittance_list needs a leading comma only when
                                            // file_list was already written before it.
                                            sw1.Write("{0}\"remittance_list\":[", (file_data == false) ? "" : ",");
                                        }

                                        // Only remittance status 5 counts as generated; every
                                        // other value is reported as pending.
                                        if ((int)l_objADORecordRecordset["STATUS"] == 5)
                                        {
                                            p_sStatusRm = "RmGenerated";
                                        }
                                        else
                                        {
                                            p_sStatusRm = "RmPending";
                                        }


                                        // IDFIC is read only when files exist, since the query
                                        // that returns it is chosen only then. With no files, each
                                        // remittance is written with an empty idfic.
                                        sw1.Write("{0}\"idfic\":\"{1}\",\"idrm\":\"{2}\",\"refrm\":\"{3}\",\"statusrm\":\"{4}\",\"status_daterm\":\"{5}\"{6}",
                                            (remittance_data == false) ? "{" : ",{",
                                            (file_data == true) ? l_objADORecordRecordset["IDFIC"] : "",
                                            l_objADORecordRecordset["IDREMISE"],
                                            HttpUtility.JavaScriptStringEncode(Convert.ToString((object)l_objADORecordRecordset["LIB_REMISE"])),
                                            p_sStatusRm,
                                            l_objADORecordRecordset["STATUS_DATE"],
                                            "}");


                                        if (remittance_data == false) remittance_data = true;

                                        l_objADORecordRecordset.MoveNext();
                                    }
                                    l_objADORecordRecordset.Close();
                                    l_objADORecordRecordset = null;
                                    // As with file_list, the bracket is written only when at least
                                    // one remittance row opened remittance_list.
                                    if (remittance_data == true)
                                    {
                                        sw1.Write("]");
                                    }

                                    /*  Transaction data*/
                                    bool transaction_data = false;

                                    string p_sStatusTrn = "";
                                    // The transaction query follows the same rule: IDFIC is joined
                                    // in only when files exist. Rows are ordered by file and
                                    // remittance in descending order.
                                    if (file_data == true)
                                    {
                                        strSQLCommand3 = "SELECT DTSPAYCORRID.IDFIC,DTSPAYVIR.IDREMISE,DTSPAYVIR.IDTRSVIR,DTSPAYVIR.REFERENCE,DTSPAYVIR.STATUS,DTSPAYVIR.STATUS_DATE "
                                                        + "FROM DTSPAYVIR LEFT OUTER JOIN DTSPAYCORRID ON DTSPAYVIR.IDTRSVIR = DTSPAYCORRID.IDTRSVIR "
                                                        + "WHERE DTSPAYVIR.VPNAME = ? AND DTSPAYVIR.IDBATCH in (" + p_sOriFileBatchList + ") "
                                                        + "ORDER BY DTSPAYCORRID.IDFIC DESC, DTSPAYVIR.IDREMISE DESC";
                                        }
                                        else
                                        {
                                            strSQLCommand3 = "SELECT DTSPAYVIR.IDREMISE,DTSPAYVIR.IDTRSVIR,DTSPAYVIR.REFERENCE,DTSPAYVIR.STATUS,DTSPAYVIR.STATUS_DATE "
                                                        + "FROM DTSPAYVIR WHERE DTSPAYVIR.VPNAME = ? AND DTSPAYVIR.IDBATCH in (" + p_sOriFileBatchList + ") "
                                                        + "ORDER BY DTSPAYVIR.IDREMISE DESC";
                                        }
                                        l_objADORecordCommand.CommandText = strSQLCommand3;
                                        l_objADORecordCommand.Parameters.Append(l_objADORecordCommand.CreateParameter("VPNAME", DataTypeEnum.adVarWChar,
                                                                                ParameterDirectionEnum.adParamInput, l_nOriginSize, l_sOrigin));
                                        l_objADORecordRecordset = (ADODB.Recordset)l_objADORecordCommand.Execute(out l_objRecordsAffected);
                                        l_objADORecordCommand.Parameters.Delete("VPNAME");
                                        while (l_objADORecordRecordset.EOF == false)
                                        {
                                            if (transaction_data == false)
                                            {
                                                // trn_list needs a comma when either of the earlier
                                                // lists was written. It is not closed after this
                                                // loop, so the control-error rows below can be added
                                                // inside the same array.
                                                sw1.Write("{0}\"trn_list\":[", (remittance_data == false && file_data == false) ? "" : ",");
                                            }

                                            int iStatus = (int)(l_objADORecordRecordset["STATUS"]);
                                            // Transaction status 8 maps to TrnGenerated and 6 to
                                            // TrnRemitted; any other status is reported as
                                            // TrnPending.
                                            if (iStatus == 8)
                                            {
                                                p_sStatusTrn = "TrnGenerated";
                                            }
                                            else if (iStatus == 6)
                                            {
                                                p_sStatusTrn = "TrnRemitted";
                                            }
                                            else
                                            {
                                                p_sStatusTrn = "TrnPending";
                                            }

                                            sw1.Write("{0}\"idfic\":\"{1}\",\"idrm\":\"{2}\",\"idtrn\":\"{3}\",\"reftrn\":\"{4}\",\"statustrn\":\"{5}\",\"status_datetrn\":\"{6}\"{7}",
                                                (transaction_data == false) ? "{" : ",{",
                                                (file_data == true) ? (((object)l_objADORecordRecordset["IDFIC"] == DBNull.Value) ? "" : l_objADORecordRecordset["IDFIC"]) : "",
                                                ((object)l_objADORecordRecordset["IDREMISE"] == DBNull.Value) ? "" : l_objADORecordRecordset["IDREMISE"],
                                                l_objADORecordRecordset["IDTRSVIR"],
                                                ((object)l_objADORecordRecordset["REFERENCE"] == DBNull.Value) ? "" : System.Web.HttpUtility.JavaScriptStringEncode(l_objADORecordRecordset["REFERENCE"]),
                                                p_sStatusTrn,
                                                l_objADORecordRecordset["STATUS_DATE"],
                                                "}");


                                            if (transaction_data == false)
                                            {
                                                transaction_data = true;
                                            }

                                            l_objADORecordRecordset.MoveNext();
                                        }
                                        l_objADORecordRecordset.Close();
                                        l_objADORecordRecordset = null;

                                        string l_sAppErrMsg2 = "";
                                        string l_sAppErr2 = "";

                                        // Reads imported rows that failed control, the ones with a
                                        // non-null VIRTMPERROR that the pending count above left
                                        // out. They are appended to trn_list as extra
                                        // transactions.
                                        strSQLCommand4 = "SELECT DTSPAYVIR_TMP.IDTRSVIR,DTSPAYVIR_TMP.REFERENCE,DTSPAYVIR_TMP.STATUS_DATE,DTSPAYIMPXML.VIRTMPERROR "
                                                + "FROM DTSPAYIMPXML,DTSPAYVIR_TMP WHERE DTSPAYVIR_TMP.VPNAME = ? AND DTSPAYIMPXML.IDTRSVIR = DTSPAYVIR_TMP.IDTRSVIR AND DTSPAYVIR_TMP.IDBATCH IN (" + p_sOriFileBatchList + ") AND VIRTMPERROR IS NOT NULL";
                                        l_objADORecordCommand.CommandText = strSQLCommand4;
                                        l_objADORecordCommand.Parameters.Append(l_objADORecordCommand.CreateParameter("VPNAME", DataTypeEnum.adVarWChar,
                                                                                ParameterDirectionEnum.adParamInput, l_nOriginSize, l_sOrigin));
                                        l_objADORecordRecordset = (ADODB.Recordset)l_objADORecordCommand.Execute(out l_objRecordsAffected);
                                        l_objADORecordCommand.Parameters.Delete("VPNAME");
                                        // When transactions were written, trn_list is already
                                        // open, so every control-error element starts with ",{"
                                        // and this branch closes the array.
                                        if (transaction_data == true)
                                        {
                                            while (l_objADORecordRecordset.EOF == false)
                                            {
                                                l_sAppErr2 = ((object)l_objADORecordRecordset["VIRTMPERROR"] == DBNull.Value) ? "" : ((string)l_objADORecordRecordset["VIRTMPERROR"]);
                                                l_sAppErrMsg2 = m_GetAppError(l_sAppErr2, "en");
                                                // Temporary rows are marked by wrapping their id:
                                                // IDTRSVIR 42 is written as idtrn "tmpid[42]". They
                                                // get status TrnControlError and carry in apperr the
                                                // English text of their error, JSON-escaped.
                                                sw1.Write("{0}\"idfic\":\"\",\"idrm\":\"\",\"idtrn\":\"tmpid[{1}]\",\"reftrn\":\"{2}\",\"statustrn\":\"TrnControlError\",\"status_datetrn\":\"{3}\",\"apperr\":\"{4}\"{5}",
                                                    ",{",
                                                    l_objADORecordRecordset["IDTRSVIR"],
                                                    ((object)l_objADORecordRecordset["REFERENCE"] == DBNull.Value) ? "" : HttpUtility.JavaScriptStringEncode(l_objADORecordRecordset["REFERENCE"]),
                                                    l_objADORecordRecordset["STATUS_DATE"],
                                                    System.Web.HttpUtility.JavaScriptStringEncode(l_sAppErrMsg2),
                                                    "}");

                                                l_objADORecordRecordset.MoveNext();
                                            }
                                            sw1.Write("]");
                                        }
                                        else
                                        {
                                            // With no transaction rows, this branch opens trn_list
                                            // itself, even when no control errors follow. A job
                                            // with no files and no remittances therefore still
                                            // yields {"trn_list":[]}.
                                            sw1.Write("{0}\"trn_list\":[", (remittance_data == false && file_data == false) ? "" : ",");
                                            while (l_objADORecordRecordset.EOF == false)
                                            {
                                                l_sAppErr2 = ((object)l_objADORecordRecordset["VIRTMPERROR"] == DBNull.Value) ? "" : ((string)l_objADORecordRecordset["VIRTMPERROR"]);
                                                l_sAppErrMsg2 = m_GetAppError(l_sAppErr2, "en");
                                                sw1.Write("{0}\"idfic\":\"\",\"idrm\":\"\",\"idtrn\":\"tmpid[{1}]\",\"reftrn\":\"{2}\",\"statustrn\":\"TrnControlError\",\"status_datetrn\":\"{3}\",\"apperr\":\"{4}\"{5}",
                                                    (transaction_data == false) ? "{" : ",{",
                                                    l_objADORecordRecordset["IDTRSVIR"],
                                                    ((object)l_objADORecordRecordset["REFERENCE"] == DBNull.Value) ? "" : HttpUtility.JavaScriptStringEncode(l_objADORecordRecordset["REFERENCE"]),
                                                    l_objADORecordRecordset["STATUS_DATE"],
                                                    HttpUtility.JavaScriptStringEncode(l_sAppErrMsg2),
                                                    "}");

                                                if (transaction_data == false)
                                                {
                                                    transaction_data = true;
                                                }

                                                l_objADORecordRecordset.MoveNext();
                                            }
                                            sw1.Write("]");
                                        }
                                        l_objADORecordRecordset.Close();
                                        l_objADORecordRecordset = null;

                                    // Closes the root object that was opened at the start of the
                                    // writer block.
                                    sw1.Write("}");
                                }

                                /*  convert tmp file to base64*/
                                l_oDataRep.file = Convert.ToBase64String(JsonHelpers.Zip(File.ReadAllText(l_strJsonFile)));

                                // An empty message together with a filled file tells the caller
                                // the job's data is complete.
                                l_oDataRep.message = "";

                            }

                            // The temporary JSON file is kept when Debug or KeepTmpFile is set;
                            // otherwise it is removed as soon as the reply has been built.
                            if ((Debug == false) && (KeepTmpFile == false) && File.Exists(l_strJsonFile))
                            {
                                File.Delete(l_strJsonFile);
                            }
                        }
                        else
                        {
                            l_objADORecordRecordset.Close();
                            l_objADORecordRecordset = null;
                            // No batches exist yet, so the job is reported as still running.
                            l_oDataRep.message = "IN PROGRESS";

                            // The wait handle registered for the caller's workgroup is signalled,
                            // if any exists. The null and key checks leave the reply unchanged
                            // when nothing is registered.
                            if ((ShutdownPayEventTask1 != null) && ShutdownPayEventTask1.ContainsKey(m_oLoggedUser.Workgroup))
                                ShutdownPayEventTask1[m_oLoggedUser.Workgroup].Set();

                        }
                    }
                }
                else
                {
                    l_objADORecordRecordset.Close();
                    l_objADORecordRecordset = null;
                    // Error 13 is returned only when the job row itself is missing; a job that
                    // exists but has no batches yet is reported as in progress instead.
                    l_oDataRep.error.number = 13; /* Job id is unknown */
                    l_oDataRep.error.description = "IDJOB IS UNKNOWN.";
                }

                l_objADORecordCommand = null;
                // On the normal path the connection is closed here; the catch block below closes
                // it only when it is still open.
                l_objADORecordConnection.Close();
                l_objADORecordConnection = null;
            }
            catch (Exception e)
            {
                // Any exception, including errors from ADO, a failed command or a bad catalog
                // name, becomes error 12 with the exception's message. Any partial JSON already
                // written is not returned.
                l_oDataRep.error.number = 12; /* catched generic error */
                l_oDataRep.error.description = e.Message;
                if (Debug)
                {
                    Console.WriteLine("FollowBatch error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message +
                            "], StackTrace = [" + e.StackTrace + "]");
                }
               // The state check avoids calling Close on a connection that never opened, for
               // example when Open itself threw.
               if (l_objADORecordConnection != null && l_objADORecordConnection.State == ((int)ObjectStateEnum.adStateOpen))
                {
                    l_objADORecordConnection.Close();
                }
            }
            // This cleanup runs on every path that gets past the try, including after an
            // exception, so a half-written temporary file is removed too unless Debug or
            // KeepTmpFile keeps it.
            if ((l_strJsonFile!="") && (File.Exists(l_strJsonFile)))
            {
                if ((Debug==false) && (KeepTmpFile == false))
                {
                    File.Delete(l_strJsonFile);
                }
            }


            return l_oDataRep;
        }
    }
}
