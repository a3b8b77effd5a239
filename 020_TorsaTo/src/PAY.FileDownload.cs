/*
 * Two WCF payment operations, each checking the logged user's right first, then querying through
 * ADODB and returning a response object whose error field carries any failure. PayFileDownload
 * reads one stored bank file by identifier and origin, inflates it through a temporary file and
 * returns it re-packed as Base64 text. SxaCodetrnIssuingagentbic reads connection details from the
 * remote data-link service, builds a cross-catalog query matching the database provider, and
 * returns the first transaction code and issuing-agent BIC found for a job. Both open their
 * connection inside the try block, so the finally block must check the connection state before
 * closing.
 */
using System;
using System.Linq;
using System.ServiceModel;
using ADODB;
using Newtonsoft.Json;
using DevTrends.WCFDataAnnotations;
using UMAPILib;
using System.IO;
using SELLATOR;
using System.Security.Cryptography;
using remoteclient;
using SwaggerWcf.Attributes;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        #region FONCTION DTSPAY

        #region PayFileDownload
        [SwaggerWcfTag("DTS - PAYMENT")]
        public PayFileDownloadRep PayFileDownload(PayFileDownloadReq p_oDataReq)
        {
            PayFileDownloadRep l_oRep = new PayFileDownloadRep();
            l_oRep.error = new Erreur();
            Connection l_oConnection = new Connection();
            Command l_oCommand = new Command();
            Recordset l_oRecordset = new Recordset();
            object recordAffected = Type.Missing;
            if (Debug) { Console.WriteLine("PayFileDownload method has been called"); }
            try
            {
                // The right check comes before any connection is opened, so a refused call returns
                // with only the error number and message set; the finally block then finds the
                // connection closed and does nothing.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MON_FILETRACKING_DOWNLOAD_))
                {
                    l_oRep.error.number = _RIGHT_MON_FILETRACKING_DOWNLOAD_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }
                l_oConnection.Open(m_oLoggedUser.ActiveConnection);
                l_oCommand.ActiveConnection = l_oConnection;
                l_oCommand.CommandText = "SELECT FILECONTENT FROM DTSAFBANKFILE WHERE FILE_ID = ? AND VPNAME = ?";
                // Both values are bound as positional parameters in the order of the question
                // marks, with the file identifier converted to text first.
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter("FILE_ID", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, Convert.ToString(p_oDataReq.fileid)));
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter("VPNAME", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, Convert.ToString(p_oDataReq.origin)));
                l_oRecordset = l_oCommand.Execute(out recordAffected);
                // When no row matches, file stays unset and error keeps its initial values, so
                // callers cannot tell a missing file from an empty result by the error alone.
                if (!l_oRecordset.EOF)
                {
                    byte[] l_oBinaryFile = null;
                    if (!Convert.IsDBNull(l_oRecordset.Fields["FILECONTENT"].Value)) { l_oBinaryFile = (byte[])(l_oRecordset.Fields["FILECONTENT"].Value); } else { l_oBinaryFile = null; }
                    string l_sTempFolder = System.IO.Path.GetFullPath(System.IO.Path.GetTempPath());
                    // GetFullPath resolves any relative segments in the identifier before the
                    // prefix test, so an identifier that would place the temporary file outside
                    // the temp folder ends in the catch block instead of being written.
                    string l_sTempFilePath = System.IO.Path.GetFullPath(l_sTempFolder + p_oDataReq.fileid + "_bankfile.in");
                    if (!l_sTempFilePath.StartsWith(l_sTempFolder, StringComparison.OrdinalIgnoreCase))
                    {
                        throw new ArgumentException("Invalid file identifier.");
                    }
                    LZMA.Decompress(l_oBinaryFile, l_sTempFilePath);
                    // The decompressed content is read back as text, passed through
                    // JsonHelpers.Zip and then Base64-encoded, so the client receives that packed
                    // form rather than the raw LZMA bytes.
                    byte[] l_byFile = JsonHelpers.Zip(File.ReadAllText(l_sTempFilePath));
                    l_oRep.file = Convert.ToBase64String(l_byFile);
                    File.Delete(l_sTempFilePath);
                }
            }
            catch (Exception e) 
            {
                // Exceptions are reported with their HResult as the error number, unlike the
                // second operation, which uses a fixed code.
                l_oRep.error.number = e.HResult;
                l_oRep.error.description = e.Message;
                if (Debug) { Console.WriteLine("PayFileDownload error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" +e.StackTrace+ "]"); }
            }
            finally
            {
                if (l_oConnection != null)
                {
                    if (l_oConnection.State == (int)ObjectStateEnum.adStateOpen)
                    {
                        l_oConnection.Close();
                    }
                }
            }
            return l_oRep;
        }
        #endregion
        #region SxaCodetrnIssuingagentbic
        [SwaggerWcfTag("DTS - PAYMENT")]
        public SxaCodetrnIssuingagentbicRep SxaCodetrnIssuingagentbic(SxaCodetrnIssuingagentbicReq p_oDataReq)
        {
            SxaCodetrnIssuingagentbicRep l_oRep = new SxaCodetrnIssuingagentbicRep();
            l_oRep.error = new Erreur();
            Connection l_oConnection = new Connection();
            Command l_oCommand = new Command();
            Recordset l_oRecordset = new Recordset();
            object recordAffected = Type.Missing;
            if (Debug) { Console.WriteLine("SxaCodetrnIssuingagentbic method has been called"); }
            int l_iTransactionNumber = 0;
            string SQL;
            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_MASS_FOLLOWJOB_))
                {
                    l_oRep.error.number = _RIGHT_MASS_FOLLOWJOB_;
                    l_oRep.error.description = _PERMISSION_ERROR_MSG_;
                    return l_oRep;
                }
                //GET connection string to db
                IXDLOCOM l_remoteclient = new CDComXDLO().GetRemoteXDLO();
                // The command runs on the NEXT data link's connection, while the catalog name used
                // to qualify the subquery tables comes from the CS data link of the same
                // workgroup.
                string l_sConnectString = l_remoteclient.GetDLGroups().Find(m_oLoggedUser.Workgroup).GetDataLinks().Find("NEXT").GetConnStrDBO();
                IDataLink l_IDataLink = l_remoteclient.GetDLGroups().Find(m_oLoggedUser.Workgroup).GetDataLinks().Find("CS");
                String l_sDB_NAME = l_IDataLink.InitCatalog;
                // For an Oracle provider and catalog CS the tables become "CS".DTSPAYVIR; for any
                // other provider they become [CS].dbo.DTSPAYVIR.
                if (l_IDataLink.Provider.IndexOf("ORA", StringComparison.InvariantCultureIgnoreCase) != -1)
                {
                    l_sDB_NAME = "\"" + l_IDataLink.InitCatalog + "\"";
                }
                else
                {
                    l_sDB_NAME = "["+l_IDataLink.InitCatalog + "].dbo";
                }
                // The remote session is only needed to read these settings, so it is closed before
                // the database work starts.
                l_remoteclient.CloseSession();
                //Open connection
                l_oConnection.CursorLocation = CursorLocationEnum.adUseClient;
                if (!m_oLoggedUser.IsOracleConnection())
                {
                    // Read-uncommitted isolation is set only for connections that are not Oracle.
                    l_oConnection.IsolationLevel = IsolationLevelEnum.adXactReadUncommitted;
                }
                l_oConnection.Open(l_sConnectString);
                l_oCommand.ActiveConnection = l_oConnection;
                // BeginTrans returns the nesting level; a non-zero value tells the finally block a
                // transaction is open. Nothing here commits it, so it always ends with the
                // rollback there.
                l_iTransactionNumber = l_oConnection.BeginTrans();
                // For profile AFB320RFT the query has no BIC condition and no fifth parameter; for
                // any other profile with bicbank ABCD the condition becomes ISSUINGAGENTBIC LIKE
                // 'ABCD%'.
                bool l_bFilterBic = p_oDataReq.profilpay != "AFB320RFT";
                SQL = "SELECT CODE,ISSUINGAGENTBIC FROM VDTSSXAPAYMENT " + 
                    "WHERE GNRLTRNNUMBER IN (select REFERENCE from " + l_sDB_NAME + ".DTSPAYVIR," + l_sDB_NAME + ".DTSPAYORIFILE," +l_sDB_NAME+ ".DTSPAYBATCH " +
                    "WHERE DTSPAYVIR.IDBATCH = DTSPAYBATCH.IDBATCH AND DTSPAYORIFILE.IDFILE = DTSPAYBATCH.IDFILE AND DTSPAYORIFILE.IDJOB = ? " +
                    "AND REFERENCE IN (SELECT REFERENCE FROM "+l_sDB_NAME+".DTSPAYCORRID WHERE DTSPAYCORRID.IDFIC = ?) "+
                    "AND IDPROFIL IN (select IDPROFIL from "+l_sDB_NAME+".DTSPAYPROFIL_PAY WHERE PROFORMNAME = ?)) AND IDSERVICEJOB = ? "+
                    (l_bFilterBic ? "AND ISSUINGAGENTBIC LIKE ?" : "") + 
                    " GROUP BY CODE,ISSUINGAGENTBIC";
                l_oCommand.CommandText = SQL;
                // Parameters are positional, so this append order must match the question marks in
                // the SQL: job, file, profile, job again for IDSERVICEJOB, then the optional BIC
                // pattern.
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidjob));
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter("IDFIC", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidfile));
                l_oCommand.Parameters["IDFIC"].NumericScale = 0;
                // Precision 16 with scale 0 makes the file identifier a whole number of up to 16
                // digits.
                l_oCommand.Parameters["IDFIC"].Precision = 16;
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter("PROFORMNAME", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.profilpay));
                l_oCommand.Parameters.Append(l_oCommand.CreateParameter("IDSERVICEJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oDataReq.payidjob));
                if (l_bFilterBic)
                {
                    l_oCommand.Parameters.Append(l_oCommand.CreateParameter("ISSUINGAGENTBIC", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, p_oDataReq.bicbank + "%"));
                }
                l_oRecordset = l_oCommand.Execute(out recordAffected);
                // The parameters are removed by name after execution, following the same condition
                // used when the BIC parameter was appended.
                l_oCommand.Parameters.Delete("IDJOB");
                l_oCommand.Parameters.Delete("IDFIC");
                l_oCommand.Parameters.Delete("PROFORMNAME");
                l_oCommand.Parameters.Delete("IDSERVICEJOB");
                if (l_bFilterBic)
                {
                    l_oCommand.Parameters.Delete("ISSUINGAGENTBIC");
                }

                // GROUP BY can return several code and BIC pairs; only the first row is read.
                if (!l_oRecordset.EOF)
                {
                    l_oRep.codetrn = l_oRecordset.Fields["CODE"].Value;
                    l_oRep.issuingagentbic = l_oRecordset.Fields["ISSUINGAGENTBIC"].Value;
                }
                else
                {
                    // Error 41 marks an empty result, distinct from 40, which the catch block sets
                    // for any exception.
                    l_oRep.error.number = 41;
                    l_oRep.error.description = "NO SXA TRANSACTION CODE WAS FOUND FOR IDJOB : [" + p_oDataReq.payidjob + "]";
                }
                l_oRecordset.Close();
                l_oRecordset = null;
            }
            catch (Exception e)
            {
                l_oRep.error.number = 40;
                l_oRep.error.description = e.Message;
                if (Debug) { Console.WriteLine("SxaCodetrnIssuingagentbic error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]"); }
            }
            finally
            {
                if (l_oConnection != null)
                {
                    if (l_oConnection.State == (int)ObjectStateEnum.adStateOpen)
                    {
                        // An exception thrown before BeginTrans leaves the counter at zero, so
                        // only the close runs; otherwise the read transaction is rolled back
                        // before closing.
                        if (l_iTransactionNumber != 0) { l_oConnection.RollbackTrans(); }
                        l_oConnection.Close();
                    }
                }
            }
            return l_oRep;
        }

        #endregion

        #endregion
    }
}
