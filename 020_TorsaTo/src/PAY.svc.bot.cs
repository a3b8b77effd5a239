/*
 * Adds four payment file operations to the partial PAY service: ending a linked file's workflow,
 * modifying or resetting data in a file, and adding a new file to a workflow. Each operation
 * builds a reply holding an Erreur and checks a right on m_oLoggedUser. It then sets up a
 * MANAGEFILE or BankFile object from the logged user's connection and code and calls it.
 * Exceptions are caught and copied into the reply's error fields rather than passed to the caller.
 * Adding a file goes further: it unzips the base64 upload into a temporary file and reads the
 * workflow's settings from the database. It then checks the workgroup, creates a bank job,
 * archives a copy and signals the per-workgroup event so the watcher picks the file up.
 */
using ADODB;
using DevTrends.WCFDataAnnotations;
using SELLATOR;
using DTSPAYMENT;
using TorsaTo;
using SwaggerWcf.Attributes;
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UMAPILib;
using static UMAPILib.UmapiEnums;
using XRTLogin;
using static TorsaTo.XRTSolutionServicesEventLogger;

namespace TorsaTo
{
    #region PAY
    public partial class PAY : IPAY
    {
        #region PayManageFileEndWorkFlowLinkFile
        /// <summary>
        /// Ends the workflow of the file identified by p_oReq.fileid, passing transport settings so
        /// the business object can hand the file on.
        /// </summary>
        [SwaggerWcfTag("DTS - PAYMENT")]
        public PayManageFileEndWorkFlowLinkFileRep PayManageFileEndWorkFlowLinkFile(PayManageFileEndWorkFlowLinkFileReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileEndWorkFlowLinkFile method has been called"); }

            // The error object is created before the try so that the early permission return and
            // the catch path can both fill it in.
            PayManageFileEndWorkFlowLinkFileRep l_oRep = new PayManageFileEndWorkFlowLinkFileRep();
            l_oRep.error = new Erreur();
            try
            {
                // check rights
                if (m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_MANAGEFILE_ENDWORKFLOW_) == false)
                {
                    // The right's own id becomes the error number, so a caller can tell which
                    // permission was missing.
                    l_oRep.error.number = _RIGHT_MANAGEFILE_ENDWORKFLOW_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }
                MANAGEFILE l_oBOManageFile = new MANAGEFILE();
                l_oBOManageFile.DebugMode = Debug;
                // DsnFiType selects the database flavour: 2 when the logged user's connection is
                // Oracle, 1 otherwise.
                if (m_oLoggedUser.IsOracleConnection()) l_oBOManageFile.DsnFiType = 2;
                else l_oBOManageFile.DsnFiType = 1;
                l_oBOManageFile.DsnFi = m_oLoggedUser.ActiveConnection;
                l_oBOManageFile.UserName = m_oLoggedUser.Code;
                l_oBOManageFile.HashSendFileCmd = PAY.HashSendFileCmd;
                l_oBOManageFile.TransportWorkgroup = m_dicWidgetInfo[m_oLoggedUser.Workgroup].TransportWorkgroup;
                // With no federated user, the transport user is an empty string.
                l_oBOManageFile.TransportUser = (m_oFederatedUser != null) ? m_oFederatedUser.Code : "";
                // The web session token is passed only when the logged user's workgroup equals the
                // transport workgroup, otherwise an empty token is sent.
                l_oBOManageFile.TransportToken = (m_oLoggedUser.Workgroup == l_oBOManageFile.TransportWorkgroup) ? m_strWebsession : "";
                l_oBOManageFile.EndWorkFlowLinkFile(p_oReq.fileid, m_oLoggedUser.Workgroup, AfBkfileRoot);
            }
            catch (Exception e)
            {
                // The exception's HResult is used as the error number, so failures here differ
                // from the permission case, which reports the right's id.
                l_oRep.error.number = e.HResult;
                l_oRep.error.description = e.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileEndWorkFlowLinkFile error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }

            return l_oRep;
        }
        #endregion

        #region PayManageFileModifData
        [SwaggerWcfTag("DTS - PAYMENT")]
        public PayManageFileModifDataRep PayManageFileModifData(PayManageFileModifDataReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileModifData method has been called"); }

            PayManageFileModifDataRep l_oRep = new PayManageFileModifDataRep();
            l_oRep.error = new Erreur();

            try
            {
                // check rights
                if (m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_MANAGEFILE_MODDATAFILE_) == false)
                {
                    l_oRep.error.number = _RIGHT_MANAGEFILE_MODDATAFILE_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }
                MANAGEFILE l_oBOManageFile = new MANAGEFILE();
                l_oBOManageFile.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection()) l_oBOManageFile.DsnFiType = 2;
                else l_oBOManageFile.DsnFiType = 1;
                l_oBOManageFile.DsnFi = m_oLoggedUser.ActiveConnection;
                l_oBOManageFile.UserName = m_oLoggedUser.Code;
                // Request values are passed through unchanged; validation of position, hpnum and
                // the data fields is left to ModifData.
                l_oBOManageFile.ModifData(p_oReq.fileid, p_oReq.pos, p_oReq.hpnum, p_oReq.dataurgt, p_oReq.datafees, p_oReq.datadateexec, p_oReq.dataecomotif);
            }
            catch (Exception e)
            {
                l_oRep.error.number = e.HResult;
                l_oRep.error.description = e.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileEndWorkFlowLinkFile error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            return l_oRep;

        }
        #endregion

        #region PayManageFileReinitData
        [SwaggerWcfTag("DTS - PAYMENT")]
        public PayManageFileReinitDataRep PayManageFileReinitData(PayManageFileReinitDataReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileReinitData method has been called"); }

            PayManageFileReinitDataRep l_oRep = new PayManageFileReinitDataRep();
            l_oRep.error = new Erreur();

            try
            {
                // check rights
                if (m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_MANAGEFILE_MODDATAFILE_) == false)
                {
                    l_oRep.error.number = _RIGHT_MANAGEFILE_MODDATAFILE_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }
                MANAGEFILE l_oBOManageFile = new MANAGEFILE();
                l_oBOManageFile.DebugMode = Debug;
                if (m_oLoggedUser.IsOracleConnection()) l_oBOManageFile.DsnFiType = 2;
                else l_oBOManageFile.DsnFiType = 1;
                l_oBOManageFile.DsnFi = m_oLoggedUser.ActiveConnection;
                l_oBOManageFile.UserName = m_oLoggedUser.Code;
                l_oBOManageFile.ReinitData(p_oReq.fileid, p_oReq.pos, p_oReq.hpnum);
            }
            catch (Exception e)
            {
                l_oRep.error.number = e.HResult;
                l_oRep.error.description = e.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileReinitData error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }

            return l_oRep;
        }
        #endregion

        #region PayManageFileAddFile
        [SwaggerWcfTag("DTS - PAYMENT")]
        public PayManageFileAddFileRep PayManageFileAddFile(PayManageFileAddFileReq p_oReq)
        {
            if (Debug == true) { Console.WriteLine("PayManageFileAddFile method has been called"); }

            // Stays empty until the upload is unzipped, and the finally block uses that to decide
            // whether a temporary file needs deleting.
            string l_strFile = "";
            System.Guid l_oGuid = Guid.NewGuid();
            string l_strUID = l_oGuid.ToString().ToUpper();
            string l_strFormatName = "";
            string l_strDirName = "";
            string l_strWorkgroup = "";
            // -1 marks "format amount type not read", and the check before insertion treats it
            // like a missing value.
            int l_intFmtAmount = -1;
            string l_strVirtPath = "";

            PayManageFileAddFileRep l_oPayManageFileAddFileRep = new PayManageFileAddFileRep();
            l_oPayManageFileAddFileRep.error = new Erreur();

            ADODB.Connection l_oDSNAf = new ADODB.Connection();
            Command l_oCommand = new Command();
            Recordset l_oRecordset = new ADODB.Recordset();
            // Type.Missing stands in for the optional records-affected argument that Execute
            // returns through its out parameter.
            Object l_oRecAffected = Type.Missing;
            try
            {
                // check rights
                if (m_oLoggedUser.IsAllowedTo((UmapiFunctionsEnum)_RIGHT_MANAGEFILE_ADDFILE_) == false)
                {
                    l_oPayManageFileAddFileRep.error.number = _RIGHT_MANAGEFILE_ADDFILE_;
                    l_oPayManageFileAddFileRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oPayManageFileAddFileRep;
                }

                // An invalid base64 string throws here and is reported by the outer catch as error
                // 2.
                l_strFile = JsonHelpers.UnzipInFile(Convert.FromBase64String(p_oReq.file), l_strUID, "paraph", false);
                // get the workflow format and virtual path

                l_oDSNAf.Open(m_oLoggedUser.ActiveConnection, "", "", -1);
                l_oCommand.ActiveConnection = l_oDSNAf;
                // A workflow is returned only if it is active and linked to at least one active
                // procedure, so a disabled workflow gives no row.
                l_oCommand.CommandText = "SELECT VPNAME,FMTFAMTYPE,FMTFORMAT,BASEFOLDER,WORKGROUP FROM DTSPAYWORKFLOW WHERE IDWF = ? AND IDWF IN (SELECT DTSPAYWORKFLOWPROC.IDWF FROM DTSPAYWORKFLOWPROC,DTSPAYPROC WHERE DTSPAYPROC.IDPROC = DTSPAYWORKFLOWPROC.IDPROC AND DTSPAYPROC.STATUS = 1) AND DTSPAYWORKFLOW.STATUS = 1";
                // The id is bound as a numeric parameter with precision 16 and scale 0, that is a
                // whole number of up to 16 digits.
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter("IDWF", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 0, p_oReq.idworkflow));
                l_oCommand.Parameters[0].NumericScale = 0;
                l_oCommand.Parameters[0].Precision = 16;
                l_oRecordset = l_oCommand.Execute(out l_oRecAffected);
                // Removing the parameter leaves the command with an empty parameter list.
                l_oCommand.Parameters.Delete("IDWF");
                // Only the first row is read; with no row the fields keep their defaults and the
                // request ends with error 1.
                if (l_oRecordset.EOF == false)
                {
                    l_strFormatName = (((object)l_oRecordset["FMTFORMAT"] == DBNull.Value) ? "" : ((string)l_oRecordset["FMTFORMAT"]));
                    l_strDirName = (((object)l_oRecordset["BASEFOLDER"] == DBNull.Value) ? "" : ((string)l_oRecordset["BASEFOLDER"]));
                    // The workgroup is trimmed and upper-cased before the comparison below, which
                    // is an exact string match against the logged user's workgroup.
                    l_strWorkgroup = (((object)l_oRecordset["WORKGROUP"] == DBNull.Value) ? "" : ((string)l_oRecordset["WORKGROUP"]).Trim().ToUpperInvariant());
                    l_intFmtAmount = (int)l_oRecordset["FMTFAMTYPE"];
                    l_strVirtPath = (((object)l_oRecordset["VPNAME"] == DBNull.Value) ? "" : ((string)l_oRecordset["VPNAME"]));
                }
                l_oRecordset.Close();
                l_oRecordset = null;
                // to be inserted
                if ((l_strFormatName != "") && (l_strDirName != "") && (l_strWorkgroup != "") && (l_intFmtAmount != -1) && (l_strVirtPath != ""))
                {
                    if (l_strWorkgroup != m_oLoggedUser.Workgroup)
                    {
                        l_oPayManageFileAddFileRep.error.number = 3;
                        l_oPayManageFileAddFileRep.error.description = "Incorrect workgroup [" + l_strWorkgroup + "].";
                    }
                    else
                    {
                        // create folder if not exist
                        string l_strFolder = AfBkfileRoot + "\\" + l_strWorkgroup + l_strDirName + "\\" + l_strFormatName + "\\ARCHIVE\\" + DateTime.Now.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                        if (!Directory.Exists(l_strFolder))
                        {
                            // CreateDirectory also creates any missing parent folders in the path.
                            Directory.CreateDirectory(l_strFolder);
                        }

                        // insert in the bank file
                        l_oGuid = Guid.NewGuid();
                        string l_strFileId = l_oGuid.ToString().ToUpper();
                        BankFile l_oBankFile = new BankFile();
                        l_oBankFile.Debug = Debug;
                        l_oBankFile.DsnFi = m_oLoggedUser.ActiveConnection;
                        // Profile and initial catalog come from the PAYMANAGEFILE entry of the web
                        // workgroup, not the logged user's workgroup; a non-numeric idworkflow
                        // makes long.Parse throw, giving error 2.
                        l_oBankFile.CreateJob(l_strFile, l_strVirtPath, l_intFmtAmount, l_strFormatName, l_strFileId, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYMANAGEFILE"].Profile, m_oLoggedUser.Code, m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYMANAGEFILE"].InitCatalog, long.Parse(p_oReq.idworkflow), p_oReq.oriext, p_oReq.refext);
                        // Add a copy in the archive directory
                        try
                        {
                            // Prefixing the file id in brackets keeps copies of same-named files
                            // archived on the same day apart.
                            File.Copy(l_strFile, l_strFolder + "\\" + "[" + l_strFileId + "]" + Path.GetFileName(l_strFile));
                        }
                        catch (Exception e)
                        {
                            // In debug mode the copy failure reaches the outer catch as error 2;
                            // otherwise it is only logged and the job already created stands, with
                            // its file id still returned.
                            if (Debug) throw e;
                            else XRTSolutionServicesEventLogger.PayLog.WriteLogError("PayManageFileAddFile Error [" + e.Message + "]");
                        }
                        l_oPayManageFileAddFileRep.fileid = l_strFileId;
                        // notify workflow service that a new file hae been put into the watched folder
                        if (ShutdownAfEventTask1 != null)
                        {
                            // Setting the workgroup's event wakes the task watching that
                            // workgroup; nothing is signalled if the dictionary is null or has no
                            // entry for it.
                            if (ShutdownAfEventTask1.ContainsKey(m_oLoggedUser.Workgroup))
                            {
                                ShutdownAfEventTask1[m_oLoggedUser.Workgroup].Set();
                            }
                        }
                    }
                }
                else
                {
                    l_oPayManageFileAddFileRep.error.number = 1;
                    l_oPayManageFileAddFileRep.error.description = "Unknown workflow or disabled workflow [" + p_oReq.idworkflow + "].";
                }
            }
            catch (Exception e)
            {
                // Every exception here is reported as error 2 with its message, unlike the other
                // operations, which use HResult.
                l_oPayManageFileAddFileRep.error.number = 2;
                l_oPayManageFileAddFileRep.error.description = e.Message;
                if (Debug == true) { Console.WriteLine("PayManageFileAddFile error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            finally
            {
                if (l_oDSNAf != null)
                {
                    // State 1 is the ADO open state; the check skips Close when Open never
                    // succeeded.
                    if (l_oDSNAf.State == 1) l_oDSNAf.Close();
                }
                if (l_strFile != "")
                {
                    // The temporary file is kept in debug mode or when KeepTmpFile is set, so it
                    // can be inspected afterwards.
                    if ((File.Exists(l_strFile)) && (!Debug) && (!KeepTmpFile)) File.Delete(l_strFile);
                }
            }

            return l_oPayManageFileAddFileRep;
        }
        #endregion

    }
    #endregion
}
