/*
 * Registers a payment transaction file as a pending control job and returns the job id. The
 * caller's right is checked first. The request fields are then checked, with different rules
 * depending on the mode. Any base64 payload is unpacked to a temp file, and a JSON file gets a
 * line-by-line count check of its braces and key fields. The serialized request is then inserted
 * into DTSAFJOB with status 0, and the workgroup's event in ShutdownPayEventTask3 is signalled
 * when one is registered. Failures come back in response.error instead of being thrown to the
 * caller.
 */
using System;
using System.Data;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Web.Script.Serialization;
using System.IO;
using System.IO.Compression;
using UMAPILib;
using System.Security.Cryptography;
using System.Web.Configuration;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using DevTrends.WCFDataAnnotations;
using DORTAREN;
using XRTLogin;
using System.Text;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public PayPostTrnToCtrlRep PayPostTrnToCtrl(PayPostTrnToCtrlReq p_oDataReq)
        {
            if (Debug)
                Console.WriteLine("PayPostTrnToCtrl method has been called");

            string strTempDir = "";
            string strTmpFile = "";
            var guid = Guid.NewGuid();
            string strIDJOB = guid.ToString().ToUpper();
            PayPostTrnToCtrlRep response = new PayPostTrnToCtrlRep();
            response.error = new Erreur();
            ADODB.Connection cnHelios = new ADODB.Connection();
            ADODB.Command cmChckWrk = new ADODB.Command();
                
            object objRet = Type.Missing;

            try
            {
                // Check permission
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_SEC_VALIDJOB_))
                {
                    // A permission failure returns before any file or database work, with idjob
                    // left unset.
                    response.error.number = _RIGHT_SEC_VALIDJOB_;
                    response.error.description = _PERMISSION_ERROR_MSG_;
                    return response;
                }

                // Check request data
                if (string.IsNullOrWhiteSpace(p_oDataReq.file) && string.IsNullOrWhiteSpace(p_oDataReq.fileid))
                {
                    // Either file or fileid is enough to pass this check; a request with only
                    // fileid skips the unzip and the JSON check below.
                    response.error.number = 54;
                    response.error.description = "No data to control.";
                    return response;
                }
                else
                {
                    // Mode "0" needs a rule. Any other mode value, including null, needs a
                    // provider instead.
                    if (p_oDataReq.mode == "0")
                    {
                        if (string.IsNullOrEmpty(p_oDataReq.rule))
                        {
                            response.error.number = 51;
                            response.error.description = "Rule is empty.";
                            return response;
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(p_oDataReq.provider))
                        {
                            response.error.number = 52;
                            response.error.description = "Provider is empty.";
                            return response;
                        }

                        if (p_oDataReq.provider != "0" && p_oDataReq.provider != "1" && p_oDataReq.provider != "100") 
                        {
                            response.error.number = 53;
                            response.error.description = "Provider not supported.";
                            return response;
                        }
                    }
                }

                // Get file
                if (!string.IsNullOrWhiteSpace(p_oDataReq.file))
                    strTmpFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oDataReq.file), strIDJOB, "post", false);

                // Verify JSON File
                if (p_oDataReq.format == "JSON" && strTmpFile != "")
                {
                    // The buffer size only affects the StreamReader; the file is still scanned one
                    // line at a time.
                    int bufferSize = 512;
                    int nCountOB = 0; 
                    int nCountCB = 0; 
                    int nCountTrType = 0; 
                    int nCountTrTypeValid = 0;
                    int nCountDbtrAcctType = 0;
                    int nCountDbtrAcctTypeValid = 0;
                    int nCountCdtrAcctType = 0;
                    int nCountCdtrAcctTypeValid = 0;
                    using (FileStream fileStream = File.OpenRead(strTmpFile))
                    using (StreamReader streamReader = new StreamReader(fileStream, System.Text.Encoding.UTF8, true, bufferSize)) 
                    {
                        string line;
                        while ((line = streamReader.ReadLine()) != null)
                        {
                            // Each call updates the counter passed by ref for this line and
                            // pattern; the four valid-value patterns look for the key, a colon and
                            // an accepted quoted value.
                            m_SearchPattern(ref nCountOB, line, "{");
                            m_SearchPattern(ref nCountCB, line, "}");
                            m_SearchPattern(ref nCountTrType, line, "\"TransactionType\"");
                            m_SearchPattern(ref nCountTrTypeValid, line, "(\"TransactionType\")(\\s*:\\s*)(\"TREA\"|\"SUPP\")");
                            m_SearchPattern(ref nCountDbtrAcctType, line, "\"DebtorAcctType\"");
                            m_SearchPattern(ref nCountDbtrAcctTypeValid, line, "(\"DebtorAcctType\")(\\s*:\\s*)(\"0\"|\"1\"|\"2\")");
                            m_SearchPattern(ref nCountCdtrAcctType, line, "\"CreditorAcctType\"");
                            m_SearchPattern(ref nCountCdtrAcctTypeValid, line, "(\"CreditorAcctType\")(\\s*:\\s*)(\"0\"|\"1\"|\"2\")");
                        }
                    }
                    // The file is rejected if a tracked key never appears, or if its count differs
                    // from the count with an accepted value. For example, 3 "TransactionType" keys
                    // with only 2 matching TREA or SUPP fail, and so do 4 opening against 3
                    // closing braces. A key whose value sits on the next line does not match its
                    // valid pattern.
                    if (nCountOB == 0 || nCountCB == 0 || nCountOB != nCountCB ||
                        nCountTrType == 0 || nCountTrTypeValid == 0 || nCountTrType != nCountTrTypeValid ||
                        nCountDbtrAcctType == 0 || nCountDbtrAcctTypeValid == 0 || nCountDbtrAcctType != nCountDbtrAcctTypeValid ||
                        nCountCdtrAcctType == 0 || nCountCdtrAcctTypeValid == 0 || nCountCdtrAcctType != nCountCdtrAcctTypeValid)
                    {
                        // This is thrown rather than returned, so the catch reports it as error 50
                        // with this message.
                        throw new ApplicationException("One not validated JSON file was supplied.");                    
                    }
                }

                // Origin is checked only after the file work; it is stored as VPNAME.
                if (string.IsNullOrWhiteSpace(p_oDataReq.origin))
                    throw new ApplicationException("Bad origin application was supplied.");

                // Setting idjob this late means the early returns never expose an id; the catch
                // clears it again on failure.
                response.idjob = strIDJOB;

                // Open SQL Connection 
                cnHelios.Open(m_oLoggedUser.ActiveConnection, "", "", -1); 
                cmChckWrk.ActiveConnection = cnHelios;

                // Add Job in DTSAFJOB table
                JavaScriptSerializer js = new JavaScriptSerializer() { MaxJsonLength = Int32.MaxValue };
                string json = js.Serialize(p_oDataReq);

                // The new row starts with JOBSTATUS 0 and the server's current time. The ?
                // placeholders are positional, so the Append order below must follow the column
                // list.
                cmChckWrk.CommandText = "INSERT INTO DTSAFJOB (IDJOB,JOBSTATUS,DATECREA,REQUEST,WORKGROUP,VPNAME,PROVIDER,CTRLTYPE) VALUES (?,0,{fn now()},?,?,?,?,?)";

                cmChckWrk.Parameters.Append(cmChckWrk.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, response.idjob));
                cmChckWrk.Parameters.Append(cmChckWrk.CreateParameter("REQUEST", ADODB.DataTypeEnum.adLongVarChar, ADODB.ParameterDirectionEnum.adParamInput, Int32.MaxValue, json));
                cmChckWrk.Parameters.Append(cmChckWrk.CreateParameter("WORKGROUP", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, m_strWebWorkgroup));
                cmChckWrk.Parameters.Append(cmChckWrk.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_oDataReq.origin));
                // "0" maps to TRUSTPAIR and "1" to SisId; any other value maps to SAGE. In mode
                // "0" the provider is never validated, so a missing or unknown provider is stored
                // as SAGE.
                cmChckWrk.Parameters.Append(cmChckWrk.CreateParameter("PROVIDER", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, (p_oDataReq.provider == "0") ? "TRUSTPAIR" : (p_oDataReq.provider == "1") ? "SisId" : "SAGE"));
                cmChckWrk.Parameters.Append(cmChckWrk.CreateParameter("CTRLTYPE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, "TRANSACTION"));

                object objParams = Type.Missing;
                // adExecuteNoRecords tells ADO that the INSERT returns no rows.
                cmChckWrk.Execute(out objRet, ref objParams, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                cmChckWrk = null;
                cnHelios.Close();
                cnHelios = null;

                // The dictionary is keyed by m_oLoggedUser.Workgroup, while the row stores
                // m_strWebWorkgroup. If no event is registered for that key, the job row is still
                // written but nothing is signalled.
                if (ShutdownPayEventTask3 != null && ShutdownPayEventTask3.ContainsKey(m_oLoggedUser.Workgroup))
                {
                    ShutdownPayEventTask3[m_oLoggedUser.Workgroup].Set();
                }

            }
            catch (Exception e)
            {
                // Every failure after the early checks ends up here as error 50, including a JSON
                // rejection, a bad origin, a base64 or unzip error and a database error.
                response.idjob = "";
                response.error.number = 50;
                response.error.description = e.Message;

                if (Debug)
                    Console.WriteLine("PayPostTrnToCtrl error : HResult = [" + e.HResult.ToString() + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");

                // Closing is guarded by the state check because an exception can come before the
                // connection opens or after it has been closed and set to null.
                if (cnHelios != null && cnHelios.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                    cnHelios.Close(); 
            }
            finally
            {
                // The temp file is kept when Debug or KeepTmpFile is set; otherwise it is deleted
                // whether or not the call succeeded.
                if (strTmpFile != "" && File.Exists(strTmpFile))
                {
                    if (!Debug && !KeepTmpFile)
                        File.Delete(strTmpFile);
                }
            }

            return response;
        }
    }
}
