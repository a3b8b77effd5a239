/*
 * Reports the state of a payment-control job: it reads the job row from DTSAFJOB by idjob and
 * answers with an error, an "IN PROGRESS" message, or a base64 zipped JSON transaction list. That
 * list is written by hand to a temp file and then read back. For a JSON-format job whose element
 * rows include pending ones, the pending response ids go to a DTSPAYMENT.CTRLPAY object for
 * provider follow-up. One ADODB connection and one command serve every query. Parameters are
 * appended before each Execute and deleted right after, so the next query starts with none.
 * Exceptions become error 62, and the temp file is removed at the end unless Debug or KeepTmpFile
 * is set.
 */
using System;
using System.IO;
using System.Linq;
using System.Web;
using System.Runtime.InteropServices;
using UMAPILib;

using ADODB;

using System.Web.Script.Serialization;

using DTSPAYMENT;


using DevTrends.WCFDataAnnotations;
using System.Web.Routing;

using SwaggerWcf.Attributes;

namespace TorsaTo
{
    /// <summary>
    /// PAY class
    /// </summary>
    public partial class PAY : IPAY
    {
        #region Public declarations
        /// <summary>
        ///  FollowTrnCrtl request : POST /sdata/XtSeed/XTBLA/DTSPAY;FollowTrnCrtl
        /// </summary>
        /// <param name="p_oDataReq">Data request as Json</param>
        /// <returns>Data response as Json</returns>
        [SwaggerWcfTag("DTS - PAYMENT")] 
        public FollowTrnCrtlRep FollowTrnCrtl(FollowTrnCrtlReq p_oDataReq)
        {
            // Debug is a class-level flag; here it only turns on console tracing.
            if (Debug)
            {
                Console.WriteLine("FollowTrnCrtl method has been called");
            }
            // The reply always holds an Erreur object and echoes idjob, so every return path,
            // including the permission and exception ones, carries both.
            FollowTrnCrtlRep l_oDataRep = new FollowTrnCrtlRep();
            l_oDataRep.error = new Erreur();
            l_oDataRep.idjob = p_oDataReq.idjob;

            // These are declared outside the try so the catch can close the connection and the
            // cleanup after it can still see l_sFile.
            ADODB.Connection l_oConnection = new ADODB.Connection();
            ADODB.Command l_oCommandADO = new Command();
            ADODB.Recordset ORRecordset = new Recordset();
            object l_iRecordsAffected = Type.Missing;
            string l_sFile = "";
            string l_sHint = "";
            // Defaults to 2 and becomes 1 only for SQL Server; it is later handed to CTRLPAY as
            // DsnFiType.
            short l_iDsnFiType = 2;
            string queryString;
            try
            {
                // Rights are checked before any connection is opened; a refusal returns at once
                // with the right's constant as the error number.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_SEC_FOLLOWJOB_))
                {
                    l_oDataRep.error.number = _RIGHT_SEC_FOLLOWJOB_;
                    l_oDataRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oDataRep;
                }

                l_oConnection.Open(m_oLoggedUser.ActiveConnection);
                // The DBMS name is compared case-insensitively; the NOLOCK hint chosen here is
                // used only by the row-count query below.
                if (l_oConnection.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))// Is SQL-Server ?
                {
                    l_sHint = "WITH (NOLOCK)";
                    l_iDsnFiType = 1;
                }


                l_oCommandADO.ActiveConnection = l_oConnection;

                char[] l_aInvalidFileNameChars = Path.GetInvalidFileNameChars();
                // Invalid filename characters in idjob become '_' and a null idjob gives an empty
                // part. Example: idjob "A/B" gives "<guid>_A_B_followtrnctrl.json", and the GUID
                // keeps concurrent calls from sharing a file.
                string l_sJobFileNamePart = new string((p_oDataReq.idjob ?? "").Select(c => l_aInvalidFileNameChars.Contains(c) ? '_' : c).ToArray());
                l_sFile = Path.GetTempPath() + Guid.NewGuid().ToString() + "_" + l_sJobFileNamePart + "_followtrnctrl.json";
                queryString = "";

                //Get status job

                queryString = "SELECT IDJOB,JOBSTATUS,JOBERROR,REQUEST FROM DTSAFJOB WHERE DTSAFJOB.IDJOB = ?";
                l_oCommandADO.CommandText = queryString;
                l_oCommandADO.Parameters.Append(l_oCommandADO.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.idjob));
                ORRecordset = l_oCommandADO.Execute(out l_iRecordsAffected, Type.Missing, -1);
                // The parameter is removed straight after Execute so later queries can append an
                // IDJOB parameter of their own without a clash.
                l_oCommandADO.Parameters.Delete("IDJOB");
                if (!ORRecordset.EOF)
                {
                    // A null JOBERROR becomes an empty string, so the string checks below never
                    // see DBNull.
                    string l_sMessageErr = !DBNull.Value.Equals(ORRecordset.Fields["JOBERROR"].Value) ? ORRecordset.Fields["JOBERROR"].Value : "";
                    int l_statusJOB = (int)ORRecordset.Fields["JOBSTATUS"].Value;
                    string l_idJOB = ORRecordset.Fields["IDJOB"].Value;
                    string l_sRequestJOB = ORRecordset.Fields["REQUEST"].Value;
                    // All needed fields are copied out before the recordset is closed, because the
                    // command is reused for the next queries.
                    ORRecordset.Close();
                    ORRecordset = null;


                    // Status 3 is reported as error 64 with the job's error text, whatever the
                    // request format.
                    if (l_statusJOB == 3)
                    {
                        l_oDataRep.error.number = 64;
                        if (l_sMessageErr.Contains("Message ="))
                        {
                            // The description runs from the last "Message =" to the last "<!--",
                            // or to the end when there is none. Example: "x Message = bad <!-- y"
                            // gives "Message = bad ".
                            int l_endLDM = l_sMessageErr.LastIndexOf("Message =");
                            if (l_sMessageErr.Contains("<!--"))
                            {
                                int l_startComment = l_sMessageErr.LastIndexOf("<!--");
                                l_oDataRep.error.description = l_sMessageErr.Substring(l_endLDM, l_startComment - l_endLDM);
                            }
                            else
                            {
                                l_oDataRep.error.description = l_sMessageErr.Substring(l_endLDM);
                            }
                            // The full error text is kept in tkmessage, while the description
                            // holds only the extracted part.
                            l_oDataRep.tkmessage = l_sMessageErr; // for debugging
                        }
                        else
                        {
                            l_oDataRep.error.description = l_sMessageErr;
                        }
                    }
                    else
                    {
                        // The stored REQUEST JSON is read with no length limit; only its format
                        // and fileid are used here.
                        PAY.PayPostTrnToCtrlReq l_oJsonRequest = new System.Web.Script.Serialization.JavaScriptSerializer { MaxJsonLength = Int32.MaxValue }.Deserialize<PAY.PayPostTrnToCtrlReq>(l_sRequestJOB);
                        if (l_oJsonRequest.format == "JSON") // JSON request
                        {
                            // Count Data
                            queryString = "SELECT COUNT(*) AS CNT FROM DTSAFDATA " + l_sHint + " WHERE DTSAFDATA.IDJOB = ?";
                            l_oCommandADO.CommandText = queryString;
                            l_oCommandADO.Parameters.Append(l_oCommandADO.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, l_idJOB));
                            ORRecordset = l_oCommandADO.Execute(out l_iRecordsAffected, Type.Missing, -1);
                            l_oCommandADO.Parameters.Delete("IDJOB");
                            // For JSON jobs the existence of data rows decides progress, not
                            // JOBSTATUS: zero rows in DTSAFDATA means "IN PROGRESS".
                            if ((int)ORRecordset.Fields["CNT"].Value == 0)
                            {
                                l_oDataRep.message = "IN PROGRESS";
                            }
                            ORRecordset.Close();
                            ORRecordset = null;
                            // The list is built whenever the count above did not set "IN
                            // PROGRESS".
                            if (String.Compare(l_oDataRep.message, "IN PROGRESS") != 0)
                            {
                                // response ok
                                bool l_bTrustpair = false;
                                string l_sProvider = "";
                                string l_sCID = "";

                                using (StreamWriter sw = new StreamWriter(l_sFile))
                                {
                                    sw.Write("{\"trn_list\":[");
                                    string l_sOrigin = p_oDataReq.origin ?? "";
                                    // The join also filters on VPNAME equal to the caller's
                                    // origin. For another origin the list comes out empty, even
                                    // though the count above, which ignores VPNAME, was non-zero.
                                    queryString = "SELECT ELMNTID,ELMNTSTATUS,ELMNTSTATUSMOTIF,ELMNTSTATUSDATE,RESPONSEID,PROVIDER FROM DTSAFJOB, DTSAFDATA WHERE DTSAFJOB.IDJOB = DTSAFDATA.IDJOB AND DTSAFJOB.VPNAME = ? AND DTSAFJOB.IDJOB = ?";
                                    l_oCommandADO.CommandText = queryString;
                                    // A null origin is sent as "", and the parameter size is kept
                                    // at least 1 so an empty string still gets a valid size.
                                    l_oCommandADO.Parameters.Append(l_oCommandADO.CreateParameter("VPNAME", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, Math.Max(1, l_sOrigin.Length), l_sOrigin));
                                    l_oCommandADO.Parameters.Append(l_oCommandADO.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.idjob));
                                    ORRecordset = l_oCommandADO.Execute(out l_iRecordsAffected, Type.Missing, -1);
                                    l_oCommandADO.Parameters.Delete("VPNAME");
                                    l_oCommandADO.Parameters.Delete("IDJOB");
                                    bool l_bFirstJson = true;
                                    while (!ORRecordset.EOF)
                                    {
                                        string l_sStatus = ((string)ORRecordset.Fields["ELMNTSTATUS"].Value).Trim();
                                        // The provider is read only from the first pending row;
                                        // PROVIDER values on later pending rows are ignored.
                                        if (l_sStatus == "pending" && !l_bTrustpair)
                                        {
                                            l_bTrustpair = true;
                                            l_sProvider = ((string)ORRecordset.Fields["PROVIDER"].Value).Trim();
                                        }
                                        if (l_sStatus == "pending")
                                        {
                                            // The id list starts with the first pending row; later
                                            // pending rows are appended with a comma. Example:
                                            // statuses ok, pending, pending give "C2,C3".
                                            if (l_sCID == "")
                                            {
                                                l_sCID = ((string)ORRecordset.Fields["RESPONSEID"].Value).Trim();
                                            }
                                            else
                                            {
                                                l_sCID += "," + ((string)ORRecordset.Fields["RESPONSEID"].Value).Trim();
                                            }
                                        }
                                        // A comma goes before every object but the first, so rows
                                        // r1, r2 give [{..},{..}].
                                        sw.Write((l_bFirstJson ? "" : ",") + "{");
                                        // Only the motif is JavaScript-encoded; a null motif is
                                        // written as an empty string.
                                        sw.Write("\"reftrn\":\"{0}\",\"statustrn\":\"{1}\",\"status_datetrn\":\"{2}\",\"status_motiftrn\":\"{3}\"",
                                            ORRecordset.Fields["ELMNTID"].Value,
                                            ((string)ORRecordset.Fields["ELMNTSTATUS"].Value).Trim(),
                                            ORRecordset.Fields["ELMNTSTATUSDATE"].Value,
                                            !DBNull.Value.Equals(ORRecordset.Fields["ELMNTSTATUSMOTIF"].Value) ? HttpUtility.JavaScriptStringEncode((string)ORRecordset.Fields["ELMNTSTATUSMOTIF"].Value) : ""
                                        );
                                        sw.Write("}");
                                        l_bFirstJson = false;
                                        ORRecordset.MoveNext();
                                    }
                                    ORRecordset.Close();
                                    ORRecordset = null;
                                    sw.Write("]}");
                                }


                                // The file is read back only after the using block has closed the
                                // writer, so all written text is flushed.
                                string l_sText = File.ReadAllText(l_sFile);
                                // The zipped bytes go out as base64 in the file field, and the
                                // message is cleared.
                                l_oDataRep.file = Convert.ToBase64String(JsonHelpers.Zip(l_sText));
                                l_oDataRep.message = "";

                                // Process Provider
                                if (l_bTrustpair)
                                {
                                    DTSPAYMENT.CTRLPAY l_oCtrlPayment = new DTSPAYMENT.CTRLPAY();
                                    l_oCtrlPayment.EntityName = p_oDataReq.origin;
                                    l_oCtrlPayment.DsnFiType = l_iDsnFiType;
                                    l_oCtrlPayment.DsnFi = m_oLoggedUser.ActiveConnection;
                                    l_oCtrlPayment.UserName = m_oLoggedUser.Code;
                                    l_oCtrlPayment.DebugMode = Debug;

                                    // TRUSTPAIR is the only provider handled. Any other name
                                    // throws, and the catch then sets error 62 while the already
                                    // built file stays in the reply.
                                    if (l_sProvider == "TRUSTPAIR")
                                    {
                                        // get mode
                                        string l_sMode = "";
                                        // The mode is looked up under origin_workgroup first, then
                                        // origin_DEFAULT. Example: origin "X", workgroup "W" tries
                                        // "X_W", then "X_DEFAULT", and throws if neither exists.
                                        if (HashTrustpairMode.ContainsKey(p_oDataReq.origin + "_" + m_oLoggedUser.Workgroup))
                                        {
                                            l_sMode = HashTrustpairMode[p_oDataReq.origin + "_" + m_oLoggedUser.Workgroup].ToString();
                                        }
                                        else if (HashTrustpairMode.ContainsKey(p_oDataReq.origin + "_DEFAULT"))
                                        {
                                            l_sMode = HashTrustpairMode[p_oDataReq.origin + "_DEFAULT"].ToString();
                                        }
                                        else
                                        {
                                            throw new Exception("Mode not found [" + p_oDataReq.origin + "_DEFAULT] or [" + p_oDataReq.origin + "_" + m_oLoggedUser.Workgroup + "]");
                                        }

                                        // get bearer token
                                        string l_sBearerToken = "";
                                        // The bearer token uses the same two-key fallback as the
                                        // mode, and a missing token ends in error 62 through the
                                        // catch.
                                        if (HashTrustpairBearerToken.ContainsKey(p_oDataReq.origin + "_" + m_oLoggedUser.Workgroup))
                                        {
                                            l_sBearerToken = HashTrustpairBearerToken[p_oDataReq.origin + "_" + m_oLoggedUser.Workgroup].ToString();
                                        }
                                        else if (HashTrustpairBearerToken.ContainsKey(p_oDataReq.origin + "_DEFAULT"))
                                        {
                                            l_sBearerToken = HashTrustpairBearerToken[p_oDataReq.origin + "_DEFAULT"].ToString();
                                        }
                                        else
                                        {
                                            throw new Exception("Bearer Token not found [" + p_oDataReq.origin + "_DEFAULT] or [" + p_oDataReq.origin + "_" + m_oLoggedUser.Workgroup + "]");
                                        }


                                        // Pending response ids go as one comma-separated string,
                                        // together with the trimmed job id.
                                        l_oCtrlPayment.FollowValidPayByTrustpair(l_sMode, l_sBearerToken, l_sCID, l_idJOB.Trim());
                                    }
                                    else
                                    {
                                        throw new Exception("Unknown provider [" + l_sProvider + "]");
                                    }
                                }

                            }
                            else
                            {
                                // While a JSON job has no data yet, this workgroup's entry in
                                // ShutdownPayEventTask3 is set, if the map exists and holds that
                                // workgroup.
                                if (ShutdownPayEventTask3 != null && ShutdownPayEventTask3.ContainsKey(m_oLoggedUser.Workgroup))
                                    ShutdownPayEventTask3[m_oLoggedUser.Workgroup].Set();
                            }
                        }
                        // no response : in progress
                        else if (l_statusJOB == 0 || l_statusJOB == 1)
                        {
                            l_oDataRep.message = "IN PROGRESS";
                            if (ShutdownPayEventTask3 != null && ShutdownPayEventTask3.ContainsKey(m_oLoggedUser.Workgroup))
                                ShutdownPayEventTask3[m_oLoggedUser.Workgroup].Set();
                        }
                        // error from GAM in blob format
                        else
                        {
                            using (StreamWriter sw = new StreamWriter(l_sFile))
                            {
                                sw.Write("{\"trn_list\":[");
                                // A null fileid is sent as "", and the size floor of 1 again keeps
                                // the parameter valid.
                                string l_sFileId = l_oJsonRequest.fileid ?? "";
                                queryString = "SELECT POSITION,HPNUM,AFANODESC,CTL_REF_TRANS FROM DTSAFBANKFILECP WHERE DTSAFBANKFILECP.AFANOID = 1 AND DTSAFBANKFILECP.FILE_ID = ?";
                                l_oCommandADO.CommandText = queryString;
                                l_oCommandADO.Parameters.Append(l_oCommandADO.CreateParameter("FILE_ID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, Math.Max(1, l_sFileId.Length), l_sFileId));
                                ORRecordset = l_oCommandADO.Execute(out l_iRecordsAffected, Type.Missing, -1);
                                l_oCommandADO.Parameters.Delete("FILE_ID");
                                bool l_bFirstJson = true;
                                while (!ORRecordset.EOF)
                                {
                                    // The suffix lets the client locate the payment. Example:
                                    // fileid "F1", position 4, HPNUM 7 gives " [F1,4,7]", appended
                                    // to the encoded CTL_REF_TRANS.
                                    string l_sPaymentInformation = " [" + l_oJsonRequest.fileid + "," + ORRecordset.Fields["POSITION"].Value + "," + ORRecordset.Fields["HPNUM"].Value + "]";
                                    sw.Write((l_bFirstJson ? "" : ",") + "{");
                                    // Each entry gets the fixed status "anomaly" and an empty
                                    // date; the anomaly description becomes the motif.
                                    sw.Write("\"reftrn\":\"{0}\",\"statustrn\":\"anomaly\",\"status_datetrn\":\"\",\"status_motiftrn\":\"{1}\"",
                                        (!DBNull.Value.Equals(ORRecordset.Fields["CTL_REF_TRANS"].Value) ? HttpUtility.JavaScriptStringEncode((string)ORRecordset.Fields["CTL_REF_TRANS"].Value) : "") + l_sPaymentInformation,
                                        !DBNull.Value.Equals(ORRecordset.Fields["AFANODESC"].Value) ? HttpUtility.JavaScriptStringEncode((string)ORRecordset.Fields["AFANODESC"].Value) : ""
                                    );

                                    sw.Write("}");
                                    l_bFirstJson = false;
                                    ORRecordset.MoveNext();
                                }
                                ORRecordset.Close();
                                ORRecordset = null;
                                sw.Write("]}");
                            }
                            // As in the JSON branch, the closed file is read back, zipped and
                            // base64-encoded, and the message is cleared.
                            string l_sText = File.ReadAllText(l_sFile);
                            l_oDataRep.file = Convert.ToBase64String(JsonHelpers.Zip(l_sText));
                            l_oDataRep.message = "";
                        }
                    }
                }
                else
                {
                    // When no job row matches, the empty recordset is closed and error 63 is
                    // returned.
                    ORRecordset.Close();
                    ORRecordset = null;
                    l_oDataRep.error.number = 63;
                    l_oDataRep.error.description = "IDJOB IS UNKNOWN." ;
                }

                // The connection is closed here on the normal path; the catch closes it only when
                // it is still open.
                l_oCommandADO = null;
                l_oConnection.Close();
                l_oConnection = null;
            }
            catch (Exception l_e)
            {
                // Any exception sets error 62 with its message, and fields already filled, such as
                // file, stay in the reply.
                l_oDataRep.error.number = 62;
                l_oDataRep.error.description = l_e.Message;
                if (Debug)
                {
                    Console.WriteLine("FollowTrnCrtl error : HResult = [" + l_e.HResult + "] ,Message = [" + l_e.Message + "], StackTrace = [" + l_e.StackTrace + "]");
                }
                if (l_oConnection != null)
                {
                    if (l_oConnection.State == (int)ObjectStateEnum.adStateOpen)
                        l_oConnection.Close();
                }
            }

            // Cleanup runs after both the normal path and the catch. The file may not exist if the
            // failure came before it was written, and it is kept when Debug or KeepTmpFile is set.
            if (l_sFile != "" && File.Exists(l_sFile))
            {
                if (!Debug)
                {
                    if (!KeepTmpFile)
                    {
                        File.Delete(l_sFile);
                    }
                }
            }

            return l_oDataRep;
        }

        #endregion
    }
}
