/*
 * Serves the operations that manage payment-security control jobs kept in the DTSAFJOB table:
 * listing them, returning a job's stored request flow or its provider response flow, deleting jobs
 * and relaunching failed ones. Each public operation first checks one right of m_oLoggedUser. On
 * refusal it returns that right's constant as the error number; otherwise it runs inside a try
 * whose catch stores a method-specific number and the exception message in the reply. The
 * ADODB-based operations open a connection from m_oLoggedUser.ActiveConnection and read its DBMS
 * name to choose between a "Microsoft" form (NOLOCK hint, database type 1) and the other form
 * (type 2), and they pass that type to CTRLPAY. m_OriginRights and m_CheckOrigin build and enforce
 * a SQL restriction on VPNAME values for a widget profile.
 */
using System;
using System.Linq;
using DTSPAYMENT;
using DevTrends.WCFDataAnnotations;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Web.Script.Serialization;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        /// <summary>
        /// Returns one page of jobs from HISTORY.PaySecJobList. The reply always carries an Erreur
        /// object, left untouched on success, so callers test error.number instead of checking for
        /// null.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT", false)]
        public PaySecJobListRep PaySecJobList(PaySecJobListReq p_oDataReq)
        {
            if (Debug) { Console.WriteLine("PaySecJobList method has been called"); }

            PaySecJobListRep l_oPaySecJobListRep = new PaySecJobListRep();
            l_oPaySecJobListRep.error = new Erreur();

            try
            {
                // The permission test runs before any database object is built, so a refused
                // caller causes no database access.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_LIST_CHECKJOB_))
                {
                    l_oPaySecJobListRep.error.number = _RIGHT_MON_LIST_CHECKJOB_;
                    l_oPaySecJobListRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oPaySecJobListRep;
                }

                HISTORY l_oHISTORY = new HISTORY();
                // HISTORY gets 2 for Oracle and 1 otherwise; unlike the ADODB methods below, this
                // choice comes from IsOracleConnection and not from the DBMS name.
                if (m_oLoggedUser.IsOracleConnection())
                    l_oHISTORY.DsnFiType = 2;
                else
                    l_oHISTORY.DsnFiType = 1;
                l_oHISTORY.DsnFi = m_oLoggedUser.ActiveConnection;

                PaySecJobListParams l_oParam = new PaySecJobListParams();
                // The client column "status" is renamed to the JOBSTATUS database column; any
                // other value is passed to HISTORY unchanged, so "idjob" stays "idjob".
                l_oParam.sortedcolumn = p_oDataReq.sortedColumn == "status"? "JOBSTATUS" : p_oDataReq.sortedColumn;
                l_oParam.sortorder = p_oDataReq.sortOrder;
                l_oParam.pagesize = p_oDataReq.pageSize;
                l_oParam.currentpage = p_oDataReq.currentPage;
                // A filter object is always created, so HISTORY receives a non-null filter even
                // when the request has none; its fields then keep their defaults.
                l_oParam.filter = new PaySecJobListFilter();

                if (p_oDataReq.filter != null)
                {
                    l_oParam.filter.idjob = p_oDataReq.filter.idjob;
                    l_oParam.filter.statusjob = p_oDataReq.filter.statusjob;
                    l_oParam.filter.periodjob = p_oDataReq.filter.periodjob;
                    l_oParam.filter.ctrlmodel = p_oDataReq.filter.ctrlmodel;
                    l_oParam.filter.provider = p_oDataReq.filter.provider;
                }

                // totalRecords is filled by reference with the count HISTORY reports, which is
                // separate from the page of rows returned.
                l_oPaySecJobListRep.paysecjoblist = l_oHISTORY.PaySecJobList(l_oParam, ref l_oPaySecJobListRep.totalRecords);
            }
            catch (Exception e)
            {
                // Any failure, including a null request, is reported as error 15 with the
                // exception text.
                l_oPaySecJobListRep.error.number = 15;
                l_oPaySecJobListRep.error.description = e.Message;
                if (Debug)
                    Console.WriteLine("PaySecJobList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }

            return l_oPaySecJobListRep;
        }

        /// <summary>
        /// Returns the file field of the JSON request stored for one job, as stored. Errors: 25 for
        /// an unknown id, 27 when REQUEST is null, 26 when the file field is empty or whitespace,
        /// 24 for any exception.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT", false)]
        public PaySecJsonFlowRequestRep PaySecJsonFlowRequest(PaySecJsonFlowRequestReq p_oDataReq)
        {
            if (Debug) { Console.WriteLine("PaySecJsonFlowRequest method has been called"); }

            ADODB.Connection l_oConn = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();
            object l_oRecordsAffected = System.Type.Missing;

            PaySecJsonFlowRequestRep l_oPaySecJsonFlowRequestRep = new PaySecJsonFlowRequestRep();
            l_oPaySecJsonFlowRequestRep.error = new Erreur();

            // Stays empty unless the DBMS name starts with "Microsoft" (case ignored); in that
            // case the query gets a WITH (NOLOCK) table hint.
            string l_sNoLock = "";

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_DOWNLOADREQ_CHECKJOB_))
                {
                    l_oPaySecJsonFlowRequestRep.error.number = _RIGHT_MON_DOWNLOADREQ_CHECKJOB_;
                    l_oPaySecJsonFlowRequestRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oPaySecJsonFlowRequestRep;
                }

                l_oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                if (l_oConn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                    l_sNoLock = "WITH (NOLOCK)";

                l_oCmd.ActiveConnection = l_oConn;

                string l_sSQL = "";

                l_sSQL = $"SELECT REQUEST FROM DTSAFJOB {l_sNoLock}  WHERE DTSAFJOB.IDJOB = ?";
                l_oCmd.CommandText = l_sSQL;
                // The job id is bound as a 50-character adChar parameter, not concatenated into
                // the SQL text.
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.paysecidjob));
                l_oRs = l_oCmd.Execute(out l_oRecordsAffected);
                // Removing the parameter after execution leaves the command's parameter collection
                // empty again.
                l_oCmd.Parameters.Delete(0);

                if (!l_oRs.EOF)
                {
                    // The cast to object makes this a reference comparison with DBNull.Value,
                    // which is how a SQL NULL column is recognised.
                    if ((object)l_oRs["REQUEST"] == DBNull.Value)
                    {
                        l_oPaySecJsonFlowRequestRep.error.number = 27;
                        l_oPaySecJsonFlowRequestRep.error.description = "NO REQUEST FOR THIS IDJOB.";
                    }
                    else
                    {
                        JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                        // The serializer's default length limit would reject large stored
                        // requests, so it is raised to the maximum.
                        jsonSerializer.MaxJsonLength = Int32.MaxValue;
                        PayRequest l_oReq = jsonSerializer.Deserialize<PayRequest>((string)l_oRs["REQUEST"]);

                        if (System.String.IsNullOrWhiteSpace(l_oReq.file))
                        {
                            l_oPaySecJsonFlowRequestRep.error.number = 26;
                            l_oPaySecJsonFlowRequestRep.error.description = "NO JSON FLOW FOR THIS IDJOB.";
                        }
                        else
                        {
                            l_oPaySecJsonFlowRequestRep.idjob = p_oDataReq.paysecidjob;
                            // The file string goes back exactly as stored; no Base64 or zip step
                            // is applied here, unlike the response flow.
                            l_oPaySecJsonFlowRequestRep.jsonflowreq = l_oReq.file;
                        }
                    }
                }
                else
                {
                    l_oPaySecJsonFlowRequestRep.error.number = 25;
                    l_oPaySecJsonFlowRequestRep.error.description = "IDJOB IS UNKNOWN.";
                }
                // The recordset is closed on every path that reaches here; the connection itself
                // is closed in finally.
                l_oRs.Close();
                l_oRs = null;
            }
            catch (Exception e)
            {
                l_oPaySecJsonFlowRequestRep.error.number = 24;
                l_oPaySecJsonFlowRequestRep.error.description = e.Message;
                if (Debug)
                    Console.WriteLine("PaySecJsonFlowRequest error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // close connection
                if (l_oConn != null && l_oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oConn.Close();
                }
            }
            return l_oPaySecJsonFlowRequestRep;
        }

        /// <summary>
        /// Finds the provider of a job and, for TRUSTPAIR, gets the response flow from
        /// CTRLPAY.ResponseFlowByTrustpair. It returns that flow zipped and Base64-encoded. Errors:
        /// 30 for an unknown id, 31 when there is no content, 29 for any exception.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT", false)]
        public PaySecJsonFlowResponseRep PaySecJsonFlowResponse(PaySecJsonFlowResponseReq p_oDataReq)
        {
            if (Debug) { Console.WriteLine("PaySecJsonFlowResponse method has been called"); }

            ADODB.Connection l_oConn = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();
            object l_oRecordsAffected = System.Type.Missing;

            PaySecJsonFlowResponseRep l_oPaySecJsonFlowResponseRep = new PaySecJsonFlowResponseRep();
            l_oPaySecJsonFlowResponseRep.error = new Erreur();

            string l_sNoLock = "";
            // Starts at 2 and becomes 1 when the DBMS name starts with "Microsoft"; CTRLPAY
            // receives it as DsnFiType.
            short l_iDatabaseType = 2;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_DOWNLOADREP_CHECKJOB_))
                {
                    l_oPaySecJsonFlowResponseRep.error.number = _RIGHT_MON_DOWNLOADREP_CHECKJOB_;
                    l_oPaySecJsonFlowResponseRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oPaySecJsonFlowResponseRep;
                }

                l_oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                if (l_oConn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                    l_iDatabaseType = 1;
                    l_sNoLock = "WITH (NOLOCK)";
                }

                l_oCmd.ActiveConnection = l_oConn;

                string l_sSQL = "";
                string l_sProvider = "";

                l_sSQL = $"SELECT PROVIDER FROM DTSAFJOB {l_sNoLock}  WHERE DTSAFJOB.IDJOB = ?";
                l_oCmd.CommandText = l_sSQL;
                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.paysecidjob));
                l_oRs = l_oCmd.Execute(out l_oRecordsAffected);
                l_oCmd.Parameters.Delete(0);

                if (!l_oRs.EOF)
                {
                    // Trailing spaces are stripped so that a padded value still equals "TRUSTPAIR"
                    // in the test below.
                    l_sProvider = ((string)l_oRs["PROVIDER"]).TrimEnd();
                }
                else
                {
                    l_oPaySecJsonFlowResponseRep.error.number = 30;
                    l_oPaySecJsonFlowResponseRep.error.description = "IDJOB IS UNKNOWN.";
                }
                l_oRs.Close();
                l_oRs = null;

                string l_sFileContent = "";
                // TRUSTPAIR is the only provider with a response source here; any other provider
                // leaves the content empty and ends in error 31.
                if (l_sProvider == "TRUSTPAIR")
                {
                    l_sFileContent = new CTRLPAY() { DsnFiType = l_iDatabaseType, DsnFi = m_oLoggedUser.ActiveConnection, DebugMode = Debug }.ResponseFlowByTrustpair(p_oDataReq.paysecidjob);
                }

                if (System.String.IsNullOrWhiteSpace(l_sFileContent))
                {
                    l_oPaySecJsonFlowResponseRep.error.number = 31;
                    l_oPaySecJsonFlowResponseRep.error.description = "NO JSON FLOW FOR THIS IDJOB.";
                }
                else
                {
                    l_oPaySecJsonFlowResponseRep.idjob = p_oDataReq.paysecidjob;
                    // The client must Base64-decode and then unzip this value to read the flow
                    // text produced by JsonHelpers.Zip.
                    l_oPaySecJsonFlowResponseRep.jsonflowrep = System.Convert.ToBase64String(JsonHelpers.Zip(l_sFileContent));
                }
            }
            catch (Exception e)
            {
                l_oPaySecJsonFlowResponseRep.error.number = 29;
                l_oPaySecJsonFlowResponseRep.error.description = e.Message;
                if (Debug)
                    Console.WriteLine("PaySecJsonFlowResponse error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // close connection
                if (l_oConn != null && l_oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oConn.Close();
                }
            }
            return l_oPaySecJsonFlowResponseRep;
        }
        /// <summary>
        /// Deletes every listed job through CTRLPAY.DeleteAfJob. The connection is opened only to
        /// learn the DBMS type passed to CTRLPAY. Any failure is error 20.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT", false)]
        public PaySecJobDeleteRep PaySecJobDelete(PaySecJobDeleteReq p_oDataReq)
        {
            if (Debug) { Console.WriteLine("PaySecJobDelete method has been called"); }

            PaySecJobDeleteRep l_oPaySecJobDeleteRep = new PaySecJobDeleteRep();
            l_oPaySecJobDeleteRep.error = new Erreur();

            ADODB.Connection l_oConn = new ADODB.Connection();
            short l_iDatabaseType = 2;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_DELETE_CHECKJOB_))
                {
                    l_oPaySecJobDeleteRep.error.number = _RIGHT_MON_DELETE_CHECKJOB_;
                    l_oPaySecJobDeleteRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oPaySecJobDeleteRep;
                }

                l_oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                if (l_oConn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                    l_iDatabaseType = 1;

                // Ids are quoted and joined into one SQL list, with single quotes doubled:
                // ["A1","O'B"] becomes 'A1','O''B'. A null id becomes '' because string.Join
                // treats null as empty. A null list throws and is reported as error 20.
                new CTRLPAY() { DsnFiType = l_iDatabaseType, DsnFi = m_oLoggedUser.ActiveConnection, DebugMode = Debug }.DeleteAfJob($"'{string.Join("','", p_oDataReq.payseclistidjob.Select(l_sId => l_sId?.Replace("'", "''")))}'");
            }
            catch (Exception e)
            {
                l_oPaySecJobDeleteRep.error.number = 20;
                l_oPaySecJobDeleteRep.error.description = e.Message;
                if (Debug)
                    Console.WriteLine("PaySecJobDelete error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // close connection
                if (l_oConn != null && l_oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oConn.Close();
                }
            }
            return l_oPaySecJobDeleteRep;
        }
        /// <summary>
        /// Posts a job whose status is 3 to its provider again. idjob is echoed in the reply before
        /// any check. Errors: 63 for an unknown id, 64 for a wrong status, 21 for failures outside
        /// the re-post. Failures during the re-post do not reach the reply's error; they are
        /// written to JOBERROR instead.
        /// </summary>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT", false)]
        public PaySecJobRelaunchRep PaySecJobRelaunch(PaySecJobRelaunchReq p_oDataReq)
        {
            if (Debug) { Console.WriteLine("PaySecJobRelaunch method has been called"); }

            PaySecJobRelaunchRep l_oPaySecJobRelaunchRep = new PaySecJobRelaunchRep();
            l_oPaySecJobRelaunchRep.error = new Erreur();
            l_oPaySecJobRelaunchRep.idjob = p_oDataReq.paysecidjob;
            ADODB.Connection l_oConn = new ADODB.Connection();
            ADODB.Command l_oCmd = new ADODB.Command();
            ADODB.Recordset l_oRs = new ADODB.Recordset();
            object l_oRecordsAffected = System.Type.Missing;

            string l_sNoLock = "";
            short l_iDatabaseType = 2;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_RELAUNCH_CHECKJOB_))
                {
                    l_oPaySecJobRelaunchRep.error.number = _RIGHT_MON_RELAUNCH_CHECKJOB_;
                    l_oPaySecJobRelaunchRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oPaySecJobRelaunchRep;
                }

                l_oConn.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                if (l_oConn.Properties["DBMS Name"].Value.StartsWith("Microsoft", true, null))
                {
                    l_sNoLock = "WITH (NOLOCK)";
                    l_iDatabaseType = 1;
                }

                l_oCmd.ActiveConnection = l_oConn;

                string l_sSQL = "";

                l_sSQL = $"SELECT IDJOB,REQUEST,VPNAME,PROVIDER,JOBSTATUS FROM DTSAFJOB {l_sNoLock} WHERE DTSAFJOB.IDJOB = ?";
                l_oCmd.CommandText = l_sSQL;

                l_oCmd.Parameters.Append(l_oCmd.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_oDataReq.paysecidjob));
                l_oRs = l_oCmd.Execute(out l_oRecordsAffected);
                l_oCmd.Parameters.Delete(0);

                if (!l_oRs.EOF)
                {
                    // The four columns are copied into locals before the recordset is closed,
                    // because the command is reused for updates afterwards.
                    int l_iJobstatus = (int)l_oRs["JOBSTATUS"];
                    string l_sProvider = ((string)l_oRs["PROVIDER"]).TrimEnd();
                    string l_sVPname = ((string)l_oRs["VPNAME"]).TrimEnd();
                    string l_sRequest = (string)l_oRs["REQUEST"];

                    l_oRs.Close();
                    l_oRs = null;

                    // Status 3 is the only status that can be relaunched. A failed attempt sets it
                    // back to 3 below, and a successful one sets 2.
                    if (l_iJobstatus != 3)
                    {
                        l_oPaySecJobRelaunchRep.error.number = 64;
                        l_oPaySecJobRelaunchRep.error.description = "YOU CAN ONLY RELAUNCH JOB THAT IS ON ERROR.";
                    }
                    else
                    {
                        try
                        {
                            CTRLPAY l_oCtrlPay = new CTRLPAY();

                            JavaScriptSerializer jsonSerializer = new JavaScriptSerializer();
                            jsonSerializer.MaxJsonLength = int.MaxValue;
                            PayPostTrnToCtrlReq l_oReq = jsonSerializer.Deserialize<PayPostTrnToCtrlReq>(l_sRequest);

                            // The stored file field is Base64-decoded and passed, with the job id
                            // and "relaunch", to JsonHelpers.UnzipInFile. The path it returns is
                            // the input posted below and deleted afterwards.
                            var content_bytes = System.Convert.FromBase64String(l_oReq.file);
                            string l_sFileInputFullName = JsonHelpers.UnzipInFile(content_bytes, p_oDataReq.paysecidjob, "relaunch", true);

                            l_oCtrlPay.EntityName = l_oReq.origin;
                            l_oCtrlPay.DsnFiType = l_iDatabaseType;
                            l_oCtrlPay.DsnFi = m_oLoggedUser.ActiveConnection;
                            l_oCtrlPay.UserName = m_oLoggedUser.Code;
                            l_oCtrlPay.DebugMode = Debug;

                            if (l_sProvider == "TRUSTPAIR")
                            {
                                string l_sMode = "";
                                string l_sBearerToken = "";
                                // The mode is looked up first under origin_workgroup, then under
                                // origin_DEFAULT. For origin "ORG1" and workgroup "WG1" it tries
                                // "ORG1_WG1", then "ORG1_DEFAULT". If neither key exists, the
                                // exception is caught by the inner catch and stored as the job's
                                // error.
                                if (HashTrustpairMode.ContainsKey(l_oReq.origin + "_" + m_oLoggedUser.Workgroup))
                                    l_sMode = HashTrustpairMode[l_oReq.origin + "_" + m_oLoggedUser.Workgroup].ToString();
                                else if (HashTrustpairMode.ContainsKey(l_oReq.origin + "_DEFAULT"))
                                    l_sMode = HashTrustpairMode[l_oReq.origin + "_DEFAULT"].ToString();
                                else
                                    throw new Exception("Mode not found [" + l_oReq.origin + "_DEFAULT" + "] or [" + l_oReq.origin + "_" + m_oLoggedUser.Workgroup + "]");

                                // The bearer token follows the same two-key fallback as the mode,
                                // and a missing token also becomes a stored job error.
                                if (HashTrustpairBearerToken.ContainsKey(l_oReq.origin + "_" + m_oLoggedUser.Workgroup))
                                    l_sBearerToken = HashTrustpairBearerToken[l_oReq.origin + "_" + m_oLoggedUser.Workgroup].ToString();
                                else if (HashTrustpairBearerToken.ContainsKey(l_oReq.origin + "_DEFAULT"))
                                    l_sBearerToken = HashTrustpairBearerToken[l_oReq.origin + "_DEFAULT"].ToString();
                                else
                                    throw new Exception("Bearer Token not found [" + l_oReq.origin + "_DEFAULT" + "] or [" + l_oReq.origin + "_" + m_oLoggedUser.Workgroup + "]");

                                l_oCtrlPay.PostValidPayByTrustpair(l_sMode, l_sBearerToken, l_sFileInputFullName, p_oDataReq.paysecidjob);
                            }
                            else
                            {
                                // Any provider other than TRUSTPAIR throws, so that job is marked
                                // as failed again with this message.
                                throw new Exception("Unknown provider [" + l_sProvider + "]");
                            }

                            // This is reached only when the post did not throw. It sets status 2
                            // and clears JOBERROR. The id is inlined with its quotes doubled
                            // rather than bound as a parameter.
                            l_oCmd.CommandText = $"UPDATE DTSAFJOB SET JOBSTATUS = 2, JOBERROR = NULL WHERE IDJOB = '{p_oDataReq.paysecidjob?.Replace("'", "''")}'";
                            l_oCmd.Execute(out l_oRecordsAffected, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                            // The unzipped input file is kept on disk when Debug is on, and
                            // deleted otherwise.
                            if (!Debug && System.IO.File.Exists(l_sFileInputFullName))
                                System.IO.File.Delete(l_sFileInputFullName);
                        }
                        catch (Exception e)
                        {
                            // The failure is recorded with status 3, so the job can be relaunched
                            // again. The message is bound as a long-text parameter prefixed with
                            // the local time. If this update itself throws, the outer catch
                            // reports error 21.
                            l_oCmd.CommandText = $"UPDATE DTSAFJOB SET JOBERROR = ?, JOBSTATUS = 3 WHERE IDJOB = '{p_oDataReq.paysecidjob?.Replace("'", "''")}'";
                            l_oCmd.Parameters.Append(l_oCmd.CreateParameter("JOBERROR", ADODB.DataTypeEnum.adLongVarChar, ADODB.ParameterDirectionEnum.adParamInput, int.MaxValue, "ERROR RELAUNCH [" + DateTime.Now.ToString() + "] :" + e.Message));
                            l_oCmd.Execute(out l_oRecordsAffected, Options: (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                            l_oCmd.Parameters.Delete(0);
                        }
                    }
                }
                else
                {
                    l_oRs.Close();
                    l_oRs = null;
                    l_oPaySecJobRelaunchRep.error.number = 63;
                    l_oPaySecJobRelaunchRep.error.description = "IDJOB IS UNKNOWN.";
                }
                // On the normal path the connection is closed and nulled here, so finally finds it
                // null; on the exception path finally closes it instead.
                l_oCmd = null;
                l_oConn.Close();
                l_oConn = null;

            }
            catch (Exception e)
            {
                l_oPaySecJobRelaunchRep.error.number = 21;
                l_oPaySecJobRelaunchRep.error.description = e.Message;
                if (Debug)
                    Console.WriteLine("PaySecJobRelaunch error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // close connection
                if (l_oConn != null && l_oConn.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    l_oConn.Close();
                }
            }
            return l_oPaySecJobRelaunchRep;
        }

        /// <summary>
        /// Builds a predicate suffix for a VPNAME column, padded with spaces so it can follow the
        /// column name. For "SELFWORKING" it excludes the origins linked to any of the user's
        /// profiles in UM_PROFILES_ORIGIN. For example, profiles P1 and P'2 give " NOT IN (...
        /// PROFILE_CODE IN (N'P1',N'P''2')) ". Any other value restricts VPNAME to that value: "X"
        /// gives " IN ('X') ", and null gives " IN ('') ".
        /// </summary>
        public string m_OriginRights(string p_sWidgetprofile)
        {
            string l_sResult = "";
            if (p_sWidgetprofile == "SELFWORKING")
            {
                string l_sTEMP = "";
                int l_iCount = m_oLoggedUser.Profiles.Count;

                for (int i = 0; i < l_iCount; i++)
                {
                    if (i != 0)
                        l_sTEMP += ",";

                    l_sTEMP += "N'" + m_oLoggedUser.Profiles[i].Code?.Replace("'", "''") + "'";
                }
                // With no profiles, IN (N'') is used so that the subquery is still valid SQL.
                l_sResult = $" NOT IN (SELECT VPNAME FROM UM_PROFILES_ORIGIN WHERE PROFILE_CODE IN ({(l_iCount == 0 ? "N''" : l_sTEMP)})) ";
            }
            else
            {
                l_sResult = " IN ('" + p_sWidgetprofile?.Replace("'", "''") + "') ";
            }
            return l_sResult;
        }

        /// <summary>
        /// Throws "Data permission error" unless DTSPAYPARTIES has a row with TYPE_PARTENAIRE 1000
        /// whose VPNAME equals p_origin and also passes the m_OriginRights predicate. It returns
        /// nothing on success. It uses the caller's connection and does not close it. A null
        /// p_origin throws before the query, because Replace is called on it directly.
        /// </summary>
        public void m_CheckOrigin(string p_sWidgetprofile, ADODB.Connection p_oConn, string p_origin)
        {
            ADODB._Command l_oCmd = new ADODB.Command();
            ADODB._Recordset l_oRs = new ADODB.Recordset();
            l_oCmd.ActiveConnection = p_oConn;
            // The origin is inlined as an N'' literal with its single quotes doubled.
            l_oCmd.CommandText = $"SELECT VPNAME FROM DTSPAYPARTIES WHERE TYPE_PARTENAIRE = 1000 AND VPNAME = N'{p_origin.Replace("'", "''")}' "
                                    + $"AND VPNAME {m_OriginRights(p_sWidgetprofile)} ";
            object l_RecordsAffected;
            l_oRs = l_oCmd.Execute(out l_RecordsAffected);

            // Only the presence of a row matters; the returned VPNAME value is not read.
            if(l_oRs.EOF)
            {
                throw new Exception("Data permission error");
            }
        }


    }
}
