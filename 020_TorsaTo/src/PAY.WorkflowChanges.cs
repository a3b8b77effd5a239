/*
 * Implements the service operations that create, update, delete, activate and deactivate rows of
 * the DTSPAYWORKFLOW table through ADODB. Each method follows the same pattern. It checks the
 * user's right with m_oLoggedUser.IsAllowedTo, opens a connection from
 * m_oLoggedUser.ActiveConnection and restricts rows by origin through m_CheckOrigin or
 * m_OriginRights, using the profile of the "PAYWORKFLOW" widget of m_strWebWorkgroup. SQL text is
 * built with string.Format, doubling single quotes in string values. Failures never propagate: any
 * exception is turned into a fixed error number (33 to 37) plus the exception message on the
 * response. The list-based methods process ids one by one, stop at the first failure and report
 * which ids were done, not done and in error.
 */
using ADODB;
using DevTrends.WCFDataAnnotations;
using Microsoft.CSharp.RuntimeBinder;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Activation;
using UMAPILib;

namespace TorsaTo
{
    /// <summary>
	/// Class which implements the methods in the interface IPAY
	/// </summary>
    public partial class PAY : IPAY
    {
        #region Public methods
        /// <summary>
        /// Creates a payment workflow with given parameters
        /// </summary>
        /// <param name="p_oReq"> </param>
        /// <returns></returns>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public WorkflowCreateRep WorkflowCreate(WorkflowCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("WorkflowCreate method has been called");

            // result preparation
            WorkflowCreateRep oWorkflowCreateResp = new WorkflowCreateRep();
            // The error object is created first so that every return path carries one, including
            // the early permission return; on success it is left as constructed.
            oWorkflowCreateResp.error = new Erreur();

            // COM objects declaration
            ADODB.Connection ADOConnection = new ADODB.Connection();
            ADODB.Command ADOCommand = new ADODB.Command();
            ADODB.Recordset ADORecordset = new ADODB.Recordset();
            // Placeholder for the out argument of every Execute call below; the affected-row count
            // it receives is never read.
            object oRecordsAffected = Type.Missing;

            // The right is checked before any connection is opened, and the denial reports the
            // right's own code as the error number.
            if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_WORKFLOW_CREATE_))
            {
                oWorkflowCreateResp.error.number = _RIGHT_WORKFLOW_CREATE_;
                oWorkflowCreateResp.error.description = _PERMISSION_ERROR_MSG_;

                return oWorkflowCreateResp;
            }

            // Tells the finally block whether a transaction exists to roll back; it turns true
            // only after BeginTrans succeeds.
            bool bTransStarted = false;

            try
            {
                // open connection
                ADOConnection.Open(
                    m_oLoggedUser.ActiveConnection,
                    "",
                    "",
                    (int)ADODB.ConnectOptionEnum.adConnectUnspecified);

                // Associate command with active connection
                ADOCommand.ActiveConnection = ADOConnection;

                //Patch the parameter "folder"
                p_oReq.folder = p_oReq.folder.Trim();

                //I need a slash at the begining for the insert
                if (!p_oReq.folder.StartsWith("\\")) p_oReq.folder = "\\" + p_oReq.folder;

                //I don't want a slash at the end
                while (p_oReq.folder.EndsWith("\\"))
                {
                    // The folder is normalised to one leading backslash and no trailing one, e.g.
                    // "  pay\out\\ " becomes "\pay\out". A blank folder becomes "\" and is then
                    // stripped to "". A null folder throws at Trim and ends as error 33.
                    p_oReq.folder = p_oReq.folder.Substring(0, p_oReq.folder.Length - 1);
                }

                //  Permission level of the user
                PasswordPolicyWeb m_oPPW = new PasswordPolicyWeb(m_oLoggedUser);

                // Associate command with active connection
                ADOCommand.ActiveConnection = ADOConnection;
                // The origin check, insert and id lookup all run in this one transaction, so a
                // failure in any of them is rolled back in the finally block.
                ADOConnection.BeginTrans();
                bTransStarted = true;

                // The dictionary lookups throw if the workgroup or the "PAYWORKFLOW" entry is
                // missing. Any exception here or from m_CheckOrigin happens before the insert and
                // ends as error 33.
                m_CheckOrigin(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].Profile, ADOConnection, p_oReq.product);

                //Prepare the date
                System.DateTime myRecDate = System.DateTime.Now;

                // ACTIVATE SQL requests - CREATION of this new element

                ADOCommand.CommandText = string.Format("INSERT INTO DTSPAYWORKFLOW (STATUS, FMTFAMTYPE, FMTFORMAT, LABEL, VPNAME, WORKGROUP, BASEFOLDER, CTRLAF, CANCELFILEAFTERAF, CLEANFILEAFTERAF, MODDATAFILE, SENDFILEAFTERAF, CODEFLOW, CODEBUDGET, POSTCTRL, CODSESSION, CODCONNEXION, DISPOFOLDER, RECDATE) VALUES ({0}, {1}, N'{2}', N'{3}', N'{4}', N'{5}', N'{6}', {7}, {8}, {9}, {10}, {11}, N'{12}', N'{13}', {14}, N'{15}', N'{16}', N'{17}', ?)",
                                    m_oPPW.ActivateWorkflow ? "0" : "1"
                                    , Convert.ToInt64(p_oReq.sens)
                                    , p_oReq.format?.Replace("'", "''")
                                    , p_oReq.description.Replace("'", "''")
                                    , p_oReq.product?.Replace("'", "''")
                                    , m_oLoggedUser.Workgroup
                                    , p_oReq.folder.Replace("'", "''")
                                    , Convert.ToInt64(p_oReq.ctrlaf)
                                    , Convert.ToInt64(p_oReq.cancelfileafteraf)
                                    , Convert.ToInt64(p_oReq.cleanfileafteraf)
                                    , Convert.ToInt64(p_oReq.donmod)
                                    , Convert.ToInt64(p_oReq.sendfileafteraf)
                                    , p_oReq.prevflow?.Replace("'", "''")
                                    , p_oReq.prevbudget?.Replace("'", "''")
                                    , Convert.ToInt64(p_oReq.suite)
                                    , (p_oReq.suitesession == null ? "" : p_oReq.suitesession.Replace("'", "''"))
                                    , (p_oReq.suiteconnexion == null ? "" : p_oReq.suiteconnexion.Replace("'", "''"))
                                    , (p_oReq.suitefolder == null ? "" : p_oReq.suitefolder.Replace("'", "''")));

                // Only RECDATE is passed as a real parameter, bound to the single '?' of the
                // INSERT. Every other value is formatted into the text. Quotes are doubled (O'Neil
                // becomes N'O''Neil'), a null format or product gives N'' rather than NULL, and
                // Convert.ToInt64 turns a null flag into 0.
                var oParam = ADOCommand.CreateParameter("RECDATE", ADODB.DataTypeEnum.adDBTimeStamp, ADODB.ParameterDirectionEnum.adParamInput, 50, myRecDate);
                // The parameter stays in the command's Parameters collection after this Execute,
                // which is what lets the following SELECT reuse it for its own '?'.
                ADOCommand.Parameters.Append(oParam);
                // adExecuteNoRecords tells ADO the INSERT returns no rows, so no recordset is
                // built.
                ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // The new id is read back by matching product, format, label, workgroup and the
                // exact RECDATE value inserted above. If several rows match, the first one
                // returned is used.
                ADOCommand.CommandText = string.Format(@"SELECT IDWF FROM DTSPAYWORKFLOW WHERE VPNAME = N'{0}' AND FMTFORMAT = N'{1}' AND LABEL = N'{2}' AND WORKGROUP = N'{3}' AND RECDATE = ?",
                                    p_oReq.product?.Replace("'", "''")
                                    , p_oReq.format?.Replace("'", "''")
                                    , p_oReq.description.Replace("'", "''")
                                    , m_oLoggedUser.Workgroup);

                ADORecordset = ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                // When no row matches, elmntid stays unset, yet the transaction is still committed
                // and no error is reported.
                if (!ADORecordset.EOF)
                {
                    // Column 0 is IDWF; it is returned to the caller as a string.
                    oWorkflowCreateResp.elmntid = ADORecordset[0].ToString();
                }
                // Committing only after the lookup means the insert and the id read belong to the
                // same unit of work.
                ADOConnection.CommitTrans();

                ADOCommand = null;
                ADOConnection.Close();
                // Nulling the connection after Close makes the finally block's null-conditional
                // test false, so a successful call is neither rolled back nor closed twice.
                ADOConnection = null;
            }
            catch (Exception Ex)
            {
                // Every failure in this method, whether origin check, conversion, SQL or
                // dictionary lookup, is reported as 33 with the exception text.
                oWorkflowCreateResp.error.number = 33;
                oWorkflowCreateResp.error.description = Ex.Message;

                if (Debug)
                {
                    // The HResult, message and stack trace are written only to the console, and
                    // only when Debug is set.
                    Console.WriteLine("WorkflowCreate error : " +
                                            "HResult = [" + Ex.HResult.ToString() + "] " +
                                            ",Message = [" + Ex.Message + "]" +
                                            ", StackTrace = [" + Ex.StackTrace + "]");
                }
            }
            finally
            {
                // Reached with an open connection only when something threw after Open. Once the
                // transaction has begun, the rollback undoes the insert. If Open itself failed, the
                // state is not open and nothing is rolled back.
                if (ADOConnection?.State == (int)ObjectStateEnum.adStateOpen)
                {
                    if (bTransStarted) ADOConnection.RollbackTrans();
                    ADOConnection.Close();
                }
            }

            // return the result
            return oWorkflowCreateResp;
        }

        /// <summary>
        /// Update the workflow with the given id
        /// </summary>
        /// <param name="p_oReq"> </param>
        /// <returns></returns>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public WorkflowUpdateRep WorkflowUpdate(WorkflowUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("WorkflowUpdate method has been called");

            // result preparation
            WorkflowUpdateRep oWorkflowUpdateResp = new WorkflowUpdateRep();
            // As in WorkflowCreate, the error object exists on every return path.
            oWorkflowUpdateResp.error = new Erreur();

            // COM objects declaration
            ADODB.Connection ADOConnection = new ADODB.Connection();
            ADODB.Command ADOCommand = new ADODB.Command();
            ADODB.Recordset ADORecordset = new ADODB.Recordset();
            object oRecordsAffected = Type.Missing;

            // This method checks a different right, and a denial returns before any SQL runs.
            if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_WORKFLOW_UPDATE_))
            {
                oWorkflowUpdateResp.error.number = _RIGHT_WORKFLOW_UPDATE_;
                oWorkflowUpdateResp.error.description = _PERMISSION_ERROR_MSG_;

                return oWorkflowUpdateResp;
            }

            // Unlike creation, no transaction is used: the origin check and the UPDATE run as
            // separate statements on the same connection.
            try
            {
                // open connection
                ADOConnection.Open(
                    m_oLoggedUser.ActiveConnection,
                    "",
                    "",
                    (int)ADODB.ConnectOptionEnum.adConnectUnspecified);

                // Associate command with active connection
                ADOCommand.ActiveConnection = ADOConnection;

                // A null folder throws here and ends as error 34, so the folder is required for
                // updates even though the other fields are optional.
                p_oReq.folder = p_oReq.folder.Trim();

                //I need a slash at the begining for the update
                if (!p_oReq.folder.StartsWith("\\")) p_oReq.folder = "\\" + p_oReq.folder;

                //I don't want a slash at the end
                while (p_oReq.folder.EndsWith("\\"))
                {
                    // Same normalisation as creation, e.g. "a\b\" becomes "\a\b".
                    p_oReq.folder = p_oReq.folder.Substring(0, p_oReq.folder.Length - 1);
                }

                // Associate command with active connection
                ADOCommand.ActiveConnection = ADOConnection;

                // SECURITY  SQL requests
                ADOCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYWORKFLOW WHERE VPNAME {0} AND IDWF = {1}",
                                                    m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].Profile),
                                                    Convert.ToInt64(p_oReq.elmntid));

                // m_OriginRights supplies the condition that follows VPNAME, and elmntid goes
                // through Convert.ToInt64, so a non-numeric id throws FormatException. A row comes
                // back only when the id exists and its VPNAME passes that condition.
                ADORecordset = ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                // A missing id and a row outside the user's origins give the same "Data permission
                // error", reported as error 34.
                if (ADORecordset.EOF)
                {
                    throw new Exception("Data permission error");
                }

                // SQL request - UPDATE of this element
                ADOCommand.CommandText = string.Format("UPDATE DTSPAYWORKFLOW SET RECDATE = RECDATE");

                // The no-op "SET RECDATE = RECDATE" start lets each optional column be appended
                // with a leading comma. Null fields leave their column unchanged. For sens=2 and
                // description "A'B" on id 7 the text becomes "UPDATE DTSPAYWORKFLOW SET RECDATE =
                // RECDATE, FMTFAMTYPE = 2, LABEL = N'A''B', BASEFOLDER = N'\x' WHERE IDWF = 7".
                if (p_oReq.sens != null) ADOCommand.CommandText += string.Format(", FMTFAMTYPE = {0}", Convert.ToInt64(p_oReq.sens));
                if (p_oReq.format != null) ADOCommand.CommandText += string.Format(", FMTFORMAT = N'{0}'", p_oReq.format.Replace("'", "''"));
                if (p_oReq.description != null) ADOCommand.CommandText += string.Format(", LABEL = N'{0}'", p_oReq.description.Replace("'", "''"));
                // Because folder was already dereferenced by Trim above, it is never null at this
                // point, so BASEFOLDER is always rewritten.
                if (p_oReq.folder != null) ADOCommand.CommandText += string.Format(", BASEFOLDER = N'{0}'", p_oReq.folder.Replace("'", "''"));
                if (p_oReq.ctrlaf != null) ADOCommand.CommandText += string.Format(", CTRLAF = {0}", Convert.ToInt64(p_oReq.ctrlaf));
                if (p_oReq.cancelfileafteraf != null) ADOCommand.CommandText += string.Format(", CANCELFILEAFTERAF = {0}", Convert.ToInt64(p_oReq.cancelfileafteraf));
                if (p_oReq.cleanfileafteraf != null) ADOCommand.CommandText += string.Format(", CLEANFILEAFTERAF = {0}", Convert.ToInt64(p_oReq.cleanfileafteraf));
                if (p_oReq.sendfileafteraf != null) ADOCommand.CommandText += string.Format(", SENDFILEAFTERAF = {0}", Convert.ToInt64(p_oReq.sendfileafteraf));
                if (p_oReq.donmod != null) ADOCommand.CommandText += string.Format(", MODDATAFILE = {0}", Convert.ToInt64(p_oReq.donmod));
                if (p_oReq.prevflow != null) ADOCommand.CommandText += string.Format(", CODEFLOW = N'{0}'", p_oReq.prevflow.Replace("'", "''"));
                if (p_oReq.prevbudget != null) ADOCommand.CommandText += string.Format(", CODEBUDGET = N'{0}'", p_oReq.prevbudget.Replace("'", "''"));
                if (p_oReq.suite != null) ADOCommand.CommandText += string.Format(", POSTCTRL = {0}", Convert.ToInt64(p_oReq.suite));
                if (p_oReq.suitesession != null) ADOCommand.CommandText += string.Format(", CODSESSION = N'{0}'", p_oReq.suitesession.Replace("'", "''"));
                if (p_oReq.suiteconnexion != null) ADOCommand.CommandText += string.Format(", CODCONNEXION = N'{0}'", p_oReq.suiteconnexion.Replace("'", "''"));
                if (p_oReq.suitefolder != null) ADOCommand.CommandText += string.Format(", DISPOFOLDER = N'{0}'", p_oReq.suitefolder.Replace("'", "''"));

                // The WHERE clause uses the same converted id that passed the origin check above.
                ADOCommand.CommandText += string.Format(" WHERE IDWF = {0}",
                                    Convert.ToInt64(p_oReq.elmntid));

                // The affected-row count is not inspected, so the response reports success
                // whenever the statement runs without throwing.
                ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);




                ADOCommand = null;
                ADOConnection.Close();
                // Nulling the connection keeps the finally block from closing it a second time.
                ADOConnection = null;
            }
            catch (Exception Ex)
            {
                // Error 34 covers every failure of the update, including the permission-by-origin
                // failure raised above.
                oWorkflowUpdateResp.error.number = 34;
                oWorkflowUpdateResp.error.description = Ex.Message;

                if (Debug) { Console.WriteLine("WorkflowUpdate error : " +
                                        "HResult = [" + Ex.HResult.ToString() + "] " +
                                        ",Message = [" + Ex.Message + "]" +
                                        ", StackTrace = [" + Ex.StackTrace + "]"); }
            }
            finally
            {
                // The connection is still open here only if something threw after Open succeeded.
                if (ADOConnection != null && ADOConnection.State == (int)ObjectStateEnum.adStateOpen)
                {
                    ADOConnection.Close();
                }
            }

            // return the result
            return oWorkflowUpdateResp;
        }


        /// <summary>
        /// Delete the workflow with the given id
        /// </summary>
        /// <param name="p_oReq"> </param>
        /// <returns></returns>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public WorkflowDeleteRep WorkflowDelete(WorkflowDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("WorkflowDelete method has been called");

            // result preparation
            WorkflowDeleteRep oWorkflowDeleteResp = new WorkflowDeleteRep();
            oWorkflowDeleteResp.error = new Erreur();

            // An absent or empty list returns before the permission check, with no error and both
            // result lists left null.
            if (p_oReq.workflowslist == null || p_oReq.workflowslist.Length == 0)
            {
                return oWorkflowDeleteResp;
            }

            // Initialize the list
            oWorkflowDeleteResp.workflownotdeletedlist = new List<string>(p_oReq.workflowslist);
            // The not-deleted list starts as a copy of the whole request and each success moves
            // one id to the deleted list. A permission denial below therefore returns every id as
            // not deleted.
            oWorkflowDeleteResp.workflowdeletedlist = new List<string>();

            // Holds the id currently being processed, so the catch block can name the one that
            // failed.
            String sWFInError = null;

            // COM objects declaration
            ADODB.Connection ADOConnection = new ADODB.Connection();
            ADODB.Command ADOCommand = new ADODB.Command();
            ADODB.Recordset ADORecordset = new ADODB.Recordset();
            object oRecordsAffected = Type.Missing;

            if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_WORKFLOW_DELETE_))
            {
                oWorkflowDeleteResp.error.number = _RIGHT_WORKFLOW_DELETE_;
                oWorkflowDeleteResp.error.description = _PERMISSION_ERROR_MSG_;

                return oWorkflowDeleteResp;
            }

            // No transaction wraps the loop, so each DELETE stands on its own. For ["5","x","9"],
            // 5 is deleted, "x" throws at Convert.ToInt64, and the response has deleted [5], not
            // deleted [x, 9] and workflowinerror "x".
            try
            {
                // open connection
                ADOConnection.Open(
                    m_oLoggedUser.ActiveConnection,
                    "",
                    "",
                    (int)ADODB.ConnectOptionEnum.adConnectUnspecified);

                // Associate command with active connection
                ADOCommand.ActiveConnection = ADOConnection;

                // Loop on all workflow
                for (int i = 0; i < p_oReq.workflowslist.Length; i++)
                {
                    sWFInError = p_oReq.workflowslist[i];

                    // SECURITY  SQL requests
                    ADOCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYWORKFLOW WHERE VPNAME {0} AND IDWF = {1}",
                                                        m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].Profile),
                                                        Convert.ToInt64(sWFInError));

                    // The origin check is repeated for every id, using the same filter from
                    // m_OriginRights as in WorkflowUpdate.
                    ADORecordset = ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                    if (ADORecordset.EOF)
                    {
                        // Throwing here stops the whole loop: ids after the failing one are not
                        // attempted and stay in the not-deleted list.
                        throw new Exception("Data permission error");
                    }

                    ADOCommand.CommandText = string.Format("DELETE FROM DTSPAYWORKFLOW WHERE IDWF = {0}",
                                        Convert.ToInt64(sWFInError));
                    // The DELETE runs only after its own id passed the check just above.
                    ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    oWorkflowDeleteResp.workflowdeletedlist.Add(sWFInError);
                    // Remove drops only the first matching entry. With ["5","5"], the second pass
                    // finds no row and fails, giving deleted [5], not deleted [5] and
                    // workflowinerror "5".
                    oWorkflowDeleteResp.workflownotdeletedlist.Remove(sWFInError);
                }

                // Close connection
                ADOCommand = null;
                ADOConnection.Close();
                ADOConnection = null;
            }
            catch (Exception Ex)
            {
                // sWFInError is still null only when the failure happened before the loop, for
                // example when Open failed; workflowinerror is then left unset.
                if (sWFInError != null)
                    oWorkflowDeleteResp.workflowinerror = sWFInError;

                // Error 35 covers any failure of the deletion batch, with the exception message as
                // description.
                oWorkflowDeleteResp.error.number = 35;
                oWorkflowDeleteResp.error.description = Ex.Message;

                if (Debug)
                {
                    Console.WriteLine("WorkflowDelete error : " +
                                        "HResult = [" + Ex.HResult.ToString() + "] " +
                                        ",Message = [" + Ex.Message + "]" +
                                        ", StackTrace = [" + Ex.StackTrace + "]");
                }
            }
            finally
            {
                // Closes a connection left open by an exception; after a full run the variable is
                // already null.
                if (ADOConnection != null && ADOConnection.State == (int)ObjectStateEnum.adStateOpen)
                {
                    ADOConnection.Close();
                }
            }

            // return the result
            return oWorkflowDeleteResp;
        }
 
        /// <summary>
        /// Activate the payment workflow with the given id
        /// </summary>
        /// <param name="p_oReq"> </param>
        /// <returns></returns>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public WorkflowActivateRep WorkflowActivate(WorkflowActivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("WorkflowActivate method has been called");

            // result preparation
            WorkflowActivateRep oWorkflowActivateResp = new WorkflowActivateRep();
            oWorkflowActivateResp.error = new Erreur();

            // As with deletion, an empty or absent list returns before any rights check, with no
            // error and null result lists.
            if (p_oReq.workflowslist == null || p_oReq.workflowslist.Length == 0)
            {
                return oWorkflowActivateResp;
            }

            // Initialize the list
            oWorkflowActivateResp.workflownotactivatedlist = new List<string>(p_oReq.workflowslist);
            // Every requested id starts as not activated, which is what a denied or failed call
            // returns for ids never reached.
            oWorkflowActivateResp.workflowactivatedlist = new List<string>();

            // Remembers the id being activated so a failure can be attributed to it.
            String sWFInError = null;

            // COM objects declaration
            ADODB.Connection ADOConnection = new ADODB.Connection();
            ADODB.Command ADOCommand = new ADODB.Command();
            ADODB.Recordset ADORecordset = new ADODB.Recordset();
            object oRecordsAffected = Type.Missing;

            // This right check comes first; the separate activation policy check follows inside
            // the try.
            if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_WORKFLOW_ACTIVATE_))
            {
                oWorkflowActivateResp.error.number = _RIGHT_WORKFLOW_ACTIVATE_;
                oWorkflowActivateResp.error.description = _PERMISSION_ERROR_MSG_;

                return oWorkflowActivateResp;
            }

            try
            {
                // Check if the user can activate workflows
                PasswordPolicyWeb m_oPPW = new PasswordPolicyWeb(m_oLoggedUser);// Permission level of the user
                // The policy check throws before Open and before the loop. The caller gets error
                // 36 "Activation is disabled", every id as not activated and no workflowinerror.
                if (!m_oPPW.ActivateWorkflow)
                    throw new Exception("Activation is disabled");

                // open connection
                ADOConnection.Open(
                    m_oLoggedUser.ActiveConnection,
                    "",
                    "",
                    (int)ADODB.ConnectOptionEnum.adConnectUnspecified);

                // Associate command with active connection
                ADOCommand.ActiveConnection = ADOConnection;

                // Loop on all workflow
                for (int i = 0; i < p_oReq.workflowslist.Length; i++)
                {
                    sWFInError = p_oReq.workflowslist[i];

                    // SECURITY  SQL requests
                    ADOCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYWORKFLOW WHERE VPNAME {0} AND IDWF = {1}",
                                                        m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].Profile),
                                                        Convert.ToInt64(sWFInError));

                    // Each id must pass the origin filter before its status is changed; a failure
                    // stops the loop at that id.
                    ADORecordset = ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                    if (ADORecordset.EOF)
                    {
                        throw new Exception("Data permission error");
                    }

                    // Activation writes STATUS = 1. Repeating an id succeeds again, because the
                    // row still exists after an update.
                    ADOCommand.CommandText = string.Format("UPDATE DTSPAYWORKFLOW SET STATUS = 1 WHERE IDWF = {0}",
                                        Convert.ToInt64(sWFInError));
                    ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    oWorkflowActivateResp.workflowactivatedlist.Add(sWFInError);
                    // Each success moves one entry from the not-activated list to the activated
                    // list, so duplicates end up listed twice as activated.
                    oWorkflowActivateResp.workflownotactivatedlist.Remove(sWFInError);
                }

                // Close connection
                ADOCommand = null;
                ADOConnection.Close();
                ADOConnection = null;
            }
            catch (Exception Ex)
            {
                // Only failures inside the loop set workflowinerror; earlier activations stay
                // committed because no transaction is used.
                if (sWFInError != null)
                    oWorkflowActivateResp.workflowinerror = sWFInError;

                // Error 36 covers every failure of the activation batch.
                oWorkflowActivateResp.error.number = 36;
                oWorkflowActivateResp.error.description = Ex.Message;

                if (Debug)
                {
                    Console.WriteLine("WorkflowActivate error : " +
                                        "HResult = [" + Ex.HResult.ToString() + "] " +
                                        ",Message = [" + Ex.Message + "]" +
                                        ", StackTrace = [" + Ex.StackTrace + "]");
                }
            }
            finally
            {
                // Reached with an open connection only after an exception; on success the variable
                // was nulled.
                if (ADOConnection != null && ADOConnection.State == (int)ObjectStateEnum.adStateOpen)
                {
                    ADOConnection.Close();
                }
            }

            // return the result
            return oWorkflowActivateResp;
        }
 
        /// <summary>
        /// Deactivate the payment workflow with the given id
        /// </summary>
        /// <param name="p_oReq"> </param>
        /// <returns></returns>
        [SwaggerWcf.Attributes.SwaggerWcfTag("DTS - PAYMENT")]
        public WorkflowDeactivateRep WorkflowDeactivate(WorkflowDeactivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("WorkflowDeactivate method has been called");

            // result preparation
            WorkflowDeactivateRep oWorkflowDeactivateResp = new WorkflowDeactivateRep();
            oWorkflowDeactivateResp.error = new Erreur();

            // An absent or empty list returns at once, with no error, no rights check and null
            // result lists.
            if (p_oReq.workflowslist == null || p_oReq.workflowslist.Length == 0)
            {
                return oWorkflowDeactivateResp;
            }

            // Initialize the list
            oWorkflowDeactivateResp.workflownotdeactivatedlist = new List<string>(p_oReq.workflowslist);
            // The not-deactivated list starts as a copy of the request, and ids leave it one by
            // one as they succeed.
            oWorkflowDeactivateResp.workflowdeactivatedlist = new List<string>();

            // Set before each id's checks so the catch block can report the id that failed.
            String sWFInError = null;

            // COM objects declaration
            ADODB.Connection ADOConnection = new ADODB.Connection();
            ADODB.Command ADOCommand = new ADODB.Command();
            ADODB.Recordset ADORecordset = new ADODB.Recordset();
            object oRecordsAffected = Type.Missing;

            // The deactivation right is separate from the activation right checked by
            // WorkflowActivate.
            if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)_RIGHT_WORKFLOW_DEACTIVATE_))
            {
                oWorkflowDeactivateResp.error.number = _RIGHT_WORKFLOW_DEACTIVATE_;
                oWorkflowDeactivateResp.error.description = _PERMISSION_ERROR_MSG_;

                return oWorkflowDeactivateResp;
            }

            try
            {
                // Check if the user can deactivate workflows
                PasswordPolicyWeb m_oPPW = new PasswordPolicyWeb(m_oLoggedUser);// Permission level of the user
                // Deactivation is gated on the same ActivateWorkflow policy flag and the same
                // message as activation, so a user without it can do neither.
                if (!m_oPPW.ActivateWorkflow)
                    throw new Exception("Activation is disabled");

                // open connection
                ADOConnection.Open(
                    m_oLoggedUser.ActiveConnection,
                    "",
                    "",
                    (int)ADODB.ConnectOptionEnum.adConnectUnspecified);

                // Associate command with active connection
                ADOCommand.ActiveConnection = ADOConnection;

                // Loop on all workflow
                for (int i = 0; i < p_oReq.workflowslist.Length; i++)
                {
                    sWFInError = p_oReq.workflowslist[i];

                    // SECURITY  SQL requests
                    ADOCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYWORKFLOW WHERE VPNAME {0} AND IDWF = {1}",
                                                        m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYWORKFLOW"].Profile),
                                                        Convert.ToInt64(sWFInError));

                    // Each id is checked against the origin filter, exactly as in activation and
                    // deletion.
                    ADORecordset = ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.CommandTypeEnum.adCmdUnspecified);

                    if (ADORecordset.EOF)
                    {
                        throw new Exception("Data permission error");
                    }

                    // Deactivation writes STATUS = 0 and touches no other column.
                    ADOCommand.CommandText = string.Format("UPDATE DTSPAYWORKFLOW SET STATUS = 0 WHERE IDWF = {0}",
                                        Convert.ToInt64(sWFInError));
                    ADOCommand.Execute(out oRecordsAffected, System.Reflection.Missing.Value, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    oWorkflowDeactivateResp.workflowdeactivatedlist.Add(sWFInError);
                    // Remove takes out one occurrence of the id per successful pass.
                    oWorkflowDeactivateResp.workflownotdeactivatedlist.Remove(sWFInError);
                }

                // Close connection
                ADOCommand = null;
                ADOConnection.Close();
                ADOConnection = null;
            }
            catch (Exception Ex)
            {
                // Left unset when the failure came from the policy check or from Open, before any
                // id was taken.
                if (sWFInError != null)
                    oWorkflowDeactivateResp.workflowinerror = sWFInError;

                // Error 37 covers every failure of the deactivation batch.
                oWorkflowDeactivateResp.error.number = 37;
                oWorkflowDeactivateResp.error.description = Ex.Message;

                if (Debug)
                {
                    Console.WriteLine("WorkflowDeactivate error : " +
                                        "HResult = [" + Ex.HResult.ToString() + "] " +
                                        ",Message = [" + Ex.Message + "]" +
                                        ", StackTrace = [" + Ex.StackTrace + "]");
                }
            }
            finally
            {
                // Closes a connection left open by an exception; ids already deactivated are not
                // reverted.
                if (ADOConnection != null && ADOConnection.State == (int)ObjectStateEnum.adStateOpen)
                {
                    ADOConnection.Close();
                }
            }

            // return the result
            return oWorkflowDeactivateResp;
        }
         #endregion Public methods
    }
}
