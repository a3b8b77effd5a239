/*
 * Records bank statement import jobs and converts statement files into a common output through an
 * external transcoding component. The widget constructor takes two Base64-encoded text templates
 * for one profile from an XML widget document, picking the 'ora' or 'sql' variant by whether the
 * initial catalog begins with a double quote, and fills their placeholders into m_strBicBank and
 * m_strAcctOwner. RecordJob inserts one row into DTSSTMTJOB through ADODB with positional
 * parameters and returns the generated job id. RunStmtFileToJson dispatches on the STMTTYPE and
 * STMTFORMAT entries of its parameter table, either copying a JSON file as is or running a named
 * scenario through CFFMTMODLib over a connection opened from DsnFi. DsnFi must be set before
 * either database method is called.
 */
using System;
using System.Linq;
using System.Text;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        // ===============================
        // 1) CLASS VARIABLES
        // ===============================

        /// <summary>
        /// Classic properties
        /// This is the connection string of the entity database
        /// </summary>
        public string DsnFi { get; set; }

        /// <summary>
        /// This is the type of the Entity Source
        /// </summary>
        public Int16 DsnFiType { get; set; }

        /// <summary>
        /// This is the name of the product to be processed.
        /// </summary>
        public string Product { get; set; }

        /// <summary>
        /// This is the BIC Bank of the Bank
        /// </summary>
        private string m_strBicBank = "";

        /// <summary>
        /// This is the account owner
        /// </summary>
        private string m_strAcctOwner = "";

        // ===============================
        // 2) METHODS
        // ===============================

        /// <summary>
        /// Default constructor
        /// </summary>
        public IMPSTMT()
        {
        }

        /// <summary>
        /// Constructor for Widget mode : read the settings from the XML widget
        /// </summary>
        /// <param name="p_objNavXmlWidget">
        /// XML widgets document
        /// </param>
        /// <param name="p_strWidgetProfile">
        /// Name of the profile to be used
        /// </param>
        /// <param name="p_strWidgetInitCatalog">
        /// Name of the InitialCatalog to be used
        /// </param>
        /// <param name="p_strJobCreator">This is the name of the job creator : this is the UMUser name</param>
        public IMPSTMT(System.Xml.XPath.XPathNavigator p_objNavXmlWidget, string p_strWidgetProfile, string p_strWidgetInitCatalog, string p_strJobCreator)
        {
            // When Debug is set, the chosen profile is written to the console before any XML is
            // read.
            if (Debug)
                Console.WriteLine("Widgets IMPSTMT is working with " + p_strWidgetProfile + " profile.");
            // The SELFWORKING profile skips the widget document entirely, so both template fields
            // keep their empty initial values and p_objNavXmlWidget is not read.
            if (p_strWidgetProfile == "SELFWORKING")
            {
            }
            else
            {
                // The profile name is placed between single quotes inside the XPath predicate, so
                // the lookup matches a model whose m attribute equals it exactly, under the widget
                // whose n attribute is BKIMPORT.
                System.Xml.XPath.XPathNavigator objNavXmlDoc = p_objNavXmlWidget.SelectSingleNode("/widgets/widget[@n = 'BKIMPORT']/model[@m = '" + p_strWidgetProfile + "']");
                // A profile with no matching model is rejected by the throw in the else branch
                // rather than left with empty templates.
                if (objNavXmlDoc != null)
                {

                    // The first character of the initial catalog selects the template family: a
                    // leading double quote reads the 'ora' children, anything else reads the 'sql'
                    // children. The catalog must not be null, since StartsWith is called on it.
                    if (p_strWidgetInitCatalog.StartsWith("\""))
                    {
                        // Bic Bank
                        m_strBicBank = Encoding.UTF8.GetString(Convert.FromBase64String(objNavXmlDoc.SelectSingleNode("data/bicbank/ora").Value.ToString()));
                        // Each template is stored Base64-encoded and decoded as UTF-8 first; the
                        // $INITCATALOG$ marker is then replaced with the catalog text exactly as
                        // passed, including any surrounding quotes.
                        m_strBicBank = m_strBicBank.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        // Single quotes in the job creator are doubled before insertion, so ab'c
                        // becomes ab''c; a null job creator makes Replace receive null, which
                        // removes the $UMUSER$ marker instead.
                        m_strBicBank = m_strBicBank.Replace("$UMUSER$", p_strJobCreator?.Replace("'", "''"));

                        // Acct Owner
                        m_strAcctOwner = Encoding.UTF8.GetString(Convert.FromBase64String(objNavXmlDoc.SelectSingleNode("data/acctowner/ora").Value.ToString()));
                        // The account owner template goes through the same decode and the same two
                        // replacements, in the same order, as the BIC template.
                        m_strAcctOwner = m_strAcctOwner.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strAcctOwner = m_strAcctOwner.Replace("$UMUSER$", p_strJobCreator?.Replace("'", "''"));
                    }
                    else
                    {
                        // Bic Bank
                        m_strBicBank = Encoding.UTF8.GetString(Convert.FromBase64String(objNavXmlDoc.SelectSingleNode("data/bicbank/sql").Value.ToString()));
                        // Same decoding and catalog substitution as the quoted-catalog branch, but
                        // read from the 'sql' node.
                        m_strBicBank = m_strBicBank.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        // Quotes in the job creator are doubled here too, so both branches
                        // substitute $UMUSER$ the same way.
                        m_strBicBank = m_strBicBank.Replace("$UMUSER$", p_strJobCreator?.Replace("'", "''"));

                        // Acct Owner
                        m_strAcctOwner = Encoding.UTF8.GetString(Convert.FromBase64String(objNavXmlDoc.SelectSingleNode("data/acctowner/sql").Value.ToString()));
                        m_strAcctOwner = m_strAcctOwner.Replace("$INITCATALOG$", p_strWidgetInitCatalog);
                        m_strAcctOwner = m_strAcctOwner.Replace("$UMUSER$", p_strJobCreator?.Replace("'", "''"));
                    }

                }
                else
                {
                    // Raised when the profile is neither SELFWORKING nor present in the widget
                    // document, so no object is returned for an unknown profile.
                    throw new Exception("unknown widget model.");
                }
            }
        }


        /// <summary>	
        /// Destructor
        /// </summary>
        ~IMPSTMT()
        {
        }

        /// <summary>
        /// Create a new statement job by recording its parameters
        /// </summary>
        /// <param name="p_hashParams">Paramaters in Hashtable format</param>
        /// <returns>String JOB ID</returns>
        public String RecordJob(System.Collections.Hashtable p_hashParams)
        {
            // Stays empty only if something fails, and then the method throws, so callers receive
            // either a new id or an exception.
            String strJobId = "";

            // Database object
            ADODB.Connection objDb = new ADODB.Connection();
            // Create the COM-object Command
            ADODB.Command objCmd = new ADODB.Command();
            object ret = System.Type.Missing;

            // Any failure while opening, binding parameters or executing lands in the single catch
            // below.
            try
            {
                // Opens with empty user and password, so all credentials come from DsnFi; -1
                // leaves the ADO connect options unspecified.
                objDb.Open(DsnFi, "", "", -1);

                objCmd.ActiveConnection = objDb;
                // A fresh upper-case GUID in the 36-character 8-4-4-4-12 form is the job key,
                // which fits the 50-character IDJOB parameter below.
                strJobId = System.Guid.NewGuid().ToString().ToUpper();

                // The new job starts with JOBSTATUS 0 and the server's current time through the
                // ODBC {fn now()} escape; the 14 question marks are bound by position, so the
                // Append calls must follow the column order of this list.
                objCmd.CommandText = "INSERT INTO DTSSTMTJOB (IDJOB,JOBSTATUS,DATECREA,REQUEST,WORKGROUP,VPNAME,STMTMODE,JOBPROFILE,STMTTYPE,STMTFORMAT,STMTINTEGRITY,STMTCONYINUITY,STMTANTILAUNDERING,STMTMANDATE,JOBCREATOR,JOBCATALOG) " +
                                                         "VALUES (?,0,{fn now()},?,?,?,?,?,?,?,?,?,?,?,?,?)";

                // Add the input parameter and set its properties
                objCmd.Parameters.Append(objCmd.CreateParameter("IDJOB", ADODB.DataTypeEnum.adChar, ADODB.ParameterDirectionEnum.adParamInput, 50, strJobId));
                // Every key read from p_hashParams must exist, since a missing Hashtable key
                // yields null and ToString then throws; REQUEST is bound as long text with
                // Int32.MaxValue as its size.
                objCmd.Parameters.Append(objCmd.CreateParameter("REQUEST", ADODB.DataTypeEnum.adLongVarChar, ADODB.ParameterDirectionEnum.adParamInput, Int32.MaxValue, p_hashParams["REQUEST"].ToString()));
                objCmd.Parameters.Append(objCmd.CreateParameter("WORKGROUP", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_hashParams["WORKGROUP"].ToString()));
                objCmd.Parameters.Append(objCmd.CreateParameter("VPNAME", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_hashParams["VPNAME"].ToString()));
                objCmd.Parameters.Append(objCmd.CreateParameter("STMTMODE", ADODB.DataTypeEnum.adWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, p_hashParams["STMTMODE"].ToString()));
                objCmd.Parameters.Append(objCmd.CreateParameter("JOBPROFILE", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_hashParams["JOBPROFILE"].ToString()));
                // STMTTYPE must parse as an integer; Int32.Parse throws on text such as an empty
                // string, which sends the call to the catch.
                objCmd.Parameters.Append(objCmd.CreateParameter("STMTTYPE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, Int32.Parse(p_hashParams["STMTTYPE"].ToString())));
                // Index 6 is STMTTYPE because it is the seventh parameter appended; adding or
                // moving an earlier Append would make these index-based settings hit the wrong
                // parameter.
                objCmd.Parameters[6].NumericScale = 0;
                // Precision 5 with scale 0 admits whole numbers of up to five digits, such as
                // 12345.
                objCmd.Parameters[6].Precision = 5;
                objCmd.Parameters.Append(objCmd.CreateParameter("STMTFORMAT", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_hashParams["STMTFORMAT"].ToString()));
                objCmd.Parameters.Append(objCmd.CreateParameter("STMTINTEGRITY", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, Int32.Parse(p_hashParams["STMTINTEGRITY"].ToString())));
                // Indexes 8 to 11 are the four flag parameters; precision 1 with scale 0 keeps
                // each to a single digit such as 0 or 1.
                objCmd.Parameters[8].NumericScale = 0;
                objCmd.Parameters[8].Precision = 1;
                // The STMTCONYINUITY spelling is used both for the hashtable key and in the INSERT
                // column list, so the two must stay matched.
                objCmd.Parameters.Append(objCmd.CreateParameter("STMTCONYINUITY", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, Int32.Parse(p_hashParams["STMTCONYINUITY"].ToString())));
                objCmd.Parameters[9].NumericScale = 0;
                objCmd.Parameters[9].Precision = 1;
                objCmd.Parameters.Append(objCmd.CreateParameter("STMTANTILAUNDERING", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, Int32.Parse(p_hashParams["STMTANTILAUNDERING"].ToString())));
                objCmd.Parameters[10].NumericScale = 0;
                objCmd.Parameters[10].Precision = 1;
                objCmd.Parameters.Append(objCmd.CreateParameter("STMTMANDATE", ADODB.DataTypeEnum.adNumeric, ADODB.ParameterDirectionEnum.adParamInput, 50, Int32.Parse(p_hashParams["STMTMANDATE"].ToString())));
                objCmd.Parameters[11].NumericScale = 0;
                objCmd.Parameters[11].Precision = 1;
                objCmd.Parameters.Append(objCmd.CreateParameter("JOBCREATOR", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 50, p_hashParams["JOBCREATOR"].ToString()));
                // An empty JOBCATALOG entry is stored as UNDEFINED; the entry still has to be
                // present, because ToString on a missing key throws before the emptiness check.
                objCmd.Parameters.Append(objCmd.CreateParameter("JOBCATALOG", ADODB.DataTypeEnum.adVarWChar, ADODB.ParameterDirectionEnum.adParamInput, 128, (String.IsNullOrEmpty(p_hashParams["JOBCATALOG"].ToString()) ? "UNDEFINED" : p_hashParams["JOBCATALOG"].ToString())));

                object objExecParams = System.Type.Missing;
                // adExecuteNoRecords tells ADO the statement returns no rows, so no recordset is
                // built for the INSERT.
                objCmd.Execute(out ret, ref objExecParams, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                // The command and connection are released here only on success; the failure path
                // closes the connection in the catch instead.
                objCmd = null;
                objDb.Close();
                objDb = null;
            }
            catch (Exception objE)
            {
                // The debug line carries HResult and stack trace, which the exception thrown below
                // does not.
                if (Debug)
                    Console.WriteLine("RecordJob error : HResult = [" + objE.HResult.ToString() + "] ,Message = [" + objE.Message + "], StackTrace = [" + objE.StackTrace + "]");
                // State 1 is the ADO open state, so Close is attempted only when Open had
                // succeeded.
                if (objDb != null && objDb.State == 1) objDb.Close();
                // Only the message is passed on; the new exception carries neither the original
                // type, HResult nor an inner exception.
                throw new Exception(objE.Message);
            }

            // Reached only on success, giving the caller the key of the row just inserted.
            return strJobId;
        }

        /// <summary>
        /// This method transforms a bank statement file to a NEXTBKMVT output file
        /// </summary>
        /// <param name="p_hashParams">Parameters used for transform</param>
        public void RunStmtFileToJson(System.Collections.Hashtable p_hashParams, ref string p_strTrace, ref string p_strError)
        {
            // Holds the transcoder's return code; the catch uses a nonzero value to tell that
            // p_strError already holds a transcoder message worth keeping.
            Int64 intFMTError = 0;

            // One connection object serves whichever branch runs; it is opened only on the
            // transcoding paths, never for a JSON copy.
            ADODB.Connection objDb = new ADODB.Connection();

            // Errors are reported through p_strError rather than thrown: the catch below handles
            // every exception without rethrowing, and a nonzero transcoder code does not throw
            // either, so callers must inspect p_strError after the call.
            try
            {
                // Statement type 1
                if (String.Compare(p_hashParams["STMTTYPE"].ToString(), "1") == 0)
                {
                    // STMTTYPE is matched by case-sensitive comparison against 1, 2, 3 and 5; each
                    // branch repeats one structure with its own list of accepted formats, so a
                    // change to the transcoding steps has to be made in all four.
                    String strFmtConst_FormatIn = "";
                    String strFmtConst_ScenarioId = "";
                    String strFmtConst_Params = "";

                    // Define FMT Constant
                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "AFB120") == 0)
                    {
                        // AFB120 maps to input format E_REL120 and scenario AFB120_2_NEXTBKMVT;
                        // both names are passed verbatim to FMTWorkExecute below.
                        strFmtConst_FormatIn = "E_REL120";
                        strFmtConst_ScenarioId = "AFB120_2_NEXTBKMVT";
                        // The input and output paths are passed joined by one space, each
                        // wrapped in double quotes.
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "CAMT053") == 0)
                    {
                        // Formats are compared case-sensitively, so camt053 in lower case falls
                        // through to the not-implemented exception.
                        strFmtConst_FormatIn = "XML_CAMT053";
                        strFmtConst_ScenarioId = "CAMT053_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "AEB43") == 0)
                    {
                        // AEB43 uses the same name for its input format and as the prefix of its
                        // scenario.
                        strFmtConst_FormatIn = "AEB43";
                        strFmtConst_ScenarioId = "AEB43_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "MT940") == 0)
                    {
                        strFmtConst_FormatIn = "MT940";
                        strFmtConst_ScenarioId = "MT940_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "XRTCERG") == 0)
                    {
                        strFmtConst_FormatIn = "XRTCERG";
                        strFmtConst_ScenarioId = "XRTCERG_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        // JSON is copied as is
                    }
                    else
                    {
                        // An unknown format throws inside the try, so it ends up as text in
                        // p_strError with intFMTError still 0.
                        throw new Exception("RunStmtFileToJson error : Fotmat [" + p_hashParams["STMTFORMAT"].ToString() + "] not implemented");
                    }

                    // The format is tested again because the chain above only sets constants or
                    // throws; this test decides between a plain copy and a transcoder run.
                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        // File.Copy without overwrite fails when the output file already exists,
                        // and that failure is reported through p_strError like any other.
                        System.IO.File.Copy(p_hashParams["STMTINFILE"].ToString(), p_hashParams["STMTOUTFILE"].ToString());
                    }
                    else
                    {
                        // A new transcoder object is created per call and must be bound to an open
                        // connection before FMTConnect is called.
                        CFFMTMODLib.CFFmtRun objFmt = new CFFMTMODLib.CFFmtRun();

                        objDb.Open(DsnFi, "", "", -1);
                        objFmt.ActiveConnection = objDb;
                        // FMTConnect returns the id later passed to FMTDisconnect. The connection
                        // string is then appended as a quoted -transcoconnection option with its
                        // double quotes doubled, so a DsnFi of A"B becomes
                        // -transcoconnection:"A""B".
                        Int32 intTransactionId = objFmt.FMTConnect(@"DTS");

                        // Add transcoding connection option
                        strFmtConst_Params = strFmtConst_Params + @" -transcoconnection:""" + DsnFi.Replace(@"""", @"""""") + @"""";

                        #region API_CFMOD_FMT_WORK_EXECUTE_OPTIONS

                        // Trace Option
                        Int32 FMTW_OPTION_TRACE = 10;
                        // WorkClass Option
                        Int32 FMTW_OPTION_WORKARG = 0;
                        // The work argument starts at 0 and is passed by reference to
                        // m_UpdateWorkType with 1 and then 3, both with false, before it reaches
                        // FMTWorkExecute.
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 1, false);
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 3, false);

                        #endregion

                        // Transcode file
                        intFMTError = objFmt.FMTWorkExecute(@"DTS", strFmtConst_FormatIn, strFmtConst_ScenarioId, strFmtConst_Params, @"", false, FMTW_OPTION_TRACE, FMTW_OPTION_WORKARG);
                        // A nonzero code does not throw: the transcoder's message is fetched, and
                        // the trace read, disconnect and close below still run.
                        if (intFMTError != 0)
                        {
                            Int32 intFMTErrorNum;
                            // Writes directly into the caller's p_strError through the out
                            // parameter, replacing whatever was passed in.
                            objFmt.FMTGetErrorString(out p_strError, out intFMTErrorNum);
                        }
                        // Return trace Flow
                        p_strTrace = objFmt.FMTReadTraceEx();
                        // The session is ended with the id from FMTConnect and the connection
                        // closed, so each call opens its own.
                        objFmt.FMTDisconnect(intTransactionId);
                        objDb.Close();
                    }

                }
                else if (String.Compare(p_hashParams["STMTTYPE"].ToString(), "2") == 0)
                {
                    // Type 2 accepts MT942 and CAMT052 besides JSON; everything after the format
                    // choice mirrors type 1 step for step.
                    String strFmtConst_FormatIn = "";
                    String strFmtConst_ScenarioId = "";
                    String strFmtConst_Params = "";

                    // Define FMT Constant
                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "MT942") == 0)
                    {
                        strFmtConst_FormatIn = "MT942";
                        strFmtConst_ScenarioId = "MT942_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "CAMT052") == 0)
                    {
                        // CAMT052 takes the XML_ prefix for its input format, as CAMT053 does in
                        // type 1.
                        strFmtConst_FormatIn = "XML_CAMT052";
                        strFmtConst_ScenarioId = "CAMT052_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        // JSON is copied as is
                    }
                    else
                    {
                        // Same not-implemented report as in type 1, carrying the rejected format
                        // text into p_strError.
                        throw new Exception("RunStmtFileToJson error : Format [" + p_hashParams["STMTFORMAT"].ToString() + "] not implemented");
                    }

                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        // A JSON file is copied unchanged, with the same existing-file rule as in
                        // type 1.
                        System.IO.File.Copy(p_hashParams["STMTINFILE"].ToString(), p_hashParams["STMTOUTFILE"].ToString());
                    }
                    else
                    {
                        // From here the transcoder sequence is identical to type 1: open, connect,
                        // add the connection option, execute, read trace, disconnect, close.
                        CFFMTMODLib.CFFmtRun objFmt = new CFFMTMODLib.CFFmtRun();

                        objDb.Open(DsnFi, "", "", -1);
                        objFmt.ActiveConnection = objDb;
                        Int32 intTransactionId = objFmt.FMTConnect(@"DTS");

                        // Add transcoding connection option
                        strFmtConst_Params = strFmtConst_Params + @" -transcoconnection:""" + DsnFi.Replace(@"""", @"""""") + @"""";
                        #region API_CFMOD_FMT_WORK_EXECUTE_OPTIONS

                        // Trace Option
                        Int32 FMTW_OPTION_TRACE = 10;
                        // WorkClass Option
                        Int32 FMTW_OPTION_WORKARG = 0;
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 1, false);
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 3, false);

                        #endregion

                        // Transcode file
                        intFMTError = objFmt.FMTWorkExecute(@"DTS", strFmtConst_FormatIn, strFmtConst_ScenarioId, strFmtConst_Params, @"", false, FMTW_OPTION_TRACE, FMTW_OPTION_WORKARG);
                        // As in type 1, a nonzero code only fills p_strError and does not stop the
                        // trace read.
                        if (intFMTError != 0)
                        {
                            Int32 intFMTErrorNum;
                            objFmt.FMTGetErrorString(out p_strError, out intFMTErrorNum);
                        }
                        // Return trace Flow
                        p_strTrace = objFmt.FMTReadTraceEx();
                        objFmt.FMTDisconnect(intTransactionId);
                        objDb.Close();
                    }

                }
                else if (String.Compare(p_hashParams["STMTTYPE"].ToString(), "3") == 0)
                {
                    // Type 3 accepts AFB240, read with input format E_OIR240, and CAMT054, besides
                    // JSON.
                    String strFmtConst_FormatIn = "";
                    String strFmtConst_ScenarioId = "";
                    String strFmtConst_Params = "";

                    // Define FMT Constant
                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "AFB240") == 0)
                    {
                        strFmtConst_FormatIn = "E_OIR240";
                        strFmtConst_ScenarioId = "AFB240_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "CAMT054") == 0)
                    {
                        strFmtConst_FormatIn = "XML_CAMT054";
                        strFmtConst_ScenarioId = "CAMT054_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        // JSON is copied as is
                    }
                    else
                    {
                        // Unknown type 3 formats are reported the same way, with intFMTError still
                        // 0.
                        throw new Exception("RunStmtFileToJson error : Format [" + p_hashParams["STMTFORMAT"].ToString() + "] not implemented");
                    }

                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        System.IO.File.Copy(p_hashParams["STMTINFILE"].ToString(), p_hashParams["STMTOUTFILE"].ToString());
                    }
                    else
                    {
                        CFFMTMODLib.CFFmtRun objFmt = new CFFMTMODLib.CFFmtRun();

                        // The connection is opened only now, after the format has been accepted,
                        // so a rejected format never opens it.
                        objDb.Open(DsnFi, "", "", -1);
                        objFmt.ActiveConnection = objDb;
                        Int32 intTransactionId = objFmt.FMTConnect(@"DTS");

                        // Add transcoding connection option
                        strFmtConst_Params = strFmtConst_Params + @" -transcoconnection:""" + DsnFi.Replace(@"""", @"""""") + @"""";
                        #region API_CFMOD_FMT_WORK_EXECUTE_OPTIONS

                        // Trace Option
                        Int32 FMTW_OPTION_TRACE = 10;
                        // WorkClass Option
                        Int32 FMTW_OPTION_WORKARG = 0;
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 1, false);
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 3, false);

                        #endregion

                        // Transcode file
                        intFMTError = objFmt.FMTWorkExecute(@"DTS", strFmtConst_FormatIn, strFmtConst_ScenarioId, strFmtConst_Params, @"", false, FMTW_OPTION_TRACE, FMTW_OPTION_WORKARG);
                        // A nonzero code leaves the transcoder message in p_strError while the
                        // method goes on to read the trace.
                        if (intFMTError != 0)
                        {
                            Int32 intFMTErrorNum;
                            objFmt.FMTGetErrorString(out p_strError, out intFMTErrorNum);
                        }
                        // Return trace Flow
                        p_strTrace = objFmt.FMTReadTraceEx();
                        objFmt.FMTDisconnect(intTransactionId);
                        objDb.Close();
                    }

                }
                else if (String.Compare(p_hashParams["STMTTYPE"].ToString(), "5") == 0)
                {
                    // Type 5 accepts only PAIN002, read with input format XMLB2C, and JSON; there
                    // is no type 4 branch, so STMTTYPE 4 reaches the final not-implemented
                    // exception.
                    String strFmtConst_FormatIn = "";
                    String strFmtConst_ScenarioId = "";
                    String strFmtConst_Params = "";

                    // Define FMT Constant
                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "PAIN002") == 0)
                    {
                        strFmtConst_FormatIn = "XMLB2C";
                        strFmtConst_ScenarioId = "PAIN002_2_NEXTBKMVT";
                        strFmtConst_Params = @"""" + p_hashParams["STMTINFILE"].ToString() + @""" """ + p_hashParams["STMTOUTFILE"].ToString() + @"""";
                    }
                    else if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        // JSON is copied as is
                    }
                    else
                    {
                        // Reported like the other branches, naming the rejected format.
                        throw new Exception("RunStmtFileToJson error : Format [" + p_hashParams["STMTFORMAT"].ToString() + "] not implemented");
                    }

                    if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "JSON") == 0)
                    {
                        // Copy failures take the same path as in types 1 to 3.
                        System.IO.File.Copy(p_hashParams["STMTINFILE"].ToString(), p_hashParams["STMTOUTFILE"].ToString());
                    }
                    else
                    {
                        CFFMTMODLib.CFFmtRun objFmt = new CFFMTMODLib.CFFmtRun();

                        objDb.Open(DsnFi, "", "", -1);
                        objFmt.ActiveConnection = objDb;
                        Int32 intTransactionId = objFmt.FMTConnect(@"DTS");

                        // Add transcoding connection option
                        strFmtConst_Params = strFmtConst_Params + @" -transcoconnection:""" + DsnFi.Replace(@"""", @"""""") + @"""";
                        #region API_CFMOD_FMT_WORK_EXECUTE_OPTIONS

                        // Trace Option
                        Int32 FMTW_OPTION_TRACE = 10;
                        // WorkClass Option
                        Int32 FMTW_OPTION_WORKARG = 0;
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 1, false);
                        m_UpdateWorkType(ref FMTW_OPTION_WORKARG, 3, false);

                        #endregion

                        // Transcode file
                        intFMTError = objFmt.FMTWorkExecute(@"DTS", strFmtConst_FormatIn, strFmtConst_ScenarioId, strFmtConst_Params, @"", false, FMTW_OPTION_TRACE, FMTW_OPTION_WORKARG);
                        // Same handling as the other branches: the message is fetched but nothing
                        // is thrown.
                        if (intFMTError != 0)
                        {
                            Int32 intFMTErrorNum;
                            objFmt.FMTGetErrorString(out p_strError, out intFMTErrorNum);
                        }
                        // Return trace Flow
                        p_strTrace = objFmt.FMTReadTraceEx();
                        objFmt.FMTDisconnect(intTransactionId);
                        objDb.Close();
                    }

                }
                else
                    // Throw
                    throw new Exception("RunStmtFileToJson error : Type [" + p_hashParams["STMTTYPE"].ToString() + "] not implemented");
            }
            catch (Exception objE)
            {
                // A zero code means p_strError holds nothing from the transcoder and is
                // overwritten; a nonzero code means it already holds the transcoder message, which
                // is appended as FMTWorkExecute Error so it is kept.
                if (intFMTError == 0)
                    p_strError = "RunStmtFileToJson error : HResult = [" + objE.HResult.ToString() + "] ,Message = [" + objE.Message + "], StackTrace = [" + objE.StackTrace + "]";
                else
                    p_strError = "RunStmtFileToJson error : HResult = [" + objE.HResult.ToString() + "] ,Message = [" + objE.Message + "], StackTrace = [" + objE.StackTrace + "], FMTWorkExecute Error = [" + p_strError + "]";
                // The composed error is echoed to the console only when Debug is set.
                if (Debug)
                    Console.WriteLine(p_strError);
                // Only the connection is closed here; the method then returns normally, leaving
                // the caller to find the failure in p_strError.
                if (objDb != null && objDb.State == 1) objDb.Close();
            }
        }

    }
}
