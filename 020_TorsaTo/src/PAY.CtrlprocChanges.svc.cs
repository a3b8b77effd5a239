/*
 * Creates, updates, deletes, activates and deactivates control procedures, each stored as a
 * DTSPAYPROC row that owns ordered DTSPAYPROC_TASK rows, which in turn own DTSPAYPROC_TASK_DATA
 * name/value rows. Every method checks a right of the logged user, opens an ADODB connection from
 * that user's ActiveConnection, and builds SQL text with string.Format, doubling single quotes in
 * the string values it embeds. Create and Update run inside one transaction that the finally block
 * rolls back whenever the connection is still open, so only a path that reaches CommitTrans and
 * then Close keeps its writes. Delete, Activate and Deactivate take a list of ids, work on them
 * one at a time without a transaction, and report which ids were processed, which were not, and
 * which one failed. Errors are returned in result.error rather than thrown, with fixed numbers 39
 * to 43 per method, or the right constant itself when permission is refused.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Data.SqlClient;
using DevTrends.WCFDataAnnotations;
using ADODB;
using System.Web.Configuration;
using SwaggerWcf.Attributes;
using System.Xml.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using Sage.SCDTSCommonLib;
using System.Security.Policy;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace TorsaTo
{
    public partial class PAY : IPAY
    {
        #region Control Procedures (CtrlprocCreate, CtrlprocUpdate, CtrlprocDelete, CtrlprocActivate, CtrlprocDeactivate)

        // Create control procedure
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public CtrlprocCreateRep CtrlprocCreate(CtrlprocCreateReq p_oReq)
        {
            if (Debug) Console.WriteLine("CtrlprocCreate method has been called");

            // The error object is created before any check so that every return path, including
            // the early permission refusal, hands back a non-null error.
            CtrlprocCreateRep result = new CtrlprocCreateRep();
            result.error = new Erreur();

            ADODB.Connection objConnection = new ADODB.Connection();
            ADODB.Command objCommand = new ADODB.Command();
            ADODB.Recordset objRecordset = new ADODB.Recordset();
            // Only used as the out argument receiving the records-affected count of each Execute
            // call.
            object o = Type.Missing;

            // The random number tags the rows inserted by this call so they can be found again by
            // SELECT, since the INSERTs return no id.
            Random clRandom = new Random();

            try
            {
                // The right constant is cast to the UMAPI enum for the check; on refusal the same
                // constant is returned as the error number and nothing has been opened, so the
                // finally block finds the connection closed and does nothing.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_CTRLPROC_CREATE_))
                {
                    result.error.number = _RIGHT_CTRLPROC_CREATE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return (result);
                }

                objConnection.Open(m_oLoggedUser.ActiveConnection);
                objCommand.ActiveConnection = objConnection;

                // Read for its ActivateCtrlproc flag, which decides the starting STATUS of the new
                // procedure below.
                UMAPILib.PasswordPolicyWeb pppw = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);

                objConnection.BeginTrans();

                // Called inside the open transaction before any insert; if it throws, the catch
                // reports error 39 and the finally block rolls the transaction back.
                m_CheckOrigin(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].Profile, objConnection, p_oReq.product);

                // Random.Next gives a non-negative int, so strRandom holds only digits and is
                // embedded unquoted in the SQL.
                string strRandom = clRandom.Next().ToString();
                DateTime Now = DateTime.Now;

                // STATUS is 0 when activation is enabled and 1 otherwise, matching Deactivate
                // (sets 0) and Activate (sets 1): with activation on, a new procedure waits for an
                // explicit CtrlprocActivate. The product is prefixed with "" so a null product
                // becomes an empty string instead of throwing on Replace.
                objCommand.CommandText = string.Format(@"INSERT INTO DTSPAYPROC (STATUS, LABEL, VPNAME, CONTINUEAFTERTKERR, RANDOM, RECDATE)
                                                            VALUES ({0}, N'{1}', N'{2}', {3}, {4}, ?)",
                                                        pppw.ActivateCtrlproc ? 0 : 1,
                                                        p_oReq.description.Replace("'", "''"),
                                                        ("" + p_oReq.product).Replace("'", "''"),
                                                        p_oReq.continueafter,
                                                        strRandom
                                                    );

                // The ? placeholder is bound positionally to this parameter; it stays on the
                // command for every later statement until removed, so the SELECT and all task
                // INSERT/SELECT pairs below compare against the same Now value.
                objCommand.Parameters.Append(objCommand.CreateParameter("RECDATE", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, Now));

                objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // Finds the new row by the same product, random tag, label and timestamp that were
                // just inserted; this is how the generated IDPROC is recovered.
                objCommand.CommandText = string.Format(@"SELECT IDPROC FROM DTSPAYPROC WHERE VPNAME = N'{0}' AND RANDOM = {1} AND LABEL = N'{2}' AND RECDATE = ?", ("" + p_oReq.product).Replace("'", "''"), strRandom, p_oReq.description.Replace("'", "''"));

                objRecordset = objCommand.Execute(out o, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                // No matching row aborts the whole creation, and the finally block rolls back the
                // procedure insert.
                if (objRecordset.EOF) throw new Exception("Can't get proc id");

                // The id is turned into a string and embedded unquoted as the IDPROC in every
                // following statement and returned to the caller as elmntid.
                result.elmntid = "" + ((dynamic)objRecordset.Fields[0].Value).ToString();

                // A null ctrlpoints list creates a procedure with no tasks but still links it to
                // the workflow.
                if (p_oReq.ctrlpoints != null)
                {
                    for (int i = 0; i < p_oReq.ctrlpoints.Count; i++)
                    {
                        // TASKPOS is 1-based, so the first control point gets position 1; the
                        // label is always the literal "LABEL", and the task type is taken from the
                        // request unquoted.
                        objCommand.CommandText = string.Format(@"INSERT INTO DTSPAYPROC_TASK (IDPROC, RANDOM, TASKPOS, LABEL, TASKTYPE, RECDATE)
                                                                    VALUES ({0}, {1}, {2}, N'{3}', {4}, ?)",
                                                                result.elmntid, strRandom, i + 1, "LABEL", p_oReq.ctrlpoints[i].type
                                                            );

                        objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                        // Same recovery technique as for the procedure: the task row is found by
                        // its parent id, random tag, position, label, type and the shared RECDATE
                        // parameter.
                        objCommand.CommandText = string.Format(@"SELECT IDTASK FROM DTSPAYPROC_TASK WHERE IDPROC = {0} AND RANDOM = {1} AND TASKPOS = {2} AND LABEL = N'{3}' AND TASKTYPE = {4} AND RECDATE = ?", result.elmntid, strRandom, i + 1, "LABEL", p_oReq.ctrlpoints[i].type);

                        objRecordset = objCommand.Execute(out o, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                        if (objRecordset.EOF) throw new Exception("Can't get task id");

                        string strTask = "" + ((dynamic)objRecordset.Fields[0].Value).ToString();

                        // A control point whose data list is null throws here, which is caught as
                        // error 39 and rolls back everything inserted so far.
                        for (int j = 0; j < p_oReq.ctrlpoints[i].data.Count; j++)
                        {
                            // A data name equal to "RISKTRANSID" gets its index appended, so a
                            // third item named RISKTRANSID (j = 2) is stored as "RISKTRANSID2";
                            // other names and all values are stored as given, with quotes doubled.
                            objCommand.CommandText = string.Format(@"INSERT INTO DTSPAYPROC_TASK_DATA (IDTASK, DATANAME, TVARCHAR)
                                                                        VALUES ({0}, N'{1}', N'{2}')",
                                                                    strTask, ("" + (p_oReq.ctrlpoints[i].data[j].name == "RISKTRANSID" ? "RISKTRANSID" + j.ToString() : p_oReq.ctrlpoints[i].data[j].name)).Replace("'", "''"), ("" + p_oReq.ctrlpoints[i].data[j].value).Replace("'", "''"));

                            objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        }
                    }
                }

                // Removes the RECDATE parameter because the workflow INSERT has no ? placeholder;
                // leaving it attached would give the command more parameters than markers.
                objCommand.Parameters.Delete(0);
                // Links the procedure to the requested workflow; p_oReq.workflow is formatted
                // unquoted into the statement.
                objCommand.CommandText = string.Format(@"INSERT INTO DTSPAYWORKFLOWPROC (IDPROC, IDWF) VALUES ({0}, {1})",result.elmntid,p_oReq.workflow);

                objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                // Only after commit are the command and connection released; setting objConnection
                // to null makes the finally block skip its rollback.
                objConnection.CommitTrans();

                objCommand = null;

                objConnection.Close();
                objConnection = null;
            }
            catch (System.Exception e)
            {
                // Any failure after the permission check lands here with error number 39 and the
                // exception message; the transaction is undone in finally, so elmntid may hold an
                // id that no longer exists.
                result.error.number = 39;
                result.error.description = e.Message;
                if (Debug) Console.WriteLine("CtrlprocCreate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // Still open here means the method did not reach the normal close, so whatever the
                // transaction wrote is rolled back before closing.
                if (objConnection != null && objConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    objConnection.RollbackTrans();
                    objConnection.Close();
                }
            }
            return (result);
        }

        // Update control procedure
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public CtrlprocUpdateRep CtrlprocUpdate(CtrlprocUpdateReq p_oReq)
        {
            if (Debug) Console.WriteLine("CtrlprocUpdate method has been called");

            CtrlprocUpdateRep result = new CtrlprocUpdateRep();
            result.error = new Erreur();

            ADODB.Connection objConnection = new ADODB.Connection();
            ADODB.Command objCommand = new ADODB.Command();
            ADODB.Recordset objRecordset = new ADODB.Recordset();
            object o = Type.Missing;

            Random clRandom = new Random();

            try
            {
                // On refusal the right constant is returned as the error number and no connection
                // is opened.
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_CTRLPROC_UPDATE_))
                {
                    result.error.number = _RIGHT_CTRLPROC_UPDATE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return (result);
                }

                // A null ctrlpoints list returns at once with no error and leaves the procedure
                // untouched; an empty list instead goes on and removes all its tasks.
                if (p_oReq.ctrlpoints == null) return (result);

                objConnection.Open(m_oLoggedUser.ActiveConnection);
                objCommand.ActiveConnection = objConnection;

                // Deleting the old tasks and inserting the new ones happen in one transaction, so
                // a failure part way leaves the previous task set in place.
                objConnection.BeginTrans();

                // The request id is escaped once and reused as a quoted N'' literal in every
                // statement of this method.
                string strIdProc = ("" + p_oReq.elmntid).Replace("'", "''");

                // m_OriginRights supplies the text that completes the VPNAME condition for the
                // widget profile; the row must both exist and satisfy it, otherwise the update is
                // refused.
                objCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYPROC WHERE VPNAME {0} AND IDPROC = N'{1}'", m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].Profile), strIdProc);

                objRecordset = objCommand.Execute(out o, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                // This message covers both an unknown id and one outside the caller's origin
                // rights; it becomes error 40.
                if (objRecordset.EOF) throw new Exception("Data permission error");

                // Replaces rather than merges: every existing task of the procedure is deleted
                // before the request's control points are written back.
                objCommand.CommandText = string.Format(@"DELETE FROM DTSPAYPROC_TASK WHERE IDPROC = N'{0}'", strIdProc);

                objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                if (p_oReq.ctrlpoints != null)
                {
                    // One random tag and timestamp serve all tasks of this update, and TASKPOS
                    // keeps each pair distinct.
                    string strRandom = clRandom.Next().ToString();
                    DateTime Now = DateTime.Now;

                    for (int i = 0; i < p_oReq.ctrlpoints.Count; i++)
                    {
                        objCommand.CommandText = string.Format(@"INSERT INTO DTSPAYPROC_TASK (IDPROC, RANDOM, TASKPOS, LABEL, TASKTYPE, RECDATE)
                                                                    VALUES (N'{0}', {1}, {2}, N'{3}', {4}, ?)",
                                                                strIdProc, strRandom, i + 1, "LABEL", p_oReq.ctrlpoints[i].type
                                                            );

                        // Appended each iteration and removed again after the SELECT below, so the
                        // command carries exactly one parameter for each INSERT/SELECT pair.
                        objCommand.Parameters.Append(objCommand.CreateParameter("RECDATE", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, Now));

                        objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                        objCommand.CommandText = string.Format(@"SELECT IDTASK FROM DTSPAYPROC_TASK WHERE IDPROC = N'{0}' AND RANDOM = {1} AND TASKPOS = {2} AND LABEL = N'{3}' AND TASKTYPE = {4} AND RECDATE = ?", strIdProc, strRandom, i + 1, "LABEL", p_oReq.ctrlpoints[i].type);

                        objRecordset = objCommand.Execute(out o, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified);
                        // A missing task row aborts the whole update, and the finally block
                        // restores the deleted tasks by rolling back.
                        if (objRecordset.EOF) throw new Exception("Can't get task id");

                        string strTask = "" + ((dynamic)objRecordset.Fields[0].Value).ToString();

                        // The data INSERTs have no ? placeholder, so the parameter is removed
                        // before them and appended again for the next control point.
                        objCommand.Parameters.Delete(0);
                        for (int j = 0; j < p_oReq.ctrlpoints[i].data.Count; j++)
                        {
                            // Same naming rule as in create: an item named RISKTRANSID is stored
                            // with its index appended, for example RISKTRANSID0 for the first
                            // item.
                            objCommand.CommandText = string.Format(@"INSERT INTO DTSPAYPROC_TASK_DATA (IDTASK, DATANAME, TVARCHAR)
                                                                        VALUES ({0}, N'{1}', N'{2}')",
                                                                    strTask, ("" + (p_oReq.ctrlpoints[i].data[j].name == "RISKTRANSID" ? "RISKTRANSID" + j.ToString() : p_oReq.ctrlpoints[i].data[j].name)).Replace("'", "''"), ("" + p_oReq.ctrlpoints[i].data[j].value).Replace("'", "''"));

                            objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);
                        }
                    }
                }

                // Commit happens only after every control point and data item is written; a null
                // data list on any control point throws before this and rolls everything back.
                objConnection.CommitTrans();

                objCommand = null;

                objConnection.Close();
                objConnection = null;
            }
            catch (System.Exception e)
            {
                // Error 40 covers permission, lookup and SQL failures alike; the message is the
                // only way to tell them apart.
                result.error.number = 40;
                result.error.description = e.Message;
                if (Debug) Console.WriteLine("CtrlprocUpdate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // Reached open only on failure, which undoes both the task deletion and any
                // partial inserts.
                if (objConnection != null && objConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    objConnection.RollbackTrans();
                    objConnection.Close();
                }
            }
            return (result);
        }

        // Delete control procedure
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public CtrlprocDeleteRep CtrlprocDelete(CtrlprocDeleteReq p_oReq)
        {
            if (Debug) Console.WriteLine("CtrlprocDelete method has been called");

            CtrlprocDeleteRep result = new CtrlprocDeleteRep();
            result.error = new Erreur();

            // An empty or null list returns before the permission check, with no error and with
            // neither result list filled in.
            if (p_oReq.ctrlprocslist == null || p_oReq.ctrlprocslist.Length == 0) return (result);

            // Every requested id starts in the not-deleted list and is moved to the deleted list
            // one by one as it succeeds, so on failure the not-deleted list shows exactly what
            // remained.
            result.ctrlprocnotdeletedlist = new List<string>(p_oReq.ctrlprocslist);
            result.ctrlprocdeletedlist = new List<string>();

            string strCtrlproc = null;

            ADODB.Connection objConnection = new ADODB.Connection();
            ADODB.Command objCommand = new ADODB.Command();
            ADODB.Recordset objRecordset = new ADODB.Recordset();
            object o = Type.Missing;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_CTRLPROC_DELETE_))
                {
                    result.error.number = _RIGHT_CTRLPROC_DELETE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return (result);
                }

                objConnection.Open(m_oLoggedUser.ActiveConnection);
                objCommand.ActiveConnection = objConnection;

                // No transaction is opened, so each DELETE is final as soon as it runs; a failure
                // stops the loop but keeps the ids already deleted.
                for (int i = 0; i < p_oReq.ctrlprocslist.Length; i++)
                {
                    strCtrlproc = p_oReq.ctrlprocslist[i];

                    // Each id is checked against the caller's origin rights before its delete; an
                    // id that does not exist or is outside those rights stops the loop with error
                    // 41.
                    objCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYPROC WHERE VPNAME {0} AND IDPROC = N'{1}'", m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].Profile), ("" + strCtrlproc).Replace("'", "''"));

                    if (objCommand.Execute(out o, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified).EOF)
                        throw new Exception("Data permission error");

                    // Only the DTSPAYPROC row is deleted here; no statement in this method touches
                    // the task, task data or workflow link tables.
                    objCommand.CommandText = string.Format(@"DELETE FROM DTSPAYPROC WHERE IDPROC = N'{0}'", ("" + strCtrlproc).Replace("'", "''"));

                    objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    // Remove drops only the first matching entry; if the same id is listed twice,
                    // the second pass finds the row gone, fails the check and reports that id in
                    // error.
                    result.ctrlprocdeletedlist.Add(strCtrlproc);
                    result.ctrlprocnotdeletedlist.Remove(strCtrlproc);
                }

                objCommand = null;

                objConnection.Close();
                objConnection = null;
            }
            catch (System.Exception e)
            {
                // strCtrlproc is set only once the loop starts, so a failure while opening the
                // connection reports no id in error.
                if (strCtrlproc != null) result.ctrlprocinerror = strCtrlproc;
                result.error.number = 41;
                result.error.description = e.Message;
                if (Debug) Console.WriteLine("CtrlprocDelete error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // No rollback is needed here because nothing runs inside a transaction; the
                // connection is only closed.
                if (objConnection != null && objConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    objConnection.Close();
                }
            }
            return (result);
        }

        // Activate control procedure
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public CtrlprocActivateRep CtrlprocActivate(CtrlprocActivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("CtrlprocActivate method has been called");

            CtrlprocActivateRep result = new CtrlprocActivateRep();
            result.error = new Erreur();

            // As in delete, an empty or null list returns before the permission check with no
            // error and unset result lists.
            if (p_oReq.ctrlprocslist == null || p_oReq.ctrlprocslist.Length == 0) return (result);

            result.ctrlprocnotactivatedlist = new List<string>(p_oReq.ctrlprocslist);
            result.ctrlprocactivatedlist = new List<string>();

            string strCtrlproc = null;

            ADODB.Connection objConnection = new ADODB.Connection();
            ADODB.Command objCommand = new ADODB.Command();
            ADODB.Recordset objRecordset = new ADODB.Recordset();
            object o = Type.Missing;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_CTRLPROC_ACTIVATE_))
                {
                    result.error.number = _RIGHT_CTRLPROC_ACTIVATE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return (result);
                }
                UMAPILib.PasswordPolicyWeb pppw = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);
                // When the password policy disables activation, the request fails with error 42
                // before any connection is opened and before any id is tried.
                if (!pppw.ActivateCtrlproc) throw (new Exception("Activation is disabled"));

                objConnection.Open(m_oLoggedUser.ActiveConnection);
                objCommand.ActiveConnection = objConnection;

                for (int i = 0; i < p_oReq.ctrlprocslist.Length; i++)
                {
                    strCtrlproc = p_oReq.ctrlprocslist[i];

                    objCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYPROC WHERE VPNAME {0} AND IDPROC = N'{1}'", m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].Profile), ("" + strCtrlproc).Replace("'", "''"));

                    if (objCommand.Execute(out o, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified).EOF)
                        throw new Exception("Data permission error");

                    // STATUS 1 is the active state, matching the value create uses when the
                    // activation feature is off.
                    objCommand.CommandText = string.Format(@"UPDATE DTSPAYPROC SET STATUS = 1 WHERE IDPROC = N'{0}'", ("" + strCtrlproc).Replace("'", "''"));

                    objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    // Ids move from the not-activated to the activated list as each update
                    // succeeds; already active procedures are updated again and still counted as
                    // activated.
                    result.ctrlprocactivatedlist.Add(strCtrlproc);
                    result.ctrlprocnotactivatedlist.Remove(strCtrlproc);
                }

                objCommand = null;

                objConnection.Close();
                objConnection = null;
            }
            catch (System.Exception e)
            {
                // The id being processed at the time of failure is reported; earlier ids stay
                // activated because each update stands alone.
                if (strCtrlproc != null) result.ctrlprocinerror = strCtrlproc;
                result.error.number = 42;
                result.error.description = e.Message;
                if (Debug) Console.WriteLine("CtrlprocActivate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                if (objConnection != null && objConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    objConnection.Close();
                }
            }
            return (result);
        }

        // Deactivate control procedure
        [SwaggerWcfTag("DTS - PAYMENT", false)]
        public CtrlprocDeactivateRep CtrlprocDeactivate(CtrlprocDeactivateReq p_oReq)
        {
            if (Debug) Console.WriteLine("CtrlprocDeactivate method has been called");

            CtrlprocDeactivateRep result = new CtrlprocDeactivateRep();
            result.error = new Erreur();

            if (p_oReq.ctrlprocslist == null || p_oReq.ctrlprocslist.Length == 0) return (result);

            result.ctrlprocnotdeactivatedlist = new List<string>(p_oReq.ctrlprocslist);
            result.ctrlprocdeactivatedlist = new List<string>();

            string strCtrlproc = null;

            ADODB.Connection objConnection = new ADODB.Connection();
            ADODB.Command objCommand = new ADODB.Command();
            ADODB.Recordset objRecordset = new ADODB.Recordset();
            object o = Type.Missing;

            try
            {
                if (!m_oLoggedUser.IsAllowedTo((UMAPILib.UmapiEnums.UmapiFunctionsEnum)_RIGHT_CTRLPROC_DEACTIVATE_))
                {
                    result.error.number = _RIGHT_CTRLPROC_DEACTIVATE_;
                    result.error.description = _PERMISSION_ERROR_MSG_;
                    return (result);
                }
                UMAPILib.PasswordPolicyWeb pppw = new UMAPILib.PasswordPolicyWeb(m_oLoggedUser);
                // Deactivation is tied to the same ActivateCtrlproc flag as activation, so with
                // the feature off neither operation can change STATUS; this fails as error 43.
                if (!pppw.ActivateCtrlproc) throw (new Exception("Activation is disabled"));

                objConnection.Open(m_oLoggedUser.ActiveConnection);
                objCommand.ActiveConnection = objConnection;

                for (int i = 0; i < p_oReq.ctrlprocslist.Length; i++)
                {
                    strCtrlproc = p_oReq.ctrlprocslist[i];

                    // Uses the same origin-rights check as delete and activate; a failing id stops
                    // the loop and the ids after it are left untouched.
                    objCommand.CommandText = string.Format(@"SELECT 1 FROM DTSPAYPROC WHERE VPNAME {0} AND IDPROC = N'{1}'", m_OriginRights(m_dicWidgetInfo[m_strWebWorkgroup].DicoWidgetInfos["PAYCTRLPROC"].Profile), ("" + strCtrlproc).Replace("'", "''"));

                    if (objCommand.Execute(out o, Type.Missing, (int)ADODB.CommandTypeEnum.adCmdUnspecified).EOF)
                        throw new Exception("Data permission error");

                    // STATUS 0 is the inactive state, the same value create assigns when
                    // activation is enabled.
                    objCommand.CommandText = string.Format(@"UPDATE DTSPAYPROC SET STATUS = 0 WHERE IDPROC = N'{0}'", ("" + strCtrlproc).Replace("'", "''"));

                    objCommand.Execute(out o, Type.Missing, (int)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                    result.ctrlprocdeactivatedlist.Add(strCtrlproc);
                    result.ctrlprocnotdeactivatedlist.Remove(strCtrlproc);
                }

                objCommand = null;

                objConnection.Close();
                objConnection = null;
            }
            catch (System.Exception e)
            {
                if (strCtrlproc != null) result.ctrlprocinerror = strCtrlproc;
                // Error 43 with ctrlprocinerror set to the failing id; ids already deactivated
                // before it keep STATUS 0.
                result.error.number = 43;
                result.error.description = e.Message;
                if (Debug) Console.WriteLine("CtrlprocDeactivate error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                if (objConnection != null && objConnection.State == (int)ADODB.ObjectStateEnum.adStateOpen)
                {
                    objConnection.Close();
                }
            }
            return (result);
        }
        #endregion
    }
}
