/*
 * Saves, deletes and lists a user's list customizations, each a view or a filter, in the table
 * named by TableName, and keeps each user's default entry per table and type in the table named
 * TableName + "_SEL". TableName must be set before any call, because every SQL text is formatted
 * with it. Each public method first checks the logged user's right with IsAllowedTo, then opens a
 * connection from the user's ActiveConnection and runs ADODB commands whose "?" parameters bind by
 * position, so the order of Append calls must follow the order of the placeholders. Save and
 * delete verify ownership through checkListCustomOwner, which leaves the id parameter on the
 * shared command. Failures inside each method's try block are caught and returned in the reply's
 * error field as an HResult and a message.
 */
using System;
using System.Dynamic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Security.Cryptography;
using System.Security.Principal;
using System.ComponentModel.DataAnnotations;
using ADODB;
using UMAPILib;



namespace Sage.SCDTSCommonLib
{
    public class ListCustom
    {
        /// <summary>
        /// The logged user supplies the rights check, the value passed to Connection.Open, and the
        /// Code written to OWNER and USER_CODE.
        /// </summary>
        private UMAPILib.UMAPIUser m_oLoggedUser;
        public ListCustom(UMAPIUser p_oLoggedUser)
        {
            m_oLoggedUser = p_oLoggedUser;
        }
        /// <summary>
        /// When true, each public method writes its name and any caught exception to the console.
        /// </summary>
        public bool Debug { get; set; }
        /// <summary>
        /// Base table name, formatted directly into each SQL text; the table of defaults is this
        /// name followed by "_SEL".
        /// </summary>
        public string TableName { get; set; }
        /// <summary>
        /// These numbers are stored in the TYPE column. Requests give the type as a name, which is
        /// parsed ignoring case, so "View" and "FILTER" both parse; an unknown name makes
        /// Enum.Parse throw, and the method returns that error.
        /// </summary>
        enum ListCustomizationType //user view = 0/user filter = 1
        {
            view = 0,
            filter = 1,
        }
        /// <summary>
        /// Returns true when id is empty (a new entry) or when a row with that ID is owned by the
        /// logged user. The id parameter is appended before the empty test, so on every return the
        /// command holds it at index 0; callers remove it with Parameters.Delete(0) before they
        /// reuse the command.
        /// </summary>
        bool checkListCustomOwner(ref ADODB.Command p_oCmd, string id)
        {
            ADODB.Recordset oRs = new ADODB.Recordset();
            object nbRecord;
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, id));
            if (string.IsNullOrEmpty(id))
                return true;
            // The placeholders bind in append order: id first, then the user's Code.
            p_oCmd.CommandText = string.Format("SELECT 1 FROM {0} WHERE ID=? AND OWNER=?", TableName);
            p_oCmd.Parameters.Append(p_oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
            oRs = (ADODB.Recordset)p_oCmd.Execute(out nbRecord);
            // Removes only the OWNER parameter, leaving id at index 0 as the callers expect.
            p_oCmd.Parameters.Delete(1);
            // Any row means the user owns the entry; EOF means the id is unknown or owned by
            // someone else.
            bool r = !oRs.EOF;
            oRs.Close();
            return r;
        }
        /// <summary>
        /// Creates an entry when id is empty and updates it otherwise. The rights, ownership and
        /// label checks come first, then the write, and then the user's default for the table and
        /// type is set or cleared. The reply carries the entry id, which is a new GUID on create.
        /// </summary>
        public ListCustomSaveRep ListCustomSave(ListCustomSaveReq p_oReq, int RightViewCreate, int RightViewUpdate,int RightFilterCreate,int RightFilterUpdate)
        {
            if (Debug) Console.WriteLine("ListCustomSave method has been called");

            ListCustomSaveRep r = new ListCustomSaveRep();
            r.error = new Erreur();
            r.id = p_oReq.id;
            ADODB.Connection oCnx = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            object nbRecord;
            ListCustomizationType type;
            try
            {
                type = (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);
                bool isnew = string.IsNullOrEmpty(p_oReq.id); //in case of new object, id is empty
                int RightFunction;
                // The four rights are picked by new or existing and by view or filter; for
                // example, an update of a filter checks RightFilterUpdate, which is also the error
                // number if the user is refused.
                if (isnew)
                    RightFunction = type == ListCustomizationType.view ? RightViewCreate : RightFilterCreate;
                else
                    RightFunction = type == ListCustomizationType.view ? RightViewUpdate : RightFilterUpdate;

                // The request is refused before any connection is opened, so the finally block
                // finds nothing to close.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)RightFunction))
                {
                    r.error.number = RightFunction;
                    r.error.description = "Permission error";
                    return r;
                }
                oCnx.Open(m_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oCnx;

                // An id owned by another user is refused with the same permission error as a
                // missing right.
                if (!checkListCustomOwner(ref oCmd, p_oReq.id))
                {
                    r.error.number = RightFunction;
                    r.error.description = "Permission error";
                    oCmd = null;
                    oCnx.Close();
                    oCnx = null;
                    return r;
                }

                // Drops the id parameter left by checkListCustomOwner, so the three placeholders
                // below bind in order.
                oCmd.Parameters.Delete(0);
                // Labels must be unique per table and type, ignoring case: "Open" collides with an
                // existing "open".
                oCmd.CommandText = string.Format("SELECT 1 FROM {0} WHERE TABLEID=? AND TYPE=? AND LOWER(LABEL)=LOWER(?)", TableName);
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.table));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, (int)type));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oReq.label));
                // On update the entry's own row is excluded, so keeping its current label does not
                // count as a duplicate.
                if (!isnew)
                {
                    oCmd.CommandText += " AND ID<>?";
                    oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, p_oReq.id));
                }

                oRs = (ADODB.Recordset)oCmd.Execute(out nbRecord);
                // A duplicate returns error 409 and writes nothing.
                if (!oRs.EOF)
                {
                    r.error.number = 409;
                    r.error.description = "Duplicate";       //Conflict
                }
                else
                {
                    // Clears every parameter before the write, because the next statement binds a
                    // different list of placeholders.
                    while (oCmd.Parameters.Count > 0)
                        oCmd.Parameters.Delete(0);

                    if (isnew)
                    {
                        // The new id is written into the SQL text itself and returned in r.id; the
                        // other values are bound through placeholders.
                        r.id = Guid.NewGuid().ToString();
                        oCmd.CommandText = string.Format(
                            "INSERT INTO {0} (ID,OWNER,SHARED,VALUE,LABEL,TABLEID,TYPE) VALUES('{1}',?,?,?,?,?,?)",
                            TableName,
                            r.id);
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                        // SHARED is stored as 1 unless shared is false, in which case it is stored
                        // as 0.
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, (p_oReq.shared != false) ? 1 : 0));
                        oCmd.Parameters[1].NumericScale = 0; //NumericScale => prop pour base de donnée Bit
                        oCmd.Parameters[1].Precision = 5;   //Precision => prop pour nombre de chiffre à la décimal de base de donnée Bit, mini valeur = 5
                        //The Precision property indicates the maximum number of digits that are used to represent the Value.
                        //The NumericScale property indicates the number of digits to the right of the decimal point in Value.
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarBinary, ParameterDirectionEnum.adParamInput, 3000, p_oReq.value));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oReq.label));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.table));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, (int)type));

                        // adExecuteNoRecords skips building a recordset for the write.
                        oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                    else
                    {
                        // The OWNER condition limits the update to the user's own row, in addition
                        // to the ownership check.
                        oCmd.CommandText = string.Format(
                            "UPDATE {0} SET SHARED=?,VALUE=?,LABEL=? WHERE OWNER=? AND ID=?",
                            TableName);
                        // The parameter list was just cleared, so SHARED sits at index 0 here
                        // rather than at index 1 as on insert.
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, (p_oReq.shared != false) ? 1 : 0));
                        oCmd.Parameters[0].NumericScale = 0; //NumericScale => prop pour base de donnée Bit
                        oCmd.Parameters[0].Precision = 5;   //Precision => prop pour nombre de chiffre à la décimal de base de donnée Bit, mini valeur = 5
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarBinary, ParameterDirectionEnum.adParamInput, 3000, p_oReq.value));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_oReq.label));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, r.id));
                        
                        oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                    // set default
                    while (oCmd.Parameters.Count > 0)
                        oCmd.Parameters.Delete(0);
                    // When the entry is made the default, the user's previous default for this
                    // table and type is deleted first and then this entry's _SEL row is inserted,
                    // so this path leaves the user with this single default for that table and
                    // type.
                    if (p_oReq.isdefault)
                    {
                        oCmd.CommandText = string.Format(
                            "DELETE FROM {0}_SEL WHERE ID IN(SELECT S.ID FROM {0}_SEL S \r\n"
                            + "INNER JOIN {0} L ON S.ID=L.ID WHERE S.USER_CODE=? AND TABLEID=? AND TYPE=?)",
                            TableName);
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.table));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, (int)type));
                        oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);

                        while (oCmd.Parameters.Count > 0)
                            oCmd.Parameters.Delete(0);

                        oCmd.CommandText = string.Format("INSERT INTO {0}_SEL (ID,USER_CODE) VALUES(?,?)", TableName);
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, r.id));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                        oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                    else
                    {
                        // When the entry is not the default, only this entry's _SEL row for the
                        // user is removed; a default the user has on another entry stays.
                        oCmd.CommandText = string.Format("DELETE FROM {0}_SEL WHERE ID=? AND USER_CODE=?", TableName);
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, r.id));
                        oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                        oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                    }
                }
                // Closes the recordset from the duplicate query and then the connection; oCnx is
                // set to null so the finally block skips it.
                oRs.Close();
                oCmd = null;
                oCnx.Close();
                oCnx = null;
            }
            catch (Exception e)
            {
                // Any failure in the try block, such as a bad type name or a database error,
                // becomes the reply's error as its HResult and message.
                r.error.number = e.HResult;
                r.error.description = e.Message;
                if (Debug) Console.WriteLine("ListCustomSave error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                // Closes a connection that is still open after an exception.
                if (oCnx != null && oCnx.State == (int)ObjectStateEnum.adStateOpen)
                    oCnx.Close();
            }
            return r;
        }
        /// <summary>
        /// Deletes an owned entry, together with the user's default row for it, inside one
        /// transaction. The right checked is RightViewDelete or RightFilterDelete depending on the
        /// type, and that number is the error returned on refusal.
        /// </summary>
        public ListCustomDeleteRep ListCustomDelete(ListCustomDeleteReq p_oReq, int RightViewDelete, int RightFilterDelete)
        {
            if (Debug) Console.WriteLine("ListCustomDelete method has been called");
            ListCustomDeleteRep r = new ListCustomDeleteRep();
            r.error = new Erreur();

            ADODB.Connection oCnx = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            object nbRecord;
            int transactionid = 0;
            ListCustomizationType type;
            try
            {
                type = (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);

                int RightFunction = type == ListCustomizationType.view ? RightViewDelete : RightFilterDelete;
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)RightFunction))
                {
                    r.error.number = RightFunction;
                    r.error.description = "Permission error";    //Forbidden
                    return r;
                }

                oCnx.Open(m_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oCnx;

                // An empty id passes this check, just as a new entry does in save.
                if (!checkListCustomOwner(ref oCmd, p_oReq.id))
                {
                    r.error.number = RightFunction;
                    r.error.description = "Permission error";    //Forbidden  
                    oCmd = null;
                    oCnx.Close();
                    oCnx = null;
                    return r;
                }

                // Drops the id parameter left by the ownership check.
                oCmd.Parameters.Delete(0);

                // BeginTrans returns the nesting level, which is 1 or more, so a non-zero
                // transactionid tells the finally block that a transaction is open.
                transactionid = oCnx.BeginTrans();
                // The TYPE condition removes the row only when the request's type matches the
                // stored one.
                oCmd.CommandText = string.Format("DELETE FROM {0} WHERE ID=? AND OWNER=? AND TYPE=?", TableName);
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, p_oReq.id));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, (int)type));

                oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                while (oCmd.Parameters.Count > 0)
                    oCmd.Parameters.Delete(0);

                // Only the logged user's _SEL row for this id is removed here.
                oCmd.CommandText = string.Format("DELETE FROM {0}_SEL WHERE ID=? AND USER_CODE=?", TableName);
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, p_oReq.id));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                // After the commit, transactionid goes back to 0, so the finally block does not
                // roll back.
                oCnx.CommitTrans();
                transactionid = 0;
                oCmd = null;
                oCnx.Close();
                oCnx = null;
            }
            catch (Exception e)
            {
                r.error.number = e.HResult;
                r.error.description = e.Message;
                if (Debug) Console.WriteLine("ListCustomDelete error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                if (oCnx != null && oCnx.State == (int)ObjectStateEnum.adStateOpen) {
                    // An exception between BeginTrans and CommitTrans leaves transactionid
                    // non-zero, so both deletes are undone.
                    if (transactionid != 0)
                        oCnx.RollbackTrans(); // rollback transaction
                    oCnx.Close();
                }
            }
            return r;
        }
        /// <summary>
        /// Lists the entries of a table the user owns or that are shared, with the user's default
        /// flag. An empty type lists views and filters; the user needs the access right of each
        /// type asked for (either one when both are asked).
        /// </summary>
        public ListCustomListRep ListCustomList(ListCustomListReq p_oReq, int RightViewAccess, int RightFilterAccess)
        {
            if (Debug) Console.WriteLine("ListCustomList method has been called");
            ListCustomListRep r = new ListCustomListRep();
            r.error = new Erreur();
            r.list = new System.Collections.Generic.List<ListCustomizationItem>();

            ADODB.Connection oCnx = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            ADODB.Recordset oRs = new ADODB.Recordset();
            object nbRecord;
            try
            {
                // With an empty type, type is set to view only so that it has a value; the all
                // flag drives the checks and the type filter.
                bool all = string.IsNullOrEmpty(p_oReq.type);
                ListCustomizationType type = all ? ListCustomizationType.view : (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);
                bool isAllowedView = m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)RightViewAccess);
                bool isAllowedFilter = m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)RightFilterAccess);
                // When all types are asked for, the request is refused only if both rights are
                // missing; otherwise the right of the asked type decides. For example, asking for
                // all with only the filter right passes and lists filters only.
                if (all ? (!isAllowedView && !isAllowedFilter) : !(type == ListCustomizationType.view ? isAllowedView : isAllowedFilter))
                {
                    // The view right number is reported when all types or views are asked for, and
                    // the filter right number otherwise.
                    r.error.number = (all || type == ListCustomizationType.view) ? RightViewAccess : RightFilterAccess;
                    r.error.description = "Permission error";
                    return r;
                }

                oCnx.Open(m_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oCnx;
                // The left join looks up the logged user's _SEL row for each entry, so SELID is
                // non-null only for that user's default; only the user's own entries and shared
                // entries are returned.
                oCmd.CommandText = string.Format(
                    "SELECT L.ID,L.OWNER,L.SHARED,L.VALUE,L.LABEL,L.TYPE,S.ID AS SELID FROM {0} L \r\n"
                    + "LEFT OUTER JOIN {0}_SEL S ON S.ID=L.ID AND S.USER_CODE=? WHERE L.TABLEID=? AND (L.OWNER=? OR L.SHARED=1)",
                    TableName);
                // Placeholders bind in order: the user's Code for the join, then the table, then
                // the user's Code for OWNER, and then TYPE when it is added.
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.table));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                // Without a type, only the types the user may see are listed.
                if (!all || !isAllowedView || !isAllowedFilter)
                {
                    // The TYPE filter is added unless both kinds are asked for and both rights are
                    // held; when all types are asked for but only one right is held, that kind is
                    // chosen, so a missing view right selects filter.
                    oCmd.CommandText += " AND L.TYPE=?";
                    oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, (int)(all ? (isAllowedView ? ListCustomizationType.view : ListCustomizationType.filter) : type)));
                }
                // Rows come back sorted by label.
                oCmd.CommandText += " ORDER BY L.LABEL";
                oRs = (ADODB.Recordset)oCmd.Execute(out nbRecord);
                while (!oRs.EOF)
                {
                    // ID and LABEL are trimmed while VALUE is kept as read. The owner flag is true
                    // when OWNER equals the user's Code, isdefault is true when the join found a
                    // _SEL row, and type is the enum name for the stored number.
                    r.list.Add(new ListCustomizationItem
                    {
                        id = Convert.ToString(oRs.Fields["ID"].Value).Trim(),
                        label = Convert.ToString(oRs.Fields["LABEL"].Value).Trim(),
                        value = Convert.ToString(oRs.Fields["VALUE"].Value),
                        shared = Convert.ToInt32(oRs.Fields["SHARED"].Value) != 0,
                        owner = Convert.ToString(oRs.Fields["OWNER"].Value) == m_oLoggedUser.Code,
                        type = ((ListCustomizationType)Convert.ToInt32(oRs.Fields["TYPE"].Value)).ToString(),
                        isdefault = !(oRs.Fields["SELID"].Value is DBNull)
                    });
                    oRs.MoveNext();
                }
                oRs.Close();
                oCmd = null;
                oCnx.Close();
                oCnx = null;
            }
            catch (Exception e)
            {
                r.error.number = e.HResult;
                r.error.description = e.Message;
                if (Debug) Console.WriteLine("ListCustomList error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                if (oCnx != null && oCnx.State == (int)ObjectStateEnum.adStateOpen)
                    oCnx.Close();
            }
            return r;
        }
        /// <summary>
        /// Makes the entry id the user's default for its table and type (an empty id clears the
        /// default). Either the create or the update right of the type is enough.
        /// </summary>
        public ListCustomSelSaveRep ListCustomSelSave(ListCustomSelSaveReq p_oReq, int RightViewCreate, int RightViewUpdate, int RightFilterCreate, int RightFilterUpdate)
        {
            if (Debug) Console.WriteLine("ListCustomSelSave method has been called");
            ListCustomSelSaveRep r = new ListCustomSelSaveRep();
            r.error = new Erreur();

            ADODB.Connection oCnx = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();
            object nbRecord;
            int transactionid = 0;
            try
            {
                // An unknown type name throws here, and the exception is returned as the error.
                ListCustomizationType type = (ListCustomizationType)Enum.Parse(typeof(ListCustomizationType), p_oReq.type, true);
                int RightFirst = type == ListCustomizationType.view ? RightViewCreate : RightFilterCreate;
                int RightSecond = type == ListCustomizationType.view ? RightViewUpdate : RightFilterUpdate;
                // The request is refused only when neither the create right nor the update right
                // is held; the create right's number is reported.
                if (!m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)RightFirst) && !m_oLoggedUser.IsAllowedTo((UmapiEnums.UmapiFunctionsEnum)RightSecond))
                {
                    r.error.number = RightFirst;
                    r.error.description = "Permission error";
                    return r;
                }

                oCnx.Open(m_oLoggedUser.ActiveConnection);
                oCmd.ActiveConnection = oCnx;

                // The old default and the new one change together.
                transactionid = oCnx.BeginTrans();
                // Removes every _SEL row the user has for entries of this table and type, so after
                // the insert below only the new row remains.
                oCmd.CommandText = string.Format(
                    "DELETE FROM {0}_SEL WHERE ID IN(SELECT S.ID FROM {0}_SEL S \r\n"
                    + "INNER JOIN {0} L ON S.ID=L.ID WHERE S.USER_CODE=? AND TABLEID=? AND TYPE=?)",
                    TableName);
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, p_oReq.table));
                oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adInteger, ParameterDirectionEnum.adParamInput, 50, (int)type));
                oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);

                if (!string.IsNullOrEmpty(p_oReq.id))
                {
                    // The parameters are cleared because the insert binds ID and then USER_CODE.
                    while (oCmd.Parameters.Count > 0)
                        oCmd.Parameters.Delete(0);
                    oCmd.CommandText = string.Format("INSERT INTO {0}_SEL (ID,USER_CODE) VALUES(?,?)", TableName);
                    oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 36, p_oReq.id));
                    oCmd.Parameters.Append(oCmd.CreateParameter("?", DataTypeEnum.adVarChar, ParameterDirectionEnum.adParamInput, 255, m_oLoggedUser.Code));
                    oCmd.Execute(out nbRecord, Options: (int)ExecuteOptionEnum.adExecuteNoRecords);
                }
                // Commits the delete and the optional insert together; transactionid is then reset
                // so that the finally block does not roll back.
                oCnx.CommitTrans();
                transactionid = 0;
                oCmd = null;
                oCnx.Close();
                oCnx = null;
            }
            catch (Exception e)
            {
                r.error.number = e.HResult;
                r.error.description = e.Message;
                if (Debug) Console.WriteLine("ListCustomSelSave error : HResult = [" + e.HResult + "] ,Message = [" + e.Message + "], StackTrace = [" + e.StackTrace + "]");
            }
            finally
            {
                if (oCnx != null && oCnx.State == (int)ObjectStateEnum.adStateOpen)
                {
                    // An exception after BeginTrans rolls back the delete, so the user's previous
                    // default is kept.
                    if (transactionid != 0)
                        oCnx.RollbackTrans();
                    oCnx.Close();
                }
            }
            return r;
        }
    }
}
