/*
 * Imports a JSON response file of bank statement results into the DTSSTMTIMPRPT table through
 * ADODB, all inside one database transaction. Json.NET streams the file token by token. When a
 * root property named statement_list, report_list, notification_list or message_list appears, an
 * inner loop copies each element's keys by reflection onto an ImpStatement, ImpReport,
 * ImpNotification or ImpMessage and inserts one row each time an object ends. Other root keys go
 * onto a Root object. One reused Command is emptied of parameters after every insert, rows commit
 * together at the end, and the file is then deleted unless Debug is set.
 */
using ADODB;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        /// <summary>
        /// When true, each property assignment, each unknown key, each object end and the error
        /// text are written to the console, and the response file is left on disk instead of being
        /// deleted in the finally block.
        /// </summary>
        public bool Debug;

        /// <summary>
        /// Reads p_strRespFile and writes one DTSSTMTIMPRPT row per list element, tagging every row
        /// with p_strIdJob, p_strWourkGroup and the two caller flags. The flags are bound with
        /// precision 1, so each must fit in one decimal digit. Either every row from the file is
        /// committed or, on any exception, none is, and the exception is rethrown to the caller.
        /// </summary>
        public void DematImpReportStmt(string p_strRespFile, string p_strIdJob, string p_strWourkGroup, int p_iStmtIntegrity, int p_iStmtConyinuity)
        {
            // The connection and command are declared before the try so that the catch and finally
            // blocks can check the connection state and close it. The single command is reused for
            // every insert in the file.
            ADODB.Connection oConn = new ADODB.Connection();
            ADODB.Command oCmd = new ADODB.Command();

            // There is one working object per list type. Each is filled key by key and is replaced
            // by a fresh instance after its row is written whenever another element follows.
            ImpStatement oStmt = new ImpStatement();
            ImpReport oReport = new ImpReport();
            ImpNotification oNotification = new ImpNotification();
            ImpMessage oMessage = new ImpMessage();
            // Receives the root-level scalar keys that sit outside the four lists.
            Root root = new Root();

            // Type.Missing fills the optional COM arguments of Execute. Because objParameters is
            // passed by ref, it is set back to Type.Missing before each call.
            object objRecsAffected = Type.Missing;
            object objParameters = Type.Missing;
            // Holds the nesting level that BeginTrans returns. It stays 0 if the failure happens
            // before the transaction starts, and the catch block uses this to decide whether a
            // rollback is needed.
            int iXARmq = 0;
            bool fcFound = false;

            try
            {
                oConn.CursorLocation = CursorLocationEnum.adUseClient;

                // When DsnFiType is 1, the connection reads uncommitted data. Any other value
                // keeps the provider's default isolation level. The setting is applied before
                // BeginTrans so that it governs the transaction opened below.
                if (DsnFiType == 1)
                    oConn.IsolationLevel = IsolationLevelEnum.adXactReadUncommitted;

                // Empty user and password arguments mean any credentials must be carried in the
                // DsnFi connection string. The value -1 leaves the open options unspecified.
                oConn.Open(DsnFi, "", "", -1);
                oCmd.ActiveConnection = oConn;
                // Every insert below runs inside this one transaction, so a failure on any element
                // also discards the rows already written for earlier elements of the same file.
                iXARmq = oConn.BeginTrans();

                JsonSerializer serializer = new JsonSerializer();
                // FileMode.Open throws when the file does not exist. That exception reaches the
                // catch block, which rolls back the still-empty transaction and rethrows.
                using (var fs = File.Open(p_strRespFile, FileMode.Open))
                {
                    using (var sr = new StreamReader(fs))
                    {
                        // The reader streams tokens, so the file is never held in memory whole.
                        // The loops rely on Json.NET setting Path to the owning property name, for
                        // example statement_list, when the EndArray of a root-level array is read.
                        using (JsonTextReader reader = new JsonTextReader(sr))
                        {
                            // Holds the last root-level key seen while it waits for its value
                            // token. It is cleared once the value is stored.
                            String strRootPropertyName = String.Empty;
                            // Outer loop over tokens. When a list key is recognised, that list's
                            // inner loop consumes the whole array before control comes back here,
                            // so the four branches below never interleave.
                            while (reader.Read())
                            {
                                // The key is matched by name alone. The inner loop, however, stops
                                // only on an EndArray whose Path is exactly statement_list, which
                                // holds for a root-level array. The && ensures reader.Value is
                                // read only for PropertyName tokens, whose value is the key text.
                                if ((reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "statement_list") | fcFound)
                                {
                                    fcFound = false;
                                    // Holds the most recent key inside the current statement
                                    // object. The token that follows it is treated as that key's
                                    // value.
                                    String strPropertyName = "";
                                    while (reader.Read())
                                    {
                                        // The pending key is assigned before the current token is
                                        // checked as a new key, so the token read right after a
                                        // PropertyName becomes its value. For example, "nbrentry":
                                        // 12 gives a PropertyName token, then an Integer token
                                        // whose Value 12 is converted and stored on the next pass.
                                        if (!String.IsNullOrEmpty(strPropertyName))
                                        {
                                            // Type.GetProperty with only a name matches public
                                            // instance properties case-sensitively. A JSON key is
                                            // therefore stored only if it spells an ImpStatement
                                            // property exactly.
                                            PropertyInfo p = oStmt.GetType().GetProperty(strPropertyName);
                                            if (p != null)
                                            {
                                                if (Debug) Console.WriteLine($"\t\tstatement_list -> PropertyName :[{strPropertyName}] Value :[{reader.Value?.ToString()}]");
                                                // Convert.ChangeType with the invariant culture
                                                // converts the token value to the property's type,
                                                // so numbers parse the same way on any machine
                                                // locale. A value that cannot be converted throws
                                                // and aborts the whole import.
                                                p.SetValue(oStmt, Convert.ChangeType(reader.Value, p.PropertyType, CultureInfo.InvariantCulture));
                                                // Clearing the name stops later tokens from being
                                                // assigned until the next PropertyName arrives.
                                                strPropertyName = "";
                                            }
                                            else
                                            {
                                                // An unknown key stays pending, so each following
                                                // token is looked up again and logged until the next
                                                // PropertyName replaces it. Nothing is stored for
                                                // that key.
                                                if (Debug) Console.WriteLine($"\t\t{strPropertyName} does not exist for statement_list level.");
                                            }
                                        }

                                        if (reader.TokenType.ToString() == "PropertyName")
                                            strPropertyName = reader.Value.ToString();

                                        // Ends the inner loop on the statement_list EndArray. This
                                        // check is what fires for an empty array, where no
                                        // EndObject precedes the EndArray and the look-ahead below
                                        // never runs.
                                        if (reader.TokenType.ToString() == "EndArray" && String.Compare(reader.Path, "statement_list") == 0)
                                            break;

                                        // Any EndObject token read inside this loop completes one
                                        // row and triggers its insert.
                                        if (reader.TokenType.ToString() == "EndObject")
                                        {
                                            if (Debug) Console.WriteLine($"EndObject statement_list");
                                            // Empty fields get placeholders so that the insert
                                            // binds non-empty values: "N/A" for text columns and
                                            // "0" for statementid, which is bound as a number.
                                            if (String.IsNullOrEmpty(oStmt.ibanaccountid)) oStmt.ibanaccountid = "N/A";
                                            if (String.IsNullOrEmpty(oStmt.cptecompany)) oStmt.cptecompany = "N/A";
                                            if (String.IsNullOrEmpty(oStmt.cptecurrency)) oStmt.cptecurrency = "N/A";
                                            if (String.IsNullOrEmpty(oStmt.bicbank)) oStmt.bicbank = "N/A";
                                            if (String.IsNullOrEmpty(oStmt.statementid)) oStmt.statementid = "0";
                                            // DateTime.MinValue is the default of a DateTime that
                                            // was never assigned. A date missing from the JSON is
                                            // therefore stored as the Unix epoch value constructed
                                            // here.
                                            if (oStmt.closingbalancedatetime == DateTime.MinValue) oStmt.closingbalancedatetime = new DateTime(1970, 1, 1, 0, 0, 0);
                                            if (oStmt.creadate == DateTime.MinValue) oStmt.creadate = new DateTime(1970, 1, 1, 0, 0, 0);

                                            // ? placeholders bind by position in the order the
                                            // parameters are appended, so the Append calls below
                                            // must follow this column list exactly. The names
                                            // passed to CreateParameter do not decide the binding.
                                            oCmd.CommandText = "INSERT INTO DTSSTMTIMPRPT (IDJOB,IBANACCOUNTID,STATEMENTID,STATUS,ERROR,LOCALACCOUNTID,STMTINTEGRITY,STMTCONYINUITY,WORKGROUP,BICBANK,CPTECOMPANY,NBRENTRY,CLOSINGBALANCEDATETIME,CREADATE,CPTECURRENCY) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                                            // adChar with size 50 binds the job id as fixed-length
                                            // text.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strIdJob));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, oStmt.ibanaccountid));
                                            // statementid is a string bound as adNumeric, so the
                                            // provider must convert it, and a non-numeric id makes
                                            // the insert fail. Precision and scale are then set
                                            // through index 2, which points at this parameter only
                                            // because it is the third one appended.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STATEMENTID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oStmt.statementid));
                                            oCmd.Parameters[2].NumericScale = 0;
                                            oCmd.Parameters[2].Precision = 16;
                                            // Status becomes a flag: 1 when the JSON status is
                                            // exactly "created" (case-sensitive), and 0 otherwise,
                                            // including when it is absent.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oStmt.status == "created" ? 1 : 0));
                                            oCmd.Parameters[3].NumericScale = 0;
                                            oCmd.Parameters[3].Precision = 5;
                                            // adLongVarChar with size int.MaxValue places no
                                            // practical limit on the length of the error text.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("ERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, oStmt.error));
                                            // Drops the first four characters of the account id
                                            // when it is longer than four. For example,
                                            // "XX12345678" becomes "345678". Shorter values and
                                            // the "N/A" placeholder are stored unchanged.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("LOCALACCOUNTID", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, oStmt.ibanaccountid.Length > 4 ? oStmt.ibanaccountid.Substring(4) : oStmt.ibanaccountid));
                                            // The caller's integrity and continuity flags sit at
                                            // indexes 6 and 7, with precision 1 and scale 0.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTINTEGRITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtIntegrity));
                                            oCmd.Parameters[6].NumericScale = 0;
                                            oCmd.Parameters[6].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTCONYINUITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtConyinuity));
                                            oCmd.Parameters[7].NumericScale = 0;
                                            oCmd.Parameters[7].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("WORKGROUP", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_strWourkGroup));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("BICBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, oStmt.bicbank));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CPTECOMPANY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, oStmt.cptecompany));
                                            // nbrentry is bound at index 11 with precision 16 and
                                            // scale 0, the same shape as the id.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("NBRENTRY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oStmt.nbrentry));
                                            oCmd.Parameters[11].NumericScale = 0;
                                            oCmd.Parameters[11].Precision = 16;
                                            // adDBTimeStamp carries both date and time. Both dates
                                            // already hold non-default values because of the
                                            // substitution above.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CLOSINGBALANCEDATETIME", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, oStmt.closingbalancedatetime));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CREADATE", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, oStmt.creadate));
                                            // The currency is bound as fixed three-character text,
                                            // which the three-character "N/A" placeholder fits
                                            // exactly.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CPTECURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, oStmt.cptecurrency));
                                            // Reset because the previous Execute received this
                                            // variable by ref.
                                            objParameters = Type.Missing;
                                            // adExecuteNoRecords tells ADO that the statement
                                            // returns no rows, so no recordset is built.
                                            // objRecsAffected receives the affected count, but
                                            // nothing reads it.
                                            oCmd.Execute(out objRecsAffected, ref objParameters, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                            // Destroy parameters for next use
                                            for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                                                oCmd.Parameters.Delete(i);

                                            // Looks one token ahead after the insert. If that
                                            // token is the statement_list EndArray, the list is
                                            // finished. Otherwise the token, normally the next
                                            // element's StartObject, is consumed here and never
                                            // reaches the checks at the top of the loop.
                                            reader.Read();
                                            // String.Compare returns 0 only when Path equals
                                            // statement_list exactly, which is the root-level
                                            // array.
                                            if (String.Compare(reader.Path, "statement_list") == 0 && reader.TokenType.ToString() == "EndArray")
                                            {
                                                break;
                                            }
                                            // A fresh object ensures that a key missing from the
                                            // next element does not keep the previous element's
                                            // value.
                                            oStmt = null;
                                            oStmt = new ImpStatement();
                                        }
                                    }
                                }
                                else if ((reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "report_list") | fcFound)
                                {
                                    fcFound = false;
                                    String strPropertyName = "";
                                    while (reader.Read())
                                    {
                                        if (!String.IsNullOrEmpty(strPropertyName))
                                        {
                                            // Looks up keys on ImpReport. Keys that are not public
                                            // properties of ImpReport are logged and skipped.
                                            PropertyInfo p = oReport.GetType().GetProperty(strPropertyName);
                                            if (p != null)
                                            {
                                                if (Debug) Console.WriteLine($"\t\treport_list -> PropertyName :[{strPropertyName}] Value :[{reader.Value?.ToString()}]");
                                                // Invariant-culture conversion, as for statements. A
                                                // value of the wrong shape throws and rolls back the
                                                // file.
                                                p.SetValue(oReport, Convert.ChangeType(reader.Value, p.PropertyType, CultureInfo.InvariantCulture));
                                                strPropertyName = "";
                                            }
                                            else
                                            {
                                                if (Debug) Console.WriteLine($"\t\t{strPropertyName} does not exist for report_list level.");
                                            }
                                        }

                                        if (reader.TokenType.ToString() == "PropertyName")
                                            strPropertyName = reader.Value.ToString();

                                        // An empty report_list leaves the loop here.
                                        if (reader.TokenType.ToString() == "EndArray" && String.Compare(reader.Path, "report_list") == 0)
                                            break;

                                        // Each EndObject closes one report and writes its row.
                                        if (reader.TokenType.ToString() == "EndObject")
                                        {
                                            if (Debug) Console.WriteLine($"EndObject report_list");
                                            if (String.IsNullOrEmpty(oReport.ibanaccountid)) oReport.ibanaccountid = "N/A";
                                            if (String.IsNullOrEmpty(oReport.cptecompany)) oReport.cptecompany = "N/A";
                                            if (String.IsNullOrEmpty(oReport.cptecurrency)) oReport.cptecurrency = "N/A";
                                            if (String.IsNullOrEmpty(oReport.bicbank)) oReport.bicbank = "N/A";
                                            // reportid defaults to "0" because it is bound as a
                                            // number below.
                                            if (String.IsNullOrEmpty(oReport.reportid)) oReport.reportid = "0";
                                            if (oReport.creadate == DateTime.MinValue) oReport.creadate = new DateTime(1970, 1, 1, 0, 0, 0);

                                            // Fourteen placeholders. Compared with the statement
                                            // insert, REPORTID takes the place of STATEMENTID and
                                            // CLOSINGBALANCEDATETIME is left out, so CREADATE and
                                            // CPTECURRENCY move up to the 13th and 14th positions.
                                            oCmd.CommandText = "INSERT INTO DTSSTMTIMPRPT (IDJOB,IBANACCOUNTID,REPORTID,STATUS,ERROR,LOCALACCOUNTID,STMTINTEGRITY,STMTCONYINUITY,WORKGROUP,BICBANK,CPTECOMPANY,NBRENTRY,CREADATE,CPTECURRENCY) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strIdJob));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, oReport.ibanaccountid));
                                            // reportid is bound as numeric at index 2, with
                                            // precision 16 and scale 0.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("REPORTID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oReport.reportid));
                                            oCmd.Parameters[2].NumericScale = 0;
                                            oCmd.Parameters[2].Precision = 16;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oReport.status == "created" ? 1 : 0));
                                            oCmd.Parameters[3].NumericScale = 0;
                                            oCmd.Parameters[3].Precision = 5;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("ERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, oReport.error));
                                            // Applies the same four-character trim as for
                                            // statements, so "N/A" passes through unchanged.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("LOCALACCOUNTID", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, oReport.ibanaccountid.Length > 4 ? oReport.ibanaccountid.Substring(4) : oReport.ibanaccountid));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTINTEGRITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtIntegrity));
                                            oCmd.Parameters[6].NumericScale = 0;
                                            oCmd.Parameters[6].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTCONYINUITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtConyinuity));
                                            oCmd.Parameters[7].NumericScale = 0;
                                            oCmd.Parameters[7].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("WORKGROUP", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_strWourkGroup));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("BICBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, oReport.bicbank));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CPTECOMPANY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, oReport.cptecompany));
                                            // Index 11 is still NBRENTRY here, because the columns
                                            // before it match the statement insert.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("NBRENTRY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oReport.nbrentry));
                                            oCmd.Parameters[11].NumericScale = 0;
                                            oCmd.Parameters[11].Precision = 16;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CREADATE", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, oReport.creadate));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CPTECURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, oReport.cptecurrency));
                                            objParameters = Type.Missing;
                                            // Runs without building a recordset. The row count is
                                            // not checked.
                                            oCmd.Execute(out objRecsAffected, ref objParameters, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                            // Destroy parameters for next use
                                            for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                                                oCmd.Parameters.Delete(i);

                                            // Look-ahead as in the statement loop. A token other
                                            // than the closing EndArray is read here and
                                            // discarded.
                                            reader.Read();
                                            if (String.Compare(reader.Path, "report_list") == 0 && reader.TokenType.ToString() == "EndArray")
                                            {
                                                break;
                                            }

                                            // A new ImpReport ensures that keys absent from the
                                            // next report are not inherited from this one.
                                            oReport = null;
                                            oReport = new ImpReport();
                                        }
                                    }
                                }
                                else if ((reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "notification_list") | fcFound)
                                {
                                    fcFound = false;
                                    String strPropertyName = "";
                                    while (reader.Read())
                                    {
                                        if (!String.IsNullOrEmpty(strPropertyName))
                                        {
                                            // Looks up keys on ImpNotification. Unknown keys are
                                            // logged while Debug is set and skipped.
                                            PropertyInfo p = oNotification.GetType().GetProperty(strPropertyName);
                                            if (p != null)
                                            {
                                                if (Debug) Console.WriteLine($"\t\tnotification_list -> PropertyName :[{strPropertyName}] Value :[{reader.Value?.ToString()}]");
                                                // Converts with the invariant culture, as in the
                                                // other lists.
                                                p.SetValue(oNotification, Convert.ChangeType(reader.Value, p.PropertyType, CultureInfo.InvariantCulture));
                                                strPropertyName = "";
                                            }
                                            else
                                            {
                                                if (Debug) Console.WriteLine($"\t\t{strPropertyName} does not exist for notification_list level.");
                                            }
                                        }

                                        if (reader.TokenType.ToString() == "PropertyName")
                                            strPropertyName = reader.Value.ToString();

                                        // Ends the loop for an empty notification_list.
                                        if (reader.TokenType.ToString() == "EndArray" && String.Compare(reader.Path, "notification_list") == 0)
                                            break;

                                        // Each EndObject closes one notification and inserts it.
                                        if (reader.TokenType.ToString() == "EndObject")
                                        {
                                            if (Debug) Console.WriteLine($"EndObject notification_list");
                                            if (String.IsNullOrEmpty(oNotification.ibanaccountid)) oNotification.ibanaccountid = "N/A";
                                            if (String.IsNullOrEmpty(oNotification.cptecompany)) oNotification.cptecompany = "N/A";
                                            if (String.IsNullOrEmpty(oNotification.cptecurrency)) oNotification.cptecurrency = "N/A";
                                            if (String.IsNullOrEmpty(oNotification.bicbank)) oNotification.bicbank = "N/A";
                                            // notificationid defaults to "0" because it is bound
                                            // as numeric.
                                            if (String.IsNullOrEmpty(oNotification.notificationid)) oNotification.notificationid = "0";
                                            if (oNotification.creadate == DateTime.MinValue) oNotification.creadate = new DateTime(1970, 1, 1, 0, 0, 0);

                                            // Fourteen placeholders, in the same order as the
                                            // report insert, with NOTIFICATIONID in the third
                                            // position.
                                            oCmd.CommandText = "INSERT INTO DTSSTMTIMPRPT (IDJOB,IBANACCOUNTID,NOTIFICATIONID,STATUS,ERROR,LOCALACCOUNTID,STMTINTEGRITY,STMTCONYINUITY,WORKGROUP,BICBANK,CPTECOMPANY,NBRENTRY,CREADATE,CPTECURRENCY) VALUES (?,?,?,?,?,?,?,?,?,?,?,?,?,?)";
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strIdJob));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, oNotification.ibanaccountid));
                                            // The third parameter, so index 2 receives its
                                            // precision 16 and scale 0.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("NOTIFICATIONID", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oNotification.notificationid));
                                            oCmd.Parameters[2].NumericScale = 0;
                                            oCmd.Parameters[2].Precision = 16;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oNotification.status == "created" ? 1 : 0));
                                            oCmd.Parameters[3].NumericScale = 0;
                                            oCmd.Parameters[3].Precision = 5;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("ERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, oNotification.error));
                                            // Strips the four leading characters of the account id
                                            // when it is longer than four, as in the other
                                            // branches.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("LOCALACCOUNTID", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, oNotification.ibanaccountid.Length > 4 ? oNotification.ibanaccountid.Substring(4) : oNotification.ibanaccountid));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTINTEGRITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtIntegrity));
                                            oCmd.Parameters[6].NumericScale = 0;
                                            oCmd.Parameters[6].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTCONYINUITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtConyinuity));
                                            oCmd.Parameters[7].NumericScale = 0;
                                            oCmd.Parameters[7].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("WORKGROUP", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_strWourkGroup));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("BICBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, oNotification.bicbank));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CPTECOMPANY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, oNotification.cptecompany));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("NBRENTRY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oNotification.nbrentry));
                                            oCmd.Parameters[11].NumericScale = 0;
                                            oCmd.Parameters[11].Precision = 16;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CREADATE", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, oNotification.creadate));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CPTECURRENCY", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, oNotification.cptecurrency));
                                            objParameters = Type.Missing;
                                            // Inserts the notification row inside the file's
                                            // transaction.
                                            oCmd.Execute(out objRecsAffected, ref objParameters, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                            // Destroy parameters for next use
                                            for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                                                oCmd.Parameters.Delete(i);

                                            // Reads past the closing EndObject. Only the
                                            // notification_list EndArray ends the loop here.
                                            reader.Read();
                                            if (String.Compare(reader.Path, "notification_list") == 0 && reader.TokenType.ToString() == "EndArray")
                                            {
                                                break;
                                            }

                                            // A fresh ImpNotification keeps values from leaking
                                            // between elements.
                                            oNotification = null;
                                            oNotification = new ImpNotification();
                                        }
                                    }
                                }
                                else if ((reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "message_list") | fcFound)
                                {
                                    fcFound = false;
                                    String strPropertyName = "";
                                    while (reader.Read())
                                    {
                                        if (!String.IsNullOrEmpty(strPropertyName))
                                        {
                                            // Looks up keys on ImpMessage by exact public property
                                            // name.
                                            PropertyInfo p = oMessage.GetType().GetProperty(strPropertyName);
                                            if (p != null)
                                            {
                                                if (Debug) Console.WriteLine($"\t\tmessage_list -> PropertyName :[{strPropertyName}] Value :[{reader.Value?.ToString()}]");
                                                // Invariant-culture conversion into the ImpMessage
                                                // property type.
                                                p.SetValue(oMessage, Convert.ChangeType(reader.Value, p.PropertyType, CultureInfo.InvariantCulture));
                                                strPropertyName = "";
                                            }
                                            else
                                            {
                                                if (Debug) Console.WriteLine($"\t\t{strPropertyName} does not exist for message_list level.");
                                            }
                                        }

                                        if (reader.TokenType.ToString() == "PropertyName")
                                            strPropertyName = reader.Value.ToString();

                                        // Ends the loop for an empty message_list.
                                        if (reader.TokenType.ToString() == "EndArray" && String.Compare(reader.Path, "message_list") == 0)
                                            break;

                                        // Each EndObject closes one message and writes its row.
                                        if (reader.TokenType.ToString() == "EndObject")
                                        {
                                            if (Debug) Console.WriteLine($"EndObject message_list");
                                            if (String.IsNullOrEmpty(oMessage.bicbank)) oMessage.bicbank = "N/A";
                                            // messageid defaults to "N/A" rather than "0" because
                                            // it is bound as text.
                                            if (String.IsNullOrEmpty(oMessage.messageid)) oMessage.messageid = "N/A";
                                            if (oMessage.creadate == DateTime.MinValue) oMessage.creadate = new DateTime(1970, 1, 1, 0, 0, 0);

                                            // Twelve placeholders, without CPTECOMPANY and
                                            // CPTECURRENCY. NBRENTRY therefore moves to index 10.
                                            oCmd.CommandText = "INSERT INTO DTSSTMTIMPRPT (IDJOB,IBANACCOUNTID,MESSAGEID,STATUS,ERROR,LOCALACCOUNTID,STMTINTEGRITY,STMTCONYINUITY,WORKGROUP,BICBANK,NBRENTRY,CREADATE) VALUES (?,?,?,?,?,?,?,?,?,?,?,?)";
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IDJOB", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 50, p_strIdJob));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("IBANACCOUNTID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 34, "N/A"));
                                            // Bound as variable-length Unicode text of up to 35
                                            // characters.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("MESSAGEID", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 35, oMessage.messageid));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STATUS", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oMessage.status == "created" ? 1 : 0));
                                            oCmd.Parameters[3].NumericScale = 0;
                                            oCmd.Parameters[3].Precision = 5;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("ERROR", DataTypeEnum.adLongVarChar, ParameterDirectionEnum.adParamInput, int.MaxValue, oMessage.error));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("LOCALACCOUNTID", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, "N/A"));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTINTEGRITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtIntegrity));
                                            oCmd.Parameters[6].NumericScale = 0;
                                            oCmd.Parameters[6].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("STMTCONYINUITY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, p_iStmtConyinuity));
                                            oCmd.Parameters[7].NumericScale = 0;
                                            oCmd.Parameters[7].Precision = 1;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("WORKGROUP", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 50, p_strWourkGroup));
                                            oCmd.Parameters.Append(oCmd.CreateParameter("BICBANK", DataTypeEnum.adVarWChar, ParameterDirectionEnum.adParamInput, 20, oMessage.bicbank));
                                            // Index 10 is NBRENTRY here because no CPTECOMPANY
                                            // parameter precedes it.
                                            oCmd.Parameters.Append(oCmd.CreateParameter("NBRENTRY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 50, oMessage.nbrentry));
                                            oCmd.Parameters[10].NumericScale = 0;
                                            oCmd.Parameters[10].Precision = 16;
                                            oCmd.Parameters.Append(oCmd.CreateParameter("CREADATE", DataTypeEnum.adDBTimeStamp, ParameterDirectionEnum.adParamInput, 50, oMessage.creadate));
                                            objParameters = Type.Missing;
                                            // Inserts the message row within the same transaction.
                                            oCmd.Execute(out objRecsAffected, ref objParameters, (Int32)ADODB.ExecuteOptionEnum.adExecuteNoRecords);

                                            // Destroy parameters for next use
                                            for (int i = oCmd.Parameters.Count - 1; i >= 0; i--)
                                                oCmd.Parameters.Delete(i);

                                            // Same look-ahead. Any other token consumed here is
                                            // discarded.
                                            reader.Read();
                                            if (String.Compare(reader.Path, "message_list") == 0 && reader.TokenType.ToString() == "EndArray")
                                            {
                                                break;
                                            }

                                            // A fresh ImpMessage for the next element.
                                            oMessage = null;
                                            oMessage = new ImpMessage();
                                        }
                                    }                                
                                }
                                else
                                {
                                    // Handles root-level tokens outside the four lists. The key
                                    // pending from an earlier token is looked up on Root, and the
                                    // current token's value is stored there.
                                    if (!String.IsNullOrEmpty(strRootPropertyName))
                                    {
                                        PropertyInfo p = root.GetType().GetProperty(strRootPropertyName);
                                        if (p != null)
                                        {
                                            if (Debug) Console.WriteLine($"\t\troot -> PropertyName :[{strRootPropertyName}] Value :[{reader.Value?.ToString()}]");
                                            // Convert.ChangeType without a culture argument uses
                                            // the current thread culture. Root values can
                                            // therefore parse differently from list values, which
                                            // use the invariant culture.
                                            p.SetValue(root, Convert.ChangeType(reader.Value, p.PropertyType));
                                            strRootPropertyName = "";
                                        }
                                        else
                                        {
                                            if (Debug) Console.WriteLine($"\t\t{strRootPropertyName} does not exist for root level.");
                                        }
                                    }

                                    // Remembers a root-level key so that the next token can be
                                    // assigned to it.
                                    if (reader.TokenType.ToString() == "PropertyName")
                                        strRootPropertyName = reader.Value.ToString();
                                }
                            }
                        }
                    }
                }

                // Reached only after the whole file has been read without error. Commits every
                // inserted row at once.
                oConn.CommitTrans();
            }
            catch (Exception e)
            {
                // Collects HResult, message and stack trace. Only the Debug console output shows
                // this text.
                String errorDB = $"Record Imp Report error : HResult = [{e.HResult}] ,Message = [{e.Message}], StackTrace = [{e.StackTrace}]";
                if (Debug) Console.WriteLine(errorDB);

                // Rolls back only when the connection is open and BeginTrans has run, then closes
                // the connection so that the finally block finds it closed.
                if (oConn != null && oConn.State == (Int32)ADODB.ObjectStateEnum.adStateOpen)
                {
                    if (iXARmq != 0)
                        oConn.RollbackTrans();


                    oConn.Close();
                }
                // The rethrown exception carries only the original message. The type, HResult and
                // stack trace of the caught exception are not passed on.
                throw new Exception(e.Message);                
            }
            finally
            {
                // Deletes the response file after both success and failure, unless Debug is set to
                // keep it for inspection.
                if (!Debug)
                {
                    // File.Exists covers the case where the file was missing and File.Open threw.
                    if (File.Exists(p_strRespFile))
                        File.Delete(p_strRespFile);
                }

                // After a commit, this closes the connection. After a failure, the catch has
                // already closed it, and the state check skips a second Close.
                if (oConn != null && oConn.State == (Int32)ADODB.ObjectStateEnum.adStateOpen)
                    oConn.Close();
            }
        }
    }
}
