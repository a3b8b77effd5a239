/*
 * Streams a JSON bank-statement file token by token, fills Statement, Entry and child objects by
 * matching property names through reflection, and loads each statement into the database through
 * ADO. While a statement is parsed, its entries, details, charges and interest become SQL lines
 * that the m_GetSqlFor* helpers write to a temporary work file. When the statement object closes,
 * one transaction runs the mode step, optional checks, the statement insert, account and currency
 * upkeep, a replay of that work file, balance updates and optional controls. A failure inside one
 * statement undoes only that statement's open transaction, records it as rejected in the JSON
 * report, and reading goes on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using ADODB;
using Newtonsoft.Json;

namespace DTSBANKSTATEMENT
{
    public partial class IMPSTMT
    {
        #region ExecuteRdc

        /// <summary>
        /// Imports every statement found in the file or files named by STMTOUTFILE and writes the
        /// JSON report to p_strReportFile. p_hashParams must hold IDJOB, STMTOUTFILE and
        /// STMTFORMAT, and STMTMODE, STMTCONTINUITY, STMTINTEGRITY, STMTANTILAUNDERING and
        /// STMTMANDATE as boxed ints, since each of these is unboxed with an (int) cast that throws
        /// on a missing key or another type. Errors outside the handling of a single statement roll
        /// back, close the connection and reach the caller as a new Exception.
        /// </summary>
        private void m_RunJsonToDatabaseRdc(Hashtable p_hashParams, string p_strReportFile)
        {
            // One connection and one command serve every SQL step of the run. The command's
            // Parameters collection is emptied after each use because the ? placeholders bind by
            // position, and parameters left over from one command would otherwise be sent with the
            // next.
            Connection l_cnDatabase = new Connection();
            Command l_cmToExecute = new Command();
            // Shared by every query that returns a row set; each user closes it and sets it back
            // to null before the next query runs.
            Recordset l_rsCursor = null;
            // Report writer; it is opened inside the try block so the finally block can always
            // close it, whether the run ends normally or with an exception.
            StreamWriter l_stRptFile = null;

            // Writer for the per-statement work file. It is null at the start and after a failed
            // statement, created on demand when a statement starts, and re-created with truncation
            // after each commit.
            StreamWriter l_stStmtFile = null;
            // Work file path: the system temp folder plus the job id, so IDJOB 42 gives
            // 42_request.out there. Two runs with the same IDJOB use the same path. The finally
            // block deletes the file unless Debug is set.
            string l_strWorkFile = Path.GetTempPath() + p_hashParams["IDJOB"] + "_request.out";

            // The statement being filled. It is replaced with a new instance after each commit and
            // after each failure, so values read for one statement are not carried into the next.
            Statement l_loStatement = new Statement();
            // Receives the top-level properties found outside the Statement array; its ErrorCode,
            // ErrorMessage and ErrorString are used only when no statement at all was processed.
            Root l_loRoot = new Root();
            // Details of the entry currently being parsed; cleared when each Entry array starts
            // and after each entry has been written to the work file.
            List<EntryDetails> l_lsEntryDetails = new List<EntryDetails>();
            // Map each parsed EntryDetails object's hash code to copies of the charges or interest
            // read inside that detail, so the write step can emit them right after their own
            // detail. Keys are removed as they are written. Dictionary.Add throws on a key that is
            // already present, which rejects the statement through the catch block.
            Dictionary<int, List<EntryDetailsCharges>> l_htEntryDetailsCharges = new Dictionary<int, List<EntryDetailsCharges>>();
            Dictionary<int, List<EntryDetailsInterest>> l_htEntryDetailsInterest = new Dictionary<int, List<EntryDetailsInterest>>();
            // Charges and interest read directly under the current entry, not under one of its
            // details; written after all of the entry's details and then cleared.
            List<EntryCharges> l_lsEntryCharges = new List<EntryCharges>();
            List<EntryInterest> l_lsEntryInterest = new List<EntryInterest>();

            // Scratch lists filled while one EntryDetails object is read; they are copied into the
            // two maps and cleared when that detail ends, so each detail starts with empty lists.
            List<EntryDetailsCharges> l_lsEntryDetailsCharges = new List<EntryDetailsCharges>();
            List<EntryDetailsInterest> l_lsEntryDetailsInterest = new List<EntryDetailsInterest>();

            // Receives the affected-row count from each Execute call through its out parameter.
            object l_oRecordsAffected = Type.Missing;

            // Holds the value returned by BeginTrans, which ADO sets to the transaction nesting
            // level; non-zero means a transaction is open and must be rolled back on failure, and
            // it is reset to zero after commit or rollback.
            int l_iStartedTransaction = 0;
            // Totals across all processed files for the report. Their sum also decides whether a
            // comma goes before the next report object, which keeps the statement_list array valid
            // JSON.
            int l_iCountStatementOK = 0;
            int l_iCountStatementKO = 0;
            // Index of the next Statement array element to expect, reset per file. It is raised as
            // each statement object starts, so the path test matches Statement[0], Statement[1]
            // and so on, in order.
            int l_iCountStatements = 0;

            // Set once a statement's closing EndObject has been reached; the catch block reads
            // ahead for more statement properties only while it is false.
            bool l_bStatementFound = false;
            // Set when any entry of the statement carries the internal code $TRANSCO$; it makes
            // m_GetBtcInternalCode run after the balances are updated.
            bool l_bIsTransfer = false;

            try
            {
                // Check supported modes
                if ((int)p_hashParams["STMTMODE"] != 0 && (int)p_hashParams["STMTMODE"] != 1 && (int)p_hashParams["STMTMODE"] != 2)
                {
                    // Raised before the report file or the connection is opened, so an unknown
                    // mode leaves no report file and nothing to roll back.
                    throw new Exception($"Import mode unknown [{p_hashParams["STMTMODE"]}]");
                }

                // The report file is created, replacing any existing one, before the connection
                // opens, so a connection failure leaves an empty report file.
                l_stRptFile = new StreamWriter(p_strReportFile);

                // Client-side cursors for every row set; for DsnFiType 1, reads also run at
                // read-uncommitted isolation, set before the connection is opened with the DsnFi
                // connection string.
                l_cnDatabase.CursorLocation = CursorLocationEnum.adUseClient;
                if (DsnFiType == 1)
                {
                    l_cnDatabase.IsolationLevel = IsolationLevelEnum.adXactReadUncommitted;
                }
                l_cnDatabase.Open(DsnFi);
                l_cmToExecute.ActiveConnection = l_cnDatabase;

                // Opens the report object and its statement_list array. The counts and mode are
                // appended after the array, and the object is closed only when the run completes
                // without an exception.
                l_stRptFile.Write(@"{""statement_list"": [");

                JsonSerializer serializer = new JsonSerializer();

                // Files to read, in order. When STMTFORMAT is exactly CAMT053 (the comparison is
                // case-sensitive), they are STMTOUTFILE.0, STMTOUTFILE.1 and so on, stopping at
                // the first missing number: with .0 and .1 present and .2 missing, two files are
                // read and a .3 is ignored. If .0 is missing the list stays empty and the report
                // holds zero statements.
                List<string> l_lsFilesToProcess = new List<string>();

                // CAMT053 files can be several files with the same OutputDSN string.
                if (String.Compare(p_hashParams["STMTFORMAT"].ToString(), "CAMT053") == 0)
                {
                    // True means keep probing; it turns false at the first number for which no
                    // file exists.
                    bool l_bStop = true;
                    int l_iCompt = 0;
                    while (l_bStop)
                    {
                        if (File.Exists(p_hashParams["STMTOUTFILE"].ToString() + "." + l_iCompt))
                        {
                            l_lsFilesToProcess.Add(p_hashParams["STMTOUTFILE"].ToString() + "." + l_iCompt);
                        }
                        else
                        {
                            l_bStop = false;
                        }
                        l_iCompt++;
                    }
                }
                else
                {
                    // Any other format reads STMTOUTFILE itself as a single file, with no numbered
                    // suffix.
                    l_lsFilesToProcess.Add(p_hashParams["STMTOUTFILE"].ToString());
                }

                // For each files
                foreach (string l_strStmtFile in l_lsFilesToProcess)
                {
                    l_iCountStatements = 0;

                    // File.Open with only a mode opens the file for reading and writing without
                    // sharing, so the file must be writable and not held open elsewhere while it
                    // is read.
                    using (FileStream s = File.Open(l_strStmtFile, FileMode.Open))
                    using (var sr = new StreamReader(s))
                    using (var reader = new JsonTextReader(sr))
                    {
                        // Pending root-level property name: set on a PropertyName token and
                        // applied to Root on the following token, which holds its value.
                        string l_strProperty = "";
                        // Tokens are read one at a time rather than deserialized whole, so a
                        // statement that fails can be reported and skipped while later statements
                        // in the same file still load.
                        while (reader.Read())
                        {
                            // deserialize only when there's "{" character in the stream
                            if (String.Compare(reader.Path, "Statement[" + l_iCountStatements + "]") == 0 && reader.TokenType.ToString() == "StartObject")
                            {
#pragma warning disable CA1031 // Do not catch general exception types
                                try
                                {
                                    // The statement is counted before it is parsed, so after a
                                    // failure the outer loop already looks for the next element's
                                    // index.
                                    l_iCountStatements++;
                                    l_bStatementFound = false;
                                    // Uppdate statement balance for check and update account
                                    decimal l_decStatementBalance = 0;

                                    // Check wether statement contains a transfer SEPA
                                    l_bIsTransfer = false;

                                    // The writer is missing for the first statement of the run and
                                    // after a failed statement, whose catch block closes it;
                                    // otherwise it was re-created after the previous commit.
                                    if (l_stStmtFile == null)
                                    {
                                        // Passing false truncates the file, so it holds only this
                                        // statement's SQL lines.
                                        l_stStmtFile = new StreamWriter(l_strWorkFile, false);
                                    }

                                    // Pending statement-level property name, applied on the next
                                    // token in the same way as the root-level one.
                                    string l_strPropertyStatement = "";
                                    // This loop keeps running after a statement is committed and
                                    // parses the following statements itself; control goes back to
                                    // the outer loop only on a failure or at the end of the
                                    // Statement array.
                                    while (reader.Read())
                                    {
                                        // deserialize only when there's "{" character in the stream
                                        if (String.Compare(reader.Path, "Statement[" + l_iCountStatements + "]") == 0 && reader.TokenType.ToString() == "StartObject")
                                        {
                                            // A new statement object starting inside this loop is
                                            // counted here, keeping the index in step for the
                                            // outer loop in case a later statement fails.
                                            l_iCountStatements++;
                                        }

                                        if (String.Compare(reader.Path, "Statement") == 0 && reader.TokenType.ToString() == "EndArray")
                                        {
                                            // Leaves the reader on the array's EndArray token,
                                            // which the matching test at the bottom of the outer
                                            // loop also sees, so reading of this file stops.
                                            break;
                                        }

                                        // Entry, Charges and Interest are never applied as
                                        // statement values; Entry starts the nested parse below.
                                        // Any other pending name is looked up on Statement by
                                        // reflection and set from the current token's value,
                                        // converted with the invariant culture so a string such as
                                        // 1234.50 parses the same on every machine locale. A name
                                        // with no matching property stays pending until the next
                                        // property name replaces it.
                                        if (!string.IsNullOrEmpty(l_strPropertyStatement) && l_strPropertyStatement != "Entry" && l_strPropertyStatement != "Charges" && l_strPropertyStatement != "Interest")
                                        {
                                            PropertyInfo l_prInforequired = l_loStatement.GetType().GetProperty(l_strPropertyStatement);
                                            if (l_prInforequired != null)
                                            {
                                                // With Debug set, each assignment and each unknown
                                                // name is echoed to the console; the same holds at
                                                // every level below.
                                                if (Debug)
                                                {
                                                    Console.WriteLine("\t\tStatement -> PropertyName :[" + l_strPropertyStatement + "] Value :[" + reader.Value + "]");
                                                }
                                                // Convert.ChangeType throws InvalidCastException for
                                                // a JSON null assigned to a non-nullable value-type
                                                // property and FormatException for text it cannot
                                                // parse; either one rejects the whole statement
                                                // through the catch block.
                                                l_prInforequired.SetValue(l_loStatement, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                // Without clearing, the next PropertyName token's
                                                // text would be written into the same property
                                                // before the new name is recorded.
                                                l_strPropertyStatement = "";
                                            }
                                            else
                                            {
                                                if (Debug)
                                                {
                                                    Console.WriteLine("\t\t" + l_strPropertyStatement + " does not exist for Statement level.");
                                                }
                                            }

                                        }

                                        // Recorded after the pending check, so the name is applied
                                        // to the token that follows it and not to itself.
                                        if (reader.TokenType.ToString() == "PropertyName")
                                        {
                                            l_strPropertyStatement = reader.Value.ToString();
                                        }

                                        // The Entry array is parsed by its own loop, which
                                        // consumes every token up to the array's EndArray; the
                                        // statement loop then resumes from that token.
                                        if (reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "Entry")
                                        {

                                            // One Entry object is filled per array element and
                                            // replaced after each element has been written.
                                            Entry l_loEntry = new Entry();
                                            string l_strPropertyEntry = "";
                                            // Clear List of EntryDetails
                                            l_lsEntryDetails.Clear();

                                            while (reader.Read())
                                            {
                                                // An empty Entry array ends the loop at once, without
                                                // writing an entry.
                                                if (reader.TokenType.ToString() == "EndArray" && reader.Path.EndsWith(".Entry"))
                                                {
                                                    break;
                                                }
                                                // In the case we need to update a bean if nb > 1
                                                if (!string.IsNullOrEmpty(l_strPropertyEntry) && l_strPropertyEntry != "EntryDetails")
                                                {
                                                    // EntryDetails is parsed by its own loop below and
                                                    // is never applied as an Entry value; other pending
                                                    // names are matched against Entry properties the
                                                    // same way as at statement level.
                                                    PropertyInfo l_prInforequired = l_loEntry.GetType().GetProperty(l_strPropertyEntry);
                                                    if (l_prInforequired != null)
                                                    {
                                                        if (Debug)
                                                        {
                                                            Console.WriteLine("\t\tEntry -> PropertyName :[" + l_strPropertyEntry + "] Value :[" + reader.Value + "]");
                                                        }
                                                        l_prInforequired.SetValue(l_loEntry, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                        l_strPropertyEntry = "";
                                                    }
                                                    else
                                                    {
                                                        if (Debug)
                                                        {
                                                            Console.WriteLine("\t\t" + l_strPropertyEntry + " does not exist for Entry level.");
                                                        }
                                                    }
                                                }

                                                if (reader.TokenType.ToString() == "PropertyName")
                                                {
                                                    l_strPropertyEntry = reader.Value.ToString();
                                                }

                                                // An Interest array directly under the entry: each
                                                // object is filled by reflection and added to the
                                                // entry-level interest list when its EndObject
                                                // arrives.
                                                if (reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "Interest")
                                                {
                                                    EntryInterest l_lsEntryInterestLn = new EntryInterest();
                                                    string l_strPropertyInterest = "";
                                                    while (reader.Read())
                                                    {
                                                        // In the case we need to update a bean if nb > 1
                                                        if (!string.IsNullOrEmpty(l_strPropertyEntry))
                                                        {
                                                            PropertyInfo l_prInforequired = l_lsEntryInterestLn.GetType().GetProperty(l_strPropertyInterest);
                                                            if (l_prInforequired != null)
                                                            {
                                                                if (Debug)
                                                                {
                                                                    Console.WriteLine("\t\tInterest -> PropertyName :[" + l_strPropertyInterest + "] Value :[" + reader.Value + "]");
                                                                }
                                                                l_prInforequired.SetValue(l_lsEntryInterestLn, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                                l_strPropertyInterest = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug)
                                                                {
                                                                    Console.WriteLine("\t\t" + l_strPropertyInterest + " does not exist for Interest level.");
                                                                }
                                                            }
                                                        }

                                                        if (reader.TokenType.ToString() == "PropertyName")
                                                        {
                                                            l_strPropertyInterest = reader.Value.ToString();
                                                        }

                                                        // An EndObject here closes one interest object,
                                                        // since these objects are read as flat name and
                                                        // value pairs.
                                                        if (reader.TokenType.ToString() == "EndObject")
                                                        {
                                                            if (Debug)
                                                            {
                                                                Console.WriteLine("EndObject Interest");
                                                            }
                                                            // The finished object goes to the entry-level list,
                                                            // and a fresh instance takes the next element's
                                                            // values.
                                                            l_lsEntryInterest.Add(l_lsEntryInterestLn);
                                                            l_lsEntryInterestLn = null;
                                                            l_lsEntryInterestLn = new EntryInterest();

                                                            // Peeks at the token after the object: an EndArray
                                                            // ends the Interest array; otherwise that token,
                                                            // normally the next object's StartObject, is
                                                            // consumed and the loop continues with the next
                                                            // object's first property.
                                                            reader.Read();
                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }

                                                }

                                                // Charges under the entry follow the same pattern as
                                                // Interest, reading flat objects until an EndObject
                                                // followed by EndArray, and land in the entry-level
                                                // charges list.
                                                if (reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "Charges")
                                                {
                                                    EntryCharges l_lsEntryChargesLn = new EntryCharges();
                                                    string l_strPropertyCharges = "";
                                                    while (reader.Read())
                                                    {
                                                        // In the case we need to update a bean if nb > 1
                                                        if (!string.IsNullOrEmpty(l_strPropertyEntry))
                                                        {
                                                            PropertyInfo l_prInforequired = l_lsEntryChargesLn.GetType().GetProperty(l_strPropertyCharges);
                                                            if (l_prInforequired != null)
                                                            {
                                                                if (Debug)
                                                                {
                                                                    Console.WriteLine("\t\tCharges -> PropertyName :[" + l_strPropertyCharges + "] Value :[" + reader.Value + "]");
                                                                }
                                                                l_prInforequired.SetValue(l_lsEntryChargesLn, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                                l_strPropertyCharges = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug)
                                                                {
                                                                    Console.WriteLine("\t\t" + l_strPropertyCharges + " does not exist for Charges level.");
                                                                }
                                                            }
                                                        }

                                                        if (reader.TokenType.ToString() == "PropertyName")
                                                        {
                                                            l_strPropertyCharges = reader.Value.ToString();
                                                        }

                                                        // Same close-and-peek step as for Interest: store
                                                        // the object, start a fresh one, and stop when the
                                                        // next token ends the array.
                                                        if (reader.TokenType.ToString() == "EndObject")
                                                        {
                                                            if (Debug)
                                                            {
                                                                Console.WriteLine("EndObject Charges");
                                                            }
                                                            l_lsEntryCharges.Add(l_lsEntryChargesLn);
                                                            l_lsEntryChargesLn = null;
                                                            l_lsEntryChargesLn = new EntryCharges();

                                                            reader.Read();
                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }

                                                }

                                                // EntryDetails array: each detail object may hold
                                                // its own Charges and Interest arrays, which are
                                                // gathered in the scratch lists until the detail
                                                // itself ends.
                                                if (reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "EntryDetails")
                                                {

                                                    EntryDetails l_lsEntryDetailsLn = new EntryDetails();
                                                    string l_strPropertyEntryDetails = "";
                                                    while (reader.Read())
                                                    {
                                                        // Consumes the StartArray token. For an empty array
                                                        // the next token is EndArray and the loop ends with
                                                        // no detail added; otherwise it is the first
                                                        // detail's StartObject and parsing goes on.
                                                        if (reader.TokenType.ToString() == "StartArray")
                                                        {
                                                            reader.Read();
                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                        // In the case we need to update a bean if nb > 1
                                                        if (!string.IsNullOrEmpty(l_strPropertyEntry))
                                                        {
                                                            PropertyInfo l_prInforequired = l_lsEntryDetailsLn.GetType().GetProperty(l_strPropertyEntryDetails);
                                                            if (l_prInforequired != null)
                                                            {
                                                                if (Debug)
                                                                {
                                                                    Console.WriteLine("\t\tEntryDetails -> PropertyName :[" + l_strPropertyEntryDetails + "] Value :[" + reader.Value + "]");
                                                                }
                                                                l_prInforequired.SetValue(l_lsEntryDetailsLn, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                                l_strPropertyEntryDetails = "";
                                                            }
                                                            else
                                                            {
                                                                if (Debug)
                                                                {
                                                                    Console.WriteLine("\t\t" + l_strPropertyEntryDetails + " does not exist for EntryDetails level.");
                                                                }
                                                            }
                                                        }

                                                        if (reader.TokenType.ToString() == "PropertyName")
                                                        {
                                                            l_strPropertyEntryDetails = reader.Value.ToString();
                                                        }

                                                        // Interest inside a detail goes to the detail
                                                        // scratch list rather than the entry-level list, so
                                                        // it is later written right after its own detail.
                                                        if (reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "Interest")
                                                        {
                                                            EntryDetailsInterest l_lsEntryDetailsInterestLn = new EntryDetailsInterest();
                                                            string l_strPropertyEntryDetailsInterest = "";
                                                            while (reader.Read())
                                                            {
                                                                // In the case we need to update a bean if nb > 1
                                                                if (!string.IsNullOrEmpty(l_strPropertyEntry))
                                                                {
                                                                    PropertyInfo l_prInforequired = l_lsEntryDetailsInterestLn.GetType().GetProperty(l_strPropertyEntryDetailsInterest);
                                                                    if (l_prInforequired != null)
                                                                    {
                                                                        if (Debug)
                                                                        {
                                                                            Console.WriteLine("\t\tEntryDetails\\Interest -> PropertyName :[" + l_strPropertyEntryDetailsInterest + "] Value :[" + reader.Value + "]");
                                                                        }
                                                                        l_prInforequired.SetValue(l_lsEntryDetailsInterestLn, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                                        l_strPropertyEntryDetailsInterest = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug)
                                                                        {
                                                                            Console.WriteLine("\t\t" + l_strPropertyEntryDetailsInterest + " does not exist for EntryDetails\\Interest level.");
                                                                        }
                                                                    }
                                                                }

                                                                if (reader.TokenType.ToString() == "PropertyName")
                                                                {
                                                                    l_strPropertyEntryDetailsInterest = reader.Value.ToString();
                                                                }

                                                                if (reader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    if (Debug)
                                                                    {
                                                                        Console.WriteLine("EndObject EntryDetails\\Interest");
                                                                    }
                                                                    l_lsEntryDetailsInterest.Add(l_lsEntryDetailsInterestLn);
                                                                    l_lsEntryDetailsInterestLn = null;
                                                                    l_lsEntryDetailsInterestLn = new EntryDetailsInterest();

                                                                    reader.Read();
                                                                    if (reader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // Charges inside a detail, handled like the detail's
                                                        // Interest and kept in the detail scratch list.
                                                        if (reader.TokenType.ToString() == "PropertyName" && reader.Value.ToString() == "Charges")
                                                        {
                                                            EntryDetailsCharges l_lsEntryDetailsChargesLn = new EntryDetailsCharges();
                                                            string l_strPropertyEntryDetailsCharges = "";
                                                            while (reader.Read())
                                                            {
                                                                // In the case we need to update a bean if nb > 1
                                                                if (!string.IsNullOrEmpty(l_strPropertyEntry))
                                                                {
                                                                    PropertyInfo l_prInforequired = l_lsEntryDetailsChargesLn.GetType().GetProperty(l_strPropertyEntryDetailsCharges);
                                                                    if (l_prInforequired != null)
                                                                    {
                                                                        if (Debug)
                                                                        {
                                                                            Console.WriteLine("\t\tCharges -> PropertyName :[" + l_strPropertyEntryDetailsCharges + "] Value :[" + reader.Value + "]");
                                                                        }
                                                                        l_prInforequired.SetValue(l_lsEntryDetailsChargesLn, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                                        l_strPropertyEntryDetailsCharges = "";
                                                                    }
                                                                    else
                                                                    {
                                                                        if (Debug)
                                                                        {
                                                                            Console.WriteLine("\t\t" + l_strPropertyEntryDetailsCharges + " does not exist for Charges level.");
                                                                        }
                                                                    }
                                                                }

                                                                if (reader.TokenType.ToString() == "PropertyName")
                                                                {
                                                                    l_strPropertyEntryDetailsCharges = reader.Value.ToString();
                                                                }

                                                                if (reader.TokenType.ToString() == "EndObject")
                                                                {
                                                                    if (Debug)
                                                                    {
                                                                        Console.WriteLine("EndObject Charges");
                                                                    }
                                                                    l_lsEntryDetailsCharges.Add(l_lsEntryDetailsChargesLn);
                                                                    l_lsEntryDetailsChargesLn = null;
                                                                    l_lsEntryDetailsChargesLn = new EntryDetailsCharges();

                                                                    reader.Read();
                                                                    if (reader.TokenType.ToString() == "EndArray")
                                                                    {
                                                                        break;
                                                                    }
                                                                }
                                                            }

                                                        }

                                                        // Because the nested Charges and Interest loops stop
                                                        // on their own EndArray, an EndObject seen here
                                                        // closes the detail itself.
                                                        if (reader.TokenType.ToString() == "EndObject")
                                                        {
                                                            if (Debug)
                                                            {
                                                                Console.WriteLine("EndObject EntryDetails");
                                                            }

                                                            // The detail is stored together with copies of the
                                                            // scratch lists, keyed by its hash code, and the
                                                            // scratch lists are cleared so the next detail
                                                            // starts empty. Copies are needed because the
                                                            // scratch lists are reused for every detail.
                                                            l_lsEntryDetails.Add(l_lsEntryDetailsLn);
                                                            l_htEntryDetailsCharges.Add(l_lsEntryDetailsLn.GetHashCode(), new List<EntryDetailsCharges>(l_lsEntryDetailsCharges));
                                                            l_lsEntryDetailsCharges.Clear();

                                                            l_htEntryDetailsInterest.Add(l_lsEntryDetailsLn.GetHashCode(), new List<EntryDetailsInterest>(l_lsEntryDetailsInterest));
                                                            l_lsEntryDetailsInterest.Clear();

                                                            l_lsEntryDetailsLn = null;
                                                            l_lsEntryDetailsLn = new EntryDetails();

                                                            // Peeks at the token after the detail; an EndArray
                                                            // ends the EntryDetails array, otherwise the next
                                                            // detail's StartObject is consumed and parsing
                                                            // continues.
                                                            reader.Read();
                                                            if (reader.TokenType.ToString() == "EndArray")
                                                            {
                                                                break;
                                                            }
                                                        }
                                                    }
                                                }

                                                // An EndObject at this level closes an Entry, since
                                                // its nested arrays have consumed their own tokens.
                                                // The entry is counted, checked for the transfer
                                                // code, added to the running balance, and its SQL is
                                                // written to the work file together with its
                                                // children.
                                                if (reader.TokenType.ToString() == "EndObject")
                                                {
                                                    // Counts real entries on the statement; a count of
                                                    // zero when the statement ends makes the dummy entry
                                                    // below.
                                                    l_loStatement.StatementNbrEntry++;
                                                    if (Debug)
                                                    {
                                                        Console.WriteLine("EndObject Entry");
                                                    }

                                                    // The comparison is exact and case-sensitive; one
                                                    // matching entry is enough to flag the whole
                                                    // statement.
                                                    if (!string.IsNullOrEmpty(l_loEntry.BankTransactionInternalCode) && l_loEntry.BankTransactionInternalCode == "$TRANSCO$")
                                                    {
                                                        l_bIsTransfer = true;
                                                    }

                                                    // Signed sum of entry amounts: credits add and
                                                    // debits subtract. A credit of 100.00 and a debit of
                                                    // 30.50 give 69.50, which is compared with the
                                                    // opening and closing balances when STMTINTEGRITY is
                                                    // 1.
                                                    l_decStatementBalance += l_loEntry.Amount * (l_loEntry.CreditIndicator ? 1 : -1);

                                                    // Write order matters: the entry line comes first,
                                                    // then each detail followed by that detail's charges
                                                    // and interest, then the entry's own charges and
                                                    // interest. The replay gives every line after an
                                                    // entry-insert line that entry's id, so children
                                                    // must follow their entry.
                                                    l_stStmtFile.Write(m_GetSqlForEntry(l_loEntry));
                                                    foreach (EntryDetails l_lsEntryDetailsLocal in l_lsEntryDetails)
                                                    {
                                                        l_stStmtFile.Write(m_GetSqlForEntryDetails(l_lsEntryDetailsLocal));
                                                        // Every detail was added to both maps when it ended,
                                                        // so its key is present here; it is removed once
                                                        // written, so the maps hold only details not yet
                                                        // written.
                                                        if (l_htEntryDetailsCharges.Count > 0)
                                                        {
                                                            foreach (EntryDetailsCharges l_lsEntryDetailsChargesLn in l_htEntryDetailsCharges[l_lsEntryDetailsLocal.GetHashCode()])
                                                            {
                                                                l_stStmtFile.Write(m_GetSqlForEntryDetailsCharges(l_lsEntryDetailsChargesLn));
                                                            }
                                                            l_htEntryDetailsCharges[l_lsEntryDetailsLocal.GetHashCode()].Clear();
                                                            l_htEntryDetailsCharges.Remove(l_lsEntryDetailsLocal.GetHashCode());
                                                        }

                                                        if (l_htEntryDetailsInterest.Count > 0)
                                                        {
                                                            foreach (EntryDetailsInterest l_lsEntryDetailsInterestLn in l_htEntryDetailsInterest[l_lsEntryDetailsLocal.GetHashCode()])
                                                            {
                                                                l_stStmtFile.Write(m_GetSqlForEntryDetailsInterest(l_lsEntryDetailsInterestLn));
                                                            }
                                                            l_htEntryDetailsInterest[l_lsEntryDetailsLocal.GetHashCode()].Clear();
                                                            l_htEntryDetailsInterest.Remove(l_lsEntryDetailsLocal.GetHashCode());
                                                        }
                                                    }
                                                    // All per-entry collections are emptied so the next
                                                    // entry in the array starts with none of this
                                                    // entry's children.
                                                    l_lsEntryDetails.Clear();

                                                    foreach (EntryCharges l_lsEntryChargesLn in l_lsEntryCharges)
                                                    {
                                                        l_stStmtFile.Write(m_GetSqlForEntryCharges(l_lsEntryChargesLn));
                                                    }
                                                    l_lsEntryCharges.Clear();

                                                    foreach (EntryInterest l_lsEntryInterestLn in l_lsEntryInterest)
                                                    {
                                                        l_stStmtFile.Write(m_GetSqlForEntryInterest(l_lsEntryInterestLn));
                                                    }
                                                    l_lsEntryInterest.Clear();

                                                    l_loEntry = null;
                                                    l_loEntry = new Entry();

                                                    // Peeks at the token after the entry; an EndArray
                                                    // ends the Entry array, otherwise the consumed token
                                                    // is the next entry's StartObject.
                                                    reader.Read();
                                                    if (reader.TokenType.ToString() == "EndArray")
                                                    {
                                                        break;
                                                    }
                                                }
                                            }
                                        }

                                        // Any EndObject reached here, outside the Entry loop,
                                        // completes the statement, so statement properties other
                                        // than Entry are expected to be plain values. Completion
                                        // runs the whole database load for this statement inside
                                        // one transaction.
                                        if (reader.TokenType.ToString() == "EndObject")
                                        {
                                            l_bStatementFound = true;
                                            // Stays 0 unless m_AddRdc sets it; 0 makes the
                                            // statement insert below run and fetch the generated
                                            // id.
                                            int l_iIdStmt = 0;
                                            if (Debug)
                                            {
                                                Console.WriteLine("EndObject Statement");
                                            }

                                            // If empty statement generate dummy entry
                                            if (l_stStmtFile != null)
                                            {
                                                // A statement with no entries still gets one
                                                // zero-amount credit entry in EUR with a fixed
                                                // reference, dated from the closing balance date,
                                                // else the opening balance date, else the creation
                                                // date; a default DateTime counts as unset. Its
                                                // amount is not added to the running balance, which
                                                // stays 0.
                                                if (l_loStatement.StatementNbrEntry == 0)
                                                {
                                                    Entry l_loEntryDummy = new Entry();
                                                    l_loEntryDummy.StatementEntryId = 1;
                                                    l_loEntryDummy.CreditIndicator = true;
                                                    l_loEntryDummy.Currency = "EUR";
                                                    l_loEntryDummy.Amount = 0;
                                                    if (l_loStatement.ClosingBalanceDateTime != new DateTime())
                                                    {
                                                        l_loEntryDummy.BookingDateTime = l_loStatement.ClosingBalanceDateTime;
                                                        l_loEntryDummy.ValueDateTime = l_loStatement.ClosingBalanceDateTime;
                                                    }
                                                    else if (l_loStatement.OpeningBalanceDateTime != new DateTime())
                                                    {
                                                        l_loEntryDummy.BookingDateTime = l_loStatement.OpeningBalanceDateTime;
                                                        l_loEntryDummy.ValueDateTime = l_loStatement.OpeningBalanceDateTime;
                                                    }
                                                    else
                                                    {
                                                        l_loEntryDummy.BookingDateTime = l_loStatement.CreationDateTime;
                                                        l_loEntryDummy.ValueDateTime = l_loStatement.CreationDateTime;
                                                    }
                                                    l_loEntryDummy.Reference = "_NO_MVT_SAGE_";
                                                    l_stStmtFile.Write(m_GetSqlForEntry(l_loEntryDummy));
                                                }

                                                // The writer is closed before the transaction starts
                                                // so its buffered text reaches the file that the
                                                // replay reads back below.
                                                l_stStmtFile.Close();
                                                l_stStmtFile.Dispose();
                                                l_stStmtFile = null;
                                            }

                                            // Everything from here to the commit runs in one
                                            // transaction; any exception before the commit is
                                            // rolled back by the catch block and the statement is
                                            // reported as rejected.
                                            l_iStartedTransaction = l_cnDatabase.BeginTrans();

                                            // Import mode
                                            if ((int)p_hashParams["STMTMODE"] == 0)
                                            {
                                                // Mode 0 calls m_ReplaceRdc, mode 1 calls m_AddRdc,
                                                // which may supply the statement id, and mode 2
                                                // calls m_ErrorRdc; the earlier mode check means
                                                // exactly one of the three runs.
                                                m_ReplaceRdc(ref l_cmToExecute, l_loStatement);
                                            }
                                            else if ((int)p_hashParams["STMTMODE"] == 1)
                                            {
                                                m_AddRdc(ref l_cmToExecute, l_loStatement, ref l_iIdStmt);
                                            }
                                            else if ((int)p_hashParams["STMTMODE"] == 2)
                                            {
                                                m_ErrorRdc(ref l_cmToExecute, l_loStatement);
                                            }

                                            // Check and add Stmt continuity
                                            if ((int)p_hashParams["STMTCONTINUITY"] == 1)
                                            {
                                                // The continuity check runs only when its flag is 1;
                                                // a throw from it, like one from the integrity
                                                // check, rejects the statement and rolls it back.
                                                m_ctrlStmtContinuity(ref l_cmToExecute, l_loStatement);
                                            }

                                            // Check and add Stmt integrity
                                            if ((int)p_hashParams["STMTINTEGRITY"] == 1)
                                            {
                                                // Closing=Oppning + Totcredit- totdebit
                                                if ((l_loStatement.OpeningBalanceAmount * (l_loStatement.OpeningBalanceCreditIndicator ? 1 : -1)) + l_decStatementBalance !=
                                                    (l_loStatement.ClosingBalanceAmount * (l_loStatement.ClosingBalanceCreditIndicator ? 1 : -1)))
                                                {
                                                    // Example: an opening balance of 1,000.00 credit and
                                                    // entries summing 150.00 need a closing balance of
                                                    // 1,150.00 credit; a debit opening of 200.00 with
                                                    // the same entries needs a debit closing of 50.00.
                                                    // The test is exact decimal equality.
                                                    throw new Exception("Integrity Error");
                                                }
                                            }

                                            // Check and create account
                                            if (string.IsNullOrWhiteSpace(l_loStatement.AccountCurrency))
                                            {
                                                // A blank account currency defaults to EUR before
                                                // the account is looked up or created.
                                                l_loStatement.AccountCurrency = "EUR";
                                            }
                                            string l_strStatementAccountOwner = l_loStatement.StatementAccountOwner;
                                            string l_strStatementBICAccount = l_loStatement.StatementBICAccount;
                                            // m_ManageReferential takes the owner and BIC by
                                            // reference and may change them; the resulting values
                                            // are written back to the statement before it is
                                            // inserted.
                                            m_ManageReferential(ref l_strStatementAccountOwner, ref l_strStatementBICAccount, l_loStatement.StatementLocalAccountId, l_loStatement.AccountCurrency, ref l_cmToExecute);
                                            // A BIC of 8 characters or fewer gets XXX appended, so
                                            // ABCDEFGH becomes ABCDEFGHXXX, while longer ones are
                                            // kept as they are. A 7-character BIC becomes 10
                                            // characters and fails the length check below, as does
                                            // one of 9 or 10; a null BIC throws at Length. Each of
                                            // these rejects the statement.
                                            l_strStatementBICAccount = l_strStatementBICAccount.Length > 8 ? l_strStatementBICAccount : l_strStatementBICAccount + "XXX";
                                            l_loStatement.StatementAccountOwner = l_strStatementAccountOwner;
                                            l_loStatement.StatementBICAccount = l_strStatementBICAccount;
                                            if (!(l_loStatement.StatementBICAccount.Length == 11))
                                            {
                                                throw new Exception("BIC Account inccorect");
                                            }


                                            // Add statement
                                            if (l_iIdStmt == 0)
                                            {
                                                // DsnFiType 1 returns the new id as a row set with
                                                // an IDSTMT column; other types return it through an
                                                // IDSTMT output parameter, executed with option 128
                                                // (adExecuteNoRecords) so that no row set is built.
                                                if (DsnFiType == 1)
                                                {
                                                    l_cmToExecute.CommandText = m_GetSqlForStmt(l_loStatement, ref l_cmToExecute, p_hashParams["STMTFORMAT"].ToString());
                                                    l_rsCursor = l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, (int)CommandTypeEnum.adCmdUnspecified);
                                                    l_iIdStmt = (int)l_rsCursor["IDSTMT"];
                                                }
                                                else
                                                {
                                                    l_cmToExecute.CommandText = m_GetSqlForStmt(l_loStatement, ref l_cmToExecute, p_hashParams["STMTFORMAT"].ToString());
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("IDSTMT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamOutput, 0));
                                                    l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                    l_iIdStmt = (int)l_cmToExecute.Parameters["IDSTMT"].Value;
                                                }

                                                // Delete parameter of Statement
                                                for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                    l_cmToExecute.Parameters.Delete(i);
                                            }

                                            // Check Account currency or add it
                                            bool l_bAccountDoNotExist = false;
                                            // Values from the existing account row, left empty
                                            // when the account is new. An empty stored currency
                                            // later sends the balance updates to DTSPAYCPTE rather
                                            // than the per-currency table.
                                            string l_strCAccountCurrency = "";
                                            string l_strCAccountRefConc = "";
                                            string l_strCAccountRefGest = "";
                                            // The statement's currency in upper case is the value
                                            // stored and compared; the comparison with the stored
                                            // DEVISE is case-sensitive.
                                            string l_strAccountCurrency = l_loStatement.AccountCurrency.ToUpper();
                                            // Looks up the account by its local id. The parameter
                                            // is deleted by name straight after execution so the
                                            // next command starts with an empty collection.
                                            l_cmToExecute.CommandText = "SELECT DEVISE,VPNAME,CODEAGENCE FROM DTSPAYCPTE WHERE COMPTE = ?";
                                            l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                            l_rsCursor = l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, (int)CommandTypeEnum.adCmdUnspecified);
                                            l_cmToExecute.Parameters.Delete("COMPTE");

                                            if (!l_rsCursor.EOF)
                                            {
                                                l_strCAccountCurrency = l_rsCursor["DEVISE"];
                                                l_strCAccountRefConc = l_rsCursor["VPNAME"];
                                                l_strCAccountRefGest = l_rsCursor["CODEAGENCE"];
                                            }
                                            else
                                            {
                                                l_bAccountDoNotExist = true;
                                            }
                                            l_rsCursor.Close();
                                            l_rsCursor = null;
                                            // A missing account is created with the statement's
                                            // local id as both account and name, the BIC after
                                            // padding as CODEAGENCE, the statement currency, the
                                            // owner as VPNAME, fixed flag values, and $SYSTEM$ as
                                            // the acting user.
                                            if (l_bAccountDoNotExist)
                                            {
                                                // Add Account
                                                l_cmToExecute.CommandText = "INSERT INTO DTSPAYCPTE(COMPTE, NOM_COMPTE, CODEAGENCE, DEVISE, VPNAME, COMPTE_ACTIF, NON_CONTROLE, CPTEFILEECLATE, CPTECOPYBD, AS_TRANSITION_CPTE, ACTIONUSER) VALUES(?,?,?,?,?,1,0,0,0,0,'$SYSTEM$')";
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("NOM_COMPTE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 30, l_loStatement.StatementLocalAccountId));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, l_strStatementBICAccount));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, l_strAccountCurrency));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, l_strStatementAccountOwner));
                                                l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                    l_cmToExecute.Parameters.Delete(i);
                                            }
                                            else
                                            {
                                                // Account exist check parameters
                                                if ((String.Compare(l_strCAccountRefConc.TrimEnd(), l_strStatementAccountOwner) != 0) || (String.Compare(l_strCAccountRefGest.TrimEnd(), l_strStatementBICAccount) != 0))
                                                {
                                                    // Stored CHAR values are right-trimmed before the
                                                    // comparison above because fixed-width columns are
                                                    // padded with spaces; an owner or BIC that still
                                                    // differs is overwritten with the statement's
                                                    // values.
                                                    l_cmToExecute.CommandText = "UPDATE DTSPAYCPTE SET VPNAME = ?, CODEAGENCE = ? WHERE COMPTE = ?";
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("VPNAME", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 128, l_strStatementAccountOwner));
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("CODEAGENCE", DataTypeEnum.adChar, ParameterDirectionEnum.adParamInput, 20, l_strStatementBICAccount));
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                    l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                    for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                        l_cmToExecute.Parameters.Delete(i);
                                                }

                                                // Check Account Currency
                                                if (String.Compare(l_strCAccountCurrency, l_strAccountCurrency) != 0)
                                                {
                                                    // A statement in a currency other than the account's
                                                    // main DEVISE needs a row in DTSPAYCPTE_CURRENCY.
                                                    // The flag is reused here to mean that row is
                                                    // missing, and the row is then inserted with only
                                                    // the account and currency.
                                                    l_bAccountDoNotExist = false;
                                                    l_cmToExecute.CommandText = "SELECT COUNT(*) AS CNT FROM DTSPAYCPTE_CURRENCY WHERE COMPTE = ? AND DEVISE = ?";
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, l_strAccountCurrency));
                                                    l_rsCursor = l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, (int)CommandTypeEnum.adCmdUnspecified);
                                                    l_cmToExecute.Parameters.Delete("COMPTE");
                                                    l_cmToExecute.Parameters.Delete("DEVISE");

                                                    if ((int)l_rsCursor["CNT"] == 0)
                                                    {
                                                        l_bAccountDoNotExist = true;
                                                    }
                                                    l_rsCursor.Close();
                                                    l_rsCursor = null;

                                                    // Add Account Currency if it not exist
                                                    if (l_bAccountDoNotExist)
                                                    {
                                                        l_cmToExecute.CommandText = "INSERT INTO DTSPAYCPTE_CURRENCY(COMPTE, DEVISE) VALUES (?,?)";
                                                        l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                        l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, l_strAccountCurrency));
                                                        l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                        for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                            l_cmToExecute.Parameters.Delete(i);
                                                    }
                                                }
                                            }

                                            // Add entry
                                            using (StreamReader l_readerStmt = new StreamReader(l_strWorkFile))
                                            {
                                                // Replays the work file line by line. An
                                                // entry-insert line first flushes what was buffered
                                                // for the previous entry, then runs with $$IDSTMT$$
                                                // replaced and keeps the returned IDENTRY; every
                                                // other line gets that id in place of $$IDENTRY$$
                                                // and is buffered by table. For lines E1, D1, C1,
                                                // E2, D2: E1 runs (id 41), D1 and C1 are buffered
                                                // with 41 and flushed when E2 arrives, E2 runs (id
                                                // 42), and D2 is flushed at end of file.
                                                int l_iLnNumber = 0;
                                                // Three batches, for detail lines, charges lines and
                                                // interest lines. Each buffered line gets a
                                                // semicolon terminator, and each batch is wrapped in
                                                // BEGIN and END and sent as one command.
                                                StringBuilder l_strEntries = new StringBuilder(2048);
                                                StringBuilder l_strEntriesCharges = new StringBuilder(2048);
                                                StringBuilder l_strEntriesValueAdd = new StringBuilder(2048);
                                                // Write database insert
                                                while (!l_readerStmt.EndOfStream)
                                                {
                                                    string l_strEntry = l_readerStmt.ReadLine();

                                                    // The trailing space in the prefix is part of the
                                                    // test, so only lines beginning with exactly this
                                                    // text count as entry inserts.
                                                    if (l_strEntry.StartsWith("INSERT INTO DTSACCTSTMT_ENTRY "))
                                                    {
                                                        // Dump transactions into DB
                                                        if (l_strEntries.Length > 0)
                                                        {
                                                            // Detail lines are the only batch sent with a
                                                            // DECLARE header: a T-SQL table variable
                                                            // @InsertedEntryDetails for DsnFiType 1, a
                                                            // PL/SQL-style l_iIdEntryDetails variable otherwise.
                                                            // Batches always run in the order details, charges,
                                                            // interest.
                                                            l_cmToExecute.CommandText = ((DsnFiType == 1) ? "DECLARE \r\n @InsertedEntryDetails table (IDENTRYDETAILS NUMERIC(16)); \r\n" : $"DECLARE \r\n l_iIdEntryDetails NUMBER(16); \r\n") +
                                                            "BEGIN\r\n" + l_strEntries.ToString() + "\r\nEND;";
                                                            l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                            l_strEntries.Clear();
                                                        }
                                                        if (l_strEntriesCharges.Length > 0)
                                                        {
                                                            l_cmToExecute.CommandText =
                                                                "BEGIN\r\n" + l_strEntriesCharges.ToString() + "\r\nEND;";
                                                            l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                            l_strEntriesCharges.Clear();
                                                        }
                                                        if (l_strEntriesValueAdd.Length > 0)
                                                        {
                                                            l_cmToExecute.CommandText =
                                                                "BEGIN\r\n" + l_strEntriesValueAdd.ToString() + "\r\nEND;";
                                                            l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                            l_strEntriesValueAdd.Clear();
                                                        }

                                                        // Same id retrieval as for the statement: a row set
                                                        // with an IDENTRY column for DsnFiType 1, an IDENTRY
                                                        // output parameter otherwise.
                                                        if (DsnFiType == 1)
                                                        {
                                                            l_cmToExecute.CommandText = l_strEntry.Replace("$$IDSTMT$$", l_iIdStmt.ToString());
                                                            l_rsCursor = l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, (int)CommandTypeEnum.adCmdUnspecified);
                                                            l_iLnNumber = (int)l_rsCursor["IDENTRY"];
                                                            l_rsCursor.Close();
                                                            l_rsCursor = null;
                                                        }
                                                        else
                                                        {
                                                            l_cmToExecute.CommandText = l_strEntry.Replace("$$IDSTMT$$", l_iIdStmt.ToString());
                                                            l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("IDENTRY", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamOutput, 0));
                                                            l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                            l_iLnNumber = (int)l_cmToExecute.Parameters["IDENTRY"].Value;
                                                        }
                                                        for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                            l_cmToExecute.Parameters.Delete(i);
                                                    }
                                                    else
                                                    {
                                                        // Lines are routed by a table name found anywhere in
                                                        // their text; a line naming neither
                                                        // DTSACCTSTMT_E_CHRGS nor DTSACCTSTMT_E_INTEREST
                                                        // goes to the detail batch.
                                                        if (l_strEntry.Contains("DTSACCTSTMT_E_CHRGS"))
                                                        {
                                                            l_strEntriesCharges.Append(l_strEntry.Replace("$$IDENTRY$$", l_iLnNumber.ToString()));
                                                            l_strEntriesCharges.Append(";");
                                                        }
                                                        else if (l_strEntry.Contains("DTSACCTSTMT_E_INTEREST"))
                                                        {
                                                            l_strEntriesValueAdd.Append(l_strEntry.Replace("$$IDENTRY$$", l_iLnNumber.ToString()));
                                                            l_strEntriesValueAdd.Append(";");
                                                        }
                                                        else
                                                        {
                                                            l_strEntries.Append(l_strEntry.Replace("$$IDENTRY$$", l_iLnNumber.ToString()));
                                                            l_strEntries.Append(";");
                                                        }

                                                        // Dump transactions into DB on last line of statement
                                                        if (l_readerStmt.EndOfStream)
                                                        {
                                                            // The end-of-file flush runs only after a non-entry
                                                            // line. If the file ends on an entry line nothing is
                                                            // buffered, because the flush happened before that
                                                            // entry ran; a statement with only the dummy entry
                                                            // never flushes.
                                                            if (l_strEntries.Length > 0)
                                                            {
                                                                l_cmToExecute.CommandText = ((DsnFiType == 1) ? "DECLARE \r\n @InsertedEntryDetails table (IDENTRYDETAILS NUMERIC(16)); \r\n" : $"DECLARE \r\n l_iIdEntryDetails NUMBER(16); \r\n") +
                                                                "BEGIN\r\n" + l_strEntries.ToString() + "\r\nEND;";
                                                                l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                                l_strEntries.Clear();
                                                            }
                                                            if (l_strEntriesCharges.Length > 0)
                                                            {
                                                                l_cmToExecute.CommandText =
                                                                    "BEGIN\r\n" + l_strEntriesCharges.ToString() + "\r\nEND;";
                                                                l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                                l_strEntriesCharges.Clear();
                                                            }
                                                            if (l_strEntriesValueAdd.Length > 0)
                                                            {
                                                                l_cmToExecute.CommandText =
                                                                    "BEGIN\r\n" + l_strEntriesValueAdd.ToString() + "\r\nEND;";
                                                                l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                                l_strEntriesValueAdd.Clear();
                                                            }
                                                        }
                                                    }

                                                }
                                                l_readerStmt.Close();
                                                l_readerStmt.Dispose();
                                            }

                                            // Update account balances
                                            if (!string.IsNullOrEmpty(l_strCAccountCurrency) && String.Compare(l_strCAccountCurrency, l_strAccountCurrency) != 0)
                                            {
                                                // When the account already exists and its main
                                                // currency differs from the statement's, balances go
                                                // to the DTSPAYCPTE_CURRENCY row; for a new account
                                                // or a matching currency they go to DTSPAYCPTE. The
                                                // closing balance is stored signed, negative for a
                                                // debit, with precision 19 and scale 5, and only
                                                // when the stored date is older or null, so an
                                                // earlier statement loaded after a later one leaves
                                                // the newer balance in place.
                                                l_cmToExecute.CommandText = "UPDATE DTSPAYCPTE_CURRENCY SET SOLDE_COURANT = ?, DATE_SOLDE_FINAL = ? WHERE COMPTE = ? AND DEVISE = ? AND (DATE_SOLDE_FINAL < ? OR DATE_SOLDE_FINAL IS NULL)";
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("SOLDE_COURANT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingBalanceAmount * (l_loStatement.ClosingBalanceCreditIndicator ? 1 : -1)));
                                                l_cmToExecute.Parameters[0].NumericScale = 5;
                                                l_cmToExecute.Parameters[0].Precision = 19;
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DATE_SOLDE_FINAL", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingBalanceDateTime));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, l_strAccountCurrency));
                                                // The closing date is appended twice because the
                                                // command has two placeholders for it, one in SET
                                                // and one in WHERE, and placeholders bind by
                                                // position.
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DATE_SOLDE_FINAL", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingBalanceDateTime));
                                                l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                    l_cmToExecute.Parameters.Delete(i);

                                                // The available balance is written only when its
                                                // date is set, and only where no available-balance
                                                // date is stored yet, so this update never replaces
                                                // an existing one.
                                                if (l_loStatement.ClosingAvailableBalanceDateTime != new DateTime())
                                                {
                                                    l_cmToExecute.CommandText = "UPDATE DTSPAYCPTE_CURRENCY SET SOLDE_VALEUR = ?, DATE_SVALEUR = ? WHERE COMPTE = ? AND DEVISE = ? AND DATE_SVALEUR IS NULL";
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("SOLDE_VALEUR", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingAvailableBalanceAmount * (l_loStatement.ClosingAvailableBalanceCreditIndicator ? 1 : -1)));
                                                    l_cmToExecute.Parameters[0].NumericScale = 5;
                                                    l_cmToExecute.Parameters[0].Precision = 19;
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DATE_SVALEUR", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingAvailableBalanceDateTime));
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DEVISE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 3, l_strAccountCurrency));
                                                    l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                    for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                        l_cmToExecute.Parameters.Delete(i);
                                                }
                                            }
                                            else
                                            {
                                                // Same two updates against the account row itself,
                                                // with the same date guards and parameter order.
                                                l_cmToExecute.CommandText = "UPDATE DTSPAYCPTE SET SOLDE_COURANT = ?, DATE_SOLDE_FINAL = ? WHERE COMPTE = ? AND (DATE_SOLDE_FINAL < ? OR DATE_SOLDE_FINAL IS NULL)";
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("SOLDE_COURANT", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingBalanceAmount * (l_loStatement.ClosingBalanceCreditIndicator ? 1 : -1)));
                                                l_cmToExecute.Parameters[0].NumericScale = 5;
                                                l_cmToExecute.Parameters[0].Precision = 19;
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DATE_SOLDE_FINAL", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingBalanceDateTime));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DATE_SOLDE_FINAL", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingBalanceDateTime));
                                                l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                    l_cmToExecute.Parameters.Delete(i);

                                                if (l_loStatement.ClosingAvailableBalanceDateTime != new DateTime())
                                                {
                                                    l_cmToExecute.CommandText = "UPDATE DTSPAYCPTE SET SOLDE_VALEUR = ?, DATE_SVALEUR = ? WHERE COMPTE = ? AND DATE_SVALEUR IS NULL";
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("SOLDE_VALEUR", DataTypeEnum.adNumeric, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingAvailableBalanceAmount * (l_loStatement.ClosingAvailableBalanceCreditIndicator ? 1 : -1)));
                                                    l_cmToExecute.Parameters[0].NumericScale = 5;
                                                    l_cmToExecute.Parameters[0].Precision = 19;
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("DATE_SOLDE_FINAL", DataTypeEnum.adDate, ParameterDirectionEnum.adParamInput, 0, l_loStatement.ClosingAvailableBalanceDateTime));
                                                    l_cmToExecute.Parameters.Append(l_cmToExecute.CreateParameter("COMPTE", DataTypeEnum.adWChar, ParameterDirectionEnum.adParamInput, 50, l_loStatement.StatementLocalAccountId));
                                                    l_cmToExecute.Execute(out l_oRecordsAffected, Type.Missing, 128);
                                                    for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                                        l_cmToExecute.Parameters.Delete(i);
                                                }
                                            }

                                            // If is a transfer code
                                            if (l_bIsTransfer)
                                            {
                                                // Runs only when an entry carried the $TRANSCO$
                                                // code, with the stored statement id and the parsed
                                                // statement, still inside the transaction.
                                                m_GetBtcInternalCode(l_iIdStmt, l_loStatement, ref l_cmToExecute);
                                            }

                                            // Recalculate statement lines filters
                                            if ((int)p_hashParams["STMTANTILAUNDERING"] == 1)
                                            {
                                                // The anti-laundering and mandate controls run on
                                                // the stored statement id when their flags are 1,
                                                // inside the transaction, so a failure in either
                                                // rolls the statement back.
                                                m_ctrlStmtAntiLaundering(l_iIdStmt, ref l_cmToExecute);
                                            }

                                            if ((int)p_hashParams["STMTMANDATE"] == 1)
                                            {
                                                m_ctrlStmtMandate(l_iIdStmt, ref l_cmToExecute);
                                            }

                                            // Save Transaction
                                            l_cnDatabase.CommitTrans();
                                            // Zero marks the transaction as closed, so a later
                                            // failure does not try to roll back a committed
                                            // statement.
                                            l_iStartedTransaction = 0;
                                            // A comma goes before every report object except the
                                            // first one written in the run, whether it was
                                            // accepted or rejected.
                                            if (l_iCountStatementOK > 0 || l_iCountStatementKO > 0)
                                                l_stRptFile.Write(",");

                                            // Counted as created only after the commit has
                                            // succeeded.
                                            l_iCountStatementOK++;

                                            // Generate report for success
                                            m_GenRpt(l_stRptFile, l_loStatement);

                                            // Prepare next statement
                                            l_stStmtFile = new StreamWriter(l_strWorkFile, false);
                                            // Fresh work file, statement and balance for the next
                                            // statement, which this same loop goes on to parse;
                                            // the new work file is truncated on creation.
                                            l_loStatement = null;
                                            l_decStatementBalance = 0;
                                            l_loStatement = new Statement();
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Get location
                                    string l_strPath = reader.Path != null ? reader.Path : "";
                                    // Skips nested content until the reader is back at depth 3,
                                    // the level of the failed statement's own properties, so the
                                    // read-ahead and the outer loop resume outside any Entry or
                                    // detail object. The path was captured first, so it still
                                    // points at where the error arose.
                                    while (reader.Depth > 3)
                                    {
                                        reader.Skip();
                                        reader.Read();
                                    }

                                    // If exception read till Statement end, to get the debtor=xx info
                                    // This block is performed only once if statement contained exception
                                    if (!l_bStatementFound)
                                    {
                                        // Reads the rest of the failed statement's properties, up
                                        // to the next EndObject, into the statement object so the
                                        // rejection report can include them. Unknown names stay
                                        // pending as in the main loop.
                                        string l_strPropertyException = "";
                                        while (reader.Read())
                                        {
                                            // In the case we need to update a bean if nb > 1
                                            if (!string.IsNullOrEmpty(l_strPropertyException))
                                            {
                                                PropertyInfo l_prInforequired = l_loStatement.GetType().GetProperty(l_strPropertyException);
                                                if (l_prInforequired != null)
                                                {
                                                    if (Debug)
                                                    {
                                                        Console.WriteLine("\t\tStatement -> PropertyName :[" + l_strPropertyException + "] Value :[" + reader.Value + "]");
                                                    }
                                                    l_prInforequired.SetValue(l_loStatement, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                                    l_strPropertyException = "";
                                                }
                                                else
                                                {
                                                    if (Debug)
                                                    {
                                                        Console.WriteLine("\t\t" + l_strPropertyException + " does not exist for Statement level.");
                                                    }
                                                }
                                            }

                                            if (reader.TokenType.ToString() == "PropertyName")
                                            {
                                                l_strPropertyException = reader.Value.ToString();
                                            }

                                            if (reader.TokenType.ToString() == "EndObject")
                                            {
                                                break;
                                            }
                                        }
                                    }

                                    // Same separator rule as for accepted statements, keeping the
                                    // list valid JSON.
                                    if (l_iCountStatementOK > 0 || l_iCountStatementKO > 0)
                                        l_stRptFile.Write(",");


                                    // Counted as rejected. The report entry carries the JSON path
                                    // where the error arose and the exception message, each in
                                    // brackets, for example [Statement[2].Entry[0].Amount]
                                    // followed by the message.
                                    l_iCountStatementKO++;

                                    // Generate report KO
                                    m_GenRpt(l_stRptFile, l_loStatement, "[" + l_strPath + "] [" + ex.Message + "]");

                                    // First variable to empty
                                    l_loStatement = null;
                                    // The statement and the charge, interest and detail
                                    // collections are reset so nothing read for the failed
                                    // statement reaches the next one.
                                    l_loStatement = new Statement();
                                    l_lsEntryCharges.Clear();
                                    l_lsEntryInterest.Clear();
                                    l_lsEntryDetailsCharges.Clear();
                                    l_lsEntryDetailsInterest.Clear();
                                    l_htEntryDetailsCharges.Clear();
                                    l_htEntryDetailsInterest.Clear();

                                    // Rollback if needed
                                    if (l_iStartedTransaction != 0)
                                    {
                                        // Only an open transaction is rolled back; a failure while
                                        // parsing happens before BeginTrans and has nothing in the
                                        // database to undo.
                                        l_cnDatabase.RollbackTrans();
                                        l_iStartedTransaction = 0;
                                    }

                                    // Delete parameters
                                    for (int i = l_cmToExecute.Parameters.Count - 1; i >= 0; --i)
                                        l_cmToExecute.Parameters.Delete(i);

                                    // The work file writer is closed and cleared; the next
                                    // statement re-creates it with truncation, so lines of the
                                    // failed statement are not replayed.
                                    if (l_stStmtFile != null)
                                    {
                                        l_stStmtFile.Close();
                                        l_stStmtFile.Dispose();
                                        l_stStmtFile = null;
                                    }
                                }
#pragma warning restore CA1031 // Do not catch general exception types
                            }
                            else
                            {
                                // Tokens outside any statement object: root-level properties are
                                // applied to Root in the same way, one pending name at a time.
                                // Remaining tokens of a rejected statement can also arrive here
                                // until the next statement object starts.
                                if (!string.IsNullOrEmpty(l_strProperty))
                                {
                                    PropertyInfo l_prInforequired = l_loRoot.GetType().GetProperty(l_strProperty);
                                    if (l_prInforequired != null)
                                    {
                                        if (Debug)
                                        {
                                            Console.WriteLine("\t\troot -> PropertyName :[" + l_strProperty + "] Value :[" + reader.Value + "]");
                                        }
                                        l_prInforequired.SetValue(l_loRoot, Convert.ChangeType(reader.Value, l_prInforequired.PropertyType, CultureInfo.InvariantCulture));
                                        l_strProperty = "";
                                    }
                                    else
                                    {
                                        if (Debug)
                                        {
                                            Console.WriteLine("\t\t" + l_strProperty + " does not exist for root level.");
                                        }
                                    }

                                }

                                if (reader.TokenType.ToString() == "PropertyName")
                                {
                                    l_strProperty = reader.Value.ToString();
                                }
                            }

                            // The end of the Statement array stops reading this file, so root
                            // properties placed after the array are not applied to Root.
                            if (String.Compare(reader.Path, "Statement") == 0 && reader.TokenType.ToString() == "EndArray")
                            {
                                break;
                            }
                        }
                    }

                }

                // Closes the statement_list array once every file has been read.
                l_stRptFile.Write("]");

                // When no statement was read at all and the file's root carried an ErrorCode, the
                // run fails with the root's ErrorMessage and ErrorString instead of reporting zero
                // counts; the outer catch rethrows it and the report keeps no counts.
                if (l_iCountStatementOK == 0 && l_iCountStatementKO == 0)
                {
                    if (!(string.IsNullOrWhiteSpace(l_loRoot.ErrorCode)))
                    {
                        throw new Exception("ErrorMessage [" + (string.IsNullOrWhiteSpace(l_loRoot.ErrorMessage) ? "" : l_loRoot.ErrorMessage) + "] ErrorString [" + (string.IsNullOrWhiteSpace(l_loRoot.ErrorString) ? "" : l_loRoot.ErrorString) + "]");
                    }
                }

                // Counts and mode are written as JSON strings, for example "nbrstmtcreated": "3",
                // "nbrstmtrejected": "1", "mode": "1".
                l_stRptFile.Write(@",""nbrstmtcreated"": ""{0}"", ""nbrstmtrejected"": ""{1}"", ""mode"": ""{2}""", l_iCountStatementOK, l_iCountStatementKO, p_hashParams["STMTMODE"]);

                l_stRptFile.Write(@"}");
            }
            catch (Exception ex)
            {

                // Reached by failures outside a single statement's handling, such as an unknown
                // mode, a file, connection or report error, or the root ErrorCode; any open
                // transaction is rolled back and the connection closed, and the report is left
                // without its counts.
                if (Debug)
                {
                    Console.WriteLine("RecordJob error : HResult = [" + ex.HResult + "] ,Message = [" + ex.Message + "], StackTrace = [" + ex.StackTrace + "]");
                }
                if ((l_cnDatabase != null) && (l_cnDatabase.State == (int)ObjectStateEnum.adStateOpen))
                {
                    if (l_iStartedTransaction != 0)
                    {
                        l_cnDatabase.RollbackTrans();
                    }
                    l_cnDatabase.Close();
                }

                // Only the message is carried on: the new exception does not wrap the original, so
                // its type and stack trace do not reach the caller.
                throw new Exception(ex.Message);
            }
            finally
            {
                // Runs on success and failure alike: both writers are closed, the connection is
                // closed if still open, and the work file is removed.
                if (l_stRptFile != null)
                {
                    l_stRptFile.Close();
                    l_stRptFile.Dispose();
                }
                if (l_stStmtFile != null)
                {
                    l_stStmtFile.Close();
                    l_stStmtFile.Dispose();
                }
                if ((l_cnDatabase != null) && (l_cnDatabase.State == (int)ObjectStateEnum.adStateOpen))
                {
                    l_cnDatabase.Close();
                }
                // Delete the work file stmt
                if (!Debug)
                {
                    // With Debug set the work file stays in the temp folder after the run.
                    if (File.Exists(l_strWorkFile))
                        File.Delete(l_strWorkFile);
                }
            }
        }
        #endregion

    }
}
